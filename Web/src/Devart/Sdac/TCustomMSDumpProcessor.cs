/*
 * Gives TCustomMSDumpProcessor a class-reference object, ir, chained to TDADumpProcessor's
 * reference, with a factory that builds the processor for a given TDADump. The processor writes
 * field values as Transact-SQL literals and saves or restores no session settings.
 */
namespace Devart.Sdac
{
	using Devart.Dac;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.MSServicesUni")]
	public partial class TCustomMSDumpProcessor : TDADumpProcessor
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ir : Devart.Dac.TDADumpProcessor.__nc782fc9b3c07a4acd7b2fbc0
		{
			public ir()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TCustomMSDumpProcessor).TypeHandle;
				FClassParent = Devart.Dac.TDADumpProcessor.__nc782fc9b3c07a4acd7b2fbc0.__nb235c1e93c71e7796b98d39c;
			}

			static ir()
			{
				Devart.Sdac.TCustomMSDumpProcessor.aev = new Devart.Sdac.TCustomMSDumpProcessor.ir();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TCustomMSDumpProcessor).TypeHandle);
			}

			/// <summary>
			/// The TDADump goes unchanged to the processor's constructor.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Devart.Dac.TDADump Owner)
			{
				return new Devart.Sdac.TCustomMSDumpProcessor(Owner);
			}


		}
#endregion
		#endregion
	}
}

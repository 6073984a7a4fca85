/*
 * Gives TCustomMSSQLGenerator a class-reference object, im, chained to TDASQLGenerator's
 * reference. The static constructor of im stores an im in TCustomMSSQLGenerator.aer and forces the
 * generator's static constructor, and its factory creates a generator.
 */
namespace Devart.Sdac
{
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.MSServicesUni")]
	public partial class TCustomMSSQLGenerator : TDASQLGenerator
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class im : Devart.Dac.TDASQLGenerator.__ne5a5b877914b313367575425
		{
			public im()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TCustomMSSQLGenerator).TypeHandle;
				FClassParent = Devart.Dac.TDASQLGenerator.__ne5a5b877914b313367575425.__nb235c1e93c71e7796b98d39c;
			}

			static im()
			{
				Devart.Sdac.TCustomMSSQLGenerator.aer = new Devart.Sdac.TCustomMSSQLGenerator.im();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TCustomMSSQLGenerator).TypeHandle);
			}

			/// <summary>
			/// The owner is a TDADataSetService and goes unchanged to the generator's constructor;
			/// the result is typed object.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Devart.Dac.TDADataSetService Owner)
			{
				return new Devart.Sdac.TCustomMSSQLGenerator(Owner);
			}


		}
#endregion
		#endregion
	}
}

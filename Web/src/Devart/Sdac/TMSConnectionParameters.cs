/*
 * Gives TMSConnectionParameters a class-reference object, ih, chained to TCRConnectionParameters's
 * reference. An ih is stored in TMSConnectionParameters.aem on first use, and its factory returns
 * a new TMSConnectionParameters from the parameterless constructor.
 */
namespace Devart.Sdac
{
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.MSConnectionPoolUni")]
	public partial class TMSConnectionParameters : TCRConnectionParameters
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ih : Devart.Dac.TCRConnectionParameters.__ne3604efe6709e875c5cba322
		{
			public ih()
			{
				// FInstanceTypeHandle names the type this reference stands for, and FClassParent
				// names the reference it inherits from.
				FInstanceTypeHandle = typeof(Devart.Sdac.TMSConnectionParameters).TypeHandle;
				FClassParent = Devart.Dac.TCRConnectionParameters.__ne3604efe6709e875c5cba322.__nb235c1e93c71e7796b98d39c;
			}

			static ih()
			{
				Devart.Sdac.TMSConnectionParameters.aem = new Devart.Sdac.TMSConnectionParameters.ih();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TMSConnectionParameters).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TMSConnectionParameters();
			}


		}
#endregion
		#endregion
	}
}

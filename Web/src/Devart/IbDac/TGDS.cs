/*
 * Gives TGDS a class-reference object, iy, that records TGDS's type handle, stores an iy in
 * TGDS.afb when iy is first touched, and creates a TGDS from a library file path.
 */
namespace Devart.IbDac
{
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;
	using Borland.Vcl;

	[Borland.Delphi.TUnitName("Devart.IbDac.IBCCallUni")]
	public partial class TGDS : IDisposable
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class iy : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public iy()
			{
				FInstanceTypeHandle = typeof(Devart.IbDac.TGDS).TypeHandle;
			}

			static iy()
			{
				Devart.IbDac.TGDS.afb = new Devart.IbDac.TGDS.iy();
				// RunClassConstructor runs TGDS's static constructor only if it has not run yet,
				// and by then afb is already set.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.TGDS).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307([System.Runtime.InteropServices.In] string LibFile)
			{
				return new Devart.IbDac.TGDS(LibFile);
			}


		}
#endregion
		#endregion
	}
}

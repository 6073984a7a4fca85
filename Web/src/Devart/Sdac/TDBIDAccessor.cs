/*
 * Gives TDBIDAccessor a class-reference object, ic, whose factory wraps a pointer to a DBID. The
 * accessor reads and writes the DBID's kind and name in place, and its Free only drops the pointer
 * without releasing the memory.
 */
namespace Devart.Sdac
{
	using Borland.Data;
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TDBIDAccessor
	{
		#region Отсутствующие члены TDBIDAccessor
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ic : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public ic()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TDBIDAccessor).TypeHandle;
			}

			static ic()
			{
				Devart.Sdac.TDBIDAccessor.aei = new Devart.Sdac.TDBIDAccessor.ic();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TDBIDAccessor).TypeHandle);
			}

			/// <summary>
			/// The pointer goes to the accessor unchanged.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(nint APDBID)
			{
				return new Devart.Sdac.TDBIDAccessor(APDBID);
			}


		}
#endregion
		#endregion
	}
}

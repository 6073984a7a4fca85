/*
 * Gives TOLEDBErrors, the list of an OLE DB error's records, a class-reference object, hv. An hv
 * is stored in TOLEDBErrors.aeb, and its factory creates empty lists.
 */
namespace Devart.Sdac
{
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBErrors : IDisposable
	{
		#region Nested Classes
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class hv : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public hv()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TOLEDBErrors).TypeHandle;
			}

			static hv()
			{
				Devart.Sdac.TOLEDBErrors.aeb = new Devart.Sdac.TOLEDBErrors.hv();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TOLEDBErrors).TypeHandle);
			}

			/// <summary>
			/// A new TOLEDBErrors starts with an empty FList, so Count is 0 until records are
			/// added.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TOLEDBErrors();
			}


		}
#endregion
	}
}

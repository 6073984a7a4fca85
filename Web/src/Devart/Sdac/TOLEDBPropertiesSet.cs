/*
 * Gives TOLEDBPropertiesSet a class-reference object, hx, whose factory builds a property set for
 * one OLE DB property-set GUID. Properties added later are laid out in unmanaged memory only when
 * InitPropSet is first read.
 */
namespace Devart.Sdac
{
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBPropertiesSet : IDisposable
	{
		#region Отсутствующие члены TOLEDBPropertiesSet
		#region Nested Classes
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class hx : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public hx()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TOLEDBPropertiesSet).TypeHandle;
			}

			static hx()
			{
				Devart.Sdac.TOLEDBPropertiesSet.aed = new Devart.Sdac.TOLEDBPropertiesSet.hx();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TOLEDBPropertiesSet).TypeHandle);
			}

			/// <summary>
			/// The connection raises the error when SetProperties returns a nonzero status.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(Devart.Sdac.TOLEDBConnection Connection, [System.Runtime.InteropServices.In] System.Guid GuidPropertySet)
			{
				return new Devart.Sdac.TOLEDBPropertiesSet(Connection, GuidPropertySet);
			}


		}
#endregion
		#endregion
	}
}

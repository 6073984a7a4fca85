/*
 * Gives TOLEDBPropertiesGet a class-reference object, ie, whose factory builds a reader for one
 * OLE DB property set from a connection and the set's GUID. Property IDs are added afterwards and
 * their values come back in the order they were added.
 */
namespace Devart.Sdac
{
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBPropertiesGet : IDisposable
	{
		#region Отсутствующие члены TOLEDBPropertiesGet
		#region Nested Classes
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class ie : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public ie()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TOLEDBPropertiesGet).TypeHandle;
			}

			static ie()
			{
				Devart.Sdac.TOLEDBPropertiesGet.aek = new Devart.Sdac.TOLEDBPropertiesGet.ie();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TOLEDBPropertiesGet).TypeHandle);
			}

			/// <summary>
			/// The connection raises the error of a failed GetProperties, and the GUID selects the
			/// property set the IDs belong to.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(Devart.Sdac.TOLEDBConnection Connection, [System.Runtime.InteropServices.In] System.Guid GuidPropertySet)
			{
				return new Devart.Sdac.TOLEDBPropertiesGet(Connection, GuidPropertySet);
			}


		}
#endregion
		#endregion
	}
}

/*
 * Gives TCustomMSDataTypesMap a class-reference object, iv, that also overrides GetFieldType. Data
 * type 100 maps to ftWideMemo, every other code goes to the base map, and a factory creates the
 * map.
 */
namespace Devart.Sdac
{
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;

	[Borland.Delphi.TUnitName("Devart.Sdac.MSServicesUni")]
	public partial class TCustomMSDataTypesMap : TDataTypesMap
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class iv : Devart.Dac.TDataTypesMap.__n5ec1a0dd4ae8e5508c74ec5e
		{
			public iv()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TCustomMSDataTypesMap).TypeHandle;
				FClassParent = Devart.Dac.TDataTypesMap.__n5ec1a0dd4ae8e5508c74ec5e.__nb235c1e93c71e7796b98d39c;
			}

			static iv()
			{
				Devart.Sdac.TCustomMSDataTypesMap.aey = new Devart.Sdac.TCustomMSDataTypesMap.iv();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TCustomMSDataTypesMap).TypeHandle);
			}

			public override Borland.Vcl.TFieldType GetFieldType(ushort DataType)
			{
				Borland.Vcl.TFieldType result;
				// Example: GetFieldType(100) returns ftWideMemo without consulting the base, while
				// GetFieldType(101) returns whatever the base map gives.
				if (DataType == 100)
				{
					result = Borland.Vcl.TFieldType.ftWideMemo;
					return result;
				}
				result = base.GetFieldType(DataType);
				return result;
			}


			/// <summary>
			/// Parameterless factory for TCustomMSDataTypesMap.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TCustomMSDataTypesMap();
			}


		}
#endregion
		#endregion
	}
}

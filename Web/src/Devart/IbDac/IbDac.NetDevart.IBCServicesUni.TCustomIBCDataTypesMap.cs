/*
 * Nested class ki stands for TCustomIBCDataTypesMap at run time and converts between numeric data
 * type codes and field types. Reading a code, two values get fixed-length character field types
 * here and every other code goes to the base map. Writing, the field type's ordinal indexes a
 * table in IBCServicesUni.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data;
using System.Data.Common;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.IbDac
{
    [Borland.Delphi.TUnitName("Devart.IbDac.IBCServicesUni")]
    public partial class TCustomIBCDataTypesMap : Devart.Dac.TDataTypesMap
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class ki : Devart.Dac.TDataTypesMap.__n5ec1a0dd4ae8e5508c74ec5e
        {
            public ki() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.IbDac.TCustomIBCDataTypesMap).TypeHandle;
                FClassParent = Devart.Dac.TDataTypesMap.__n5ec1a0dd4ae8e5508c74ec5e.__nb235c1e93c71e7796b98d39c;
            }
            
            static ki()
            {
                agl = new Devart.IbDac.TCustomIBCDataTypesMap.ki();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.TCustomIBCDataTypesMap).TypeHandle);
            }

            public override Borland.Vcl.TFieldType GetFieldType(ushort DataType)
            {
                Borland.Vcl.TFieldType Result;
                // For example, 103 gives ftFixedWideChar, while 104 falls through to the base
                // class and gets whatever that class maps it to.
                switch (DataType)
                {
                    case 102:
                        Result = Borland.Vcl.TFieldType.ftFixedChar;
                        break;
                    case 103:
                        Result = Borland.Vcl.TFieldType.ftFixedWideChar;
                        break;
                    default:
                        Result = base.GetFieldType(DataType);
                        break;
                }
                return Result;
            }

            public override int GetDataType(Borland.Vcl.TFieldType FieldType)
            {
                // Converts the enum to its underlying integer and reads that position in
                // IBCDataTypeMap, so the table needs an entry for every TFieldType value passed
                // in. This direction never consults the base map and has no special case for the
                // two codes handled above.
                return Devart.IbDac.Units.IBCServicesUni.IBCDataTypeMap[(int) FieldType];
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.IbDac.TCustomIBCDataTypesMap();
            }
            
        }
    }
}

/*
 * Converts between TFieldType values and numeric data type codes through the
 * TCustomOraDataTypesMap class object. GetDataType reads a lookup table indexed by field type.
 * GetFieldType settles a fixed set of codes itself and passes every other code to the base map.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.Odac
{
    [TUnitName("Devart.Odac.OraServicesUni")]
    public partial class TCustomOraDataTypesMap : TDataTypesMap
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TCustomOraDataTypesMapClass : TDataTypesMap.__n5ec1a0dd4ae8e5508c74ec5e
        {
            public static TCustomOraDataTypesMapClass Instance;

            public TCustomOraDataTypesMapClass() : base()
            {
                FInstanceTypeHandle = typeof(TCustomOraDataTypesMap).TypeHandle;
                FClassParent = TDataTypesMap.__n5ec1a0dd4ae8e5508c74ec5e.__nb235c1e93c71e7796b98d39c;
            }

            static TCustomOraDataTypesMapClass()
            {
                Instance = new TCustomOraDataTypesMap.TCustomOraDataTypesMapClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomOraDataTypesMap).TypeHandle);
            }

            /// <summary>
            /// The enum's integer value is used directly as an index into
            /// Units.OraServicesUni.OraDataTypeMap, so that table needs an entry for every field
            /// type passed in.
            /// </summary>
            public override int GetDataType(TFieldType FieldType)
            {
                return Units.OraServicesUni.OraDataTypeMap[(int)FieldType];
            }

            public override TFieldType GetFieldType(ushort DataType)
            {
                // Stacked case labels share one result. Codes 103 and 123 both give ftOraClob, and
                // codes 104, 106, 108 through 113, 115 and 116 all give ftUnknown. A code that is
                // not listed, such as 105 or 114, falls to the default branch and is resolved by
                // the base map.
                switch (DataType)
                {
                    case 102:
                        return TFieldType.ftOraBlob;

                    case 103:

                    case 123:
                        return TFieldType.ftOraClob;

                    case 107:
                        return TFieldType.ftFixedChar;

                    case 117:
                        return TFieldType.ftFixedWideChar;

                    case 31:
                        return TFieldType.ftTimeStamp;

                    case 104:

                    case 106:

                    case 108:

                    case 109:

                    case 110:

                    case 111:

                    case 112:

                    case 113:

                    case 115:

                    case 116:
                        return TFieldType.ftUnknown;

                    default:
                        return base.GetFieldType(DataType);
                }
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new TCustomOraDataTypesMap();
            }
        }
    }
}

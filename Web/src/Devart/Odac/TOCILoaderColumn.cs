/*
 * Adds three loader settings to TCRLoaderColumn: a date format exposed through the DateFormat
 * property, and an offset and a column type kept as internal fields. The static constructor runs
 * the OraClassesUni unit initializer before the class is first used.
 */
#pragma warning disable 108
#pragma warning disable 162
namespace Devart.Odac {
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public partial class TOCILoaderColumn : Devart.Dac.TCRLoaderColumn {
        
        internal string FDateFormat;
        internal int FOffset;
        internal int FColumnType;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public string DateFormat {
            get {
                return FDateFormat;
            }
            
            set  {
                // The setter stores the value exactly as given; no check of the format text is
                // made here.
                FDateFormat = value;
            }
        }
        /// <summary>
        /// Forces the unit's class constructor to run first so unit-level initialization is done
        /// before any instance exists.
        /// </summary>
        static TOCILoaderColumn() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Odac.Units.OraClassesUni).TypeHandle);
        }
        
        public TOCILoaderColumn() {
        }
    }
}

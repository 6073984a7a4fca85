/*
 * Class objects for the loader TOCILoader and its column type TOCILoaderColumn. Besides the
 * factory that creates a loader, TOCILoaderClass overrides two lookups that tell the base loader
 * which class objects to use. GetColumnClass returns the TOCILoaderColumn class object defined
 * further down, and GetRecordSetClass returns a value read from TOCIRecordSet. Both class objects
 * keep a shared Instance that their static constructors build.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Devart.Dac;

namespace Devart.Odac
{
    [TUnitName("Devart.Odac.OraClassesUni")]
    public partial class TOCILoader : TCRLoader
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TOCILoaderClass : TCRLoader.__n4f88db26331223b8bb22fbce
        {
            public static TOCILoaderClass Instance;

            public TOCILoaderClass() : base()
            {
                FInstanceTypeHandle = typeof(TOCILoader).TypeHandle;
                FClassParent = TCRLoader.__n4f88db26331223b8bb22fbce.__nb235c1e93c71e7796b98d39c;
            }

            static TOCILoaderClass()
            {
                Instance = new TOCILoader.TOCILoaderClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOCILoader).TypeHandle);
            }

            /// <summary>
            /// This override replaces the base loader's record-set lookup, and the value now comes
            /// from TOCIRecordSet. The TAliasType attribute tags the return with the record-set
            /// class-object type.
            /// </summary>
            [return: TAliasType(typeof(TCRRecordSet.__na904367952fb923b78345f4c))]
            protected internal override TCRRecordSet.__na904367952fb923b78345f4c GetRecordSetClass()
            {
                return TOCIRecordSet.dx.aah;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOCILoader();
            }

            /// <summary>
            /// Returns the shared column class object rather than a new one. The first read of
            /// TOCILoaderColumnClass.Instance runs that class's static constructor, so the value is
            /// built before it is returned.
            /// </summary>
            [return: TAliasType(typeof(TCRLoaderColumn.__n762b826f3868ef2931e4cab6))]
            public override TCRLoaderColumn.__n762b826f3868ef2931e4cab6 GetColumnClass()
            {
                return TOCILoaderColumn.TOCILoaderColumnClass.Instance;
            }
        }
    }

    [TUnitName("Devart.Odac.OraClassesUni")]
    public partial class TOCILoaderColumn : TCRLoaderColumn
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TOCILoaderColumnClass : TCRLoaderColumn.__n762b826f3868ef2931e4cab6
        {
            public static TOCILoaderColumnClass Instance;

            public TOCILoaderColumnClass() : base()
            {
                FInstanceTypeHandle = typeof(TOCILoaderColumn).TypeHandle;
                FClassParent = TCRLoaderColumn.__n762b826f3868ef2931e4cab6.__nb235c1e93c71e7796b98d39c;
            }

            static TOCILoaderColumnClass()
            {
                Instance = new TOCILoaderColumn.TOCILoaderColumnClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOCILoaderColumn).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307()
            {
                // Each call returns a fresh column; only the class object is shared.
                return new TOCILoaderColumn();
            }
        }
    }
}

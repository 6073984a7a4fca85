/*
 * Nested class ke stands for TGDSLoaderColumn at run time. Its static constructor makes the one
 * shared instance held in agh, which TGDSLoader's class object returns as its column class. Its
 * factory method returns a new column.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.IbDac
{
    [Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
    public partial class TGDSLoaderColumn : Devart.Dac.TCRLoaderColumn
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class ke : Devart.Dac.TCRLoaderColumn.__n762b826f3868ef2931e4cab6
        {
            public ke() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.IbDac.TGDSLoaderColumn).TypeHandle;
                FClassParent = Devart.Dac.TCRLoaderColumn.__n762b826f3868ef2931e4cab6.__nb235c1e93c71e7796b98d39c;
            }
            
            static ke()
            {
                // agh is created first and TGDSLoaderColumn's static constructor is then run, so
                // both are initialised by the time this constructor ends. RunClassConstructor does
                // nothing if that constructor has already run.
                agh = new Devart.IbDac.TGDSLoaderColumn.ke();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.TGDSLoaderColumn).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new Devart.IbDac.TGDSLoaderColumn();
            }
            
        }
    }
}

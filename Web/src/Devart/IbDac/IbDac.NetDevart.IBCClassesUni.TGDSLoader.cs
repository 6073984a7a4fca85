/*
 * Nested class kd stands for TGDSLoader at run time. Its static constructor makes the one shared
 * instance, held in agg. Each instance records TGDSLoader as its type and links to the base
 * loader's class object as its parent. It builds new loaders through its parameterless factory
 * method and returns TGDSRecordSet.jg.afj and its column class object.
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
    public partial class TGDSLoader : Devart.Dac.TCRLoader
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kd : Devart.Dac.TCRLoader.__n4f88db26331223b8bb22fbce
        {
            public kd() :
                base()
            {
                // Records TGDSLoader as the type this class object describes.
                FInstanceTypeHandle = typeof(Devart.IbDac.TGDSLoader).TypeHandle;
                // Links to the base loader's shared class object, so the parent chain follows the
                // class inheritance.
                FClassParent = Devart.Dac.TCRLoader.__n4f88db26331223b8bb22fbce.__nb235c1e93c71e7796b98d39c;
            }
            
            static kd()
            {
                // The singleton is assigned before the outer type's static constructor is forced
                // to run, so the field is already set while that initialisation runs.
                agg = new Devart.IbDac.TGDSLoader.kd();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.TGDSLoader).TypeHandle);
            }

            [return: Borland.Delphi.TAliasType(typeof(Devart.Dac.TCRRecordSet.__na904367952fb923b78345f4c))]
            protected internal override Devart.Dac.TCRRecordSet.__na904367952fb923b78345f4c
                GetRecordSetClass()
            {
                // Returns TGDSRecordSet.jg.afj in place of the base result.
                Devart.Dac.TCRRecordSet.__na904367952fb923b78345f4c Result = Devart.IbDac.TGDSRecordSet.jg.afj;
                return Result;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new Devart.IbDac.TGDSLoader();
            }

            [return: Borland.Delphi.TAliasType(typeof(Devart.Dac.TCRLoaderColumn.__n762b826f3868ef2931e4cab6))]
            public override Devart.Dac.TCRLoaderColumn.__n762b826f3868ef2931e4cab6
                GetColumnClass()
            {
                // Reading ke.agh triggers ke's static constructor on first access if it has not
                // already run, so the shared column class object exists before it is returned.
                Devart.Dac.TCRLoaderColumn.__n762b826f3868ef2931e4cab6 Result = Devart.IbDac.TGDSLoaderColumn.ke.agh;
                return Result;
            }
            
        }
    }
}

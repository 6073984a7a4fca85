/*
 * Nested class ku stands for TMySqlBind at run time. Its static constructor stores the one shared
 * instance in agx and forces TMySqlBind's static setup. Its factory method returns a new
 * TMySqlBind built with no arguments.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlBindUni")]
    public partial class TMySqlBind
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class ku : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public ku() :
                base()
            {
                // No parent class object is set, because TMySqlBind declares no base class.
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySqlBind).TypeHandle;
            }
            
            static ku()
            {
                agx = new Devart.MyDac.TMySqlBind.ku();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySqlBind).TypeHandle);
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMySqlBind();
            }
            
        }
    }
}

/*
 * Nested class kt stands for TMySqlBinds at run time and keeps its single shared instance in agw.
 * Its factory method creates TMySqlBinds objects from a length.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlBindUni")]
    public partial class TMySqlBinds : System.IDisposable
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kt : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public kt() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySqlBinds).TypeHandle;
            }
            
            static kt()
            {
                // agw is set before TMySqlBinds' static constructor is forced, so the field exists
                // during that setup.
                agw = new Devart.MyDac.TMySqlBinds.kt();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySqlBinds).TypeHandle);
            }

            /// <summary>
            /// Len is handed to the TMySqlBinds constructor unchecked, so the handling of zero or
            /// negative values is left to that constructor.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(int Len)
            {
                return new Devart.MyDac.TMySqlBinds(Len);
            }
            
        }
    }
}

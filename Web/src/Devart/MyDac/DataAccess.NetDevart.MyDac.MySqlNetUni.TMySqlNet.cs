/*
 * Nested class kq stands for TMySqlNet at run time. It records TMySqlNet as its type, keeps its
 * one shared instance in agt and builds new TMySqlNet objects through its factory method.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlNetUni")]
    public partial class TMySqlNet : System.IDisposable
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kq : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public kq() :
                base()
            {
                // Only the type handle is set. No FClassParent is named, since TMySqlNet declares
                // no base class.
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySqlNet).TypeHandle;
            }
            
            static kq()
            {
                agt = new Devart.MyDac.TMySqlNet.kq();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySqlNet).TypeHandle);
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMySqlNet();
            }
            
        }
    }
}

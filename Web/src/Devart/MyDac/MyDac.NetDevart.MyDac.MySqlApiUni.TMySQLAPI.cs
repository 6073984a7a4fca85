/*
 * Nested class kl stands for TMySQLAPI at run time. The class objects of TMySQLAPIClient and
 * TMySQLAPIDirect derive from it and name its shared instance ago as their parent.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlApiUni")]
    public partial class TMySQLAPI
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kl : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public kl() :
                base()
            {
                // No FClassParent is set: TMySQLAPI declares no base class, so ago is the root of
                // this chain.
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySQLAPI).TypeHandle;
            }
            
            static kl()
            {
                // ago is assigned before TMySQLAPI's static constructor is forced, so derived
                // class objects that read it as their parent find it set.
                ago = new Devart.MyDac.TMySQLAPI.kl();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySQLAPI).TypeHandle);
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMySQLAPI();
            }
            
        }
    }
}

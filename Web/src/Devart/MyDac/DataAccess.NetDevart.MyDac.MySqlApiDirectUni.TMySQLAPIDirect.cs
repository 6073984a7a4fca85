/*
 * Nested class kn stands for TMySQLAPIDirect at run time. Its static constructor stores the single
 * shared instance in agq and then makes sure TMySQLAPIDirect's own static setup has run. Its
 * factory method returns a new TMySQLAPIDirect.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlApiDirectUni")]
    public partial class TMySQLAPIDirect : Devart.MyDac.TMySQLAPI, System.IDisposable
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kn : Devart.MyDac.TMySQLAPI.kl
        {
            public kn() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySQLAPIDirect).TypeHandle;
                // The parent is TMySQLAPI's class object ago, reached through kl, which matches
                // TMySQLAPIDirect deriving from TMySQLAPI.
                FClassParent = Devart.MyDac.TMySQLAPI.kl.ago;
            }
            
            static kn()
            {
                agq = new Devart.MyDac.TMySQLAPIDirect.kn();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySQLAPIDirect).TypeHandle);
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMySQLAPIDirect();
            }
            
        }
    }
}

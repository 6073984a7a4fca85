/*
 * Nested class kk stands for TMySQLAPIClient at run time and keeps its shared instance in agn. It
 * also returns a library file name. km, the class object for TMySQLAPIEmbedded, derives from kk
 * and overrides that name.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlApiUni")]
    public partial class TMySQLAPIClient : Devart.MyDac.TMySQLAPI, System.IDisposable
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kk : Devart.MyDac.TMySQLAPI.kl
        {
            public kk() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySQLAPIClient).TypeHandle;
                // The parent is TMySQLAPI's ago, matching TMySQLAPIClient deriving from TMySQLAPI.
                FClassParent = Devart.MyDac.TMySQLAPI.kl.ago;
            }
            
            static kk()
            {
                agn = new Devart.MyDac.TMySQLAPIClient.kk();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySQLAPIClient).TypeHandle);
            }

            /// <summary>
            /// Virtual so that a derived class object can give another file name. kk returns
            /// libmysql.dll, and km returns libmysqld.dll.
            /// </summary>
            protected internal virtual string GetLibraryName()
            {
                return "libmysql.dll";
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMySQLAPIClient();
            }
            
        }
    }
}

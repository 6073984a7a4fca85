/*
 * Nested class km stands for TMySQLAPIEmbedded at run time and keeps its shared instance in agp.
 * It inherits kk's behaviour except for the library file name it returns.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlApiUni")]
    public partial class TMySQLAPIEmbedded : Devart.MyDac.TMySQLAPIClient
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class km : Devart.MyDac.TMySQLAPIClient.kk
        {
            public km() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySQLAPIEmbedded).TypeHandle;
                // The parent is kk.agn, so the instance chain runs agp, agn, ago, following
                // TMySQLAPIEmbedded, TMySQLAPIClient and TMySQLAPI.
                FClassParent = Devart.MyDac.TMySQLAPIClient.kk.agn;
            }
            
            static km()
            {
                agp = new Devart.MyDac.TMySQLAPIEmbedded.km();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySQLAPIEmbedded).TypeHandle);
            }

            /// <summary>
            /// This is the only behaviour that differs from kk: it returns libmysqld.dll instead of
            /// libmysql.dll.
            /// </summary>
            protected internal override string GetLibraryName()
            {
                return "libmysqld.dll";
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMySQLAPIEmbedded();
            }
            
        }
    }
}

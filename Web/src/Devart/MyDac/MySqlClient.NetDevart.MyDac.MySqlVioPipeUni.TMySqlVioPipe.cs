/*
 * Nested class kv stands for TMySqlVioPipe at run time and is chained under the TCRVio base class
 * object. Its one factory method builds a TMySqlVioPipe from a host name, a port and a socket
 * name.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Devart.Dac;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlVioPipeUni")]
    public partial class TMySqlVioPipe : Devart.Dac.TCRVio
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kv : Devart.Dac.TCRVio.__n0d2f8dd237609f02b1071cbf
        {
            public kv() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySqlVioPipe).TypeHandle;
                FClassParent = Devart.Dac.TCRVio.__n0d2f8dd237609f02b1071cbf.__nb235c1e93c71e7796b98d39c;
            }
            
            static kv()
            {
                // agy is set before TMySqlVioPipe's static constructor is forced, so the field is
                // ready during that initialisation.
                agy = new Devart.MyDac.TMySqlVioPipe.kv();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySqlVioPipe).TypeHandle);
            }

            /// <summary>
            /// All three values go to the constructor as given. Nothing here checks for an empty
            /// host name or a port out of range.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(string hostname, int port, string unix_socket)
            {
                object Result = new Devart.MyDac.TMySqlVioPipe(hostname, 
                    port, unix_socket);
                return Result;
            }
            
        }
    }
}

/*
 * Nested class ky stands for TMyConnectionPoolManager at run time and hands out pooled
 * connections. GetConnection lazily creates one process-wide manager in MyConnectionPoolUni under
 * a lock. It then asks that manager for a connection for the given parameters. The ky instance the
 * call runs on plays no part in the result.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MyConnectionPoolUni")]
    public partial class TMyConnectionPoolManager : Devart.Dac.TCRConnectionPoolManager
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class ky : Devart.Dac.TCRConnectionPoolManager.__ne4579be4414b73b1e1eac582
        {
            public ky() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMyConnectionPoolManager).TypeHandle;
                FClassParent = Devart.Dac.TCRConnectionPoolManager.__ne4579be4414b73b1e1eac582.__nb235c1e93c71e7796b98d39c;
            }
            
            static ky()
            {
                ahb = new Devart.MyDac.TMyConnectionPoolManager.ky();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMyConnectionPoolManager).TypeHandle);
            }

            public override Devart.Dac.TCRConnection GetConnection(Devart.Dac.TCRConnectionParameters ConnectionParameters,
                [Borland.Delphi.TAliasType(typeof(Devart.Dac.TCustomDASQLMonitor.__n9dce901959942ea2cc607288))] 
                Devart.Dac.TCustomDASQLMonitor.__n9dce901959942ea2cc607288 SQLMonitorClass)
            {
                Devart.Dac.TCRConnection Result;
                // The lock makes concurrent first calls create only one manager. It covers only
                // the null check and the creation.
                Devart.MyDac.Units.MyConnectionPoolUni.LockPoolManagerCreate.Enter();
                try
                {
                    if (Devart.MyDac.Units.MyConnectionPoolUni.ConnectionPoolManager == null)
                    {
                        Devart.MyDac.Units.MyConnectionPoolUni.ConnectionPoolManager = 
                            (new Devart.MyDac.TMyConnectionPoolManager());
                        // SQLMonitorClass is taken from the first caller alone. Later calls that
                        // pass another monitor class leave the existing manager unchanged.
                        Devart.MyDac.Units.MyConnectionPoolUni.ConnectionPoolManager.SQLMonitorClass = SQLMonitorClass;
                    }
                }
                finally
                {
                    // Released in finally, so if creation throws the lock is still freed. If the
                    // constructor throws, the field stays null and the next call tries again.
                    Devart.MyDac.Units.MyConnectionPoolUni.LockPoolManagerCreate.Leave();
                }
                // Runs outside the lock, so connection requests from different threads are not
                // serialised here.
                Result = 
                    Devart.MyDac.Units.MyConnectionPoolUni.ConnectionPoolManager.InternalGetConnection(ConnectionParameters);
                return Result;
            }
            
            /// <summary>
            /// Builds a standalone manager and does not touch the shared ConnectionPoolManager
            /// field.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMyConnectionPoolManager();
            }
            
        }
    }
}

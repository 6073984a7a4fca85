/*
 * Class objects for TMSConnectionPoolManager and TMSLocalConnectionPool.
 * TMSConnectionPoolManagerClass.GetConnection creates, on first use, one shared manager stored in
 * Units.MSConnectionPoolUni.ConnectionPoolManager, with LockPoolManagerCreate guarding that
 * creation. It then asks the stored manager for a connection. TMSLocalConnectionPoolClass builds a
 * pool from a manager and a set of connection parameters.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Devart.Dac;

namespace Devart.Sdac
{
    [TUnitName("Devart.Sdac.MSConnectionPoolUni")]
    public partial class TMSConnectionPoolManager : TCRConnectionPoolManager
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TMSConnectionPoolManagerClass : TCRConnectionPoolManager.__ne4579be4414b73b1e1eac582
        {
            public static TMSConnectionPoolManagerClass Instance;

            public TMSConnectionPoolManagerClass() : base()
            {
                FInstanceTypeHandle = typeof(TMSConnectionPoolManager).TypeHandle;
                FClassParent = TCRConnectionPoolManager.__ne4579be4414b73b1e1eac582.__nb235c1e93c71e7796b98d39c;
            }

            static TMSConnectionPoolManagerClass()
            {
                Instance = new TMSConnectionPoolManager.TMSConnectionPoolManagerClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMSConnectionPoolManager).TypeHandle);
            }

            public override TCRConnection GetConnection(TCRConnectionParameters ConnectionParameters, [TAliasType(typeof(TCustomDASQLMonitor.__n9dce901959942ea2cc607288))] TCustomDASQLMonitor.__n9dce901959942ea2cc607288 SQLMonitorClass)
            {
                // The lock covers only the null check and the creation, so two callers arriving
                // together cannot both build a manager. Leave is in finally, so if the constructor
                // throws, the lock is still released, ConnectionPoolManager stays null and the
                // next call tries again.
                Units.MSConnectionPoolUni.LockPoolManagerCreate.Enter();
                try
                {
                    if (Units.MSConnectionPoolUni.ConnectionPoolManager == null)
                    {
                        Units.MSConnectionPoolUni.ConnectionPoolManager = new TMSConnectionPoolManager();
                        // SQLMonitorClass is taken only from the call that creates the manager. If
                        // the first call passes monitor class A and a later one passes B, the
                        // manager keeps A.
                        Units.MSConnectionPoolUni.ConnectionPoolManager.SQLMonitorClass = SQLMonitorClass;
                    }
                }
                finally
                {
                    Units.MSConnectionPoolUni.LockPoolManagerCreate.Leave();
                }

                // InternalGetConnection runs after the lock is released, on whichever manager the
                // shared field holds at that point.
                return Units.MSConnectionPoolUni.ConnectionPoolManager.InternalGetConnection(ConnectionParameters);
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new TMSConnectionPoolManager();
            }
        }
    }

    [TUnitName("Devart.Sdac.MSConnectionPoolUni")]
    public partial class TMSLocalConnectionPool : TCRLocalConnectionPool
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TMSLocalConnectionPoolClass : TCRLocalConnectionPool.__n964de598c86efd60596b4fe6
        {
            public static TMSLocalConnectionPoolClass Instance;

            public TMSLocalConnectionPoolClass() : base()
            {
                FInstanceTypeHandle = typeof(TMSLocalConnectionPool).TypeHandle;
                FClassParent = TCRLocalConnectionPool.__n964de598c86efd60596b4fe6.__nb235c1e93c71e7796b98d39c;
            }

            static TMSLocalConnectionPoolClass()
            {
                Instance = new TMSLocalConnectionPool.TMSLocalConnectionPoolClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMSLocalConnectionPool).TypeHandle);
            }

            /// <summary>
            /// The pool is bound to the manager and connection parameters given, both forwarded
            /// unchanged.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters)
            {
                return new TMSLocalConnectionPool(Manager, ConnectionParameters);
            }
        }
    }
}

// Devart.Odac: what the Oracle pools (OraConnectionPoolUni) answer for their base: putting a
// connection back and clearing the pool.
namespace Devart.Odac
{
    using System;
    using Devart.Dac;

    public partial class TOraOCIConnectionPool
    {
        /// <summary>The session goes back to OCI's session pool, which keeps it for reuse.</summary>
        public override bool PutConnection(TCRConnection Connection)
        {
            InternalPutConnection(Connection);
            return true;
        }

        /// <summary>Drops the idle sessions: when none is taken, OCI's pool is destroyed and made
        /// again on the next request.</summary>
        public override void Clear()
        {
            if (FTakenConnectionsCount > 0)
                return;
            FreeOCIPool();
            hOCISPool = IntPtr.Zero;
            FPoolName = null;
        }
    }

    public partial class TOraMTSConnectionPool
    {
        /// <summary>The connection is closed and freed: the transaction server pools the sessions.</summary>
        public override bool PutConnection(TCRConnection Connection)
        {
            InternalPutConnection(Connection);
            return false;
        }

        /// <summary>The pool keeps no idle connections of its own, so there is nothing to drop.</summary>
        public override void Clear()
        {
        }
    }
}

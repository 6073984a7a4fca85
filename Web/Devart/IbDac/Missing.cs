// Members the InterBase provider's files call and the first commit lacks: the frame of the
// transaction's parameter buffer builder, the names of the transaction parameters (the client
// library's isc_tpb_* codes, 1-based), and the dump processor's steps.
namespace Devart.IbDac
{
    using System;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;

    public partial class TGDSTransaction
    {
        /// <summary>The frame CreateTPB shares with AddIsolationLevel: the size the buffer has.</summary>
        internal struct bx
        {
            public int TPBSize;
        }

        /// <summary>The transaction parameter names; a name's code is its position from 1.</summary>
        internal static class bz
        {
            public static readonly string[] TPBConstantNames = {
                "consistency", "concurrency", "shared", "protected", "exclusive", "wait", "nowait",
                "read", "write", "lock_read", "lock_write", "verb_time", "commit_time", "ignore_limbo",
                "read_committed", "autocommit", "rec_version", "no_rec_version", "restart_requests",
                "no_auto_undo", "lock_timeout" };
        }
    }
}

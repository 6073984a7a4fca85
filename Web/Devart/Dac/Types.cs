// Devart.Dac: the shared base of the data-access providers (connections, commands, record sets, field
// and parameter descriptions, SQL parsing, data set services). Enumerations and small types.
namespace Devart.Dac
{
    using System;

    public enum TCursorState : byte
    {
        csInactive, csOpen, csParsed, csPrepared, csBound, csExecuteFetchAll, csExecuting, csExecuted,
        csFetching, csFetchingAll, csFetched
    }

    public enum TCommandType : byte { ctUnknown, ctStatement, ctCursor }

    public enum TParamDirection : byte { pdUnknown, pdInput, pdOutput, pdInputOutput, pdResult }

    public enum TFieldDescKind : byte { fdkData, fdkCached, fdkCalculated, fdkField }

    public enum TCRIsolationLevel : byte
    {
        ilReadCommitted, ilReadUncommitted, ilRepeatableRead, ilIsolated, ilSnapshot, ilCustom
    }

    public enum TCRTransactionAction : byte { taCommit, taRollback }

    public enum TStatementType : byte
    {
        stQuery, stInsert, stUpdate, stDelete, stLock, stRefresh, stCustom, stRefreshQuick,
        stRefreshCheckDeleted, stBatchUpdate
    }

    [Flags]
    public enum TStatementTypes : ushort
    {
        None = 0, stQuery = 1, stInsert = 2, stUpdate = 4, stDelete = 8, stLock = 16, stRefresh = 32,
        stCustom = 64, stRefreshQuick = 128, stRefreshCheckDeleted = 256, stBatchUpdate = 512
    }

    public enum TLocateExOption : byte { lxCaseInsensitive, lxPartialKey, lxNearest, lxNext, lxUp, lxPartialCompare }

    [Flags]
    public enum TLocateExOptions : byte
    {
        None = 0, lxCaseInsensitive = 1, lxPartialKey = 2, lxNearest = 4, lxNext = 8, lxUp = 16,
        lxPartialCompare = 32
    }

    /// <summary>The key fields and data fields of a table, as the updater builds its WHERE and SET.</summary>
    public struct TKeyAndDataFields
    {
        public TCRFieldDesc[] KeyFieldDescs;
        public TCRFieldDesc[] DataFieldDescs;
    }
}

/*
 * Byte-backed enums naming the MySQL client's connection protocols, client structure versions,
 * options, connection status, prepared-statement state and server commands. None sets explicit
 * values, so each member's number is its position counted from 0. Inserting or reordering members
 * therefore shifts every later value wherever those values are stored or passed as numbers.
 */
namespace Devart.MyDac {
    #pragma warning disable 1591
    
    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyCallUni")]
    public enum MYSQL_PROTOCOL_TYPE : byte {
        
        MYSQL_PROTOCOL_DEFAULT,
        
        MYSQL_PROTOCOL_TCP,
        
        MYSQL_PROTOCOL_SOCKET,
        
        MYSQL_PROTOCOL_PIPE,
        
        MYSQL_PROTOCOL_MEMORY,
        
        MYSQL_PROTOCOL_SSL,
    }
    
    
    /// <summary>
    /// cvDirect is 0 and the versioned members follow in ascending order, cv3 as 1 through cv411 as
    /// 4, so comparing ordinals follows version order.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyCallUni")]
    public enum TClientStructVer : byte {
        
        cvDirect,
        
        cv3,
        
        cv4,
        
        cv410,
        
        cv411,
    }

    /// <summary>
    /// Option numbers are positional, for example MYSQL_OPT_PROTOCOL is 9 and MYSQL_SECURE_AUTH is
    /// 18. Only appending a new option leaves the existing numbers unchanged.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyCallUni")]
    public enum TMySqlOption : byte {
        
        MYSQL_OPT_CONNECT_TIMEOUT,
        
        MYSQL_OPT_COMPRESS,
        
        MYSQL_OPT_NAMED_PIPE,
        
        MYSQL_INIT_COMMAND,
        
        MYSQL_READ_DEFAULT_FILE,
        
        MYSQL_READ_DEFAULT_GROUP,
        
        MYSQL_SET_CHARSET_DIR,
        
        MYSQL_SET_CHARSET_NAME,
        
        MYSQL_OPT_LOCAL_INFILE,
        
        MYSQL_OPT_PROTOCOL,
        
        MYSQL_SHARED_MEMORY_BASE_NAME,
        
        MYSQL_OPT_READ_TIMEOUT,
        
        MYSQL_OPT_WRITE_TIMEOUT,
        
        MYSQL_OPT_USE_RESULT,
        
        MYSQL_OPT_USE_REMOTE_CONNECTION,
        
        MYSQL_OPT_USE_EMBEDDED_CONNECTION,
        
        MYSQL_OPT_GUESS_CONNECTION,
        
        MYSQL_SET_CLIENT_IP,
        
        MYSQL_SECURE_AUTH,
    }
    
    /// <summary>
    /// msReady is 0, so a zero-initialised status reads as ready rather than as holding a result.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyCallUni")]
    public enum TMySqlStatus : byte {
        
        msReady,
        
        msGetResult,
        
        msUseResult,
    }

    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyCallUni")]
    public enum TPrepStmtState : byte {
        
        psUnknown,
        
        psPrepare,
        
        psExecute,
    }
    
    /// <summary>
    /// Ordinals follow the MySQL client/server protocol command byte order: scQuery is 3, scPing is
    /// 14, and scPrepare through scCloseStmt are 22 to 25. A gap or an extra member would shift the
    /// values of all later members.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyCallUni")]
    public enum TServerCommand : byte {
        
        scSleep,
        
        scQuit,
        
        scInitDb,
        
        scQuery,
        
        scFieldList,
        
        scCreateDb,
        
        scDropDb,
        
        scRefresh,
        
        scShutdown,
        
        scStatistics,
        
        scProcessInfo,
        
        scConnect,
        
        scProcessKill,
        
        scDebug,
        
        scPing,
        
        scTime,
        
        scDelayedInsert,
        
        scChangeUser,
        
        scBunLogDump,
        
        scTableDump,
        
        scConnectOut,
        
        scRegisterSlave,
        
        scPrepare,
        
        scExecute,
        
        scLongData,
        
        scCloseStmt,
    }

    #pragma warning restore 1591
}

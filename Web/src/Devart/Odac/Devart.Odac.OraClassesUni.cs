/*
 * Declares callback delegates and byte-backed state or option enums for Oracle connections,
 * transactions, change notification and pooling, all numbered by position from 0.
 * TFailoverCallback and TOCIAlerterTimeoutCallback return a decision through a ref bool, which the
 * caller reads after the handler runs.
 */
namespace Devart.Odac {
    #pragma warning disable 1591
    
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public delegate void TChangeNotifyCallback(TChangeNotifyEventType NotifyType, TNotifyTableChanges TableChanges);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public delegate void TEndMethod(System.Exception E);

    /// <summary>
    /// Retry is ref, so the value it holds when the handler returns is what the caller acts on.
    /// FailoverState and FailoverType arrive as raw uint codes, not enums.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public delegate void TFailoverCallback(uint FailoverState, uint FailoverType, ref bool Retry);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public delegate void TInfoMessageCallback(EOraError Error);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public delegate void TModifyAction();

    /// <summary>
    /// Continue is ref, so leaving it unchanged keeps whatever value the caller set before invoking
    /// the handler.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public delegate void TOCIAlerterTimeoutCallback(ref bool Continue);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public delegate void TRunMethod();

    /// <summary>
    /// cneNone is 0, so a zero-initialised field reads as no event.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public enum TChangeNotifyEventType : byte {
        
        cneNone,
        
        cneStartup,
        
        cneShutdown,
        
        cneShutdownAny,
        
        cneDropDB,
        
        cneDereg,
        
        cneObjChange,
    }
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public enum TConnectMode : byte {
        
        cmNormal,
        
        cmSysOper,
        
        cmSysDBA,
        
        cmSysASM,
    }

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public enum TConnectionType : byte {
        
        ctDefault,
        
        ctOCIPooled,
        
        ctMTSPooled,
    }

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public enum TLobType : byte {
        
        ltBlob,
        
        ltClob,
        
        ltNClob,
    }

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public enum TMessageType : byte {
        
        mtNone,

        mtNumber,
        
        mtString,
        
        mtDate,
    }
  
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public enum TNlsParamType : byte {
        
        nlsDateLanguage,
        
        nlsDateFormat,
        
        nlsNumericCharacters,
        
        nlsTimeStampFormat,
        
        nlsTimeStampTZFormat,
    }

    /// <summary>
    /// omDefault is 0, and the FirstRows members run from 1000 down to 1 (ordinals 1 to 4) before
    /// the plain omFirstRows at 5, so ordinal order is not the numeric order of the row counts.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public enum TOptimizerMode : byte {
        
        omDefault,
        
        omFirstRows1000,

        omFirstRows100,
        
        omFirstRows10,
        
        omFirstRows1,
        
        omFirstRows,
        
        omAllRows,
        
        omChoose,
        
        omRule,
    }
  
    /// <summary>
    /// Tagged with the OraConnectionPoolUni unit name, though it is declared beside OraClassesUni
    /// types.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraConnectionPoolUni")]
    public enum TOraPoolingType : byte {
        
        optLocal,

        optOCI,
        
        optMTS,
    }

    /// <summary>
    /// tsInactive is 0, so a zeroed state is inactive, and the ordinals run from inactive through
    /// active and prepared to finished.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public enum TOraTransactionState : byte {
        
        tsInactive,

        tsActive,
        
        tsPrepared,
        
        tsFinished,
    }
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public enum TTransactionMode : byte {
        
        tmReadOnly,
        
        tmReadWrite,
        
        tmReadCommitted,
        
        tmSerializable,
    }

    #pragma warning restore 1591
}

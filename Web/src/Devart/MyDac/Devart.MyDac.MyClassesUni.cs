/*
 * Declares callbacks for running SQL text, getting and returning a connection, and reading
 * parameters, plus byte-backed state enums for multi-result checks, protocols and fetch position.
 */
namespace Devart.MyDac {
    #pragma warning disable 1591
    
    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyClassesUni")]
    public delegate void TExecuteProc(string NativeSQL);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyClassesUni")]
    public delegate TMySQLConnection TGetMySQLConnection();

    /// <summary>
    /// osNotChecked is 0, so a zeroed value means the next-result state has not been examined yet.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyClassesUni")]
    public enum TMyOpenNextState : byte {
        
        osNotChecked,
        
        osMoreResults,
        
        osNoMoreResults,
        
        osError,
    }
    
    /// <summary>
    /// Matches MYSQL_PROTOCOL_TYPE member for member from mpDefault to mpSSL (values 0 to 5), with
    /// mpHttp added at 6.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyClassesUni")]
    public enum TMyProtocol : byte {
        
        mpDefault,
        
        mpTCP,
        
        mpSocket,
        
        mpPipe,
        
        mpMemory,
        
        mpSSL,
        
        mpHttp,
    }

    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyClassesUni")]
    public enum TMySQLFetchState : byte {
        
        fsBOF,
        
        fsMiddle,
        
        fsEof,
    }
    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyClassesUni")]
    public delegate void TReadParamsProc();
    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyClassesUni")]
    public delegate void TReturnMySQLConnection(Devart.Dac.TCRConnection CRConnection);

    #pragma warning restore 1591
}

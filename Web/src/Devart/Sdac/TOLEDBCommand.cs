/*
 * Wraps an OLE DB command for running SQL text and stored procedure calls, from creating the
 * provider command through to reading output parameters back. QueryInterfaces gets the command
 * interfaces from the connection's session under a nesting counter. SetCommandProp and
 * SetParameterInfo then push the SQL, the property sets and the parameter descriptions, after
 * which Prepare or Execute run it. Execute goes through Exec and CreateRowSetForExec, which build
 * one unmanaged parameter buffer with an accessor, call ICommand.Execute and keep a rowset, a
 * multiple-results object or an asynchronous status. A nonblocking run is finished by a worker
 * thread that polls for completion, and any other run finishes at once in EndExecute, which reads
 * output parameters, releases the interfaces and sets the cursor state. CreateProcCall loads a
 * procedure's parameters from the schema rowset and builds call-escape text from them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Sdac.Units;
namespace Devart.Sdac
{
  public partial class TOLEDBCommand: TCRCommand
  {
    /// <summary>
    /// Path text that AssertFailure puts into every assertion message, next to the caller's message
    /// and numeric tag.
    /// </summary>
    private const string SourceFileName = "D:\\Projects\\Delphi\\Dac\\SqlServer\\Source\\OLEDBAccess.pas";
    /// <summary>
    /// Keeps the low 12 bits of a parameter's data type (4095 is 0xFFF) for the source-type switch
    /// in SetParameterInfo; the size switch there and ReadParamValue compare the unmasked value.
    /// </summary>
    private const int DataTypeMask = 4095;
    /// <summary>
    /// Internal data type codes compared with TParamDesc.GetDataType(); they choose the server type
    /// name and size in SetParameterInfo and the decoding in ReadParamValue.
    /// </summary>
    private const ushort dtUnknown = 0;
    private const ushort dtString = 1;
    private const ushort dtInt8 = 2;
    private const ushort dtInt16 = 3;
    private const ushort dtInt32 = 4;
    private const ushort dtFloat = 5;
    private const ushort dtDate = 6;
    private const ushort dtTime = 7;
    private const ushort dtDateTime = 8;
    private const ushort dtWord = 9;
    private const ushort dtBoolean = 10;
    private const ushort dtInt64 = 11;
    private const ushort dtCurrency = 12;
    private const ushort dtBlob = 13;
    private const ushort dtMemo = 14;
    private const ushort dtVariant = 19;
    private const ushort dtExtString = 20;
    private const ushort dtBytes = 21;
    private const ushort dtVarBytes = 22;
    private const ushort dtExtVarBytes = 23;
    private const ushort dtLongWord = 24;
    private const ushort dtWideString = 25;
    private const ushort dtExtWideString = 26;
    private const ushort dtBCD = 27;
    private const ushort dtFMTBCD = 28;
    private const ushort dtGuid = 29;
    private const ushort dtWideMemo = 30;
    private const ushort dtXML = 100;

    /// <summary>
    /// Carries the parameter count from CreateAndFillParamAccs into RequestParamAccs, so both
    /// methods cover the same number of bindings.
    /// </summary>
    private struct LocalVars1
    {
      public int ParamCnt;
    }
    /// <summary>
    /// Holds the procedure name shared by CreateProcCall, DescribeSP and GetNames.
    /// </summary>
    private struct ProcCallVars
    {
      public string Name;
    }
    /// <summary>
    /// State passed through DescribeSP, GetNames, FillParams and FindFieldOffset: whether to fall
    /// back to the "master" database name, and the recordset opened over the schema rowset.
    /// </summary>
    private struct DescribeVars
    {
      public bool MasterDatabase;
      public TOLEDBRecordSet ParamsMetaInfo;
    }
    /// <summary>
    /// Filled by CreateRowSetForExec; AsynchComplete stays false only when a nonblocking execute
    /// returned DB_S_ASYNCHRONOUS, and that tells Exec to fetch the asynchronous status interface.
    /// </summary>
    private struct ExecVars
    {
      public bool AsynchComplete;
    }

    /// <summary>
    /// Nesting count for QueryInterfaces and ReleaseInterfaces: the interfaces are created when it
    /// goes from 0 to 1 and dropped when it goes from 1 back to 0. Destroy asserts that it is 0.
    /// </summary>
    protected internal int FQueryIntCnt;
    protected internal bool FIsSProc;
    /// <summary>
    /// True while the command is prepared as a stored procedure in RPC call style; SetParameterInfo
    /// then runs again before each execute, and Unprepare skips ICommandPrepare.Unprepare.
    /// </summary>
    protected internal bool FRPCCall;
    protected internal bool FPrepared;
    protected internal TOLEDBConnection FConnection;
    /// <summary>
    /// Guards FICommandText between BreakExec, which can call Cancel from another thread, and
    /// ReleaseInterfaces, which clears it.
    /// </summary>
    protected internal TCriticalSection FBreakExecCS;
    /// <summary>
    /// Set by BreakExec after Cancel and cleared at the start of each execute; GetNextResult turns
    /// it into one DB_E_CANCELED error when a result comes back empty.
    /// </summary>
    protected internal bool FWaitForBreak;
    protected internal bool FLastExecWarning;
    protected internal int FCommandTimeout;
    protected internal TStream FOutputStream;
    /// <summary>
    /// Non-null only while an output stream is set. Its presence makes execution ask for
    /// ISequentialStream and makes SetCommandProp add the stream property set.
    /// </summary>
    protected internal TOLEDBStream FOLEDBStream;
    protected internal TOLEDBOutputEncoding FOutputEncoding;
    protected internal bool FNotification;
    protected internal bool FDelayedSubsciption;
    protected internal string FNotificationMessage;
    protected internal string FNotificationService;
    protected internal int FNotificationTimeout;
    protected internal bool FNonBlocking;
    /// <summary>
    /// Status interface of a pending nonblocking execute; WaitAsynchCompletion polls it and clears
    /// it when the wait ends.
    /// </summary>
    protected internal ISSAsynchStatus FISSAsynchStatus;
    /// <summary>
    /// Wrapper of the worker thread that waits for a nonblocking execute; Execute asserts that none
    /// exists before creating one, and DoExecuteTerminate forgets it.
    /// </summary>
    protected internal TOLEDBThreadWrapper FExecutor;
    protected internal ICommandText FICommandText;
    protected internal ICommandPrepare FICommandPrepare;
    protected internal ICommandProperties FICommandProperties;
    /// <summary>
    /// When true, execute asks the provider for a result object (a rowset or multiple results) and
    /// keeps it instead of asking for none.
    /// </summary>
    protected internal bool FRequestIUnknown;
    protected internal bool FRequestMultipleResults;
    /// <summary>
    /// Current result object for the caller. While it is non-null, EndExecute leaves the cursor
    /// executed and output parameters are not read.
    /// </summary>
    protected internal Object FIUnknown;
    /// <summary>
    /// Next result fetched ahead by RequestParamsIfPossible; Exec moves it into FIUnknown on the
    /// next Execute, together with FRowsAffectedNext.
    /// </summary>
    protected internal Object FIUnknownNext;
    protected internal IMultipleResults FIMultipleResults;
    protected internal TCursorState FCursorState;
    /// <summary>
    /// Bindings, accessor handle and unmanaged data buffer built by CreateAndFillParamAccs and
    /// released by RequestParamsAndFreeParamAccs.
    /// </summary>
    protected internal TParamsAccessorData FParamsAccessorData;
    /// <summary>
    /// True from a successful CreateAndFillParamAccs until the matching release;
    /// CreateAndFillParamAccs asserts that it is false, so the accessor is never built twice.
    /// </summary>
    protected internal bool FParamsAccessorDataAvaible;
    /// <summary>
    /// Cleared when a new accessor is built and set once output values have been read back; GetProp
    /// reports it together with the absence of pending results.
    /// </summary>
    protected internal bool FCanReadParams;
    /// <summary>
    /// GC handles filled by SaveParamValue while input values are written; RequestParamsIfPossible
    /// frees all of them.
    /// </summary>
    protected internal IntPtr[] FParamsGC;
    /// <summary>
    /// -1 means the count is not yet known, and GetProp reports that as 0.
    /// </summary>
    protected internal int FRowsAffected;
    protected internal int FRowsAffectedNext;
    /// <summary>
    /// Makes RequestParamsIfPossible fetch the next result ahead at most once per execute.
    /// </summary>
    protected internal bool FNextResultRequested;
    /// <summary>
    /// When false, CalcEnableFMTBCD turns FMTBCD off whenever this command's own EnableBCD is on.
    /// </summary>
    protected internal bool FSensibleBCDMapping;
    /// <summary>
    /// Returns the connection's wide-memo setting. With no connection it asserts, which throws,
    /// instead of returning a default.
    /// </summary>
    internal bool GetWideMemos()
    {
      bool result;
      if (FConnection == null)
        AssertFailure("Assertion failure", 6735);
      result = FConnection.FWideMemos;
      return result;
    }
    /// <summary>
    /// A zero status returns without touching the connection. Any other code, including positive
    /// warning codes, goes to the connection's Check with this command's component, the optional
    /// analyzer and any earlier exception.
    /// </summary>
    protected internal virtual void Check(int Status, TAnalyzeMethod AnalyzeMethod = null, System.Exception Err = null)
    {
      if (FConnection == null)
        AssertFailure("Assertion failure", 4429);
      if (Status != 0)
        FConnection.Check(Status, Component, AnalyzeMethod, IntPtr.Zero, Err);
    }
    /// <summary>
    /// Only the first call of a nested pair creates the command; later calls just raise the
    /// counter, so QueryPrepare is ignored on them. Each call needs a matching ReleaseInterfaces.
    /// ICommandPrepare is requested only when QueryPrepare is true, which is the Prepare path.
    /// </summary>
    protected internal void QueryInterfaces(bool QueryPrepare)
    {
      if (FQueryIntCnt == 0)
      {
        if (FConnection == null)
          AssertFailure("Assertion failure", 4469);
        var ISessionProperties__ = FConnection.FISessionProperties;
        object DBCreateCommand1;
        // The command factory is reached through the session-properties interface the connection
        // holds.
        OLEDBAccessUni.QueryIntf(ISessionProperties__, typeof(IDBCreateCommand).TypeHandle, out DBCreateCommand1);
        IDBCreateCommand DBCreateCommand = DBCreateCommand1 as IDBCreateCommand;
        object CommandText__;
        // If CreateCommand fails, Check throws before FICommandText is set, and FQueryIntCnt stays
        // unchanged, so no ReleaseInterfaces is owed.
        Check(DBCreateCommand.CreateCommand(
          null,
          OLEDBCUni.IID_ICommandText,
          out CommandText__));
        FICommandText = CommandText__ as ICommandText;
        if (QueryPrepare)
        {
          object CommandPrepare__;
          var ICommandText__ = FICommandText;
          OLEDBAccessUni.QueryIntf(ICommandText__, typeof(ICommandPrepare).TypeHandle, out CommandPrepare__);
          FICommandPrepare = CommandPrepare__ as ICommandPrepare;
        }
        else
          FICommandPrepare = null;
        object CommandProperties__;
        var ICommandText1 = FICommandText;
        OLEDBAccessUni.QueryIntf(ICommandText1, typeof(ICommandProperties).TypeHandle, out CommandProperties__);
        FICommandProperties = CommandProperties__ as ICommandProperties;
      }
      FQueryIntCnt++;
    }
    /// <summary>
    /// Calls made while the counter is already 0 are ignored. Only the release that takes the count
    /// from 1 to 0 drops the interfaces. FICommandText is cleared inside FBreakExecCS, so a
    /// concurrent BreakExec sees either the live command or null.
    /// </summary>
    protected internal void ReleaseInterfaces()
    {
      if (FQueryIntCnt != 0)
      {
        if (FQueryIntCnt == 1)
        {
          FBreakExecCS.Acquire();
          try
          {
            FICommandText = null;
          }
          finally
          {
            FBreakExecCS.Release();
          }
          FICommandPrepare = null;
          FICommandProperties = null;
        }
        FQueryIntCnt--;
      }
    }
    /// <summary>
    /// Sets the SQL text on the command, then applies up to three property sets. Rowset properties
    /// are always applied, notification properties only when notification is on and not delayed,
    /// and stream properties only when an output stream is set. Each set object is freed in
    /// finally, even when SetProperties fails.
    /// </summary>
    protected internal void SetCommandProp()
    {
      if (FICommandText == null)
        AssertFailure("Assertion failure", 4573);
      TOLEDBPropertiesSet PropertiesSet__;
      var SQL__ = FSQL;
      var DBGUID_DEFAULT__ = OLEDBCUni.DBGUID_DEFAULT;
      // The text is set each time this runs, so a changed FSQL takes effect at the next Prepare,
      // or at the next execute of an unprepared command.
      Check(FICommandText.SetCommandText(DBGUID_DEFAULT__, SQL__));
      PropertiesSet__ = new TOLEDBPropertiesSet(FConnection, OLEDBCUni.DBPROPSET_ROWSET);
      try
      {
        // The compact provider gets no timeout entry; every other provider gets FCommandTimeout.
        if (PropertiesSet__.FConnection.FProvider != TOLEDBProvider.prCompact)
          PropertiesSet__.AddPropInt(34u, FCommandTimeout);
        // Nonblocking mode without a result request is accepted only when the provider id matches
        // one of the two class ids compared here, compared as GUID strings. Any other provider
        // throws before any rowset property is applied.
        if (FNonBlocking && !FRequestIUnknown)
        {
          if (SysUtils.CompareStr(SysUtils.GUIDToString(PropertiesSet__.FConnection.FProviderId), SysUtils.GUIDToString(OLEDBCUni.CLSID_SQLNCLI)) != 0 && SysUtils.CompareStr(SysUtils.GUIDToString(PropertiesSet__.FConnection.FProviderId), SysUtils.GUIDToString(OLEDBCUni.CLSID_SQLNCLI10)) != 0)
          {
            throw new System.Exception("Provider must be SQL Native Client for nonblocking execute");
          }
          PropertiesSet__.AddPropInt(201u, 1);
        }
        PropertiesSet__.SetProperties(FICommandProperties);
      }
      finally
      {
        PropertiesSet__.Free();
      }
      // With delayed subscription on, this set is skipped even though notification is enabled.
      if (FNotification && !FDelayedSubsciption)
      {
        PropertiesSet__ = new TOLEDBPropertiesSet(FConnection, OLEDBCUni.DBPROPSET_SQLSERVERROWSET);
        try
        {
          PropertiesSet__.AddPropStr(18u, FNotificationMessage, true);
          PropertiesSet__.AddPropUInt(17u, (uint)FNotificationTimeout);
          string NotificationService__;
          // Example: a service named svc gives the text "service=svc".
          NotificationService__ = MemUtils._Format("service=%s", new object[] {FNotificationService});
          PropertiesSet__.AddPropStr(19u, NotificationService__, true);
          PropertiesSet__.SetProperties(FICommandProperties);
        }
        finally
        {
          PropertiesSet__.Free();
        }
      }
      if (GetUseOutputStream())
      {
        PropertiesSet__ = new TOLEDBPropertiesSet(FConnection, OLEDBCUni.DBPROPSET_STREAM);
        try
        {
          string encoding__;
          // The encoding name comes from FOutputEncoding, and the ANSI case uses the current code
          // page string from OLEDBAccessUni. Any other enum value asserts, which throws, so the
          // stream is never attached without an encoding.
          switch (FOutputEncoding)
          {
            case TOLEDBOutputEncoding.oeANSI:
              encoding__ = OLEDBAccessUni.GetCurrentAnsiCodePage();
              PropertiesSet__.AddPropStr(287u, encoding__, false);
              break;
            case TOLEDBOutputEncoding.oeUTF8:
              encoding__ = "UTF-8";
              PropertiesSet__.AddPropStr(287u, encoding__, false);
              break;
            case TOLEDBOutputEncoding.oeUnicode:
              encoding__ = "Unicode";
              PropertiesSet__.AddPropStr(287u, encoding__, false);
              break;
            default:
              AssertFailure("Assertion failure", 4623);
              break;
          }
          // The TOLEDBStream wrapper is passed as an interface-valued property in the same set as
          // the encoding, and both are applied by the one SetProperties call.
          PropertiesSet__.AddPropIntf(286u, FOLEDBStream, true);
          PropertiesSet__.SetProperties(FICommandProperties);
        }
        finally
        {
          PropertiesSet__.Free();
        }
      }
    }
    /// <summary>
    /// Describes every parameter to the provider by ordinal, server type name, size and direction.
    /// It first clears any earlier description. The arrays are pinned only for the SetParameterInfo
    /// call and unpinned in finally. A command with no parameters only gets the clearing call.
    /// </summary>
    protected internal unsafe void SetParameterInfo()
    {
      uint[] rgParamOrdinals = default;
      DBPARAMBINDINFO[] rgParamsBindInfo = default;
      var ICommandText__ = FICommandText;
      object CommandWithParameters1;
      OLEDBAccessUni.QueryIntf(ICommandText__, typeof(ICommandWithParameters).TypeHandle, out CommandWithParameters1);
      ICommandWithParameters CommandWithParameters__ = CommandWithParameters1 as ICommandWithParameters;
      int Status;
      // A zero count with null arrays discards any parameter info set before; the status of this
      // call is not checked.
      CommandWithParameters__.SetParameterInfo(0, IntPtr.Zero, IntPtr.Zero);
      int ParamCnt = FParams.Count;
      if (ParamCnt != 0)
      {
        Array.Resize(ref rgParamOrdinals, ParamCnt < 0 ? 0 : ParamCnt);
        Array.Resize(ref rgParamsBindInfo, ParamCnt < 0 ? 0 : ParamCnt);
        GCHandle GCH_rgParamOrdinals = default;
        IntPtr p_rgParamOrdinals;
        GCHandle GCH_rgParamsBindInfo = default;
        IntPtr p_rgParamsBindInfo;
        TParamDesc Param__;
        for (int I = 0, loopTo = ParamCnt - 1; I <= loopTo; I++)
        {
          Param__ = FParams[I];
          // Ordinals are 1-based: the parameter at index 0 is ordinal 1.
          rgParamOrdinals[I] = (uint) (I + 1);
          // An unknown data type falls back to the variant type of the current value. Unsigned
          // integers widen to the next signed type (VT_UI1 to smallint, VT_UI2 to int, VT_UI4 to
          // bigint), and any unlisted variant type becomes sql_variant.
          switch ((ushort)(Param__.GetDataType() & DataTypeMask))
          {
            case dtUnknown:
              switch ((VarEnum) Borland.Vcl.Units.Variants.VarType(Param__.Value))
              {
                case VarEnum.VT_I2:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstSmallint;
                  break;
                case VarEnum.VT_I4:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstInt;
                  break;
                case VarEnum.VT_R4:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstReal;
                  break;
                case VarEnum.VT_R8:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstFloat;
                  break;
                case VarEnum.VT_CY:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstMoney;
                  break;
                case VarEnum.VT_DATE:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstDateTime;
                  break;
                case VarEnum.VT_BSTR:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstNVarChar;
                  break;
                case VarEnum.VT_BOOL:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstBit;
                  break;
                case VarEnum.VT_I1:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstTinyInt;
                  break;
                case VarEnum.VT_UI2:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstInt;
                  break;
                case VarEnum.VT_I8:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstBigint;
                  break;
                case VarEnum.VT_UI1:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstSmallint;
                  break;
                case VarEnum.VT_UI4:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstBigint;
                  break;
                default:
                  rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstSql_variant;
                  break;
              }
              break;
            case dtString:
            case dtExtString:
              // String parameters that IsOutputLOB reports as large outputs, judged from the
              // server and provider major versions, get the max-length type name; all others get
              // the plain one.
              if (OLEDBAccessUni.IsOutputLOB(Param__, FConnection.DBMSPrimaryVer, FConnection.ProviderPrimaryVer))
                rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstVarCharMax;
              else
                rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstVarChar;
              break;
            case dtWideString:
            case dtExtWideString:
              if (OLEDBAccessUni.IsOutputLOB(Param__, FConnection.DBMSPrimaryVer, FConnection.ProviderPrimaryVer))
                rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstNVarCharMax;
              else
                rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstNVarChar;
              break;
            case dtInt8:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstTinyInt;
              break;
            case dtInt16:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstSmallint;
              break;
            case dtInt32:
            case dtWord:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstInt;
              break;
            case dtInt64:
            case dtLongWord:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstBigint;
              break;
            case dtFloat:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstFloat;
              break;
            case dtDate:
            case dtTime:
            case dtDateTime:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstDateTime;
              break;
            case dtBoolean:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstBit;
              break;
            case dtCurrency:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstMoney;
              break;
            case dtBlob:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstImage;
              break;
            case dtMemo:
            case dtWideMemo:
              // A memo parameter is described as wide when its value is a string variant or a
              // TBlob flagged as Unicode, and as narrow varchar otherwise.
              var var_1 = Borland.Vcl.Units.Variants.VarIsStr(Param__.Value);
              if (!var_1 && Param__.Value != null && Param__.Value is TBlob)
                var_1 = (Param__.Value as TBlob).IsUnicode;
              if (var_1)
                rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstNVarChar;
              else
                rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstVarChar;
              break;
            case dtXML:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstXML;
              break;
            case dtVariant:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstSql_variant;
              break;
            case dtBytes:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstBinary;
              break;
            case dtVarBytes:
            case dtExtVarBytes:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstVarBinary;
              break;
            case dtBCD:
            case dtFMTBCD:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstMoney;
              break;
            case dtGuid:
              rgParamsBindInfo[I].pwszDataSourceType = OLEDBAccessUni.dstGuid;
              break;
            // Any other data type asserts with the parameter name, index and hex type, which stops
            // the whole description.
            default:
              var var_2 = "Unknown datatype for param %s[%d] = %X";
              var var_2_1 = new object[3]
              {Param__.GetName(), I, Param__.GetDataType()};
              AssertFailure(SysUtils.Format(var_2, var_2_1), 4791);
              break;
          }
          // The size rules switch on the unmasked data type. String and binary types use the
          // declared size when it is positive and fall back to 8000; wide strings fall back to
          // 4000. Date types use sizeof(TDateTime) with a scale of 3.
          switch (Param__.GetDataType())
          {
            case dtString:
            case dtExtString:
            case dtBytes:
            case dtVarBytes:
            case dtExtVarBytes:
              if (Param__.GetSize() > 0)
                rgParamsBindInfo[I].ulParamSize = (uint) (Param__.GetSize());
              else
                rgParamsBindInfo[I].ulParamSize = 8000;
              break;
            case dtWideString:
            case dtExtWideString:
              if (Param__.GetSize() > 0)
                rgParamsBindInfo[I].ulParamSize = (uint) (Param__.GetSize());
              else
                rgParamsBindInfo[I].ulParamSize = 4000;
              break;
            case dtDate:
            case dtTime:
            case dtDateTime:
              rgParamsBindInfo[I].ulParamSize = (uint) (sizeof(TDateTime));
              rgParamsBindInfo[I].bScale = 3;
              break;
            default:
              rgParamsBindInfo[I].ulParamSize = 268435455;
              break;
          }
          // pdUnknown is described as input-output and pdResult as output; every parameter is
          // flagged nullable.
          switch (Param__.GetParamType())
          {
            case TParamDirection.pdInput:
              rgParamsBindInfo[I].dwFlags = OLEDBCUni.DBPARAMFLAGS_ISINPUT | OLEDBCUni.DBPARAMFLAGS_ISNULLABLE;
              break;
            case TParamDirection.pdOutput:
            case TParamDirection.pdResult:
              rgParamsBindInfo[I].dwFlags = OLEDBCUni.DBPARAMFLAGS_ISOUTPUT | OLEDBCUni.DBPARAMFLAGS_ISNULLABLE;
              break;
            case TParamDirection.pdUnknown:
            case TParamDirection.pdInputOutput:
              rgParamsBindInfo[I].dwFlags = OLEDBCUni.DBPARAMFLAGS_ISINPUT | OLEDBCUni.DBPARAMFLAGS_ISOUTPUT | OLEDBCUni.DBPARAMFLAGS_ISNULLABLE;
              break;
          }
          // Names are left null, so the provider matches parameters only by ordinal.
          rgParamsBindInfo[I].pwszName = IntPtr.Zero;
        }
        try
        {
          // Pinning keeps the arrays in place while the provider reads them through the raw
          // pointers; finally frees both handles even if the call throws.
          GCH_rgParamOrdinals = GCHandle.Alloc(rgParamOrdinals, GCHandleType.Pinned);
          p_rgParamOrdinals = Marshal.UnsafeAddrOfPinnedArrayElement(rgParamOrdinals, 0);
          GCH_rgParamsBindInfo = GCHandle.Alloc(rgParamsBindInfo, GCHandleType.Pinned);
          p_rgParamsBindInfo = Marshal.UnsafeAddrOfPinnedArrayElement(rgParamsBindInfo, 0);
          Status = CommandWithParameters__.SetParameterInfo((uint) ParamCnt, p_rgParamOrdinals, p_rgParamsBindInfo);
        }
        finally
        {
          if (GCH_rgParamOrdinals.IsAllocated)
            GCH_rgParamOrdinals.Free();
          if (GCH_rgParamsBindInfo.IsAllocated)
            GCH_rgParamsBindInfo.Free();
        }
        // DB_S_TYPEINFOOVERRIDDEN is accepted silently; any other nonzero status goes through
        // Check.
        if (Status != OLEDBCUni.DB_S_TYPEINFOOVERRIDDEN)
          Check(Status);
      }
    }
    /// <summary>
    /// A non-null stream is wrapped in a new TOLEDBStream; null frees the current wrapper and
    /// clears the field, so GetUseOutputStream then reports false.
    /// </summary>
    protected internal void SetOutputStream(TStream Stream)
    {
      if (Stream != null)
        FOLEDBStream = new TOLEDBStream(Stream, null);
      else if (FOLEDBStream != null)
      {
        FOLEDBStream.Free();
        FOLEDBStream = null;
      }
    }
    protected internal bool GetUseOutputStream()
    {
      return FOLEDBStream != null;
    }
    /// <summary>
    /// Builds the parameter accessor for one execute. RequestParamAccs sizes the bindings, and one
    /// zeroed unmanaged buffer of that size is allocated. Each value is saved into the buffer, and
    /// an accessor handle is created over the pinned bindings. On failure the buffer and the
    /// per-binding objects are freed, the bindings emptied and the exception rethrown. The
    /// conversion-flag block and the pin are released in every case.
    /// </summary>
    protected internal void CreateAndFillParamAccs()
    {
      int I;
      if (FICommandText == null)
        AssertFailure("FICommandText must be setted to CreateAndFillParamAccs", 5663);
      if (FParamsAccessorDataAvaible)
        AssertFailure("procedure CreateAndFillParamAccs already called", 5664);
      LocalVars1 vars__;
      vars__.ParamCnt = FParams.Count;
      GCHandle GCH_rgBindings = default;
      IntPtr p_rgBindings;
      // Four bytes of conversion status per parameter, so 3 parameters take 12 bytes;
      // CreateAccessor writes into this block, and the outer finally frees it.
      var p_ConversionFlags = Marshal.AllocHGlobal(vars__.ParamCnt << 2);
      // Output values do not count as readable again until RequestParamsAndFreeParamAccs has
      // finished with this accessor.
      FCanReadParams = false;
      try
      {
        try
        {
          FParamsAccessorData.ExecuteParams.HACCESSOR = 0;
          FParamsAccessorData.ExecuteParams.pData = IntPtr.Zero;
          // One parameter set per execute.
          FParamsAccessorData.ExecuteParams.cParamSets = 1;
          Array.Resize(ref FParamsAccessorData.rgBindings, vars__.ParamCnt < 0 ? 0 : vars__.ParamCnt);
          RequestParamAccs(ref vars__, this, out uint BindMemorySize__);
          FParamsAccessorData.ExecuteParams.pData = Marshal.AllocHGlobal((int) (BindMemorySize__));
          // Zeroing clears every status, length and value slot before SaveParamValue fills them.
          MemUtils.FillChar(FParamsAccessorData.ExecuteParams.pData, (int) (BindMemorySize__), 0);
          for (I = 0; I <= vars__.ParamCnt - 1; I++)
            OLEDBAccessUni.SaveParamValue(FParams[I], FParamsAccessorData.rgBindings[I], ref FParamsAccessorData, ref FParamsGC, FConnection.DBMSPrimaryVer, FConnection.ProviderPrimaryVer);
          var IAccessor__ = FICommandText;
          object Accessor__1;
          OLEDBAccessUni.QueryIntf(IAccessor__, typeof(IAccessor).TypeHandle, out Accessor__1);
          FParamsAccessorData.Accessor = Accessor__1 as IAccessor;
          GCH_rgBindings = GCHandle.Alloc(FParamsAccessorData.rgBindings, GCHandleType.Pinned);
          p_rgBindings = Marshal.UnsafeAddrOfPinnedArrayElement(FParamsAccessorData.rgBindings, 0);
          Check(FParamsAccessorData.Accessor.CreateAccessor(OLEDBCUni.DBACCESSOR_PARAMETERDATA, (uint) vars__.ParamCnt, p_rgBindings, BindMemorySize__, ref FParamsAccessorData.ExecuteParams.HACCESSOR, p_ConversionFlags));
          // Set last, so a failure at any earlier step leaves the flag false and lets the catch
          // clean up.
          FParamsAccessorDataAvaible = true;
        }
        catch
        {
          if (FParamsAccessorData.ExecuteParams.pData != IntPtr.Zero)
            Marshal.FreeHGlobal(FParamsAccessorData.ExecuteParams.pData);
          FParamsAccessorData.ExecuteParams.pData = IntPtr.Zero;
          if ((FParamsAccessorData.rgBindings?.Length ?? 0) != 0)
          {
            for (I = 0; I <= vars__.ParamCnt - 1; I++)
            {
              if (FParamsAccessorData.rgBindings[I].pObject != IntPtr.Zero)
                Marshal.FreeHGlobal(FParamsAccessorData.rgBindings[I].pObject);
            }
            FParamsAccessorData.rgBindings = new DBBINDING[0];
          }
          FParamsAccessorDataAvaible = false;
          throw;
        }
      }
      finally
      {
        Marshal.FreeHGlobal(p_ConversionFlags);
        if (GCH_rgBindings.IsAllocated)
          GCH_rgBindings.Free();
      }
    }
    /// <summary>
    /// Frees the GC handles held for input values. Then, when no result object is pending, it
    /// either fetches the next result of a multiple-results execute ahead of time or reads output
    /// parameters back. The read happens only once FIMultipleResults is gone, because
    /// RequestParamsAndFreeParamAccs asserts that both result fields are null.
    /// </summary>
    protected internal void RequestParamsIfPossible()
    {
      // Every handle is freed and the list reset, so calling this again does not free a handle
      // twice.
      for (int I1 = 0, loopTo = (FParamsGC?.Length ?? 0) - 1; I1 <= loopTo; I1++)
        MemUtils.FreeGCHandle(FParamsGC[I1]);
      FParamsGC = new IntPtr[0];
      if (FIUnknown == null)
      {
        if (FIMultipleResults != null && !FNextResultRequested)
        {
          // If no further result exists, GetNextResult releases FIMultipleResults, and the check
          // below can then read the parameters in this same call.
          GetNextResult(out FIUnknownNext, out FRowsAffectedNext);
          FNextResultRequested = true;
        }
        if (FIMultipleResults == null && FParams != null && FParams.Count > 0)
          RequestParamsAndFreeParamAccs(this);
      }
    }
    /// <summary>
    /// Calls IMultipleResults.GetResult repeatedly until it returns a result object or stops
    /// returning status 0, so empty statement results are skipped. RowsAffected is the count of the
    /// returned result, or the command's FRowsAffected when nothing comes back. Whenever no result
    /// object is returned, finally releases the multiple-results interface.
    /// </summary>
    protected internal void GetNextResult(out Object ResultSet, out int RowsAffected, System.Exception Err = null)
    {
      int CRes;
      int RowsAffectedOLD;
      ResultSet = null;
      RowsAffected = 0;
      try
      {
        do
        {
          RowsAffectedOLD = FRowsAffected;
          CRes = FIMultipleResults.GetResult(null, 0, OLEDBCUni.IID_IUnknown, out RowsAffected, out ResultSet);
          try
          {
            // DB_S_NORESULT marks the end of the results and is not checked; other codes go
            // through Check with the Analyze method and any earlier error.
            if (CRes != OLEDBCUni.DB_S_NORESULT)
              Check(CRes, Analyze, Err);
            FConnection.OLEDBError(0, Component, null, IntPtr.Zero, null);
            if (ResultSet != null)
            {
              RowsAffectedOLD = RowsAffected;
              break;
            }
            else
            {
              // An empty result after BreakExec becomes one cancellation error, and the flag is
              // cleared so it is reported only once.
              if (FWaitForBreak)
              {
                FWaitForBreak = false;
                FConnection.OLEDBError(OLEDBCUni.DB_E_CANCELED, Component, null, IntPtr.Zero, null);
              }
            }
          }
          catch (EMSError E)
          {
            EMSError E1 = E;
            // On a server error before any result object, the following results are read with this
            // error passed along, and then the error is rethrown.
            if (ResultSet == null && CRes != OLEDBCUni.DB_S_NORESULT)
            {
              GetNextResult(out ResultSet, out RowsAffected, E1);
            }
            throw;
          }
          catch (System.Exception)
          {
            // Other exceptions move on to the next result only when an earlier error was passed
            // in; otherwise they propagate at once.
            if (ResultSet == null && CRes != OLEDBCUni.DB_S_NORESULT && Err != null)
            {
              GetNextResult(out ResultSet, out RowsAffected, Err);
            }
            else
            {
              throw;
            }
          }
        } while (CRes == 0);
        RowsAffected = RowsAffectedOLD;
      }
      finally
      {
        if (ResultSet == null)
          ClearIMultipleResults();
      }
    }
    /// <summary>
    /// True when this command or its connection enables BCD.
    /// </summary>
    protected internal bool CalcEnableBCD()
    {
      return (EnableBCD || FConnection != null && FConnection.EnableBCD);
    }
    /// <summary>
    /// Example: FMTBCD on the connection and BCD on the command, with FSensibleBCDMapping false,
    /// gives false; with FSensibleBCDMapping true the same settings give true.
    /// </summary>
    protected internal bool CalcEnableFMTBCD()
    {
      bool result;
      result = (EnableFMTBCD || FConnection != null && FConnection.EnableFMTBCD);
      if (!FSensibleBCDMapping)
        result = result && !EnableBCD;
      return result;
    }
    protected internal bool EnableBCD
    {
      get
      {
        return base.EnableBCD;
      }
      set
      {
        base.EnableBCD = value;
      }
    }
    protected internal bool EnableFMTBCD
    {
      get
      {
        return base.EnableFMTBCD;
      }
      set
      {
        base.EnableFMTBCD = value;
      }
    }
    /// <summary>
    /// FRowsAffected starts at -1, meaning unknown, and the cursor starts inactive with no
    /// interfaces held.
    /// </summary>
    public TOLEDBCommand()
    {
      FQueryIntCnt = 0;
      FRequestIUnknown = false;
      FParamsAccessorDataAvaible = false;
      FRowsAffected = -1;
      FCursorState = TCursorState.csInactive;
      FBreakExecCS = new TCriticalSection();
    }
    /// <summary>
    /// Tears down in dependency order. It stops any nonblocking wait, then drops the async status
    /// and pending results so that RequestParamsIfPossible can read and free the parameter memory,
    /// and then unprepares. A nonzero interface count left after that triggers an assertion.
    /// Disposed_ makes later calls do nothing.
    /// </summary>
    public override void Destroy()
    {
      if (!Disposed_)
      {
        if (FNonBlocking && FExecutor != null)
          BreakExec();
        FISSAsynchStatus = null;
        ClearIMultipleResults();
        FIUnknownNext = null;
        RequestParamsIfPossible();
        Unprepare();
        if (FQueryIntCnt != 0)
        {
          var var_4 = "TOLEDBCommand.Destroy - interfaces not released (%d)";
          var var_4_1 = new object[1]
          {FQueryIntCnt};
          AssertFailure(SysUtils.Format(var_4, var_4_1), 4457);
        }
        FBreakExecCS.Free();
        base.Destroy();
        Disposed_ = true;
      }
    }
    /// <summary>
    /// Does nothing when already prepared. It takes one interface reference that lasts until
    /// Unprepare, so later Execute calls reuse the same command. If any step fails, that reference
    /// is released and the error rethrown. Parameters are described here only for RPC calls, or
    /// when the old parameter-info behaviour is off.
    /// </summary>
    public override void Prepare()
    {
      if (!GetPrepared())
      {
        QueryInterfaces(true);
        try
        {
          // RPC style applies only to stored procedure commands, and only when the OLEDBAccessUni
          // switch allows it.
          FRPCCall = FIsSProc && OLEDBAccessUni.__UseRPCCallStyle;
          SetCommandProp();
          if (FRPCCall || !OLEDBAccessUni.ParamsInfoOldBehavior)
            SetParameterInfo();
          Check(FICommandPrepare.Prepare(0));
          base.Prepare();
          FPrepared = true;
        }
        catch
        {
          ReleaseInterfaces();
          throw;
        }
      }
    }
    /// <summary>
    /// First drops the current result object so RequestParamsIfPossible can read output parameters.
    /// It then unprepares the provider command, except for RPC calls, and releases the reference
    /// taken by Prepare. The prepare interface is kept in a local, so its COM object can be
    /// released explicitly after the shared fields are cleared.
    /// </summary>
    public override void Unprepare()
    {
      if (GetPrepared())
      {
        FIUnknown = null;
        RequestParamsIfPossible();
        if (FICommandPrepare != null && !FRPCCall)
          Check(FICommandPrepare.Unprepare());
        base.Unprepare();
        FPrepared = false;
        FRPCCall = false;
        ICommandPrepare Temp__ = FICommandPrepare;
        ReleaseInterfaces();
        if (Temp__ != null)
          Marshal.ReleaseComObject(Temp__);
      }
    }
    public override bool GetPrepared()
    {
      return FPrepared;
    }
    /// <summary>
    /// Connects and, when asked, loads the procedure's parameters from the server. It then builds
    /// FSQL with "?" placeholders for execution, and returns FUserSQL with ":name" placeholders
    /// ("?" for unnamed ones). Example: a result parameter R and inputs a and b give FSQL {? = CALL
    /// name (?, ?)} and the returned text {:R = CALL name (:a, :b)}; the result placeholder is
    /// always put in front.
    /// </summary>
    public override string CreateProcCall(string Name, bool NeedDescribe, bool IsQuery)
    {
      string result;
      string Description__, CallName__;
      int ParenPos__;
      ProcCallVars vars__;
      vars__.Name = Name;
      // DatabaseError throws, so nothing below runs without a connection.
      if (FConnection == null)
        Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.GetResourceString(typeof(DAConsts), "Devart.Dac.DAConsts:SConnectionNotDefined"), null);
      FConnection.Connect("");
      if (NeedDescribe)
      {
        DescribeSP(ref vars__, this, false, out Description__);
        // Retries against "master" only when no parameters were found, the name had no database
        // part, and its first three characters, lowercased, are sp_ or xp_.
        if (FParams.Count == 0 && SysUtils.CompareStr(Description__, "") == 0)
        {
          CallName__ = MemUtils._LowerCase(CopyStr(vars__.Name, 1, 3));
          if (SysUtils.CompareStr(CallName__, "sp_") == 0 || SysUtils.CompareStr(CallName__, "xp_") == 0)
            DescribeSP(ref vars__, this, true, out Description__);
        }
      }
      // A ';' in the name starts a suffix that is appended, up to 1024 characters, after the
      // normalized name. For example, proc;2 becomes CALL with the normalized proc followed by ;2.
      ParenPos__ = Borland.Delphi.Units.System.Pos(";", vars__.Name);
      if (ParenPos__ == 0)
        FSQL = "CALL " + SQLInfo.NormalizeName(vars__.Name, '"', '"', false, false) + " ";
      else
      {
        CallName__ = vars__.Name;
        var var_6 = CopyStr(vars__.Name, ParenPos__, 1024);
        CallName__ = CopyStr(CallName__, 1, ParenPos__ - 1) + CopyStr(CallName__, ParenPos__ + 1024, int.MaxValue);
        FSQL = "CALL " + SQLInfo.NormalizeName(CallName__, '"', '"', false, false) + var_6;
      }
      result = FSQL;
      bool NeedColon__;
      NeedColon__ = false;
      int loopTo = FParams.Count - 1;
      for (int I = 0; I <= loopTo; I++)
      {
        string var_7 = FParams[I].GetName();
        if (SysUtils.CompareStr(var_7, "") == 0)
          var_7 = "?";
        else
          var_7 = ":" + var_7;
        if (FParams[I].GetParamType() == TParamDirection.pdResult)
        {
          FSQL = "? = " + FSQL;
          result = var_7 + " = " + result;
        }
        else if (NeedColon__)
        {
          FSQL = FSQL + ", ?";
          result = result + ", " + var_7;
        }
        else
        {
          NeedColon__ = true;
          FSQL = FSQL + "(?";
          result = result + "(" + var_7;
        }
      }
      if (NeedColon__)
      {
        FSQL = FSQL + ")";
        result = result + ")";
      }
      FSQL = "{" + FSQL + "}";
      result = "{" + result + "}";
      FUserSQL = result;
      return result;
    }
    /// <summary>
    /// Runs only from the inactive or prepared state and returns silently from any other. It takes
    /// an interface reference that EndExecute releases. When a nonblocking run leaves an async
    /// status, a worker thread that frees itself runs WaitAsynchCompletion, and EndExecute waits
    /// for its termination handler; in every other case EndExecute runs before returning.
    /// </summary>
    public override void Execute(int Iters = 1)
    {
      if (FCursorState == TCursorState.csInactive || FCursorState == TCursorState.csPrepared)
      {
        FExecuting = true;
        SetCursorState(TCursorState.csExecuting);
        QueryInterfaces(false);
        try
        {
          Exec(this);
        }
        catch (System.Exception E)
        {
          // On failure, EndExecute runs here unless a nonblocking wait would have owned it, and
          // every result object is dropped before the rethrow.
          if (!FNonBlocking || FRequestIUnknown || FISSAsynchStatus == null)
            EndExecute(E);
          ClearIMultipleResults();
          FIUnknownNext = null;
          FIUnknown = null;
          throw;
        }
        if (FNonBlocking && FISSAsynchStatus != null)
        {
          if (FExecutor != null)
            AssertFailure("Assertion failure", 5858);
          // Execute asserts that no worker exists before making one. The exception, terminate and
          // run handlers are all attached before Resume starts the thread.
          FExecutor = new TOLEDBThreadWrapper(TExecuteThread.MetaClass.Instance, true);
          FExecutor.OnException = DoExecuteException;
          FExecutor.OnTerminate = DoExecuteTerminate;
          (FExecutor.FThread as TExecuteThread).FRunMethod = WaitAsynchCompletion;
          FExecutor.FreeOnTerminate = true;
          FExecutor.Resume();
        }
        if (!FNonBlocking || FRequestIUnknown || FISSAsynchStatus == null)
          EndExecute(null);
      }
    }
    /// <summary>
    /// Runs when the worker ends. It passes any exception caught on the worker to EndExecute and
    /// forgets the wrapper, which frees itself.
    /// </summary>
    public void DoExecuteTerminate(object Sender)
    {
      EndExecute(FExecutor.FException);
      FExecutor = null;
    }
    /// <summary>
    /// Only OLE DB errors reach the connection's error handler, which may change Fail; other
    /// exceptions are left untouched.
    /// </summary>
    public void DoExecuteException(object Sender, System.Exception E, ref bool Fail)
    {
      if (E is EOLEDBError)
      {
        FConnection.DoError(E as EOLEDBError, ref Fail);
      }
    }
    /// <summary>
    /// Waits in 100 ms steps until the execute completes or the worker is asked to terminate.
    /// DB_S_ASYNCHRONOUS means the execute is still running, and any other nonzero status is
    /// checked on the connection. If termination comes first, the execute is aborted. The status
    /// interface is cleared in finally in every case.
    /// </summary>
    public void WaitAsynchCompletion()
    {
      if (FISSAsynchStatus != null)
      {
        try
        {
          int Status;
          bool AsynchComplete = false;
          while (!(FExecutor.FThread as TExecuteThread).Terminated)
          {
            Status = FISSAsynchStatus.WaitForAsynchCompletion(100);
            switch ((Status))
            {
              case 0:
                AsynchComplete = true;
                break;
              case OLEDBCUni.DB_S_ASYNCHRONOUS:
                break;
              default:
                FConnection.Check(Status, null, null, IntPtr.Zero, null);
                break;
            }
            if (AsynchComplete)
              break;
          }
          if (!AsynchComplete)
            FISSAsynchStatus.Abort(0, 0);
        }
        finally
        {
          ClearISSAsynchStatus();
        }
      }
    }
    /// <summary>
    /// Common finish for blocking and nonblocking runs. It reads output parameters when possible
    /// and releases the reference taken by Execute. The cursor is set to executed only when a
    /// result object remains, and FAfterExecute is told the run succeeded when E is null.
    /// FExecuting is cleared even if any of these steps throw.
    /// </summary>
    public void EndExecute(System.Exception E)
    {
      try
      {
        RequestParamsIfPossible();
        ReleaseInterfaces();
        if (FIUnknown == null)
          FCursorState = TCursorState.csInactive;
        else
          FCursorState = TCursorState.csExecuted;
        FAfterExecute?.Invoke(E == null);
      }
      finally
      {
        FExecuting = false;
      }
    }
    /// <summary>
    /// FConnection is set by a cast, so a connection of another type leaves it null while the base
    /// class still holds the value.
    /// </summary>
    public override void SetConnection(TCRConnection Value)
    {
      if (!object.Equals(Value, FConnection))
      {
        base.SetConnection(Value);
        FConnection = Value as TOLEDBConnection;
      }
    }
    public override TCursorState GetCursorState()
    {
      return FCursorState;
    }
    public override void SetCursorState(TCursorState Value)
    {
      FCursorState = Value;
    }
    /// <summary>
    /// Text without ':' has no named parameters, so the parameter list is emptied and the SQL
    /// returned unchanged; anything else goes to the base parser.
    /// </summary>
    public override string ParseSQL(string SQL, TParamDescs Params, bool ReplaceAll = true, string RenamePrefix = "")
    {
      string result;
      if (Borland.Delphi.Units.System.Pos(":", SQL) == 0)
      {
        if (Params != null)
          Params.Clear();
        result = SQL;
      }
      else
        result = base.ParseSQL(SQL, Params, ReplaceAll, RenamePrefix);
      return result;
    }
    /// <summary>
    /// Ids handled here always return true; any other id returns whatever the base class returns.
    /// </summary>
    public override bool GetProp(int Prop, ref Object Value)
    {
      bool result;
      result = true;
      switch ((Prop))
      {
        case 13:
          // An unknown row count (-1) is reported as 0, boxed as sbyte rather than int.
          if (FRowsAffected == -1)
            Value = (sbyte) (0);
          else
            Value = FRowsAffected;
          break;
        case 43:
          // Parameters count as readable only after read-back, and only while no result object or
          // multiple-results object is pending.
          Value = FCanReadParams && IUnknownIsNull() && IMultipleResultsIsNull();
          break;
        case 45:
          Value = FIsSProc;
          break;
        case 1037:
          Value = FNonBlocking;
          break;
        case 1055:
          Value = FDelayedSubsciption;
          break;
        default:
          result = base.GetProp(Prop, ref Value);
          break;
      }
      return result;
    }
    /// <summary>
    /// Values pass through Convert, so any convertible type is accepted; unlisted ids go to the
    /// base class.
    /// </summary>
    public override bool SetProp(int Prop, Object Value)
    {
      bool result = default;
      result = true;
      switch ((Prop))
      {
        case 43:
          FCanReadParams = Convert.ToBoolean(Value);
          break;
        case 45:
          FIsSProc = Convert.ToBoolean(Value);
          break;
        case 1015:
          FCommandTimeout = Convert.ToInt32(Value);
          break;
        case 1033:
          FNotification = Convert.ToBoolean(Value);
          break;
        case 1034:
          FNotificationMessage = Convert.ToString(Value);
          break;
        case 1035:
          FNotificationService = Convert.ToString(Value);
          break;
        case 1036:
          FNotificationTimeout = Convert.ToInt32(Value);
          break;
        case 1037:
          FNonBlocking = Convert.ToBoolean(Value);
          break;
        case 1041:
          SetOutputStream(Value as TStream);
          break;
        case 1042:
          // The new encoding is also pushed to an existing stream wrapper.
          FOutputEncoding = (TOLEDBOutputEncoding) Convert.ToByte(Value);
          if (FOLEDBStream != null)
            FOLEDBStream.OutputEncoding = FOutputEncoding;
          break;
        case 1057:
          FSensibleBCDMapping = Convert.ToBoolean(Value);
          break;
        default:
          result = base.SetProp(Prop, Value);
          break;
      }
      return result;
    }
    /// <summary>
    /// For a running nonblocking execute, it asks the worker to terminate, and WaitAsynchCompletion
    /// then aborts. Otherwise it cancels the command under FBreakExecCS and sets FWaitForBreak, so
    /// an empty result that follows is reported as cancelled.
    /// </summary>
    public void BreakExec()
    {
      if (FNonBlocking && FExecutor != null)
        FExecutor.Terminate();
      else
      {
        FBreakExecCS.Acquire();
        try
        {
          // Cancel is attempted only while a command exists; it is reached by casting the command
          // text interface to ICommand.
          if (FICommandText != null)
            Check(((ICommand) FICommandText).Cancel());
          FWaitForBreak = true;
        }
        finally
        {
          FBreakExecCS.Release();
        }
      }
    }
    public bool IUnknownIsNull()
    {
      return FIUnknown == null;
    }
    public bool IUnknownNextIsNull()
    {
      return FIUnknownNext == null;
    }
    public bool IMultipleResultsIsNull()
    {
      return FIMultipleResults == null;
    }
    public void ClearIUnknown()
    {
      FIUnknown = null;
    }
    public void ClearIUnknownNext()
    {
      FIUnknownNext = null;
    }
    /// <summary>
    /// Releases the COM wrapper's reference at once, before the field is cleared.
    /// </summary>
    public void ClearIMultipleResults()
    {
      if (FIMultipleResults != null)
        Marshal.ReleaseComObject(FIMultipleResults);
      FIMultipleResults = null;
    }
    public void ClearISSAsynchStatus()
    {
      FISSAsynchStatus = null;
    }

    /// <summary>
    /// Makes the base class create TOLEDBParamDesc instances.
    /// </summary>
    [return: TAliasType(typeof(TParamDesc.__nafe39093fcddf54f98bc6cdf))]
    public override TParamDesc.MetaClass GetParamDescType()
    {
      TParamDesc.__nafe39093fcddf54f98bc6cdf result;
      result = TOLEDBParamDesc.MetaClass.Instance;
      return result;
    }
    /// <summary>
    /// Always adds a TOLEDBParamDesc, which GetParam and RequestParamAccs cast back to.
    /// </summary>
    public override TParamDesc AddParam()
    {
      TParamDesc result;
      result = new TOLEDBParamDesc();
      FParams.Add(result);
      return result;
    }
    /// <summary>
    /// Returns null when the parameter at Index is not a TOLEDBParamDesc.
    /// </summary>
    public TOLEDBParamDesc GetParam(int Index)
    {
      return FParams[Index] as TOLEDBParamDesc;
    }
    [Browsable(false)]
    public new TParamDescs Params
    {
      get
      {
        return base.Params;
      }
      set
      {
        base.Params = value;
      }
    }
    [Browsable(false)]
    public new bool Executing
    {
      get
      {
        return base.Executing;
      }
      set
      {
        base.Executing = value;
      }
    }
    /// <summary>
    /// Always throws EAssertionFailed with the message, the source path and the numeric tag given
    /// by the caller.
    /// </summary>
    private static void AssertFailure(string Message, int Line)
    {
      throw new EAssertionFailed(SysUtils.Format("%s (%s, line %d)", new object[] {Message, SourceFileName, Line}));
    }
    /// <summary>
    /// 1-based substring. It returns "" for null, an out-of-range start or a non-positive count,
    /// and it clips the count at the end of the string. Example: CopyStr("sp_who", 1, 3) gives
    /// "sp_", and CopyStr("abc", 2, 10) gives "bc".
    /// </summary>
    private static string CopyStr(string S, int Index, int Count)
    {
      if (S == null || Index < 1 || Index > S.Length || Count <= 0)
        return "";
      return S.Substring(Index - 1, System.Math.Min(Count, S.Length - Index + 1));
    }
    /// <summary>
    /// Clears every binding's pObject. Then FillBindingForParam fills each binding with its 1-based
    /// ordinal and grows BindMemorySize from 0, and that total becomes the size of the shared data
    /// buffer. The bindings array must already be sized; its only caller resizes it to the
    /// parameter count, which is nonzero on that path.
    /// </summary>
    private static void RequestParamAccs(ref LocalVars1 Vars, TOLEDBCommand Self, out uint BindMemorySize)
    {
      int I;
      DBBINDING[] __SV2 = Self.FParamsAccessorData.rgBindings;
      if ((__SV2?.Length ?? 0) == 0)
        AssertFailure("Assertion failure", 5644);
      int loopTo0 = Vars.ParamCnt - 1;
      for (I = 0; I <= loopTo0; I++)
        Self.FParamsAccessorData.rgBindings[I].pObject = IntPtr.Zero;
      BindMemorySize = 0;
      int loopTo = Vars.ParamCnt - 1;
      for (I = 0; I <= loopTo; I++)
        OLEDBAccessUni.FillBindingForParam(I + 1, Self.FParams[I] as TOLEDBParamDesc, Self.FConnection, ref Self.FParamsAccessorData.rgBindings[I], ref BindMemorySize, true, false);
    }
    /// <summary>
    /// Runs the command unless a multiple-results object is already held, then places the returned
    /// object. With a result request it becomes FIMultipleResults or FIUnknown; for an unfinished
    /// nonblocking run it is queried for ISSAsynchStatus. When a multiple-results object exists,
    /// the next result comes from FIUnknownNext if one was fetched ahead, or else is fetched now.
    /// </summary>
    private static void Exec(TOLEDBCommand Self)
    {
      object UnknownInterface__;
      if (Self.FIUnknown != null)
        AssertFailure("Assertion failure", 5807);
      Self.FLastExecWarning = false;
      ExecVars vars__ = default;
      if (Self.FIMultipleResults == null)
      {
        UnknownInterface__ = CreateRowSetForExec(ref vars__, Self);
        // Without a result request, nonblocking mode or an output stream, the provider was asked
        // for IID_NULL and must return nothing.
        if (!Self.FRequestIUnknown && !Self.FNonBlocking && !Self.GetUseOutputStream() && UnknownInterface__ != null)
          AssertFailure("Assertion failure", 5811);
        if (Self.FRequestIUnknown && UnknownInterface__ != null)
        {
          if (Self.FRequestMultipleResults)
          {
            var UnknownInterface___1 = UnknownInterface__;
            object MultipleResults__;
            OLEDBAccessUni.QueryIntf(UnknownInterface___1, typeof(IMultipleResults).TypeHandle, out MultipleResults__);
            Self.FIMultipleResults = MultipleResults__ as IMultipleResults;
          }
          else
            Self.FIUnknown = UnknownInterface__;
          // The object now lives only in the field chosen above.
          UnknownInterface__ = null;
        }
        if (!Self.FRequestIUnknown && Self.FNonBlocking && !vars__.AsynchComplete)
        {
          if (UnknownInterface__ == null)
            AssertFailure("Assertion failure", 5822);
          object ISSAsynchStatus__;
          var UnknownInterface___2 = UnknownInterface__;
          OLEDBAccessUni.QueryIntf(UnknownInterface___2, typeof(ISSAsynchStatus).TypeHandle, out ISSAsynchStatus__);
          Self.FISSAsynchStatus = ISSAsynchStatus__ as ISSAsynchStatus;
        }
      }
      if (Self.FRequestIUnknown && Self.FIMultipleResults != null)
      {
        // Uses the result fetched ahead, and its row count, when RequestParamsIfPossible already
        // got one.
        if (Self.FIUnknownNext == null)
          Self.GetNextResult(out Self.FIUnknown, out Self.FRowsAffected);
        else
        {
          Self.FIUnknown = Self.FIUnknownNext;
          Self.FIUnknownNext = null;
          Self.FRowsAffected = Self.FRowsAffectedNext;
        }
      }
    }
    /// <summary>
    /// Applies the command properties when the command is not prepared, picks the interface to
    /// request, and calls ICommand.Execute with or without a parameter block. In nonblocking mode a
    /// DB_S_ASYNCHRONOUS status is left to the caller; every other status goes through Check. On
    /// any failure the returned and held result objects and the async status are cleared before the
    /// rethrow, and one specific OLE DB error code also unprepares the command.
    /// </summary>
    private static unsafe object CreateRowSetForExec(ref ExecVars Vars, TOLEDBCommand Self)
    {
      if (!Self.GetPrepared())
        Self.SetCommandProp();
      Guid IID;
      // IUnknown is requested whenever a result is wanted or the run is nonblocking,
      // ISSequentialStream when an output stream is set, and IID_NULL (no result) otherwise.
      if (Self.FRequestIUnknown || Self.FNonBlocking && !Self.FRequestIUnknown)
        IID = OLEDBCUni.IID_IUnknown;
      else if (Self.GetUseOutputStream())
        IID = OLEDBCUni.IID_ISequentialStream;
      else
        IID = OLEDBCUni.IID_NULL;
      object UnknownInterface__;
      int Status;
      Self.FWaitForBreak = false;
      try
      {
        // RPC calls describe their parameters again before each execute.
        if (Self.FRPCCall)
          Self.SetParameterInfo();
        if (Self.FParams.Count == 0)
          Status = ((ICommand) Self.FICommandText).Execute(null, IID, IntPtr.Zero, out Self.FRowsAffected, out UnknownInterface__);
        else
        {
          Self.CreateAndFillParamAccs();
          // DBPARAMS is copied into a temporary unmanaged block that lives only for the Execute
          // call; the accessor buffer it points to lives until RequestParamsAndFreeParamAccs.
          var ppExecParams__ = Marshal.AllocHGlobal(sizeof(DBPARAMS));
          try
          {
            Marshal.StructureToPtr((Object) Self.FParamsAccessorData.ExecuteParams, ppExecParams__, false);
            Status = ((ICommand) Self.FICommandText).Execute(null, IID, ppExecParams__, out Self.FRowsAffected, out UnknownInterface__);
          }
          finally
          {
            Marshal.FreeHGlobal(ppExecParams__);
          }
        }
        Vars.AsynchComplete = true;
        if (Self.FNonBlocking && Status == OLEDBCUni.DB_S_ASYNCHRONOUS)
          Vars.AsynchComplete = false;
        else
          Self.Check(Status, Self.Analyze);
      }
      catch (System.Exception E)
      {
        if (E is EOLEDBError && (E as EOLEDBError).ErrorCode == -2147217871)
          Self.Unprepare();
        UnknownInterface__ = null;
        Self.FIUnknown = null;
        Self.ClearIMultipleResults();
        Self.FISSAsynchStatus = null;
        throw;
      }
      return UnknownInterface__;
    }
    /// <summary>
    /// Splits the procedure name and queries the procedure-parameters schema rowset, filtered by
    /// database, owner and name. It opens the rows as a temporary recordset and rebuilds FParams
    /// from them. OriginalDatabase returns the database part as written in the name. The recordset
    /// is closed, unprepared and freed in finally, whether or not filling succeeds.
    /// </summary>
    private static void DescribeSP(ref ProcCallVars ProcVars, TOLEDBCommand Self, bool MasterDatabase, out string OriginalDatabase)
    {
      DescribeVars vars__ = default;
      vars__.MasterDatabase = MasterDatabase;
      GetNames(ref vars__, Self, out OriginalDatabase, ref ProcVars, out string Database__, out string Owner__, out string ProcName__);
      object[] Params__ = new object[3];
      // Names that start with '#' and are longer than one character are looked up in tempdb
      // instead of the resolved database.
      if (ProcName__ != null && ProcName__.Length > 1 && ProcName__[0] == '#')
        Params__[0] = "tempdb";
      else
        Params__[0] = Database__;
      Params__[1] = Owner__;
      Params__[2] = ProcName__;
      IRowset SchemaRowset__;
      SchemaRowset__ = Self.FConnection.GetSchemaRowset(OLEDBCUni.DBSCHEMA_PROCEDURE_PARAMETERS, Params__);
      vars__.ParamsMetaInfo = null;
      try
      {
        vars__.ParamsMetaInfo = new TOLEDBRecordSet();
        vars__.ParamsMetaInfo.SetConnection(Self.FConnection);
        vars__.ParamsMetaInfo.SetProp(22, true);
        vars__.ParamsMetaInfo.SetIRowset(SchemaRowset__, false);
        vars__.ParamsMetaInfo.Open();
        FillParams(Self, ref vars__);
      }
      finally
      {
        if (vars__.ParamsMetaInfo != null)
        {
          vars__.ParamsMetaInfo.Close();
          vars__.ParamsMetaInfo.UnPrepare();
          vars__.ParamsMetaInfo.Free();
        }
      }
    }
    /// <summary>
    /// Clears FParams and adds one TOLEDBParamDesc for each schema row, reading fields straight
    /// from the raw record buffer at offsets found by name. A row whose OLE DB type cannot be
    /// mapped raises a database error that names the type; parameters added before that row stay in
    /// the list.
    /// </summary>
    private static void FillParams(TOLEDBCommand Self, ref DescribeVars Vars)
    {
      Self.FParams.Clear();
      TParamDesc FParam__;
      int cType__;
      TParamDirection ParamType__;
      bool IsBigParam__;
      int ParamNameField__ = FindFieldOffset(ref Vars, "PARAMETER_NAME"), TypeNameFild__ = FindFieldOffset(ref Vars, "TYPE_NAME"), ParamTypeFild__ = FindFieldOffset(ref Vars, "PARAMETER_TYPE"), HasDefaultFild__ = FindFieldOffset(ref Vars, "PARAMETER_HASDEFAULT"), DefaultValueFild__ = FindFieldOffset(ref Vars, "PARAMETER_DEFAULT"), TypeFild__ = FindFieldOffset(ref Vars, "DATA_TYPE"), OctLenFild__ = FindFieldOffset(ref Vars, "CHARACTER_OCTET_LENGTH"), CharLenFild__ = FindFieldOffset(ref Vars, "CHARACTER_MAXIMUM_LENGTH");
      string TypeName__, ConvertedParamName__;
      ushort DAC_ColumnType__ = default;
      var RecBuf__ = IntPtr.Zero;
      Vars.ParamsMetaInfo.AllocRecBuf(ref RecBuf__);
      try
      {
        while (true)
        {
          Vars.ParamsMetaInfo.GetNextRecord(RecBuf__);
          if (Vars.ParamsMetaInfo.Eof)
            break;
          // A parameter counts as large when its octet length is Int32.MaxValue - 1 or more, and
          // that flag feeds the type conversion.
          IsBigParam__ = (Marshal.ReadInt32(RecBuf__, OctLenFild__) >= System.Int32.MaxValue - 1);
          cType__ = Marshal.ReadInt32(RecBuf__, TypeFild__);
          if (OLEDBAccessUni.ConvertOLEDBTypeToInternalFormat((ushort) (cType__), IsBigParam__, Self.CalcEnableBCD(), Self.CalcEnableFMTBCD(), false, 0, 0, true, Self.GetWideMemos(), true, ref DAC_ColumnType__, Self.FConnection.DBMSPrimaryVer))
          {
            ParamType__ = OLEDBAccessUni.ConvertOLEDBParamTypeToCR((ushort) (Marshal.ReadInt32(RecBuf__, ParamTypeFild__)));
            FParam__ = new TOLEDBParamDesc();
            FParam__.SetParamType(ParamType__);
            Self.FParams.Add(FParam__);
            TypeName__ = Marshal.PtrToStringUni(RecBuf__ + TypeNameFild__);
            // The mapping gives dtBytes for binary types; a type name of exactly "varbinary" turns
            // that into dtVarBytes.
            if (DAC_ColumnType__ == dtBytes && SysUtils.CompareStr(TypeName__, "varbinary") == 0)
              DAC_ColumnType__ = dtVarBytes;
            FParam__.SetDataType(DAC_ColumnType__);
            ConvertedParamName__ = OLEDBAccessUni.GetParamNameWODog(Marshal.PtrToStringUni(RecBuf__ + ParamNameField__));
            FParam__.SetName(ConvertedParamName__);
            // When the row reports a default, its text form becomes the parameter's initial value.
            bool var_8 = Marshal.ReadInt16(RecBuf__, HasDefaultFild__) != 0;
            if (var_8)
            {
              var TmpDefValue__ = Marshal.PtrToStringUni(RecBuf__ + DefaultValueFild__);
              FParam__.SetValue(TmpDefValue__);
            }
            // Parameters of a large data type that are output or input-output are changed to
            // input.
            if (OLEDBAccessUni.IsLargeDataTypeUsed(FParam__))
            {
              if (ParamType__ == TParamDirection.pdInputOutput || ParamType__ == TParamDirection.pdOutput)
                FParam__.SetParamType(TParamDirection.pdInput);
            }
            // The size is taken from the character maximum length field.
            FParam__.SetSize(Marshal.ReadInt32(RecBuf__, CharLenFild__));
          }
          else
          {
            TypeName__ = Marshal.PtrToStringUni(RecBuf__ + TypeNameFild__);
            var var_9 = "Unknown field type \"%s\" (OLE DB code = %Xh)";
            var var_9_1 = new object[2]
            {TypeName__, cType__};
            Borland.Vcl.Units.Db.DatabaseErrorFmt(var_9, var_9_1, null);
          }
        }
      }
      finally
      {
        if (RecBuf__ != IntPtr.Zero)
          Vars.ParamsMetaInfo.FreeRecBuf(RecBuf__);
      }
    }
    /// <summary>
    /// Case-sensitive exact match on field name. An unknown name asserts, which throws, so the
    /// sentinel result is never returned to the caller.
    /// </summary>
    private static int FindFieldOffset(ref DescribeVars Vars, string Name)
    {
      int result;
      int I;
      int loopTo = Vars.ParamsMetaInfo.Fields.Count - 1;
      for (I = 0; I <= loopTo; I++)
      {
        if (SysUtils.CompareStr(Vars.ParamsMetaInfo.Fields[I].Name, Name) == 0)
          return Vars.ParamsMetaInfo.Fields[I].Offset;
      }
      result = -2147483647;
      AssertFailure("Unknown field name " + Name, 5947);
      return result;
    }
    /// <summary>
    /// Splits the name into database, owner and procedure parts and normalizes each. When no
    /// database part was written, the database is the connection's current one, or "master" when
    /// MasterDatabase is set.
    /// </summary>
    private static void GetNames(ref DescribeVars Vars, TOLEDBCommand Self, out string OriginalDatabase, ref ProcCallVars ProcVars, out string Database, out string Owner, out string ProcName)
    {
      OLEDBAccessUni.OLEDBSQLInfo.SplitObjectName(ProcVars.Name, out OriginalDatabase, out Owner, out ProcName);
      Owner = Self.SQLInfo.NormalizeName(Owner, false, true);
      ProcName = Self.SQLInfo.NormalizeName(ProcName, false, true);
      if (SysUtils.CompareStr(OriginalDatabase, "") != 0)
        Database = Self.SQLInfo.NormalizeName(OriginalDatabase, false, true);
      else if (!Vars.MasterDatabase)
        Database = Self.FConnection.FDatabase;
      else
        Database = "master";
    }
    /// <summary>
    /// Reads output values back, then frees the parameter accessor, its buffer and the per-binding
    /// objects. No result object or multiple-results object may be held, since output parameter
    /// values are only final once results are released. Without accessor data it does nothing.
    /// </summary>
    private static void RequestParamsAndFreeParamAccs(TOLEDBCommand Self)
    {
      int I, BindedParam;
      if (Self.FIUnknown != null)
        AssertFailure("Before RequestAndFreeParamAccs interface FIUnknown must be released", 6390);
      if (Self.FIMultipleResults != null)
        AssertFailure("Before RequestAndFreeParamAccs interface FIMultipleResults must be released", 6391);
      if (Self.FParamsAccessorDataAvaible)
      {
        BindedParam = Self.FParams.Count;
        try
        {
          // Without a connection the values are not read, but the memory below is still freed.
          if (Self.FConnection != null)
          {
            // The accessor handle is released before the values are read; the data buffer stays
            // valid until it is freed below.
            if (Self.FParamsAccessorData.ExecuteParams.HACCESSOR != 0)
            {
              Self.Check(Self.FParamsAccessorData.Accessor.ReleaseAccessor(Self.FParamsAccessorData.ExecuteParams.HACCESSOR, IntPtr.Zero));
            }
            Self.FParamsAccessorData.ExecuteParams.HACCESSOR = 0;
            Self.FParamsAccessorData.Accessor = null;
            for (I = 0; I <= BindedParam - 1; I++)
              ReadParamValue(Self, Self.FParams[I], ref Self.FParamsAccessorData.rgBindings[I]);
          }
          if (Self.FParamsAccessorData.ExecuteParams.pData != IntPtr.Zero)
            Marshal.FreeHGlobal(Self.FParamsAccessorData.ExecuteParams.pData);
          Self.FParamsAccessorData.ExecuteParams.pData = IntPtr.Zero;
        }
        finally
        {
          if ((Self.FParamsAccessorData.rgBindings?.Length ?? 0) != 0)
          {
            for (I = 0; I <= BindedParam - 1; I++)
            {
              if (Self.FParamsAccessorData.rgBindings[I].pObject != IntPtr.Zero)
                Marshal.FreeHGlobal(Self.FParamsAccessorData.rgBindings[I].pObject);
            }
            Self.FParamsAccessorData.rgBindings = new DBBINDING[0];
          }
          Self.FParamsAccessorDataAvaible = false;
        }
        // Parameters are marked readable and FReadParams fires only after the accessor data is
        // gone; if reading or releasing threw, finally still frees the memory and these steps are
        // skipped.
        Self.FCanReadParams = true;
        if (Self.FReadParams != null && Self.FConnection != null)
          Self.FReadParams();
      }
    }
    /// <summary>
    /// Copies one output-capable parameter's value from the shared buffer into its TParamDesc,
    /// using the status, value and length offsets of its binding. Input parameters are skipped, and
    /// so are unknown-direction parameters of blob, memo or XML type.
    /// </summary>
    private static void ReadParamValue(TOLEDBCommand Self, TParamDesc ParamDesc, ref DBBINDING pBind)
    {
      byte[] ByteParamValue__ = default;
      DB_NUMERIC Numeric__;
      uint StatusParam__;
      TSharedObject lob__;
      double currency__;
      uint PLength__;
      IntPtr StatusAddr__, ValueAddr__, LengthAddr__;
      Currency CurrencyParamValue__;
      long longParamValue__;
      DBTIMESTAMP DBTimeStampParamValue__;
      TDateTime DTParamValue__;
      TParamDirection ParamType__ = ParamDesc.GetParamType();
      if (ParamType__ == TParamDirection.pdUnknown || ParamType__ == TParamDirection.pdOutput || ParamType__ == TParamDirection.pdInputOutput || ParamType__ == TParamDirection.pdResult)
      {
        if (ParamDesc.GetParamType() == TParamDirection.pdUnknown)
        {
          var var_10 = ParamDesc.GetDataType();
          if (var_10 == dtBlob || var_10 == dtMemo || var_10 == dtWideMemo || var_10 == dtXML)
            return;
        }
        StatusAddr__ = IntPtr.Add(Self.FParamsAccessorData.ExecuteParams.pData, (int) pBind.obStatus);
        StatusParam__ = (uint) Marshal.ReadInt32(StatusAddr__);
        // For output LOBs, the parameter's shared object is saved and put back after SetNull, so
        // the same blob stays attached to receive the data.
        if (!OLEDBAccessUni.IsOutputLOB(ParamDesc, Self.FConnection.DBMSPrimaryVer, Self.FConnection.ProviderPrimaryVer))
        {
          ParamDesc.SetNull(StatusParam__ == OLEDBCUni.DBSTATUS_S_ISNULL || StatusParam__ == OLEDBCUni.DBSTATUS_E_UNAVAILABLE);
        }
        else
        {
          lob__ = (TSharedObject)ParamDesc.GetObject();
          try
          {
            ParamDesc.SetNull(StatusParam__ == OLEDBCUni.DBSTATUS_S_ISNULL || StatusParam__ == OLEDBCUni.DBSTATUS_E_UNAVAILABLE);
          }
          finally
          {
            ParamDesc.SetObject(lob__);
          }
        }
        if (ParamDesc.GetNull())
        {
          // An UNAVAILABLE status is written back into the buffer as ISNULL.
          Marshal.WriteInt32(StatusAddr__, (int) OLEDBCUni.DBSTATUS_S_ISNULL);
        }
        else
        {
          ValueAddr__ = IntPtr.Add(Self.FParamsAccessorData.ExecuteParams.pData, (int) pBind.obValue);
          LengthAddr__ = IntPtr.Add(Self.FParamsAccessorData.ExecuteParams.pData, (int) pBind.obLength);
          switch ((ParamDesc.GetDataType()))
          {
            case dtUnknown:
              ParamDesc.SetValue(MemUtils.GetOleVariant(ValueAddr__));
              break;
            case dtString:
              ParamDesc.SetValue(Marshal.PtrToStringAnsi(ValueAddr__));
              break;
            case dtInt8:
              ParamDesc.SetValue(Marshal.ReadByte(ValueAddr__));
              break;
            case dtInt16:
              ParamDesc.SetValue(Marshal.ReadInt16(ValueAddr__));
              break;
            case dtInt32:
              ParamDesc.SetValue(Marshal.ReadInt32(ValueAddr__));
              break;
            case dtFloat:
              ParamDesc.SetValue(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(ValueAddr__)));
              break;
            case dtDate:
            case dtTime:
              ParamDesc.SetValue((TDateTime) BitConverter.Int64BitsToDouble(Marshal.ReadInt64(ValueAddr__)));
              break;
            case dtDateTime:
              DBTimeStampParamValue__ = (DBTIMESTAMP) Marshal.PtrToStructure(ValueAddr__, typeof(DBTIMESTAMP));
              // The fraction is in nanoseconds, and dividing by 1,000,000 gives milliseconds:
              // 123456789 becomes 123.
              DTParamValue__ = Borland.Vcl.Units.DateUtils.EncodeDateTime((ushort) (DBTimeStampParamValue__.year), DBTimeStampParamValue__.month, DBTimeStampParamValue__.day, DBTimeStampParamValue__.hour, DBTimeStampParamValue__.minute, DBTimeStampParamValue__.second, (ushort) (DBTimeStampParamValue__.fraction / 1000000));
              ParamDesc.SetValue(DTParamValue__);
              break;
            case dtWord:
              ParamDesc.SetValue((ushort) (Marshal.ReadInt16(ValueAddr__)));
              break;
            case dtBoolean:
              // Booleans are read as a 16-bit value, and any nonzero value counts as true.
              ParamDesc.SetValue(Marshal.ReadInt16(ValueAddr__) != 0);
              break;
            case dtInt64:
              ParamDesc.SetValue(Marshal.ReadInt64(ValueAddr__));
              break;
            case dtCurrency:
              ParamDesc.SetValue(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(ValueAddr__)));
              break;
            case dtMemo:
            case dtWideMemo:
              lob__ = (TSharedObject)ParamDesc.GetObject();
              if (lob__ == null)
                AssertFailure("Assertion failure", 6374);
              (lob__ as TBlob).Clear();
              // The blob is cleared and then refilled from the value slot.
              OLEDBAccessUni.ConvertStreamToBlob(ValueAddr__, 0, lob__ as TBlob, false);
              break;
            case dtVariant:
              ParamDesc.SetValue(MemUtils.GetOleVariant(ValueAddr__));
              break;
            case dtBytes:
            case dtVarBytes:
              // Byte values copy exactly the returned length; a zero length returns and leaves the
              // value unchanged.
              PLength__ = (uint) Marshal.ReadInt32(LengthAddr__);
              if (PLength__ <= 0)
                return;
              Array.Resize(ref ByteParamValue__, (int) PLength__ < 0 ? 0 : (int) PLength__);
              Marshal.Copy(ValueAddr__, ByteParamValue__, 0, (int) PLength__);
              ParamDesc.Value = ByteParamValue__;
              break;
            case dtWideString:
              ParamDesc.SetValue(Marshal.PtrToStringUni(ValueAddr__));
              break;
            case dtBCD:
              // The value is a 64-bit integer scaled by 10000, so 123456 becomes 12.3456.
              longParamValue__ = Marshal.ReadInt64(ValueAddr__);
              currency__ = (double) longParamValue__;
              currency__ = currency__ / 10000;
              CurrencyParamValue__ = (Currency) currency__;
              ParamDesc.SetValue(CurrencyParamValue__);
              break;
            // FMTBCD is read as ANSI text for every provider except the compact one, which returns
            // a DB_NUMERIC structure that is turned into a BCD variant.
            case dtFMTBCD:
              if (Self.FConnection.FProvider != TOLEDBProvider.prCompact)
                ParamDesc.SetValue(Marshal.PtrToStringAnsi(ValueAddr__));
              else
              {
                Numeric__ = (DB_NUMERIC) Marshal.PtrToStructure(ValueAddr__, typeof(DB_NUMERIC));
                ParamDesc.SetValue(Borland.Vcl.Units.FMTBcd.VarFMTBcdCreate(OLEDBAccessUni.DBNumericToBCD(Numeric__)));
              }
              break;
            case dtGuid:
              // GUIDs are stored in their string form.
              ParamDesc.SetValue(SysUtils.GUIDToString((System.Guid) Marshal.PtrToStructure(ValueAddr__, typeof(System.Guid))));
              break;
            case dtXML:
              ParamDesc.SetValue(MemUtils.GetOleVariant(ValueAddr__));
              break;
            default:
              var var_11 = "ParamDesc - %s, Unknown DataType = %d";
              var var_11_1 = new object[2]
              {ParamDesc.GetName(), ParamDesc.GetDataType()};
              AssertFailure(SysUtils.Format(var_11, var_11_1), 6379);
              break;
          }
        }
      }
    }
  }
}

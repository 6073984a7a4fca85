/*
 * Runs SQL statements through the InterBase client API (the isc_dsql_* calls on GDS): ParseSQL
 * turns :name parameters into ? markers and collects parameter descriptors, Prepare allocates and
 * prepares a statement handle and learns its statement type, BindParams points each bound
 * parameter's unmanaged buffers into the input or output SQLDA, and Execute or ExecuteNext run or
 * fetch before ReadOutParams copies results back into the parameters. The cursor state in FState
 * gates most calls: Prepare acts only when inactive, GetPrepared means csPrepared or later, and
 * Finish frees the statement and returns to csInactive. Each client call writes into the shared
 * FStatusVector, which Check passes to the connection when a call returns a positive status.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.IbDac.Units;

namespace Devart.IbDac
{
  public partial class TGDSCommand : TCRCommand
  {
    /// <summary>
    /// Statement type code read from the server in Prepare; Prepare and Finish reset it to 0. It
    /// selects the execute and fetch paths and the types allowed by GetPlan and ExecuteNext.
    /// </summary>
    internal ushort FSQLType;
    /// <summary>
    /// Set by ParseSQL from the token stream (2 after a returning clause, 100 for one token
    /// sequence) or directly through SetProp 1013. GetSQLTypeEx prefers it only when it is 100, and
    /// GetRowsAffected checks it for 2.
    /// </summary>
    internal ushort FParsedSQLType;
    internal int FIntegerPrecision;
    internal int FFloatPrecision;
    /// <summary>
    /// When false, GetRowsAffected skips the info request and reports -1.
    /// </summary>
    internal bool FQueryRowsAffected;
    internal bool FCacheBlobs;
    internal bool FStreamedBlobs;
    internal bool FCacheArrays;
    internal bool FUseDescribeParams;
    /// <summary>
    /// Filled by GetRowsAffected; each is -1 when the counts were not requested.
    /// </summary>
    internal int FRowsInserted;
    internal int FRowsUpdated;
    internal int FRowsDeleted;
    /// <summary>
    /// Read and written only through GetCursorState and SetCursorState.
    /// </summary>
    internal TCursorState FState;
    /// <summary>
    /// Unmanaged pointer-sized cell that holds the statement handle. Its address is passed to the
    /// client calls so they can write the handle, and GetStmtHandle reads it back. The constructor
    /// allocates it, Finish zeroes it and Destroy frees it.
    /// </summary>
    internal IntPtr FStmtHandle;
    /// <summary>
    /// Null-terminated ANSI cursor name built in the constructor and attached after executing
    /// statements of type 12.
    /// </summary>
    internal IntPtr FCursor;
    /// <summary>
    /// 80-byte unmanaged status buffer passed to every client call; Check gives it to the
    /// connection's error handler.
    /// </summary>
    internal IntPtr FStatusVector;
    /// <summary>
    /// Allocated lazily by GetGCHandle and released in Destroy.
    /// </summary>
    internal IntPtr FGCHandle;
    /// <summary>
    /// Input and output descriptor areas: CheckSQLDA creates and sizes them, DescribeParams asks
    /// the server to describe into them, and BindParams fills their variables.
    /// </summary>
    internal TSQLDA FInXSQLDA;
    internal TSQLDA FOutXSQLDA;
    protected internal TGDSConnection FConnection;
    protected internal TGDSTransaction FTransaction;

    /// <summary>
    /// Allocates the handle on first use and returns the same one afterwards, so all callers share
    /// the one handle that Destroy releases.
    /// </summary>
    internal IntPtr GetGCHandle()
    {
      if (FGCHandle == IntPtr.Zero)
        FGCHandle = MemUtils.AllocGCHandle(this, false);
      return FGCHandle;
    }

    /// <summary>
    /// Makes sure each descriptor exists and matches the client library version: version 7 or later
    /// needs the vtGDS7 layout, earlier versions need vtGDS. A missing descriptor, or one with the
    /// wrong layout, is freed and rebuilt. For example, with client version 7 and an existing vtGDS
    /// input descriptor, a new vtGDS7 descriptor is created before it is sized for InVarsCount.
    /// </summary>
    internal void CheckSQLDA(int InVarsCount = 0, int OutVarsCount = 0)
    {
      Currency version = GDS.Version;
      if (FInXSQLDA == null ||
        version < (Currency)7 && FInXSQLDA.FXSQLVARType == TXSQLVARType.vtGDS7 ||
        version >= (Currency)7 && FInXSQLDA.FXSQLVARType == TXSQLVARType.vtGDS)
      {
        FInXSQLDA.Free();
        if (version >= (Currency)7)
          FInXSQLDA = new TSQLDA(FConnection, TXSQLVARType.vtGDS7);
        else
          FInXSQLDA = new TSQLDA(FConnection, TXSQLVARType.vtGDS);
      }
      // Runs on every call, even when the descriptor was kept, so the variable count always
      // matches the latest request.
      FInXSQLDA.AllocSQLDA(InVarsCount);

      if (FOutXSQLDA == null ||
        version < (Currency)7 && FOutXSQLDA.FXSQLVARType == TXSQLVARType.vtGDS7 ||
        version >= (Currency)7 && FOutXSQLDA.FXSQLVARType == TXSQLVARType.vtGDS)
      {
        FOutXSQLDA.Free();
        if (version >= (Currency)7)
          FOutXSQLDA = new TSQLDA(FConnection, TXSQLVARType.vtGDS7);
        else
          FOutXSQLDA = new TSQLDA(FConnection, TXSQLVARType.vtGDS);
      }
      FOutXSQLDA.AllocSQLDA(OutVarsCount);
    }

    /// <summary>
    /// Asks the server for the prepared statement's plan and returns it trimmed. It returns an
    /// empty string when nothing is prepared, when the statement type is not one of the five
    /// listed, or when the reply does not start with the requested item tag.
    /// </summary>
    internal string GetPlan()
    {
      string plan = "";
      if (GetPrepared())
      {
        ushort sqlType = FSQLType;
        if (sqlType == 1 || sqlType == 3 || sqlType == 4 || sqlType == 8 || sqlType == 12)
        {
          IntPtr items = Marshal.AllocHGlobal(1);
          IntPtr buffer = Marshal.AllocHGlobal(16384);
          try
          {
            // One-byte item request; the reply echoes this tag as its first byte, which is checked
            // before anything is read.
            Marshal.WriteByte(items, 22);
            Check(GDS.isc_dsql_sql_info.Invoke(FStatusVector, FStmtHandle, 2, items, 16384, buffer));
            if (Marshal.ReadByte(buffer) == 22)
            {
              // Reply layout: tag byte, 2-byte length at offset 1, then that many ANSI characters
              // from offset 3. For example, a 40-character plan stores 40 at bytes 1–2 and the
              // text at bytes 3 to 42.
              int length = Marshal.ReadInt16(buffer, 1);
              plan = Marshal.PtrToStringAnsi(IntPtr.Add(buffer, 3), length);
              plan = SysUtils.Trim(plan);
            }
          }
          finally
          {
            // Both unmanaged buffers are freed even when Check throws.
            Marshal.FreeHGlobal(items);
            Marshal.FreeHGlobal(buffer);
          }
        }
      }
      return plan;
    }

    internal TGDS GetGDS()
    {
      return FConnection.FGDS;
    }

    protected internal virtual void RaiseError(string Msg)
    {
      throw new Exception(Msg);
    }

    /// <summary>
    /// The null test must come first, because the connected test dereferences FConnection.
    /// </summary>
    protected internal void CheckDatabase()
    {
      if (FConnection == null)
        RaiseError(DAConsts.SConnectionNotDefined);
      if (!FConnection.GetConnected())
        RaiseError(IBCConstsUni.SConnectionClosed);
    }

    /// <summary>
    /// The null test comes before GetInTransaction for the same reason as in CheckDatabase.
    /// </summary>
    protected internal void CheckTransaction()
    {
      if (FTransaction == null)
        RaiseError(DAConsts.STransactionNotAssigned);
      if (!FTransaction.GetInTransaction())
        RaiseError(DAConsts.SNotInTransaction);
    }

    /// <summary>
    /// Only positive status codes count as errors; zero and negative values pass. The connection
    /// reads the details from FStatusVector, so Check has to run before another client call reuses
    /// that buffer.
    /// </summary>
    protected internal void Check(int Status)
    {
      if (Status > 0)
        FConnection.IBCError(ref FStatusVector, true, Component);
    }

    protected internal void CheckActive()
    {
      if (GetCursorState() == TCursorState.csInactive)
        RaiseError(IBCConstsUni.SCursorNotOpened);
    }

    /// <summary>
    /// True in every state except csInactive, so a statement that is only prepared also counts as
    /// active.
    /// </summary>
    protected internal bool GetActive()
    {
      return FState != TCursorState.csInactive;
    }

    /// <summary>
    /// Returns -1 and sets all three counters to -1 when counting is off, nothing is prepared, the
    /// statement type is 5, or the type is 8 and FParsedSQLType is not 2. Otherwise it requests the
    /// row-count info item and sums the inserted, updated and deleted counts.
    /// </summary>
    protected internal int GetRowsAffected()
    {
      int result;
      if (!FQueryRowsAffected || !GetPrepared() || FSQLType == 5 || FSQLType == 8 && FParsedSQLType != 2)
      {
        FRowsInserted = -1;
        FRowsUpdated = -1;
        FRowsDeleted = -1;
        result = -1;
      }
      else
      {
        IntPtr items = Marshal.AllocHGlobal(1);
        Marshal.WriteByte(items, 23);
        IntPtr buffer = Marshal.AllocHGlobal(1024);
        try
        {
          Check(GDS.isc_dsql_sql_info.Invoke(FStatusVector, FStmtHandle, 1, items, 1024, buffer));
          // A reply that does not start with the requested tag raises SSQLInfoError; the finally
          // block still frees both buffers.
          if (Marshal.ReadByte(buffer) != 23)
            RaiseError(IBCConstsUni.SSQLInfoError);
          // The counts are read at fixed byte offsets of the reply. For example, 2 updated, 0
          // deleted and 1 inserted row give a result of 3.
          FRowsUpdated = Marshal.ReadInt32(buffer, 6);
          FRowsDeleted = Marshal.ReadInt32(buffer, 13);
          FRowsInserted = Marshal.ReadInt32(buffer, 27);
          result = FRowsInserted + FRowsUpdated + FRowsDeleted;
        }
        finally
        {
          Marshal.FreeHGlobal(buffer);
          Marshal.FreeHGlobal(items);
        }
      }
      return result;
    }

    /// <summary>
    /// Walks the output-direction parameters in list order, and outIndex pairs the n-th output
    /// parameter with the n-th output SQLDA variable, so the parameter order must follow the
    /// described output columns. For each one it converts the raw value the server left in the
    /// internal buffer into the parameter's value buffer, then refreshes blob and array objects.
    /// </summary>
    protected internal void ReadOutParams()
    {
      if (FOutXSQLDA != null && FOutXSQLDA.FXSQLDA != IntPtr.Zero)
      {
        int outIndex = 0;
        int count = ((TDAList)Params).Count;
        for (int i = 0; i < count; i++)
        {
          if (Params.get_Items(i).GetParamType() == TParamDirection.pdOutput)
          {
            TIBCParamDesc param = Params.get_Items(i) as TIBCParamDesc;
            TSQLVARAccessor sqlVar = FOutXSQLDA[outIndex];
            switch (sqlVar.GetSqlType())
            {
              // Without Unicode, or with subtype 1, the data stays as received. For type 448 a
              // zero byte is written after the text at offset 2 plus the 2-byte length prefix; for
              // example, a prefix of 5 puts the zero at byte 7.
              case 448:
              case 452:
                if (!FConnection.FUseUnicode || (byte)sqlVar.GetSqlSubtype() == 1)
                {
                  if (sqlVar.GetSqlType() == 448)
                  {
                    int textLength = Marshal.ReadInt16(param.FValue);
                    Marshal.WriteByte(param.FValue, textLength + 2, 0);
                  }
                }
                else
                {
                  // Under Unicode the UTF-8 text in the internal buffer is converted into the
                  // value buffer. Type 452 converts the whole sqllen from offset 0, while type 448
                  // skips the 2-byte prefix and converts the length stored there. DataType 1 or
                  // 102 gets ANSI text and 25 or 103 gets wide text, each limited to FValueSize
                  // minus the offset.
                  int offset;
                  int length;
                  if (sqlVar.GetSqlType() == 452)
                  {
                    offset = 0;
                    length = sqlVar.GetSqlLen();
                  }
                  else
                  {
                    offset = 2;
                    length = Marshal.ReadInt16(param.FInternalValue);
                  }
                  if (param.DataType == 1 || param.DataType == 102)
                    IBCCallUni.Utf8ToAnsi(IntPtr.Add(param.InternalValuePtr(), offset), length, IntPtr.Add(param.ValuePtr(), offset), param.FValueSize - offset);
                  else if (param.DataType == 25 || param.DataType == 103)
                    IBCCallUni.Utf8ToWs(IntPtr.Add(param.InternalValuePtr(), offset), length, IntPtr.Add(param.ValuePtr(), offset), param.FValueSize - offset, true);
                }
                break;
              // Date and time values are converted from the server format in the internal buffer
              // into the DateTime value buffer.
              case 510:
                IBCClassesUni.SQLTimeStampToDateTime(param.InternalValuePtr(), param.ValuePtr());
                break;
              case 560:
                IBCClassesUni.SQLTimeToDateTime(param.InternalValuePtr(), param.ValuePtr());
                break;
              case 570:
                IBCClassesUni.SQLDateToDateTime(param.InternalValuePtr(), param.ValuePtr());
                break;
              // For DataType 28, the 64-bit scaled integer becomes a 34-byte BCD using the negated
              // SQL scale; for example, 12345 with sqlscale -2 becomes 123.45. Other data types of
              // this SQL type are left as received.
              case 580:
                if (param.GetDataType() == 28)
                {
                  int scale = -1 * sqlVar.GetSqlScale();
                  TBcd bcd = IBCClassesUni.DBDecimalToBcd(Marshal.ReadInt64(param.InternalValuePtr()), scale);
                  byte[] bcdBytes = TBcd.ToBytes(bcd);
                  Marshal.Copy(bcdBytes, 0, param.FValue, 34);
                }
                break;
            }

            // Blob and array parameters take the command's caching options. A blob is closed
            // first, and its content is read only when caching is on and the value is not null.
            switch (param.DataType)
            {
              case 13:
              case 14:
              case 30:
                TIBCBlob blob = param.GetObject() as TIBCBlob;
                blob.Cached = FCacheBlobs;
                blob.Streamed = FStreamedBlobs;
                blob.CloseBlob();
                if (blob.Cached && !param.GetNull())
                  blob.ReadBlob();
                break;
              case 17:
                TCustomIBCArray array = param.GetObject() as TCustomIBCArray;
                array.Cached = FCacheArrays;
                if (array.Cached && !param.GetNull())
                  array.ReadArray();
                break;
            }
            // Advances only for output parameters, which keeps it aligned with the output SQLDA
            // index.
            outIndex++;
          }
        }
      }
    }

    /// <summary>
    /// Sets a parameter's name, DataType, size, precision and scale from a described SQLDA
    /// variable, and allocates a value buffer when the parameter has none. An empty Name takes the
    /// variable's alias. An unknown SQL type raises SDataTypeNotSupported.
    /// </summary>
    protected internal void DescribeParam(string Name, TIBCParamDesc Param, TSQLVARAccessor SQLVAR)
    {
      if (string.IsNullOrEmpty(Name))
        Param.Name = SQLVAR.GetAliasName();
      else
        Param.Name = Name;
      Param.Scale = 0;
      Param.Precision = 0;

      int length = SQLVAR.sqllen;
      short sqlType = SQLVAR.sqltype;
      switch (sqlType)
      {
        case 448:
        case 452:
          // Subtype 1 keeps raw bytes as DataType 21 or 22. Other subtypes map to 103 or 25 under
          // Unicode and to 102 or 1 otherwise; in each pair, type 452 gives the first value and
          // type 448 the second.
          if ((byte)SQLVAR.sqlsubtype == 1)
          {
            if (sqlType == 452)
              Param.DataType = 21;
            else
              Param.DataType = 22;
            Param.SetSize(length);
          }
          else if (FConnection.FUseUnicode && (byte)SQLVAR.sqlsubtype > 1)
          {
            // Under Unicode the byte length is divided by the charset's bytes per character, and
            // sqllen is rewritten to three bytes per character to leave room for UTF-8. For
            // example, sqllen 40 with 4 bytes per character gives Size 10 and sqllen 30.
            length /= FConnection.GetCharLength((byte)SQLVAR.sqlsubtype);
            if (sqlType == 452)
            {
              Param.DataType = 103;
              Param.SetSize(length);
            }
            else
            {
              Param.DataType = 25;
              Param.SetSize(length);
            }
            SQLVAR.sqllen = (ushort)(length * 3);
          }
          else
          {
            if (sqlType == 452)
              Param.DataType = 102;
            else
              Param.DataType = 1;
            Param.SetSize(length);
          }
          break;
        case 480:
        case 482:
          Param.DataType = 5;
          break;
        case 496:
        case 500:
        case 580:
          // Precision is derived from IBCClassesUni.IntegerPrecision: the full value for 496, half
          // for 500 and double for 580. A value of 10, for example, gives 10, 5 and 20. DataType
          // is 4, 3 or 11 unless the scale rule below overrides it.
          int precision;
          if (sqlType == 496)
          {
            precision = IBCClassesUni.IntegerPrecision;
            Param.DataType = 4;
          }
          else if (sqlType == 500)
          {
            precision = IBCClassesUni.IntegerPrecision / 2;
            Param.DataType = 3;
          }
          else
          {
            precision = IBCClassesUni.IntegerPrecision << 1;
            Param.DataType = 11;
          }
          int scale = SQLVAR.sqlscale;
          Param.Precision = precision;
          Param.Scale = System.Math.Abs(scale);
          // A nonzero scale, or a nonzero subtype when FSimpleNumericMap is set, makes the value
          // decimal. It becomes BCD (27) when the scale is -4 or higher and BCD is enabled, FMT
          // BCD (28) when FMT BCD is enabled and the dialect is not 1, and 5 otherwise. For
          // example, sqlscale -2 with BCD on gives Scale 2 and DataType 27, while sqlscale -6
          // skips the BCD branch.
          if (scale != 0 || FConnection.FSimpleNumericMap && SQLVAR.sqlsubtype != 0)
          {
            if (scale >= -4 && (FConnection.EnableBCD || FEnableBCD))
              Param.DataType = 27;
            else if (FConnection.FSQLDialect != 1 && (FConnection.EnableFMTBCD || FEnableFMTBCD))
              Param.DataType = 28;
            else
              Param.DataType = 5;
          }
          break;
        case 510:
          Param.DataType = 8;
          break;
        case 520:
        case 550:
          // Subtype 1 maps to a memo type when memos are enabled: 30 under Unicode with charset id
          // 3 or 4, otherwise 14. Every other case gives 13.
          if (FConnection.FEnableMemos && SQLVAR.sqlsubtype == 1)
          {
            if (FConnection.FUseUnicode && (FConnection.FDBCharsetId == 3 || FConnection.FDBCharsetId == 4))
              Param.DataType = 30;
            else
              Param.DataType = 14;
          }
          else
            Param.DataType = 13;
          break;
        case 540:
          Param.DataType = 17;
          break;
        case 560:
          Param.DataType = 7;
          break;
        case 570:
          Param.DataType = 6;
          break;
        case 590:
          Param.DataType = 10;
          break;
        default:
          RaiseError(DAConsts.SDataTypeNotSupported);
          break;
      }

      // Allocates only when the parameter has no buffer yet, so a parameter that already has one
      // keeps it.
      if (Param.ValuePtr() == IntPtr.Zero)
        Param.AllocBuffer();
    }

    /// <summary>
    /// When Full is set, asks the server to describe the input variables and updates or creates one
    /// input parameter per variable. Unless FSQLType is 1, it then describes the output variables
    /// into parameters placed after InParamsCount inputs, appending output parameters when the list
    /// is too short. Without Full, the caller supplies the input count, and existing output
    /// parameters are re-described only while their DataType is still 0.
    /// </summary>
    protected internal void DescribeParams(bool Full = true, int InParamsCount = 0)
    {
      TIBCParamDesc param;
      if (Full)
      {
        // The area is first sized for no variables. The describe call reports the needed count in
        // sqld, and if that exceeds the allocated sqln the area is resized and described again.
        // For example, a statement with 3 inputs gets AllocSQLDA(3) and a second describe.
        CheckSQLDA(0, 0);
        Check(GDS.isc_dsql_describe_bind.Invoke(FStatusVector, FStmtHandle, (ushort)FConnection.FSQLDialect, FInXSQLDA.FXSQLDA));
        InParamsCount = FInXSQLDA.GetSqld();
        if (InParamsCount > FInXSQLDA.GetSqln())
        {
          FInXSQLDA.AllocSQLDA(InParamsCount);
          Check(GDS.isc_dsql_describe_bind.Invoke(FStatusVector, FStmtHandle, (ushort)FConnection.FSQLDialect, FInXSQLDA.FXSQLDA));
        }
        for (int i = 0; i < InParamsCount; i++)
        {
          if (i >= ((TDAList)Params).Count)
          {
            param = AddParam() as TIBCParamDesc;
            param.ParamType = TParamDirection.pdInput;
          }
          else
            param = Params.get_Items(i) as TIBCParamDesc;
          DescribeParam(param.GetName(), param, FInXSQLDA[i]);
        }
      }

      int outCount;
      if (FSQLType != 1)
      {
        Check(GDS.isc_dsql_describe.Invoke(FStatusVector, FStmtHandle, (ushort)FConnection.FSQLDialect, FOutXSQLDA.FXSQLDA));
        outCount = FOutXSQLDA.GetSqld();
        if (outCount > FOutXSQLDA.GetSqln())
        {
          FOutXSQLDA.AllocSQLDA(outCount);
          Check(GDS.isc_dsql_describe.Invoke(FStatusVector, FStmtHandle, (ushort)FConnection.FSQLDialect, FOutXSQLDA.FXSQLDA));
        }
        for (int i = 0; i < outCount; i++)
        {
          // Output i maps to parameter index InParamsCount + i; when that index is past the end of
          // the list, a new output parameter is appended.
          if (i >= ((TDAList)Params).Count - InParamsCount)
          {
            param = AddParam() as TIBCParamDesc;
            param.ParamType = TParamDirection.pdOutput;
          }
          else
            param = Params.get_Items(InParamsCount + i) as TIBCParamDesc;
          if (Full || param.GetDataType() == 0)
            DescribeParam(param.GetName(), param, FOutXSQLDA[i]);
        }
      }
      else
        outCount = 0;

      // In Full mode, parameters beyond the described inputs and outputs are freed, walking
      // backwards from the end of the list.
      if (Full)
      {
        for (int i = ((TDAList)Params).Count - 1; i >= InParamsCount + outCount; i--)
          Params.get_Items(i).Free();
      }
    }

    /// <summary>
    /// These members re-expose base members with protected internal access; each getter and setter
    /// goes straight to the base.
    /// </summary>
    protected internal new TParamDescs Params
    {
      get { return base.Params; }
      set { base.Params = value; }
    }

    protected internal new bool Executing
    {
      get { return base.Executing; }
      set { base.Executing = value; }
    }

    protected internal new bool EnableBCD
    {
      get { return base.EnableBCD; }
      set { base.EnableBCD = value; }
    }

    protected internal new bool EnableFMTBCD
    {
      get { return base.EnableFMTBCD; }
      set { base.EnableFMTBCD = value; }
    }

    /// <summary>
    /// The handle is allocated on first read through GetGCHandle.
    /// </summary>
    protected internal IntPtr GCHandle
    {
      get { return GetGCHandle(); }
    }

    /// <summary>
    /// Sets the defaults: no autocommit, blob and array caching on, row counts queried, precisions
    /// copied from IBCClassesUni, state inactive. It allocates the status vector and the handle
    /// cell, zeroing the cell so GetStmtHandle reports no statement.
    /// </summary>
    public TGDSCommand()
      : base()
    {
      FAutoCommit = false;
      FCacheBlobs = true;
      FCacheArrays = true;
      FSQLType = 0;
      FParsedSQLType = 0;
      FIntegerPrecision = IBCClassesUni.IntegerPrecision;
      FFloatPrecision = IBCClassesUni.FloatPrecision;
      FStatusVector = Marshal.AllocHGlobal(80);
      FState = TCursorState.csInactive;
      FStmtHandle = Marshal.AllocHGlobal(IntPtr.Size);
      Marshal.WriteIntPtr(FStmtHandle, IntPtr.Zero);

      // The cursor name comes from a new GUID, so each command gets its own. It is stored
      // null-terminated in length+1 bytes: the zero is written at offset length and the ANSI bytes
      // are copied in front of it.
      Guid guid;
      SysUtils.CreateGUID(out guid);
      string cursorName = GenerateCursorName(guid);
      int length = cursorName != null ? cursorName.Length : 0;
      FCursor = Marshal.AllocHGlobal(length + 1);
      Marshal.WriteByte(FCursor, length, 0);
      AnsiString ansiCursorName = default(AnsiString);
      ansiCursorName.Data = Encoding.Default.GetBytes(cursorName);
      MemUtils.CopyBufferAnsi(ansiCursorName, FCursor, (uint)length);
      FQueryRowsAffected = true;
    }

    /// <summary>
    /// Disposed_ makes repeated calls do nothing. An active statement is finished first, while the
    /// status vector and the handle cell still exist, because Finish uses both.
    /// </summary>
    public override void Destroy()
    {
      if (!Disposed_)
      {
        if (GetCursorState() != TCursorState.csInactive)
          Finish();
        if (FGCHandle != IntPtr.Zero)
          MemUtils.FreeGCHandle(FGCHandle);
        FInXSQLDA.Free();
        FOutXSQLDA.Free();
        Marshal.FreeHGlobal(FStmtHandle);
        Marshal.FreeHGlobal(FStatusVector);
        Marshal.FreeHGlobal(FCursor);
        base.Destroy();
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Prepares on demand and, in that case, finishes again in the finally block, so a one-off
    /// execution leaves the command unprepared. In between it binds the parameters, writes input
    /// blobs and arrays to the server, and runs the statement with the call its type needs.
    /// </summary>
    public void InternalExecute()
    {
      bool wasPrepared = GetPrepared();
      if (!wasPrepared)
        Prepare();
      try
      {
        BindParams();
        int count = ((TDAList)FParams).Count;
        for (int i = 0; i < count; i++)
        {
          TIBCParamDesc param = FParams.get_Items(i) as TIBCParamDesc;
          if (param.GetIsBound())
          {
            // Blobs are forced to Cached, so every non-null input blob is written before
            // execution. Arrays are written only when they are already cached.
            switch (param.DataType)
            {
              case 13:
              case 14:
              case 30:
                TIBCBlob blob = param.GetObject() as TIBCBlob;
                blob.Cached = true;
                blob.Streamed = FStreamedBlobs;
                if (blob.Cached && !param.GetNull() && param.ParamType <= TParamDirection.pdInput)
                  blob.WriteBlob();
                break;
              case 17:
                if (param.ParamType <= TParamDirection.pdInput && !param.GetNull() && (param.GetObject() as TCustomIBCArray).Cached)
                  (param.GetObject() as TCustomIBCArray).WriteArray();
                break;
            }
          }
        }

        // The state is csExecuting during the call. On a nonzero status the previous state is
        // restored before Check raises; on success the state becomes csExecuted.
        TCursorState oldState = GetCursorState();
        SetCursorState(TCursorState.csExecuting);
        int status;
        switch (FSQLType)
        {
          // Type 1 executes without an output area, and ExecuteNext fetches its rows later. Type
          // 12 also attaches FCursor as the cursor name after a successful execute. Type 8
          // receives its output values directly into FOutXSQLDA. All other types use the plain
          // execute call.
          case 1:
            status = GDS.isc_dsql_execute2.Invoke(FStatusVector, FTransaction.FTransactionHandle, FStmtHandle, (ushort)FConnection.FSQLDialect, FInXSQLDA.FXSQLDA, IntPtr.Zero);
            break;
          case 12:
            status = GDS.isc_dsql_execute2.Invoke(FStatusVector, FTransaction.FTransactionHandle, FStmtHandle, (ushort)FConnection.FSQLDialect, FInXSQLDA.FXSQLDA, IntPtr.Zero);
            if (status == 0)
              status = GDS.isc_dsql_set_cursor_name.Invoke(FStatusVector, FStmtHandle, FCursor, 0);
            break;
          case 8:
            status = GDS.isc_dsql_execute2.Invoke(FStatusVector, FTransaction.FTransactionHandle, FStmtHandle, (ushort)FConnection.FSQLDialect, FInXSQLDA.FXSQLDA, FOutXSQLDA.FXSQLDA);
            break;
          default:
            status = GDS.isc_dsql_execute.Invoke(FStatusVector, FTransaction.FTransactionHandle, FStmtHandle, (ushort)FConnection.FSQLDialect, FInXSQLDA.FXSQLDA);
            break;
        }
        if (status != 0)
          SetCursorState(oldState);
        else
          SetCursorState(TCursorState.csExecuted);
        Check(status);
      }
      finally
      {
        if (!wasPrepared)
          Finish();
      }
    }

    /// <summary>
    /// Fetches the next row of an executed statement of type 1, 8 or 12 into FOutXSQLDA and returns
    /// true when a row arrived. It returns false at once while an execute is in progress, and
    /// raises SCursorNotOpened unless the state is csExecuted.
    /// </summary>
    public bool ExecuteNext()
    {
      bool result = false;
      if (GetCursorState() != TCursorState.csExecuting)
      {
        FExecuting = true;
        try
        {
          if (GetCursorState() != TCursorState.csExecuted)
            RaiseError(IBCConstsUni.SCursorNotOpened);
          SetCursorState(TCursorState.csExecuting);
          if (FSQLType == 1 || FSQLType == 8 || FSQLType == 12)
          {
            int status = GDS.isc_dsql_fetch.Invoke(FStatusVector, FStmtHandle, (ushort)FConnection.FSQLDialect, FOutXSQLDA.FXSQLDA);
            // Status 100 is taken as no further row: the cursor stays csExecuted and false is
            // returned. Any other nonzero status sets csInactive before Check runs.
            if (status == 100)
            {
              SetCursorState(TCursorState.csExecuted);
              result = false;
            }
            else
            {
              if (status == 0)
                SetCursorState(TCursorState.csExecuted);
              else
                SetCursorState(TCursorState.csInactive);
              Check(status);
              result = true;
            }
          }
          else
            RaiseError(IBCConstsUni.SCantExecuteNonSelectStatement);
        }
        catch
        {
          // On failure FAfterExecute receives false before the exception is rethrown; on success
          // it receives true only after the output parameters have been read.
          FExecuting = false;
          if (FAfterExecute != null)
            FAfterExecute.Invoke(false);
          throw;
        }
        // Output values are copied out of the fetched row only after a fetch that returned a row.
        if (result)
          ReadOutParams();
        FExecuting = false;
        if (FAfterExecute != null)
          FAfterExecute.Invoke(true);
      }
      return result;
    }

    /// <summary>
    /// Frees the statement on the server only when a handle exists and the connection is still
    /// connected. The finally block always clears the handle cell, FSQLType and the cursor state,
    /// so local state is reset even when the free call throws. A failed status is reported by Check
    /// only after that reset.
    /// </summary>
    public void Finish()
    {
      int status = 0;
      try
      {
        if (GetStmtHandle() != IntPtr.Zero && FConnection.GetConnected())
          status = GDS.isc_dsql_free_statement.Invoke(FStatusVector, FStmtHandle, 2);
      }
      finally
      {
        Marshal.WriteIntPtr(FStmtHandle, IntPtr.Zero);
        FSQLType = 0;
        SetCursorState(TCursorState.csInactive);
      }
      Check(status);
    }

    /// <summary>
    /// Copies SQL token by token into the result and replaces each :name parameter with ?, or keeps
    /// :name when ReplaceAll is false and the name is not in Params. When FScanParams is set,
    /// Params is cleared first and then filled with one descriptor per parameter found.
    /// FParsedSQLType is recomputed from the tokens.
    /// </summary>
    public override string ParseSQL(string SQL, TParamDescs Params, bool ReplaceAll = true, string RenamePrefix = "")
    {
      if (Params == null)
        throw new Exception("Assertion failure");

      bool skipParams = false;
      bool returning = false;
      int code = 0;
      int prevCode = 0;
      string paramName = "";
      FParsedSQLType = 0;
      if (FScanParams)
        Params.Clear();

      int sqlLength = SQL != null ? SQL.Length : 0;
      StringBuilder result = new StringBuilder(sqlLength + sqlLength / 2);
      TParser parser = new TIBCParser(SQL);
      try
      {
        parser.OmitBlank = false;
        parser.OmitComment = false;
        parser.QuotedString = true;
        parser.Uppered = false;
        parser.DecSeparator = ".";
        parser.ToBegin();
        while (true)
        {
          // Once token code 132 has been seen while parameter detection is still on, returning
          // mode starts and FParsedSQLType becomes 2. The mode stays on for the rest of the text.
          if (!returning && code == 132 && !skipParams)
          {
            returning = true;
            paramName = "";
            FParsedSQLType = 2;
          }
          // Codes -107 and -108 do not replace prevCode, so such tokens between code 108 and code
          // 1003 still let FParsedSQLType become 100.
          if (code != -107 && code != -108)
            prevCode = code;

          string token;
          code = parser.GetNext(out token);
          if (code == 1003 && prevCode == 108)
            FParsedSQLType = 100;

          // Any of these token codes turns parameter detection off for the rest of the text, so a
          // later colon is copied as plain text.
          skipParams = skipParams || code == 103 || code == 1005 || code == 1009 || code == 1000 || code == 1007 || code == 1013 || code == 1019;
          // A colon while detection is on marks a parameter: it is left out of the output, and the
          // next token is read as the name.
          bool isParam = token == ":" && !skipParams;
          if (!isParam)
            result.Append(token);

          if (isParam || returning && FScanParams)
          {
            if (isParam)
              code = parser.GetNext(out token);

            if (code == -103 || code == -105 || code >= 100)
            {
              string name = token;
              int length = name != null ? name.Length : 0;
              // A name in double quotes loses the quotes, so a quoted Id becomes Id.
              if (name[0] == '"' && name[length - 1] == '"')
                name = name.Substring(1, length - 2);

              // In returning mode, name tokens build an output parameter name: the first gets the
              // RET_ prefix, and later ones before the next comma are joined with underscores. For
              // example, ID and NAME separated by a comma yield RET_ID and RET_NAME. These names
              // are collected only when FScanParams is set.
              if (returning)
              {
                if (string.IsNullOrEmpty(paramName))
                  paramName = "RET_" + name;
                else
                  paramName = paramName + "_" + name;
              }
              else
                paramName = name;

              if (!returning)
              {
                if (FScanParams)
                {
                  TIBCParamDesc param = new TIBCParamDesc();
                  param.SetName(paramName);
                  ((TDAList)Params).Add(param);
                }
                if (ReplaceAll || Params.FindParam(paramName) != null)
                  result.Append('?');
                else
                  result.Append(":" + token);
              }
            }
            else if (returning)
            {
              // A comma or the end of the text closes the current returning name, adds it as an
              // output parameter and starts a new name.
              if (token == "," || code == 0)
              {
                if (!string.IsNullOrEmpty(paramName))
                {
                  TIBCParamDesc param = new TIBCParamDesc();
                  param.SetName(paramName);
                  param.ParamType = TParamDirection.pdOutput;
                  ((TDAList)Params).Add(param);
                  paramName = "";
                }
              }
            }
          }

          // Code 0 marks the end of the token stream.
          if (code == 0)
            break;
        }
      }
      finally
      {
        parser.Free();
      }
      return result.ToString();
    }

    /// <summary>
    /// Builds a call to the stored procedure Name, using SELECT * FROM for queries and EXECUTE
    /// PROCEDURE otherwise. It returns the user-facing text with :name parameters, while FSQL gets
    /// the same text with ? markers. FParsedSQLType is reset to 0 in every case.
    /// </summary>
    public override string CreateProcCall(string Name, bool NeedDescribe, bool IsQuery)
    {
      string result;
      if (IsQuery)
        result = "SELECT * FROM " + NormalizeProcName(this, Name);
      else
        result = "EXECUTE PROCEDURE " + NormalizeProcName(this, Name);

      try
      {
        // With NeedDescribe, the input parameter names are read from the procedure-parameter
        // system table, ordered by parameter number, and each becomes an input parameter. For
        // example, inputs A and B on procedure P give EXECUTE PROCEDURE P(:A, :B) and an FSQL of
        // EXECUTE PROCEDURE P(?, ?).
        if (NeedDescribe)
        {
          base.ClearParams();
          CheckDatabase();
          CheckTransaction();
          TGDSRecordSet recordSet = new TGDSRecordSet();
          try
          {
            recordSet.SetConnection(FConnection);
            recordSet.SetTransaction(FTransaction);
            string procName;
            // A quoted name is unquoted as it stands and an unquoted one is uppercased, before
            // either is used as the literal in the catalog query.
            if (SQLInfo.IsQuoted(SysUtils.Trim(Name)))
              procName = SQLInfo.UnQuote(SysUtils.Trim(Name));
            else
              procName = MemUtils._UpperCase(SysUtils.Trim(Name));

            string sql = "SELECT P.RDB$PARAMETER_NAME \r\nFROM RDB$PROCEDURE_PARAMETERS P\r\nWHERE P.RDB$PROCEDURE_NAME = " +
              MemUtils._QuotedStr(procName, '\'') + "\r\n" +
              "  AND P.RDB$PARAMETER_TYPE = 0 " + "\r\n" +
              "ORDER BY P.RDB$PARAMETER_NUMBER";
            recordSet.SetSQL(sql);
            recordSet.SetProp(27, false);
            recordSet.SetProp(25, true);
            recordSet.Open();
            recordSet.FetchAll();
            recordSet.SetToBegin();
            FSQL = "";
            if (recordSet.RecordCount > 0)
            {
              IntPtr recBuf = IntPtr.Zero;
              recordSet.AllocRecBuf(ref recBuf);
              result = result + "(";
              FSQL = result;
              try
              {
                object value = null;
                recordSet.GetNextRecord(recBuf);
                // The next record is fetched before the separator is chosen, so the last parameter
                // gets a closing parenthesis instead of a comma.
                while (!recordSet.Eof)
                {
                  recordSet.GetFieldAsVariant(1, recBuf, ref value);
                  TIBCParamDesc param = AddParam() as TIBCParamDesc;
                  param.ParamType = TParamDirection.pdInput;
                  param.Name = SysUtils.Trim(Convert.ToString(value));
                  FSQL = FSQL + "?";
                  result = result + ":" + NormalizeProcName(this, param.Name);
                  recordSet.GetNextRecord(recBuf);
                  string separator;
                  if (!recordSet.Eof)
                    separator = ", ";
                  else
                    separator = ")";
                  FSQL = FSQL + separator;
                  result = result + separator;
                }
              }
              finally
              {
                if (recBuf != IntPtr.Zero)
                  recordSet.FreeRecBuf(recBuf);
              }
            }
            else
              FSQL = result;
          }
          finally
          {
            recordSet.Free();
          }

          // Prepare and Unprepare run with FUseDescribeParams forced on, so DescribeParams fills
          // in parameter types from the server for the ? text in FSQL. The old setting is restored
          // even when preparing fails.
          FUserSQL = result;
          bool oldUseDescribeParams = FUseDescribeParams;
          FUseDescribeParams = true;
          try
          {
            Prepare();
            Unprepare();
          }
          finally
          {
            FUseDescribeParams = oldUseDescribeParams;
          }
        }
        else
        {
          // Without describing, only bound input parameters are listed, in list order; when there
          // are none, no parentheses are added.
          string sql = result;
          bool hasParams = false;
          int count = ((TDAList)FParams).Count;
          for (int i = 0; i < count; i++)
          {
            TIBCParamDesc param = FParams.get_Items(i) as TIBCParamDesc;
            if (param.ParamType == TParamDirection.pdInput && param.GetIsBound())
            {
              if (!hasParams)
              {
                sql = sql + "(";
                result = result + "(";
              }
              else
              {
                sql = sql + ", ";
                result = result + ", ";
              }
              sql = sql + "?";
              result = result + ":" + NormalizeProcName(this, param.Name);
              hasParams = true;
            }
          }
          if (hasParams)
          {
            sql = sql + ")";
            result = result + ")";
          }
          FSQL = sql;
          FUserSQL = result;
        }
      }
      finally
      {
        FParsedSQLType = 0;
      }
      return result;
    }

    /// <summary>
    /// DescribeParams and CreateProcCall grow the parameter list through this method.
    /// </summary>
    public override TParamDesc AddParam()
    {
      TParamDesc param = new TIBCParamDesc();
      ((TDAList)FParams).Add(param);
      return param;
    }

    /// <summary>
    /// The first pass counts the input-direction parameters and the unbound ones among them. It
    /// also checks whether any output parameter lacks a type, a string size or a FMT BCD scale,
    /// which forces a describe. The second pass points each bound parameter's SQLDA variable at its
    /// indicator and internal buffer and sets the type, length and scale that match its DataType.
    /// </summary>
    public void BindParams()
    {
      int inCount = 0;
      int unboundCount = 0;
      int inIndex = 0;
      bool needDescribe = false;

      int count = ((TDAList)Params).Count;
      for (int i = 0; i < count; i++)
      {
        TIBCParamDesc param = Params.get_Items(i) as TIBCParamDesc;
        if (param.GetParamType() < TParamDirection.pdOutput)
        {
          inCount++;
          if (!param.GetIsBound())
            unboundCount++;
        }
        else if (!needDescribe)
        {
          ushort dataType = param.GetDataType();
          bool isString = dataType == 1 || dataType == 21 || dataType == 22 || dataType == 25 || dataType == 102 || dataType == 103;
          needDescribe = dataType == 0 || isString && param.Size == 0 || dataType == 28 && param.Scale == 0;
        }
      }

      // Sized for bound inputs and all outputs. For example, 3 inputs with 1 unbound and 2 outputs
      // give 2 input and 2 output variables.
      CheckSQLDA(inCount - unboundCount, ((TDAList)Params).Count - inCount);
      if (needDescribe)
        DescribeParams(false, inCount);

      count = ((TDAList)Params).Count;
      for (int i = 0; i < count; i++)
      {
        TIBCParamDesc param = Params.get_Items(i) as TIBCParamDesc;
        if (!param.GetIsBound())
          continue;

        param.SyncIndicator();
        TSQLVARAccessor sqlVar;
        // Bound inputs take consecutive input SQLDA slots while i < inCount, and parameter i
        // maps to output slot i - inCount after that.
        if (i < inCount)
          sqlVar = FInXSQLDA[inIndex++];
        else
          sqlVar = FOutXSQLDA[i - inCount];
        sqlVar.sqlind = param.IndicatorPtr();
        sqlVar.sqlprecision = 0;

        switch (param.DataType)
        {
          // An untyped parameter is accepted only as a null input, bound with sqltype 453;
          // otherwise SUnknownParamDataType is raised with the parameter's name.
          case 0:
            if (param.GetNull() && param.ParamType <= TParamDirection.pdInput)
              sqlVar.sqltype = 453;
            else
              throw new Exception(SysUtils.Format(DAConsts.SUnknownParamDataType, new object[] { param.GetName() }));
            break;

          // For ANSI strings under Unicode, an internal buffer of three bytes per character is
          // allocated once, plus 2 for a DataType 1 output to hold its length prefix, and input
          // text is converted to UTF-8 into it to give sqllen. For example, Size 10 gives 30
          // bytes, or 32 for such an output. Without Unicode, the input length is the C-string
          // length of the value, or 0 when there is no buffer.
          case 1:
          case 102:
            if (param.ParamType == TParamDirection.pdOutput && param.DataType == 1)
              sqlVar.sqltype = 449;
            else
              sqlVar.sqltype = 453;
            if (param.ParamType == TParamDirection.pdOutput && param.Size == 0)
              param.SetSize(sqlVar.sqllen);
            if (FConnection.FUseUnicode)
            {
              // An internal pointer equal to FValue means no separate conversion buffer exists
              // yet.
              if (param.InternalValuePtr() == param.FValue)
              {
                param.FInternalSize = param.Size * 3;
                if (param.ParamType == TParamDirection.pdOutput && param.DataType == 1)
                  param.FInternalSize += 2;
                param.FInternalValue = Marshal.AllocHGlobal(param.FInternalSize);
                MemUtils.FillChar(param.FInternalValue, param.FInternalSize, 0);
              }
              if (param.ParamType <= TParamDirection.pdInput)
                sqlVar.sqllen = (ushort)IBCCallUni.AnsiToUtf8(param.ValuePtr(), param.FInternalValue, param.FInternalSize);
              else
                sqlVar.sqllen = (ushort)(param.Size * 3);
            }
            else if (param.ParamType <= TParamDirection.pdInput)
            {
              if (param.ValuePtr() == IntPtr.Zero)
                sqlVar.sqllen = 0;
              else
                sqlVar.sqllen = (ushort)MemUtils.StrLen(param.ValuePtr());
            }
            else if (param.Size > 0)
              sqlVar.sqllen = (ushort)param.Size;
            break;

          // For DataType 21 or 22, sqllen is the parameter size for outputs and for 21. A DataType
          // 22 input takes the 2-byte length at the start of its value, or 0 when there is no
          // buffer.
          case 21:
          case 22:
            if (param.DataType == 22)
              sqlVar.sqltype = 449;
            else
              sqlVar.sqltype = 453;
            if (param.ParamType == TParamDirection.pdOutput && param.Size == 0)
              param.SetSize(sqlVar.sqllen);
            if (param.ParamType == TParamDirection.pdOutput || param.DataType == 21)
            {
              if (param.Size > 0)
                sqlVar.sqllen = (ushort)param.Size;
            }
            else if (param.ValuePtr() == IntPtr.Zero)
              sqlVar.sqllen = 0;
            else if (param.DataType == 22)
              sqlVar.sqllen = (ushort)Marshal.ReadInt16(param.ValuePtr());
            break;

          case 25:
          case 103:
            if (param.ParamType == TParamDirection.pdOutput && param.DataType == 25)
              sqlVar.sqltype = 449;
            else
              sqlVar.sqltype = 453;
            // The output size defaults to the described byte length divided by the connection's
            // bytes per character when that is above 1. For example, sqllen 30 with 3 bytes per
            // character gives Size 10.
            if (param.ParamType == TParamDirection.pdOutput && param.Size == 0)
            {
              if (FConnection.FCharLength > 1)
                param.SetSize(sqlVar.sqllen / FConnection.FCharLength);
              else
                param.SetSize(sqlVar.sqllen);
            }
            if (FConnection.FUseUnicode)
            {
              if (param.InternalValuePtr() == param.FValue)
              {
                param.FInternalSize = param.Size * 3;
                if (param.ParamType == TParamDirection.pdOutput && param.DataType == 25)
                  param.FInternalSize += 2;
                param.FInternalValue = Marshal.AllocHGlobal(param.FInternalSize);
                MemUtils.FillChar(param.FInternalValue, param.FInternalSize, 0);
              }
              if (param.ParamType <= TParamDirection.pdInput)
                sqlVar.sqllen = (ushort)IBCCallUni.WsToUtf8(param.ValuePtr(), param.FInternalValue, param.FInternalSize);
              else
                sqlVar.sqllen = (ushort)(param.Size * 3);
            }
            else if (param.ParamType <= TParamDirection.pdInput)
            {
              if (param.ValuePtr() == IntPtr.Zero)
                sqlVar.sqllen = 0;
              else
              {
                // Without Unicode, wide input text is converted to the default ANSI encoding into
                // an internal buffer of six bytes per character, and sqllen is the resulting byte
                // count.
                if (param.InternalValuePtr() == param.FValue)
                {
                  param.FInternalSize = param.Size * 6;
                  param.FInternalValue = Marshal.AllocHGlobal(param.FInternalSize);
                }
                byte[] ansiText = Encoding.Default.GetBytes(Marshal.PtrToStringUni(param.FValue));
                Marshal.Copy(ansiText, 0, param.FInternalValue, ansiText.Length);
                sqlVar.sqllen = (ushort)ansiText.Length;
              }
            }
            else if (param.Size > 0)
              sqlVar.sqllen = (ushort)param.Size;
            break;

          case 6:
          case 7:
          case 8:
            // Dialect 3 and later bind dates and times as separate 4-byte values; other dialects,
            // and DataType 8, use an 8-byte timestamp. Input values are converted into the
            // internal buffer here, and outputs are converted back in ReadOutParams.
            if (param.DataType == 6 && FConnection.FDBSQLDialect >= 3)
            {
              sqlVar.sqltype = 571;
              sqlVar.sqllen = 4;
              if (param.ParamType <= TParamDirection.pdInput)
                IBCClassesUni.DateTimeToSQLDate(param.GetAsDateTime(), param.InternalValuePtr());
            }
            else if (param.DataType == 7 && FConnection.FDBSQLDialect >= 3)
            {
              sqlVar.sqltype = 561;
              sqlVar.sqllen = 4;
              if (param.ParamType <= TParamDirection.pdInput)
                IBCClassesUni.DateTimeToSQLTime(param.GetAsDateTime(), param.InternalValuePtr());
            }
            else
            {
              sqlVar.sqltype = 511;
              sqlVar.sqllen = 8;
              if (param.ParamType <= TParamDirection.pdInput)
                IBCClassesUni.DateTimeToSQLTimeStamp(param.GetAsDateTime(), param.InternalValuePtr());
            }
            break;

          case 3:
            sqlVar.sqltype = 501;
            sqlVar.sqlscale = 0;
            sqlVar.sqllen = 2;
            break;

          case 9:
            sqlVar.sqltype = 501;
            sqlVar.sqlscale = 0;
            sqlVar.sqllen = 2;
            break;

          case 4:
            sqlVar.sqltype = 497;
            sqlVar.sqlscale = 0;
            sqlVar.sqllen = 4;
            break;

          case 5:
            sqlVar.sqlscale = 0;
            sqlVar.sqltype = 481;
            sqlVar.sqllen = 8;
            break;

          case 11:
            sqlVar.sqltype = 581;
            sqlVar.sqlscale = 0;
            sqlVar.sqllen = 8;
            break;

          // Types 12 and 27 are sent as 64-bit integers with scale -4, that is, four implied
          // decimal places.
          case 12:
          case 27:
            sqlVar.sqltype = 581;
            sqlVar.sqlscale = -4;
            sqlVar.sqllen = 8;
            break;

          // For a FMT BCD input, the 34-byte BCD is read from the value buffer and its scale,
          // negated, becomes sqlscale. Masking byte 1 to its top bit clears the stored scale, so
          // BcdToStr yields the unscaled digits; 12.34, for example, is sent as 1234 with sqlscale
          // -2. For an output, a zero scale is taken from the described variable; otherwise the
          // parameter's scale and precision are written into the variable.
          case 28:
            sqlVar.sqltype = 581;
            sqlVar.sqllen = 8;
            if (param.ParamType <= TParamDirection.pdInput)
            {
              byte[] bcdBytes = new byte[34];
              Marshal.Copy(param.FValue, bcdBytes, 0, 34);
              TBcd bcd = TBcd.FromBytes(bcdBytes);
              sqlVar.sqlscale = (short)(-1 * FMTBcd.BcdScale(bcd));
              bcdBytes[1] = (byte)(bcdBytes[1] & 128);
              bcd = TBcd.FromBytes(bcdBytes);
              if (!param.GetNull())
                Marshal.WriteInt64(param.InternalValuePtr(), SysUtils.StrToInt64(FMTBcd.BcdToStr(bcd)));
            }
            else if (param.Scale == 0)
            {
              param.Scale = -1 * sqlVar.sqlscale;
              param.Precision = sqlVar.sqlprecision;
            }
            else
            {
              sqlVar.sqlscale = (short)(-1 * param.Scale);
              sqlVar.sqlprecision = (short)param.Precision;
            }
            break;

          // Client versions before 7 use a different SQL type code for this DataType.
          case 10:
            if (GDS.Version < (Currency)7)
              sqlVar.sqltype = 501;
            else
              sqlVar.sqltype = 591;
            sqlVar.sqlscale = 0;
            sqlVar.sqllen = 2;
            break;

          // Blobs and arrays are sent as an 8-byte ID: the internal value points at the object's
          // ID, and the object receives the command's connection and transaction.
          case 13:
          case 14:
          case 30:
            TIBCBlob blob = param.GetObject() as TIBCBlob;
            blob.Connection = FConnection;
            blob.Transaction = FTransaction;
            blob.Streamed = FStreamedBlobs;
            param.FInternalValue = blob.GetIDPtr();
            sqlVar.sqltype = 521;
            sqlVar.sqlsubtype = (short)blob.SubType;
            sqlVar.sqlscale = 0;
            sqlVar.sqllen = 8;
            break;

          case 17:
            TCustomIBCArray array = param.GetObject() as TCustomIBCArray;
            array.Connection = FConnection;
            array.Transaction = FTransaction;
            param.FInternalValue = TIBCArrayUtils.GetArrayIDPtr(TIBCArrayUtils.MetaClass.Instance, array);
            sqlVar.sqltype = 541;
            sqlVar.sqlscale = (short)array.ItemScale;
            sqlVar.sqllen = 8;
            break;
        }
        // Set last, after the cases that replace FInternalValue, so the variable points at the
        // current buffer.
        sqlVar.sqldata = param.InternalValuePtr();
      }
    }

    public override TParamDesc.MetaClass GetParamDescType()
    {
      return TIBCParamDesc.MetaClass.Instance;
    }

    public TIBCParamDesc GetParam(int Index)
    {
      return Params.get_Items(Index) as TIBCParamDesc;
    }

    /// <summary>
    /// Acts only while executing with a live statement handle. It issues a free-statement call with
    /// option 4 and leaves the handle cell unchanged.
    /// </summary>
    public void BreakExec()
    {
      if (Executing && GetStmtHandle() != IntPtr.Zero)
        Check(GDS.isc_dsql_free_statement.Invoke(FStatusVector, FStmtHandle, 4));
    }

    /// <summary>
    /// Needs a connected database and an active transaction, and does nothing unless the cursor is
    /// inactive. It allocates a statement, prepares FSQL, reads the statement type, rejects types
    /// 6, 7 and 9, describes parameters when FUseDescribeParams is set, and then calls
    /// base.Prepare. Any failure inside the try block calls Finish to free the partly built
    /// statement before the exception is rethrown.
    /// </summary>
    public override void Prepare()
    {
      CheckDatabase();
      CheckTransaction();
      if (GetCursorState() == TCursorState.csInactive)
      {
        FSQLType = 0;
        if (string.IsNullOrEmpty(SysUtils.Trim(FSQL)))
          RaiseError(IBCConstsUni.SEmptySQL);
        try
        {
          Check(GDS.isc_dsql_alloc_statement2.Invoke(FStatusVector, FConnection.FDatabaseHandle, FStmtHandle));
          byte[] sqlText = IBCCallUni.StringToPtrGDS(FSQL, FConnection.FUseUnicode);
          try
          {
            Check(GDS.isc_dsql_prepare.Invoke(FStatusVector, FTransaction.FTransactionHandle, FStmtHandle, 0, sqlText, (ushort)FConnection.FSQLDialect, IntPtr.Zero));
          }
          finally
          {
            IBCCallUni.FreeStringGDS(sqlText, FConnection.FUseUnicode);
          }

          IntPtr items = Marshal.AllocHGlobal(1);
          Marshal.WriteByte(items, 21);
          IntPtr buffer = Marshal.AllocHGlobal(8);
          try
          {
            Check(GDS.isc_dsql_sql_info.Invoke(FStatusVector, FStmtHandle, 1, items, 8, buffer));
            if (Marshal.ReadByte(buffer) != 21)
              RaiseError(IBCConstsUni.SSQLInfoError);
            // Reply layout: tag byte, 2-byte length at offset 1, then a 2- or 4-byte type value at
            // offset 3. Any other length leaves FSQLType at 0.
            int length = Marshal.ReadInt16(buffer, 1);
            switch (length)
            {
              case 2:
                FSQLType = (ushort)Marshal.ReadInt16(buffer, 3);
                break;
              case 4:
                FSQLType = (ushort)Marshal.ReadInt32(buffer, 3);
                break;
            }
          }
          finally
          {
            Marshal.FreeHGlobal(buffer);
            Marshal.FreeHGlobal(items);
          }

          if (FSQLType == 7 || FSQLType == 6 || FSQLType == 9)
            RaiseError(IBCConstsUni.SWrongSQLType);
          if (FUseDescribeParams)
            DescribeParams(true, 0);
          base.Prepare();
        }
        catch
        {
          Finish();
          throw;
        }
      }
    }

    /// <summary>
    /// Does nothing for an inactive command; otherwise it finishes the statement and then calls
    /// base.Unprepare.
    /// </summary>
    public override void Unprepare()
    {
      if (GetCursorState() != TCursorState.csInactive)
      {
        Finish();
        base.Unprepare();
      }
    }

    public override bool GetPrepared()
    {
      // Relies on the order of the states: csPrepared and every later state count as prepared.
      return GetCursorState() >= TCursorState.csPrepared;
    }

    /// <summary>
    /// Skipped while a previous execute is still running. On success, output parameters are read
    /// before FExecuting is cleared and FAfterExecute receives true; on failure it receives false
    /// and the exception is rethrown.
    /// </summary>
    public override void Execute(int Iters = 1)
    {
      if (GetCursorState() != TCursorState.csExecuting)
      {
        FExecuting = true;
        try
        {
          InternalExecute();
        }
        catch
        {
          FExecuting = false;
          if (FAfterExecute != null)
            FAfterExecute.Invoke(false);
          throw;
        }
        ReadOutParams();
        FExecuting = false;
        if (FAfterExecute != null)
          FAfterExecute.Invoke(true);
      }
    }

    /// <summary>
    /// Runs the statements in one batch call within the current transaction. Each statement is
    /// converted for the connection's encoding and copied into its own null-terminated unmanaged
    /// buffer, whose address goes into a pointer array, and a buffer of 4 bytes per statement is
    /// passed for row counts. All buffers are freed afterwards, whether or not the call succeeds. A
    /// null or empty array does nothing.
    /// </summary>
    public void ExecuteBatch(string[] Statements)
    {
      int count = Statements != null ? Statements.Length : 0;
      if (count != 0)
      {
        byte[][] buffers = new byte[count][];
        IntPtr statementPointers = Marshal.AllocHGlobal(count * IntPtr.Size);
        IntPtr[] pointers = new IntPtr[count];
        IntPtr rowsAffected = Marshal.AllocHGlobal(count << 2);
        try
        {
          for (int i = 0; i < count; i++)
          {
            buffers[i] = IBCCallUni.StringToPtrGDS(Statements[i], FConnection.FUseUnicode);
            int length = buffers[i] != null ? buffers[i].Length : 0;
            pointers[i] = Marshal.AllocHGlobal(length + 1);
            Marshal.Copy(buffers[i], 0, pointers[i], length);
            Marshal.WriteByte(pointers[i], length, 0);
            Marshal.WriteIntPtr(statementPointers, i * IntPtr.Size, pointers[i]);
          }
          Check(GDS.isc_dsql_batch_execute_immed.Invoke(FStatusVector, FConnection.FDatabaseHandle, FTransaction.FTransactionHandle, FConnection.FSQLDialect, (uint)count, statementPointers, rowsAffected));
        }
        finally
        {
          Marshal.FreeHGlobal(rowsAffected);
          for (int i = 0; i < count; i++)
          {
            IBCCallUni.FreeStringGDS(buffers[i], FConnection.FUseUnicode);
            Marshal.FreeHGlobal(pointers[i]);
          }
          Marshal.FreeHGlobal(statementPointers);
        }
      }
    }

    /// <summary>
    /// Reacts only to a different connection, and finishes an active statement before switching.
    /// FConnection holds the typed reference and becomes null when Value is not a TGDSConnection.
    /// </summary>
    public override void SetConnection(TCRConnection Value)
    {
      if (!object.Equals(Value, FConnection))
      {
        if (GetActive())
          Finish();
        base.SetConnection(Value);
        FConnection = Value as TGDSConnection;
      }
    }

    /// <summary>
    /// Like SetConnection, but the base class is not called and only the typed field changes.
    /// </summary>
    public override void SetTransaction(TCRTransaction Value)
    {
      if (!object.Equals(Value, FTransaction))
      {
        if (GetActive())
          Finish();
        FTransaction = Value as TGDSTransaction;
      }
    }

    public int GetSQLType()
    {
      return FSQLType;
    }

    /// <summary>
    /// Returns the parsed type only when it is 100; otherwise returns the type reported by the
    /// server.
    /// </summary>
    public int GetSQLTypeEx()
    {
      if (FParsedSQLType == 100)
        return FParsedSQLType;
      else
        return FSQLType;
    }

    /// <summary>
    /// Reads the handle from its cell; the result is zero before Prepare and after Finish.
    /// </summary>
    public IntPtr GetStmtHandle()
    {
      IntPtr handle = IntPtr.Zero;
      if (FStmtHandle != IntPtr.Zero)
        handle = Marshal.ReadIntPtr(FStmtHandle);
      return handle;
    }

    public override TCursorState GetCursorState()
    {
      return FState;
    }

    public override void SetCursorState(TCursorState Value)
    {
      FState = Value;
    }

    /// <summary>
    /// Handles this command's own property ids and passes all others to the base class, returning
    /// its result. Values are converted with Convert, so a value that cannot be converted throws.
    /// </summary>
    public override bool SetProp(int Prop, object Value)
    {
      bool result = true;
      switch (Prop)
      {
        case 54:
          FUseDescribeParams = Convert.ToBoolean(Value);
          break;
        case 1012:
          FQueryRowsAffected = Convert.ToBoolean(Value);
          break;
        case 1013:
          FParsedSQLType = (ushort)Convert.ToInt32(Value);
          break;
        case 1016:
          FStreamedBlobs = Convert.ToBoolean(Value);
          break;
        case 1017:
          FCacheBlobs = Convert.ToBoolean(Value);
          break;
        case 1019:
          FCacheArrays = Convert.ToBoolean(Value);
          break;
        default:
          result = base.SetProp(Prop, Value);
          break;
      }
      return result;
    }

    [Browsable(false)]
    public TGDS GDS
    {
      get { return GetGDS(); }
    }

    /// <summary>
    /// Builds IBC followed by five slices of the uppercased GUID text, skipping the characters at
    /// positions 8, 13, 18 and 23. That makes 3 + 8 + 4 + 4 + 4 + 12 = 35 characters, the size the
    /// builder is created with.
    /// </summary>
    private static string GenerateCursorName(Guid GUID)
    {
      StringBuilder name = new StringBuilder(35);
      string guidText = SysUtils.UpperCase(SysUtils.GUIDToString(GUID));
      name.Append("IBC");
      name.Append(guidText.Substring(0, 8));
      name.Append(guidText.Substring(9, 4));
      name.Append(guidText.Substring(14, 4));
      name.Append(guidText.Substring(19, 4));
      name.Append(guidText.Substring(24, 12));
      return name.ToString();
    }

    /// <summary>
    /// Dialect 3 connections pass the name through SQLInfo.NormalizeName with the command's quoting
    /// option; otherwise, and when there is no connection, the trimmed name is uppercased.
    /// </summary>
    private static string NormalizeProcName(TGDSCommand Self, string Value)
    {
      string result = SysUtils.Trim(Value);
      if (Self.FConnection != null && Self.FConnection.FSQLDialect == 3)
        result = Self.SQLInfo.NormalizeName(Value, Self.FQuoteNames, false);
      else
        result = MemUtils._UpperCase(result);
      return result;
    }
  }
}

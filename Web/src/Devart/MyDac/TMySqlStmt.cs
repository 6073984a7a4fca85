/*
 * Drives one MySQL server-side prepared statement over a TMySqlSession's network connection.
 * Prepare sends the query, reads the statement id plus the parameter and column counts, discards
 * the parameter metadata, and builds an empty result set from the column metadata. Execute sends a
 * null bitmap, parameter types and values, then takes over any result columns the session read.
 * Fetch reads rows into a bind from that result set. Close ends the statement on the server and
 * resets the counts, while FreeResult only drops the current result; BindResult refuses to run
 * until Prepare has set the state.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Classes;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Devart.Dac.Units;
using Devart.Dac;
using Devart.MyDac;
using Devart.MyDac.Units;

namespace Devart.MyDac
{
  [TUnitName("Devart.MyDac.MySqlStmtUni")]
  public partial class TMySqlStmt : Object, IDisposable
  {

    protected internal UInt32 Ferrno;
    protected internal AnsiString Ferror;
    protected internal TMySqlSession fsession;
    protected internal TMySqlResultSet fresult;
    /// <summary>
    /// Server-assigned id read in Prepare and written into every execute and close command; it is
    /// reset to 0 once the statement is closed.
    /// </summary>
    protected internal Int32 fstmtId;
    /// <summary>
    /// psUnknown means no statement is open on the server, so Close sends no close command and
    /// BindResult throws.
    /// </summary>
    protected internal TPrepStmtState fstate;
    protected internal Int32 fparamCount;
    protected internal Int32 ffieldCount;
    protected internal TMySqlFieldInfo[] ffields;
    protected internal Int64 faffectedRows;
    /// <summary>
    /// Parameter types sent with an earlier Execute; types are resent only when the new list
    /// differs from this one.
    /// </summary>
    protected internal TMySqlFieldType[] FSendedTypes;
    protected internal Boolean Disposed_;

    /// <summary>
    /// Frees the result set being replaced, so assigning Result, even to null, releases the old
    /// one.
    /// </summary>
    protected internal void SetResult(TMySqlResultSet Value)
    {
      if (fresult != null)
        fresult.Free();
      fresult = Value;
    }

    public TMySqlStmt(TMySqlSession session)
    {
      fsession = session;
      fstate = TPrepStmtState.psUnknown;
    }

    public virtual void Dispose()
    {
      if (!Disposed_)
      {
        // The bind is cleared first; assigning null then frees the result set through SetResult
        // before Close runs.
        if (Result != null)
        {
          Result.ResultBind = null;
          Result = null;
        }
        Close();
        Disposed_ = true;
      }
      
    }

    public void Close()
    {
      // Pending query data on the session is released before any command is written on the same
      // connection.
      Session.FreeQuery();
      if (fstate != TPrepStmtState.psUnknown)
      {
        Session.WriteCommand(TServerCommand.scCloseStmt);
        TMySqlNet Net = Session.net;
        Net.WriteInt32(fstmtId);
        Net.Send();

        fstate = TPrepStmtState.psUnknown;
        fstmtId = 0;
      }
      ffieldCount = 0;
      fparamCount = 0;
      if (Result != null)
      {
        Result.Clear();
        fresult.Free();
        Result = null;
      }
      ffields = null;
    }

    /// <summary>
    /// Unlike Close, this keeps the statement prepared on the server along with its counts.
    /// </summary>
    public void FreeResult()
    {
      if (Session != null)
        Session.FreeQuery();
      if (Result != null)
      {
        Result.Clear();
        Result = null;
      }
    }

    public void Prepare(Byte[] query, Int32 length)
    {
      Session.SimpleCommand(TServerCommand.scPrepare, query, length, true);

      TMySqlNet Net = Session.net;
      Net.Receive();
      // A leading 0xFF byte is an error reply, which is reported as EMySqlException 2013.
      if (Net.ReadByte() == 0xFF)
        throw new EMySqlException(2013);
      fstmtId = Net.ReadInt32();
      ffieldCount = Net.ReadInt16();
      fparamCount = Net.ReadInt16();
      Result = null;

      // Parameter metadata packets are read and thrown away; only the count is kept.
      if (ParamCount > 0)
      {
        TMySqlResultSet ResultSet = new TMySqlResultSet(Session, null, 5, null);
        try
        {
          ResultSet.ReadRows(false);
        }
        finally
        {
          ResultSet.Free();
        }
      }

      if (ffieldCount != 0)
      {
        if ((Session.serverStatus & 2) == 0)
          Session.serverStatus &= 1/*SERVER_STATUS_IN_TRANS*/;
        if (Net.Length > Net.Position)
          Session.extraInfo = Net.ReadFieldLength();

        TMySqlResultSet ResultSet = null;
        // The column metadata row layout depends on the session protocol: 7 fields with
        // protocol41, 5 otherwise.
        if (Session.protocol41)
          ResultSet = new TMySqlResultSet(Session, null, 7, null);
        else
          ResultSet = new TMySqlResultSet(Session, null, 5, null);
        try
        {
          ResultSet.ReadRows(false);
          // ffields keeps the column descriptions, and Result becomes a fresh, empty result set
          // built from them for later fetches; the temporary reader is then freed.
          ffields = ResultSet.ReadFieldsInfo(ffieldCount);

          Result = new TMySqlResultSet(Session, ffields, ffieldCount, null);
        }
        finally
        {
          ResultSet.Free();
        }
      }

      fstate = TPrepStmtState.psPrepare;
    }

    public void BindResult(TMySqlBinds bind)
    {
      // Binding requires a prepared statement that returns columns.
      if (fstate == TPrepStmtState.psUnknown)
        throw new EMySqlException(2029);
      if (ffieldCount == 0)
        throw new EMySqlException(2000);

      fresult.ResultBind = bind;
    }

    public void Execute(TParamDescs Params, [In] Boolean Unicode)
    {
      ct locals = new ct();
      locals.Unicode = Unicode;
      Int32 i = 0, len = 0;
      // A leading pdResult parameter has no placeholder, so len shifts every parameter index by
      // one and lowers the expected count by one.
      if ((Params.Count > 0) && (Params[0].GetParamType() == TParamDirection.pdResult))
        len = 1;

      Session.WriteCommand(TServerCommand.scExecute);
      locals.net = Session.net;
      locals.net.WriteInt32(fstmtId);
      locals.net.WriteByte(0);
      // The statement id, a zero byte and an Int32 of 1 form the fixed execute header that comes
      // before the parameter block.
      locals.net.WriteInt32(1);
      // The parameter block is written only when the counts match; otherwise the command carries
      // just the header.
      if ((fparamCount != 0) && (fparamCount == Params.Count - len))
      {
        Int32 j = 0, count = 0, bit = 0;
        Boolean haveTypes = false;
        TMySqlFieldType[] types = null;

        // The null bitmap holds one bit per parameter, rounded up to whole bytes. For 10
        // parameters count is 2, and parameter 9 sets bit 1 of the second byte (9 / 8 = 1, 9 & 7 =
        // 1).
        count = (fparamCount + 7) / 8;
        bit = locals.net.Position;
        locals.net.Fill(0, count);
        for (i = 0; i <= fparamCount - 1; i++)
          if (Params[i + len].GetNull())
          {
            j = bit + i / 8;
            locals.net.Buffer[j] = Convert.ToByte(locals.net.Buffer[j] | (1 << (i & 7)));
          }
        Array.Resize(ref types, fparamCount);
        for (i = 0; i <= fparamCount - 1; i++)
          types[i] = MySqlApiUni.ConvertInternalTypeMySQLFormat(Params[i + len].GetDataType());

        // Types are resent when the count differs from the cached list or any entry differs. A
        // null cache counts as length 0, so the first execute with parameters always sends them.
        haveTypes = types.Length != (FSendedTypes != null ? FSendedTypes.Length : 0);
        if (!haveTypes)
          for (i = 0; i <= fparamCount - 1; i++)
            if (types[i] != FSendedTypes[i])
            {
              haveTypes = true;
              break;
            }

        // This flag byte tells the server whether a type list follows; when it is false, the types
        // from the previous execute still apply.
        locals.net.WriteBool(haveTypes);
        if (haveTypes)
        {
          for (i = 0; i <= fparamCount - 1; i++)
            locals.net.WriteInt16(((Byte)(types[i])));
          FSendedTypes = types;
        }
        for (i = 0; i <= fparamCount - 1; i++)
        {
          // Null parameters are carried by the bitmap alone and get no value bytes.
          if (!Params[i + len].GetNull())
            wp(ref locals, Params[i + len]);
        }
      }

      locals.net.Send();

      Session.ReadQueryResult();
      // The session's column list moves onto the statement, and the session gets an empty list and
      // a zero count so it no longer holds them.
      if ((Session.fieldCount != 0) && (Session.fields != null))
      {
        ffields = Session.fields;
        ffieldCount = Session.fieldCount;
        Session.fieldCount = 0;
        Session.fields = new TMySqlFieldInfo[0];
        Result = new TMySqlResultSet(Session, ffields, ffieldCount, null);
      }

      // This also applies when the columns came from Prepare, marking the session as having a
      // result waiting to be read.
      if (ffieldCount > 0)
        Session.status = TMySqlStatus.msUseResult;

      faffectedRows = Session.affectedRows;
    }

    public Int32 Fetch(ref TMySqlBinds bind)
    {
      // Reset first so that no stale bind is handed back. The method returns 0 with the bind
      // filled for a row, or MySqlStmtUni.NoData once the result is exhausted.
      bind = null;
      if (fresult.Read(ref bind))
        return 0;
      else
      {
        Int32 Result = MySqlStmtUni.NoData;
        // At end of data, when the session has flagged a packet to skip and status bit 8 is set,
        // one more packet is received and the flag is cleared.
        if (Session.SkipPacket && ((Session.serverStatus & 8) != 0))
        {
          Session.net.Receive();
          Session.SkipPacket = false;
        }
        return Result;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public System.UInt32 errno
    {
      get
      {
        return Ferrno;
      }
      set
      {
        Ferrno = value;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public Borland.Delphi.AnsiString error
    {
      get
      {
        AnsiString Result = Ferror;
        return Result;
      }
      set
      {
        Ferror = value;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public Int64 AffectedRows
    {
      get
      {
        return faffectedRows;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public Devart.MyDac.TMySqlSession Session
    {
      get
      {
        TMySqlSession Result = fsession;
        return Result;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public Devart.MyDac.TMySqlResultSet Result
    {
      get
      {
        TMySqlResultSet Result = fresult;
        return Result;
      }
      set
      {
        SetResult(value);
      }
    }

    [System.ComponentModel.Browsable(false)]
    public Int32 ParamCount
    {
      get
      {
        return fparamCount;
      }
    }

    [System.ComponentModel.Browsable(false)]
    public Int32 fieldCount
    {
      get
      {
        return ffieldCount;
      }
    }

    #region DELPHI STUFF

    /// <summary>
    /// These members forward to TObjectHelper and give the class the Delphi TObject API.
    /// </summary>
    public void Free()
    { TObjectHelper.Free(this); }

    public Type ClassType()
    { return TObjectHelper.ClassType(this); }

    [TMethod(4u)]
    public static string ClassName(kw Self)
    { return TObjectHelper.ClassName((Type)Self); }

    [TMethod(4u)]
    public static Boolean ClassNameIs(kw Self, string Name)
    { return TObjectHelper.ClassNameIs((Type)Self, Name); }

    [TMethod(4u)]
    public static Type ClassParent(kw Self)
    { return TObjectHelper.ClassParent((Type)Self); }

    [TMethod(4u)]
    public static System.Type ClassInfo(kw Self)
    { return TObjectHelper.ClassInfo((Type)Self); }

    [TMethod(4u)]
    public static Boolean InheritsFrom(kw Self, Type AClass)
    { return TObjectHelper.InheritsFrom((Type)Self, AClass); }

    [TMethod(4u)]
    public static System.Reflection.MemberInfo MethodAddress(kw Self, string AName)
    { return TObjectHelper.MethodAddress((Type)Self, AName); }

    [TMethod(4u)]
    public static string MethodName(kw Self, System.Reflection.MemberInfo ACode)
    { return TObjectHelper.MethodName((Type)Self, ACode); }

    public Object FieldAddress(string AName)
    { return TObjectHelper.FieldAddress(this, AName); }

    public void Dispatch(ref Object Message)
    { TObjectHelper.Dispatch(this, ref Message); }

    #endregion DELPHI STUFF

    #region Init

    static TMySqlStmt()
    {
      // Forces MySqlStmtUni to initialize before this class is used.
      RuntimeHelpers.RunClassConstructor(typeof(MySqlStmtUni).TypeHandle);
    }

    #endregion Init
  }
}

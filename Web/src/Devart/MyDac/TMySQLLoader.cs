/*
 * Loads rows into a MySQL table by building multi-row INSERT or REPLACE statements as text and
 * running them through the connection's client API. Prepare builds a header from the duplicate-key
 * mode, the delayed flag, the table name and the column list, and starts the buffer with it.
 * PutColumnData collects each row's values. When a new row begins, the previous row is rendered
 * into FRowBuffer and appended to FBuffer. FBuffer is sent either every FRowsPerQuery rows or
 * before it would pass its size limit. DoLoad appends the last pending row and flushes, and Finish
 * unlocks the table and resets.
 */
using System;
using System.Linq;

namespace Devart.MyDac {
using Devart.Dac;
using SysUtils = Borland.Vcl.Units.SysUtils;
using Variants = Borland.Vcl.Units.Variants;
using DelphiSystem = Borland.Delphi.Units.System;
using MyClassesUni = Devart.MyDac.Units.MyClassesUni;

public partial class TMySQLLoader : TCRLoader {
  /// <summary>
  /// Property ids: the first three are read from the connection, and the rest are the loader's own,
  /// handled by SetProp and GetProp.
  /// </summary>
  private const int prQueryTimeout = 1001;
  private const int prDetectHexBlobs = 1018;
  private const int prGuaranteedCharset = 1036;
  private const int prLockTables = 1037;
  private const int prDelayedInserts = 1038;
  private const int prRowsPerQuery = 1039;
  private const int prDuplicateKeys = 1040;

  /// <summary>
  /// Typed view of the connection, set in SetConnection; the `as` cast leaves it null for any other
  /// connection type.
  /// </summary>
  protected internal TMySQLConnection FConnection;
  /// <summary>
  /// An empty header means the loader is not prepared, and PutColumnData prepares it lazily.
  /// </summary>
  protected internal string FInsHeader;
  /// <summary>
  /// Holds the statement text; comparing its length with the header length tells whether any row
  /// has been appended yet.
  /// </summary>
  protected internal System.Text.StringBuilder FBuffer;
  protected internal System.Text.StringBuilder FRowBuffer;
  /// <summary>
  /// Values of the row being collected, indexed by column; CalculateRowBuffer resets each one to
  /// Null after rendering it.
  /// </summary>
  protected internal object[] FValues;
  protected internal bool FLock;
  protected internal bool FDelayed;
  protected internal int FRowsPerQuery;
  protected internal bool FDebug;
  protected internal _TMyDuplicateKeys FDuplicateKeys;
  public TMySQLLoader()
    : base() {
    // The initial capacity equals the size limit that PutColumnData uses when FRowsPerQuery is not
    // positive.
    FBuffer = new System.Text.StringBuilder(163840);
    FRowBuffer = new System.Text.StringBuilder(1000);
  }
  public override void Destroy() {
    if (!Disposed_) {
      Borland.Delphi.TObjectHelper.Free(FRowBuffer);
      Borland.Delphi.TObjectHelper.Free(FBuffer);
      base.Destroy();
      Disposed_ = true;
    }
  }
  protected internal void Clear() {
    FBuffer.Length = 0;
    FBuffer.Append(DelphiSystem.__n295aa26e710f203661a48328(DelphiSystem.__nb13b4484d67b9c3774c37499(FInsHeader)));
  }
  /// <summary>
  /// Skips an empty buffer, as after Reset, and a buffer that holds only the header, so no
  /// statement without rows is sent.
  /// </summary>
  protected internal void Flush() {
    if (FBuffer.Length != 0) {
      if (FBuffer.Length != ((FInsHeader ?? "").Length)) {
        Borland.Delphi.AnsiString SQL = default(Borland.Delphi.AnsiString);
        SQL.Data = DelphiSystem.__nb13b4484d67b9c3774c37499(FBuffer.ToString());
        ExecSQL(SQL);
        Clear();
      }
    }
  }
  protected internal void ExecSQL(Borland.Delphi.AnsiString SQL) {
    object Res;
    int Timeout;
    object Value = null;
    // The timeout is read and applied on every call, so a change to the connection's setting takes
    // effect on the next statement.
    FConnection.GetProp(prQueryTimeout, ref Value);
    Timeout = Convert.ToInt32(Value);
    FConnection.MySQLAPI.SetTimeout(FConnection.MySQL, Timeout);
    FConnection.Check(FConnection.MySQLAPI.mysql_real_query(FConnection.MySQL, SQL, (uint)(SQL.Data == null ? 0 : SQL.Data.Length)), null);
    // Any result is fetched and freed so the connection is ready for the next statement.
    Res = FConnection.MySQLAPI.mysql_use_result(FConnection.MySQL);
    if (Res != null) {
      FConnection.MySQLAPI.mysql_free_result(Res);
    }
  }
  protected internal void CalculateRowBuffer() {
    bool DetectHexBlobs;
    bool GuaranteedCharset;
    object Value = null;
    FConnection.GetProp(prDetectHexBlobs, ref Value);
    DetectHexBlobs = Convert.ToBoolean(Value);
    FConnection.GetProp(prGuaranteedCharset, ref Value);
    GuaranteedCharset = Convert.ToBoolean(Value);
    FRowBuffer.Length = 0;
    int Count = FValues == null ? 0 : FValues.Length;
    // Empty or null values are rendered as NULL; once a value is reset to Null, a column left
    // unset in the next row also becomes NULL.
    for (int I = 0; I < Count; I++) {
      if (I != 0) {
        FRowBuffer.Append(", ");
      }
      MyClassesUni.AppendValueToSQL(FRowBuffer, Columns[I].DataType, FValues[I], Variants.VarIsEmpty(FValues[I]) || Variants.VarIsNull(FValues[I]), DetectHexBlobs, GuaranteedCharset, FConnection.ServerPrimaryVer);
      FValues[I] = Variants.Null();
    }
  }
  protected internal void AppendRowBufferToBuffer() {
    // A separator is added only after the first row of a batch.
    if (FBuffer.Length != ((FInsHeader ?? "").Length)) {
      FBuffer.Append(", ");
    }
    FBuffer.Append('(');
    FBuffer.Append(FRowBuffer);
    FBuffer.Append(')');
    FLoadedRows++;
  }
  protected internal override void SetConnection(TCRConnection Value) {
    base.SetConnection(Value);
    FConnection = Value as TMySQLConnection;
  }
  protected internal override void FillColumn(TCRLoaderColumn Column, TFieldDesc FieldDesc) {
    base.FillColumn(Column, FieldDesc);
    if (FieldDesc.DataType == 10) {
      Column.DataType = 4;
    }
  }
  public override bool SetProp(int Prop, object Value) {
    bool Result;
    Result = true;
    switch (Prop) {
      case prLockTables:
        FLock = Convert.ToBoolean(Value);
        break;
      case prDelayedInserts:
        FDelayed = Convert.ToBoolean(Value);
        break;
      case prRowsPerQuery:
        FRowsPerQuery = Convert.ToInt32(Value);
        break;
      case prDuplicateKeys:
        FDuplicateKeys = (_TMyDuplicateKeys)Value;
        break;
      default:
        DelphiSystem.__na9e2653a6652c9751c5e0669(SysUtils.IntToStr(Prop), "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 8048);
        Result = false;
        break;
    }
    return Result;
  }
  public override bool GetProp(int Prop, ref object Value) {
    bool Result;
    Result = true;
    switch (Prop) {
      case prLockTables:
        Value = FLock;
        break;
      case prDelayedInserts:
        Value = FDelayed;
        break;
      case prRowsPerQuery:
        Value = FRowsPerQuery;
        break;
      case prDuplicateKeys:
        Value = FDuplicateKeys;
        break;
      default:
        DelphiSystem.__na9e2653a6652c9751c5e0669(SysUtils.IntToStr(Prop), "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 8066);
        Result = false;
        break;
    }
    return Result;
  }
  public override void Prepare() {
    int I;
    string S;
    base.Prepare();
    S = "";
    // For columns a and b, S becomes "a, b".
    for (I = 0; I != (Columns.Count); I++) {
      if (I == 0) {
        S = Columns[I].Name;
      } else {
        S = S + ", " + Columns[I].Name;
      }
    }
    switch (FDuplicateKeys) {
      case _TMyDuplicateKeys._dkNone:
        if (FDelayed) {
          FInsHeader = "INSERT DELAYED INTO ";
        } else {
          FInsHeader = "INSERT INTO ";
        }
        break;
      case _TMyDuplicateKeys._dkIgnore:
        if (FDelayed) {
          FInsHeader = "INSERT DELAYED IGNORE INTO ";
        } else {
          FInsHeader = "INSERT IGNORE INTO ";
        }
        break;
      case _TMyDuplicateKeys._dkReplace:
        if (FDelayed) {
          FInsHeader = "REPLACE DELAYED INTO ";
        } else {
          FInsHeader = "REPLACE INTO ";
        }
        break;
    }
    // With _dkIgnore, no delayed inserts and table t, the header becomes "INSERT IGNORE INTO t (a,
    // b) VALUES ".
    FInsHeader = FInsHeader + FTableName + " (" + S + ") VALUES ";
    Clear();
    int Count = Columns.Count;
    // The value array is resized to the column count, and values already present for the first
    // columns are kept.
    object[] NewValues = new object[Count < 0 ? 0 : Count];
    if (Count > 0 && FValues != null) {
      int CopyCount = Math.Min(FValues.Length, Count);
      if (CopyCount > 0) {
        Array.Copy(FValues, NewValues, CopyCount);
      }
    }
    FValues = NewValues;
    // The lock is taken once per preparation and released in Finish.
    if (FLock) {
      Borland.Delphi.AnsiString SQL = default(Borland.Delphi.AnsiString);
      SQL.Data = DelphiSystem.__nb13b4484d67b9c3774c37499("LOCK TABLES " + FTableName + " WRITE");
      ExecSQL(SQL);
    }
  }
  public override void Reset() {
    // Emptying the header makes the next PutColumnData call Prepare again.
    FInsHeader = "";
    Clear();
    base.Reset();
  }
  public override void PutColumnData(int Col, int Row, object Value) {
    if (DelphiSystem.__n5c13c701d68c16d38d30a747(FInsHeader, "") == 0) {
      Prepare();
    }
    // Rows must arrive in order; the previous row is rendered only when a later row number
    // appears, and any jump other than FLastRow + 2 throws.
    if ((FLastRow != -1) && (Row > (FLastRow + 1))) {
      if (Row != (FLastRow + 2)) {
        throw new Exception("Invalid row number");
      }
      if (FRowsPerQuery > 0) {
        CalculateRowBuffer();
        AppendRowBufferToBuffer();
        // With FRowsPerQuery 100, the arrival of row 101 gives (101 - 1) % 100 == 0, so the batch
        // is sent after the row is appended.
        if ((Row - 1) % (FRowsPerQuery) == 0) {
          Flush();
        }
      } else {
        CalculateRowBuffer();
        // The batch is sent before the append so it stays within 163840 characters, with 10 to
        // spare; a buffer holding only the header is not flushed, so a single oversized row is
        // still appended.
        if ((FRowBuffer.Length + FBuffer.Length + 10) > (163840)) {
          if (FBuffer.Length != ((FInsHeader ?? "").Length)) {
            Flush();
          }
        }
        AppendRowBufferToBuffer();
      }
    }
    base.PutColumnData(Col, Row, Value);
    // The value is held until its row is rendered when the next row starts, or in DoLoad.
    FValues[Col] = Value;
  }
  public override void DoLoad() {
    // A collected row that is not yet counted in FLoadedRows has not been appended, so it is
    // rendered before the final flush.
    if (FLastRow >= FLoadedRows) {
      CalculateRowBuffer();
      AppendRowBufferToBuffer();
    }
    Flush();
  }
  public override void Finish() {
    if (FLock) {
      Borland.Delphi.AnsiString SQL = default(Borland.Delphi.AnsiString);
      SQL.Data = DelphiSystem.__nb13b4484d67b9c3774c37499("UNLOCK TABLES");
      ExecSQL(SQL);
    }
    Reset();
  }
}
}

/*
 * Loads rows into an Oracle table through one of two paths chosen by the lpDirect property: OCI
 * direct path loading, which is the default, or an array-bound INSERT run through FDML. Prepare
 * sets up whichever path is active. PutColumnData stores each cell in the current batch and calls
 * DoLoad when a row falls past the batch. DoLoad sends the pending rows. Finish then releases the
 * direct path handles and buffer, or unprepares FDML. Rows are numbered from 1, and FLoadedRows
 * counts the rows already sent, so a cell's slot in the batch is its row minus FLoadedRows.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac.Units;

namespace Devart.Odac
{
[TUnitNameAttribute("Devart.Odac.OraClassesUni")]
public partial class TOCILoader : TCRLoader
{
  /// <summary>
  /// Property identifiers. prAutoCommit is passed to FDML.SetProp, lpDirect is the only one SetProp
  /// and GetProp accept, and prNLSDecimalSeparator is read from the connection when floats are
  /// formatted as text.
  /// </summary>
  private const int prAutoCommit = 5;
  private const int lpDirect = 1059;
  private const int prNLSDecimalSeparator = 1021;

  /// <summary>
  /// Data type codes, compared with FieldDesc.DataType and the column DataType to pick date formats
  /// in FillColumn and OCI external types in Prepare.
  /// </summary>
  private const ushort dtInteger = 2;
  private const ushort dtSmallint = 3;
  private const ushort dtInt8 = 4;
  private const ushort dtFloat = 5;
  private const ushort dtDate = 6;
  private const ushort dtTime = 7;
  private const ushort dtDateTime = 8;
  private const ushort dtWord = 9;
  private const ushort dtCurrency = 11;
  private const ushort dtBCD = 12;
  private const ushort dtLongWord = 24;
  private const ushort dtFMTBCD = 27;
  private const ushort dtExtended = 28;
  private const ushort dtTimeStamp = 109;
  private const ushort dtTimeStampTZ = 110;
  private const ushort dtTimeStampLTZ = 111;
  private const ushort dtNumber = 115;

  /// <summary>
  /// Embedded in every EAssertionFailed message that AssertFailed builds.
  /// </summary>
  private const string SourceFileName = "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas";

  /// <summary>
  /// Typed view of the connection, set by SetConnection with an as cast, so it is null when the
  /// connection is not a TOCIConnection.
  /// </summary>
  internal  TOCIConnection FConnection;
  /// <summary>
  /// Chooses between direct path loading and the FDML insert path. Prepare, PutColumnData, DoLoad
  /// and Finish all branch on it, so changing it after Prepare would leave PutColumnData writing to
  /// a path that was never set up.
  /// </summary>
  internal  bool FIsDirectMode;
  /// <summary>
  /// Single handler that DoLoad consults when direct path conversion or loading fails; see the
  /// OnError event.
  /// </summary>
  internal  _TDPErrorEvent FOnError;
  /// <summary>
  /// Array-bound INSERT used only when FIsDirectMode is false. It is created in the constructor
  /// with autocommit on and freed in Destroy.
  /// </summary>
  internal  TOCICommand FDML;

  // Direct Loader
  internal  IntPtr hDirPathCtx;
  /// <summary>
  /// The column array and stream are allocated from hDirPathCtx after it is prepared, reused by
  /// later Prepare calls while nonzero, and freed and zeroed in Finish.
  /// </summary>
  internal  IntPtr hColumnArray;
  internal  IntPtr hStream;
  /// <summary>
  /// Batch capacity in rows. In direct mode it is the column array's row count; in insert mode it
  /// is fixed at 100. PutColumnData flushes when a row lies beyond FLoadedRows plus this value.
  /// </summary>
  internal  int FBufNumRows;
  internal  ushort FBufNumCols;
  /// <summary>
  /// Bytes per buffered row, the sum of every column's Size, computed in Prepare.
  /// </summary>
  internal  int FRowSize;
  /// <summary>
  /// Unmanaged batch buffer of FBufNumRows * FRowSize bytes, allocated in Prepare and freed in
  /// Finish. Column array entries point into it, so it must stay allocated until DoLoad has
  /// streamed its rows.
  /// </summary>
  internal  IntPtr FBuffer;

  protected internal override void  SetConnection(TCRConnection Value)
  {
    base.SetConnection(Value);

    FConnection = Value as TOCIConnection;
  }

  /// <summary>
  /// After the base fills the column, adds Oracle-specific settings. Date and time types get the
  /// text format that Prepare later sends as the direct path date format. NUMBER columns carry the
  /// field's Length as Precision and its Scale, with Size cleared to 0; direct mode Prepare later
  /// sets that Size to 8.
  /// </summary>
  protected internal override void  FillColumn(TCRLoaderColumn Column, TFieldDesc FieldDesc)
  {
    base.FillColumn(Column, FieldDesc);

    TOCILoaderColumn OCIColumn = Column as TOCILoaderColumn;

    switch (FieldDesc.DataType)
    {
      case dtTime: 
        OCIColumn.FDateFormat = "hh24:mi:ss";
        break;
      case dtDate: 
        OCIColumn.FDateFormat = "dd.mm.yyyy";
        break;
      case dtDateTime: 
      case dtTimeStamp: 
      case dtTimeStampTZ: 
      case dtTimeStampLTZ: 
        OCIColumn.FDateFormat = "dd.mm.yyyy hh24:mi:ss";
        break;
      case dtNumber: 
        OCIColumn.Size = 0;
        OCIColumn.Precision = FieldDesc.Length;
        OCIColumn.Scale = FieldDesc.Scale;
        break;
    }
  }

  public TOCILoader()
    : base()
  {
    FDML = new TOCICommand();
    FDML.SetProp(prAutoCommit, true);

    // Zero handles mean "not yet allocated", which Prepare, Reset and Finish test before using
    // them.
    hDirPathCtx = IntPtr.Zero;
    hColumnArray = IntPtr.Zero;
    hStream = IntPtr.Zero;
    FBuffer = IntPtr.Zero;

    FIsDirectMode = true;

    FSkipReadOnlyFieldDescs = false;
  }

  public override void  Destroy()
  {
    // Disposed_ guards against a second call, so FDML is freed only once.
    if (!Disposed_)
    {
      FDML.Free();
      
      base.Destroy();
      
      Disposed_ = true;
    }
  }

  /// <summary>
  /// Accepts only lpDirect. Any other Prop raises EAssertionFailed through AssertFailed, with the
  /// property number in its message.
  /// </summary>
  public override bool  SetProp(int Prop, [In] [Variant] Object Value)
  {
    bool Result = true;

    switch (Prop)
    {
      case lpDirect:  FIsDirectMode = Convert.ToBoolean(Value); break;
      default:
        AssertFailed(SysUtils.IntToStr(Prop), 16711);
        Result = false;
        break;
    }
    return Result;
  }

  /// <summary>
  /// Mirrors SetProp: returns FIsDirectMode for lpDirect and raises EAssertionFailed for any other
  /// Prop.
  /// </summary>
  public override bool  GetProp(int Prop, [Variant] ref Object Value)
  {
    bool Result = true;

    switch (Prop)
    {
      case lpDirect:  Value = FIsDirectMode; break;
      default:
        AssertFailed(SysUtils.IntToStr(Prop), 16723);
        Result = false;
        break;
    }
    return Result;
  }

  public override void  Prepare()
  { 
    int EStatus, I, J, NumCols, AttrValue = 0;
    IntPtr Value;
    int ValueLen = 0;
    string SchemaName, TableName;
    IntPtr T = IntPtr.Zero;
    int K, Columns_Count, J_1, J_2;
    IntPtr R = IntPtr.Zero;
    TOCILoaderColumn AColumn;

    base.Prepare();

    if (FIsDirectMode)
    {
      // An environment limited to the OCI80 call style raises an error before any handle is
      // allocated.
      if (OraCallUni.PossibleOCICallStyles == TOCICallStyleSet.OCI80)
        OraErrorUni.RaiseError(OraConstsUni.SDirectPathLoadingNotSupportedWithDirect);
      
      OraCallUni.CheckOCI81();
      FConnection.CheckOCI80();
      
      // The context is allocated only once. On failure the handle is zeroed before Check raises,
      // so a later Prepare tries again.
      if (hDirPathCtx == IntPtr.Zero)
      {
        EStatus = OraCallUni.OCIHandleAlloc.Invoke(OraCallUni.hOCIEnv, ref hDirPathCtx, OraCallUni.OCI_HTYPE_DIRPATH_CTX, 0, IntPtr.Zero);
        if (EStatus != 0)
        {
          hDirPathCtx = IntPtr.Zero;
          OraCallUni.Check(EStatus);
        }
      }
      
      // Pos is 1-based. For "hr.emp" it returns 3, so Substring(3) gives "emp" and Substring(0, 2)
      // gives "hr", both uppercased. Without a dot, the connection's cached schema is used as it
      // is.
      I = Borland.Delphi.Units.System.Pos(".", base.TableName);
      if (I > 0)
      {
        TableName = MemUtils._UpperCase(base.TableName.Substring(I));
        SchemaName = MemUtils._UpperCase(base.TableName.Substring(0, I - 1));
      }
      else
      {
        TableName = MemUtils._UpperCase(base.TableName);
        SchemaName = FConnection.GetCachedSchema();
      }

      // Each string is copied to unmanaged memory for OCIAttrSet and freed before the status is
      // checked, so it is released even when the call fails.
      Value = OraCallUni.StringToHGlobalOCI(SchemaName, ref ValueLen, OraCallUni.OCIUnicode);
      EStatus = OraCallUni.OCIAttrSet1.Invoke(hDirPathCtx, OraCallUni.OCI_HTYPE_DIRPATH_CTX, Value, (uint)ValueLen, OraCallUni.OCI_ATTR_SCHEMA_NAME, OraCallUni.hOCIError);
      OraCallUni.FreeStringOCI(Value, OraCallUni.OCIUnicode);
      OraCallUni.Check(EStatus);
      
      Value = OraCallUni.StringToHGlobalOCI(TableName, ref ValueLen, OraCallUni.OCIUnicode);
      EStatus = OraCallUni.OCIAttrSet1.Invoke(hDirPathCtx, OraCallUni.OCI_HTYPE_DIRPATH_CTX, Value, (uint)ValueLen, OraCallUni.OCI_ATTR_NAME, OraCallUni.hOCIError);
      OraCallUni.FreeStringOCI(Value, OraCallUni.OCIUnicode);
      OraCallUni.Check(EStatus);
      
      // The column count and each column's position J + 1 below follow the order of Columns. That
      // order is also the Col index PutColumnData passes to the column array.
      NumCols = Columns.Count;
      OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(hDirPathCtx, OraCallUni.OCI_HTYPE_DIRPATH_CTX, ref NumCols, 0, OraCallUni.OCI_ATTR_NUM_COLS, OraCallUni.hOCIError));
      
      // OCI_ATTR_LIST_COLUMNS returns a parameter describing the column list. Its type must be
      // OCI_PTYPE_LIST, or EAssertionFailed is raised.
      OraCallUni.Check(OraCallUni.OCIAttrGetPtr(hDirPathCtx, OraCallUni.OCI_HTYPE_DIRPATH_CTX, ref R, OraCallUni.OCI_ATTR_LIST_COLUMNS, OraCallUni.hOCIError));
      OraCallUni.Check(OraCallUni.OCIAttrGet2.Invoke(R, OraCallUni.OCI_DTYPE_PARAM, ref AttrValue, IntPtr.Zero, OraCallUni.OCI_ATTR_PTYPE, OraCallUni.hOCIError));
      if ((byte)AttrValue != OraCallUni.OCI_PTYPE_LIST)
        AssertFailed("Assertion failure", 16798);
      
      FRowSize = 0;
      // Runs J from 0 to NumCols - 1. With no columns the loop is skipped and FRowSize stays 0.
      K = NumCols - 1;
      J = 0;
      if (K >= J)
      {
        K++;

        do
        {
          // OCI parameter positions are 1-based, hence J + 1.
          OraCallUni.Check(OraCallUni.OCIParamGet.Invoke(R, OraCallUni.OCI_DTYPE_PARAM, OraCallUni.hOCIError, ref T, (uint)(J + 1)));
          
          Value = OraCallUni.StringToHGlobalOCI(Columns[J].Name, ref ValueLen, OraCallUni.OCIUnicode);
          EStatus = OraCallUni.OCIAttrSet1.Invoke(T, OraCallUni.OCI_DTYPE_PARAM, Value, (uint)ValueLen, OraCallUni.OCI_ATTR_NAME, OraCallUni.hOCIError);
          OraCallUni.FreeStringOCI(Value, OraCallUni.OCIUnicode);
          OraCallUni.Check(EStatus);
          
          AColumn = Columns[J] as TOCILoaderColumn;

          // Maps each column to an OCI external type and a fixed slot width. Signed integers get
          // 4-byte SQLT_INT and unsigned ones 4-byte SQLT_UIN. Numeric and decimal types get
          // 8-byte SQLT_FLT doubles, and date and time types 7-byte SQLT_DAT. Everything else is
          // SQLT_CHR text of the column's Size, or 20 bytes when Size is 0. These widths must
          // match what PutColumnData writes.
          switch (AColumn.DataType)
          {
            case dtInteger: 
            case dtSmallint: 
            case dtInt8: 
              AColumn.FColumnType = OraCallUni.SQLT_INT;
              AColumn.Size = 4;
              break;
            case dtWord: 
            case dtLongWord: 
              AColumn.FColumnType = OraCallUni.SQLT_UIN;
              AColumn.Size = 4;
              break;
            case dtFloat: 
            case dtCurrency: 
            case dtBCD: 
            case dtFMTBCD: 
            case dtExtended: 
            case dtNumber: 
              AColumn.FColumnType = OraCallUni.SQLT_FLT;
              AColumn.Size = 8;
              break;
            case dtDate: 
            case dtTime: 
            case dtDateTime: 
            case dtTimeStamp: 
            case dtTimeStampTZ: 
            case dtTimeStampLTZ: 
              AColumn.FColumnType = OraCallUni.SQLT_DAT;
              AColumn.Size = 7;
              break;
            default: 
              AColumn.FColumnType = OraCallUni.SQLT_CHR;
              if (AColumn.Size == 0)
                AColumn.Size = 20;
              break;
          }
          OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(T, OraCallUni.OCI_DTYPE_PARAM, ref AColumn.FColumnType, 0, OraCallUni.OCI_ATTR_DATA_TYPE, OraCallUni.hOCIError));
          
          AttrValue = AColumn.Size;
          OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(T, OraCallUni.OCI_DTYPE_PARAM, ref AttrValue, 0, OraCallUni.OCI_ATTR_DATA_SIZE, OraCallUni.hOCIError));
          
          // Precision and scale are sent only when positive; otherwise they are left unset.
          if (AColumn.Precision > 0)
          {
            AttrValue = AColumn.Precision;
            OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(T, OraCallUni.OCI_DTYPE_PARAM, ref AttrValue, 0, OraCallUni.OCI_ATTR_PRECISION, OraCallUni.hOCIError));
          }
          if (AColumn.Scale > 0)
          {
            AttrValue = AColumn.Scale;
            OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(T, OraCallUni.OCI_DTYPE_PARAM, ref AttrValue, 0, OraCallUni.OCI_ATTR_SCALE, OraCallUni.hOCIError));
          }
          
          // The date format is sent only when FDateFormat is non-empty, which FillColumn arranges
          // for date and time types.
          if (!string.IsNullOrEmpty(AColumn.FDateFormat))
          {
            Value = OraCallUni.StringToHGlobalOCI(AColumn.FDateFormat, ref ValueLen, OraCallUni.OCIUnicode);
            EStatus = OraCallUni.OCIAttrSet1.Invoke(T, OraCallUni.OCI_DTYPE_PARAM, Value, (uint)ValueLen, OraCallUni.OCI_ATTR_DATEFORMAT, OraCallUni.hOCIError);
            OraCallUni.FreeStringOCI(Value, OraCallUni.OCIUnicode);
            OraCallUni.Check(EStatus);
          }
          
          if (AColumn.Scale > 0)
          {
            AttrValue = 1;
            OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(T, OraCallUni.OCI_DTYPE_PARAM, ref AttrValue, 0, OraCallUni.OCI_ATTR_CHARSET_ID, OraCallUni.hOCIError));
          }
          
          // Each column descriptor is freed once its attributes are set.
          OraCallUni.Check(OraCallUni.OCIDescriptorFree.Invoke(T, OraCallUni.OCI_DTYPE_PARAM));
          
          AColumn.FOffset = FRowSize;
          // Columns are packed back to back with no padding, so each offset is the running sum of
          // earlier sizes. Example: INT(4) + FLT(8) + DAT(7) gives offsets 0, 4, 12 and a row size
          // of 19.
          FRowSize = FRowSize + AColumn.Size;
          
          J++;
        }
        while (!(J == K));
      }
      
      // All context attributes, including this buffer size, are set before OCIDirPathPrepare.
      AttrValue = 131072;
      OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(hDirPathCtx, OraCallUni.OCI_HTYPE_DIRPATH_CTX, ref AttrValue, 0, OraCallUni.OCI_ATTR_BUF_SIZE, OraCallUni.hOCIError));
      
      try
      {
        // If prepare fails, the context is freed and zeroed before rethrowing, so the next Prepare
        // allocates a fresh one.
        OraCallUni.Check(OraCallUni.OCIDirPathPrepare.Invoke(hDirPathCtx, FConnection.GetSvcCtx(), OraCallUni.hOCIError));
      }
      catch (System.Exception)
      {
        OraCallUni.Check(OraCallUni.OCIHandleFree.Invoke(hDirPathCtx, OraCallUni.OCI_HTYPE_DIRPATH_CTX));
        hDirPathCtx = IntPtr.Zero;
        throw;
      }
      
      // The column array and stream are allocated from the prepared context, and only when not
      // already present.
      if (hColumnArray == IntPtr.Zero)
        OraCallUni.Check(OraCallUni.OCIHandleAlloc.Invoke(hDirPathCtx, ref hColumnArray, OraCallUni.OCI_HTYPE_DIRPATH_COLUMN_ARRAY, 0, IntPtr.Zero));
      if (hStream == IntPtr.Zero)
        OraCallUni.Check(OraCallUni.OCIHandleAlloc.Invoke(hDirPathCtx, ref hStream, OraCallUni.OCI_HTYPE_DIRPATH_STREAM, 0, IntPtr.Zero));
      // The row count the column array reports becomes the batch size used by PutColumnData and
      // DoLoad.
      OraCallUni.Check(OraCallUni.OCIAttrGet2.Invoke(hColumnArray, OraCallUni.OCI_HTYPE_DIRPATH_COLUMN_ARRAY, ref AttrValue, IntPtr.Zero, OraCallUni.OCI_ATTR_NUM_ROWS, OraCallUni.hOCIError));
      
      FBufNumRows = AttrValue;
      OraCallUni.Check(OraCallUni.OCIAttrGet2.Invoke(hColumnArray, OraCallUni.OCI_HTYPE_DIRPATH_COLUMN_ARRAY, ref AttrValue, IntPtr.Zero, OraCallUni.OCI_ATTR_NUM_COLS, OraCallUni.hOCIError));

      
      FBufNumCols = (ushort)AttrValue;
      // One contiguous row-major block. With a 19-byte row and 100 rows it is 1900 bytes, and
      // batch row r starts at r * 19.
      FBuffer = Marshal.AllocHGlobal(FBufNumRows * FRowSize);
      
      // Starts the first batch with an empty column array and stream.
      Reset();
    }
    else
    {
      // Insert path: FDML is bound to the same connection and given an array-bound INSERT.
      FDML.SetConnection(FConnection);
      
      Columns_Count = Columns.Count;
      string dmlst;
      string queryString;
      // Builds INSERT INTO table("A", "B") VALUES (:"A", :"B") from the column names. Column and
      // parameter names are quoted so their case is kept, while TableName is used unquoted. Each
      // separator is added only before items after the first.
      dmlst = "INSERT INTO " + base.TableName + "(";
      J_1 = 0;
      J_2 = Columns_Count - 1;
      if (J_2 >= J_1)
      {
        J_2++;

        do
        {
          if (J_1 > 0)
            dmlst += ", ";
          dmlst = dmlst + "\"" + Columns[J_1].Name + "\"";
          J_1++;
        }
        while (!(J_1 == J_2));
      }
      dmlst += ") VALUES (";
      J_1 = 0;
      J_2 = Columns_Count - 1;
      if (J_2 >= J_1)
      {
        J_2++;

        do
        {
          if (J_1 > 0)
            dmlst += ", ";
          dmlst = dmlst + ":\"" + Columns[J_1].Name + "\"";
          J_1++;
        }
        while (!(J_1 == J_2));
      }
      dmlst += ")";
      queryString = dmlst;
      FDML.SetSQL(queryString);
      
      // Each parameter gets the column's type and size and an array length of 100, so one Execute
      // can send up to 100 rows.
      FBufNumRows = 100;
      for (J_1 = 0, J_2 = Columns_Count - 1; J_1 <= J_2; ++J_1)
      {
        FDML.Params[J_1].SetDataType(Columns[J_1].DataType);
        FDML.Params[J_1].SetSize((Columns[J_1] as TOCILoaderColumn).Size);
        (FDML.Params[J_1] as TOraParamDesc).SetLength(FBufNumRows);
      }
      
      FDML.Prepare();
    }
  }

  /// <summary>
  /// Clears the column array and stream so a new batch can be filled. Handles not yet allocated are
  /// skipped, so in insert mode only the base reset runs.
  /// </summary>
  public override void  Reset()
  {
    base.Reset();

    if (hColumnArray != IntPtr.Zero)
      OraCallUni.Check(OraCallUni.OCIDirPathColArrayReset.Invoke(hColumnArray, OraCallUni.hOCIError));
    if (hStream != IntPtr.Zero)
      OraCallUni.Check(OraCallUni.OCIDirPathStreamReset.Invoke(hStream, OraCallUni.hOCIError));
  }

  public override void  PutColumnData(int Col, int Row, [In] [Variant] Object Value)
  {
    object V1 = null;

    // A batch holds rows FLoadedRows + 1 through FLoadedRows + FBufNumRows. With FLoadedRows 0 and
    // FBufNumRows 100, writing row 101 first sends the pending batch through DoLoad.
    if (Row > FLoadedRows + FBufNumRows)
      DoLoad();
    
    base.PutColumnData(Col, Row, Value);
    // Rows already sent cannot be rewritten.
    if (Row <= FLoadedRows)
      OraErrorUni.RaiseError("Invalid row number");
    
    if (FIsDirectMode)
    {
      TOCILoaderColumn Column = Columns[Col] as TOCILoaderColumn;
      byte IsNull;
      int Length;
      string s, sOld;
      int slen;
      IntPtr S;
      // Address of this cell in FBuffer. With FLoadedRows 100, Row 103, FRowSize 19 and FOffset 4,
      // the batch row is 2 and the byte offset is 2 * 19 + 4 = 42.
      IntPtr Buf = (IntPtr)((int)FBuffer + (Row - FLoadedRows - 1) * FRowSize + Column.FOffset);

      IsNull = 0;
      // Length starts as the column's full width and becomes the text length for SQLT_CHR. For
      // null or empty values nothing is written; only IsNull is set.
      Length = Column.Size;
      
      if (Variants.VarIsNull(Value) || Variants.VarIsEmpty(Value))
      {
        IsNull = 1;
      }
      else
      {
        switch (Column.FColumnType)
        {
          case OraCallUni.SQLT_CHR: 
            // Text columns accept integer, float, date and string variants and convert each to a
            // string. Any other variant raises EConvertError.
            switch (Variants.VarType(Value))
            {
              case Variants.varByte:
              case Variants.varWord:
              case Variants.varInteger:
              case Variants.varSmallint:
              case Variants.varShortInt:
              case Variants.varLongWord:
                s = SysUtils.IntToStr(Convert.ToInt32(Value));
                break;
              case Variants.varDouble:
              case Variants.varCurrency:
              case Variants.varSingle:
                // Floats use the connection's NLS decimal separator: SysUtils.DecimalSeparator is
                // swapped for the FloatToStr call and then restored. Only the first character of
                // each separator is used.
                sOld = SysUtils.DecimalSeparator;
                FConnection.GetProp(prNLSDecimalSeparator, ref V1);
                SysUtils.DecimalSeparator = Variants.VarToStr(V1)[0].ToString();
                s = SysUtils.FloatToStr(Convert.ToDouble(Value));
                SysUtils.DecimalSeparator = sOld[0].ToString();
                break;
              case Variants.varDate:
                if (!string.IsNullOrEmpty(Column.DateFormat))
                  s = SysUtils.FormatDateTime(Column.DateFormat, Convert.ToDateTime(Value));
                else
                  s = SysUtils.DateToStr(Convert.ToDateTime(Value));
                break;
              default:
                if (Variants.VarIsStr(Value))
                  s = Variants.VarToStr(Value);
                else
                {
                  RaiseConvertError(ref Column);
                  s = "";
                }
                break;
            }
            // Length is the string length capped at Column.Size, so longer text is truncated. No
            // terminator is copied, because the length goes to OCI separately.
            if (s == null) slen = 0; else slen = s.Length;
            Length = slen;
            if (Length > Column.Size)
              Length = Column.Size;
            // The string is converted to ANSI bytes and copied into the slot, and the temporary
            // copy is freed in the finally block.
            S = Marshal.StringToHGlobalAnsi(s);
            try
            {
              MemUtils.CopyBuffer(S, Buf, (uint)Length);
            }
            finally
            {
              MemUtils.FreeString(S);
            }
            break;
          case OraCallUni.SQLT_INT: 
          case OraCallUni.SQLT_UIN: 
            // Integer columns take any numeric variant, converted with Convert.ToInt32, which
            // rounds floating values. A string is parsed by StrToInt. The result fills the 4-byte
            // slot.
            switch (Variants.VarType(Value))
            {
              case Variants.varByte:
              case Variants.varWord:
              case Variants.varInteger:
              case Variants.varSmallint:
              case Variants.varShortInt:
              case Variants.varLongWord:
              case Variants.varSingle:
              case Variants.varDouble:
              case Variants.varCurrency:
                Marshal.WriteInt32(Buf, Convert.ToInt32(Value));
                break;
              default:
                if (Variants.VarIsStr(Value))
                  Marshal.WriteInt32(Buf, SysUtils.StrToInt(Variants.VarToStr(Value)));
                else
                  RaiseConvertError(ref Column);
                break;
            }
            break;
          case OraCallUni.SQLT_FLT: 
            // Float columns store the value as an 8-byte double bit pattern; strings are parsed
            // with StrToFloat.
            switch (Variants.VarType(Value))
            {
              case Variants.varByte:
              case Variants.varWord:
              case Variants.varInteger:
              case Variants.varSmallint:
              case Variants.varShortInt:
              case Variants.varLongWord:
              case Variants.varSingle:
              case Variants.varDouble:
              case Variants.varCurrency:
                Marshal.WriteInt64(Buf, BitConverter.DoubleToInt64Bits(Convert.ToDouble(Value)));
                break;
              default:
                if (Variants.VarIsStr(Value))
                  Marshal.WriteInt64(Buf, BitConverter.DoubleToInt64Bits(SysUtils.StrToFloat(Variants.VarToStr(Value))));
                else
                  RaiseConvertError(ref Column);
                break;
            }
            break;
          case OraCallUni.SQLT_DAT: 
            // Date columns accept only date variants, which are written as 7-byte Oracle dates;
            // strings are not parsed here.
            switch (Variants.VarType(Value))
            {
              case Variants.varDate:
                OraClassesUni.DateTimeToOraDate(Convert.ToDateTime(Value), Buf);
                break;
              default:
                RaiseConvertError(ref Column);
                break;
            }
            break;
          default:
            RaiseConvertError(ref Column);
            break;
        }
      }
      
      // Points the column array entry at Buf, using the zero-based batch row and the column index.
      // The stored length and null flag come from above.
      OraCallUni.Check(OraCallUni.OCIDirPathColArrayEntrySet.Invoke(hColumnArray, OraCallUni.hOCIError, (uint)(Row - FLoadedRows - 1), (ushort)Col, Buf, (uint)Length, IsNull));
    }
    else
    {
      (FDML.Params[Col] as TOraParamDesc).SetItemAsVariant((Row - 1) % FBufNumRows + 1, Value);
    }
  }

  public override void  DoLoad()
  {
    int Status, Cnt32;
    ushort Cntr;
    int Row, Rows, StartRow;
    _TDPErrorAction OnErrorAction = _TDPErrorAction._dpFail;
    int AttrValue=0;

    if (FIsDirectMode)
    {
      // Row is the batch offset from which conversion resumes. Rows is FLastRow - FLoadedRows + 1,
      // and the loop runs until FLoadedRows reaches FLastRow + 1.
      Row = 0;
      
      Cntr = 0;
      Rows = FLastRow - FLoadedRows + 1;
      
      OnErrorAction = _TDPErrorAction._dpFail;
      do
      {
        // Converts the column array into the stream starting at Row. Conversion can stop early
        // with a non-zero status, and later passes then continue from the updated Row.
        Status = OraCallUni.OCIDirPathColArrayToStream.Invoke(hColumnArray, hDirPathCtx, hStream, OraCallUni.hOCIError, (uint)Rows, (uint)Row);
        OraCallUni.Check(OraCallUni.OCIAttrGet2.Invoke(hColumnArray, OraCallUni.OCI_HTYPE_DIRPATH_COLUMN_ARRAY, ref AttrValue, IntPtr.Zero, OraCallUni.OCI_ATTR_ROW_COUNT, OraCallUni.hOCIError));
        
        Cnt32 = AttrValue;
        // When OCIVersion is at least 8170, ROW_COUNT is taken as relative to Row; otherwise it is
        // counted from the start of the array. Either way StartRow is the number of rows newly
        // converted in this pass.
        if (OraCallUni.OCIVersion >= 8170)
          StartRow = Cnt32;
        else
          StartRow = Cnt32 - Row;
        
        // Example: 100 pending rows, and conversion fails with a relative count of 40. Row and
        // StartRow become 40. If the handler skips the row, both become 41. After loading,
        // FLoadedRows grows by 41, and the next pass resumes at batch row 41.
        if (Status != 0) // An error was reported
        {
          if (OraCallUni.OCIVersion >= 8170)
            Row = Row + Cnt32;
          else
            Row = Cnt32;
          
          if (Status == OraCallUni.OCI_ERROR)
          {
            try
            {
              // COL_COUNT is read before Check(Status) raises, so the handler receives the column
              // counter.
              OraCallUni.Check(OraCallUni.OCIAttrGet2.Invoke(hColumnArray, OraCallUni.OCI_HTYPE_DIRPATH_COLUMN_ARRAY, ref AttrValue, IntPtr.Zero, OraCallUni.OCI_ATTR_COL_COUNT, OraCallUni.hOCIError));
              Cntr = (ushort)AttrValue;
              OraCallUni.Check(Status);
            }
            catch (System.Exception E)
            {
              // OnError gets the exception, the column counter and the absolute row FLoadedRows +
              // Cnt32, and may change the action. _dpFail rethrows, _dpAbort leaves the loop, and
              // any other action continues past the failing row.
              OnErrorAction = _TDPErrorAction._dpFail;
              if (FOnError != null)
                FOnError(E, Cntr, FLoadedRows + Cnt32, ref OnErrorAction);
              if (OnErrorAction != _TDPErrorAction._dpAbort)
              {
                if (OnErrorAction == _TDPErrorAction._dpFail)
                  throw;
              }
              else
                break;
            }
            
            // The failed row is counted as handled, and conversion resumes after it.
            StartRow = StartRow + 1;
            Row++;
          }
        }
        
        // Loads the converted stream. The row and column counters are read before Check so the
        // handler receives them. Cntr is zeroed on OCI_ERROR so an earlier value is not reported
        // if reading COL_COUNT fails.
        Status = OraCallUni.OCIDirPathLoadStream.Invoke(hDirPathCtx, hStream, OraCallUni.hOCIError);
        if (Status == OraCallUni.OCI_ERROR)
          Cntr = 0;
        try
        {
          OraCallUni.Check(OraCallUni.OCIAttrGet2.Invoke(hColumnArray, OraCallUni.OCI_HTYPE_DIRPATH_COLUMN_ARRAY, ref AttrValue, IntPtr.Zero, OraCallUni.OCI_ATTR_ROW_COUNT, OraCallUni.hOCIError));
          
          Cnt32 = AttrValue;
          OraCallUni.Check(OraCallUni.OCIAttrGet2.Invoke(hColumnArray, OraCallUni.OCI_HTYPE_DIRPATH_COLUMN_ARRAY, ref AttrValue, IntPtr.Zero, OraCallUni.OCI_ATTR_COL_COUNT, OraCallUni.hOCIError));
          
          Cntr = (ushort)AttrValue;
          OraCallUni.Check(Status);
        }
        catch (System.Exception E)
        {
          // Same action rules as the conversion handler; here any action other than fail or abort
          // moves on to the next pass.
          OnErrorAction = _TDPErrorAction._dpFail;
          if (FOnError != null)
            FOnError(E, Cntr, FLoadedRows + Cnt32, ref OnErrorAction);
          if (OnErrorAction != _TDPErrorAction._dpAbort)
          {
            if (OnErrorAction == _TDPErrorAction._dpFail)
              throw;
          }
          else
            break;
        }
        
        // The stream is emptied after each load so the next pass starts fresh.
        OraCallUni.Check(OraCallUni.OCIDirPathStreamReset.Invoke(hStream, OraCallUni.hOCIError));
        
        FLoadedRows += StartRow;
      }
      while (!(FLoadedRows >= FLastRow + 1));
      
      // Unless aborted, the loaded count must equal FLastRow + 1 exactly, or EAssertionFailed is
      // raised.
      if (OnErrorAction != _TDPErrorAction._dpAbort && FLoadedRows != FLastRow + 1)
        AssertFailed("Assertion failure", 17184);
      
      // The column array is cleared even when aborting, and _dpAbort then ends with
      // SysUtils.Abort.
      OraCallUni.Check(OraCallUni.OCIDirPathColArrayReset.Invoke(hColumnArray, OraCallUni.hOCIError));
      
      if (OnErrorAction == _TDPErrorAction._dpAbort)
        SysUtils.Abort();
    }
    else
    {
      // Insert path: executes FDML once with all pending rows bound as array items.
      Rows = FLastRow - FLoadedRows + 1;
      FDML.Execute(Rows);
      FLoadedRows += Rows;
    }
  }

  public override void  Finish()
  {
    if (FIsDirectMode)
    {
      // Reset runs first so the column array and stream are empty when the load is finished.
      Reset();
      if (hDirPathCtx != IntPtr.Zero)
      {
        // OCIDirPathFinish ends the load before the column array, the stream and then the context
        // are freed. All three are zeroed so a later Prepare allocates new ones.
        OraCallUni.Check(OraCallUni.OCIDirPathFinish.Invoke(hDirPathCtx, OraCallUni.hOCIError));
        OraCallUni.Check(OraCallUni.OCIHandleFree.Invoke(hColumnArray, OraCallUni.OCI_HTYPE_DIRPATH_COLUMN_ARRAY));
        OraCallUni.Check(OraCallUni.OCIHandleFree.Invoke(hStream, OraCallUni.OCI_HTYPE_DIRPATH_STREAM));
        OraCallUni.Check(OraCallUni.OCIHandleFree.Invoke(hDirPathCtx, OraCallUni.OCI_HTYPE_DIRPATH_CTX));
        
        hColumnArray = IntPtr.Zero;
        hStream = IntPtr.Zero;
        hDirPathCtx = IntPtr.Zero;
      }
      
      // The batch buffer is released only after the column array that points into it.
      Marshal.FreeHGlobal(FBuffer);
      FBuffer = IntPtr.Zero;
    }
    else
      FDML.Unprepare();

    base.Finish();
  }

  /// <summary>
  /// The handler accessors and the event accessors are all synchronized on the instance.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public _TDPErrorEvent get_OnError()
  {
    return FOnError;
  }

  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_OnError(_TDPErrorEvent Value)
  {
    FOnError = Value;
  }

  /// <summary>
  /// Holds one handler. Adding replaces any previous handler instead of combining with it, and
  /// removing clears it only if the given delegate is the current one.
  /// </summary>
  [Browsable(false)]
  public event _TDPErrorEvent OnError
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      set_OnError(value);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      if (ReferenceEquals(get_OnError(), value))
        set_OnError(null);
    }
  }
  
  /// <summary>
  /// Forces OraClassesUni's static constructor to run before the loader is first used.
  /// </summary>
  static TOCILoader()
  {
    RuntimeHelpers.RunClassConstructor(typeof(OraClassesUni).TypeHandle);
  }

  /// <summary>
  /// Always throws EConvertError naming the column.
  /// </summary>
  private static void  RaiseConvertError([In] ref TOCILoaderColumn Column)
  {
    throw new EConvertError("Cannot convert data for " + Column.Name + " column");
  }

  /// <summary>
  /// Always throws EAssertionFailed, whose message combines Message, SourceFileName and LineNumber.
  /// </summary>
  private static void  AssertFailed(string Message, int LineNumber)
  {
    throw new EAssertionFailed(string.Format("{0} ({1}, line {2})", Message, SourceFileName, LineNumber));
  }
}

}

/*
 * Configures SQL handling for this database client and manages an unmanaged variable descriptor
 * block. TIBCSQLInfo reports upper-case identifiers. TIBCParser swaps in its own keyword table,
 * block-comment markers and clause list after the base parser initializes. TSQLDA owns one block
 * allocated with Marshal.AllocHGlobal: a header read and written at fixed byte offsets, followed
 * by one fixed-size entry per variable, each reached through a TSQLVARAccessor bound to its
 * address. AllocSQLDA must run before any header property or the indexer is used, and FreeSQLDA,
 * called by Dispose and before each reallocation, releases the accessors and then the block.
 */
using System;
using System.Reflection;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.IbDac.Units;
using System.Text;
using System.Runtime.InteropServices;

namespace Devart.IbDac
{
public partial class TIBCSQLInfo : TSQLInfo
{

  /// <summary>
  /// Returns the fixed upper-case setting for identifiers, whatever the input.
  /// </summary>
  public override TIdentCase IdentCase()
  {
    return TIdentCase.icUpper;
  }

}

public partial class TIBCParser : TSQLParser
{
  protected internal override void InitParser()
  {
    // The base call runs first so that the keyword table, comment markers and clause list set
    // below replace whatever it assigned.
    base.InitParser();
    FKeywordLexems = IBCParserUni.IBCKeywordLexems;
    CommentBegin = "/*";
    CommentEnd = "*/";
    // Eight clause codes in a fixed order; the array is rebuilt on every InitParser call.
    FClauses = new Int32[8];
    FClauses[0] = 142;
    FClauses[1] = 113;
    FClauses[2] = 114;
    FClauses[3] = 140;
    FClauses[4] = 1015;
    FClauses[5] = 129;
    FClauses[6] = 1020;
    FClauses[7] = 110;
  }

  public TIBCParser(String Text)
    : base(Text)
  {
  }

  public TIBCParser(TStream Stream, Encoding AEncoding = null)
    : base(Stream, AEncoding)
  {
  }

  public TIBCParser()
    : base()
  {
  }

}

public partial class TSQLDA : IDisposable
{
  /// <summary>
  /// Kept for the lifetime of the wrapper; only the constructor sets it.
  /// </summary>
  internal TGDSConnection FConnection;
  /// <summary>
  /// Address of the unmanaged block; IntPtr.Zero means nothing is allocated, which both AllocSQLDA
  /// and FreeSQLDA test.
  /// </summary>
  internal IntPtr FXSQLDA;
  /// <summary>
  /// Chooses the Version written into the header and the per-entry stride used in AllocSQLDA.
  /// </summary>
  internal TXSQLVARType FXSQLVARType;
  /// <summary>
  /// One accessor per entry, each bound to an address inside FXSQLDA, so none may be used once
  /// FreeSQLDA has run.
  /// </summary>
  internal TSQLVARAccessor[] FXSQLVARs;
  protected bool Disposed_;

  /// <summary>
  /// Header fields sit at fixed offsets: a 16-bit version at 0, a 32-bit value at 12, 16-bit counts
  /// at 16 and 18, and a pointer at 20. Every read or write needs an allocated block.
  /// </summary>
  internal short GetVersion()
  {
    return Marshal.ReadInt16(FXSQLDA);
  }

  internal void SetVersion(short Value)
  {
    Marshal.WriteInt16(FXSQLDA, Value);
  }

  internal string GetSqldaid()
  {
    return default(String);
  }

  internal void SetSqldaid(String Value)
  {
  }

  internal int GetSqldabc()
  {
    return Marshal.ReadInt32(FXSQLDA, 12);
  }

  internal void SetSqldabc(int Value)
  {
    Marshal.WriteInt32(FXSQLDA, 12, Value);
  }

  internal short GetSqln()
  {
    return Marshal.ReadInt16(FXSQLDA, 16);
  }

  internal void SetSqln(short Value)
  {
    Marshal.WriteInt16(FXSQLDA, 16, Value);
  }

  internal short GetSqld()
  {
    return Marshal.ReadInt16(FXSQLDA, 18);
  }

  internal void SetSqld(short Value)
  {
    Marshal.WriteInt16(FXSQLDA, 18, Value);
  }

  internal IntPtr GetSqlvar()
  {
    return Marshal.ReadIntPtr(FXSQLDA, 20);
  }

  internal void SetSqlvar(IntPtr Value)
  {
    Marshal.WriteIntPtr(FXSQLDA, 20, Value);
  }

  internal TSQLVARAccessor GetSQLVars(int Index)
  {
    return FXSQLVARs[Index];
  }

  public TSQLDA(TGDSConnection Connection, TXSQLVARType SQLVARType)
    : base()
  {
    FConnection = Connection;
    FXSQLVARType = SQLVARType;
  }

  public virtual void Dispose()
  {
    // The flag makes a second Dispose a no-op.
    if (!(Disposed_))
    {
      FreeSQLDA();
      Disposed_ = true;
    }
  }

  public void AllocSQLDA(int n)
  {
    // Reallocation happens only when nothing is allocated or the stored count differs from n. The
    // short-circuit keeps Sqln from reading an unallocated block. Asking twice for 3 entries
    // allocates once.
    if ((FXSQLDA == IntPtr.Zero) || (Sqln != n))
    {
      // A negative count leaves the current block and accessors untouched.
      if (n >= 0)
      {
        FreeSQLDA();
        // The block is zero-filled so every entry starts empty before the version is written.
        FXSQLDA = Marshal.AllocHGlobal(IBCClassesUni.XSQLDA_LENGTH(n, FXSQLVARType));
        MemUtils.FillChar(FXSQLDA, IBCClassesUni.XSQLDA_LENGTH(n, FXSQLVARType), 0);
        if (FXSQLVARType == TXSQLVARType.vtGDS) Version = 1;
        else Version = 2;
        int c;
        c = n;
        if (n < 0) c = 0;
        TSQLVARAccessor[] fXSQLVARs = new TSQLVARAccessor[c];
        if (n > 0)
        {
          c = FXSQLVARs == null?0 : FXSQLVARs.Length;
          if (c > n) c = n;
          if (c > 0) Array.Copy(FXSQLVARs, fXSQLVARs, c);
        }
        FXSQLVARs = fXSQLVARs;
        int i; int last = n - 1;
        for (i = 0; i <= last; i++)
        {
          this.FXSQLVARs[i] = new TSQLVARAccessor(this);
          // Each variable entry follows the 20-byte header at a fixed stride: 152 bytes for
          // vtXSQLVAR and 300 otherwise, so entry 2 of a vtXSQLVAR block starts at offset 20 + 2 *
          // 152 = 324.
          if (FXSQLVARType == TXSQLVARType.vtGDS) FXSQLVARs[i].SetXSQLVAR(FXSQLDA + 20 + i * 152, FXSQLVARType);
          else FXSQLVARs[i].SetXSQLVAR(FXSQLDA + 20 + i * 300, FXSQLVARType);
        }
        // Both header counts are set to n, cast to the 16-bit header fields.
        Sqln = (short)n;
        Sqld = (short)n;
      }
    }
  }

  public void FreeSQLDA()
  {
    if (FXSQLDA != IntPtr.Zero)
    {
      // Accessors are freed before the block, since each one points into it.
      int i; int last = (FXSQLVARs != null?FXSQLVARs.Length : 0) - 1;
      for (i = 0; i <= last; i++)
      {
        FXSQLVARs[i].Free();
      }
      {
        int c;
        TSQLVARAccessor[] fXSQLVARs = new TSQLVARAccessor[0];
        c = 0;
        if (FXSQLVARs != null)
        {
          c = FXSQLVARs.Length;
          if (c > 0) c = 0;
          if (c > 0) Array.Copy(FXSQLVARs, fXSQLVARs, c);
        }
        FXSQLVARs = fXSQLVARs;
      }
      // Zeroing the pointer after freeing makes later FreeSQLDA calls skip this branch and makes
      // AllocSQLDA allocate afresh.
      Marshal.FreeHGlobal(FXSQLDA);
      FXSQLDA = IntPtr.Zero;
    }
  }

  /// <summary>
  /// Browsable(false) hides these header-backed properties from design-time property grids. Each
  /// one reads or writes the live unmanaged header directly.
  /// </summary>
  [System.ComponentModel.Browsable(false)]
  public short Version
  {
    get
    {
      return GetVersion();
    }
    set
    {
      SetVersion(value);
    }
  }

  [System.ComponentModel.Browsable(false)]
  public string SqldaID
  {
    get
    {
      return GetSqldaid();
    }
    set
    {
      SetSqldaid(value);
    }
  }

  [System.ComponentModel.Browsable(false)]
  public int Sqldabc
  {
    get
    {
      return GetSqldabc();
    }
    set
    {
      SetSqldabc(value);
    }
  }

  [System.ComponentModel.Browsable(false)]
  public short Sqln
  {
    get
    {
      return GetSqln();
    }
    set
    {
      SetSqln(value);
    }
  }

  [System.ComponentModel.Browsable(false)]
  public short Sqld
  {
    get
    {
      return GetSqld();
    }
    set
    {
      SetSqld(value);
    }
  }

  [System.ComponentModel.Browsable(false)]
  public IntPtr SqlVar
  {
    get
    {
      return GetSqlvar();
    }
    set
    {
      SetSqlvar(value);
    }
  }

  /// <summary>
  /// Exposed under the name Vars. Index must lie from 0 to one less than the count of the last
  /// allocation.
  /// </summary>
  [System.Runtime.CompilerServices.IndexerName("Vars")]
  [System.ComponentModel.Browsable(false)]
  public TSQLVARAccessor this[int Index]  { get { return GetSQLVars(Index); } }

  /// <summary>
  /// This and the members below forward to TObjectHelper, passing this instance or the given type.
  /// </summary>
  public void Free()
  {
    TObjectHelper.Free(this);
  }

  public TClass ClassType()
  {
    return TObjectHelper.ClassType(this);
  }

  static public String ClassName(Type Self)
  {
    return TObjectHelper.ClassName(Self);
  }

  static public bool ClassNameIs(Type Self, String Name)
  {
    return TObjectHelper.ClassNameIs(Self, Name);
  }

  static public TClass ClassParent(Type Self)
  {
    return TObjectHelper.ClassParent(Self);
  }

  static public Type ClassInfo(Type Self)
  {
    return TObjectHelper.ClassInfo(Self);
  }

  static public bool InheritsFrom(Type Self, TClass AClass)
  {
    return TObjectHelper.InheritsFrom(Self, AClass);
  }

  static public MemberInfo MethodAddress(Type Self, String AName)
  {
    return TObjectHelper.MethodAddress(Self, AName);
  }

  static public String MethodName(Type Self, MemberInfo ACode)
  {
    return TObjectHelper.MethodName(Self, ACode);
  }

  public object FieldAddress(String AName)
  {
    return TObjectHelper.FieldAddress(this, AName);
  }

  public void Dispatch(ref object Message)
  {
    TObjectHelper.Dispatch(this, ref Message);
  }

}
}

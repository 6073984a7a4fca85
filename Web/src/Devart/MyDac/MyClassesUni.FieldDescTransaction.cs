/*
 * Holds MySQL-specific column flags, a parameter description record and the transaction class that
 * drives MySQL transactions by sending SQL text over one connection. Each transaction operation
 * first checks the active state, then resolves its single connected TMySQLConnection through
 * GetConnection, and only then runs its statement. StartTransaction must come before Commit,
 * Rollback or any savepoint call, which all require an active transaction. FActive and
 * FNativeTransaction are shared state between these methods.
 */
namespace Devart.MyDac
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	using Borland.Delphi;
	using Borland.Delphi.Units;
	
	using Borland.Vcl;
	using Borland.Vcl.Units;
	using Borland.Vcl.Design;
	using Devart.Dac;
	using Devart.Dac.Units;
	using Devart.MyDac.Units;
	
		/// <summary>
		/// Column descriptor that adds MySQL type and flag information to TCRFieldDesc; every added
		/// property is read-only.
		/// </summary>
		[TUnitName("Devart.MyDac.MyClassesUni")]
	public class TMySQLFieldDesc : TCRFieldDesc
	{
		/// <summary>
		/// Forces the MyClassesUni class constructor to run before this type is used.
		/// </summary>
		static TMySQLFieldDesc()
		{
			RuntimeHelpers.RunClassConstructor(typeof(MyClassesUni).TypeHandle);
		}

		/// <summary>
		/// Internal so code in the assembly can set these; the public properties below only return
		/// them.
		/// </summary>
		internal TMySqlFieldType FMySQLType;
		internal bool FIsUnsigned;
		internal bool FIsPrimaryKey;
		internal bool FIsAutoIncrement;
		internal bool FIsBinary;
		
		/// <summary>
		/// Browsable(false) keeps these properties out of design-time property grids.
		/// </summary>
		[Browsable(false)]
		public TMySqlFieldType MySQLType { get { TMySqlFieldType __result = default(TMySqlFieldType); __result = FMySQLType; return __result; } }

		[Browsable(false)]
		public bool IsUnsigned { get { bool __result = default(bool); __result = FIsUnsigned; return __result; } }

		[Browsable(false)]
		public bool IsPrimaryKey { get { bool __result = default(bool); __result = FIsPrimaryKey; return __result; } }

		[Browsable(false)]
		public bool IsAutoIncrement { get { bool __result = default(bool); __result = FIsAutoIncrement; return __result; } }

		[Browsable(false)]
		public bool IsBinary { get { bool __result = default(bool); __result = FIsBinary; return __result; } }
	}

	/// <summary>
	/// LayoutKind.Auto lets the runtime reorder the fields, so this struct has no fixed memory
	/// layout for interop.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	[TUnitName("Devart.MyDac.MyClassesUni")]
	public struct TParamInfo
	{
		static TParamInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(MyClassesUni).TypeHandle);
		}

		public string Name;
		public TParamDirection Direction;
		public string ParamType;
		public bool Unsigned;
		public int Size;
	}

	[TUnitName("Devart.MyDac.MyClassesUni")]
	public partial class TMySQLTransaction : TCRTransaction
	{
		static TMySQLTransaction()
		{
			RuntimeHelpers.RunClassConstructor(typeof(MyClassesUni).TypeHandle);
		}

		/// <summary>
		/// Throws when the transaction has zero or several connections, or when its only connection
		/// is not connected.
		/// </summary>
		protected internal TMySQLConnection GetConnection() { TMySQLConnection Conn = null;
  {
    if (FConnections.Count == 0)
      throw new Exception(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SNoConnectionsInTransaction"));
    if (FConnections.Count > 1)
      throw new Exception("multiple transaction");
    Conn = (TMySQLConnection)FConnections[0];
    // A null entry makes the null-conditional yield null, which ?? turns into true, so it is
    // rejected as not active.
    if (!Conn?.GetConnected() ?? true)
      throw new Exception(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SConnectionInTransactionNotActive"));
    return Conn;
  }
		}
		
		public TMySQLTransaction() : base() { }
		
		public override void Destroy() { if (!Disposed_) { base.Destroy(); Disposed_ = true; } }

		/// <summary>
		/// Wraps the name in backticks and doubles any inner backtick, e.g. a`b becomes `a``b`;
		/// null becomes an empty quoted name.
		/// </summary>
		private static string QuoteSavepointName(string Name)
		{
			return "`" + (Name ?? "").Replace("`", "``") + "`";
		}

		public override void StartTransaction()
		{
  string IsoStmt = "";
  TMySQLConnection Conn = null;
  {
    // Read-only transactions are rejected before any state check or server call.
    if (FReadOnly)
      throw new Exception(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SReadOnlyTransactionNotSupported"));
    CheckInactive();
    Conn = GetConnection();
    // Only these four levels map to SQL; any other level throws before anything is sent.
    switch (FIsolationLevel)
    {
      case TCRIsolationLevel.ilReadCommitted:
        IsoStmt = "SET TRANSACTION ISOLATION LEVEL READ COMMITTED; ";
        break;
      case TCRIsolationLevel.ilReadUncommitted:
        IsoStmt = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED; ";
        break;
      case TCRIsolationLevel.ilRepeatableRead:
        IsoStmt = "SET TRANSACTION ISOLATION LEVEL REPEATABLE READ; ";
        break;
      case TCRIsolationLevel.ilIsolated:
        IsoStmt = "SET TRANSACTION ISOLATION LEVEL SERIALIZABLE; ";
        break;
      default:
        throw new Exception(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SUnsupportedIsolationLevel"));
    }
    // For servers where GetIsServer41 is true, the isolation statement and BEGIN go out as one
    // statement; otherwise they are sent separately.
    if (Conn.GetIsServer41())
    {
      Conn.ExecStatement(IsoStmt + "BEGIN");
    }
    else
    {
      Conn.ExecStatement(IsoStmt);
      Conn.ExecStatement("BEGIN");
    }
    // Flags are set only after the statements succeed, so a failed BEGIN leaves the transaction
    // inactive.
    FActive = true;
    FNativeTransaction = true;
  }

		}

		public override void Commit()
		{
  TMySQLConnection Conn = null;
  {
    CheckActive();
    {
      // COMMIT is sent only for transactions begun natively by StartTransaction.
      if (FNativeTransaction)
      {
        Conn = GetConnection();
        Conn.ExecStatement("COMMIT");
      }
      // If COMMIT throws, this line is skipped and the transaction stays active.
      FActive = false;
    }
  }

		}

		public override void Rollback()
		{
  TMySQLConnection Conn = null;
  {
    CheckActive();
    {
      if (FNativeTransaction)
      {
        Conn = GetConnection();
        Conn.ExecStatement("ROLLBACK");
      }
      // As in Commit, a failing ROLLBACK leaves FActive true.
      FActive = false;
    }
  }

		}

		/// <summary>
		/// Savepoint operations check only the active state, not FNativeTransaction, and always
		/// send their statement.
		/// </summary>
		public override void Savepoint([In] string Name)
		{
  TMySQLConnection Conn = null;
  {
    CheckActive();
    Conn = GetConnection();
    Conn.ExecStatement("SAVEPOINT " + QuoteSavepointName(Name));
  }

		}

		public override void ReleaseSavepoint([In] string Name)
		{
  TMySQLConnection Conn = null;
  {
    CheckActive();
    Conn = GetConnection();
    Conn.ExecStatement("RELEASE SAVEPOINT " + QuoteSavepointName(Name));
  }

		}

		public override void RollbackToSavepoint([In] string Name)
		{
  TMySQLConnection Conn = null;
  {
    CheckActive();
    {
      Conn = GetConnection();
      Conn.ExecStatement("ROLLBACK TO SAVEPOINT " + QuoteSavepointName(Name));
    }
  }

		}
	}
}

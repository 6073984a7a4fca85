/*
 * Opens pooled InterBase-style connections and describes the settings a pool is built for. The
 * pool manager makes one TIBCLocalConnectionPool per set of TIBCConnectionParameters, and that
 * pool opens TGDSConnection objects from those settings. The parameters can be set by numeric
 * property IDs, copied into another instance, compared field by field, and rendered as text. Clear
 * empties the shared manager only if one has been created.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.IbDac.Units;

namespace Devart.IbDac
{
	public partial class TIBCConnectionPoolManager: TCRConnectionPoolManager 
	{
		/// <summary>
		/// Every pool this manager creates is a TIBCLocalConnectionPool bound to the given
		/// parameters.
		/// </summary>
		protected internal override TCRConnectionPool CreateCRConnectionPool(TCRConnectionParameters ConnectionParameters)
		{
			return new TIBCLocalConnectionPool(this, ConnectionParameters);
		}

		public static void Clear()
		{
			if (IBCConnectionPoolUni.ConnectionPoolManager != null)
				IBCConnectionPoolUni.ConnectionPoolManager.InternalClear();
		}
	}

	public partial class TIBCLocalConnectionPool: TCRLocalConnectionPool 
	{
		/// <summary>
		/// Each cast to TIBCConnectionParameters assumes the pool was created with that type, as
		/// CreateCRConnectionPool does.
		/// </summary>
		protected internal override TCRConnection CreateNewConnector()
		{
			TCRConnection Result;

			Result = new TGDSConnection();
			try
			{
				// StartWait and StopWait bracket both setup and Connect, and the finally runs
				// StopWait even when Connect throws.
				MemData.StartWait();
				try
				{
					// These property numbers are the ones TIBCConnectionParameters.SetProp maps to
					// Database, Protocol, Charset, SQLDialect, UseUnicode and Role.
					Result.SetProp(38, ((TIBCConnectionParameters)ConnectionParameters).Database);
					Result.SetProp(1024, ((TIBCConnectionParameters)ConnectionParameters).Protocol);
					Result.SetProp(1001, ((TIBCConnectionParameters)ConnectionParameters).Charset);
					Result.SetProp(1005, ((TIBCConnectionParameters)ConnectionParameters).SQLDialect);
					Result.SetProp(1002, ((TIBCConnectionParameters)ConnectionParameters).UseUnicode);
					Result.SetProp(1003, ((TIBCConnectionParameters)ConnectionParameters).Role);
					((TGDSConnection)Result).SetParams(((TIBCConnectionParameters)ConnectionParameters).DBParams);
					Result.OnError = ConnectionParameters.OnError;
					Result.SetUsername(ConnectionParameters.Username);
					Result.SetPassword(ConnectionParameters.Password);
					Result.SetServer(ConnectionParameters.Server);
					// Connect runs only after all properties, credentials and the server are set.
					Result.Connect("");
				}
				finally
				{
					MemData.StopWait();
				}
			}
			catch
			{
				// A failed setup frees the half-built connection before rethrowing, so the caller
				// never receives it.
				Result.Free();
				throw;
			}
			return Result;
		}

		public TIBCLocalConnectionPool(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters): base(Manager, ConnectionParameters) {}
	}

	public partial class TIBCConnectionParameters: TCRConnectionParameters
	{
		public string Database;
		public _TIBCProtocol Protocol;
		public TStringList DBParams;
		public string Charset;
		public int SQLDialect;
		public bool UseUnicode;
		public string Role;

		/// <summary>
		/// The IBC fields are copied only when Dest is the same type, and base.AssignTo always runs
		/// for the shared fields. DBParams is filled through Assign, so Dest keeps its own list
		/// instead of sharing this one.
		/// </summary>
		protected internal override void  AssignTo(System.MarshalByRefObject Dest)
		{
			if	(Dest is TIBCConnectionParameters)
			{
				((TIBCConnectionParameters)Dest).Database = Database;
				((TIBCConnectionParameters)Dest).Protocol = Protocol;
				((TIBCConnectionParameters)Dest).DBParams.Assign(DBParams);
				((TIBCConnectionParameters)Dest).Charset = Charset;
				((TIBCConnectionParameters)Dest).SQLDialect = SQLDialect;
				((TIBCConnectionParameters)Dest).UseUnicode = UseUnicode;
				((TIBCConnectionParameters)Dest).Role = Role;
			}
			base.AssignTo(Dest);
		}
	
		protected internal override string ConnectParamsToString()
		{
			string Result;
			
			Result = base.ConnectParamsToString();
			// Protocol is inserted by its enum name, not through a format slot. For example,
			// Database "emp.fdb" with dialect 3 appends
			// "Protocol=<name>\rDatabase=emp.fdb\rSQLDialect=3\r".
			Result = Result + MemUtils._Format(
				"Protocol=" + TypInfo.GetEnumName(typeof(_TIBCProtocol), (byte)Protocol) + "\r" +
				"Database=%s\r" +
				"SQLDialect=%d\r", new object[] { Database, SQLDialect });
			return Result;
		}

		#region ConnectionParameters
		/// <summary>
		/// The list is created here so DBParams is never null when AssignTo or Equals uses it.
		/// </summary>
		public TIBCConnectionParameters()
		{
			DBParams = new TStringList();
		}
		#endregion
		
		#region Destroy
		/// <summary>
		/// The Disposed_ flag makes repeated Destroy calls harmless, and the list is freed once.
		/// </summary>
		public override void Destroy()
		{
			if	(!Disposed_)
			{
				DBParams.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		#endregion
	
		#region Equals
		/// <summary>
		/// The base comparison runs first. If Obj is not TIBCConnectionParameters, the result is
		/// the base result alone. Database and Charset are compared without regard to case, Role
		/// with case, and DBParams through CompareParamLists.
		/// </summary>
		public override bool Equals(TCRConnectionParameters Obj)
		{
			bool Result;

			Result = base.Equals(Obj);
			if (Result && (Obj is TIBCConnectionParameters))
				Result = 
					(MemUtils.AnsiCompareText(((TIBCConnectionParameters)Obj).Database, Database) == 0) &&
					(((TIBCConnectionParameters)Obj).Protocol == Protocol) &&
	       			(MemUtils.AnsiCompareText(((TIBCConnectionParameters)Obj).Charset, Charset) == 0) &&
	       			(((TIBCConnectionParameters)Obj).SQLDialect == SQLDialect) &&
	       			(((TIBCConnectionParameters)Obj).UseUnicode == UseUnicode) &&
	       			(SysUtils.StrComp(((TIBCConnectionParameters)Obj).Role, Role) == 0) &&
					IBCConnectionPoolUni.CompareParamLists(((TIBCConnectionParameters)Obj).DBParams, DBParams);
			return Result;
		}
		#endregion
		
		#region SetProp
		/// <summary>
		/// Handled IDs return true, and unknown IDs return whatever base.SetProp returns. Protocol
		/// is unboxed directly, so Value must hold a _TIBCProtocol. The Convert calls also accept
		/// strings such as "3" or "True".
		/// </summary>
		public override bool SetProp(int Prop, [In]object Value)
		{
			bool Result = true;

			switch (Prop)
			{
				case 38 : Database = Value.ToString(); break;
				case 1001 : Charset = Value.ToString(); break;
				case 1002 : UseUnicode = Convert.ToBoolean(Value); break;
				case 1003 : Role = Value.ToString(); break;
				case 1005 : SQLDialect = Convert.ToInt32(Value); break;
				case 1024 : Protocol = (_TIBCProtocol)Value; break;
				default : Result = base.SetProp(Prop, Value); break;
			}
			return Result;
		}
		#endregion
	}
}

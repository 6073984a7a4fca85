/*
 * Holds the process-wide state for Oracle connection pooling and copies connection parameters onto
 * an OCI connection. The static constructor forces the listed units' class constructors in a fixed
 * order. It then passes Finalization as a _FinalizeHandler to System.__na72c6c8fc57917a5275fac75,
 * and finally calls InitializeUnit, which sets ConnectionPoolManager to null and creates
 * LockPoolManagerCreate. SetParameters picks a call style and pushes each parameter through
 * SetProp. Finalization frees the manager and then the lock.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Devart.Odac.Units
{
	public sealed class OraConnectionPoolUni
	{
		/// <summary>
		/// Null after InitializeUnit; Finalization frees it and resets it to null.
		/// </summary>
		internal static TOraConnectionPoolManager ConnectionPoolManager;
		
		/// <summary>
		/// Created once by InitializeUnit and freed by Finalization, which leaves the field
		/// referring to the freed object.
		/// </summary>
		internal static TCriticalSection LockPoolManagerCreate;
		
		public const byte prPoolingType = 101;
		
		static OraConnectionPoolUni()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SyncObjs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.CRConnectionPool).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.CRAccess).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DASQLMonitor).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraCallUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraClassesUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemData).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DAConsts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraConstsUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraErrorUni).TypeHandle);
			Borland.Delphi.Units.System.__na72c6c8fc57917a5275fac75(new _FinalizeHandler(OraConnectionPoolUni.Finalization));
	
			InitializeUnit();
		}
		
		internal static void SetParameters(TOCIConnection Connection, TOraConnectionParameters Parameters)
		{
			// The call style changes only when the possible styles are not exactly OCI80: UseOCI7
			// forces OCI73, otherwise the global OraCallUni.OCICallStyle applies. With OCI80 the
			// connection keeps the style it already has.
			if (OraCallUni.PossibleOCICallStyles != TOCICallStyleSet.OCI80)
			{if (Parameters.UseOCI7)
			{
				Connection.SetOCICallStyle(TOCICallStyle.OCI73);
			}
			else
			{
				Connection.SetOCICallStyle(OraCallUni.OCICallStyle);
			}}
			
			// Each parameter goes to the connection under its own numeric property id; Connection
			// is used without a null check, so it must already exist.
			Connection.SetProp(1008, Parameters.ConnectMode);
			Connection.SetProp(1043, Parameters.Direct);
			Connection.SetProp(1042, Parameters.HomeName);
			Connection.SetProp(1023, Parameters.UseUnicode);
			Connection.SetProp(1033, Parameters.StatementCache);
			Connection.SetProp(1034, Parameters.StatementCacheSize);
			Connection.SetProp(1031, Parameters.ConnectionTimeout);
			Connection.SetProp(1045, Parameters.OptimizerMode);
			Connection.SetProp(1044, Parameters.ClientIdentifier);
			Connection.SetProp(1047, Parameters.Schema);
			// The handler is assigned, not wrapped, so the connection reports errors straight to
			// the parameters' OnError.
			Connection.OnError = Parameters.OnError;
		}
		
		public static void Finalization()
		{
			ConnectionPoolManager.Free();
			ConnectionPoolManager = null;
			LockPoolManagerCreate.Free();
		}
	
		public static void InitializeUnit()
		{
			ConnectionPoolManager = null;
			LockPoolManagerCreate = new TCriticalSection();
		}
	
		/// <summary>
		/// Private class with one field per listed pooling type; nothing in the class reads them.
		/// </summary>
		private class ReferencedTypes
		{ 
			private TOraPoolingType TOraPoolingType;
			private TOraConnectionParameters TOraConnectionParameters;
			private TOraLocalConnectionPool TOraLocalConnectionPool;
			private TOraOCIConnectionPool TOraOCIConnectionPool;
			private TOraMTSConnectionPool TOraMTSConnectionPool;
			private TOraConnectionPoolManager TOraConnectionPoolManager;
		}
	}
}

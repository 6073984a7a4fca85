/*
 * Supplies meta classes for the InterBase connection pool types. The pool manager's class-level
 * GetConnection creates one shared manager on first use and sends every request to it. The other
 * two meta classes just build local pools and connection parameter objects. The shared manager
 * lives in Units.IBCConnectionPoolUni.ConnectionPoolManager and is created only while
 * LockPoolManagerCreate is entered.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Devart.Dac;
using Devart.IbDac;
namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCConnectionPoolUni")]
public partial class TIBCConnectionPoolManager : Devart.Dac.TCRConnectionPoolManager {

	
	new public partial class MetaTIBCConnectionPoolManager : Devart.Dac.TCRConnectionPoolManager.__ne4579be4414b73b1e1eac582 {
		public MetaTIBCConnectionPoolManager() : base() {
			FInstanceTypeHandle = typeof(TIBCConnectionPoolManager).TypeHandle;
			FClassParent = Devart.Dac.TCRConnectionPoolManager.__ne4579be4414b73b1e1eac582.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTIBCConnectionPoolManager() {
			@__instance = new TIBCConnectionPoolManager.MetaTIBCConnectionPoolManager();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCConnectionPoolManager).TypeHandle);
		}
		/// <summary>
		/// Returns a connection from the shared manager, not from the meta object it is called on.
		/// The first caller creates that manager and fixes its SQLMonitorClass. Example: a first
		/// call with monitor class A and a later call with B both use the manager set up with A.
		/// </summary>
		public override Devart.Dac.TCRConnection GetConnection(Devart.Dac.TCRConnectionParameters ConnectionParameters, [Borland.Delphi.TAliasType(typeof(Devart.Dac.TCustomDASQLMonitor.__n9dce901959942ea2cc607288))] Devart.Dac.TCustomDASQLMonitor.__n9dce901959942ea2cc607288 SQLMonitorClass) {
			Units.IBCConnectionPoolUni.LockPoolManagerCreate.Enter();
			try {
				if (!(Devart.IbDac.Units.IBCConnectionPoolUni.ConnectionPoolManager != null)) {
					Devart.IbDac.Units.IBCConnectionPoolUni.ConnectionPoolManager = new TIBCConnectionPoolManager();
					Devart.IbDac.Units.IBCConnectionPoolUni.ConnectionPoolManager.SQLMonitorClass = SQLMonitorClass;
				}
			}
			finally {
				// Leave is in finally, so the lock is released even if construction or the setter
				// throws. Because the field is assigned only after the constructor returns, a
				// failed construction leaves it null and the next caller tries again.
				Units.IBCConnectionPoolUni.LockPoolManagerCreate.Leave();
			}
			// Only creation is done inside the lock; this InternalGetConnection call runs after
			// Leave, using the manager that this call or an earlier one stored.
			return Devart.IbDac.Units.IBCConnectionPoolUni.ConnectionPoolManager.InternalGetConnection(ConnectionParameters);
		}
		public virtual object __n44d8890f883820620ec58307() {
			return new TIBCConnectionPoolManager();
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCConnectionPoolUni")]
public partial class TIBCLocalConnectionPool : Devart.Dac.TCRLocalConnectionPool {

	
	new public partial class MetaTIBCLocalConnectionPool : Devart.Dac.TCRLocalConnectionPool.__n964de598c86efd60596b4fe6 {
		public MetaTIBCLocalConnectionPool() : base() {
			FInstanceTypeHandle = typeof(TIBCLocalConnectionPool).TypeHandle;
			FClassParent = Devart.Dac.TCRLocalConnectionPool.__n964de598c86efd60596b4fe6.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTIBCLocalConnectionPool() {
			@__instance = new TIBCLocalConnectionPool.MetaTIBCLocalConnectionPool();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCLocalConnectionPool).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307(Devart.Dac.TCRConnectionPoolManager Manager, Devart.Dac.TCRConnectionParameters ConnectionParameters) {
			return new TIBCLocalConnectionPool(Manager, ConnectionParameters);
		}
	}

}

}

namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCConnectionPoolUni")]
public partial class TIBCConnectionParameters : Devart.Dac.TCRConnectionParameters {

	
	new public partial class MetaTIBCConnectionParameters : Devart.Dac.TCRConnectionParameters.__ne3604efe6709e875c5cba322 {
		public MetaTIBCConnectionParameters() : base() {
			FInstanceTypeHandle = typeof(TIBCConnectionParameters).TypeHandle;
			FClassParent = Devart.Dac.TCRConnectionParameters.__ne3604efe6709e875c5cba322.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTIBCConnectionParameters() {
			@__instance = new TIBCConnectionParameters.MetaTIBCConnectionParameters();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCConnectionParameters).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307() {
			return new TIBCConnectionParameters();
		}
	}

}

}

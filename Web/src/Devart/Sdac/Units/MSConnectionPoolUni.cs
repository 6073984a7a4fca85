/*
 * Holds the shared connection pool manager and the critical section that guards its creation as
 * static fields. Both are set up when the class is first used and torn down by Finalization.
 */
using Borland.Vcl;
using Borland.Vcl.Design;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using Borland.Delphi;
using Borland.Common;
using Devart.Dac.Units;
namespace Devart.Sdac.Units {
  public sealed class MSConnectionPoolUni {
    /// <summary>
    /// Stays null until code outside this class creates it. Finalization frees it and resets it to
    /// null.
    /// </summary>
    internal static TMSConnectionPoolManager ConnectionPoolManager=null;
    internal static TCriticalSection LockPoolManagerCreate=null;
    #region Class Constructor

    static MSConnectionPoolUni() {
      // Finalization is passed to the System unit routine as a finalize handler before
      // Initialization runs. This means teardown is wired up before the critical section exists.
      Borland.Delphi.Units.System.__na72c6c8fc57917a5275fac75(new Borland.Delphi._FinalizeHandler(Finalization));
      Initialization();
    }

    #endregion

    #region Private

    public static void Finalization() {
      // The manager is freed before the lock. Only the manager field is reset to null afterwards.
      ConnectionPoolManager.Free();
      ConnectionPoolManager = null;
      LockPoolManagerCreate.Free();
    }

    public static void Initialization() {
      ConnectionPoolManager = null;
      // Only the critical section is built here. The manager itself is not created in this class.
      LockPoolManagerCreate = new TCriticalSection();
    }

    #endregion

    #region Types

    private class UnitTypes {
      public TMSConnectionParameters TMSConnectionParameters=null;
      public TMSLocalConnectionPool TMSLocalConnectionPool=null;
      public TMSConnectionPoolManager TMSConnectionPoolManager=null;
    }

    #endregion
  } // class MSConnectionPoolUni
} // namespace Devart.Sdac.Units

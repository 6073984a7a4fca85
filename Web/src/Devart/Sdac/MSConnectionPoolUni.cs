/*
 * Supplies SQL Server connection pooling by plugging into the shared pool framework. The manager's
 * factory method creates a local pool for each set of connection parameters. That pool's connector
 * factory builds a new OLE DB connection from those parameters and connects it before returning
 * it. The static Clear works on the module-level manager only when one exists.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Sdac.Units;


namespace Devart.Sdac
{
  [Borland.Delphi.TUnitNameAttribute("Devart.Sdac.MSConnectionPoolUni")]
  public partial class TMSConnectionPoolManager : TCRConnectionPoolManager
  {
    /// <summary>
    /// Factory hook that the base manager calls to create a pool for a given parameter set; each
    /// pool is bound back to this manager.
    /// </summary>
    protected internal override TCRConnectionPool CreateCRConnectionPool(TCRConnectionParameters ConnectionParameters)
    {
      return new TMSLocalConnectionPool(this, ConnectionParameters);
    }

    /// <summary>
    /// Does nothing when no manager has been created yet, so it is safe to call before any pooled
    /// connection exists.
    /// </summary>
    public static void Clear()
    {
      if (MSConnectionPoolUni.ConnectionPoolManager != null)
        MSConnectionPoolUni.ConnectionPoolManager.InternalClear();
    }
  }


  [Borland.Delphi.TUnitNameAttribute("Devart.Sdac.MSConnectionPoolUni")]
  public partial class TMSLocalConnectionPool : TCRLocalConnectionPool
  {
    public TMSLocalConnectionPool(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters)
      : base(Manager, ConnectionParameters)
    {
    }

    /// <summary>
    /// Returns an already connected connection; every "as" cast requires ConnectionParameters to be
    /// a TMSConnectionParameters, or the property reads fail with a null reference.
    /// </summary>
    protected internal override TCRConnection CreateNewConnector()
    {
      TCRConnection Result;
      Result = new TOLEDBConnection();
      Result.SetProp(38, (this.ConnectionParameters as TMSConnectionParameters).Database);
      Result.SetProp(1002, (this.ConnectionParameters as TMSConnectionParameters).Authentication);
      Result.SetProp(1028, (this.ConnectionParameters as TMSConnectionParameters).Provider);
      Result.SetProp(1016, (this.ConnectionParameters as TMSConnectionParameters).QuotedIdentifier);
      Result.SetProp(1017, (this.ConnectionParameters as TMSConnectionParameters).Language);
      Result.SetProp(1018, (this.ConnectionParameters as TMSConnectionParameters).Encrypt);
      Result.SetProp(1030, (this.ConnectionParameters as TMSConnectionParameters).PersistSecurityInfo);
      Result.SetProp(1026, (this.ConnectionParameters as TMSConnectionParameters).AutoTranslate);
      Result.SetProp(1019, (this.ConnectionParameters as TMSConnectionParameters).NetworkLibrary);
      Result.SetProp(1023, (this.ConnectionParameters as TMSConnectionParameters).ApplicationName);
      Result.SetProp(1024, (this.ConnectionParameters as TMSConnectionParameters).WorkstationID);
      Result.SetProp(1020, (this.ConnectionParameters as TMSConnectionParameters).PacketSize);
      // The error handler and the transaction isolation level are set before connecting, so they
      // apply from the first round trip.
      Result.OnError = base.ConnectionParameters.OnError;
      Result.GetInternalTransaction().SetProp(35, (this.ConnectionParameters as TMSConnectionParameters).IsolationLevel);
      // StartWait and StopWait are paired through finally, so the wait state ends even when
      // setting credentials or Connect throws.
      MemData.StartWait();
      try
      {
        Result.SetUsername(base.ConnectionParameters.Username);
        Result.SetPassword(base.ConnectionParameters.Password);
        Result.SetServer(base.ConnectionParameters.Server);
        Result.Connect("");
      }
      finally
      {
        MemData.StopWait();
      }
      return Result;
    }
  }
}

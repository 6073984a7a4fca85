/*
 * Supplies MySQL connections to a connection pool. The pool manager creates a
 * TMyLocalConnectionPool for a given set of TCRConnectionParameters. That pool opens each new
 * TMySQLConnection by copying the MySQL-specific settings onto it, then the credentials and
 * server, and then connecting. A connection that fails at any step is freed before the exception
 * propagates, so a connector is returned only after Connect has completed without throwing. The
 * static constructors make the MyConnectionPoolUni type initialize first, which Clear relies on
 * because it reads that type's ConnectionPoolManager.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Classes;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac.Units;
using Devart.Dac;
using Devart.MyDac;
using Devart.MyDac.Units;

namespace Devart.MyDac
{
  [TUnitName("Devart.MyDac.MyConnectionPoolUni")]
  public partial class TMyConnectionPoolManager : TCRConnectionPoolManager
  {
    protected internal override Devart.Dac.TCRConnectionPool CreateCRConnectionPool(Devart.Dac.TCRConnectionParameters ConnectionParameters)
    {
      Devart.Dac.TCRConnectionPool Result = null;
      Result = new TMyLocalConnectionPool(this, ConnectionParameters);
      return Result;
    }

    public static void Clear()
    {
      // When no manager has been created there is nothing to clear, so the call does nothing.
      if (MyConnectionPoolUni.ConnectionPoolManager != null)
        MyConnectionPoolUni.ConnectionPoolManager.InternalClear();
    }

    #region Init

    static TMyConnectionPoolManager()
    {
      // Runs the MyConnectionPoolUni static constructor before this class is used, so the state it
      // sets up is already in place.
      RuntimeHelpers.RunClassConstructor(typeof(MyConnectionPoolUni).TypeHandle);
    }

    #endregion Init
  }

  [TUnitName("Devart.MyDac.MyConnectionPoolUni")]
  public partial class TMyLocalConnectionPool : TCRLocalConnectionPool
  {
    public TMyLocalConnectionPool(Devart.Dac.TCRConnectionPoolManager Manager, Devart.Dac.TCRConnectionParameters ConnectionParameters)
      : base(Manager, ConnectionParameters)
    {
    }

    protected internal override Devart.Dac.TCRConnection CreateNewConnector()
    {
      Devart.Dac.TCRConnection Result = null;
      Devart.MyDac.TMySQLConnection connection = new TMySQLConnection();
      try
      {
        // Each `as` cast yields null if the parameters are not TMyConnectionParameters; the
        // resulting NullReferenceException lands in the catch below, which frees the connection.
        connection.SetProp(38, (ConnectionParameters as TMyConnectionParameters).Database);  // Database
        connection.SetProp(1001, (ConnectionParameters as TMyConnectionParameters).ConnectionTimeout);  // ConnectionTimeout
        connection.SetProp(39, (ConnectionParameters as TMyConnectionParameters).Port);  // Port
        connection.SetProp(1030, (ConnectionParameters as TMyConnectionParameters).Embedded);  // Embedded
        connection.SetProp(1031, (ConnectionParameters as TMyConnectionParameters).Direct);  // Direct
        connection.SetProp(1007, (ConnectionParameters as TMyConnectionParameters).Compress);  // Compress
        connection.SetProp(1018, (ConnectionParameters as TMyConnectionParameters).UseUnicode);  // UseUnicode
        connection.SetProp(1009, (ConnectionParameters as TMyConnectionParameters).Charset);  // Charset
        // The Protocol enum is passed as its byte-sized ordinal, widened to Int32.
        connection.SetProp(1011, (Int32)(Byte)(ConnectionParameters as TMyConnectionParameters).Protocol);  // Protocol
        connection.IOHandler = ConnectionParameters.IOHandler;
        connection.HttpOptions = ConnectionParameters.HttpOptions;
        connection.SetProp(1020, (ConnectionParameters as TMyConnectionParameters).SSL_Chipher);  // SSL_Cipher
        connection.SetProp(1021, (ConnectionParameters as TMyConnectionParameters).SSL_CA);  // SSL_CA
        connection.SetProp(1022, (ConnectionParameters as TMyConnectionParameters).SSL_Key);  // SSL_Key
        connection.SetProp(1023, (ConnectionParameters as TMyConnectionParameters).SSL_Cert);  // SSL_Cert
        connection.SetProp(1019, (ConnectionParameters as TMyConnectionParameters).EmbParams.Text);  // EmbParams
        connection.OnError = ConnectionParameters.OnError;
        // StopWait sits in the finally so that StartWait and StopWait stay paired even when the
        // connect throws.
        MemData.StartWait();
        try
        {
          // Credentials and server are set only after all the options, right before Connect uses
          // them.
          connection.SetUsername(ConnectionParameters.Username);
          connection.SetPassword(ConnectionParameters.Password);
          connection.SetServer(ConnectionParameters.Server);
          connection.Connect("");
        }
        finally
        {
          MemData.StopWait();
        }
      }
      catch
      {
        // Frees the partly configured connection and rethrows the original exception, so nothing
        // leaks and the caller sees the real error.
        connection.Free();
        throw;
      }
      Result = connection;
      return Result;
    }

    #region Init

    static TMyLocalConnectionPool()
    {
      // Runs the MyConnectionPoolUni static constructor before this class is used.
      RuntimeHelpers.RunClassConstructor(typeof(MyConnectionPoolUni).TypeHandle);
    }

    #endregion Init
  }
}

/*
 * Registers the SQL Server provider, via TSQLServerUniProvider.aen, in the UniDAC provider list
 * and fills two name-to-text tables. MSFunctions maps function names to SQL Server templates with
 * %s placeholders, and MSMacros maps macro names to SQL Server values. The static constructor
 * passes Finalization on as a finalize handler before running Initialization. Finalization
 * unregisters the provider and frees both lists. RegisterComponent separately puts the provider on
 * the "UniDAC Providers" palette page.
 */
using Borland.Vcl;
using Borland.Vcl.Design;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using Borland.Delphi;
using Borland.Common;
using Devart.Dac.Units;
using Devart.UniDac.Units;
namespace Devart.UniDac.SQLServer.Units {
  public sealed class SQLServerUniProvider {
    /// <summary>
    /// In each entry the string is the name and the object holds the template. The %s markers take
    /// the arguments in order.
    /// </summary>
    internal static TStringList MSFunctions=null;
    internal static TStringList MSMacros=null;
    #region Class Constructor

    static SQLServerUniProvider() {
      Borland.Delphi.Units.System.__na72c6c8fc57917a5275fac75(new Borland.Delphi._FinalizeHandler(Finalization));
      Initialization();
    }

    #endregion

    #region Private
    public static void RegisterComponent() {
      Classes.RegisterComponents("UniDAC Providers",new __na21253d601aa31a4612b438b[]{
        TSQLServerUniProvider.aen
      });
    }

    public static void Finalization() {
      // The provider is unregistered before the lists it pairs with are freed.
      UniProvider.UniProviders.UnRegisterProvider(TSQLServerUniProvider.aen);
      MSFunctions.Free();
      MSMacros.Free();
    }

    public static void Initialization() {
      UniProvider.UniProviders.RegisterProvider(TSQLServerUniProvider.aen);
      MSFunctions=new TStringList();
      // USER has no placeholder, so it becomes the bare keyword and takes no arguments.
      MSFunctions.AddObject("USER","USER");
      MSFunctions.AddObject("CHAR_LENGTH","LEN(%s)");
      MSFunctions.AddObject("LOCATE","CHARINDEX(%s, %s)");
      MSFunctions.AddObject("SUBSTRING","SUBSTRING(%s, %s, %s)");
      // CONCAT takes exactly two arguments, so a and b become a + b.
      MSFunctions.AddObject("CONCAT","%s + %s");
      MSFunctions.AddObject("CHAR","CHAR(%s)");
      // RTRIM runs inside LTRIM, so ' ab ' becomes 'ab'.
      MSFunctions.AddObject("TRIM","LTRIM(RTRIM(%s))");
      // A third ROUND argument of 1 truncates instead of rounding, so ROUND(2.789, 1, 1) gives
      // 2.7.
      MSFunctions.AddObject("TRUNCATE","ROUND(%s, %s, 1)");
      MSFunctions.AddObject("CEILING","CEILING(%s)");
      MSFunctions.AddObject("CURRENT_DATE","GETDATE()");
      MSFunctions.AddObject("YEAR","YEAR(%s)");
      MSFunctions.AddObject("MONTH","MONTH(%s)");
      MSFunctions.AddObject("DAY","DAY(%s)");
      MSFunctions.AddObject("DATEDIFF","DATEDIFF(%s, %s, %s)");
      MSFunctions.AddObject("DATEADD","DATEADD(%s, %s, %s)");
      // All three literal forms, like TODATE, convert to DATETIME the same way.
      MSFunctions.AddObject("__DATE_TIME_LITERAL","CONVERT(DATETIME, %s)");
      MSFunctions.AddObject("__DATE_LITERAL","CONVERT(DATETIME, %s)");
      MSFunctions.AddObject("__TIME_LITERAL","CONVERT(DATETIME, %s)");
      MSFunctions.AddObject("TODATE","CONVERT(DATETIME, %s)");
      MSFunctions.AddObject("TONUMBER","CONVERT(FLOAT(53), %s)");
      // Style 20 formats dates as yyyy-mm-dd hh:mi:ss.
      MSFunctions.AddObject("TOCHAR","CONVERT(VARCHAR, %s, 20)");
      MSMacros=new TStringList();
      MSMacros.AddObject("PROVIDER","SQL Server");
      MSMacros.AddObject("SQLSERVER","");
      MSMacros.AddObject("DATETIME","DATETIME");
      // DOUBLE maps to FLOAT(53), the same type TONUMBER converts to.
      MSMacros.AddObject("DOUBLE","FLOAT(53)");
      MSMacros.AddObject("VARCHAR","VARCHAR");
    }
    #endregion

    #region Types

    private class UnitTypes {
      public TSQLServerUniProvider TSQLServerUniProvider=null;
      public TMSConnectDialogService TMSConnectDialogService=null;
      public TMSSqlFormatter TMSSqlFormatter=null;
    }

    #endregion
  } // class SQLServerUniProvider
} // namespace Devart.UniDac.SQLServer.Units

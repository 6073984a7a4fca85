using Borland.Delphi.Internal;
using Borland.Delphi.System;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Delphi;
using Devart.Dac;
using Devart.Dac.TCRConnection;
using Devart.Dac.TCRTransaction;
using Devart.Dac.TLoadHelper;
using Devart.Dac.TSchemaInfo;
using Devart.Dac.TCRAlerter;
using Devart.Dac.TCRLoader;
using Devart.Dac.TDADataSetService;
using Devart.Dac.TDAScriptProcessor;
using Devart.Dac.TDADumpProcessor;
using Devart.Dac.TCRBackup;
using Devart.Dac.TDataTypesMap;
using Devart.Dac.TSQLGenerator;
using Devart.Dac.TCRConnectionParameters;
using Devart.Dac.TCRConnectionPoolManager;
using Devart.Dac.TCRCommand;
using Devart.Dac.TCRRecordSet;
using Devart.Dac.TCRMetaData;
using Devart.Dac.TDAScanner;
using Devart.Dac.TDataSchemaInfo;
using Devart.Dac.TConnectDialogService;
using Devart.Dac.TCRServerEnumerator;
using Borland.Vcl.Classes;
using Devart.IbDac;
using Devart.Dac.Units;
using Devart.IbDac.Units;


namespace Devart.IbDac
{
  /// <summary>
  /// The server enumerator class that the InterBase provider returns from GetServerEnumeratorClass.
  /// </summary>
  [TUnitNameAttribute("Devart.IbDac.IBCServicesUni")]
  public class TIBCServerEnumerator : TCRServerEnumerator{
    /// <summary>
    /// Runs the unit's class constructor so that the IBCServicesUni unit is initialized before the
    /// enumerator is used.
    /// </summary>
    static TIBCServerEnumerator() {
      RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCServicesUni).TypeHandle);
    }
    
    public TIBCServerEnumerator()
      :       base() {
    }
  }
}

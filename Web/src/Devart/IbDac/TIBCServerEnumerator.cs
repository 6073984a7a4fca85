/*
 * Gives the InterBase services unit a server enumerator class that adds no members to
 * TCRServerEnumerator. Its static constructor runs the IBCServicesUni unit's type initializer
 * before this class is first used.
 */
using Borland.Delphi.Internal;
using Borland.Delphi.System;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Delphi;
using Devart.Dac;
using static Devart.Dac.TCRConnection;
using static Devart.Dac.TCRTransaction;
using static Devart.Dac.TCRAlerter;
using static Devart.Dac.TCRLoader;
using static Devart.Dac.TDADataSetService;
using static Devart.Dac.TDAScriptProcessor;
using static Devart.Dac.TDADumpProcessor;
using static Devart.Dac.TDataTypesMap;
using static Devart.Dac.TCRConnectionParameters;
using static Devart.Dac.TCRConnectionPoolManager;
using static Devart.Dac.TCRCommand;
using static Devart.Dac.TCRRecordSet;
using static Devart.Dac.TCRMetaData;
using static Devart.UniDac.TConnectDialogService;
using static Devart.Dac.TCRServerEnumerator;
using Borland.Vcl.Classes;
using Devart.IbDac;
using Devart.Dac.Units;
using Devart.IbDac.Units;


namespace Devart.IbDac
{
  [TUnitNameAttribute("Devart.IbDac.IBCServicesUni")]
  public partial class TIBCServerEnumerator : TCRServerEnumerator{
    /// <summary>
    /// RunClassConstructor runs the unit class's static constructor before any instance is built or
    /// any static member here is touched, and the runtime runs it at most once however often this
    /// line is reached.
    /// </summary>
    static TIBCServerEnumerator() {
      RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCServicesUni).TypeHandle);
    }
    
    /// <summary>
    /// Adds nothing to the base construction.
    /// </summary>
    public TIBCServerEnumerator()
      :       base() {
    }
  }
}

/*
 * Makes the InterBase provider for UniDAC by overriding TUniProvider's hooks with fixed InterBase
 * answers. The capability flags and class-reference getters return constants. The parameter-object
 * pair accepts only blob and memo types. SetObjectProps presets a few numeric properties on
 * connections and record sets before the base applies the rest. The four option lists are each
 * built on the first request and cached in the inherited F*Options fields. Each option pairs a
 * name with a numeric code, the class references it applies to and a default value.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Devart.UniDac;
using Devart.Dac;
using static Devart.Dac.TSQLParser;
using static Devart.Dac.TCRConnectionParameters;
using static Devart.Dac.TCRConnectionPoolManager;
using static Devart.Dac.TCRConnection;
using static Devart.Dac.TCRCommand;
using static Devart.Dac.TCRRecordSet;
using static Devart.Dac.TDADataSetService;
using static Devart.Dac.TDAScriptProcessor;
using static Devart.Dac.TCRLoader;
using static Devart.Dac.TCRAlerter;
using static Devart.Dac.TDADumpProcessor;
using static Devart.Dac.TCRMetaData;
using static Devart.UniDac.TConnectDialogService;
using static Devart.Dac.TDataTypesMap;
using static Devart.UniDac.TUniSqlFormatter;
using Borland.Delphi.Internal;
using Devart.UniDac.Units;
using Devart.UniDac.InterBase;
using Devart.IbDac;
using Devart.Dac.Units;
// The class references the overrides return, under the names of the base's virtual methods.
using __n38cd6fa4204e93bd06eda00f = Devart.Dac.TSQLParser.MetaTSQLParser;
using __ne3604efe6709e875c5cba322 = Devart.Dac.TCRConnectionParameters.MetaTCRConnectionParameters;
using __ne4579be4414b73b1e1eac582 = Devart.Dac.TCRConnectionPoolManager.MetaTCRConnectionPoolManager;
using __nbc6aaa1ce336c8605f8503d2 = Devart.Dac.TCRConnection.MetaTCRConnection;
using __n034ef829da5dfc445c8af38e = Devart.Dac.TCRServerEnumerator.MetaTCRServerEnumerator;
using __n06d4a1f28db97cde30976b5c = Devart.Dac.TCRTransaction.MetaTCRTransaction;
using __ne24cc889a3b1db99dd7c14a1 = Devart.Dac.TCRCommand.MetaTCRCommand;
using __na904367952fb923b78345f4c = Devart.Dac.TCRRecordSet.MetaTCRRecordSet;
using __ne518c55cab910aed6b8122cc = Devart.Dac.TDADataSetService.MetaTDADataSetService;
using __n76f899849937bfded546ffbd = Devart.Dac.TDAScriptProcessor.MetaTDAScriptProcessor;
using __n4f88db26331223b8bb22fbce = Devart.Dac.TCRLoader.MetaTCRLoader;
using __nc8bc9eeedaf92dd69a64467f = Devart.Dac.TCRAlerter.MetaTCRAlerter;
using __nc782fc9b3c07a4acd7b2fbc0 = Devart.Dac.TDADumpProcessor.MetaTDADumpProcessor;
using __n7db3de2d99b57bcf7c9630dc = Devart.Dac.TCRMetaData.MetaTCRMetaData;
using __n011865f4e060b485209eeffc = Devart.UniDac.TConnectDialogService.MetaTConnectDialogService;
using __n5ec1a0dd4ae8e5508c74ec5e = Devart.Dac.TDataTypesMap.MetaTDataTypesMap;
using __n2afd33a463d392b22db95699 = Devart.UniDac.TUniSqlFormatter.MetaTUniSqlFormatter;


namespace Devart.UniDac.InterBase
{
  [TUnitNameAttribute("Devart.UniDac.InterBase.InterBaseUniProvider")]
  public partial class TInterBaseUniProvider: TUniProvider{
    /// <summary>
    /// The capability answers read no state, so each call returns the same value.
    /// </summary>
    public override bool IsDatabaseSupported() {
      return true;
    }
    
    public override bool IsDataSetNeedTransaction() {
      return true;
    }
    
    /// <summary>
    /// This is the only capability answer here that is false.
    /// </summary>
    public override bool IsInOutParamSupported() {
      return false;
    }
    
    public override bool NeedRecreateProcCall() {
      return true;
    }
    
    [return: TAliasType(typeof(__n38cd6fa4204e93bd06eda00f))]
    public override __n38cd6fa4204e93bd06eda00f GetParserClass() {
      return TIBCParser.jc.aff;
    }
    
    [return: TAliasType(typeof(__ne3604efe6709e875c5cba322))]
    public override __ne3604efe6709e875c5cba322 GetConnectionParametersClass() {
      return TIBCConnectionParameters.jv.afy;
    }
    
    [return: TAliasType(typeof(__ne4579be4414b73b1e1eac582))]
    public override __ne4579be4414b73b1e1eac582 GetConnectionPoolingManagerClass() {
      return TIBCConnectionPoolManager.jt.afw;
    }
    
    [return: TAliasType(typeof(__nbc6aaa1ce336c8605f8503d2))]
    public override __nbc6aaa1ce336c8605f8503d2 GetConnectionClass() {
      return TGDSConnection.je.afh;
    }
    
    [return: TAliasType(typeof(__n034ef829da5dfc445c8af38e))]
    public override __n034ef829da5dfc445c8af38e GetServerEnumeratorClass() {
      // The enumerator returned here is the TIBCServerEnumerator type, which adds nothing to its
      // base.
      return TIBCServerEnumerator.jx.aga;
    }
    
    [return: TAliasType(typeof(__n06d4a1f28db97cde30976b5c))]
    public override __n06d4a1f28db97cde30976b5c GetTransactionClass() {
      return TGDSTransaction.jj.afm;
    }
    
    [return: TAliasType(typeof(__ne24cc889a3b1db99dd7c14a1))]
    public override __ne24cc889a3b1db99dd7c14a1 GetCommandClass() {
      return TGDSCommand.ja.afd;
    }
    
    [return: TAliasType(typeof(__na904367952fb923b78345f4c))]
    public override __na904367952fb923b78345f4c GetRecordSetClass() {
      return TGDSRecordSet.jg.afj;
    }
    
    [return: TAliasType(typeof(__ne518c55cab910aed6b8122cc))]
    public override __ne518c55cab910aed6b8122cc GetDataSetServiceClass() {
      return TCustomIBCDataSetService.jy.agb;
    }
    
    [return: TAliasType(typeof(__n76f899849937bfded546ffbd))]
    public override __n76f899849937bfded546ffbd GetScriptProcessorClass() {
      // This script processor class is not the class that the AutoDDL option in GetScriptOptions
      // is registered for.
      return TUniIBCScriptProcessor.kb.age;
    }
    
    [return: TAliasType(typeof(__n4f88db26331223b8bb22fbce))]
    public override __n4f88db26331223b8bb22fbce GetLoaderClass() {
      return TGDSLoader.kd.agg;
    }
    
    [return: TAliasType(typeof(__nc8bc9eeedaf92dd69a64467f))]
    public override __nc8bc9eeedaf92dd69a64467f GetAlerterClass() {
      return TGDSAlerter.iz.afc;
    }
    
    [return: TAliasType(typeof(__nc782fc9b3c07a4acd7b2fbc0))]
    public override __nc782fc9b3c07a4acd7b2fbc0 GetDumpProcessorClass() {
      return TCustomIBCDumpProcessor.kf.agi;
    }
    
    [return: TAliasType(typeof(__n7db3de2d99b57bcf7c9630dc))]
    public override __n7db3de2d99b57bcf7c9630dc GetMetaDataClass() {
      return TGDSMetaData.kg.agj;
    }
    
    [return: TAliasType(typeof(__n011865f4e060b485209eeffc))]
    public override __n011865f4e060b485209eeffc GetConnectDialogServiceClass() {
      return TIBCConnectDialogService.kh.agk;
    }
    
    [return: TAliasType(typeof(__n5ec1a0dd4ae8e5508c74ec5e))]
    public override __n5ec1a0dd4ae8e5508c74ec5e GetDataTypesMap() {
      // This method has no Class suffix, but like the others it returns a class reference rather
      // than an instance.
      return TCustomIBCDataTypesMap.ki.agl;
    }
    
    [return: TAliasType(typeof(__n2afd33a463d392b22db95699))]
    public override __n2afd33a463d392b22db95699 GetSqlFormatterClass() {
      return TIBCSqlFormatter.kj.agm;
    }
    
    [return: TAliasType(typeof(__na21253d601aa31a4612b438b))]
    public override __na21253d601aa31a4612b438b GetParamObjectClass(TDAParam Param) {
      // Gives the class for a parameter's object value. Only ftBlob, ftMemo and ftWideMemo map to
      // the TIBCBlob class, and any other data type throws. For example, an ftMemo parameter
      // yields the TIBCBlob class and an ftString parameter raises. The cases must stay the same
      // as in CreateParamObject.
      __na21253d601aa31a4612b438b Result;
      
      switch(Param.DataType) {
        case TFieldType.ftBlob:
        case TFieldType.ftMemo:
        case TFieldType.ftWideMemo:
          Result = TIBCBlob.ji.afl;
          break;
        default:
          // The message comes from the DAConsts lookup with the SUnknownDataType key, and no class
          // reference is returned.
          throw new Exception(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SUnknownDataType"));
      }
      
      return Result;
    }
    
    public override TSharedObject CreateParamObject(TDAParam Param) {
      // Builds a new TIBCBlob with two null constructor arguments on each call, for the same three
      // data types that GetParamObjectClass accepts. Other types throw the same unknown-data-type
      // exception.
      TSharedObject Result;
      
      switch(Param.DataType) {
        case TFieldType.ftBlob:
        case TFieldType.ftMemo:
        case TFieldType.ftWideMemo:
          Result = new TIBCBlob(null, null);
          break;
        default:
          throw new Exception(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SUnknownDataType"));
      }
      
      return Result;
    }
    
    public override void SetObjectProps(object Obj, TStrings Options, bool SetAllProps) {
      // The is test also matches subclasses of TGDSConnection, so every connection derived from it
      // gets properties 1023 and 1008 set to true.
      if ((Obj is TGDSConnection)) {
        (Obj  as TGDSConnection).SetProp(1023, true);
        (Obj  as TGDSConnection).SetProp(1008, true);
      }
      else 
        if (object.Equals(TObjectHelper.ClassType(Obj), TGDSRecordSet.jg.afj))
          (Obj  as TGDSRecordSet).SetProp(26, true);
      // The provider presets above are applied before the base handles Options and SetAllProps.
      base.SetObjectProps(Obj, Options, SetAllProps);
    }
    
    public override TOptionsList GetConnectionOptions() {
      // Builds the connection option list once, on the first call when the field is still null,
      // and later calls return the same cached list.
      TOptionsList Result;
      
      if (FConnectionOptions == null) {
        // The list is labelled with the GetProviderName result obtained for this instance.
        FConnectionOptions = new TOptionsList((Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this) as TInterBaseUniProvider.jw).GetProviderName());
        // CharLength and ClientLibrary apply only to the connection class. The other connection
        // options also apply to the connection parameters class.
        FConnectionOptions.Add(new TIntegerOption("CharLength", 1006, new __na21253d601aa31a4612b438b[]{TGDSConnection.je.afh}, (sbyte)0));
        FConnectionOptions.Add(new TStringOption("Charset", 1001, new __na21253d601aa31a4612b438b[]{TGDSConnection.je.afh, TIBCConnectionParameters.jv.afy}, ""));
        FConnectionOptions.Add(new TStringOption("Role", 1003, new __na21253d601aa31a4612b438b[]{TGDSConnection.je.afh, TIBCConnectionParameters.jv.afy}, ""));
        FConnectionOptions.Add(new TBooleanOption("UseUnicode", 1002, new __na21253d601aa31a4612b438b[]{TGDSConnection.je.afh, TIBCConnectionParameters.jv.afy}, false));
        // SQLDialect defaults to 3, and UseUnicode defaults to false.
        FConnectionOptions.Add(new TIntegerOption("SQLDialect", 1005, new __na21253d601aa31a4612b438b[]{TGDSConnection.je.afh, TIBCConnectionParameters.jv.afy}, (sbyte)3));
        FConnectionOptions.Add(new TStringOption("ClientLibrary", 1022, new __na21253d601aa31a4612b438b[]{TGDSConnection.je.afh}, ""));
        // Protocol is an enumerated option over _TIBCProtocol with _TCP as its default.
        FConnectionOptions.Add(new TEnumeratorOption("Protocol", 1024, new __na21253d601aa31a4612b438b[]{TGDSConnection.je.afh, TIBCConnectionParameters.jv.afy}, _TIBCProtocol._TCP, typeof(_TIBCProtocol)));
      }
      
      Result = FConnectionOptions;
      return Result;
    }
    
    public override TOptionsList GetSQLOptions() {
      // Builds the SQL option list on first use and then reuses the cached one.
      TOptionsList Result;
      
      if (FSQLOptions == null) {
        FSQLOptions = new TOptionsList((Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this) as TInterBaseUniProvider.jw).GetProviderName());
        // DescribeParams uses code 54 for the command class, the same code and default as in the
        // dataset option list.
        FSQLOptions.Add(new TBooleanOption("DescribeParams", 54, new __na21253d601aa31a4612b438b[]{TGDSCommand.ja.afd}, false));
      }
      
      Result = FSQLOptions;
      return Result;
    }
    
    public override TOptionsList GetDataSetOptions() {
      // Built on first use and then cached. The dataset options go to the record set, command or
      // dataset service class depending on which class each one lists.
      TOptionsList Result;
      
      if (FDataSetOptions == null) {
        FDataSetOptions = new TOptionsList((Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this) as TInterBaseUniProvider.jw).GetProviderName());
        FDataSetOptions.Add(new TBooleanOption("FetchAll", 22, new __na21253d601aa31a4612b438b[]{TGDSRecordSet.jg.afj}, false));
        FDataSetOptions.Add(new TBooleanOption("AutoClose", 1009, new __na21253d601aa31a4612b438b[]{TGDSRecordSet.jg.afj}, false));
        FDataSetOptions.Add(new TBooleanOption("FieldsAsString", 50, new __na21253d601aa31a4612b438b[]{TGDSRecordSet.jg.afj}, false));
        FDataSetOptions.Add(new TBooleanOption("DeferredBlobRead", 1015, new __na21253d601aa31a4612b438b[]{TGDSRecordSet.jg.afj}, false));
        // CacheBlobs, StreamedBlobs and CacheArrays apply to the command class. The other blob and
        // array options apply to the record set class.
        FDataSetOptions.Add(new TBooleanOption("CacheBlobs", 1017, new __na21253d601aa31a4612b438b[]{TGDSCommand.ja.afd}, true));
        FDataSetOptions.Add(new TBooleanOption("StreamedBlobs", 1016, new __na21253d601aa31a4612b438b[]{TGDSCommand.ja.afd}, false));
        FDataSetOptions.Add(new TBooleanOption("ComplexArrayFields", 1018, new __na21253d601aa31a4612b438b[]{TGDSRecordSet.jg.afj}, true));
        FDataSetOptions.Add(new TBooleanOption("DeferredArrayRead", 1020, new __na21253d601aa31a4612b438b[]{TGDSRecordSet.jg.afj}, true));
        FDataSetOptions.Add(new TBooleanOption("CacheArrays", 1019, new __na21253d601aa31a4612b438b[]{TGDSCommand.ja.afd}, true));
        // The key generator options apply only to the dataset service class. GeneratorMode
        // defaults to _gmPost, and GeneratorStep defaults to 1.
        FDataSetOptions.Add(new TStringOption("KeyGenerator", 101, new __na21253d601aa31a4612b438b[]{TCustomIBCDataSetService.jy.agb}, ""));
        FDataSetOptions.Add(new TEnumeratorOption("GeneratorMode", 102, new __na21253d601aa31a4612b438b[]{TCustomIBCDataSetService.jy.agb}, _TGeneratorMode._gmPost, typeof(_TGeneratorMode)));
        FDataSetOptions.Add(new TStringOption("GeneratorStep", 103, new __na21253d601aa31a4612b438b[]{TCustomIBCDataSetService.jy.agb}, (sbyte)1));
        FDataSetOptions.Add(new TBooleanOption("BooleanDomainFields", 1021, new __na21253d601aa31a4612b438b[]{TGDSRecordSet.jg.afj}, true));
        // This repeats the DescribeParams entry from GetSQLOptions, so the option is available in
        // both lists.
        FDataSetOptions.Add(new TBooleanOption("DescribeParams", 54, new __na21253d601aa31a4612b438b[]{TGDSCommand.ja.afd}, false));
      }
      
      Result = FDataSetOptions;
      return Result;
    }
    
    public override TOptionsList GetScriptOptions() {
      // Built on first use and then cached, with a single option.
      TOptionsList Result;
      
      if (FScriptOptions == null) {
        FScriptOptions = new TOptionsList((Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this) as TInterBaseUniProvider.jw).GetProviderName());
        // AutoDDL defaults to true and is registered for TCustomIBCScriptProcessor.kc.agf.
        FScriptOptions.Add(new TBooleanOption("AutoDDL", 101, new __na21253d601aa31a4612b438b[]{TCustomIBCScriptProcessor.kc.agf}, true));
      }
      
      Result = FScriptOptions;
      return Result;
    }
    static TInterBaseUniProvider() {
      // This ensures the InterBaseUniProvider unit's static initialization has run before this
      // class is first used.
      RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.InterBase.Units.InterBaseUniProvider).TypeHandle);
    }
    
    /// <summary>
    /// Passes the owning component to the base, which is used when the provider is created as a
    /// component.
    /// </summary>
    public TInterBaseUniProvider(Component AOwner)
      :       base(AOwner) {}
    
    public TInterBaseUniProvider():base() {
    }
  }
}

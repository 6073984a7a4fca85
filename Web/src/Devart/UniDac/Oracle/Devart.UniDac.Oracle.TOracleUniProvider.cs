/*
 * Supplies the Oracle-specific parts of a unified data-access provider. Each Get...Class override
 * hands the shared layer one singleton metaclass from the Oracle layer, so that layer can create
 * connections, commands, recordsets, loaders and the rest without naming Oracle types. For cursor
 * and LOB parameters, GetParamObjectClass reports the object class and CreateParamObject builds
 * the instance, both chosen by the parameter's data type, so the two switches must stay in step.
 * SetObjectProps forces a few numbered properties on connection and command objects before the
 * base runs. The option lists are built on first request and cached in their F...Options fields,
 * so every later call returns the same list.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;
using TSQLParser_IParser = Devart.Dac.TSQLParser.MetaTSQLParser;
using TCRConnectionParameters_ConnectionParametersClass = Devart.Dac.TCRConnectionParameters.MetaTCRConnectionParameters;
using TCRConnectionPoolManager_IConnectionPoolManager = Devart.Dac.TCRConnectionPoolManager.MetaTCRConnectionPoolManager;
using TCRConnection_IConnection = Devart.Dac.TCRConnection.MetaTCRConnection;
using TCRServerEnumerator_ServerEnumeratorClass = Devart.Dac.TCRServerEnumerator.MetaTCRServerEnumerator;
using TCRTransaction_ITransaction = Devart.Dac.TCRTransaction.MetaTCRTransaction;
using TCRCommand_ICommand = Devart.Dac.TCRCommand.MetaTCRCommand;
using TCRRecordSet_IRecordSet = Devart.Dac.TCRRecordSet.MetaTCRRecordSet;
using TDADataSetService_IDADataSetService = Devart.Dac.TDADataSetService.MetaTDADataSetService;
using TDAScriptProcessor_IDAScriptProcessor = Devart.Dac.TDAScriptProcessor.MetaTDAScriptProcessor;
using TCRLoader_ILoader = Devart.Dac.TCRLoader.MetaTCRLoader;
using TCRAlerter_IAlerter = Devart.Dac.TCRAlerter.MetaTCRAlerter;
using TDADumpProcessor_IDADumpProcessor = Devart.Dac.TDADumpProcessor.MetaTDADumpProcessor;
using TCRMetaData_IMetaData = Devart.Dac.TCRMetaData.MetaTCRMetaData;
using TConnectDialogService_IConnectDialogService = Devart.UniDac.TConnectDialogService.MetaTConnectDialogService;
using TDataTypesMap_IDataTypesMap = Devart.Dac.TDataTypesMap.MetaTDataTypesMap;
using TUniSqlFormatter_SqlFormatterClass = Devart.UniDac.TUniSqlFormatter.MetaTUniSqlFormatter;
using TCompressedBlobMeta = Devart.Dac.TCompressedBlob.MetaTCompressedBlob;
using TDBAccessUtilsMeta = Devart.Dac.TDBAccessUtils.MetaTDBAccessUtils;
using Devart.Odac;
using Devart.UniDac;
using TOraParserMeta = Devart.Odac.TOraParser.TOraParserRec;
using TOraConnectionParametersMeta = Devart.Odac.TOraConnectionParameters.MetaTOraConnectionParameters;
using TOraConnectionPoolManagerMeta = Devart.Odac.TOraConnectionPoolManager.MetaTOraConnectionPoolManager;
using TOCIConnectionMeta = Devart.Odac.TOCIConnection.MetaTOCIConnection;
using TOraServerEnumeratorMeta = Devart.Odac.TOraServerEnumerator.MetaTOraServerEnumerator;
using TOCITransactionMeta = Devart.Odac.TOCITransaction.MetaClass;
using TOCICommandMeta = Devart.Odac.TOCICommand.MetaTOCICommand;
using TOCIRecordSetMeta = Devart.Odac.TOCIRecordSet.MetaTOCIRecordSet;
using TCustomOraDataSetServiceMeta = Devart.Odac.TCustomOraDataSetService.TCustomOraDataSetServiceClass;
using TOraScriptProcessorMeta = Devart.Odac.TOraScriptProcessor.TOraScriptProcessorClass;
using TOCILoaderMeta = Devart.Odac.TOCILoader.TOCILoaderClass;
using TCustomOraDumpProcessorMeta = Devart.Odac.TCustomOraDumpProcessor.TCustomOraDumpProcessorClass;
using TOCIAlerterMeta = Devart.Odac.TOCIAlerter.MetaTOCIAlerter;
using TOCIMetaDataMeta = Devart.Odac.TOCIMetaData.TOCIMetaDataClass;
using TOraConnectDialogServiceMeta = Devart.UniDac.Oracle.TOraConnectDialogService.TOraConnectDialogServiceClass;
using TCustomOraDataTypesMapMeta = Devart.Odac.TCustomOraDataTypesMap.TCustomOraDataTypesMapClass;
using TOraSqlFormatterMeta = Devart.UniDac.Oracle.TOraSqlFormatter.TOraSqlFormatterClass;
using TOraLobMeta = Devart.Odac.TOraLob.MetaTOraLob;
using TOraCursorMeta = Devart.Odac.TOraCursor.MetaTOraCursor;
using TOracleUniProviderMeta = Devart.UniDac.Oracle.TOracleUniProvider.gt;

namespace Devart.UniDac.Oracle
{
  [TUnitNameAttribute("Devart.UniDac.Oracle.OracleUniProvider")]
  public partial class TOracleUniProvider : TUniProvider
  {
    /// <summary>
    /// Runs the type initializer of the unit class before any member of this provider is used, so
    /// any setup done there happens first.
    /// </summary>
    static TOracleUniProvider()
    {
      RuntimeHelpers.RunClassConstructor(typeof(global::Devart.UniDac.Oracle.Units.OracleUniProvider).TypeHandle);
    }
    
    /// <summary>
    /// Passes the owning component on to the base constructor; nothing Oracle-specific is set up
    /// here.
    /// </summary>
    public TOracleUniProvider(System.ComponentModel.Component AOwner)
          : base(AOwner)
    {
    }
    
    public TOracleUniProvider()
    {
    }

    /// <summary>
    /// Answers true with no condition; what the shared layer does with the answer is decided
    /// outside this class.
    /// </summary>
    public override bool NeedRecreateProcCall()
    {
      bool result;
      
      result = true;
      
      return result;
    }
    
    /// <summary>
    /// The shared layer parses SQL text for this provider with the Oracle parser returned here.
    /// </summary>
    public override TSQLParser_IParser GetParserClass()
    {
      TSQLParser_IParser result;
      
      result = TOraParserMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// The parameters metaclass returned here is a target of many connection options below, and it
    /// is the only target of PoolingType.
    /// </summary>
    public override TCRConnectionParameters_ConnectionParametersClass GetConnectionParametersClass()
    {
      TCRConnectionParameters_ConnectionParametersClass result;
      
      result = TOraConnectionParametersMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// Returned as a singleton metaclass, like every Get...Class here, so repeated calls give the
    /// same object.
    /// </summary>
    public override TCRConnectionPoolManager_IConnectionPoolManager GetConnectionPoolingManagerClass()
    {
      TCRConnectionPoolManager_IConnectionPoolManager result;
      
      result = TOraConnectionPoolManagerMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// SetObjectProps compares against this same metaclass and most connection options target it,
    /// so a change here must be matched there.
    /// </summary>
    public override TCRConnection_IConnection GetConnectionClass()
    {
      TCRConnection_IConnection result;
      
      result = TOCIConnectionMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// The server enumerator metaclass is a target of the Direct and HomeName connection options.
    /// </summary>
    public override TCRServerEnumerator_ServerEnumeratorClass GetServerEnumeratorClass()
    {
      TCRServerEnumerator_ServerEnumeratorClass result;
      
      result = TOraServerEnumeratorMeta.Instance;
      
      return result;
    }
    
    public override TCRTransaction_ITransaction GetTransactionClass()
    {
      TCRTransaction_ITransaction result;
      
      result = TOCITransactionMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// SetObjectProps compares against this same command metaclass, and several dataset and SQL
    /// options target it.
    /// </summary>
    public override TCRCommand_ICommand GetCommandClass()
    {
      TCRCommand_ICommand result;
      
      result = TOCICommandMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// FetchAll, AutoClose, DeferredLobRead and ExtendedFieldsInfo in the dataset options target
    /// this recordset metaclass.
    /// </summary>
    public override TCRRecordSet_IRecordSet GetRecordSetClass()
    {
      TCRRecordSet_IRecordSet result;
      
      result = TOCIRecordSetMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// The dataset service metaclass is the target of the KeySequence and SequenceMode dataset
    /// options.
    /// </summary>
    public override TDADataSetService_IDADataSetService GetDataSetServiceClass()
    {
      TDADataSetService_IDADataSetService result;
      
      result = TCustomOraDataSetServiceMeta.Instance;
      
      return result;
    }
    
    public override TDAScriptProcessor_IDAScriptProcessor GetScriptProcessorClass()
    {
      TDAScriptProcessor_IDAScriptProcessor result;
      
      result = TOraScriptProcessorMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// The loader metaclass is the only target of the DirectPath loader option.
    /// </summary>
    public override TCRLoader_ILoader GetLoaderClass()
    {
      TCRLoader_ILoader result;
      
      result = TOCILoaderMeta.Instance;
      
      return result;
    }
    
    public override TCRAlerter_IAlerter GetAlerterClass()
    {
      TCRAlerter_IAlerter result;
      
      result = TOCIAlerterMeta.Instance;
      
      return result;
    }
    
    public override TDADumpProcessor_IDADumpProcessor GetDumpProcessorClass()
    {
      TDADumpProcessor_IDADumpProcessor result;
      
      result = TCustomOraDumpProcessorMeta.Instance;
      
      return result;
    }
    
    public override TCRMetaData_IMetaData GetMetaDataClass()
    {
      TCRMetaData_IMetaData result;
      
      result = TOCIMetaDataMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// The connect dialog service metaclass is a target of the Direct connection option.
    /// </summary>
    public override TConnectDialogService_IConnectDialogService GetConnectDialogServiceClass()
    {
      TConnectDialogService_IConnectDialogService result;
      
      result = TOraConnectDialogServiceMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// Returns the Oracle data-type map used to translate between server and field types.
    /// </summary>
    public override TDataTypesMap_IDataTypesMap GetDataTypesMap()
    {
      TDataTypesMap_IDataTypesMap result;
      
      result = TCustomOraDataTypesMapMeta.Instance;
      
      return result;
    }
    
    public override TUniSqlFormatter_SqlFormatterClass GetSqlFormatterClass()
    {
      TUniSqlFormatter_SqlFormatterClass result;
      
      result = TOraSqlFormatterMeta.Instance;
      
      return result;
    }
    
    /// <summary>
    /// Reports which class will hold an object-typed parameter; it must agree case by case with
    /// CreateParamObject.
    /// </summary>
    public override __na21253d601aa31a4612b438b GetParamObjectClass(TDAParam Param)
    {
      __na21253d601aa31a4612b438b result;
      
      switch (Param.DataType)
      {
        // A cursor parameter is held by the Oracle cursor class.
        case TFieldType.ftCursor:
          result = TOraCursorMeta.Instance;
          break;
          
        // Generic blob and memo types use the compressed blob class, not an Oracle LOB.
        case TFieldType.ftBlob:
        case TFieldType.ftMemo:
        case TFieldType.ftWideMemo:
          result = TCompressedBlobMeta.Instance;
          break;
          
        // Only the Oracle-specific BLOB and CLOB types map to the Oracle LOB class.
        case TFieldType.ftOraBlob:
        case TFieldType.ftOraClob:
          result = TOraLobMeta.Instance;
          break;
          
        default:
          // Any other data type throws with the localized unknown-data-type message, so callers
          // should only ask about object-typed parameters.
          throw new Exception(Borland.Delphi.Units.System.LoadResourceString(typeof(Devart.Dac.Units.DAConsts), "Devart.Dac.DAConsts:SUnknownDataType"));
      }
      
      return result;
    }
    
    /// <summary>
    /// Creates the parameter's object from the same type cases as GetParamObjectClass; other types
    /// throw the same error.
    /// </summary>
    public override global::Devart.Dac.TSharedObject CreateParamObject(TDAParam Param)
    {
      global::Devart.Dac.TSharedObject result;
      
      switch (Param.DataType)
      {
        case TFieldType.ftCursor:
          result = new global::Devart.Odac.TOraCursor();
          break;
          
        case TFieldType.ftBlob:
        case TFieldType.ftMemo:
        case TFieldType.ftWideMemo:
          result = new global::Devart.Dac.TCompressedBlob(false);
          
          // Of the three generic types, only a wide memo is marked Unicode; blob and memo keep the
          // object's default.
          if (Param.DataType == TFieldType.ftWideMemo)
            ((TBlob)result).IsUnicode = true;
          break;
          
        case TFieldType.ftOraBlob:
        case TFieldType.ftOraClob:
          // The LOB object is created with a zero handle, so it has no OCI locator when it is
          // returned.
          result = new global::Devart.Odac.TOraLob(IntPtr.Zero);
          
          // For a CLOB, the parameter's national flag picks NCLOB over CLOB, and a BLOB parameter
          // gets the BLOB type in the else branch.
          if (Param.DataType == TFieldType.ftOraClob)
          {
            if (global::Devart.Dac.TDBAccessUtils.GetNational(TDBAccessUtilsMeta.Instance, Param))
              ((global::Devart.Odac.TOraLob)result).LobType = TLobType.ltNClob;
            else
              ((global::Devart.Odac.TOraLob)result).LobType = TLobType.ltClob;
            
            // The Unicode mark depends on the OCI layer's global Unicode setting and applies to
            // CLOB and NCLOB only, never to BLOB.
            if (global::Devart.Odac.Units.OraCallUni.OCIUnicode)
            {
              ((global::Devart.Odac.TOraLob)result).IsUnicode = true;
            }
          }
          else
            ((global::Devart.Odac.TOraLob)result).LobType = TLobType.ltBlob;
          break;
          
        default:
          throw new Exception(Borland.Delphi.Units.System.LoadResourceString(typeof(Devart.Dac.Units.DAConsts), "Devart.Dac.DAConsts:SUnknownDataType"));
      }
      
      return result;
    }

    /// <summary>
    /// Forces fixed property values on connection and command objects, then always delegates to the
    /// base for the given options.
    /// </summary>
    public override void SetObjectProps(object Obj, TStrings Options, bool SetAllProps)
    {
      // The do-while(false) lets each break skip the remaining class checks once one matches.
      do
      {
        // The match compares the exact class, so an object of a subclass of the OCI connection
        // does not get these forced values.
        if (Equals(TObjectHelper.ClassType(Obj), TOCIConnectionMeta.Instance))
        {
          ((global::Devart.Odac.TOCIConnection)Obj).SetProp(1048, VariantHelper.op_Implicit(true));
          ((global::Devart.Odac.TOCIConnection)Obj).SetProp(1049, VariantHelper.op_Implicit(true));
          break;
        }
        
        // The command check uses the same exact-class match, so an object of a subclass of the OCI
        // command also gets no forced values.
        if (Equals(TObjectHelper.ClassType(Obj), TOCICommandMeta.Instance))
        {
          ((global::Devart.Odac.TOCICommand)Obj).SetProp(1054, VariantHelper.op_Implicit(false));
          ((global::Devart.Odac.TOCICommand)Obj).SetProp(1055, VariantHelper.op_Implicit(true));
          break;
        }
      }
      while (false);
      
      // Runs for every object type, after any forced values above have been set.
      base.SetObjectProps(Obj, Options, SetAllProps);
    }

    /// <summary>
    /// Builds the connection option list on first call; each entry gives a name, a numeric property
    /// id, the classes it applies to and a default value.
    /// </summary>
    public override TOptionsList GetConnectionOptions()
    {
      TOptionsList result;
      
      if (FConnectionOptions == null)
      {
        // The list is named after the provider name taken from this object's runtime metaclass, so
        // a subclass supplies its own name.
        FConnectionOptions = new TOptionsList((Borland.Delphi.Units.System.GetClassOf(this) as TOracleUniProviderMeta).GetProviderName());
        // Example entry: CharLength is an integer option with property id 1009, applied to the OCI
        // connection only, with default 1.
        FConnectionOptions.Add(new TIntegerOption("CharLength", 1009, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit((sbyte)1)));
        FConnectionOptions.Add(new TStringOption("Charset", 1015, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit("")));
        FConnectionOptions.Add(new TBooleanOption("UseUnicode", 1023, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance}, VariantHelper.op_Implicit(false)));
        FConnectionOptions.Add(new TStringOption("DateFormat", 1006, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit("")));
        FConnectionOptions.Add(new TStringOption("DateLanguage", 1016, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit("")));
        // UseOCI7 goes to both the connection and the connection parameters, so it has effect in
        // each of them.
        FConnectionOptions.Add(new TBooleanOption("UseOCI7", 1046, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance}, VariantHelper.op_Implicit(false)));
        FConnectionOptions.Add(new TEnumeratorOption("OptimizerMode", 1045, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance}, Devart.Odac.TOptimizerMode.omDefault, typeof(Devart.Odac.TOptimizerMode)));
        FConnectionOptions.Add(new TIntegerOption("ConnectionTimeout", 1031, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance}, VariantHelper.op_Implicit((sbyte)0)));
        FConnectionOptions.Add(new TBooleanOption("StatementCache", 1033, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance}, VariantHelper.op_Implicit(false)));
        FConnectionOptions.Add(new TIntegerOption("StatementCacheSize", 1034, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance}, VariantHelper.op_Implicit((sbyte)20)));
        FConnectionOptions.Add(new TStringOption("ClientIdentifier", 1044, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance}, VariantHelper.op_Implicit("")));
        // Direct reaches four classes, the server enumerator and connect dialog service among
        // them, so they act on the same setting as the connection.
        FConnectionOptions.Add(new TBooleanOption("Direct", 1043, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance, TOraServerEnumeratorMeta.Instance, TOraConnectDialogServiceMeta.Instance}, VariantHelper.op_Implicit(false)));
        FConnectionOptions.Add(new TEnumeratorOption("ConnectMode", 1008, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance}, Devart.Odac.TConnectMode.cmNormal, typeof(Devart.Odac.TConnectMode)));
        FConnectionOptions.Add(new TBooleanOption("ThreadSafety", 1002, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit(true)));
        FConnectionOptions.Add(new TStringOption("HomeName", 1042, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance, TOraServerEnumeratorMeta.Instance}, VariantHelper.op_Implicit("")));
        FConnectionOptions.Add(new TStringOption("Schema", 1047, new _TClass[]{TOCIConnectionMeta.Instance, TOraConnectionParametersMeta.Instance}, VariantHelper.op_Implicit("")));
        // PoolingType goes only to the connection parameters; property id 101 is also used by
        // KeySequence in the dataset list, where it targets a different class.
        FConnectionOptions.Add(new TEnumeratorOption("PoolingType", 101, new _TClass[]{TOraConnectionParametersMeta.Instance}, Devart.Odac.TOraPoolingType.optLocal, typeof(Devart.Odac.TOraPoolingType)));
        // The four integer precision options default to 4, 9, 18 and 0 in turn, all applied to the
        // connection.
        FConnectionOptions.Add(new TIntegerOption("PrecisionSmallint", 1050, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit((sbyte)4)));
        FConnectionOptions.Add(new TIntegerOption("PrecisionInteger", 1024, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit((sbyte)9)));
        FConnectionOptions.Add(new TIntegerOption("PrecisionLargeint", 1051, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit((sbyte)18)));
        FConnectionOptions.Add(new TIntegerOption("PrecisionFloat", 1025, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit((sbyte)0)));
        // PrecisionBCD and PrecisionFMTBCD are string options whose defaults hold two
        // comma-separated numbers.
        FConnectionOptions.Add(new TStringOption("PrecisionBCD", 1052, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit("14,4")));
        FConnectionOptions.Add(new TStringOption("PrecisionFMTBCD", 1053, new _TClass[]{TOCIConnectionMeta.Instance}, VariantHelper.op_Implicit("38,38")));
      }
      // The cached list is returned as is, so every caller shares and sees changes to the same
      // instance.
      result = FConnectionOptions;
      
      return result;
    }

    /// <summary>
    /// SQL options are built once and cached, like the connection options.
    /// </summary>
    public override TOptionsList GetSQLOptions()
    {
      TOptionsList result;
      
      if (FSQLOptions == null)
      {
        FSQLOptions = new TOptionsList((Borland.Delphi.Units.System.GetClassOf(this) as TOracleUniProviderMeta).GetProviderName());
        // StatementCache and TemporaryLobUpdate use the same ids and defaults as their
        // dataset-option entries; keep the pairs in step.
        FSQLOptions.Add(new TBooleanOption("StatementCache", 1033, new _TClass[]{TOCICommandMeta.Instance}, VariantHelper.op_Implicit(false)));
        FSQLOptions.Add(new TBooleanOption("TemporaryLobUpdate", 1026, new _TClass[]{TOCICommandMeta.Instance}, VariantHelper.op_Implicit(true)));
        // Both branches return the cached field, so the list is the same object on every call.
        result = FSQLOptions;
      }
      else
        result = FSQLOptions;
      
      return result;
    }

    /// <summary>
    /// Dataset options are built once; entries target the recordset, the command or the dataset
    /// service depending on which object applies them.
    /// </summary>
    public override TOptionsList GetDataSetOptions()
    {
      TOptionsList result;
      
      if (FDataSetOptions == null)
      {
        FDataSetOptions = new TOptionsList((Borland.Delphi.Units.System.GetClassOf(this) as TOracleUniProviderMeta).GetProviderName());
        FDataSetOptions.Add(new TBooleanOption("FetchAll", 22, new _TClass[]{TOCIRecordSetMeta.Instance}, VariantHelper.op_Implicit(false)));
        FDataSetOptions.Add(new TBooleanOption("AutoClose", 1003, new _TClass[]{TOCIRecordSetMeta.Instance}, VariantHelper.op_Implicit(false)));
        // FieldsAsString is listed as a dataset option but is applied to the command class, not
        // the recordset.
        FDataSetOptions.Add(new TBooleanOption("FieldsAsString", 50, new _TClass[]{TOCICommandMeta.Instance}, VariantHelper.op_Implicit(false)));
        FDataSetOptions.Add(new TBooleanOption("DeferredLobRead", 1007, new _TClass[]{TOCIRecordSetMeta.Instance}, VariantHelper.op_Implicit(false)));
        // CacheLobs and TemporaryLobUpdate default to true; the other boolean dataset options
        // default to false.
        FDataSetOptions.Add(new TBooleanOption("CacheLobs", 1010, new _TClass[]{TOCICommandMeta.Instance}, VariantHelper.op_Implicit(true)));
        FDataSetOptions.Add(new TBooleanOption("ScrollableCursor", 1013, new _TClass[]{TOCICommandMeta.Instance}, VariantHelper.op_Implicit(false)));
        FDataSetOptions.Add(new TBooleanOption("RawAsString", 1019, new _TClass[]{TOCICommandMeta.Instance}, VariantHelper.op_Implicit(false)));
        FDataSetOptions.Add(new TBooleanOption("TemporaryLobUpdate", 1026, new _TClass[]{TOCICommandMeta.Instance}, VariantHelper.op_Implicit(true)));
        FDataSetOptions.Add(new TBooleanOption("StatementCache", 1033, new _TClass[]{TOCICommandMeta.Instance}, VariantHelper.op_Implicit(false)));
        FDataSetOptions.Add(new TBooleanOption("ExtendedFieldsInfo", 51, new _TClass[]{TOCIRecordSetMeta.Instance}, VariantHelper.op_Implicit(false)));
        FDataSetOptions.Add(new TStringOption("KeySequence", 101, new _TClass[]{TCustomOraDataSetServiceMeta.Instance}, VariantHelper.op_Implicit("")));
        // SequenceMode is an enumerator option whose default is the post mode of the sequence-mode
        // type.
        FDataSetOptions.Add(new TEnumeratorOption("SequenceMode", 102, new _TClass[]{TCustomOraDataSetServiceMeta.Instance}, Devart.Odac._TSequenceMode._smPost, typeof(Devart.Odac._TSequenceMode)));
        result = FDataSetOptions;
      }
      else
        result = FDataSetOptions;
      
      return result;
    }

    /// <summary>
    /// The script option list holds no entries, but it is still created so callers always receive a
    /// list rather than null.
    /// </summary>
    public override TOptionsList GetScriptOptions()
    {
      TOptionsList result;
      
      if (FScriptOptions == null)
      {
        FScriptOptions = new TOptionsList((Borland.Delphi.Units.System.GetClassOf(this) as TOracleUniProviderMeta).GetProviderName());
      }
      result = FScriptOptions;
      
      return result;
    }

    /// <summary>
    /// Loader options hold DirectPath alone, applied to the OCI loader with default true.
    /// </summary>
    public override TOptionsList GetLoaderOptions()
    {
      TOptionsList result;
      
      if (FLoaderOptions == null)
      {
        FLoaderOptions = new TOptionsList((Borland.Delphi.Units.System.GetClassOf(this) as TOracleUniProviderMeta).GetProviderName());
        FLoaderOptions.Add(new TBooleanOption("DirectPath", 1059, new _TClass[]{TOCILoaderMeta.Instance}, VariantHelper.op_Implicit(true)));
        // Both branches return the cached loader list, the same instance on every call.
        result = FLoaderOptions;
      }
      else
        result = FLoaderOptions;
      
      return result;
    }
  }
}

/*
 * MySQL provider for the universal data access layer: each Get...Class method returns the
 * metaclass singleton of a MySQL-specific class, which tells the framework what to build for
 * parsing, connecting, commands, recordsets, scripts, loading, dumping, metadata, dialogs, type
 * mapping and SQL formatting. SetObjectProps forces a few property values on the MySQL objects it
 * is handed, then defers to the base class. The Get...Options methods each build their option list
 * on the first call, cache it in an inherited field, and return that same list on every later
 * call. Each option entry pairs a name with a numeric property id, the classes it applies to, and
 * a default value.
 */
namespace Devart.UniDac.MySQL
{
	using System.ComponentModel;
	using Borland.Delphi;
	using Borland.Vcl;
	using Devart.Dac;
	using Devart.MyDac;
	using TSQLParserClass = Devart.Dac.TSQLParser.MetaTSQLParser;
	using TCRConnectionParametersClass = Devart.Dac.TCRConnectionParameters.MetaTCRConnectionParameters;
	using TCRConnectionPoolManagerClass = Devart.Dac.TCRConnectionPoolManager.MetaTCRConnectionPoolManager;
	using TCRConnectionClass = Devart.Dac.TCRConnection.MetaTCRConnection;
	using TCRServerEnumeratorClass = Devart.Dac.TCRServerEnumerator.MetaTCRServerEnumerator;
	using TCRTransactionClass = Devart.Dac.TCRTransaction.MetaTCRTransaction;
	using TCRCommandClass = Devart.Dac.TCRCommand.MetaTCRCommand;
	using TCRRecordSetClass = Devart.Dac.TCRRecordSet.MetaTCRRecordSet;
	using TDADataSetServiceClass = Devart.Dac.TDADataSetService.MetaTDADataSetService;
	using TDAScriptProcessorClass = Devart.Dac.TDAScriptProcessor.MetaTDAScriptProcessor;
	using TCRLoaderClass = Devart.Dac.TCRLoader.MetaTCRLoader;
	using TDADumpProcessorClass = Devart.Dac.TDADumpProcessor.MetaTDADumpProcessor;
	using TCRMetaDataClass = Devart.Dac.TCRMetaData.MetaTCRMetaData;
	using TConnectDialogServiceClass = TConnectDialogService.MetaTConnectDialogService;
	using TDataTypesMapClass = Devart.Dac.TDataTypesMap.MetaTDataTypesMap;
	using TUniSqlFormatterClass = TUniSqlFormatter.MetaTUniSqlFormatter;
	
	[TUnitName("Devart.UniDac.MySQL.MySQLUniProvider")]
	public partial class TMySQLUniProvider: TUniProvider
	{
		/// <summary>
		/// Hands the owner component to the base class; no provider-specific state is set up here
		/// or in the parameterless constructor.
		/// </summary>
		public TMySQLUniProvider (Component AOwner) : base (AOwner)
		{
		}
		
		public TMySQLUniProvider ()
		{
		}
		
		/// <summary>
		/// Answers true unconditionally, so a database setting is treated as applicable to this
		/// provider; IsPortSupported does the same for a port.
		/// </summary>
		public override bool IsDatabaseSupported ()
		{
			return true;
		}
		
		public override bool IsPortSupported ()
		{
			return true;
		}
		
		/// <summary>
		/// Returns the parser's metaclass singleton, not a parser object, so every call yields the
		/// same reference; the other Get...Class methods below follow the same pattern.
		/// </summary>
		[return: TAliasType (typeof(TSQLParserClass))]
		public override TSQLParserClass GetParserClass ()
		{
			return TMyParser.MetaTMyParser.Instance;
		}
		
		[return: TAliasType (typeof(TCRConnectionParametersClass))]
		public override TCRConnectionParametersClass GetConnectionParametersClass ()
		{
			return TMyConnectionParameters.MetaTMyConnectionParameters.Instance;
		}
		
		[return: TAliasType (typeof(TCRConnectionPoolManagerClass))]
		public override TCRConnectionPoolManagerClass GetConnectionPoolingManagerClass ()
		{
			return TMyConnectionPoolManager.MetaTMyConnectionPoolManager.Instance;
		}
		
		[return: TAliasType (typeof(TCRConnectionClass))]
		public override TCRConnectionClass GetConnectionClass ()
		{
			return TMySQLConnection.MetaTMySQLConnection.Instance;
		}
		
		[return: TAliasType (typeof(TCRServerEnumeratorClass))]
		public override TCRServerEnumeratorClass GetServerEnumeratorClass ()
		{
			// This is the enumerator defined in Devart.MyDac.ServicesUni.cs, whose server list
			// comes from the "mysql" network lookup.
			return TMyServerEnumerator.MetaTMyServerEnumerator.Instance;
		}
		
		[return: TAliasType (typeof(TCRTransactionClass))]
		public override TCRTransactionClass GetTransactionClass ()
		{
			return TMySQLTransaction.MetaTMySQLTransaction.Instance;
		}
		
		[return: TAliasType (typeof(TCRCommandClass))]
		public override TCRCommandClass GetCommandClass ()
		{
			return TMySQLCommand.MetaTMySQLCommand.Instance;
		}
		
		[return: TAliasType (typeof(TCRRecordSetClass))]
		public override TCRRecordSetClass GetRecordSetClass ()
		{
			return TMySQLRecordset.MetaTMySQLRecordset.Instance;
		}
		
		[return: TAliasType (typeof(TDADataSetServiceClass))]
		public override TDADataSetServiceClass GetDataSetServiceClass ()
		{
			// The data set service class returned here is also the target of CheckRowVersion in
			// GetDataSetOptions and of the forced property in SetObjectProps.
			return TCustomMyDataSetService.MetaTCustomMyDataSetService.Instance;
		}
		
		[return: TAliasType (typeof(TDAScriptProcessorClass))]
		public override TDAScriptProcessorClass GetScriptProcessorClass ()
		{
			return TMyScriptProcessor.MetaTMyScriptProcessor.Instance;
		}
		
		[return: TAliasType (typeof(TCRLoaderClass))]
		public override TCRLoaderClass GetLoaderClass ()
		{
			return TMySQLLoader.MetaTMySQLLoader.Instance;
		}
		
		[return: TAliasType (typeof(TDADumpProcessorClass))]
		public override TDADumpProcessorClass GetDumpProcessorClass ()
		{
			return TCustomMyDumpProcessor.MetaTCustomMyDumpProcessor.Instance;
		}
		
		[return: TAliasType (typeof(TCRMetaDataClass))]
		public override TCRMetaDataClass GetMetaDataClass ()
		{
			return TMySQLMetaData.MetaTMySQLMetaData.Instance;
		}
		
		[return: TAliasType (typeof(TConnectDialogServiceClass))]
		public override TConnectDialogServiceClass GetConnectDialogServiceClass ()
		{
			return TMyConnectDialogService.MetaTMyConnectDialogService.Instance;
		}
		
		[return: TAliasType (typeof(TDataTypesMapClass))]
		public override TDataTypesMapClass GetDataTypesMap ()
		{
			return TCustomMyDataTypesMap.MetaTCustomMyDataTypesMap.Instance;
		}
		
		[return: TAliasType (typeof(TUniSqlFormatterClass))]
		public override TUniSqlFormatterClass GetSqlFormatterClass ()
		{
			return TMySqlFormatter.MetaTMySqlFormatter.Instance;
		}
		
		/// <summary>
		/// The type checks form an if/else chain, so at most one forced setting is applied, and
		/// objects of any other type get only the base handling. Property ids 1032, 26 and 103 do
		/// not appear in any option list in this class, so these values are fixed here rather than
		/// exposed as named options. They are set before the base call, so whatever the base method
		/// does with Options and SetAllProps happens after these values are in place.
		/// </summary>
		public override void SetObjectProps (object Obj, TStrings Options, bool SetAllProps)
		{
			if (Obj is TMySQLConnection) {
				(Obj as TMySQLConnection).SetProp (1032, true);
			} else if (Obj is TMySQLRecordset) {
				(Obj as TMySQLRecordset).SetProp (26, true);
			} else if (Obj is TCustomMyDataSetService) {
				(Obj as TCustomMyDataSetService).SetProp (103, false);
			}
			
			base.SetObjectProps (Obj, Options, SetAllProps);
		}
		
		/// <summary>
		/// The null test on the cached field makes the body run once per provider instance. For
		/// example, the first call creates a list with 14 entries, and a second call skips the
		/// block and returns that same list object, so any changes a caller makes to it are seen by
		/// later callers.
		/// </summary>
		public override TOptionsList GetConnectionOptions ()
		{
			TOptionsList b;
			if (FConnectionOptions == null) {
				// The list is labelled with the provider name reported through the metaclass of
				// the runtime instance, the same expression every other Get...Options method uses.
				FConnectionOptions = new TOptionsList ((Borland.Delphi.Units.System.GetMetaFromObject (this) as MetaTMySQLUniProvider).GetProviderName ());
				// Arguments are option name, property id, the classes that accept it, and the
				// default; ConnectionTimeout defaults to 15 and applies to both the connection and
				// its connection parameters.
				FConnectionOptions.Add (new TIntegerOption ("ConnectionTimeout", 1001, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, (sbyte) 15));
				FConnectionOptions.Add (new TStringOption ("Charset", 1009, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, string.Empty));
				FConnectionOptions.Add (new TBooleanOption ("UseUnicode", 1018, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, false));
				// OptimizedBigint and NullForZeroDelphiDate list only the connection class, unlike
				// the neighbouring options, which also list the connection parameters class.
				FConnectionOptions.Add (new TBooleanOption ("OptimizedBigint", 1033, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance}, false));
				FConnectionOptions.Add (new TBooleanOption ("NullForZeroDelphiDate", 1041, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance}, false));
				FConnectionOptions.Add (new TBooleanOption ("Compress", 1007, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, false));
				// Enumerator options also pass the enum type, here TMyProtocol with mpDefault as
				// the default, so the option knows which enum the value belongs to.
				FConnectionOptions.Add (new TEnumeratorOption ("Protocol", 1011, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, TMyProtocol.mpDefault, typeof(TMyProtocol)));
				// Embedded is the only connection option that also lists the connect dialog
				// service class.
				FConnectionOptions.Add (new TBooleanOption ("Embedded", 1030, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance, TMyConnectDialogService.MetaTMyConnectDialogService.Instance}, false));
				// Direct is the only boolean connection option whose default is true.
				FConnectionOptions.Add (new TBooleanOption ("Direct", 1031, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, true));
				FConnectionOptions.Add (new TStringOption ("EmbeddedParams", 1019, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, string.Empty));
				// The four SSL string options that follow default to empty strings and use
				// consecutive ids from 1020 through 1023.
				FConnectionOptions.Add (new TStringOption ("SSLChipherList", 1020, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, string.Empty));
				FConnectionOptions.Add (new TStringOption ("SSLCACert", 1021, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, string.Empty));
				FConnectionOptions.Add (new TStringOption ("SSLKey", 1022, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, string.Empty));
				FConnectionOptions.Add (new TStringOption ("SSLCert", 1023, new _TClass[] {TMySQLConnection.MetaTMySQLConnection.Instance, TMyConnectionParameters.MetaTMyConnectionParameters.Instance}, string.Empty));
			}
			
			b = FConnectionOptions;
			return b;
		}
		
		/// <summary>
		/// Holds a single entry: CommandTimeout, with property id 1016 and default 0, applied to
		/// the command class.
		/// </summary>
		public override TOptionsList GetSQLOptions ()
		{
			TOptionsList b;
			if (FSQLOptions == null) {
				FSQLOptions = new TOptionsList ((Borland.Delphi.Units.System.GetMetaFromObject (this) as MetaTMySQLUniProvider).GetProviderName ());
				FSQLOptions.Add (new TIntegerOption ("CommandTimeout", 1016, new _TClass[] {TMySQLCommand.MetaTMySQLCommand.Instance}, (sbyte) 0));
			}
			
			b = FSQLOptions;
			return b;
		}
		
		public override TOptionsList GetDataSetOptions ()
		{
			TOptionsList b;
			if (FDataSetOptions == null) {
				FDataSetOptions = new TOptionsList ((Borland.Delphi.Units.System.GetMetaFromObject (this) as MetaTMySQLUniProvider).GetProviderName ());
				// FetchAll defaults to true and uses id 22, while the dataset property forced in
				// SetObjectProps uses id 26.
				FDataSetOptions.Add (new TBooleanOption ("FetchAll", 22, new _TClass[] {TMySQLRecordset.MetaTMySQLRecordset.Instance}, true));
				// Same name and id as the SQL CommandTimeout, but this entry targets the recordset
				// class, so commands and datasets each carry their own timeout option.
				FDataSetOptions.Add (new TIntegerOption ("CommandTimeout", 1016, new _TClass[] {TMySQLRecordset.MetaTMySQLRecordset.Instance}, (sbyte) 0));
				FDataSetOptions.Add (new TBooleanOption ("FieldsAsString", 1005, new _TClass[] {TMySQLRecordset.MetaTMySQLRecordset.Instance}, false));
				FDataSetOptions.Add (new TBooleanOption ("NullForZeroDate", 1006, new _TClass[] {TMySQLRecordset.MetaTMySQLRecordset.Instance}, true));
				// CheckRowVersion is the one data set option that goes to the data set service
				// class instead of the recordset.
				FDataSetOptions.Add (new TBooleanOption ("CheckRowVersion", 101, new _TClass[] {TCustomMyDataSetService.MetaTCustomMyDataSetService.Instance}, false));
				FDataSetOptions.Add (new TBooleanOption ("EnableBoolean", 1014, new _TClass[] {TMySQLRecordset.MetaTMySQLRecordset.Instance}, true));
				FDataSetOptions.Add (new TBooleanOption ("CreateConnection", 1015, new _TClass[] {TMySQLRecordset.MetaTMySQLRecordset.Instance}, true));
				FDataSetOptions.Add (new TBooleanOption ("BinaryAsString", 1034, new _TClass[] {TMySQLRecordset.MetaTMySQLRecordset.Instance}, true));
			}
			
			b = FDataSetOptions;
			return b;
		}
		
		/// <summary>
		/// The script list is created with no entries, yet it is still cached, so every call
		/// returns the same empty list.
		/// </summary>
		public override TOptionsList GetScriptOptions ()
		{
			if (FScriptOptions == null) {
				FScriptOptions = new TOptionsList ((Borland.Delphi.Units.System.GetMetaFromObject (this) as MetaTMySQLUniProvider).GetProviderName ());
			}
			
			return FScriptOptions;
		}
		
		/// <summary>
		/// All four loader options target only the loader class. Loader options and dump options
		/// use ids in different ranges (1037 to 1040 versus 108 to 114), so ids do not collide
		/// between the two lists.
		/// </summary>
		public override TOptionsList GetLoaderOptions ()
		{
			TOptionsList b;
			if (FLoaderOptions == null) {
				FLoaderOptions = new TOptionsList ((Borland.Delphi.Units.System.GetMetaFromObject (this) as MetaTMySQLUniProvider).GetProviderName ());
				FLoaderOptions.Add (new TBooleanOption ("LockTable", 1037, new _TClass[] {TMySQLLoader.MetaTMySQLLoader.Instance}, false));
				FLoaderOptions.Add (new TBooleanOption ("Delayed", 1038, new _TClass[] {TMySQLLoader.MetaTMySQLLoader.Instance}, false));
				// RowsPerQuery defaults to 0, the same default as CommandTimeout and
				// CommitBatchSize.
				FLoaderOptions.Add (new TIntegerOption ("RowsPerQuery", 1039, new _TClass[] {TMySQLLoader.MetaTMySQLLoader.Instance}, (sbyte) 0));
				// DuplicateKeys is an enumerator option over _TMyDuplicateKeys and defaults to
				// _dkNone.
				FLoaderOptions.Add (new TEnumeratorOption ("DuplicateKeys", 1040, new _TClass[] {TMySQLLoader.MetaTMySQLLoader.Instance}, _TMyDuplicateKeys._dkNone, typeof(_TMyDuplicateKeys)));
			}
			
			b = FLoaderOptions;
			return b;
		}
		
		/// <summary>
		/// Every dump option targets only the dump processor class. UseExtSyntax is the only one
		/// that defaults to true.
		/// </summary>
		public override TOptionsList GetDumpOptions ()
		{
			TOptionsList b;
			if (FDumpOptions == null) {
				FDumpOptions = new TOptionsList ((Borland.Delphi.Units.System.GetMetaFromObject (this) as MetaTMySQLUniProvider).GetProviderName ());
				FDumpOptions.Add (new TBooleanOption ("AddLock", 108, new _TClass[] {TCustomMyDumpProcessor.MetaTCustomMyDumpProcessor.Instance}, false));
				FDumpOptions.Add (new TBooleanOption ("DisableKeys", 109, new _TClass[] {TCustomMyDumpProcessor.MetaTCustomMyDumpProcessor.Instance}, false));
				FDumpOptions.Add (new TBooleanOption ("HexBlob", 110, new _TClass[] {TCustomMyDumpProcessor.MetaTCustomMyDumpProcessor.Instance}, false));
				FDumpOptions.Add (new TBooleanOption ("UseExtSyntax", 111, new _TClass[] {TCustomMyDumpProcessor.MetaTCustomMyDumpProcessor.Instance}, true));
				FDumpOptions.Add (new TBooleanOption ("UseDelayedIns", 112, new _TClass[] {TCustomMyDumpProcessor.MetaTCustomMyDumpProcessor.Instance}, false));
				FDumpOptions.Add (new TIntegerOption ("CommitBatchSize", 113, new _TClass[] {TCustomMyDumpProcessor.MetaTCustomMyDumpProcessor.Instance}, (sbyte) 0));
				// InsertType is an enumerator option over _TMyInsertType and defaults to
				// _itInsert.
				FDumpOptions.Add (new TEnumeratorOption ("InsertType", 114, new _TClass[] {TCustomMyDumpProcessor.MetaTCustomMyDumpProcessor.Instance}, _TMyInsertType._itInsert, typeof(_TMyInsertType)));
			}
			
			b = FDumpOptions;
			return b;
		}
	}
}

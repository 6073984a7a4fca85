/*
 * Plugs a SQL Server back end into the generic UniDac provider by overriding factory methods, each
 * returning the metaclass instance the base TUniProvider works with for parsing, connecting,
 * pooling, commands, recordsets, loading, dumping, metadata and formatting. The connection,
 * transaction, command, recordset, loader and metadata classes are OLE DB ones; the rest are
 * MS-prefixed classes. The option getters build per-category TOptionsList objects on first use and
 * cache them in inherited fields. Each option carries a property id, the classes it applies to and
 * a default. SetObjectProps forces a few fixed properties onto OLE DB objects before delegating to
 * the base class.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;
using Devart.Sdac;
using Devart.UniDac;

namespace Devart.UniDac.SQLServer
{
	[TUnitName("Devart.UniDac.SQLServer.SQLServerUniProvider")]
	public partial class TSQLServerUniProvider : TUniProvider
	{
		/// <summary>
		/// Forces the class constructor of Units.SQLServerUniProvider to run before this type's
		/// static members or instances are used. RunClassConstructor does nothing if that
		/// constructor has already run, so triggering it again costs nothing.
		/// </summary>
		static TSQLServerUniProvider() { RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.SQLServer.Units.SQLServerUniProvider).TypeHandle); }
		public TSQLServerUniProvider() : base() { }
		/// <summary>
		/// Only forwards the owner; no option list is built here, so every F...Options field stays
		/// null until its getter is first called.
		/// </summary>
		public TSQLServerUniProvider(Component AOwner) : base(AOwner) { }
		
		/// <summary>
		/// Returns true unconditionally, without consulting any connection or option.
		/// </summary>
		public override bool IsDatabaseSupported() {
			return true;
		}
		
		
		/// <summary>
		/// Every Get...Class override returns the static MetaClass.Instance of a class, not a new
		/// object. Changing one of these returns must be matched by the class lists in the option
		/// getters and the type checks in SetObjectProps, which name the same classes.
		/// </summary>
		[return: TAliasType(typeof(TSQLParser.MetaTSQLParser))]
		public override TSQLParser.MetaTSQLParser GetParserClass() {
			return TMSParser.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TCRConnectionParameters.MetaTCRConnectionParameters))]
		public override TCRConnectionParameters.MetaTCRConnectionParameters GetConnectionParametersClass() {
			return TMSConnectionParameters.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TCRConnectionPoolManager.MetaTCRConnectionPoolManager))]
		public override TCRConnectionPoolManager.MetaTCRConnectionPoolManager GetConnectionPoolingManagerClass() {
			return TMSConnectionPoolManager.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TCRConnection.MetaTCRConnection))]
		public override TCRConnection.MetaTCRConnection GetConnectionClass() {
			// TOLEDBConnection returned here is the type SetObjectProps tests for, and most
			// connection options list it as a target. Returning another class would leave those
			// settings without a matching object.
			return TOLEDBConnection.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TCRServerEnumerator.MetaTCRServerEnumerator))]
		public override TCRServerEnumerator.MetaTCRServerEnumerator GetServerEnumeratorClass() {
			return TMSServerEnumerator.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TCRTransaction.MetaTCRTransaction))]
		public override TCRTransaction.MetaTCRTransaction GetTransactionClass() {
			return TOLEDBTransaction.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TCRCommand.MetaTCRCommand))]
		public override TCRCommand.MetaTCRCommand GetCommandClass() {
			return TOLEDBCommand.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TCRRecordSet.MetaTCRRecordSet))]
		public override TCRRecordSet.MetaTCRRecordSet GetRecordSetClass() {
			return TOLEDBRecordSet.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TDADataSetService.MetaTDADataSetService))]
		public override TDADataSetService.MetaTDADataSetService GetDataSetServiceClass() {
			// QueryIdentity and CheckRowVersion in GetDataSetOptions target this same
			// TCustomMSDataSetService class.
			return TCustomMSDataSetService.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TDAScriptProcessor.MetaTDAScriptProcessor))]
		public override TDAScriptProcessor.MetaTDAScriptProcessor GetScriptProcessorClass() {
			return TMSScriptProcessor.MetaClass.Instance;
		}
		
		[return: TAliasType(typeof(TCRLoader.MetaTCRLoader))]
		public override TCRLoader.MetaTCRLoader GetLoaderClass() {
			return TOLEDBLoader.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TDADumpProcessor.MetaTDADumpProcessor))]
		public override TDADumpProcessor.MetaTDADumpProcessor GetDumpProcessorClass() {
			// The IdentityInsert option in GetDumpOptions targets this TCustomMSDumpProcessor
			// class.
			return TCustomMSDumpProcessor.MetaClass.Instance;
		}

		[return: TAliasType(typeof(TCRMetaData.MetaTCRMetaData))]
		public override TCRMetaData.MetaTCRMetaData GetMetaDataClass() {
			return TOLEDBMetaData.MetaClass.Instance;
		}
		[return: TAliasType(typeof(TConnectDialogService.MetaTConnectDialogService))]
		public override TConnectDialogService.MetaTConnectDialogService GetConnectDialogServiceClass() {
			return TMSConnectDialogService.MetaClass.Instance;
		}

		/// <summary>
		/// Despite the name lacking "Class", this returns a metaclass instance like the other
		/// factory methods.
		/// </summary>
		[return: TAliasType(typeof(TDataTypesMap.MetaTDataTypesMap))]
		public override TDataTypesMap.MetaTDataTypesMap GetDataTypesMap() {
			return TCustomMSDataTypesMap.MetaClass.Instance;
		}
		
		
		[return: TAliasType(typeof(TUniSqlFormatter.MetaTUniSqlFormatter))]
		public override TUniSqlFormatter.MetaTUniSqlFormatter GetSqlFormatterClass() {
			return TMSSqlFormatter.MetaClass.Instance;
		}
		
		public override void SetObjectProps(object Obj, TStrings Options, bool SetAllProps) {
			// Exactly one branch runs per object, chosen by `is`, so subclasses of these OLE DB
			// types also match. The recordset branch sets a property on the command reached
			// through GetCommand and then another on the recordset itself. Objects of any other
			// type get only the base handling.
			if (Obj is TOLEDBConnection) {
				(Obj as TOLEDBConnection).SetProp(1058, true);
			}
			else if (Obj is TOLEDBCommand) {
				(Obj as TOLEDBCommand).SetProp(1057, true);
			}
			else if (Obj is TOLEDBRecordSet) {
				(Obj as TOLEDBRecordSet).GetCommand().SetProp(1057, true);
				(Obj as TOLEDBRecordSet).SetProp(26, true);
			}
			// Options and SetAllProps are passed through unchanged; this override reads neither,
			// and its fixed properties are applied before the base call.
			base.SetObjectProps(Obj, Options, SetAllProps);
		}
		
		public override TOptionsList GetConnectionOptions() {
			// The first call builds the list and stores it in FConnectionOptions. Every later call
			// returns that same list, so the Add calls run only once per provider instance.
			if (FConnectionOptions == null) {
				// The list is created with the provider name taken from this object's metaclass
				// through GetProviderName.
				FConnectionOptions = new TOptionsList((Borland.Delphi.Units.System.GetMetaFromObject(this) as TUniProvider.__n007649034f3ce461491a08a6).GetProviderName());
				// Each option gives a name, a property id, the classes it applies to and a
				// default. Here QuotedIdentifier uses id 1016, applies to TOLEDBConnection and
				// TMSConnectionParameters, and defaults to true.
				FConnectionOptions.Add(new TBooleanOption("QuotedIdentifier", 1016, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance}, true));
				FConnectionOptions.Add(new TBooleanOption("Encrypt", 1018, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance}, false));
				// Enumerator options also pass the enum type. OLEDBProvider is the only option
				// here that also targets the server enumerator, together with the connect dialog
				// service.
				FConnectionOptions.Add(new TEnumeratorOption("OLEDBProvider", 1028, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance, TMSServerEnumerator.MetaClass.Instance, TMSConnectDialogService.MetaClass.Instance}, TOLEDBProvider.prAuto, typeof(TOLEDBProvider)));
				FConnectionOptions.Add(new TEnumeratorOption("Authentication", 1002, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance, TMSConnectDialogService.MetaClass.Instance}, TMSAuthentication.auServer, typeof(TMSAuthentication)));
				// The cast on each integer default is just wide enough for its literal: 15 fits
				// sbyte, 4096 on PacketSize needs short.
				FConnectionOptions.Add(new TIntegerOption("ConnectionTimeout", 1014, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, (sbyte) 15));
				FConnectionOptions.Add(new TStringOption("Language", 1017, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance}, ""));
				FConnectionOptions.Add(new TBooleanOption("PersistSecurityInfo", 1030, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance}, false));
				FConnectionOptions.Add(new TBooleanOption("AutoTranslate", 1026, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance}, true));
				FConnectionOptions.Add(new TStringOption("NetworkLibrary", 1019, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance}, ""));
				FConnectionOptions.Add(new TStringOption("ApplicationName", 1023, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance}, ""));
				FConnectionOptions.Add(new TStringOption("WorkstationID", 1024, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance}, ""));
				FConnectionOptions.Add(new TIntegerOption("PacketSize", 1020, new _TClass[] {TOLEDBConnection.MetaClass.Instance, TMSConnectionParameters.MetaClass.Instance}, (short) 4096));
				// From this option onward, every entry targets TOLEDBConnection only, not
				// TMSConnectionParameters.
				FConnectionOptions.Add(new TStringOption("InitialFileName", 1031, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, ""));
				FConnectionOptions.Add(new TBooleanOption("MultipleActiveResultSets", 1032, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, false));
				FConnectionOptions.Add(new TStringOption("FailoverPartner", 1040, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, ""));
				FConnectionOptions.Add(new TBooleanOption("TrustServerCertificate", 1043, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, false));
				FConnectionOptions.Add(new TIntegerOption("LockTimeout", 1047, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, (short) 2000));
				FConnectionOptions.Add(new TBooleanOption("UseWideMemos", 1055, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, true));
				// The Compact... options that follow form their own group of connection-only
				// settings, mixing enumerator, integer and string kinds.
				FConnectionOptions.Add(new TEnumeratorOption("CompactInitMode", 1054, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, TMSInitMode.imReadWrite, typeof(TMSInitMode)));
				FConnectionOptions.Add(new TIntegerOption("CompactLockEscalation", 1053, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, (sbyte) 100));
				FConnectionOptions.Add(new TEnumeratorOption("CompactTransactionCommitMode", 1051, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, TCompactCommitMode.cmAsynchCommit, typeof(TCompactCommitMode)));
				// 128 exceeds sbyte's maximum of 127, so this default and CompactTempFileMaxSize
				// are cast to byte instead.
				FConnectionOptions.Add(new TIntegerOption("CompactMaxDatabaseSize", 1039, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, (byte) 128));
				// 640 exceeds byte's range of 0 to 255, so it is cast to short.
				FConnectionOptions.Add(new TIntegerOption("CompactMaxBufferSize", 1049, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, (short) 640));
				FConnectionOptions.Add(new TStringOption("CompactTempFileDirectory", 1044, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, ""));
				FConnectionOptions.Add(new TIntegerOption("CompactTempFileMaxSize", 1045, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, (byte) 128));
				FConnectionOptions.Add(new TIntegerOption("CompactDefaultLockEscalation", 1046, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, (sbyte) 100));
				FConnectionOptions.Add(new TIntegerOption("CompactAutoShrinkThreshold", 1048, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, (sbyte) 60));
				FConnectionOptions.Add(new TIntegerOption("CompactFlushInterval", 1050, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, (sbyte) 10));
				FConnectionOptions.Add(new TEnumeratorOption("CompactVersion", 1056, new _TClass[] {TOLEDBConnection.MetaClass.Instance}, TCompactVersion.cvAuto, typeof(TCompactVersion)));
			}
			return FConnectionOptions;
		}
		
		public override TOptionsList GetSQLOptions() {
			// Uses the same lazy-build pattern as GetConnectionOptions, caching in FSQLOptions.
			if (FSQLOptions == null) {
				FSQLOptions = new TOptionsList((Borland.Delphi.Units.System.GetMetaFromObject(this) as TUniProvider.__n007649034f3ce461491a08a6).GetProviderName());
				// The single SQL option is CommandTimeout with id 1015, targeting TOLEDBCommand,
				// with a default of 0.
				FSQLOptions.Add(new TIntegerOption("CommandTimeout", 1015, new _TClass[] {TOLEDBCommand.MetaClass.Instance}, (sbyte) 0));
			}
			return FSQLOptions;
		}
		
		public override TOptionsList GetDataSetOptions() {
			if (FDataSetOptions == null) {
				FDataSetOptions = new TOptionsList((Borland.Delphi.Units.System.GetMetaFromObject(this) as TUniProvider.__n007649034f3ce461491a08a6).GetProviderName());
				// Options in this list target TOLEDBRecordSet or the dataset service class, never
				// the connection.
				FDataSetOptions.Add(new TBooleanOption("FetchAll", 22, new _TClass[] {TOLEDBRecordSet.MetaClass.Instance}, true));
				// This uses the same name and id 1015 as the SQL CommandTimeout but targets
				// TOLEDBRecordSet, so the two lists hold separate entries with separate targets.
				FDataSetOptions.Add(new TIntegerOption("CommandTimeout", 1015, new _TClass[] {TOLEDBRecordSet.MetaClass.Instance}, (sbyte) 0));
				FDataSetOptions.Add(new TBooleanOption("UniqueRecords", 1008, new _TClass[] {TOLEDBRecordSet.MetaClass.Instance}, false));
				FDataSetOptions.Add(new TBooleanOption("CursorUpdate", 1012, new _TClass[] {TOLEDBRecordSet.MetaClass.Instance}, true));
				// QueryIdentity and CheckRowVersion apply to the dataset service returned by
				// GetDataSetServiceClass, not to the recordset.
				FDataSetOptions.Add(new TBooleanOption("QueryIdentity", 101, new _TClass[] {TCustomMSDataSetService.MetaClass.Instance}, true));
				FDataSetOptions.Add(new TBooleanOption("CheckRowVersion", 102, new _TClass[] {TCustomMSDataSetService.MetaClass.Instance}, false));
				FDataSetOptions.Add(new TBooleanOption("DisableMultipleResults", 1066, new _TClass[] {TOLEDBRecordSet.MetaClass.Instance}, false));
			}
			return FDataSetOptions;
		}
		
		public override TOptionsList GetScriptOptions() {
			// The script list is created empty, so callers get a non-null list with no entries,
			// not null.
			if (FScriptOptions == null) {
				FScriptOptions = new TOptionsList((Borland.Delphi.Units.System.GetMetaFromObject(this) as TUniProvider.__n007649034f3ce461491a08a6).GetProviderName());
			}
			return FScriptOptions;
		}
		public override TOptionsList GetLoaderOptions() {
			if (FLoaderOptions == null) {
				FLoaderOptions = new TOptionsList((Borland.Delphi.Units.System.GetMetaFromObject(this) as TUniProvider.__n007649034f3ce461491a08a6).GetProviderName());
				// Every loader option targets TOLEDBLoader, the class returned by GetLoaderClass.
				// Booleans default to false and the two batch sizes to 0.
				FLoaderOptions.Add(new TBooleanOption("KeepIdentity", 1060, new _TClass[] {TOLEDBLoader.MetaClass.Instance}, false));
				FLoaderOptions.Add(new TBooleanOption("KeepNulls", 1061, new _TClass[] {TOLEDBLoader.MetaClass.Instance}, false));
				FLoaderOptions.Add(new TIntegerOption("RowsPerBatch", 1062, new _TClass[] {TOLEDBLoader.MetaClass.Instance}, (sbyte) 0));
				FLoaderOptions.Add(new TIntegerOption("KilobytesPerBatch", 1063, new _TClass[] {TOLEDBLoader.MetaClass.Instance}, (sbyte) 0));
				FLoaderOptions.Add(new TBooleanOption("LockTable", 1064, new _TClass[] {TOLEDBLoader.MetaClass.Instance}, false));
				FLoaderOptions.Add(new TBooleanOption("CheckConstraints", 1065, new _TClass[] {TOLEDBLoader.MetaClass.Instance}, false));
			}
			return FLoaderOptions;
		}
		public override TOptionsList GetDumpOptions() {
			// The dump list holds one entry, IdentityInsert with id 105, targeting the
			// TCustomMSDumpProcessor class returned by GetDumpProcessorClass.
			if (FDumpOptions == null) {
				FDumpOptions = new TOptionsList((Borland.Delphi.Units.System.GetMetaFromObject(this) as TUniProvider.__n007649034f3ce461491a08a6).GetProviderName());
				FDumpOptions.Add(new TBooleanOption("IdentityInsert", 105, new _TClass[] {TCustomMSDumpProcessor.MetaClass.Instance}, false));
			}
			return FDumpOptions;
		}
	}
}

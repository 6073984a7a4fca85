/*
 * Manages one OLE DB connection to SQL Server or a SQL Server Compact database file through COM
 * interfaces. Settings are stored in the F-fields, mostly through SetProp, and most of them are
 * only read while Connect runs. Connect picks provider class IDs and creates IDBInitialize through
 * ConnectProvider. It then applies property sets built from those fields, initializes the data
 * source and opens a session; ExecSQL, GetSchemaRowset and Enlist all work through that session.
 * HRESULTs passed to Check that are neither S_OK nor DB_S_ERRORSOCCURRED go to OLEDBError, which
 * turns the provider's error records into an exception or hands informational messages to
 * OnInfoMessage. Disconnect releases the COM objects only when this instance created them.
 */
using System;
using System.Runtime.InteropServices;

namespace Devart.Sdac
{
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBConnection : Devart.Dac.TCRConnection
	{
		/// <summary>
		/// HRESULT values that Check and Connect test by identity. Any other code is treated as a
		/// failure and handed to OLEDBError.
		/// </summary>
		private const int S_OK = 0;
		private const int DB_S_ERRORSOCCURRED = 0x00040EDA;
		private const int E_FAIL = unchecked((int)0x80004005);
		private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
		private const int CO_E_NOTINITIALIZED = unchecked((int)0x800401F0);

		/// <summary>
		/// COM interfaces of the open data source and session. Connect fills them in order:
		/// IDBInitialize, then IDBProperties and IDBCreateSession from it, then ISessionProperties
		/// from the new session. ReleaseInterfaces releases them and sets them back to null.
		/// </summary>
		protected internal Devart.Sdac.IDBInitialize FIDBInitialize = null;
		protected internal Devart.Sdac.IDBProperties FIDBProperties = null;
		protected internal Devart.Sdac.IDBCreateSession FIDBCreateSession = null;
		protected internal Devart.Sdac.ISessionProperties FISessionProperties = null;
		protected internal Devart.Sdac.ITransactionJoin FITransactionJoin = null;
		/// <summary>
		/// Lazily created by ExecSQL and reused for every later statement. Destroy frees it.
		/// </summary>
		protected internal Devart.Dac.TCRCommand FCommand = null;
		/// <summary>
		/// Server database name, or the file path for the Compact provider.
		/// SetConnectionProperties, SetCompactConnectionProperties, CreateCompactDatabase and
		/// DetectCompactVersion all read it.
		/// </summary>
		protected internal string FDatabase = "";
		protected internal Devart.Sdac.TMSAuthentication FAuthentication = TMSAuthentication.auServer;
		protected internal Devart.Sdac.TOLEDBProvider FProvider = TOLEDBProvider.prSQL;
		protected internal Devart.Sdac.TCompactVersion FCompactVersion = TCompactVersion.cvAuto;
		protected internal Devart.Sdac.TNativeClientVerison FNativeClientVerison = TNativeClientVerison.ncAuto;
		/// <summary>
		/// Default values here are repeated in the constructor. The Compact settings further down
		/// are also compared against these literal values before they are sent, so a changed
		/// default has to be changed in all three places.
		/// </summary>
		protected internal int FConnectionTimeout = 15;
		protected internal bool FQuotedIdentifier = true;
		protected internal string FLanguage;
		protected internal bool FAutoTranslate = true;
		protected internal bool FEncrypt;
		protected internal bool FPersistSecurityInfo;
		protected internal string FNetworkLibrary;
		protected internal int FPacketSize = 4096;
		protected internal string FApplicationName;
		protected internal string FWorkstationID;
		protected internal string FInitialFileName;
		protected internal string FFailoverPartner = "";
		protected internal bool FMultipleActiveResultSets;
		protected internal bool FTrustServerCertificate;
		protected internal string FOldPassword = "";
		/// <summary>
		/// Compact-only settings. SetCompactConnectionProperties and SetCompactSessionProperties
		/// send each one only when it differs from the default shown here, while
		/// CreateCompactDatabase always sends them.
		/// </summary>
		protected internal int FMaxDatabaseSize = 128;
		protected internal int FMaxBufferSize = 640;
		protected internal string FTempFileDirectory = "";
		protected internal int FTempFileMaxSize = 128;
		protected internal int FDefaultLockEscalation = 100;
		protected internal int FDefaultLockTimeout = 2000;
		protected internal int FAutoShrinkThreshold = 60;
		protected internal int FFlushInterval = 10;
		protected internal Devart.Sdac.TCompactCommitMode FTransactionCommitMode = TCompactCommitMode.cmAsynchCommit;
		protected internal int FLockTimeout = 2000;
		protected internal int FLockEscalation = 100;
		protected internal Devart.Sdac.TMSInitMode FInitMode = TMSInitMode.imReadWrite;
		/// <summary>
		/// Server and provider description values exposed read-only through DBMSName, DBMSVer,
		/// ProviderVer and the other properties below. GetServerVersion and GetClientVersion return
		/// them.
		/// </summary>
		protected internal string FDBMSName;
		protected internal string FDBMSVer;
		protected internal int FDBMSPrimaryVer;
		protected internal string FProviderFriendlyName;
		protected internal string FProviderVer;
		protected internal int FProviderPrimaryVer;
		/// <summary>
		/// Class ID of the provider that ConnectProvider actually created. SetConnectionProperties
		/// compares it to choose native-client-only properties, and CreateCompactDatabase uses it
		/// to create the admin object.
		/// </summary>
		protected internal System.Guid FProviderId;
		/// <summary>
		/// Cached column metadata objects. Disconnect frees both of them and leaves them null.
		/// </summary>
		protected internal Devart.Dac.TFieldDescs FColumnsRowsetFieldDescs = null;
		protected internal Devart.Sdac.TOLEDBRecordSet FColumnsMetaInfo = null;
		protected internal int FFldCatalogNameIdx;
		protected internal int FFldSchemaNameIdx;
		protected internal int FFldTableNameIdx;
		protected internal int FFldColumnNameIdx;
		protected internal int FFldFieldNameIdx;
		protected internal int FFldPrecisionIdx;
		protected internal int FFldScaleIdx;
		protected internal int FFldGuidIdx;
		protected internal int FFldColumnNumberIdx;
		protected internal int FFldIsAutoIncIdx;
		protected internal int FFldTypeIdx;
		protected internal int FFldFlagsIdx;
		protected internal int FFldColumnSizeIdx;
		protected internal int FFldComputeModeIdx;
		protected internal int FFldXMLSchemaCollCatalogNameIdx;
		protected internal int FFldXMLSchemaCollSchemaNameIdx;
		protected internal int FFldXMLSchemaCollNameIdx;
		protected internal int FFldAssemblyTypenameIdx;
		protected internal int FFldUDTNameIdx;
		protected internal int FFldUDTSchemanameIdx;
		protected internal int FFldUDTCatalognameIdx;
		/// <summary>
		/// Single handler, not a multicast list. When it is set, OLEDBError also gathers records
		/// for S_OK codes and passes them here instead of throwing.
		/// </summary>
		protected internal Devart.Sdac.TMSInfoMessageProc FOnInfoMessage = null;
		protected internal bool FWideMemos;
		/// <summary>
		/// When true, Connect sends SET LOCK_TIMEOUT with FDefaultLockTimeout to non-Compact
		/// servers after the session is ready.
		/// </summary>
		protected internal bool FSetLockTimeout;
		[return: Borland.Delphi.TAliasType(typeof(Devart.Dac.TCRTransaction.__n06d4a1f28db97cde30976b5c))]
		protected internal override Devart.Dac.TCRTransaction.__n06d4a1f28db97cde30976b5c GetTransactionClass()
		{
			// Returns TOLEDBTransaction.ael as the transaction class used by this connection.
			return TOLEDBTransaction.ael;
		}
		/// <summary>
		/// Releases the session, data source and transaction COM interfaces. Uninitialize is called
		/// on FIDBInitialize before ReleaseComObject on it, so the order of these calls matters if
		/// it is changed.
		/// </summary>
		protected internal void ReleaseInterfaces()
		{
			// Each interface is released only if it is held. Afterwards all four fields are
			// nulled, so calling this again is harmless for them.
			if (FISessionProperties != null)
                Marshal.ReleaseComObject(FISessionProperties);
			if (FIDBInitialize != null)
			{
				FIDBInitialize.Uninitialize();
                Marshal.ReleaseComObject(FIDBInitialize);
			}
			if (FIDBProperties != null)
                Marshal.ReleaseComObject(FIDBProperties);
			if (FIDBCreateSession != null)
                Marshal.ReleaseComObject(FIDBCreateSession);
			((object)base.GetInternalTransaction() as TOLEDBTransaction).ReleaseInterfaces();
			FISessionProperties = null;
			FIDBInitialize = null;
			FIDBProperties = null;
			FIDBCreateSession = null;
		}
		/// <summary>
		/// Opens a schema rowset through IDBSchemaRowset queried from the current session, so a
		/// session must exist. Each restriction is marshalled into a 16-byte OLE VARIANT slot of
		/// one unmanaged block. For example, Count = 3 allocates 48 bytes with slots at offsets 0,
		/// 16 and 32.
		/// </summary>
		protected internal Devart.Sdac.IRowset GetSchemaRowset([System.Runtime.InteropServices.In] System.Guid Schema, 
			object[] rgRestrictions)
		{
			int Count;
			if (rgRestrictions == null)
				Count = 0;
			else
				Count = rgRestrictions.Length;
			// Empty string restrictions are replaced with Null in the caller's own array, so the
			// provider treats them as unrestricted instead of matching an empty name.
			for (int i = 0; i < Count; i++)
			{
				if (Borland.Vcl.Units.Variants.VarType(rgRestrictions[i]) == 8 // varOleStr
					&& System.Convert.ToString(rgRestrictions[i]) == "")
					rgRestrictions[i] = Borland.Vcl.Units.Variants.Null();
			}
			object Intf;
			Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(SessionProperties, typeof(Devart.Sdac.IDBSchemaRowset).TypeHandle, out Intf);
			Devart.Sdac.IDBSchemaRowset SchemaRowset = Intf as Devart.Sdac.IDBSchemaRowset;
			int Size = 16 * Count;
			IntPtr Restrictions = Marshal.AllocHGlobal(Size);
			object Rowset;
			try
			{
				// The block is zeroed first so that every slot is a valid empty variant before
				// SetOleVariant writes to it and before OleVarClear runs in the finally block.
				Devart.Dac.Units.MemUtils.FillChar(Restrictions, Size, 0);
				for (int i = 0; i < Count; i++)
					Devart.Dac.Units.MemUtils.SetOleVariant(
						(IntPtr)((int)Restrictions + 16 * i), rgRestrictions[i]);
				// Check raises through OLEDBError on a failing HRESULT. The finally block below
				// still clears each variant and frees the block in that case.
				this.Check(
					SchemaRowset.GetRowset(
					null, 
					Schema, 
					(uint) Count, 
					Restrictions, 
					Devart.Sdac.Units.OLEDBCUni.IID_IRowset, 
					0, 
					IntPtr.Zero, 
					out Rowset), 
					Component, 
					null, 
					IntPtr.Zero, 
					null);
			}
			finally
			{
				// Clearing each variant frees any string or other memory SetOleVariant placed in
				// it. This must happen before FreeHGlobal, or that memory would be lost.
				for (int i = 0; i < Count; i++)
					Devart.Dac.Units.MemUtils.OleVarClear(
						(IntPtr)((int)Restrictions + 16 * i));
				Marshal.FreeHGlobal(Restrictions);
			}
			return Rowset as Devart.Sdac.IRowset;
		}
		/// <summary>
		/// Applies initialization properties to FIDBProperties before IDBInitialize.Initialize, so
		/// Connect must have queried FIDBProperties first. Compact connections use their own
		/// property set. Server connections send a base DBINIT set, then a SQL Server init set,
		/// then Encrypt, NetworkLibrary and PacketSize in separate sets.
		/// </summary>
		protected internal void SetConnectionProperties()
		{
			if (FProvider == TOLEDBProvider.prCompact)
				SetCompactConnectionProperties(this);
			else
			{
				TOLEDBPropertiesSet Props = new TOLEDBPropertiesSet(this, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_DBINIT);
				try
				{
					// An empty server name falls back to the "(local)" data source.
					if (!string.IsNullOrEmpty(this.FServer))
						Props.AddPropStr(59, this.FServer, false);
					else
						Props.AddPropStr(59, "(local)", false);
					Props.AddPropStr(233, this.FDatabase, false);
					Props.AddPropInt(66, this.FConnectionTimeout);
					// Windows authentication sends a single empty-string property. Server
					// authentication with both user name and password empty sends the user name
					// "sa" and no password property.
					switch (this.FAuthentication)
					{
						case Devart.Sdac.TMSAuthentication.auWindows:
							Props.AddPropStr(7, "", false);
							break;
						case Devart.Sdac.TMSAuthentication.auServer:
							if (string.IsNullOrEmpty(this.FUsername) 
								&& string.IsNullOrEmpty(this.FPassword))
								Props.AddPropStr(12, "sa", false);
							else
							{
								Props.AddPropStr(12, this.FUsername, false);
								Props.AddPropStr(9, this.FPassword, false);
							}
							break;
					}
					// The persist flag is added only when true; false leaves the provider's own
					// setting.
					if (this.FPersistSecurityInfo)
						Props.AddPropBool(11, this.FPersistSecurityInfo, false);
					Props.AddPropSmallInt(64, 4);
					Props.AddPropInt(60, 0);
					Props.SetProperties(FIDBProperties);
				}
				finally
				{
					Props.Free();
				}
				// Second set with SQL Server specific init properties. When no application name is
				// set, the executable's file name is sent instead: GetModuleFileName fills a
				// 360-character buffer and ExtractFileName keeps only the name part.
				TOLEDBPropertiesSet Props1 = new TOLEDBPropertiesSet(this, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_SQLSERVERDBINIT);
				try
				{
					if (!string.IsNullOrEmpty(this.FWorkstationID))
						Props1.AddPropStr(11, this.FWorkstationID, false);
					if (!string.IsNullOrEmpty(this.FApplicationName))
						Props1.AddPropStr(10, this.FApplicationName, false);
					else
					{
						System.Text.StringBuilder Buf = new System.Text.StringBuilder(360);
						uint Size;
						string FileName;
						Size = 360;
						Borland.Vcl.Units.Windows.GetModuleFileName(0, Buf, Size);
						FileName = Borland.Vcl.Units.SysUtils.ExtractFileName(Buf.ToString());
						Props1.AddPropStr(10, FileName, false);
					}
					if (!string.IsNullOrEmpty(this.FLanguage))
						Props1.AddPropStr(4, this.FLanguage, true);
					Props1.AddPropBool(8, this.FAutoTranslate, true);
					// GUIDs are compared in their string forms. Only the two SQL Native Client
					// class IDs accept the MARS, trust-certificate and old-password properties.
					if (Borland.Vcl.Units.SysUtils.GUIDToString(this.FProviderId) == 
						Borland.Vcl.Units.SysUtils.GUIDToString(Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI) 
						|| Borland.Vcl.Units.SysUtils.GUIDToString(this.FProviderId) == 
						Borland.Vcl.Units.SysUtils.GUIDToString(Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI10))
					{
						if (this.FMultipleActiveResultSets)
							Props1.AddPropBool(16, this.FMultipleActiveResultSets, false);
						if (this.FTrustServerCertificate)
							Props1.AddPropBool(21, this.FTrustServerCertificate, false);
						if (!string.IsNullOrEmpty(this.FOldPassword))
							Props1.AddPropStr(19, this.FOldPassword, false);
					}
					else if (!string.IsNullOrEmpty(this.FOldPassword))
						throw new System.Exception(
							"Provider must be SQL Native Client for changing password");
					if (!string.IsNullOrEmpty(this.FInitialFileName))
						Props1.AddPropStr(12, this.FInitialFileName, false);
					if (!string.IsNullOrEmpty(this.FFailoverPartner))
						Props1.AddPropStr(18, this.FFailoverPartner, false);
					Props1.SetProperties(FIDBProperties);
				}
				finally
				{
					Props1.Free();
				}
				// Encrypt, NetworkLibrary and PacketSize each get their own property set and
				// SetProperties call, so an error can be annotated with the name of the value that
				// caused it before it is rethrown.
				if (this.FEncrypt)
				{
					TOLEDBPropertiesSet Props2 = new TOLEDBPropertiesSet(this, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_SQLSERVERDBINIT);
					try
					{
						Props2.AddPropBool(13, this.FEncrypt, false);
						try
						{
							Props2.SetProperties(FIDBProperties);
						}
						catch (System.Exception Ex)
						{
							System.Exception E = Ex;
							Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(
								ref E, "Wrong Encrypt value", new object[0]);
							throw E;
						}
					}
					finally
					{
						Props2.Free();
					}
				}
				if (!string.IsNullOrEmpty(this.FNetworkLibrary))
				{
					TOLEDBPropertiesSet Props3 = new TOLEDBPropertiesSet(this, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_SQLSERVERDBINIT);
					try
					{
						Props3.AddPropStr(6, this.FNetworkLibrary, true);
						try
						{
							Props3.SetProperties(FIDBProperties);
						}
						catch (System.Exception Ex)
						{
							System.Exception E = Ex;
							Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(
								ref E, "Wrong NetworkLibrary value", new object[0]);
							throw E;
						}
					}
					finally
					{
						Props3.Free();
					}
				}
				TOLEDBPropertiesSet Props4 = new TOLEDBPropertiesSet(this, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_SQLSERVERDBINIT);
				try
				{
					Props4.AddPropInt(9, this.FPacketSize);
					try
					{
						Props4.SetProperties(FIDBProperties);
					}
					catch (System.Exception Ex)
					{
						System.Exception E = Ex;
						Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(
							ref E, "Wrong PacketSize value", new object[0]);
						throw E;
					}
				}
				finally
				{
					Props4.Free();
				}
			}
		}
		/// <summary>
		/// Always stores the value. The SET statement runs only on a live connection, so before
		/// connecting Connect applies it later from the stored field.
		/// </summary>
		protected internal void SetQuotedIdentifier([System.Runtime.InteropServices.In] bool Value)
		{
			FQuotedIdentifier = Value;
			if (FConnected)
			{
				if (Value)
					this.ExecSQL("SET QUOTED_IDENTIFIER ON");
				else
					this.ExecSQL("SET QUOTED_IDENTIFIER OFF");
			}
		}
		/// <summary>
		/// Replaces Dest with new TOLEDBFieldDesc copies of every item in Source, copying only the
		/// attributes listed below. Every Source item must be a TOLEDBFieldDesc. An empty Source
		/// leaves Dest empty.
		/// </summary>
		protected internal static void AssignFieldDescs(Devart.Dac.TFieldDescs Source, Devart.Dac.TFieldDescs Dest)
		{
			Devart.Sdac.TOLEDBFieldDesc FieldDesc;
			Devart.Sdac.TOLEDBFieldDesc SourceFieldDesc;
			Dest.Clear();
			int Count = Source.Count;
			for (int i = 0; i < Count; i++)
			{
				SourceFieldDesc = Source.get_Items(i) as Devart.Sdac.TOLEDBFieldDesc;
				FieldDesc = new Devart.Sdac.TOLEDBFieldDesc();
				// The new descriptor is added to Dest first and filled in afterwards, so Dest owns
				// it from the start.
				Dest.Add(FieldDesc);
				FieldDesc.Name = SourceFieldDesc.Name;
				FieldDesc.ActualName = SourceFieldDesc.ActualName;
				FieldDesc.DataType = SourceFieldDesc.DataType;
				FieldDesc.SubDataType = SourceFieldDesc.SubDataType;
				FieldDesc.Length = SourceFieldDesc.Length;
				FieldDesc.Scale = SourceFieldDesc.Scale;
				FieldDesc.FieldNo = SourceFieldDesc.FieldNo;
				FieldDesc.ActualFieldNo = SourceFieldDesc.ActualFieldNo;
				FieldDesc.Size = SourceFieldDesc.Size;
				FieldDesc.Offset = SourceFieldDesc.Offset;
				FieldDesc.DataOffset = SourceFieldDesc.DataOffset;
				FieldDesc.Required = SourceFieldDesc.Required;
				FieldDesc.ReadOnly = SourceFieldDesc.ReadOnly;
				FieldDesc.IsKey = SourceFieldDesc.IsKey;
				FieldDesc.Fixed = SourceFieldDesc.Fixed;
				FieldDesc.Hidden = SourceFieldDesc.Hidden;
			}
		}
		/// <summary>
		/// Forwards to the base handler unchanged. OLEDBError calls it only when OnError is
		/// assigned, and the handler may clear Fail to stop the exception.
		/// </summary>
		protected internal override void DoError(System.Exception E, ref bool Fail)
		{
			base.DoError(E, ref Fail);
		}
		/// <summary>
		/// Creates a new Compact database file through IDBDataSourceAdmin.CreateDataSource, using
		/// FProviderId chosen earlier by ConnectProvider. It builds two unmanaged DBPROPSET
		/// entries: one with a single 52-byte property holding the file path, and one with ten
		/// 52-byte properties (520 bytes) for the Compact settings.
		/// </summary>
		protected internal unsafe void CreateCompactDatabase()
		{
			IntPtr _DBPropArr = IntPtr.Zero;
			IntPtr _DBProp = IntPtr.Zero;
			IntPtr _ADBProp = IntPtr.Zero;
			PDBPropSet ADBPropArr;
			PDBProp DBProp;
			Devart.Sdac.IDBDataSourceAdmin DataSource;
			object unknown;
			try
			{
				int Res;
				object Intf;
				Res = Borland.Vcl.Units.ActiveX.CoCreateInstance(
					FProviderId, null, 1, Devart.Sdac.Units.OLEDBCUni.IID_IDBDataSourceAdmin, out Intf);
				DataSource = Intf as Devart.Sdac.IDBDataSourceAdmin;
				this.Check(Res, Component, null, IntPtr.Zero, null);
				// Zeroing each block gives every property entry empty default fields before the
				// code writes its ID, options and value.
				_ADBProp = Marshal.AllocHGlobal(52);
				Devart.Dac.Units.MemUtils.FillChar(_ADBProp, 52, 0);
				DBProp = (PDBProp)_ADBProp;
				DBProp.dwPropertyID = 59;
				DBProp.dwOptions = 0;
				DBProp.vValue = FDatabase;
				_DBProp = Marshal.AllocHGlobal(520);
				Devart.Dac.Units.MemUtils.FillChar(_DBProp, 520, 0);
				DBProp = (PDBProp)_DBProp;
				DBProp.dwPropertyID = 508;
				DBProp.dwOptions = 0;
				DBProp.vValue = Devart.Sdac.Units.OLEDBAccessUni.VarAsBooleanType(FEncrypt);
				// The offset steps of 52 bytes place the ten properties at offsets 0, 52, 104 and
				// so on up to 468. This matches the 520 bytes allocated, and it matches the
				// cProperties value of 10 set below.
				DBProp = (PDBProp)(IntPtr)((int)_DBProp + 52);
				DBProp.dwPropertyID = 507;
				DBProp.dwOptions = 0;
				DBProp.vValue = FPassword;
				DBProp = (PDBProp)(IntPtr)((int)_DBProp + 104);
				DBProp.dwPropertyID = 523;
				DBProp.dwOptions = 0;
				DBProp.vValue = FMaxDatabaseSize;
				DBProp = (PDBProp)(IntPtr)((int)_DBProp + 156);
				DBProp.dwPropertyID = 506;
				DBProp.dwOptions = 0;
				DBProp.vValue = FMaxBufferSize;
				DBProp = (PDBProp)(IntPtr)((int)_DBProp + 208);
				DBProp.dwPropertyID = 510;
				DBProp.dwOptions = 0;
				DBProp.vValue = FTempFileDirectory;
				DBProp = (PDBProp)(IntPtr)((int)_DBProp + 260);
				DBProp.dwPropertyID = 526;
				DBProp.dwOptions = 0;
				DBProp.vValue = FTempFileMaxSize;
				DBProp = (PDBProp)(IntPtr)((int)_DBProp + 312);
				DBProp.dwPropertyID = 509;
				DBProp.dwOptions = 0;
				DBProp.vValue = FDefaultLockEscalation;
				DBProp = (PDBProp)(IntPtr)((int)_DBProp + 364);
				DBProp.dwPropertyID = 511;
				DBProp.dwOptions = 0;
				DBProp.vValue = FDefaultLockTimeout;
				DBProp = (PDBProp)(IntPtr)((int)_DBProp + 416);
				DBProp.dwPropertyID = 514;
				DBProp.dwOptions = 0;
				DBProp.vValue = FAutoShrinkThreshold;
				DBProp = (PDBProp)(IntPtr)((int)_DBProp + 468);
				DBProp.dwPropertyID = 518;
				DBProp.dwOptions = 0;
				DBProp.vValue = FFlushInterval;
				// Room for exactly two property sets, matching the count of 2 passed to
				// CreateDataSource.
				_DBPropArr = Marshal.AllocHGlobal(sizeof(Devart.Sdac.DBPROPSET) << 1);
				Devart.Dac.Units.MemUtils.FillChar(_DBPropArr, 
					sizeof(Devart.Sdac.DBPROPSET) << 1, 0);
				ADBPropArr = (PDBPropSet)_DBPropArr;
				ADBPropArr.guidPropertySet = Devart.Sdac.Units.OLEDBCUni.DBPROPSET_DBINIT;
				ADBPropArr.rgProperties = _ADBProp;
				ADBPropArr.cProperties = 1;
				ADBPropArr = (PDBPropSet)(IntPtr)((int)_DBPropArr + sizeof(Devart.Sdac.DBPROPSET));
				ADBPropArr.guidPropertySet = Devart.Sdac.Units.OLEDBCUni.DBPROPSET_SSCE_DBINIT;
				ADBPropArr.rgProperties = _DBProp;
				ADBPropArr.cProperties = 10;
				this.Check(DataSource.CreateDataSource(2, _DBPropArr, null, Devart.Sdac.Units.OLEDBCUni.IID_IUnknown, out unknown), 
					Component, null, IntPtr.Zero, null);
			}
			finally
			{
				// All three blocks are freed whether or not creation succeeded. Each block is
				// checked for zero first, because an earlier failure can leave some of them
				// unallocated.
				unknown = null;
				if (_DBPropArr != IntPtr.Zero)
					Marshal.FreeHGlobal(_DBPropArr);
				if (_DBProp != IntPtr.Zero)
					Marshal.FreeHGlobal(_DBProp);
				if (_ADBProp != IntPtr.Zero)
					Marshal.FreeHGlobal(_ADBProp);
			}
		}
		/// <summary>
		/// Joins the session to a distributed transaction through ITransactionJoin, which is
		/// queried from the session. The isolation level read from the transaction selects the
		/// matching OLE DB isolation flag, and any other level throws through AssertionFailure.
		/// </summary>
		protected internal override void Enlist(Devart.Dac.TMTSTransaction Transaction)
		{
			int Flags;
			int Outside;
			object Level = null;
			Transaction.GetProp(35, ref Level);
			switch ((Devart.Dac.TCRIsolationLevel)System.Convert.ToByte(Level))
			{
				case Devart.Dac.TCRIsolationLevel.ilReadCommitted:
					Flags = Devart.Sdac.Units.OLEDBCUni.ISOLATIONLEVEL_READCOMMITTED;
					break;
				case Devart.Dac.TCRIsolationLevel.ilReadUncommitted:
					Flags = Devart.Sdac.Units.OLEDBCUni.ISOLATIONLEVEL_READUNCOMMITTED;
					break;
				case Devart.Dac.TCRIsolationLevel.ilRepeatableRead:
					Flags = Devart.Sdac.Units.OLEDBCUni.ISOLATIONLEVEL_REPEATABLEREAD;
					break;
				case Devart.Dac.TCRIsolationLevel.ilIsolated:
					Flags = Devart.Sdac.Units.OLEDBCUni.ISOLATIONLEVEL_SERIALIZABLE;
					break;
				default:
					AssertionFailure(4407);
					Flags = 0;
					break;
			}
			Outside = 0;
			Devart.Sdac.ITransactionOptions Options = null;
			object Intf;
			Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(FISessionProperties, typeof(Devart.Sdac.ITransactionJoin).TypeHandle, out Intf);
            FITransactionJoin = Intf as Devart.Sdac.ITransactionJoin;
            // Outside and Options are passed as 0 and null, so only the isolation flag shapes the
            // join.
            Check(FITransactionJoin.JoinTransaction(Transaction.MTSTransaction, Flags, 
                (uint) Outside, Options), Component, 
				null, IntPtr.Zero, null);
		}
		/// <summary>
		/// Leaves the distributed transaction by joining a null transaction. Nothing happens if
		/// Enlist was never called.
		/// </summary>
		protected internal override void UnEnlist(Devart.Dac.TMTSTransaction Transaction)
		{
			if (FITransactionJoin != null)
				Check(FITransactionJoin.JoinTransaction(null, 0, 0, null), Component, 
					null, IntPtr.Zero, null);
		}
		/// <summary>
		/// Re-exposes the base flags without changing their behaviour.
		/// </summary>
		protected internal new bool EnableBCD
		{
			get
			{
				return base.EnableBCD;
			}
			set
			{
				base.EnableBCD = value;
			}
		}
		protected internal new bool EnableFMTBCD
		{
			get
			{
				return base.EnableFMTBCD;
			}
			set
			{
				base.EnableFMTBCD = value;
			}
		}

        /// <summary>
        /// Sets the same defaults as the field initializers. The Compact methods compare against
        /// these literal values when deciding which properties to send.
        /// </summary>
        public TOLEDBConnection()
            : base()
		{
			FCommand = null;
			FAuthentication = TMSAuthentication.auServer;
			FProvider = TOLEDBProvider.prSQL;
			FCompactVersion = TCompactVersion.cvAuto;
			FNativeClientVerison = TNativeClientVerison.ncAuto;
			FDatabase = "";
			FQuotedIdentifier = true;
			FPacketSize = 4096;
			FAutoTranslate = true;
			FConnectionTimeout = 15;
			FOldPassword = "";
			FFailoverPartner = "";
			FMaxDatabaseSize = 128;
			FMaxBufferSize = 640;
			FTempFileDirectory = "";
			FTempFileMaxSize = 128;
			FDefaultLockEscalation = 100;
			FDefaultLockTimeout = 2000;
			FAutoShrinkThreshold = 60;
			FFlushInterval = 10;
			FTransactionCommitMode = TCompactCommitMode.cmAsynchCommit;
			FLockTimeout = 2000;
			FLockEscalation = 100;
			FInitMode = TMSInitMode.imReadWrite;
		}
		/// <summary>
		/// Runs once because of the Disposed_ guard. The connection is disconnected before the
		/// shared command is freed and before base cleanup runs.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				this.Disconnect();
				if (FCommand != null)
					FCommand.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		/// <summary>
		/// Treats S_OK and DB_S_ERRORSOCCURRED as success. Every other code, including any other
		/// success code, is handed to OLEDBError, which raises or aborts.
		/// </summary>
		public virtual void Check([System.Runtime.InteropServices.In] [Borland.Vcl.HRESULT] 
			int Status, object Component, 
			[System.Runtime.InteropServices.DefaultParameterValue(null)] TAnalyzeMethod AnalyzeMethod, 
			[System.Runtime.InteropServices.In] IntPtr Arg, 
			[System.Runtime.InteropServices.DefaultParameterValue(null)] System.Exception Err)
		{
			switch (Status)
			{
				case S_OK:
					break;
				case DB_S_ERRORSOCCURRED:
					break;
				default:
					this.OLEDBError(Status, Component, AnalyzeMethod, Arg, Err);
					break;
			}
		}
		/// <summary>
		/// Builds an exception from the thread's current IErrorInfo and its records, then either
		/// throws it or gives it to OnInfoMessage. When the code is S_OK and no handler is set,
		/// nothing happens. When the caller passes Err, that exception is used and extended instead
		/// of a new one.
		/// </summary>
		public void OLEDBError([System.Runtime.InteropServices.In] [Borland.Vcl.HRESULT] 
			int ErrorCode, object Component, 
			[System.Runtime.InteropServices.DefaultParameterValue(null)] TAnalyzeMethod AnalyzeMethod, 
			[System.Runtime.InteropServices.In] IntPtr Arg, 
			[System.Runtime.InteropServices.DefaultParameterValue(null)] System.Exception Err)
		{
			IErrorRecords IErrRc = null;
			ISQLServerErrorInfo ErrRc = null;
			string ErrStr = null;
			SSERRORINFO Lastinfo = default(SSERRORINFO);
			if (ErrorCode != S_OK || FOnInfoMessage != null)
			{
				EOLEDBError e;
				System.Exception _e;
				IErrorInfo ErrorInfo;
				IntPtr _SSErrorInfo;
				SSERRORINFO SSErrorInfo;
				IntPtr Source;
				string OtherErrDesc = "";
				_e = Err;
				string AddInfo;
				uint Records = 0;
				bool Fail;
				ERRORINFO BasicErrorInfo;
				object obj;
				// The description from IErrorInfo is the fallback message. IErrorRecords on the
				// same object supplies one record per provider error.
				if (Devart.Sdac.Units.OLEDBIntfUni.GetErrorInfo(0, out ErrorInfo) == 0)
				{
					ErrorInfo.GetDescription(out ErrStr);
					IErrRc = (IErrorRecords)(object)ErrorInfo;
					if (IErrRc != null)
						IErrRc.GetRecordCount(out Records);
					if (Records > 0)
					{
						// Walks records from last to first, prepending each SQL Server message.
						// With three records, the indices go 2, 1, 0 and the text ends up in the
						// order record 0, record 1, record 2. Lastinfo keeps the details of the
						// highest-index record that has SQL Server info.
						uint Index = Records - 1;
						do
						{
							if (IErrRc.GetCustomErrorObject(Index, 
								Devart.Sdac.Units.OLEDBCUni.IID_ISQLServerErrorInfo, 
								out obj) == S_OK)
							{
								ErrRc = obj as Devart.Sdac.ISQLServerErrorInfo;
							}
							obj = null;
							if (ErrRc != null && ErrRc.GetErrorInfo(out _SSErrorInfo, out Source) == S_OK 
								&& _SSErrorInfo != IntPtr.Zero)
							{
								SSErrorInfo = (Devart.Sdac.SSERRORINFO)
									Marshal.PtrToStructure(_SSErrorInfo, 
									typeof(Devart.Sdac.SSERRORINFO));
								if (string.IsNullOrEmpty(OtherErrDesc))
								{
									Lastinfo = SSErrorInfo;
									OtherErrDesc = SSErrorInfo.pwszMessage;
								}
								else
									OtherErrDesc = SSErrorInfo.pwszMessage + "\r\n" + OtherErrDesc;
								// Both pointers returned by GetErrorInfo are COM task memory and
								// are freed here, after the message has been copied out by
								// PtrToStructure.
								Devart.Sdac.Units.OLEDBAccessUni.FreeCoMem(Source);
								Devart.Sdac.Units.OLEDBAccessUni.FreeCoMem(_SSErrorInfo);
							}
							Index--;
						}
						while (Index != uint.MaxValue);
						if (!string.IsNullOrEmpty(OtherErrDesc) && Err == null)
							Err = new Devart.Sdac.EMSError(Lastinfo, ErrorCode, OtherErrDesc);
					}
				}
				// Without SQL Server records or a caller-supplied error, a plain EOLEDBError is
				// made. An S_OK code with nothing to report returns here without raising.
				if (Err == null)
				{
					if (ErrorCode == S_OK)
						return;
					if (string.IsNullOrEmpty(ErrStr))
					{
						// For example, error code 0x80004005 formats as "OLE DB error occured.
						// Code 80004005h".
						ErrStr = Devart.Dac.Units.MemUtils._Format(
							"OLE DB error occured. Code %Xh", 
							new object[] {ErrorCode});
					}
					if (ErrorCode == CO_E_NOTINITIALIZED)
						ErrStr = ErrStr + ".\r\nCoInitialize has not been called.";
					Err = new Devart.Sdac.EOLEDBError(ErrorCode, ErrStr);
				}
				// The analyze callback can append context for this code and Arg to the message.
				if (AnalyzeMethod != null)
				{
					AddInfo = AnalyzeMethod(ErrorCode, Arg);
					if (!string.IsNullOrEmpty(AddInfo))
						Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Err, AddInfo, new object[0]);
				}
				(Err as Devart.Sdac.EOLEDBError).Component = Component;
				(Err as Devart.Sdac.EOLEDBError).FOLEDBErrorCode = ErrorCode;
				// Adds one child error per record to the exception's list. After each record, the
				// last child in the list receives that record's HRESULT and interface ID from its
				// basic error info.
				if (Records > 0)
				{
					for (uint Index = 0; Index < Records; Index++)
					{
						if (IErrRc.GetCustomErrorObject(Index, 
							Devart.Sdac.Units.OLEDBCUni.IID_ISQLServerErrorInfo, out obj) == S_OK)
						{
							ErrRc = obj as Devart.Sdac.ISQLServerErrorInfo;
							if (ErrRc != null && ErrRc.GetErrorInfo(out _SSErrorInfo, out Source) == S_OK 
								&& _SSErrorInfo != IntPtr.Zero)
							{
								SSErrorInfo = PtrToSSErrorInfo(_SSErrorInfo);
								(Err as Devart.Sdac.EOLEDBError).FErrors.FList.Add(
									new EMSError(SSErrorInfo, 0, SSErrorInfo.pwszMessage));
								Devart.Sdac.Units.OLEDBAccessUni.FreeCoMem(Source);
								Devart.Sdac.Units.OLEDBAccessUni.FreeCoMem(_SSErrorInfo);
							}
							else
								(Err as Devart.Sdac.EOLEDBError).FErrors.FList.Add(
									new EOLEDBError(ErrorCode, ErrStr));
						}
						e = (Err as EOLEDBError)[(Err as EOLEDBError).ErrorCount - 1];
						if (IErrRc.GetBasicErrorInfo(Index, out BasicErrorInfo) == S_OK)
						{
							e.FOLEDBErrorCode = BasicErrorInfo.hrError;
							e.Fiid = BasicErrorInfo.iid;
						}
					}
				}
				// An S_OK code reaches here only when a handler is set, so the gathered messages
				// are informational. The handler receives them and the exception object is freed
				// afterwards without being thrown.
				if (ErrorCode == S_OK && FOnInfoMessage != null)
				{
					if (Err == null)
						AssertionFailure(3419);
					try
					{
						FOnInfoMessage((Devart.Sdac.EMSError) Err);
					}
					finally
					{
						Borland.Delphi.TObjectHelper.Free(Err);
					}
				}
				else
				{
                    // Fail starts as true and an OnError handler may clear it. The error is thrown
                    // only when Fail stays true and the caller passed no Err. Otherwise Abort
                    // raises a silent exception, and the error object is freed only when Fail was
                    // cleared.
                    Fail = true;
					try
					{
						if (OnError != null)
							this.DoError((Devart.Dac.EDAError) Err, ref Fail);
						if (Fail && _e == null)
							throw Err;
						Borland.Vcl.Units.SysUtils.Abort();
					}
					finally
					{
						if (!Fail)
							Borland.Delphi.TObjectHelper.Free(Err);
					}
				}
			}
		}
		/// <summary>
		/// Does nothing when already connected. The order is fixed: create the provider object,
		/// query IDBProperties, apply init properties, Initialize, set data source properties,
		/// create the session, set session properties, then base.Connect. Any failure except
		/// EFailOver releases every interface acquired so far and rethrows.
		/// </summary>
		public override void Connect([System.Runtime.InteropServices.In] string ConnectString)
		{
			if (!FConnected)
			{
				try
				{
					int Res = 0;
					TCompactVersion CompactVer;
					object Intf;
					// Each provider choice passes its candidate class IDs in order of preference
					// to ConnectProvider. For example, prAuto tries SQLNCLI10, then SQLNCLI, then
					// SQLOLEDB, and stops at the first one that is registered.
					if (FProvider == TOLEDBProvider.prAuto)
					{
						Res = ConnectProvider(this, 
							Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI10, 
							Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI, 
							Devart.Sdac.Units.OLEDBCUni.CLSID_SQLOLEDB);
					}
					else if (FProvider == TOLEDBProvider.prSQL)
					{
						Res = ConnectProvider(this, Devart.Sdac.Units.OLEDBCUni.CLSID_SQLOLEDB);
					}
					else if (FProvider == TOLEDBProvider.prNativeClient)
					{
						if (FNativeClientVerison == TNativeClientVerison.ncAuto)
						{
							Res = ConnectProvider(this, 
								Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI10, 
								Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI);
						}
						else if (FNativeClientVerison == TNativeClientVerison.nc2008)
						{
							Res = ConnectProvider(this, 
								Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI10);
						}
						else
						{
							AssertionFailure(3857);
						}
					}
					else if (FProvider == TOLEDBProvider.prCompact)
					{
						// For Compact, the version stored in the file can override cvAuto, and a
						// stored version that conflicts with an explicit setting raises an error
						// inside DetectCompactVersion.
						CompactVer = FCompactVersion;
						DetectCompactVersion(this, ref CompactVer);
						if (CompactVer == TCompactVersion.cvAuto)
						{
							Res = ConnectProvider(this, 
								Devart.Sdac.Units.OLEDBCUni.CLSID_SQLSERVERCE_3_5, 
								Devart.Sdac.Units.OLEDBCUni.CLSID_SQLSERVERCE_3_0);
						}
						else if (CompactVer == TCompactVersion.cv30)
						{
							Res = ConnectProvider(this, 
								Devart.Sdac.Units.OLEDBCUni.CLSID_SQLSERVERCE_3_0);
						}
						else if (CompactVer == TCompactVersion.cv35)
						{
							Res = ConnectProvider(this, 
								Devart.Sdac.Units.OLEDBCUni.CLSID_SQLSERVERCE_3_5);
						}
					}
					else
						Borland.Vcl.Units.Db.DatabaseError("Wrong provider name", null);
					// REGDB_E_CLASSNOTREG is what ConnectProvider returns when no candidate is
					// registered, so it gets its own message instead of the generic OLE DB error.
					if (Res == REGDB_E_CLASSNOTREG)
                        Borland.Vcl.Units.Db.DatabaseError("Required provider is not installed", null);
					else
						this.Check(Res, Component, null, IntPtr.Zero, null);
					Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(FIDBInitialize, typeof(Devart.Sdac.IDBProperties).TypeHandle, out Intf);
					FIDBProperties = Intf as Devart.Sdac.IDBProperties;
					SetConnectionProperties();
					Res = FIDBInitialize.Initialize();
					// For Compact, E_FAIL is turned into an exception by OLEDBError just to read
					// its message. A missing database file leads to creating the file and calling
					// Initialize once more. Any other message is rethrown.
					if (Res == E_FAIL && FProvider == TOLEDBProvider.prCompact)
					{
						try
						{
							this.OLEDBError(Res, Component, null, IntPtr.Zero, null);
						}
						catch (EOLEDBError E)
						{
							if (Borland.Delphi.Units.System.Pos("The database file cannot be found", 
								E.Message) > 0)
							{
								this.CreateCompactDatabase();
								Res = FIDBInitialize.Initialize();
							}
							else
								throw;
						}
					}
					this.Check(Res, Component, null, IntPtr.Zero, null);
					SetDataSourceProperties(this);
					Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(FIDBInitialize, typeof(Devart.Sdac.IDBCreateSession).TypeHandle, out Intf);
					FIDBCreateSession = Intf as Devart.Sdac.IDBCreateSession;
					this.Check(FIDBCreateSession.CreateSession(null, Devart.Sdac.Units.OLEDBCUni.IID_ISessionProperties, out Intf), 
						Component, null, IntPtr.Zero, null);
					FISessionProperties = Intf as Devart.Sdac.ISessionProperties;
					SetSessionProperties(this);
					this.GetConnectionProperties();
					// FConnected is set only after all steps succeed. SetQuotedIdentifier and
					// ExecSQL below depend on it, because SetQuotedIdentifier runs its statement
					// only on a live connection.
					base.Connect(ConnectString);
					FConnected = true;
					FNativeConnection = true;
					// Only a false setting is sent here; a true value sends no statement.
					if (!FQuotedIdentifier)
						this.SetQuotedIdentifier(FQuotedIdentifier);
					if (FProvider != TOLEDBProvider.prCompact && FSetLockTimeout)
						this.ExecSQL("SET LOCK_TIMEOUT " + Borland.Vcl.Units.SysUtils.IntToStr(FDefaultLockTimeout));
				}
				catch (Devart.Dac.EFailOver)
				{
				}
				catch (System.Exception)
				{
					this.ReleaseInterfaces();
					throw;
				}
			}
		}
		/// <summary>
		/// Interfaces are released only for a native connection. A connection that borrowed them
		/// through AssignConnect just drops its flag, leaving release to the connection that
		/// created them.
		/// </summary>
		public override void Disconnect()
		{
			if (FConnected)
			{
				if (FNativeConnection)
					this.ReleaseInterfaces();
				FConnected = false;
				// FreeAndNil takes a ref object, so each field goes through a local variable and
				// the resulting null is written back.
				object MetaInfo = FColumnsMetaInfo;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref MetaInfo);
				FColumnsMetaInfo = MetaInfo as TOLEDBRecordSet;
				object FieldDescs = FColumnsRowsetFieldDescs;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref FieldDescs);
				FColumnsRowsetFieldDescs = FieldDescs as Devart.Dac.TFieldDescs;
			}
		}
		/// <summary>
		/// Copies only the listed settings from Source, which must be a TOLEDBConnection.
		/// Interfaces are not copied here; AssignConnect does that.
		/// </summary>
		public override void Assign(Devart.Dac.TCRConnection Source)
		{
			base.Assign(Source);
			Devart.Sdac.TOLEDBConnection OLEDBConnSource = 
				(object) Source as Devart.Sdac.TOLEDBConnection;
			FConnectionTimeout = OLEDBConnSource.FConnectionTimeout;
			FDatabase = OLEDBConnSource.FDatabase;
			FAuthentication = OLEDBConnSource.FAuthentication;
			FProvider = OLEDBConnSource.FProvider;
			FQuotedIdentifier = OLEDBConnSource.FQuotedIdentifier;
			FLanguage = OLEDBConnSource.FLanguage;
			FEncrypt = OLEDBConnSource.FEncrypt;
			FPersistSecurityInfo = OLEDBConnSource.FPersistSecurityInfo;
			FAutoTranslate = OLEDBConnSource.FAutoTranslate;
			FNetworkLibrary = OLEDBConnSource.FNetworkLibrary;
			FApplicationName = OLEDBConnSource.FApplicationName;
			FWorkstationID = OLEDBConnSource.FWorkstationID;
			FPacketSize = OLEDBConnSource.FPacketSize;
			FMaxDatabaseSize = OLEDBConnSource.FMaxDatabaseSize;
		}
		/// <summary>
		/// Shares Source's COM interfaces and internal transaction state instead of opening a new
		/// connection. FNativeConnection is false, so Disconnect here will not release what Source
		/// owns. Passing this same connection does nothing, and a null Source only disconnects.
		/// </summary>
		public override void AssignConnect(Devart.Dac.TCRConnection Source)
		{
			if (!object.Equals(Source, this))
			{
				this.Disconnect();
				if (Source != null)
				{
					Devart.Sdac.TOLEDBConnection _Source = (object) Source as Devart.Sdac.TOLEDBConnection;
					this.Assign(_Source);
					FISessionProperties = _Source.FISessionProperties;
					FIDBInitialize = _Source.FIDBInitialize;
					FIDBProperties = _Source.FIDBProperties;
					FIDBCreateSession = _Source.FIDBCreateSession;
					FInternalTransaction.AssignConnect(_Source.FInternalTransaction);
					FConnected = true;
					FNativeConnection = false;
				}
			}
		}
		public Devart.Sdac.IDBCreateSession GetIDBCreateSession()
		{
			return FIDBCreateSession;
		}
		/// <summary>
		/// Builds a session on an IDBCreateSession supplied from outside, and fails by assertion if
		/// already connected. On failure, ReleaseInterfaces runs, which also releases the passed-in
		/// object now held in FIDBCreateSession.
		/// </summary>
		public void SetIDBCreateSession(Devart.Sdac.IDBCreateSession CreateSession)
		{
            if (FConnected)
                AssertionFailure(3998);
            try {
                FIDBCreateSession = CreateSession;
                object Intf;
                Check(FIDBCreateSession.CreateSession(null, Devart.Sdac.Units.OLEDBCUni.IID_ISessionProperties,
                    out Intf), Component, null, System.IntPtr.Zero, null);
                FISessionProperties = Intf as Devart.Sdac.ISessionProperties;
                FConnected = true;
                if (!FQuotedIdentifier)
                    SetQuotedIdentifier(FQuotedIdentifier);
            }
            catch (System.Exception)
            {
                ReleaseInterfaces();
                throw;
            }
		}
		/// <summary>
		/// Runs one statement on the shared command, creating it and binding it to this connection
		/// on first use. The cursor state is reset in the finally block so the command stays
		/// reusable even after a failed statement.
		/// </summary>
		public void ExecSQL([System.Runtime.InteropServices.In] string Text)
		{
			if (FCommand == null)
			{
				FCommand = new Devart.Sdac.TOLEDBCommand();
				((object)FCommand as Devart.Sdac.TOLEDBCommand).FConnection = this;
			}
			Devart.Dac.TCRCommand Command;
			Command = FCommand;
			Command.SetSQL(Text);
			try
			{
				Command.Execute(1);
			}
			finally
			{
				Command.SetCursorState(Devart.Dac.TCursorState.csInactive);
			}
		}
		/// <summary>
		/// Returns the stored server version fields; they stay empty until they have been filled.
		/// </summary>
		public override string GetServerVersion()
		{
			return DBMSVer;
		}
		public override string GetServerVersionFull()
		{
			return DBMSName + " " + DBMSVer;
		}
		public override string GetClientVersion()
		{
			return ProviderVer;
		}
		/// <summary>
		/// Database switching is refused only for the Compact provider, where the database is a
		/// file.
		/// </summary>
		public override bool CanChangeDatabase()
		{
			return FProvider != TOLEDBProvider.prCompact;
		}
		/// <summary>
		/// Maps property IDs to fields. The IDs from 1016 up are written as offsets from 1014.
		/// Unknown IDs are passed to the base class, whose result is returned. The database and
		/// quoted-identifier IDs go through their setters so a live connection is updated at once.
		/// </summary>
		public override bool SetProp(int Prop, [System.Runtime.InteropServices.In] 
			[Borland.Vcl.Variant] object Value)
		{
			bool Result = true;
			switch (Prop)
			{
				case 38:
					this.SetDatabase(System.Convert.ToString(Value));
					break;
				case 1002:
					// Enum settings are unboxed directly, so Value must hold a value of that enum
					// type.
					FAuthentication = (TMSAuthentication) Value;
					break;
				case 1014:
					FConnectionTimeout = System.Convert.ToInt32(Value);
					break;
				case 1014 + 2:
					this.SetQuotedIdentifier(System.Convert.ToBoolean(Value));
					break;
				case 1014 + 3:
					FLanguage = System.Convert.ToString(Value);
					break;
				case 1014 + 4:
					FEncrypt = System.Convert.ToBoolean(Value);
					break;
				case 1014 + 5:
					FNetworkLibrary = System.Convert.ToString(Value);
					break;
				case 1014 + 6:
					FPacketSize = System.Convert.ToInt32(Value);
					break;
				case 1014 + 9:
					FApplicationName = System.Convert.ToString(Value);
					break;
				case 1014 + 10:
					FWorkstationID = System.Convert.ToString(Value);
					break;
				case 1014 + 12:
					FAutoTranslate = System.Convert.ToBoolean(Value);
					break;
				case 1014 + 14:
					FProvider = (Devart.Sdac.TOLEDBProvider) Value;
					break;
				case 1014 + 16:
					FPersistSecurityInfo = System.Convert.ToBoolean(Value);
					break;
				case 1014 + 17:
					FInitialFileName = System.Convert.ToString(Value);
					break;
				case 1014 + 18:
					FMultipleActiveResultSets = System.Convert.ToBoolean(Value);
					break;
				case 1014 + 24:
					FOldPassword = System.Convert.ToString(Value);
					break;
				case 1014 + 25:
					FMaxDatabaseSize = System.Convert.ToInt32(Value);
					break;
				case 1014 + 26:
					FFailoverPartner = System.Convert.ToString(Value);
					break;
				case 1014 + 29:
					FTrustServerCertificate = System.Convert.ToBoolean(Value);
					break;
				case 1014 + 30:
					FTempFileDirectory = System.Convert.ToString(Value);
					break;
				case 1014 + 31:
					FTempFileMaxSize = System.Convert.ToInt32(Value);
					break;
				case 1014 + 32:
					FDefaultLockEscalation = System.Convert.ToInt32(Value);
					break;
				case 1014 + 33:
					FDefaultLockTimeout = System.Convert.ToInt32(Value);
					break;
				case 1014 + 34:
					FAutoShrinkThreshold = System.Convert.ToInt32(Value);
					break;
				case 1014 + 35:
					FMaxBufferSize = System.Convert.ToInt32(Value);
					break;
				case 1014 + 36:
					FFlushInterval = System.Convert.ToInt32(Value);
					break;
				case 1014 + 37:
					FTransactionCommitMode = (TCompactCommitMode) Value;
					break;
				case 1014 + 38:
					FLockTimeout = System.Convert.ToInt32(Value);
					break;
				case 1014 + 39:
					FLockEscalation = System.Convert.ToInt32(Value);
					break;
				case 1014 + 40:
					FInitMode = (TMSInitMode) Value;
					break;
				case 1014 + 41:
					FWideMemos = System.Convert.ToBoolean(Value);
					break;
				case 1014 + 42:
					FCompactVersion = (TCompactVersion) Value;
					break;
				case 1014 + 44:
					FSetLockTimeout = System.Convert.ToBoolean(Value);
					break;
				case 1014 + 45:
					FNativeClientVerison = (TNativeClientVerison) Value;
					break;
				default:
					Result = base.SetProp(Prop, Value);
					break;
			}
			return Result;
		}
		/// <summary>
		/// Reads back a smaller set of IDs than SetProp accepts. 1028 and 1039 equal 1014+14 and
		/// 1014+25, the provider and maximum database size IDs used in SetProp. Other IDs go to the
		/// base class.
		/// </summary>
		public override bool GetProp(int Prop, [Borland.Vcl.Variant] ref object Value)
		{
			bool Result = true;
			switch (Prop)
			{
				case 38:
					Value = FDatabase;
					break;
				case 1002:
					Value = FAuthentication;
					break;
				case 1014:
					Value = FConnectionTimeout;
					break;
				case 1028:
					Value = FProvider;
					break;
				case 1039:
					Value = FMaxDatabaseSize;
					break;
				default:
					Result = base.GetProp(Prop, ref Value);
					break;
			}
			return Result;
		}
		/// <summary>
		/// Refuses an empty name on a live connection. When a data source exists, the normalized
		/// name is pushed to it at once, switching the current database. The field keeps the value
		/// as given, not the normalized form.
		/// </summary>
		public void SetDatabase([System.Runtime.InteropServices.In] string Value)
		{
			TOLEDBPropertiesSet Props;
			if (FConnected && string.IsNullOrEmpty(Value))
				Borland.Vcl.Units.Db.DatabaseError("Changing database name to default value is not allowed", null);
            if (FIDBProperties != null)
			{
				Props = new TOLEDBPropertiesSet(this, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_DATASOURCE);
				try
				{
					Props.AddPropStr(37, 
						Devart.Sdac.Units.OLEDBAccessUni.OLEDBSQLInfo.NormalizeName(
							Value, false, false), false);
					Props.SetProperties(FIDBProperties);
				}
				finally
				{
					Props.Free();
				}
			}
			FDatabase = Value;
		}
		/// <summary>
		/// Valid means IDBInitialize is held and a comment-only batch runs without an exception.
		/// Any exception marks the connection invalid instead of propagating.
		/// </summary>
		public override bool CheckIsValid()
		{
			bool Result;

            FIsValid = FIDBInitialize != null;
            if (FIsValid) {
                try {
                    ExecSQL("/* Check connection */");
                }
                catch (System.Exception)
                {
                    FIsValid = false;
                }
            }
            Result = FIsValid;
			return Result;
		}
		[System.ComponentModel.Browsable(false)]
		public Devart.Sdac.ISessionProperties SessionProperties
		{
			get
			{
				return FISessionProperties;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public Devart.Sdac.IDBProperties DBProperties
		{
			get
			{
				return FIDBProperties;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public string DBMSName
		{
			get
			{
				return FDBMSName;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public string DBMSVer
		{
			get
			{
				return FDBMSVer;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public int DBMSPrimaryVer
		{
			get
			{
				return FDBMSPrimaryVer;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public string ProviderFriendlyName
		{
			get
			{
				return FProviderFriendlyName;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public string ProviderVer
		{
			get
			{
				return FProviderVer;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public int ProviderPrimaryVer
		{
			get
			{
				return FProviderPrimaryVer;
			}
		}
		/// <summary>
		/// These accessors are synchronized on the instance, so add and remove cannot overlap with
		/// each other.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Devart.Sdac.TMSInfoMessageProc get_OnInfoMessage()
		{
            return FOnInfoMessage;
		}

        [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnInfoMessage(Devart.Sdac.TMSInfoMessageProc Value)
		{
			FOnInfoMessage = Value;
		}
		/// <summary>
		/// Holds one handler only: add replaces any earlier handler, and remove clears the field
		/// only when given that same handler.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
        public event Devart.Sdac.TMSInfoMessageProc OnInfoMessage
		{
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
                set_OnInfoMessage(
                    value);
			}
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
			{
				if (get_OnInfoMessage() == (object)value)
					set_OnInfoMessage(null);
			}
		}

        /// <summary>
        /// Forces the OLEDBAccessUni class constructor to run first, so its static values are ready
        /// before any member of this class uses them.
        /// </summary>
        static TOLEDBConnection()
        { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.Units.OLEDBAccessUni).TypeHandle); }

		/// <summary>
		/// Never returns. Callers reach it only for states that the surrounding switch or check
		/// does not handle.
		/// </summary>
		private static void AssertionFailure(int Line)
		{
			throw new System.Exception(string.Format("Assertion failure ({0}, line {1})",
				"D:\\Projects\\Delphi\\Dac\\SqlServer\\Source\\OLEDBAccess.pas", Line));
		}

		/// <summary>
		/// Copies the native SSERRORINFO into a managed struct. The caller frees the native memory
		/// afterwards, so the copy must be made first.
		/// </summary>
		private static SSERRORINFO PtrToSSErrorInfo(IntPtr Err)
		{
			return (SSERRORINFO)Marshal.PtrToStructure(Err, typeof(SSERRORINFO));
		}

		/// <summary>
		/// Applies Compact init properties: the database file path, the open mode when it is not
		/// read-write, and the SSCE options that differ from their defaults. A failure in the first
		/// set is annotated as a wrong database file.
		/// </summary>
		private static void SetCompactConnectionProperties([System.Runtime.InteropServices.In] TOLEDBConnection Self)
		{
			TOLEDBPropertiesSet Props = new TOLEDBPropertiesSet(Self, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_DBINIT);
			try
			{
				Props.AddPropStr(59, Self.FDatabase, true);
				// Read-write sends no open-mode property. The other three modes each send a fixed
				// value, and any unhandled mode throws.
				if (Self.FInitMode != TMSInitMode.imReadWrite)
				{
					switch (Self.FInitMode)
					{
						case TMSInitMode.imReadOnly:
							Props.AddPropInt(63, 1);
							break;
						case TMSInitMode.imExclusive:
							Props.AddPropInt(63, 12);
							break;
						case TMSInitMode.imShareRead:
							Props.AddPropInt(63, 4);
							break;
						default:
							AssertionFailure(3517);
							break;
					}
				}
				try
				{
					Props.SetProperties(Self.FIDBProperties);
				}
				catch (System.Exception Ex)
				{
					System.Exception E = Ex;
					Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(
						ref E, "Wrong Database file", new object[0]);
					throw E;
				}
			}
			finally
			{
				Props.Free();
			}
			TOLEDBPropertiesSet Props1 = new TOLEDBPropertiesSet(Self, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_SSCE_DBINIT);
			try
			{
				if (!string.IsNullOrEmpty(Self.FPassword))
					Props1.AddPropStr(507, Self.FPassword, false);
				if (Self.FMaxDatabaseSize != 128)
					Props1.AddPropInt(523, Self.FMaxDatabaseSize);
				if (Self.FMaxBufferSize != 640)
					Props1.AddPropInt(506, Self.FMaxBufferSize);
				if (!string.IsNullOrEmpty(Self.FTempFileDirectory))
					Props1.AddPropStr(510, Self.FTempFileDirectory, false);
				if (Self.FTempFileMaxSize != 128)
					Props1.AddPropInt(526, Self.FTempFileMaxSize);
				if (Self.FDefaultLockEscalation != 100)
					Props1.AddPropInt(509, Self.FDefaultLockEscalation);
				if (Self.FDefaultLockTimeout != 2000)
					Props1.AddPropInt(511, Self.FDefaultLockTimeout);
				if (Self.FAutoShrinkThreshold != 60)
					Props1.AddPropInt(514, Self.FAutoShrinkThreshold);
				if (Self.FFlushInterval != 10)
					Props1.AddPropInt(518, Self.FFlushInterval);
				Props1.SetProperties(Self.FIDBProperties);
			}
			finally
			{
				Props1.Free();
			}
		}

		/// <summary>
		/// Sets the session's isolation level from the internal transaction, which must exist.
		/// Compact sessions use their own set of properties instead.
		/// </summary>
		private static void SetSessionProperties([System.Runtime.InteropServices.In] TOLEDBConnection Self)
		{
			object IsolationLevel = null;
			if (Self.FProvider == TOLEDBProvider.prCompact)
				SetCompactSessionProperties(Self);
			else
			{
				TOLEDBPropertiesSet Props = new TOLEDBPropertiesSet(Self, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_SESSION);
				try
				{
					if (Self.GetInternalTransaction() == null)
						AssertionFailure(3743);
					Self.GetInternalTransaction().GetProp(35, ref IsolationLevel);
					Props.AddPropInt(190, 
						Devart.Sdac.Units.OLEDBAccessUni.ConvertIsolationLevelToOLEDBIsoLevel(
							(Devart.Dac.TCRIsolationLevel) IsolationLevel));
					Props.SetProperties(Self.FISessionProperties);
				}
				finally
				{
					Props.Free();
				}
			}
		}

		/// <summary>
		/// Lock timeout and escalation are sent only when they differ from 2000 and 100. The commit
		/// mode is always sent: asynchronous sends 0 and synchronous sends 1.
		/// </summary>
		private static void SetCompactSessionProperties([System.Runtime.InteropServices.In] TOLEDBConnection Self)
		{
			TOLEDBPropertiesSet Props = new TOLEDBPropertiesSet(Self, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_SSCE_SESSION);
			try
			{
				if (Self.FLockTimeout != 2000)
					Props.AddPropInt(513, Self.FLockTimeout);
				if (Self.FLockEscalation != 100)
					Props.AddPropInt(524, Self.FLockEscalation);
				switch (Self.FTransactionCommitMode)
				{
					case TCompactCommitMode.cmAsynchCommit:
						Props.AddPropInt(512, 0);
						break;
					case TCompactCommitMode.cmSynchCommit:
						Props.AddPropInt(512, 1);
						break;
					default:
						AssertionFailure(3726);
						break;
				}
				Props.SetProperties(Self.FISessionProperties);
			}
			finally
			{
				Props.Free();
			}
		}

		/// <summary>
		/// Sends one boolean data source property after Initialize, and only for non-Compact
		/// providers.
		/// </summary>
		private static void SetDataSourceProperties([System.Runtime.InteropServices.In] TOLEDBConnection Self)
		{
			if (Self.FProvider != TOLEDBProvider.prCompact)
			{
				TOLEDBPropertiesSet Props = new TOLEDBPropertiesSet(Self, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_DATASOURCE);
				try
				{
					Props.AddPropBool(237, true, false);
					Props.SetProperties(Self.FIDBProperties);
				}
				finally
				{
					Props.Free();
				}
			}
		}

		/// <summary>
		/// Tries each class ID in order and stops at the first whose creation returns anything
		/// other than REGDB_E_CLASSNOTREG, recording that ID in FProviderId. That result may itself
		/// be a failure, which Connect then passes to Check. With no IDs given, it returns 0.
		/// </summary>
		[return: Borland.Vcl.HRESULT]
		private static int ConnectProvider([System.Runtime.InteropServices.In] TOLEDBConnection Self, 
			[System.Runtime.InteropServices.In] params System.Guid[] clsid)
		{
			int Res = 0;
			int Count = clsid != null ? clsid.Length : 0;
			for (int i = 0; i < Count; i++)
			{
				object Intf;
				Res = Borland.Vcl.Units.ActiveX.CoCreateInstance(clsid[i], null, 1, 
					Devart.Sdac.Units.OLEDBCUni.IID_IDBInitialize, out Intf);
				// Overwritten on every attempt, so after all candidates fail it holds whatever the
				// last attempt returned.
				Self.FIDBInitialize = Intf as IDBInitialize;
				if (Res != REGDB_E_CLASSNOTREG)
				{
					Self.FProviderId = clsid[i];
					break;
				}
			}
			return Res;
		}

		/// <summary>
		/// Reads a 4-byte value at offset 16 of an existing file at least 20 bytes long and matches
		/// it against two known values. Read errors are ignored, and a missing or short file leaves
		/// CompactVer unchanged.
		/// </summary>
		private static void DetectCompactVersion([System.Runtime.InteropServices.In] TOLEDBConnection Self, 
			ref TCompactVersion CompactVer)
		{
			Borland.Vcl.TFileStream Stream;
			bool Detected = false;
			uint Signature = 0;
			if (Borland.Vcl.Units.SysUtils.FileExists(Self.FDatabase))
			{
				try
				{
					Stream = new Borland.Vcl.TFileStream(Self.FDatabase, 64); // fmOpenRead or fmShareDenyNone
					try
					{
						if (Stream.Size < 20L)
							return;
						Stream.Seek(16L, Borland.Vcl.TSeekOrigin.soBeginning);
						Stream.ReadBuffer(ref Signature, 4);
						if (Signature == 3004180)
						{
							CompactVer = TCompactVersion.cv30;
							Detected = true;
						}
						else if (Signature == 3505053)
						{
							CompactVer = TCompactVersion.cv35;
							Detected = true;
						}
					}
					finally
					{
						Stream.Free();
					}
				}
				catch (System.Exception)
				{
				}
				// A detected file version that contradicts an explicitly chosen version is an
				// error. Under cvAuto the detected version is simply used.
				if (Detected && Self.FCompactVersion != TCompactVersion.cvAuto && Self.FCompactVersion != CompactVer)
					Borland.Vcl.Units.Db.DatabaseError("The database file cannot be open with the current version of SQL Server Compact Edition", null);
			}
		}
	}
}

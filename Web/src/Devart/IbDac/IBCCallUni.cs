using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Devart.IbDac
{
	/// <summary>
	/// Thread-safe list of loaded client libraries, one TGDS per file name. The list owns its
	/// entries: Clear frees every one.
	/// </summary>
	[TUnitName("Devart.IbDac.IBCCallUni")]
	public partial class TGDSList : TThreadList, IDisposable
	{
		protected internal bool Disposed_;
		#region Unit constructor, destructor

		static TGDSList() // unit constructor
		{
			RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCCallUni).TypeHandle);
		}
		#endregion Unit constructor, destructor

		#region Methods
		/// <summary>
		/// Dest: TGDSList; Source: @Devart.IbDac.IBCCallUni.TGDSList.Destroy
		/// <para>brief: procedure Destroy(); override;</para>
		/// </summary>
		public virtual void Dispose() // override;
		{
			// The flag makes a repeated Dispose do nothing.
			if (!Disposed_)
			{
				Clear();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Dest: TGDSList; Source: @Devart.IbDac.IBCCallUni.TGDSList.Clear
		/// <para>brief: procedure Clear();</para>
		/// </summary>
		public void Clear()
		{
			// The lock is held while entries are freed and removed, so no other thread can get an
			// entry that is being freed.
			TList List = LockList();
			try
			{
				for (int i = 0; i < List.Count; ++i)
				{
					((TGDS) List[i]).Free();
				}
				List.Clear();
			}
			finally
			{
				UnlockList();
			}
		}

		/// <summary>
		/// Dest: TGDSList; Source: @Devart.IbDac.IBCCallUni.TGDSList.FindGDS
		/// <para>brief: function FindGDS(LibFile: String): TGDS</para>
		/// </summary>
		/// <param name="LibFile">String</param>
		/// <returns>TGDS</returns>
		public TGDS FindGDS([In] string LibFile)
		{
			TGDS Result;
			TList List = LockList();
			try
			{
				// The name is trimmed and compared case-insensitively with each entry's GDSDLL, so
				// " GDS32.DLL " matches "gds32.dll".
				string FileName = Borland.Vcl.Units.SysUtils.Trim(LibFile);
				for (int i = 0; i < List.Count; ++i)
				{
					TGDS GDS = (TGDS) List[i];
					if (Borland.Vcl.Units.SysUtils.AnsiSameText(GDS.GDSDLL, FileName))
					{
						Result = GDS;
						return Result;
					}
				}
				// Returns null when no entry matches, including when the list is empty.
				return null;
			}
			finally
			{
				UnlockList();
			}
		}

		/// <summary>
		/// Dest: TGDSList; Source: @Devart.IbDac.IBCCallUni.TGDSList.GetGDS
		/// <para>brief: function GetGDS(LibFile: String): TGDS</para>
		/// </summary>
		/// <param name="LibFile">String</param>
		/// <returns>TGDS</returns>
		public TGDS GetGDS([In] string LibFile)
		{
			TGDS Result;
			// Find and add run under one lock, so two threads asking for the same file get the
			// same instance.
			TList List = LockList();
			try
			{
				Result = FindGDS(LibFile);
				if (Result == null)
				{
					// The constructor loads the library and throws on failure. In that case
					// nothing is added to the list.
					Result = new TGDS(LibFile);
					List.Add(Result);
				}
			}
			finally
			{
				UnlockList();
			}
			return Result;
		}
		#endregion Methods
	}
}
namespace Devart.IbDac
{
	[TUnitName("Devart.IbDac.IBCCallUni")]
	public partial class TGDS : IDisposable
	{
		protected internal int hIBCLib;
		protected internal int hXMLLib;
		public string GDSDLL;
		public string IBXMLDLL;
		public string VersionSt;
		public Currency Version;
		public Tisc_attach_database isc_attach_database;
		public Tisc_array_gen_sdl isc_array_gen_sdl;
		public Tisc_array_get_slice isc_array_get_slice;
		public Tisc_array_lookup_bounds isc_array_lookup_bounds;
		public Tisc_array_lookup_desc isc_array_lookup_desc;
		public Tisc_array_set_desc isc_array_set_desc;
		public Tisc_array_put_slice isc_array_put_slice;
		public Tisc_blob_default_desc isc_blob_default_desc;
		public Tisc_blob_default_desc2 isc_blob_default_desc2;
		public Tisc_blob_gen_bpb isc_blob_gen_bpb;
		public Tisc_blob_gen_bpb2 isc_blob_gen_bpb2;
		public Tisc_blob_info isc_blob_info;
		public Tisc_blob_lookup_desc isc_blob_lookup_desc;
		public Tisc_blob_lookup_desc2 isc_blob_lookup_desc2;
		public Tisc_blob_set_desc isc_blob_set_desc;
		public Tisc_blob_set_desc2 isc_blob_set_desc2;
		public Tisc_cancel_blob isc_cancel_blob;
		public Tisc_cancel_events isc_cancel_events;
		public Tisc_close_blob isc_close_blob;
		public Tisc_commit_retaining isc_commit_retaining;
		public Tisc_commit_transaction isc_commit_transaction;
		public Tisc_create_blob2 isc_create_blob2;
		public Tisc_database_info isc_database_info;
		public Tisc_decode_date isc_decode_date;
		public Tisc_decode_sql_date isc_decode_sql_date;
		public Tisc_decode_sql_time isc_decode_sql_time;
		public Tisc_detach_database isc_detach_database;
		public Tisc_drop_database isc_drop_database;
		public Tisc_dsql_alloc_statement2 isc_dsql_alloc_statement2;
		public Tisc_dsql_describe isc_dsql_describe;
		public Tisc_dsql_describe_bind isc_dsql_describe_bind;
		public Tisc_dsql_execute isc_dsql_execute;
		public Tisc_dsql_execute2 isc_dsql_execute2;
		public Tisc_dsql_execute_immediate isc_dsql_execute_immediate;
		public Tisc_dsql_fetch isc_dsql_fetch;
		public Tisc_dsql_free_statement isc_dsql_free_statement;
		public Tisc_dsql_prepare isc_dsql_prepare;
		public Tisc_dsql_set_cursor_name isc_dsql_set_cursor_name;
		public Tisc_dsql_sql_info isc_dsql_sql_info;
		public Tisc_encode_date isc_encode_date;
		public Tisc_encode_sql_date isc_encode_sql_date;
		public Tisc_encode_sql_time isc_encode_sql_time;
		public Tisc_seek_blob isc_seek_blob;
		public Tisc_interprete isc_interprete;
		public Tisc_open_blob2 isc_open_blob2;
		public Tisc_release_savepoint isc_release_savepoint;
		public Tisc_rollback_retaining isc_rollback_retaining;
		public Tisc_rollback_savepoint isc_rollback_savepoint;
		public Tisc_rollback_transaction isc_rollback_transaction;
		public Tisc_prepare_transaction isc_prepare_transaction;
		public Tisc_prepare_transaction2 isc_prepare_transaction2;
		public Tisc_transaction_info isc_transaction_info;
		public Tisc_put_segment isc_put_segment;
		public Tisc_get_segment isc_get_segment;
		public Tisc_que_events isc_que_events;
		public Tisc_event_counts isc_event_counts;
		public Tisc_event_block isc_event_block;
		public Tisc_free isc_free;
		public Tisc_start_multiple isc_start_multiple;
		public Tisc_start_savepoint isc_start_savepoint;
		public Tisc_sqlcode isc_sqlcode;
		public Tisc_sql_interprete isc_sql_interprete;
		public Tisc_get_client_version isc_get_client_version;
		public Tisc_get_client_major_version isc_get_client_major_version;
		public Tisc_get_client_minor_version isc_get_client_minor_version;
		public Tisc_dsql_execute2_m isc_dsql_execute2_m;
		public Tisc_dsql_exec_immed3_m isc_dsql_exec_immed3_m;
		public Tisc_dsql_fetch_m isc_dsql_fetch_m;
		public Tisc_dsql_insert_m isc_dsql_insert_m;
		public Tisc_dsql_prepare_m isc_dsql_prepare_m;
		public Tisc_dsql_batch_execute_immed isc_dsql_batch_execute_immed;
		public Tisc_dsql_xml_fetch isc_dsql_xml_fetch;
		public Tisc_dsql_xml_fetch_all isc_dsql_xml_fetch_all;
		public Tisc_dsql_xml_buffer_fetch isc_dsql_xml_buffer_fetch;
		public Tisc_service_attach isc_service_attach;
		public Tisc_service_detach isc_service_detach;
		public Tisc_service_query isc_service_query;
		public Tisc_service_start isc_service_start;
		public TBLOB_open BLOB_open;
		public TBLOB_put BLOB_put;
		public TBLOB_get BLOB_get;
		public TBLOB_close BLOB_close;
		public TBLOB_display BLOB_display;
		public TBLOB_dump BLOB_dump;
		public TBLOB_edit BLOB_edit;
		public TBLOB_load BLOB_load;
		public TBLOB_text_dump BLOB_text_dump;
		public TBLOB_text_load BLOB_text_load;
		public TBopen Bopen;
		public TBopen2 Bopen2;
		protected internal bool Disposed_;
		#region Methods
		/// <summary>
		/// Dest: TGDS; Source: @Devart.IbDac.IBCCallUni.TGDS.LoadGDS
		/// <para>brief: procedure LoadGDS();</para>
		/// </summary>
		protected internal void LoadGDS()
		{
			if (string.IsNullOrEmpty(GDSDLL))
				GDSDLL = "gds32.dll";
			IBXMLDLL = "ibxml.dll";
			// If the load fails, the method throws before the XML handle or the function pointers
			// are set.
			hIBCLib = Borland.Vcl.Units.Windows.LoadLibraryEx(GDSDLL, 0, 8);
			if (hIBCLib == 0)
			{
				throw new Exception("Cannot load client DLL: " + GDSDLL);
			}
			// The XML library is loaded only when the name contains "GDS32" in any case; the name
			// is uppercased before the search. Otherwise the handle stays 0, and FreeGDS skips a 0 handle.
			if (Borland.Delphi.Units.System.Pos("GDS32", Borland.Vcl.Units.SysUtils.UpperCase(GDSDLL)) == 0)
			{
				hXMLLib = 0;
			}
			else
			{
				hXMLLib = Borland.Vcl.Units.Windows.LoadLibrary(IBXMLDLL);
			}
			// Must run after the library handles are set.
			InitFunctions();
		}

		/// <summary>
		/// Dest: TGDS; Source: @Devart.IbDac.IBCCallUni.TGDS.FreeGDS
		/// <para>brief: procedure FreeGDS();</para>
		/// </summary>
		protected internal void FreeGDS()
		{
			// Each handle is zeroed after it is freed, and the version is reset, so a second call
			// is harmless.
			if (hIBCLib != 0)
			{
				Borland.Vcl.Units.Windows.FreeLibrary(hIBCLib);
				hIBCLib = 0;
			}
			if (hXMLLib != 0)
			{
				Borland.Vcl.Units.Windows.FreeLibrary(hXMLLib);
				hXMLLib = 0;
			}
			VersionSt = @"";
			Version = (Currency) 0;
		}

		public TGDS([In] string LibFile)
		{
			GDSDLL = Borland.Vcl.Units.SysUtils.Trim(LibFile);
			LoadGDS();
		}

		/// <summary>
		/// Dest: TGDS; Source: @Devart.IbDac.IBCCallUni.TGDS.Destroy
		/// <para>brief: procedure Destroy(); override;</para>
		/// </summary>
		public virtual void Dispose() // override;
		{
			if (!Disposed_)
			{
				FreeGDS();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Dest: TGDS; Source: @Devart.IbDac.IBCCallUni.TGDS.GetIBError
		/// <para>brief: procedure GetIBError(ErrorCode: Integer; UseUnicode: Boolean; var ErrorNumber: Integer; var StatusVector: IntPtr; var ErrorMsg: String; var SQLErrorMsg: String);</para>
		/// </summary>
		/// <param name="ErrorCode">Integer</param>
		/// <param name="UseUnicode">Boolean</param>
		/// <param name="ErrorNumber">var Integer</param>
		/// <param name="StatusVector">var IntPtr</param>
		/// <param name="ErrorMsg">var String</param>
		/// <param name="SQLErrorMsg">var String</param>
		/// <returns>void</returns>
		public unsafe void GetIBError(int ErrorCode, bool UseUnicode, ref int ErrorNumber, ref /*IntPtr*/ nint StatusVector, ref string ErrorMsg, ref string SQLErrorMsg)
		{
			// P is a 4096-byte text buffer. Ptr is a pointer-sized cell holding the status vector
			// address, which isc_interprete walks through call by call.
			nint P = Marshal.AllocHGlobal(4096);
			nint Ptr = Marshal.AllocHGlobal(sizeof(nint));
			try
			{
				// The error number is the second 32-bit word of the status vector.
				ErrorNumber = Marshal.ReadInt32(StatusVector, 4);
				Marshal.WriteIntPtr(Ptr, StatusVector);
				// Zeroing the first byte gives an empty string if the call writes no text.
				Marshal.WriteByte(P, 0x0);
				isc_sql_interprete.Invoke((short) ErrorCode, P, 4096);
				SQLErrorMsg = Units.IBCCallUni.PtrToStringGDS(P, UseUnicode);
				ErrorMsg = @"";
				Marshal.WriteByte(P, 0x0);
				// Each successful call appends one message line prefixed by CRLF, so a non-empty
				// ErrorMsg starts with "\r\n". The loop stops when the call returns 0 or less.
				while (isc_interprete.Invoke(P, Ptr) > 0)
				{
					ErrorMsg = ErrorMsg + "\r\n" + Units.IBCCallUni.PtrToStringGDS(P, UseUnicode);
				}
			}
			finally
			{
				// Both buffers are freed even if a native call throws.
				Marshal.FreeHGlobal(P);
				Marshal.FreeHGlobal(Ptr);
			}
		}

		public AnsiChar getb([In] nint p) // inline;
		{
			AnsiChar Result = (AnsiChar) 32;
			return Result;
		}

		public int putb(AnsiChar x, [In] nint p) // inline;
		{
			int Result = -1;
			return Result;
		}

		public int putbx(AnsiChar x, [In] nint p) // inline;
		{
			int Result = -1;
			return Result;
		}
		#endregion Methods

		#region __Object methods

		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public TClass ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// Dest: TGDS; Source: @System.TObject.ClassName
		/// <para>brief: class function ClassName(); static;</para>
		/// </summary>
		/// <returns>String</returns>
		[TMethodAttribute(4u)]
		public static string ClassName(MetaTGDS Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}

		/// <summary>
		/// Dest: TGDS; Source: @System.TObject.ClassNameIs
		/// <para>brief: class function ClassNameIs(Name: String): Boolean; static;</para>
		/// </summary>
		/// <param name="Name">String</param>
		/// <returns>Boolean</returns>
		[TMethodAttribute(4u)]
		public static bool ClassNameIs(MetaTGDS Self, [In] string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		/// <summary>
		/// Dest: TGDS; Source: @System.TObject.ClassParent
		/// <para>brief: class function ClassParent(); static;</para>
		/// </summary>
		/// <returns>TClass</returns>
		[TMethodAttribute(4u)]
		[return: TAliasType(typeof(TClass))]
		public static TClass ClassParent(MetaTGDS Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}

		/// <summary>
		/// Dest: TGDS; Source: @System.TObject.ClassInfo
		/// <para>brief: class function ClassInfo(); static;</para>
		/// </summary>
		/// <returns>Pointer</returns>
		[TMethodAttribute(4u)]
		public static Type ClassInfo(MetaTGDS Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}

		/// <summary>
		/// Dest: TGDS; Source: @System.TObject.InheritsFrom
		/// <para>brief: class function InheritsFrom(AClass: TClass): Boolean; overload; static;</para>
		/// </summary>
		/// <param name="AClass">TClass</param>
		/// <returns>Boolean</returns>
		[TMethodAttribute(4u)]
		public static bool InheritsFrom(MetaTGDS Self, TClass AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		/// <summary>
		/// Dest: TGDS; Source: @System.TObject.MethodAddress
		/// <para>brief: class function MethodAddress(Name: String): void*; overload; static;</para>
		/// </summary>
		/// <param name="AName">String</param>
		/// <returns>void*</returns>
		[TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTGDS Self, [In] string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		/// <summary>
		/// Dest: TGDS; Source: @System.TObject.MethodName
		/// <para>brief: class function MethodName(Address: void*): String; static;</para>
		/// </summary>
		/// <param name="ACode">void*</param>
		/// <returns>String</returns>
		[TMethodAttribute(4u)]
		public static string MethodName(MetaTGDS Self, System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}

		/// <summary>
		/// Dest: TGDS; Source: @System.TObject.FieldAddress
		/// </summary>
		/// <param name="AName">String</param>
		/// <returns>Pointer</returns>
		public object FieldAddress([In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		/// <summary>
		/// Dest: TGDS; Source: @System.TObject.Dispatch
		/// <para>brief: procedure Dispatch(*Message);</para>
		/// </summary>
		/// <returns>void</returns>
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion __Object methods

		static TGDS() // unit constructor
		{
			RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCCallUni).TypeHandle);
		}
	}
	/// <summary>
	/// Dest: TGDS; Source: @Devart.IbDac.IBCCallUni.TCTime..structure
	/// <para>brief: tm = record, Count: 9</para>
	/// </summary>
	[TUnitName("Devart.IbDac.IBCCallUni")]
	public struct TCTimeStructure
	{
		/// <summary>
		/// Field order and int width follow the C tm record, so the native layout depends on them.
		/// </summary>
		public int tm_sec;
		public int tm_min;
		public int tm_hour;
		public int tm_mday;
		public int tm_mon;
		public int tm_year;
		public int tm_wday;
		public int tm_yday;
		public int tm_isdst;
		#region Unit constructor, destructor

		static TCTimeStructure() // unit constructor
		{
			RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCCallUni).TypeHandle);
		}
		#endregion Unit constructor, destructor
	}
	/// <summary>
	/// Dest: TGDS; Source: @Devart.IbDac.IBCCallUni.TIbXmlda..structure
	/// <para>brief: ib_xmlda = record, Count: 16</para>
	/// </summary>
	[TUnitName("Devart.IbDac.IBCCallUni")]
	public struct Tib_xmlda
	{
		/// <summary>
		/// Field order and types define the native ib_xmlda layout. Reordering or resizing any
		/// field changes what native code reads.
		/// </summary>
		public nint xmlda_file_name;
		public nint xmlda_header_tag;
		public nint xmlda_database_tag;
		public nint xmlda_table_tag;
		public nint xmlda_row_tag;
		public nint xmlda_file_ptr;
		public nint xmlda_temo_buffer;
		public int xmlda_fetch_stata;
		public uint xmlda_flags;
		public uint xmlda_more_data;
		public uint xmlda_temp_size;
		public short xmlda_status;
		public short xmlda_more;
		public ushort xmlda_version;
		public ushort xmlda_array_size;
		public uint xmlda_reserved;
		#region Unit constructor, destructor

		static Tib_xmlda() // unit constructor
		{
			RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCCallUni).TypeHandle);
		}
		#endregion Unit constructor, destructor
	}
}

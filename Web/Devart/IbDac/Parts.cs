// Members the InterBase provider's classes call and whose bodies the first commit lacks: the
// client library's functions bound by name (TGDS.InitFunctions), blob reading and writing
// (TIBCBlob), array items as values and text (TCustomIBCArray), the database parameter names
// (the client's isc_dpb_* codes, 1-based), the event message of an alerter (EventArgs).
namespace Devart.IbDac
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Delphi;
    using Devart.Dac;
    using Devart.Dac.Units;
    using Devart.IbDac.Units;

    /// <summary>An event the server posted: its name and how often it fired; handed from the
    /// alerter's thread to its window.</summary>
    public class EventArgs
    {
        public string Name;
        public int Count;
    }

    public static class TObjectFreeHelper
    {
        /// <summary>Free of an object typed object (a parameter's blob or array).</summary>
        public static void Free(this object Obj)
        {
            TObjectHelper.Free(Obj);
        }
    }

    public partial class TGDS
    {
        /// <summary>Binds each isc_*/BLOB_* function field to the library's export of the same
        /// name (the XML fetch functions come from the XML library), then reads the client version.</summary>
        protected internal void InitFunctions()
        {
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                    continue;
                int lib = f.Name.StartsWith("isc_dsql_xml", StringComparison.Ordinal) ? hXMLLib : hIBCLib;
                IntPtr p = lib == 0 ? IntPtr.Zero : Borland.Vcl.Units.Windows.GetProcAddress(lib, f.Name);
                f.SetValue(this, p == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer(p, f.FieldType));
            }
            if (isc_get_client_major_version != null && isc_get_client_minor_version != null)
            {
                int major = isc_get_client_major_version();
                int minor = isc_get_client_minor_version();
                VersionSt = major.ToString(CultureInfo.InvariantCulture) + "." + minor.ToString(CultureInfo.InvariantCulture);
                Version = (Currency)(major + minor / 10.0);
            }
            else
            {
                // Clients before InterBase 7 and Firebird 1.5 do not report their version.
                VersionSt = "6.0";
                Version = (Currency)6;
            }
        }
    }

    public partial class TGDSConnection
    {
        /// <summary>The database parameter names; a name's code is its position from 1.</summary>
        internal static class DPBConstants
        {
            public static readonly string[] DPBConstantNames = {
                "cdd_pathname", "allocation", "journal", "page_size", "num_buffers", "buffer_length",
                "debug", "garbage_collect", "verify", "sweep", "enable_journal", "disable_journal",
                "dbkey_scope", "number_of_users", "trace", "no_garbage_collect", "damaged", "license",
                "sys_user_name", "encrypt_key", "activate_shadow", "sweep_interval", "delete_shadow",
                "force_write", "begin_log", "quit_log", "no_reserve", "user_name", "password",
                "password_enc", "sys_user_name_enc", "interp", "online_dump", "old_file_size",
                "old_num_files", "old_file", "old_start_page", "old_start_seqno", "old_start_file",
                "drop_walfile", "old_dump_id", "wal_backup_dir", "wal_chkptlen", "wal_numbufs",
                "wal_bufsize", "wal_grp_cmt_wait", "lc_messages", "lc_ctype", "cache_manager",
                "shutdown", "online", "shutdown_delay", "reserved", "overwrite", "sec_attach",
                "disable_wal", "connect_timeout", "dummy_packet_interval", "gbak_attach",
                "sql_role_name", "set_page_buffers", "working_directory", "sql_dialect",
                "set_db_readonly", "set_db_sql_dialect", "gfix_attach", "gstat_attach" };
        }
    }

    public partial class TIBCBlob
    {
        /// <summary>The bytes one isc_get_segment/isc_put_segment call moves at most.</summary>
        public int PieceSize;

        // isc_segment: the segment did not fit the buffer; isc_segstr_eof: the blob has ended.
        private const int isc_segment = 335544366, isc_segstr_eof = 335544367;

        /// <summary>Non-zero while the cache holds data (the base keeps it in one piece; its length stands for it).</summary>
        protected internal IntPtr FirstPiece()
        {
            return new IntPtr(FData == null ? 0 : FData.Length);
        }

        /// <summary>Reads the whole blob of the ID into the cache, segment by segment.</summary>
        public void ReadBlob()
        {
            FNeedReadBlob = false;
            base.Clear();
            if (!IsInit())
                return;
            AllocBlob(true);
            int size = PieceSize > 0 ? Math.Min(PieceSize, 65535) : 16384;
            IntPtr buf = Marshal.AllocHGlobal(size);
            IntPtr segLength = Marshal.AllocHGlobal(2);
            MemoryStream data = new MemoryStream();
            try
            {
                while (true)
                {
                    int status = GDS.isc_get_segment.Invoke(FStatusVector, FHandle, segLength, (ushort)size, buf);
                    int n = (ushort)Marshal.ReadInt16(segLength);
                    if (status != 0 && Marshal.ReadInt32(FStatusVector, 4) == isc_segstr_eof)
                        break;
                    if (status != 0 && Marshal.ReadInt32(FStatusVector, 4) != isc_segment)
                        Check(status);
                    byte[] b = new byte[n];
                    Marshal.Copy(buf, b, 0, n);
                    data.Write(b, 0, n);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
                Marshal.FreeHGlobal(segLength);
                CloseBlob();
            }
            byte[] all = data.ToArray();
            if (all.Length > 0)
            {
                GCHandle h = GCHandle.Alloc(all, GCHandleType.Pinned);
                try { base.Write(0, (uint)all.Length, h.AddrOfPinnedObject()); }
                finally { h.Free(); }
            }
        }

        /// <summary>Creates a new blob from the cache, segment by segment; its ID is the blob's ID after.</summary>
        public void WriteBlob()
        {
            CloseBlob();
            AllocBlob(false);
            byte[] all = FData ?? new byte[0];
            int size = PieceSize > 0 ? Math.Min(PieceSize, 65535) : 16384;
            IntPtr buf = Marshal.AllocHGlobal(size);
            try
            {
                for (int pos = 0; pos < all.Length; pos += size)
                {
                    int n = Math.Min(size, all.Length - pos);
                    Marshal.Copy(all, pos, buf, n);
                    Check(GDS.isc_put_segment.Invoke(FStatusVector, FHandle, (ushort)n, buf));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
                CloseBlob();
            }
        }
    }

    public partial class TCustomIBCArray
    {
        /// <summary>The item at the byte offset of the buffer as a value (the inverse of VariantToBufItem).</summary>
        internal object BufItemToVariant(int Offset)
        {
            switch (FDescAccessor.DataType)
            {
                case 7: return Marshal.ReadInt16(FArrayBuffer, Offset);
                case 8: return Marshal.ReadInt32(FArrayBuffer, Offset);
                case 10: return BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(FArrayBuffer, Offset)), 0);
                case 12: return SQLDateTime(FArrayBuffer + Offset, IBCClassesUni.SQLDateToDateTime);
                case 13: return SQLDateTime(FArrayBuffer + Offset, IBCClassesUni.SQLTimeToDateTime);
                case 35: return SQLDateTime(FArrayBuffer + Offset, IBCClassesUni.SQLTimeStampToDateTime);
                case 14: case 15: case 37: case 38: case 40: case 41:
                    {
                        int len = 0;
                        while (len < FDescAccessor.Length && Marshal.ReadByte(FArrayBuffer, Offset + len) != 0)
                            len++;
                        byte[] b = new byte[len];
                        Marshal.Copy(FArrayBuffer + Offset, b, 0, len);
                        return Encoding.Default.GetString(b);
                    }
                case 16:
                    if (FDescAccessor.Scale == 0)
                        return Marshal.ReadInt64(FArrayBuffer, Offset);
                    return BitConverter.Int64BitsToDouble(Marshal.ReadInt64(FArrayBuffer, Offset));
                case 27: return BitConverter.Int64BitsToDouble(Marshal.ReadInt64(FArrayBuffer, Offset));
                case 17: return Marshal.ReadInt16(FArrayBuffer, Offset) != 0;
                default: throw new Exception(DAConsts.SDataTypeNotSupported);
            }
        }

        private static object SQLDateTime(IntPtr Src, Action<IntPtr, IntPtr> Convert)
        {
            IntPtr d = Marshal.AllocHGlobal(8);
            try
            {
                Convert(Src, d);
                return new TDateTime(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(d)));
            }
            finally
            {
                Marshal.FreeHGlobal(d);
            }
        }

        /// <summary>The buffered items as text in the form SetAsString reads: "(v1; v2; ...)" in
        /// row order, text items quoted.</summary>
        internal string GetAsString()
        {
            if (FArrayBuffer == IntPtr.Zero)
                ReadArray();
            int count = GetCachedSize() / Math.Max(GetItemSize(), 1);
            StringBuilder sb = new StringBuilder("(");
            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                    sb.Append("; ");
                object v = BufItemToVariant(i * GetItemSize());
                if (v is string)
                    sb.Append('\'').Append(((string)v).Replace("'", "''")).Append('\'');
                else if (v is TDateTime)
                    sb.Append('\'').Append(Convert.ToDateTime(v).ToString(CultureInfo.CurrentCulture)).Append('\'');
                else
                    sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            }
            return sb.Append(')').ToString();
        }
    }

    public partial class TIBCArrayUtils
    {
        /// <summary>The address of the array ID a parameter binds.</summary>
        public static IntPtr GetArrayIDPtr(MetaClass Self, TCustomIBCArray Obj)
        {
            return Obj.GetArrayIDPtr();
        }
    }
}

// TSQLVARAccessor: one column or parameter entry (XSQLVAR) of a TSQLDA block, read and written at
// the offsets of the client library's layout the block is allocated with (TSQLDA.AllocSQLDA:
// 152 bytes an entry for vtGDS, 300 for vtGDS7, which adds sqlprecision and 68-byte names).
namespace Devart.IbDac
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public partial class TSQLVARAccessor : IDisposable
    {
        private readonly TSQLDA FOwner;
        private IntPtr FXSQLVAR;
        private TXSQLVARType FType;

        public TSQLVARAccessor(TSQLDA AOwner)
        {
            FOwner = AOwner;
        }

        public void SetXSQLVAR(IntPtr XSQLVAR, TXSQLVARType SQLVARType)
        {
            FXSQLVAR = XSQLVAR;
            FType = SQLVARType;
        }

        private bool V2 { get { return FType == TXSQLVARType.vtGDS7; } }
        private int NameSize { get { return V2 ? 68 : 32; } }
        // Offsets of the fields that follow sqllen: sqldata, sqlind, then four names each led by its length.
        private int DataOfs { get { return V2 ? 12 : 8; } }
        private int NameOfs(int n) { return DataOfs + 8 + n * (2 + NameSize); }

        public short sqltype { get { return Marshal.ReadInt16(FXSQLVAR, 0); } set { Marshal.WriteInt16(FXSQLVAR, 0, value); } }
        public short sqlscale { get { return Marshal.ReadInt16(FXSQLVAR, 2); } set { Marshal.WriteInt16(FXSQLVAR, 2, value); } }

        /// <summary>The precision; the vtGDS layout has none and reads 0.</summary>
        public short sqlprecision
        {
            get { return V2 ? Marshal.ReadInt16(FXSQLVAR, 4) : (short)0; }
            set { if (V2) Marshal.WriteInt16(FXSQLVAR, 4, value); }
        }

        public short sqlsubtype { get { return Marshal.ReadInt16(FXSQLVAR, V2 ? 6 : 4); } set { Marshal.WriteInt16(FXSQLVAR, V2 ? 6 : 4, value); } }
        public ushort sqllen { get { return (ushort)Marshal.ReadInt16(FXSQLVAR, V2 ? 8 : 6); } set { Marshal.WriteInt16(FXSQLVAR, V2 ? 8 : 6, (short)value); } }

        // The layout is the 32-bit one (see the strides above): pointers take 4 bytes.
        public IntPtr sqldata { get { return (IntPtr)Marshal.ReadInt32(FXSQLVAR, DataOfs); } set { Marshal.WriteInt32(FXSQLVAR, DataOfs, (int)value); } }
        public IntPtr sqlind { get { return (IntPtr)Marshal.ReadInt32(FXSQLVAR, DataOfs + 4); } set { Marshal.WriteInt32(FXSQLVAR, DataOfs + 4, (int)value); } }

        public int GetSqlType() { return sqltype; }
        public int GetSqlSubtype() { return sqlsubtype; }
        public int GetSqlScale() { return sqlscale; }
        public int GetSqlLen() { return sqllen; }

        /// <summary>True when the indicator says the value is null.</summary>
        public bool IsNull { get { return (sqltype & 1) == 1 && sqlind != IntPtr.Zero && Marshal.ReadInt16(sqlind) == -1; } }

        private string GetName(int n)
        {
            int ofs = NameOfs(n);
            int len = Math.Min(Marshal.ReadInt16(FXSQLVAR, ofs), NameSize);
            if (len <= 0) return "";
            byte[] b = new byte[len];
            Marshal.Copy(FXSQLVAR + ofs + 2, b, 0, len);
            return Encoding.Default.GetString(b).TrimEnd(' ', '\0');
        }

        public string GetSqlName() { return GetName(0); }
        public string GetRelName() { return GetName(1); }
        public string GetOwnName() { return GetName(2); }
        public string GetAliasName() { return GetName(3); }

        public void Dispose() { FXSQLVAR = IntPtr.Zero; }
        public void Free() { Dispose(); }
    }
}

/*
 * Wraps one database attachment made through the InterBase client API (the isc_ calls reached
 * through GDS). Settings arrive through SetProp, SetUsername, SetPassword and the Params list, and
 * any change to a login-related value sets FParamsChanged, so the next Connect rebuilds the DPB
 * byte buffer with CreateDPB before attaching. After attaching, Connect lowers the client SQL
 * dialect to the database's if needed, then reads character-set IDs and bytes-per-character with a
 * query run in the internal transaction. The attachment handle lives in an unmanaged pointer-sized
 * cell, and one 80-byte status vector is shared by the client calls; Check turns a positive status
 * into an EIBCError through IBCError. Server version, read-only and FB-server values are fetched
 * lazily and cached until FlushProps clears them on disconnect.
 */
namespace Devart.IbDac
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Vcl;
    using DelphiSystem = Borland.Delphi.Units.System;
    using SysUtils = Borland.Vcl.Units.SysUtils;
    
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCClassesUni")]
    public partial class TGDSConnection : Devart.Dac.TCRConnection
    {
        
        /// <summary>
        /// Address of an unmanaged pointer-sized cell, not the handle itself. Client calls receive
        /// this address and read or write the handle inside it, and GetDatabaseHandle and
        /// SetDatabaseHandle go through the same cell. Zero in the cell means no attachment.
        /// </summary>
        internal IntPtr FDatabaseHandle;
        
        /// <summary>
        /// Parameter buffer handed to isc_attach_database. Its array length is only capacity, grown
        /// in 2048-byte steps; FDPBLength counts the bytes actually filled and sent.
        /// </summary>
        internal System.Byte[] FDPB;
        
        internal System.Int32 FDPBLength;
        
        /// <summary>
        /// 80-byte unmanaged buffer allocated in the constructor and freed in Destroy. The client
        /// calls here write their status into it, and IBCError reads the error back out of it.
        /// </summary>
        internal IntPtr FStatusVector;
        
        /// <summary>
        /// SQL code of the last error raised through IBCError, or whatever SetLastError stored.
        /// </summary>
        internal System.Int32 FLastError;
        
        internal Devart.IbDac.TGDS FGDS;
        
        internal System.String FDatabase;
        
        internal Devart.IbDac._TIBCProtocol FProtocol;
        
        internal System.String FRole;
        
        /// <summary>
        /// Dialect reported by the attached database. FSQLDialect below is the client's dialect,
        /// which CheckClientSQLDialect never lets exceed this one.
        /// </summary>
        internal System.Int32 FDBSQLDialect;
        
        internal System.Int32 FSQLDialect;
        
        internal System.Boolean FReadOnly;
        
        /// <summary>
        /// Cache flag for FReadOnly: GetProp reads the value from FDatabaseInfo once and sets this;
        /// FlushProps and Connect in disconnected mode clear it.
        /// </summary>
        internal System.Boolean FReadOnlyCahed;
        
        /// <summary>
        /// Cache flag for FIsFBServer, set by IsFBServer and cleared the same way as
        /// FReadOnlyCahed.
        /// </summary>
        internal System.Boolean FIsFBServerCached;
        
        internal System.Boolean FIsFBServer;
        
        internal System.Boolean FOptimizedNumerics;
        
        internal System.Boolean FEnableLargeint;
        
        internal System.Boolean FEnableMemos;
        
        internal System.Boolean FSimpleNumericMap;
        
        internal System.String FCharset;
        
        /// <summary>
        /// Connection character-set ID and its width (FCharLength), alongside the database's own ID
        /// and width (FDBCharsetId, FDBCharLength); GetDatabaseParameters fills all four from one
        /// query row.
        /// </summary>
        internal System.UInt16 FCharsetId;
        
        internal System.UInt16 FDBCharsetId;
        
        internal System.UInt16 FCharLength;
        
        internal System.UInt16 FDBCharLength;
        
        /// <summary>
        /// True means FCharLength is taken from the database query; false means a nonzero width set
        /// through prCharLength is kept as is.
        /// </summary>
        internal System.Boolean FQueryCharLength;
        
        /// <summary>
        /// When set, the fixed name UNICODE_FSS replaces FCharset both in the DPB and in the
        /// character-set query.
        /// </summary>
        internal System.Boolean FUseUnicode;
        
        internal System.String FClientLibrary;
        
        /// <summary>
        /// Extra attach parameters as name=value lines. CreateDPB turns them into DPB entries, and
        /// CreateDatabase appends their text unchanged to its statement.
        /// </summary>
        internal Borland.Vcl.TStrings FParams;
        
        /// <summary>
        /// True when the DPB no longer matches the settings. It starts true, so the first Connect
        /// always builds the buffer.
        /// </summary>
        internal System.Boolean FParamsChanged;
        
        /// <summary>
        /// Source of the dialect, read-only flag, version strings and base level read from the
        /// attached database.
        /// </summary>
        internal TGDSDatabaseInfo FDatabaseInfo;
        
        internal System.Int32 FMajorServerVersion;
        
        internal System.Int32 FMinorServerVersion;
        
        /// <summary>
        /// Short version cut out of FServerVersionFull by GetServerVersion; empty means not yet
        /// parsed.
        /// </summary>
        internal System.String FServerVersion;
        
        internal System.String FServerVersionFull;
        
        /// <summary>
        /// Property codes accepted by SetProp and GetProp; any other code falls through to the base
        /// class. prDatabase, prSQLProtocol, prClientLibrary and the numeric-mapping flags are only
        /// settable here, while prReadOnly and prDBSQLDialect are only readable.
        /// </summary>
        private const System.Int32 prDatabase = 38;
        
        private const System.Int32 prReadOnly = 44;
        
        private const System.Int32 prCharset = 1001;
        
        private const System.Int32 prUseUnicode = 1002;
        
        private const System.Int32 prRole = 1003;
        
        private const System.Int32 prDBSQLDialect = 1004;
        
        private const System.Int32 prSQLDialect = 1005;
        
        private const System.Int32 prCharLength = 1006;
        
        private const System.Int32 prOptimizedNumerics = 1007;
        
        private const System.Int32 prEnableMemos = 1008;
        
        private const System.Int32 prClientLibrary = 1022;
        
        private const System.Int32 prSimpleNumericMap = 1023;
        
        private const System.Int32 prSQLProtocol = 1024;
        
        private const System.Int32 prEnableLargeint = 1029;
        
        /// <summary>
        /// OnChange handler of FParams, attached in the constructor; any edit to the list makes the
        /// DPB stale.
        /// </summary>
        internal void ParamsChange(System.Object Sender)
        {
            FParamsChanged = true;
        }
        
        /// <summary>
        /// OnChanging handler of FParams. It raises while connected, so the parameter list cannot
        /// change under an open attachment.
        /// </summary>
        internal void ParamsChanging(System.Object Sender)
        {
            CheckInactive();
        }
        
        /// <summary>
        /// Raises the SConnectionOpen error if connected. Used before parameter edits and before
        /// CreateDatabase.
        /// </summary>
        internal void CheckInactive()
        {
            if (FConnected)
            {
                Devart.IbDac.Units.IBCErrorUni.RaiseError(DelphiSystem.LoadResString(typeof(Devart.IbDac.Units.IBCConstsUni), "Devart.IbDac.IBCConstsUni:SConnectionOpen"));
            }
        }
        
        /// <summary>
        /// Reads the database dialect and lowers the client dialect to it when the client's is
        /// higher. Example: FSQLDialect 3 against a database reporting 1 leaves both at 1. A lower
        /// client dialect is never raised, so the clamp stays after reconnecting to a
        /// higher-dialect database.
        /// </summary>
        internal void CheckClientSQLDialect()
        {
            FDBSQLDialect = FDatabaseInfo.DBSQLDialect;
            if (FDBSQLDialect < FSQLDialect)
            {
                FSQLDialect = FDBSQLDialect;
            }
        }
        
        /// <summary>
        /// Does nothing unless connected. It queries the system tables for the connection character
        /// set (the named one, or the database's own when none is named) and the database character
        /// set, then fills the IDs and widths. The query runs in the internal transaction, which is
        /// committed on every exit path.
        /// </summary>
        internal void GetDatabaseParameters()
        {
            System.Object value = default(System.Object);
            if (FConnected)
            {
                System.String charset = default(System.String);
                // Picks the charset the same way CreateDPB does, so the query looks up the
                // character set sent at attach time.
                if (FUseUnicode)
                {
                    charset = "UNICODE_FSS";
                }
                else
                {
                    charset = FCharset;
                }
                System.Boolean hasCharset = !System.String.IsNullOrEmpty(charset);
                Devart.IbDac.TGDSRecordSet recordSet = new Devart.IbDac.TGDSRecordSet();
                try
                {
                    recordSet.SetConnection(this);
                    recordSet.SetTransaction(FInternalTransaction);
                    FInternalTransaction.StartTransaction();
                    System.String sql = "SELECT CST.RDB$CHARACTER_SET_ID CONN_CH, CST.RDB$BYTES_PER_CHARACTER CONN_CH_LEN,\r\n" +
                        "DB.RDB$CHARACTER_SET_NAME DB_CH, DB_CST.RDB$BYTES_PER_CHARACTER DB_CH_LEN, DB_CST.RDB$CHARACTER_SET_ID DB_CH_ID\r\n" +
                        "FROM RDB$CHARACTER_SETS CST, RDB$DATABASE DB, RDB$CHARACTER_SETS DB_CST\r\n" +
                        "WHERE (DB_CST.RDB$CHARACTER_SET_NAME = DB.RDB$CHARACTER_SET_NAME)";
                    // Quotes are doubled so the name sits safely inside the SQL literal, and UPPER
                    // makes the match case-insensitive against the stored names.
                    if (hasCharset)
                    {
                        sql = sql + "\r\n" + "AND (CST.RDB$CHARACTER_SET_NAME = UPPER('" + charset.Replace("'", "''") + "'))";
                    }
                    else
                    {
                        // With no charset named, the connection character set is taken to be the
                        // database's own.
                        sql = sql + "\r\n" + "AND (CST.RDB$CHARACTER_SET_NAME = DB.RDB$CHARACTER_SET_NAME)";
                    }
                    recordSet.SetSQL(sql);
                    recordSet.SetProp(27, false);
                    recordSet.SetProp(25, true);
                    recordSet.Open();
                    // Fetching everything first makes RecordCount exact before it is checked;
                    // SetToBegin then rewinds for the read loop.
                    recordSet.FetchAll();
                    recordSet.SetToBegin();
                    // No row, for example an unknown charset name, leaves the current IDs and
                    // widths untouched; the finally blocks still free the record set and commit.
                    if (recordSet.RecordCount == 0)
                    {
                        return;
                    }
                    // Exactly one row is expected. The assertion only acts in debug builds;
                    // otherwise the loop reads every row, and the last one wins.
                    if (recordSet.RecordCount != 1)
                    {
                        System.Diagnostics.Debug.Assert(false, "GetDatabaseParameters", @"D:\Projects\Delphi\Dac\InterBase\Source\IBCClasses.pas", 2037);
                    }
                    System.IntPtr recBuf = IntPtr.Zero;
                    recordSet.AllocRecBuf(ref recBuf);
                    try
                    {
                        do
                        {
                            recordSet.GetNextRecord(recBuf);
                            if (recordSet.Eof)
                            {
                                break;
                            }
                            // Field numbers follow the select list from 1, so field 3 is DB_CH. A
                            // null database charset name falls back to ID 0 and a width of 1.
                            if (!recordSet.GetNull(3, recBuf))
                            {
                                // The connection width is overwritten only while it is in query
                                // mode; a width fixed through prCharLength survives.
                                if (FQueryCharLength)
                                {
                                    recordSet.GetFieldAsVariant(2, recBuf, ref value);
                                    FCharLength = (System.UInt16)(Borland.Vcl.VariantHelper.op_Implicit(value));
                                }
                                // The connection ID is taken only when a charset was named;
                                // otherwise FCharsetId keeps its earlier value, which FlushProps
                                // sets to 0.
                                if (hasCharset)
                                {
                                    recordSet.GetFieldAsVariant(1, recBuf, ref value);
                                    FCharsetId = (System.UInt16)(Borland.Vcl.VariantHelper.op_Implicit(value));
                                }
                                recordSet.GetFieldAsVariant(4, recBuf, ref value);
                                FDBCharLength = (System.UInt16)(Borland.Vcl.VariantHelper.op_Implicit(value));
                                recordSet.GetFieldAsVariant(5, recBuf, ref value);
                                FDBCharsetId = (System.UInt16)(Borland.Vcl.VariantHelper.op_Implicit(value));
                            }
                            else
                            {
                                FCharsetId = 0;
                                FCharLength = 1;
                            }
                        } while (true);
                    }
                    finally
                    {
                        if (recBuf != IntPtr.Zero)
                        {
                            recordSet.FreeRecBuf(recBuf);
                        }
                    }
                }
                finally
                {
                    // The record set is freed before the commit, so the commit ends a transaction
                    // with no open statement of this method.
                    recordSet.Free();
                    FInternalTransaction.Commit();
                }
            }
        }
        
        /// <summary>
        /// Fixed table from character-set ID to bytes per character: 4 and 3 map to themselves, 5,
        /// 6, 44, 56 and 57 map to 2, and every other ID, 0 included, maps to 1.
        /// </summary>
        internal System.Int32 GetCharLength(System.Int32 CharsetID)
        {
            System.Int32 result = default(System.Int32);
            switch (CharsetID)
            {
                case 4:
                    {
                        result = 4;
                        
                        break;
                    }
                
                case 3:
                    {
                        result = 3;
                        
                        break;
                    }
                
                case 5:
                case 6:
                case 44:
                case 56:
                case 57:
                    {
                        result = 2;
                        
                        break;
                    }
                
                default:
                    {
                        result = 1;
                        break;
                    }
            }
            return result;
        }
        
        /// <summary>
        /// Resets every cached server value so the next access queries it again. It runs from the
        /// constructor and from Disconnect outside disconnected mode. A minor version of -1
        /// together with an empty FServerVersion marks the version as unparsed.
        /// </summary>
        internal void FlushProps()
        {
            FDBSQLDialect = 3;
            FCharsetId = 0;
            FServerVersion = "";
            FServerVersionFull = "";
            FMajorServerVersion = 0;
            FMinorServerVersion = -1;
            FReadOnlyCahed = false;
            FIsFBServerCached = false;
            // Only a width that is being queried is cleared; a width the user fixed is kept.
            if (FQueryCharLength)
            {
                FCharLength = 0;
            }
        }
        
        /// <summary>
        /// Builds FDPB from user name, password, charset, role and each FParams line, then sets
        /// FDPBLength to the bytes used. Each entry is a tag byte, a length byte, then the value.
        /// Any failure empties the buffer and rethrows.
        /// </summary>
        protected internal void CreateDPB()
        {
            // Capacity restarts at 2048 on every build. Bytes left past FDPBLength from an earlier
            // build are never sent.
            System.Int32 dpbSize = 2048;
            {
                System.Byte[] dpb = FDPB;
                Array.Resize(ref dpb, dpbSize);
                FDPB = dpb;
            }
            // Byte 0 holds 1, so the entries start at index 1.
            FDPBLength = 1;
            FDPB[0] = 1;
            System.String charset = default(System.String);
            if (FUseUnicode)
            {
                charset = "UNICODE_FSS";
            }
            else
            {
                charset = FCharset;
            }
            try
            {
                // Reserves room for the user name, password and charset entries: two header bytes
                // each plus their string lengths.
                TGDSConnection.EnsureDPBSize(this, (((FDPBLength + 6) + (charset == null? 0: charset.Length)) + (FPassword == null? 0: FPassword.Length)) + (FUsername == null? 0: FUsername.Length), ref dpbSize);
                if (!System.String.IsNullOrEmpty(FUsername))
                {
                    // Entry layout, for example a user name "abc" at FDPBLength 1: bytes 28, 3,
                    // 'a', 'b', 'c' at indexes 1 to 5, and FDPBLength becomes 6. Text is encoded
                    // with Encoding.Default.
                    FDPB[FDPBLength] = 28;
                    FDPB[FDPBLength + 1] = (System.Byte)(FUsername == null? 0: FUsername.Length);
                    System.Text.Encoding.Default.GetBytes(FUsername, 0, FUsername == null? 0: FUsername.Length, FDPB, FDPBLength + 2);
                    FDPBLength = (FDPBLength + (2 + (FUsername == null? 0: FUsername.Length)));
                }
                if (!System.String.IsNullOrEmpty(FPassword))
                {
                    FDPB[FDPBLength] = 29;
                    FDPB[FDPBLength + 1] = (System.Byte)(FPassword == null? 0: FPassword.Length);
                    System.Text.Encoding.Default.GetBytes(FPassword, 0, FPassword == null? 0: FPassword.Length, FDPB, FDPBLength + 2);
                    FDPBLength = (FDPBLength + (2 + (FPassword == null? 0: FPassword.Length)));
                }
                if (!System.String.IsNullOrEmpty(charset))
                {
                    FDPB[FDPBLength] = 48;
                    FDPB[FDPBLength + 1] = (System.Byte)(charset == null? 0: charset.Length);
                    System.Text.Encoding.Default.GetBytes(charset, 0, charset == null? 0: charset.Length, FDPB, FDPBLength + 2);
                    FDPBLength = (FDPBLength + (2 + (charset == null? 0: charset.Length)));
                }
                if (!System.String.IsNullOrEmpty(FRole))
                {
                    FDPB[FDPBLength] = 60;
                    FDPB[FDPBLength + 1] = (System.Byte)(FRole == null? 0: FRole.Length);
                    System.Text.Encoding.Default.GetBytes(FRole, 0, FRole == null? 0: FRole.Length, FDPB, FDPBLength + 2);
                    FDPBLength = (FDPBLength + (2 + (FRole == null? 0: FRole.Length)));
                }
                // Each FParams line maps its name to a code through DPBConstantNames, and the
                // code's group decides how the value is encoded.
                System.Int32 lastIndex = FParams.Count - 1;
                System.Int32 i = 0;
                for (i = 0; i <= lastIndex; i++)
                {
                    // Lines whose name part is blank after trimming are skipped.
                    if (!System.String.IsNullOrEmpty(SysUtils.Trim(FParams.get_Names(i))))
                    {
                        System.String name = SysUtils.LowerCase(FParams.get_Names(i));
                        // The value is everything after the first '='. Example: "num_buffers=100"
                        // has '=' at 1-based position 12 and length 15, giving Substring(12, 3) =
                        // "100".
                        System.String paramValue = FParams.get_Strings(i).Substring(DelphiSystem.Pos("=", FParams.get_Strings(i)) + 1 - 1, FParams.get_Strings(i).Length - DelphiSystem.Pos("=", FParams.get_Strings(i)));
                        // The prefix is optional: "isc_dpb_num_buffers" becomes "num_buffers" by
                        // dropping its first 8 characters, so both spellings match the same table
                        // entry.
                        if (DelphiSystem.Pos("isc_dpb_", name) == 1)
                        {
                            name = name.Substring(1 + 8 - 1, name.Length - 8);
                        }
                        System.Int32 index = 0;
                        System.UInt16 code = 0;
                        // Linear search over the 67 names. The code is the 1-based position of the
                        // match and stays 0 when nothing matches.
                        for (index = 1; index <= 67; index++)
                        {
                            if (System.String.CompareOrdinal(name ?? "", DPBConstants.DPBConstantNames[index - 1] ?? "") == 0)
                            {
                                code = (System.UInt16)(index);
                                break;
                            }
                        }
                        // Codes in this group carry their value as a length-prefixed string, each
                        // entry sized by its own EnsureDPBSize call.
                        if (code == 18 || code == 19 || code == 20 || code == 28 || code == 29 || code == 30 || code == 47 || code == 48 || code == 60)
                        {
                            TGDSConnection.EnsureDPBSize(this, ((FDPBLength + 2) + (paramValue == null? 0: paramValue.Length)), ref dpbSize);
                            FDPB[FDPBLength] = (System.Byte)(code);
                            FDPB[FDPBLength + 1] = (System.Byte)(paramValue == null? 0: paramValue.Length);
                            System.Text.Encoding.Default.GetBytes(paramValue, 0, paramValue == null? 0: paramValue.Length, FDPB, FDPBLength + 2);
                            FDPBLength = (FDPBLength + (2 + (paramValue == null? 0: paramValue.Length)));
                        }
                        else if (code == 5 || code == 9 || code == 13 || code == 17 || code == 24 || code == 27 || code == 63)
                        {
                            // Codes in this group carry a one-byte number: tag, length 1, then
                            // StrToInt of the value cast to a byte, so 300 is stored as 44. A
                            // value that is not an integer makes StrToInt raise, and the catch
                            // below empties the buffer.
                            TGDSConnection.EnsureDPBSize(this, FDPBLength + 3, ref dpbSize);
                            FDPB[FDPBLength] = (System.Byte)(code);
                            FDPB[FDPBLength + 1] = 1;
                            FDPB[FDPBLength + 2] = (System.Byte)(SysUtils.StrToInt(paramValue));
                            FDPBLength = FDPBLength + 3;
                        }
                        else if (code == 10)
                        {
                            // Code 10 always writes the byte 2, whatever value the line gives.
                            TGDSConnection.EnsureDPBSize(this, FDPBLength + 3, ref dpbSize);
                            FDPB[FDPBLength] = (System.Byte)(code);
                            FDPB[FDPBLength + 1] = 1;
                            FDPB[FDPBLength + 2] = 2;
                            FDPBLength = FDPBLength + 3;
                        }
                        else if (code == 22)
                        {
                            // Code 22 carries a four-byte little-endian integer. Example: 1000 is
                            // written as 232, 3, 0, 0 after the tag and the length 4.
                            TGDSConnection.EnsureDPBSize(this, FDPBLength + 6, ref dpbSize);
                            FDPB[FDPBLength] = (System.Byte)(code);
                            FDPB[FDPBLength + 1] = 4;
                            index = SysUtils.StrToInt(paramValue);
                            FDPB[FDPBLength + 2] = (System.Byte)(index);
                            FDPB[FDPBLength + 3] = (System.Byte)((int)((uint)(index) >> 8));
                            FDPB[FDPBLength + 4] = (System.Byte)((int)((uint)(index) >> 16));
                            FDPB[FDPBLength + 5] = (System.Byte)((int)((uint)(index) >> 24));
                            FDPBLength = FDPBLength + 6;
                        }
                        else if (code == 21 || code == 23 || code == 25 || code == 26)
                        {
                            // These codes are written with the value byte 0, and the value text is
                            // never read.
                            TGDSConnection.EnsureDPBSize(this, FDPBLength + 3, ref dpbSize);
                            FDPB[FDPBLength] = (System.Byte)(code);
                            FDPB[FDPBLength + 1] = 1;
                            FDPB[FDPBLength + 2] = 0;
                            FDPBLength = FDPBLength + 3;
                        }
                        else
                        {
                            // A name found in the table but outside every group gives the "not
                            // supported" error naming it; a name not found at all (code 0) gives
                            // the "unknown" error.
                            if (code > 0 && code <= 67)
                            {
                                Devart.IbDac.Units.IBCErrorUni.RaiseError(SysUtils.Format(DelphiSystem.LoadResString(typeof(Devart.IbDac.Units.IBCConstsUni), "Devart.IbDac.IBCConstsUni:SDPBConstantNotSupported"), new System.Object[]{DPBConstants.DPBConstantNames[code - 1]}));
                            }
                            else
                            {
                                Devart.IbDac.Units.IBCErrorUni.RaiseError(SysUtils.Format(DelphiSystem.LoadResString(typeof(Devart.IbDac.Units.IBCConstsUni), "Devart.IbDac.IBCConstsUni:SDPBConstantUnknown"), new System.Object[]{name}));
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // The buffer is emptied on any failure. Connect clears FParamsChanged only after
                // CreateDPB returns, so the next attempt rebuilds.
                System.Byte[] emptyDpb = FDPB;
                Array.Resize(ref emptyDpb, 0);
                FDPB = emptyDpb;
                FDPBLength = 0;
                throw;
            }
        }
        
        /// <summary>
        /// Reached from IBCError when callbacks are used; the base class may set Fail to false to
        /// keep the error from propagating.
        /// </summary>
        protected internal override void DoError(System.Exception E, ref System.Boolean Fail)
        {
            base.DoError(E, ref Fail);
        }
        
        /// <summary>
        /// Gives TGDSTransaction's metaclass as this connection's transaction class.
        /// </summary>
        protected internal override Devart.Dac.TCRTransaction.__n06d4a1f28db97cde30976b5c GetTransactionClass()
        {
            return Devart.IbDac.TGDSTransaction.MetaClass.Instance;
        }
        
        /// <summary>
        /// AutoCommit, EnableBCD and EnableFMTBCD pass straight through to the base properties,
        /// with only the visibility changed.
        /// </summary>
        protected internal new System.Boolean AutoCommit
        {
            get
            {
                return base.AutoCommit;
            }
            set
            {
                base.AutoCommit = value;
            }
        }
        
        protected internal new System.Boolean EnableBCD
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
        
        protected internal new System.Boolean EnableFMTBCD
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
        /// Allocates the unmanaged status vector and handle cell, zeros the cell so the connection
        /// starts detached, and sets up FParams with its change handlers.
        /// </summary>
        public TGDSConnection()
            : 
                base()
        {
            FStatusVector = Marshal.AllocHGlobal(80);
            FDatabaseHandle = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(FDatabaseHandle, IntPtr.Zero);
            System.Byte[] dpb = FDPB;
            Array.Resize(ref dpb, 0);
            FDPB = dpb;
            FParams = new Borland.Vcl.TStringList();
            // The list starts stale; the two handlers attached next keep FParamsChanged current
            // and block edits while connected.
            FParamsChanged = true;
            ((Borland.Vcl.TStringList)FParams).OnChange = new Borland.Vcl.TNotifyEvent(ParamsChange);
            ((Borland.Vcl.TStringList)FParams).OnChanging = new Borland.Vcl.TNotifyEvent(ParamsChanging);
            // FDatabaseInfo gets this connection as its Owner, through which it reaches the
            // attachment it queries.
            FDatabaseInfo = new TGDSDatabaseInfo();
            FDatabaseInfo.Owner = this;
            FQueryCharLength = true;
            FSQLDialect = 3;
            // Dialect 3 is set before FlushProps, which resets only the database dialect and the
            // cached values.
            FlushProps();
        }
        
        /// <summary>
        /// Guarded by Disposed_, so a repeated call does nothing.
        /// </summary>
        public override void Destroy()
        {
            if (!Disposed_)
            {
                // Disconnect runs first, while the handle cell and status vector it uses are still
                // allocated; they are freed only after it.
                Disconnect();
                FParams.Free();
                FDatabaseInfo.Free();
                System.Byte[] dpb = FDPB;
                Array.Resize(ref dpb, 0);
                FDPB = dpb;
                Marshal.FreeHGlobal(FDatabaseHandle);
                Marshal.FreeHGlobal(FStatusVector);
                base.Destroy();
                Disposed_ = true;
            }
        }
        
        /// <summary>
        /// Positive status values raise through IBCError with callbacks on; zero and negative
        /// values pass silently.
        /// </summary>
        public void Check(System.Int32 Status)
        {
            if (Status > 0)
            {
                IBCError(ref FStatusVector, true, base.Component);
            }
        }
        
        /// <summary>
        /// Reads the SQL code from the status vector, has GDS build the error code, message and
        /// detail, and stores the SQL code in FLastError. If the DoError callback leaves fail true,
        /// the EIBCError propagates; if it clears fail, the silent abort exception is raised
        /// instead.
        /// </summary>
        public virtual void IBCError(ref IntPtr StatusVector, System.Boolean UseCallback, System.Object Component)
        {
            System.Int32 sqlCode = GDS.isc_sqlcode.Invoke(StatusVector);
            System.Int32 errorCode = default(System.Int32);
            System.String message = default(System.String);
            System.String detail = default(System.String);
            GDS.GetIBError(sqlCode, FUseUnicode, ref errorCode, ref StatusVector, ref message, ref detail);
            FLastError = sqlCode;
            try
            {
                // The error is thrown and caught here so Component can be set and DoError can see
                // it before deciding; the bare throw keeps the original exception.
                throw new Devart.IbDac.EIBCError(FLastError, errorCode, message, detail);
            }
            catch (Devart.IbDac.EIBCError error)
            {
                error.Component = Component;
                System.Boolean fail = true;
                if (UseCallback)
                {
                    DoError(error, ref fail);
                }
                if (fail)
                {
                    throw;
                }
                SysUtils.Abort();
            }
        }
        
        /// <summary>
        /// Does nothing when already connected. It loads the client library, rebuilds the DPB if
        /// stale, attaches, and only then marks the connection open and reads dialect and charset
        /// data.
        /// </summary>
        public override void Connect(System.String ConnectString)
        {
            if (!FConnected)
            {
                // The client library object is looked up each time, so a changed FClientLibrary
                // takes effect on the next Connect.
                FGDS = Devart.IbDac.Units.IBCCallUni.GDSList.GetGDS(FClientLibrary);
                if (FParamsChanged)
                {
                    CreateDPB();
                    FParamsChanged = false;
                }
                System.String databaseName = Devart.IbDac.Units.IBCClassesUni.GetFullDatabaseName(FServer, FProtocol, FDatabase);
                IntPtr databaseNamePtr = Marshal.StringToHGlobalAnsi(databaseName);
                try
                {
                    try
                    {
                        // The name length passed is its byte count under Encoding.Default. An
                        // EFailOver raised here is swallowed and the connect continues; any other
                        // exception zeros the handle cell first and rethrows.
                        Check(GDS.isc_attach_database.Invoke(FStatusVector, (System.Int16)(databaseName == null? 0: System.Text.Encoding.Default.GetByteCount(databaseName)), databaseNamePtr, FDatabaseHandle, (System.Int16)FDPBLength, FDPB));
                    }
                    catch (Devart.Dac.EFailOver)
                    {
                    }
                    catch (System.Exception)
                    {
                        Marshal.WriteIntPtr(FDatabaseHandle, System.IntPtr.Zero);
                        throw;
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(databaseNamePtr);
                }
                // FConnected must be true before the next two calls: GetDatabaseParameters does
                // nothing otherwise.
                base.Connect(ConnectString);
                FConnected = true;
                // Disconnect skipped FlushProps in disconnected mode, so the version and cached
                // flags are cleared here before they can go stale.
                if (FDisconnectedMode)
                {
                    FServerVersion = "";
                    FServerVersionFull = "";
                    FMajorServerVersion = 0;
                    FMinorServerVersion = -1;
                    FReadOnlyCahed = false;
                    FIsFBServerCached = false;
                }
                // The dialect clamp comes before the charset query, so the query runs with the
                // clamped dialect.
                CheckClientSQLDialect();
                GetDatabaseParameters();
            }
        }
        
        /// <summary>
        /// Detaches only a handle this object attached itself; a handle adopted through
        /// SetDatabaseHandle is only dropped from the cell.
        /// </summary>
        public override void Disconnect()
        {
            if (FConnected)
            {
                // Cleared before the detach call, so the object counts as disconnected even if
                // detaching raises; the finally still zeros the cell and the error then
                // propagates.
                FConnected = false;
                try
                {
                    if (FNativeConnection)
                    {
                        Check(GDS.isc_detach_database.Invoke(FStatusVector, FDatabaseHandle));
                    }
                }
                finally
                {
                    Marshal.WriteIntPtr(FDatabaseHandle, IntPtr.Zero);
                    // The next attachment is assumed native again until SetDatabaseHandle says
                    // otherwise.
                    FNativeConnection = true;
                    if (!FDisconnectedMode)
                    {
                        FlushProps();
                    }
                }
            }
        }
        
        /// <summary>
        /// The new command is bound to this connection and to its internal transaction.
        /// </summary>
        public Devart.IbDac.TGDSCommand CreateCommand()
        {
            Devart.IbDac.TGDSCommand result = new Devart.IbDac.TGDSCommand();
            result.SetConnection(this);
            result.SetTransaction(base.GetInternalTransaction());
            return result;
        }
        
        /// <summary>
        /// Makes this object share another connection's attachment. Settings, the raw handle and
        /// the internal transaction are copied from the source; a null source just detaches.
        /// Assigning an object to itself does nothing.
        /// </summary>
        public override void AssignConnect(Devart.Dac.TCRConnection Source)
        {
            if (!Equals(Source, this))
            {
                Disconnect();
                if (Source != null)
                {
                    Devart.IbDac.TGDSConnection source = Source as Devart.IbDac.TGDSConnection;
                    FCharset = source.FCharset;
                    FCharsetId = source.FCharsetId;
                    FDBSQLDialect = source.FDBSQLDialect;
                    FUseUnicode = source.FUseUnicode;
                    FClientLibrary = source.FClientLibrary;
                    // SetDatabaseHandle marks the adopted handle as not native, so this object's
                    // Disconnect will not detach the source's attachment.
                    SetDatabaseHandle(source.GetDatabaseHandle());
                    FInternalTransaction.AssignConnect(source.FInternalTransaction);
                }
                else
                {
                    // Clearing the handle calls Disconnect, which this method has already done, so
                    // here it only zeros the cell.
                    SetDatabaseHandle(IntPtr.Zero);
                }
            }
        }
        
        public System.Int32 GetLastError()
        {
            return FLastError;
        }
        
        public void SetLastError(System.Int32 Value)
        {
            FLastError = Value;
        }
        
        /// <summary>
        /// Returns true for the codes handled here; any other code's result comes from the base
        /// class. Settings that feed the DPB set FParamsChanged so the next Connect rebuilds it.
        /// </summary>
        public override System.Boolean SetProp(System.Int32 Prop, [Borland.Vcl.Variant] System.Object Value)
        {
            System.Boolean result = true;
            switch (Prop)
            {
                case prDatabase:
                    {
                        FDatabase = ((System.String)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                        
                        break;
                    }
                
                case prCharset:
                    {
                        System.String oldCharset = default(System.String);
                        System.UInt16 oldCharsetId = default(System.UInt16);
                        System.String newCharset = ((System.String)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                        // Only a real change does anything. GetDatabaseParameters then refreshes
                        // the ID when connected, and on failure the old name and ID are restored
                        // before rethrowing, while FParamsChanged stays true.
                        if (System.String.CompareOrdinal(FCharset ?? "", newCharset ?? "") != 0)
                        {
                            oldCharset = FCharset;
                            oldCharsetId = FCharsetId;
                            FCharset = newCharset;
                            FParamsChanged = true;
                            try
                            {
                                GetDatabaseParameters();
                            }
                            catch (System.Exception)
                            {
                                FCharset = oldCharset;
                                FCharsetId = oldCharsetId;
                                throw;
                            }
                        }
                        
                        break;
                    }
                
                case prUseUnicode:
                    {
                        // Switching Unicode on or off returns the width to query mode and marks
                        // the DPB stale, since it changes which charset is sent.
                        FUseUnicode = ((System.Boolean)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                        FQueryCharLength = true;
                        FParamsChanged = true;
                        
                        break;
                    }
                
                case prRole:
                    {
                        // The role is stored and the DPB marked stale only when it actually
                        // differs.
                        if (System.String.CompareOrdinal(FRole ?? "", ((System.String)(Borland.Vcl.VariantHelper.op_Implicit(Value))) ?? "") != 0)
                        {
                            FRole = ((System.String)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                            FParamsChanged = true;
                        }
                        
                        break;
                    }
                
                case prSQLProtocol:
                    {
                        // Cast directly from the value rather than converted through VariantHelper
                        // like the other cases.
                        FProtocol = ((Devart.IbDac._TIBCProtocol)(Value));
                        
                        break;
                    }
                
                case prSQLDialect:
                    {
                        FSQLDialect = ((System.Int32)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                        
                        break;
                    }
                
                case prCharLength:
                    {
                        // 0 means "ask the database" and any other value fixes the width. Example:
                        // setting 2 while querying makes FCharLength 2 and turns querying off;
                        // setting 0 while fixed at 2 turns querying back on and requeries at once
                        // (the query only runs when connected).
                        if ((FQueryCharLength && ((System.UInt16)(Borland.Vcl.VariantHelper.op_Implicit(Value))) != 0) || FCharLength != ((System.UInt16)(Borland.Vcl.VariantHelper.op_Implicit(Value))))
                        {
                            FCharLength = ((System.UInt16)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                            FQueryCharLength = FCharLength == 0;
                            if (FCharLength == 0)
                            {
                                GetDatabaseParameters();
                            }
                        }
                        
                        break;
                    }
                
                case prOptimizedNumerics:
                    {
                        FOptimizedNumerics = ((System.Boolean)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                        
                        break;
                    }
                
                case prEnableMemos:
                    {
                        FEnableMemos = ((System.Boolean)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                        
                        break;
                    }
                
                case prClientLibrary:
                    {
                        FClientLibrary = ((System.String)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                        
                        break;
                    }
                
                case prSimpleNumericMap:
                    {
                        FSimpleNumericMap = ((System.Boolean)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                        
                        break;
                    }
                
                case prEnableLargeint:
                    {
                        FEnableLargeint = ((System.Boolean)(Borland.Vcl.VariantHelper.op_Implicit(Value)));
                        
                        break;
                    }
                
                default:
                    {
                        result = base.SetProp(Prop, Value);
                        
                        break;
                    }
            }
            return result;
        }
        
        /// <summary>
        /// Returns true for the codes handled here; any other code's result comes from the base
        /// class.
        /// </summary>
        public override System.Boolean GetProp(System.Int32 Prop, [Borland.Vcl.Variant] ref System.Object Value)
        {
            System.Boolean result = true;
            switch (Prop)
            {
                case prCharset:
                    {
                        Value = FCharset;
                        
                        break;
                    }
                
                case prUseUnicode:
                    {
                        Value = FUseUnicode;
                        
                        break;
                    }
                
                case prRole:
                    {
                        Value = FRole;
                        
                        break;
                    }
                
                case prDBSQLDialect:
                    {
                        Value = FDBSQLDialect;
                        
                        break;
                    }
                
                case prSQLDialect:
                    {
                        Value = FSQLDialect;
                        
                        break;
                    }
                
                case prCharLength:
                    {
                        // In query mode the width is reported as 0, the same value that selects
                        // query mode in SetProp.
                        if (FQueryCharLength)
                        {
                            Value = ((System.SByte)(0));
                        }
                        else
                        {
                            Value = FCharLength;
                        }
                        
                        break;
                    }
                
                case prEnableMemos:
                    {
                        Value = FEnableMemos;
                        
                        break;
                    }
                
                case prReadOnly:
                    {
                        // Read once from FDatabaseInfo and then served from the cache until
                        // FlushProps or a reconnect in disconnected mode clears the flag.
                        if (!FReadOnlyCahed)
                        {
                            FReadOnly = FDatabaseInfo.ReadOnly;
                            FReadOnlyCahed = true;
                        }
                        Value = FReadOnly;
                        
                        break;
                    }
                
                default:
                    {
                        result = base.GetProp(Prop, ref Value);
                        
                        break;
                    }
            }
            return result;
        }
        
        /// <summary>
        /// The comparison runs before the base setter stores the new value, so only a real change
        /// marks the DPB stale. SetPassword below works the same way.
        /// </summary>
        public override void SetUsername(System.String Value)
        {
            if (System.String.CompareOrdinal(Value ?? "", FUsername ?? "") != 0)
            {
                FParamsChanged = true;
            }
            base.SetUsername(Value);
        }
        
        public override void SetPassword(System.String Value)
        {
            if (System.String.CompareOrdinal(Value ?? "", FPassword ?? "") != 0)
            {
                FParamsChanged = true;
            }
            base.SetPassword(Value);
        }
        
        /// <summary>
        /// An object already marked invalid stays invalid. Otherwise it reads the base level from
        /// the database as a probe, and any exception from that read marks the connection invalid.
        /// </summary>
        public override System.Boolean CheckIsValid()
        {
            System.Boolean result = default(System.Boolean);
            if (!FIsValid)
            {
                result = false;
            }
            else
            {
                FIsValid = true;
                try
                {
                    System.Int32 baseLevel = FDatabaseInfo.BaseLevel;
                }
                catch (System.Exception)
                {
                    FIsValid = false;
                }
                result = FIsValid;
            }
            return result;
        }
        
        /// <summary>
        /// Always reports that the database cannot be changed on this connection.
        /// </summary>
        public override System.Boolean CanChangeDatabase()
        {
            System.Boolean result = default(System.Boolean);
            result = false;
            return result;
        }
        
        /// <summary>
        /// Reads the handle value out of the unmanaged cell.
        /// </summary>
        public IntPtr GetDatabaseHandle()
        {
            IntPtr result = default(IntPtr);
            result = Marshal.ReadIntPtr(FDatabaseHandle);
            return result;
        }
        
        /// <summary>
        /// Replacing the handle first disconnects the current one. A nonzero value counts as a
        /// connection not opened by this object, so Disconnect will not detach it; zero restores
        /// native mode and leaves the object disconnected.
        /// </summary>
        public void SetDatabaseHandle(IntPtr Value)
        {
            if (Value != GetDatabaseHandle())
            {
                Disconnect();
                Marshal.WriteIntPtr(FDatabaseHandle, Value);
                FNativeConnection = Value == IntPtr.Zero;
                FConnected = Value != IntPtr.Zero;
                // An adopted handle needs the client library for later calls, so it is loaded here
                // if Connect never ran.
                if (Value != IntPtr.Zero && FGDS == null)
                {
                    FGDS = Devart.IbDac.Units.IBCCallUni.GDSList.GetGDS(FClientLibrary);
                }
            }
        }
        
        /// <summary>
        /// Requires no open connection. It runs CREATE DATABASE through isc_dsql_execute_immediate
        /// with a fresh zero transaction handle, then reads the new database's dialect and marks
        /// the connection open.
        /// </summary>
        public void CreateDatabase()
        {
            System.IntPtr transactionHandle = default(System.IntPtr);
            Devart.IbDac.TSQLDA sqlda = default(Devart.IbDac.TSQLDA);
            System.IntPtr statement = default(System.IntPtr);
            CheckInactive();
            if (FGDS == null)
            {
                FGDS = Devart.IbDac.Units.IBCCallUni.GDSList.GetGDS(FClientLibrary);
            }
            System.String databaseName = Devart.IbDac.Units.IBCClassesUni.GetFullDatabaseName(FServer, FProtocol, FDatabase);
            // Example: name db1 and a Params line PAGE_SIZE 8192 give the statement "CREATE
            // DATABASE 'db1' PAGE_SIZE 8192" plus the line break FParams.Text ends with. Quotes in
            // the name are doubled.
            statement = Marshal.StringToHGlobalAnsi("CREATE DATABASE '" + (databaseName == null? databaseName: databaseName.Replace("'", "''")) + "' " + FParams.Text);
            // The descriptor layout depends on the client library's version: 7 and later use the
            // vtGDS7 form.
            if (GDS.Version >= 7)
            {
                sqlda = new Devart.IbDac.TSQLDA(this, Devart.IbDac.TXSQLVARType.vtGDS7);
            }
            else
            {
                sqlda = new Devart.IbDac.TSQLDA(this, Devart.IbDac.TXSQLVARType.vtGDS);
            }
            // The descriptor has no variables, as the statement returns no data.
            sqlda.AllocSQLDA(0);
            transactionHandle = Marshal.AllocHGlobal(IntPtr.Size);
            try
            {
                Marshal.WriteIntPtr(transactionHandle, IntPtr.Zero);
                Check(GDS.isc_dsql_execute_immediate.Invoke(FStatusVector, FDatabaseHandle, transactionHandle, 0, statement, (System.UInt16)FSQLDialect, sqlda.FXSQLDA));
                // The dialect is read from the newly created database before the connection is
                // marked open.
                FDBSQLDialect = FDatabaseInfo.DBSQLDialect;
                FConnected = true;
            }
            finally
            {
                Marshal.FreeHGlobal(statement);
                sqlda.Free();
                Marshal.FreeHGlobal(transactionHandle);
            }
        }
        
        /// <summary>
        /// Raises SConnectionClosed when not connected. The handle cell is zeroed and the state
        /// reset in a finally block, so even a failed drop leaves the object disconnected.
        /// FlushProps is not called.
        /// </summary>
        public void DropDatabase()
        {
            if (!FConnected)
            {
                Devart.IbDac.Units.IBCErrorUni.RaiseError(DelphiSystem.LoadResString(typeof(Devart.IbDac.Units.IBCConstsUni), "Devart.IbDac.IBCConstsUni:SConnectionClosed"));
            }
            try
            {
                Check(GDS.isc_drop_database.Invoke(FStatusVector, FDatabaseHandle));
            }
            finally
            {
                Marshal.WriteIntPtr(FDatabaseHandle, IntPtr.Zero);
                FNativeConnection = true;
                FConnected = false;
            }
        }
        
        /// <summary>
        /// A server counts as an FB server when the database info reports a nonempty FBVersion; the
        /// answer is cached until FlushProps clears it.
        /// </summary>
        public System.Boolean IsFBServer()
        {
            System.Boolean result = default(System.Boolean);
            if (!FIsFBServerCached)
            {
                FIsFBServer = !System.String.IsNullOrEmpty(FDatabaseInfo.FBVersion);
                FIsFBServerCached = true;
            }
            result = FIsFBServer;
            return result;
        }
        
        /// <summary>
        /// Parses the version on first use. If parsing fails the value stays at its reset value and
        /// parsing is retried on each call; GetMinorServerVersion works the same way.
        /// </summary>
        public System.Int32 GetMajorServerVersion()
        {
            System.Int32 result = default(System.Int32);
            if (System.String.IsNullOrEmpty(FServerVersion))
            {
                GetServerVersion();
            }
            result = FMajorServerVersion;
            return result;
        }
        
        public System.Int32 GetMinorServerVersion()
        {
            System.Int32 result = default(System.Int32);
            if (System.String.IsNullOrEmpty(FServerVersion))
            {
                GetServerVersion();
            }
            result = FMinorServerVersion;
            return result;
        }
        
        /// <summary>
        /// Cuts the version number out of the full string: from the digit before the first '.' up
        /// to the first space, or to the end. Example: "ab-c7.4.1 d" has '.' at index 5 and a space
        /// at index 9, giving "7.4.1", major 7 and minor 4. Only one digit is read for each part.
        /// </summary>
        public override System.String GetServerVersion()
        {
            System.String result = default(System.String);
            System.Int32 dotPos = default(System.Int32);
            System.Int32 spacePos = default(System.Int32);
            if (System.String.IsNullOrEmpty(FServerVersion))
            {
                if (System.String.IsNullOrEmpty(FServerVersionFull))
                {
                    GetServerVersionFull();
                }
                // Strings shorter than 7 characters are not parsed, and FServerVersion stays
                // empty.
                if ((FServerVersionFull == null? 0: FServerVersionFull.Length) >= 7)
                {
                    dotPos = DelphiSystem.Pos(".", FServerVersionFull) - 1;
                    spacePos = DelphiSystem.Pos(" ", FServerVersionFull) - 1;
                    // Pos returns 0 when there is no space, making spacePos -1, so the end of the
                    // string is used instead.
                    if (spacePos <= 0)
                    {
                        spacePos = FServerVersionFull == null? 0: FServerVersionFull.Length;
                    }
                    // The first dot must leave at least one character before the major digit, and
                    // the space must come after the dot; otherwise nothing is parsed.
                    if (dotPos > 1 && spacePos >= dotPos)
                    {
                        FServerVersion = FServerVersionFull.Substring(dotPos - 1, spacePos - dotPos + 1);
                        FMajorServerVersion = SysUtils.StrToInt(FServerVersionFull[dotPos - 1].ToString());
                        FMinorServerVersion = SysUtils.StrToInt(FServerVersionFull[dotPos + 1 + 1 - 1].ToString());
                    }
                }
            }
            result = FServerVersion;
            return result;
        }
        
        /// <summary>
        /// Filled on first use from FBVersion for an FB server, or from Version for any other
        /// server, then cached.
        /// </summary>
        public override System.String GetServerVersionFull()
        {
            System.String result = default(System.String);
            if (System.String.IsNullOrEmpty(FServerVersionFull))
            {
                if (IsFBServer())
                {
                    FServerVersionFull = FDatabaseInfo.FBVersion;
                }
                else
                {
                    FServerVersionFull = FDatabaseInfo.Version;
                }
            }
            result = FServerVersionFull;
            return result;
        }
        
        /// <summary>
        /// Needs GDS to be loaded; the assertion fires only in debug builds.
        /// </summary>
        public override System.String GetClientVersion()
        {
            System.String result = default(System.String);
            if (GDS == null)
            {
                System.Diagnostics.Debug.Assert(false, "Assertion failure", @"D:\Projects\Delphi\Dac\InterBase\Source\IBCClasses.pas", 2370);
            }
            result = GDS.VersionSt;
            return result;
        }
        
        /// <summary>
        /// The list is filled through FParams itself, so the change handlers from the constructor
        /// apply: it raises while connected and marks the DPB stale.
        /// </summary>
        public void SetParams(Borland.Vcl.TStrings Value)
        {
            FParams.Assign(Value);
        }
        
        /// <summary>
        /// Returns the live list, not a copy, so edits through it fire the same handlers.
        /// </summary>
        public Borland.Vcl.TStrings GetParams()
        {
            Borland.Vcl.TStrings result = default(Borland.Vcl.TStrings);
            result = FParams;
            return result;
        }
        
        [System.ComponentModel.Browsable(false)]
        public Devart.IbDac.TGDSDatabaseInfo DatabaseInfo
        {
            get
            {
                return FDatabaseInfo;
            }
        }
        
        /// <summary>
        /// Null until Connect, SetDatabaseHandle with a nonzero handle, or CreateDatabase loads the
        /// client library.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Devart.IbDac.TGDS GDS
        {
            get
            {
                return FGDS;
            }
        }
        
        /// <summary>
        /// Runs the IBCClassesUni class constructor first, so that unit's static setup is done
        /// before this type is used.
        /// </summary>
        static TGDSConnection()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCClassesUni).TypeHandle);
        }
        
        /// <summary>
        /// Grows the buffer to the next multiple of 2048 strictly above NeededSize, and only when
        /// the current size is too small. Example: NeededSize 2100 gives (1 + 1) &lt;&lt; 11 =
        /// 4096; exactly 2048 also gives 4096. The caller's size variable is updated so later
        /// checks use the new capacity.
        /// </summary>
        private static void EnsureDPBSize([In()] Devart.IbDac.TGDSConnection Self, System.Int32 NeededSize, ref System.Int32 DPBSize)
        {
            if (DPBSize < NeededSize)
            {
                DPBSize = NeededSize / 2048 + 1 << 11;
                System.Byte[] dpb = Self.FDPB;
                Array.Resize(ref dpb, DPBSize);
                Self.FDPB = dpb;
            }
        }
    }
}

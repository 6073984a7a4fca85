/*
 * Runs one native transaction across one or more GDS connections. It builds a transaction
 * parameter buffer from the isolation level, the read-only flag and the Params lines, rebuilding
 * it only after Params changed, and StartTransaction hands that buffer with every connection's
 * database handle to isc_start_multiple. The native handle lives in an unmanaged pointer-sized
 * cell that commit, rollback, retaining and savepoint calls pass to the library, and Check turns a
 * positive status into an EIBCError. Params may only change while inactive, and FNativeTransaction
 * decides whether Commit and Rollback call the library at all.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.IbDac.Units;

namespace Devart.IbDac
{
    #region TGDSTransaction
    [TUnitName("Devart.IbDac.IBCClassesUni")]
    public partial class TGDSTransaction : TCRTransaction
    {
        /// <summary>
        /// Unmanaged cell holding the native handle; the library writes the new handle into it on
        /// start, and zero in the cell means no transaction.
        /// </summary>
        internal IntPtr FTransactionHandle;
        /// <summary>
        /// FTPB can be longer than its used part; only the first FTPBLength bytes are passed, and
        /// GrowTPB raises capacity in 2048-byte steps.
        /// </summary>
        internal byte[] FTPB;
        internal int FTPBLength;
        /// <summary>
        /// Status vector of 20 ints filled by each library call and read by Check, Commit and
        /// IBCError.
        /// </summary>
        internal IntPtr FStatusVector;
        internal int FLastError;
        internal TGDS FGDS;
        internal TStrings FParams;
        /// <summary>
        /// Set by every Params change and at construction; StartTransaction rebuilds the buffer
        /// only while it is set.
        /// </summary>
        internal bool FParamsChanged;

        internal void ParamsChange(System.Object Sender)
        {
            FParamsChanged = true;
        }

        /// <summary>
        /// Hooked to OnChanging, so editing Params during an active transaction raises before the
        /// list changes.
        /// </summary>
        internal void ParamsChanging(System.Object Sender)
        {
            CheckInactive();
        }

        /// <summary>
        /// Runs the statement once per connection inside this transaction, using each connection's
        /// SQL dialect; Check raises at the first failing connection so later ones are not run, and
        /// the ANSI copy of the text is freed either way.
        /// </summary>
        internal void ExecuteImmediate(String SQL)
        {
            int i = 0;
            IntPtr p = Marshal.StringToHGlobalAnsi(Borland.Delphi.Units.System.__n295aa26e710f203661a48328(Borland.Delphi.Units.System.__nb13b4484d67b9c3774c37499(SQL)));
            try
            {
                int __stop1 = ((TDAList)FConnections).Count - 1;
                for (i = 0; i <= __stop1; i++)
                {
                    TGDSConnection Connection = (TGDSConnection)FConnections.get_Items(i);
                    Check(GDS.isc_dsql_execute_immediate(FStatusVector, Connection.FDatabaseHandle, FTransactionHandle, 0, p, ((ushort)Connection.FSQLDialect), IntPtr.Zero));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        /// <summary>
        /// Byte 0 is 3, then the isolation entries, then one entry per Params line. A line is
        /// "name" or "name=value"; the name is lowercased, trimmed, stripped of a leading isc_tpb_
        /// and mapped to its 1-based position among the 21 TPBConstantNames, or 0 if absent. Codes
        /// 10 and 11 carry a value, the others are single bytes, and a code already written is
        /// skipped silently.
        /// </summary>
        protected internal void CreateTPB()
        {
            bx CR;
            ushort value = 0;
            int i = 0;
            int length = 0;
            bool IsConstantPresent = false;
            string Param;
            string Value = "";
            // Starting capacity; GrowTPB enlarges it whenever an entry would not fit.
            CR.TPBSize = 2048;
            Array.Resize(ref FTPB, System.Math.Max(0, CR.TPBSize));
            FTPBLength = 1;
            FTPB[0] = 3;
            // With ilCustom only the Params lines describe the transaction.
            if (FIsolationLevel != TCRIsolationLevel.ilCustom) AddIsolationLevel(ref CR, this);
            try
            {
                int __stop1 = FParams.Count - 1;
                for (i = 0; i <= __stop1; i++)
                {
                    if (Borland.Delphi.Units.System.Pos("=", FParams.get_Strings(i)) > 0)
                    {
                        Param = SysUtils.Trim(SysUtils.LowerCase(FParams.get_Names(i)));
                        // Pos is 1-based, so Substring(Pos) starts right after the first "=" and
                        // the value keeps its own case and spaces; "Lock_Write=EMP" gives Param
                        // "lock_write" and Value "EMP".
                        Value = FParams.get_Strings(i).Substring(Borland.Delphi.Units.System.Pos("=", FParams.get_Strings(i)));
                    }
                    else
                    {
                        Param = SysUtils.Trim(SysUtils.LowerCase(FParams.get_Strings(i)));
                        Value = "";
                    }
                    // Blank lines are ignored.
                    if (String.Compare(Param, "") != 0)
                    {
                        if (Borland.Delphi.Units.System.Pos("isc_tpb_", Param) == 1) Param = Param.Substring(8);
                        value = 0;
                        length = 1;
                        // Tries positions 1 to 21; if none matches, value stays 0 and the default
                        // branch reports the name as unknown.
                        do
                        {
                            if (String.Compare(Param, bz.TPBConstantNames[length - 1]) == 0)
                            {
                                value = ((ushort)length);
                                break;
                            }
                            length++;
                        }
                        while (length != 22);
                        // Compares against the entry codes written so far, skipping the version
                        // byte and the length and text of valued entries; table reservations may
                        // repeat, so they are not checked.
                        IsConstantPresent = false;
                        // For codes 10 and 11 the bound is 0, so the scan does not run.
                        int __stop2 = ((value == 10) || (value == 11)) ? 0 : FTPBLength - 1;
                        for (length = 1; length <= __stop2; length++)
                        {
                            if (FTPB[length] == value)
                            {
                                IsConstantPresent = true;
                                break;
                            }
                            // Example: with 3, 10, 3, 'E', 'M', 'P', 9 in the buffer, the 10 at
                            // index 1 moves length by 1+3 to 5, and the loop step brings it to 6,
                            // so the text bytes are never compared.
                            if ((FTPB[length] == 10) || (FTPB[length] == 11))
                                length += 1 + FTPB[length + 1];
                        }
                        
                        if (!IsConstantPresent)
                        {
                            switch (value)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                case 8:
                                case 9:
                                case 14:
                                case 15:
                                case 17:
                                case 18:
                                case 19:
                                case 20:
                                case 21:
                                    // GrowTPB runs before the write so the index stays within the
                                    // array.
                                    GrowTPB(this, FTPBLength + 1, ref CR.TPBSize);
                                    FTPB[FTPBLength] = ((byte)value);
                                    FTPBLength++;
                                    break;
                                case 10:
                                case 11:
                                    // Writes the code, one length byte, then the Encoding.Default
                                    // bytes of the value; code 10 with "EMP" adds 5 bytes.
                                    GrowTPB(this, FTPBLength + 2 + (Value?.Length ?? 0), ref CR.TPBSize);
                                    FTPB[FTPBLength] = ((byte)value);
                                    FTPB[FTPBLength + 1] = ((byte)(Value?.Length ?? 0));
                                    System.Text.Encoding.Default.GetBytes(Value, 0, Value?.Length ?? 0, FTPB, FTPBLength + 2);
                                    FTPBLength += 2 + (Value?.Length ?? 0);
                                    break;
                                default:
                                    // Codes 12, 13 and 16 are known names with no case above and
                                    // give the not-supported error; 0 gives the unknown error
                                    // naming the parameter.
                                    if ((value > 0) && (value <= 21))
                                        IBCErrorUni.RaiseError(SysUtils.Format(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(IBCConstsUni), "Devart.IbDac.IBCConstsUni:STPBConstantNotSupported"), new Object[]{bz.TPBConstantNames[value - 1]}));
                                    else
                                        IBCErrorUni.RaiseError(SysUtils.Format(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(IBCConstsUni), "Devart.IbDac.IBCConstsUni:STPBConstantUnknown"), new Object[]{Param}));
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E is RuntimeWrappedException ? (Exception)((RuntimeWrappedException)E).WrappedException : E;
                // On any failure the buffer is emptied; FParamsChanged stays set because
                // StartTransaction clears it only after CreateTPB returns, so the next start
                // rebuilds.
                FTPB = new byte[0];
                FTPBLength = 0;
                throw;
            }
        }

        /// <summary>
        /// Builds an EIBCError with the SQL code as ErrorCode and the library's code as
        /// ErrorNumber, then throws and catches it so OnError can inspect it. Handled starts true,
        /// so without a callback, or when the callback leaves it true, the error is rethrown; if
        /// the callback clears it, Abort raises a silent exception instead.
        /// </summary>
        protected internal virtual void IBCError(ref IntPtr StatusVector, Boolean UseCallback)
        {
            int SQLCode = GDS.isc_sqlcode(StatusVector);
            EIBCError Error;
            string fmtErrorMsg = null;
            string SQLErrorMsg = null;
            int iGDSCode = 0;

            GDS.GetIBError(SQLCode, false, ref iGDSCode, ref StatusVector, 
                ref fmtErrorMsg, ref SQLErrorMsg);

            // Keeps the SQL code of the latest failure.
            FLastError = SQLCode;

            try
            {
                throw new EIBCError(FLastError, iGDSCode, fmtErrorMsg, SQLErrorMsg);
            }
            catch (EIBCError __E)
            {
                Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = __E;
                Error = __E;
                Error.Component = Component;
                Boolean Handled = true;
                if (UseCallback && OnError != null)
                {
                    OnError(Error, ref Handled);
                }
            
                if (Handled == true)
                {
                    throw;
                }
                SysUtils.Abort();
                Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
            }
        }

        static TGDSTransaction()
        {
            RuntimeHelpers.RunClassConstructor(typeof(IBCClassesUni).TypeHandle);
        }

    
        public TGDSTransaction()
        : base()
        {
            // The status vector holds 20 ints; the handle cell starts at zero, so GetInTransaction
            // is false until a start.
            FStatusVector = Marshal.AllocHGlobal(20 * sizeof(int));
            FTransactionHandle = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(FTransactionHandle, System.IntPtr.Zero);
            FTPB = new byte[0];
            FParams = new TStringList();
            // True at first, so the first StartTransaction builds the buffer.
            FParamsChanged = true;
            ((TStringList)FParams).OnChange = new TNotifyEvent(ParamsChange);
            ((TStringList)FParams).OnChanging = new TNotifyEvent(ParamsChanging);
        }

        /// <summary>
        /// The handle is cleared through SetTransactionHandle while its cell still exists, then the
        /// cell and status vector are freed; no commit or rollback is issued, and Disposed_ makes a
        /// second call do nothing.
        /// </summary>
        public override void Destroy()
        {
            if (!Disposed_)
            {
                SetTransactionHandle(System.IntPtr.Zero);
                FParams.Free();
                FTPB = new byte[0];
                Marshal.FreeHGlobal(FTransactionHandle);
                Marshal.FreeHGlobal(FStatusVector);
                base.Destroy();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Only a positive status counts as failure. With one connection the error goes through
        /// that connection's IBCError with this Component; with several it goes through this
        /// transaction's own IBCError.
        /// </summary>
        public void Check(int Status)
        {
            if (Status > 0)
            {
                if (((TDAList)FConnections).Count == 1)
                    ((TGDSConnection)FConnections.get_Items(0)).IBCError(ref FStatusVector, true, Component);
                else
                    IBCError(ref FStatusVector, true);
            }
        }

        public override void Commit()
        {
            CheckActive();
        
            // A handle taken from elsewhere leaves FNativeTransaction false, so no library commit
            // is made and the handle is kept.
            if (FNativeTransaction)
            {
                int S = GDS.isc_commit_transaction(FStatusVector, FTransactionHandle);
                bool SetTransactionHandleNull;

                if (S > 0)
                {
                    // The second int of the status vector is read as the error number and tested
                    // with EIBCError.IsFatalError.
                    int err = Marshal.ReadInt32(FStatusVector, sizeof(int));

                    SetTransactionHandleNull = EIBCError.IsFatalError(EIBCError.jk.afn, err);
                }
                else
                {
                    SetTransactionHandleNull = true;
                }

                // The handle is dropped on success or on a fatal error; after a non-fatal failure
                // it stays, so the transaction can be committed again or rolled back. Clearing
                // happens before Check raises, so the state is current when the exception leaves.
                if (SetTransactionHandleNull)
                {
                    SetTransactionHandle(System.IntPtr.Zero);
                }

                Check(S);
            }
        }

        public override void CommitRetaining()
        {
            CheckActive();
        
            // Retaining calls keep the same handle, so the cell is left alone; unlike Commit, they
            // run whether or not the handle is native.
            Check(GDS.isc_commit_retaining(FStatusVector, FTransactionHandle));
        }

        public override void Rollback()
        {
            CheckActive();
        
            if (FNativeTransaction)
            {
                int S = GDS.isc_rollback_transaction(FStatusVector, FTransactionHandle);
                // Unlike Commit, the handle is dropped even when the rollback fails, before Check
                // raises.
                SetTransactionHandle(System.IntPtr.Zero);
                Check(S);
            }
        }

        public override void RollbackRetaining()
        {
            CheckActive();
        
            Check(GDS.isc_rollback_retaining(FStatusVector, FTransactionHandle));
        }

        public override void StartTransaction()
        {
            // Fails if a transaction is already active, then if there are no connections, then if
            // any listed connection is closed.
            CheckInactive();
        
            if (((TDAList)FConnections).Count == 0)
            {
                IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SNoConnectionsInTransaction"));
            }
        
            int i = 0;
            int __stop1 = ((TDAList)FConnections).Count - 1;
            for (i = 0; i <= __stop1; i++)
            {
                if (FConnections.get_Items(i) != null && !FConnections.get_Items(i).GetConnected())
                    IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(IBCConstsUni), "Devart.IbDac.IBCConstsUni:SConnClosedOnTrStart"));
            }
        
            // The library entry of the first connection is used for the whole transaction.
            FGDS = ((TGDSConnection)FConnections.get_Items(0)).GDS;
            if (FParamsChanged)
            {
                CreateTPB();
                FParamsChanged = false;
            }
        
            // One record of three pointer-sized slots per connection: database handle, TPB length,
            // TPB address. All of them share the same TPB.
            IntPtr Connections = Marshal.AllocHGlobal(((TDAList)FConnections).Count * 3 * IntPtr.Size);
            int Index;

            try
            {
                // Pinning keeps FTPB at a fixed address for the native call; the pin is released
                // in the finally below whether or not the start succeeds.
                IntPtr TPBHandle = MemUtils.AllocGCHandle(FTPB, true);
                IntPtr TPB = MemUtils.GetAddrOfPinnedObject(TPBHandle);

                Index = 0;
                int __stop2 = ((TDAList)FConnections).Count - 1;
                for (i = 0; i <= __stop2; i++)
                {
                    Marshal.WriteIntPtr(Connections, Index, ((TGDSConnection)FConnections.get_Items(i)).FDatabaseHandle);
                    // The offsets follow the pointer size, matching the native record alignment.
                    Marshal.WriteInt32(Connections, Index + IntPtr.Size, FTPBLength);
                    Marshal.WriteIntPtr(Connections, Index + 2 * IntPtr.Size, TPB);
                    Index = Index + 3 * IntPtr.Size;
                }

                try
                {
                    // Convert.ToInt16 raises OverflowException above 32767 connections.
                    Check(GDS.isc_start_multiple(FStatusVector, FTransactionHandle,
                        Convert.ToInt16(((TDAList)FConnections).Count), Connections));
                }
                catch (Exception E)
                {
                    Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E is RuntimeWrappedException ? (Exception)((RuntimeWrappedException)E).WrappedException : E;
                    // Zeroes the cell after a failed start so the transaction reads as inactive.
                    Marshal.WriteIntPtr(FTransactionHandle, System.IntPtr.Zero);
                    throw;
                }
                finally
                {
                    MemUtils.FreeGCHandle(TPBHandle);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(Connections);
            }
        
            // Reached only after a successful start, so Commit and Rollback will call the library
            // for this handle.
            FNativeTransaction = true;
        }

        public override void AssignConnect(TCRTransaction Source)
        {
            base.AssignConnect(Source);
            // Shares Source's handle; SetTransactionHandle marks a non-zero handle as not native.
            SetTransactionHandle((Source as TGDSTransaction).GetTransactionHandle());
        }

        public override void Reset()
        {
            // Forgets the handle without any library call.
            SetTransactionHandle(System.IntPtr.Zero);
        }

        public override Boolean CanRestoreAfterFailover()
        {
            // Only a read-only, read-committed transaction can be restarted after failover.
            return ((FReadOnly) && (FIsolationLevel == TCRIsolationLevel.ilReadCommitted));
        }

        public override void ReleaseSavepoint(String Name)
        {
            CheckActive();
        
            // The name is appended as written, so it has to be a valid identifier; the same holds
            // for the other savepoint calls.
            ExecuteImmediate("RELEASE SAVEPOINT " + Name);
        }

        public override void RollbackToSavepoint(String Name)
        {
            CheckActive();
        
            ExecuteImmediate("ROLLBACK TO SAVEPOINT " + Name);
        }

        public override void Savepoint(String Name)
        {
            CheckActive();
        
            ExecuteImmediate("SAVEPOINT " + Name);
        }

        public void AssignTransaction(TGDSTransaction Source)
        {
            // Self-assignment does nothing; otherwise this transaction must be inactive, and a
            // null source clears the handle.
            if (!object.Equals(Source, this))
            {
                CheckInactive();
                if (Source != null)
                {
                    SetTransactionHandle(Source.GetTransactionHandle());
                }
                else
                {
                    SetTransactionHandle(System.IntPtr.Zero);
                }
            }
        }

        public override Boolean SetProp(int Prop, [In] Object Value)
        {
            return base.SetProp(Prop, Value);
        }

        public override Boolean GetProp(int Prop, ref Object Value)
        {
            return base.GetProp(Prop, ref Value);
        }

        public TGDSConnection GetConnection(int Idx)
        {
            return ((TGDSConnection)FConnections.get_Items(Idx));
        }

        public IntPtr GetTransactionHandle()
        {
            IntPtr Result = System.IntPtr.Zero;
            if (FTransactionHandle != System.IntPtr.Zero)
            {
                // Reads the native handle out of the cell.
                Result = Marshal.ReadIntPtr(FTransactionHandle);
            }
            return Result;
        }

        public void SetTransactionHandle(IntPtr Value)
        {
            // An equal value changes nothing. Writing zero marks the transaction native again, so
            // the next StartTransaction owns it; a non-zero value from outside marks it
            // non-native, so Commit and Rollback skip the library.
            if (Value != GetTransactionHandle())
            {
                Marshal.WriteIntPtr(FTransactionHandle, Value);
                FNativeTransaction = Value == System.IntPtr.Zero;
                if ((Value != System.IntPtr.Zero) && GDS == null)
                {
                    // Without a prior start FGDS is still null, so a default entry is fetched from
                    // GDSList.
                    FGDS = IBCCallUni.GDSList.GetGDS("");
                }
            }
        }

        public void SetParams([In] TStrings Value)
        {
            // Copies the lines into the owned list rather than keeping Value.
            FParams.Assign(Value);
        }

        public TStrings GetParams()
        {
            return FParams;
        }

        public override Boolean GetInTransaction()
        {
            // Any non-zero handle, native or assigned, counts as an active transaction.
            return !(GetTransactionHandle() == System.IntPtr.Zero);
        }

        [Browsable(false)]
        public TGDS GDS
        {
        get
        {
            return FGDS;
        }
        }

        /// <summary>
        /// Rounds capacity up to the next multiple of 2048 above NeededSize, since + binds before
        /// &lt;&lt;: NeededSize 2049 gives (1+1)&lt;&lt;11 = 4096, and 4096 gives 6144. Nothing
        /// changes while the current size is enough.
        /// </summary>
        private static void GrowTPB([In] TGDSTransaction Self, int NeededSize, ref int TPBSize)
        {
            if (TPBSize < NeededSize)
            {
                TPBSize = NeededSize / 2048 + 1 << 11;
                Array.Resize(ref Self.FTPB, System.Math.Max(0, TPBSize));
            }
        }

        /// <summary>
        /// Each isolation level reserves one extra trailing byte beyond its codes; read-committed
        /// writes three codes and advances by four, isolated writes one and advances by two,
        /// snapshot writes two and advances by three.
        /// </summary>
        private static void AddIsolationLevel([In] ref bx b, [In] TGDSTransaction Self)
        {
            switch (Self.FIsolationLevel)
            {
                case TCRIsolationLevel.ilReadCommitted:
                    GrowTPB(Self, Self.FTPBLength + 4, ref b.TPBSize);
                    Self.FTPB[Self.FTPBLength] = 15;
                    Self.FTPB[Self.FTPBLength + 1] = 17;
                    Self.FTPB[Self.FTPBLength + 2] = 7;
                    Self.FTPBLength += 4;
                    break;
                case TCRIsolationLevel.ilIsolated:
                    GrowTPB(Self, Self.FTPBLength + 2, ref b.TPBSize);
                    Self.FTPB[Self.FTPBLength] = 1;
                    Self.FTPBLength += 2;
                    break;
                case TCRIsolationLevel.ilSnapshot:
                    GrowTPB(Self, Self.FTPBLength + 3, ref b.TPBSize);
                    Self.FTPB[Self.FTPBLength] = 2;
                    Self.FTPB[Self.FTPBLength + 1] = 7;
                    Self.FTPBLength += 3;
                    break;
                default:
                    IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SUnsupportedIsolationLevel"));
                    break;
            }
        
            // The reserved last byte is filled with 8 when read-only and 9 otherwise.
            if (Self.FReadOnly)
            {
                Self.FTPB[Self.FTPBLength - 1] = 8;
            } 
            else
            {
                Self.FTPB[Self.FTPBLength - 1] = 9;
            }
        }

    }
    #endregion

}

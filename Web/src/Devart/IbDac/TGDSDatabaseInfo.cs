/*
 * Exposes read-only properties that each query one database information item through
 * isc_database_info on the owning connection's database handle, then decode the reply. Every query
 * writes the item code into a 1-byte unmanaged buffer and receives up to 1024 bytes. It then
 * passes the status to the connection's Check and frees both buffers in a finally block. Integer,
 * string, counter-list and transaction-list replies are each decoded by a shared helper; database
 * id, implementation, version and user-name replies have their own readers. Owner must be set
 * before any property is read. User names and active transactions fill lists kept in fields, so a
 * later read replaces what an earlier caller received.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac.Units;
using Devart.IbDac.Units;

namespace Devart.IbDac
{
  public partial class TGDSDatabaseInfo : IDisposable
  {
    /// <summary>
    /// Item codes sent as the single request byte and compared with the first byte of each reply;
    /// they must equal the server's info item numbers, or the reply parsing below reads the wrong
    /// layout.
    /// </summary>
    private const int isc_info_db_id = 4;
    private const int isc_info_reads = 5;
    private const int isc_info_writes = 6;
    private const int isc_info_fetches = 7;
    private const int isc_info_marks = 8;
    private const int isc_info_implementation = 11;
    private const int isc_info_version = 12;
    private const int isc_info_base_level = 13;
    private const int isc_info_page_size = 14;
    private const int isc_info_num_buffers = 15;
    private const int isc_info_current_memory = 17;
    private const int isc_info_max_memory = 18;
    private const int isc_info_allocation = 21;
    private const int isc_info_attachment_id = 22;
    private const int isc_info_read_seq_count = 23;
    private const int isc_info_read_idx_count = 24;
    private const int isc_info_insert_count = 25;
    private const int isc_info_update_count = 26;
    private const int isc_info_delete_count = 27;
    private const int isc_info_backout_count = 28;
    private const int isc_info_purge_count = 29;
    private const int isc_info_expunge_count = 30;
    private const int isc_info_sweep_interval = 31;
    private const int isc_info_ods_version = 32;
    private const int isc_info_ods_minor_version = 33;
    private const int isc_info_no_reserve = 34;
    private const int isc_info_logfile = 35;
    private const int isc_info_cur_logfile_name = 36;
    private const int isc_info_cur_log_part_offset = 37;
    private const int isc_info_num_wal_buffers = 38;
    private const int isc_info_wal_buffer_size = 39;
    private const int isc_info_wal_ckpt_length = 40;
    private const int isc_info_wal_cur_ckpt_interval = 41;
    private const int isc_info_wal_prv_ckpt_fname = 42;
    private const int isc_info_wal_prv_ckpt_poffset = 43;
    private const int isc_info_wal_grpc_wait_usecs = 47;
    private const int isc_info_wal_num_io = 48;
    private const int isc_info_wal_avg_io_size = 49;
    private const int isc_info_wal_num_commits = 50;
    private const int isc_info_wal_avg_grpc_size = 51;
    private const int isc_info_forced_writes = 52;
    private const int isc_info_user_names = 53;
    private const int isc_info_db_SQL_dialect = 62;
    private const int isc_info_db_read_only = 63;
    private const int isc_info_att_charset = 101;
    private const int isc_info_db_class = 102;
    private const int isc_info_firebird_version = 103;
    private const int isc_info_oldest_transaction = 104;
    private const int isc_info_oldest_active = 105;
    private const int isc_info_oldest_snapshot = 106;
    private const int isc_info_next_transaction = 107;
    private const int isc_info_db_provider = 108;
    private const int isc_info_active_transactions = 109;

    /// <summary>
    /// Connection whose status vector, database handle and GDS entry points every query uses;
    /// assigned through Owner.
    /// </summary>
    internal TGDSConnection FGDSConnection;
    /// <summary>
    /// Lists handed to callers by the list properties: FUserNames is built in the constructor,
    /// FActiveTransactions on first use, and Dispose frees every one of these fields.
    /// </summary>
    internal TStringList FUserNames,
		 FBackoutCount,
		 FDeleteCount,
		 FExpungeCount,
		 FInsertCount,
		 FPurgeCount,
		 FReadIdxCount,
		 FReadSeqCount,
		 FUpdateCount,
		 FActiveTransactions;
    /// <summary>
    /// Set by Dispose so the lists are freed only once.
    /// </summary>
    protected internal bool Disposed_;
    internal void CheckConnection()
    {
      // Raises the connection-not-defined error while Owner is unset, before the handle or status
      // vector is touched.
      if (FGDSConnection == null)
        IBCErrorUni.RaiseError(DAConsts.SConnectionNotDefined);
    }
    internal string GetDBFileName()
    {
      string Result;
      IntPtr Buffer, Code;
      // Both buffers are unmanaged because isc_database_info takes raw pointers; the finally block
      // frees them even when CheckConnection or Check raises.
      Buffer = Marshal.AllocHGlobal(1024);
      Code = Marshal.AllocHGlobal(1);
      try {
        CheckConnection();
        Marshal.WriteByte(Code, isc_info_db_id);
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, Code, 1024, Buffer));
        // In the isc_info_db_id reply the first string has its length byte at offset 4 and its
        // text from offset 5. A zero written right after the text lets PtrToStringAnsi stop there;
        // a 10-byte name puts the zero at offset 15, overwriting the next length byte in this
        // local buffer only.
        Marshal.WriteByte(IntPtr.Add(Buffer, 5 + Marshal.ReadByte(Buffer, 4)), 0);
        Result = Marshal.PtrToStringAnsi(IntPtr.Add(Buffer, 5));
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
        Marshal.FreeHGlobal(Code);
      }
      return Result;
    }
    internal string GetDBSiteName()
    {
      int L;
      string Result;
      IntPtr Buffer, Code;
      Buffer = Marshal.AllocHGlobal(1024);
      Code = Marshal.AllocHGlobal(1);
      try {
        CheckConnection();
        Marshal.WriteByte(Code, isc_info_db_id);
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, Code, 1024, Buffer));
        // The second string follows the first: its length byte sits at 5 plus the first length,
        // its text one byte later. With a 10-byte file name, L is read from offset 15 and the text
        // starts at 16.
        L = Marshal.ReadByte(IntPtr.Add(Buffer, 5 + Marshal.ReadByte(Buffer, 4)));
        Result = Marshal.PtrToStringAnsi(IntPtr.Add(Buffer, 6 + Marshal.ReadByte(Buffer, 4)), L);
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
        Marshal.FreeHGlobal(Code);
      }
      return Result;
    }
    internal int GetDBImplementationNo()
    {
      int Result;
      IntPtr Buffer, Code;
      Buffer = Marshal.AllocHGlobal(1024);
      Code = Marshal.AllocHGlobal(1);
      try {
        CheckConnection();
        Marshal.WriteByte(Code, isc_info_implementation);
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, Code, 1024, Buffer));
        // The byte at offset 3 of the isc_info_implementation reply; GetDBImplementationClass
        // reads offset 4 from its own separate query.
        Result = Marshal.ReadByte(Buffer, 3);
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
        Marshal.FreeHGlobal(Code);
      }
      return Result;
    }
    internal int GetDBImplementationClass()
    {
      int Result;
      IntPtr Buffer, Code;
      Buffer = Marshal.AllocHGlobal(1024);
      Code = Marshal.AllocHGlobal(1);
      try {
        CheckConnection();
        Marshal.WriteByte(Code, isc_info_implementation);
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, Code, 1024, Buffer));
        Result = Marshal.ReadByte(Buffer, 4);
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
        Marshal.FreeHGlobal(Code);
      }
      return Result;
    }
    internal string GetVersion(int DatabaseInfoCommand)
    {
      string Result;
      IntPtr Buffer, Code;
      Buffer = Marshal.AllocHGlobal(1024);
      Code = Marshal.AllocHGlobal(1);
      try {
        CheckConnection();
        Marshal.WriteByte(Code, (Byte)DatabaseInfoCommand);
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, Code, 1024, Buffer));
        // The text is used only when the reply's first byte echoes the requested item, otherwise
        // "" is returned; its length byte is at offset 4 and the text starts at offset 5.
        if (Marshal.ReadByte(Buffer, 0) == DatabaseInfoCommand)
          Result = Marshal.PtrToStringAnsi(IntPtr.Add(Buffer, 5), Marshal.ReadByte(Buffer, 4));
        else
          Result = "";
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
        Marshal.FreeHGlobal(Code);
      }
      return Result;
    }
    internal TStringList GetUserNames()
    {
      int I, L;
      TStringList Result;
      IntPtr Buffer, Code;
      Buffer = Marshal.AllocHGlobal(1024);
      Code = Marshal.AllocHGlobal(1);
      try {
        CheckConnection();
        Marshal.WriteByte(Code, isc_info_user_names);
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, Code, 1024, Buffer));
        // Result is the shared FUserNames list; Clear runs only after Check passes, so a failed
        // query leaves the previous names in place.
        Result = FUserNames;
        FUserNames.Clear();
        I = 0;
        // Each name is its own record: item byte, two length bytes, a 1-byte name length, then the
        // name. For "ADMIN" at offset 0, L is read at 3, the text spans 4 to 8 and the next record
        // starts at 9. The loop stops at the first byte that is not the item code, so a reply
        // without names leaves the list empty.
        while (Marshal.ReadByte(Buffer, I) == isc_info_user_names) {
          I += 3;
          L = Marshal.ReadByte(Buffer, I);
          I++;
          Result.Add(Marshal.PtrToStringAnsi(IntPtr.Add(Buffer, I), L));
          I += L;
        }
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
        Marshal.FreeHGlobal(Code);
      }
      return Result;
    }
    /// <summary>
    /// Each of these eight counter getters passes its item code and its matching field to
    /// GetOperationCounts.
    /// </summary>
    internal TStringList GetBackoutCount()
    {
      return GetOperationCounts(isc_info_backout_count, FBackoutCount);
    }
    internal TStringList GetDeleteCount()
    {
      return GetOperationCounts(isc_info_delete_count, FDeleteCount);
    }
    internal TStringList GetExpungeCount()
    {
      return GetOperationCounts(isc_info_expunge_count, FExpungeCount);
    }
    internal TStringList GetInsertCount()
    {
      return GetOperationCounts(isc_info_insert_count, FInsertCount);
    }
    internal TStringList GetPurgeCount()
    {
      return GetOperationCounts(isc_info_purge_count, FPurgeCount);
    }
    internal TStringList GetReadIdxCount()
    {
      return GetOperationCounts(isc_info_read_idx_count, FReadIdxCount);
    }
    internal TStringList GetReadSeqCount()
    {
      return GetOperationCounts(isc_info_read_seq_count, FReadSeqCount);
    }
    internal TStringList GetUpdateCount()
    {
      return GetOperationCounts(isc_info_update_count, FUpdateCount);
    }
    internal bool GetIsRemoteConnect()
    {
      bool Result;
      IntPtr Buffer, Code;
      Buffer = Marshal.AllocHGlobal(1024);
      Code = Marshal.AllocHGlobal(1);
      try {
        CheckConnection();
        Marshal.WriteByte(Code, isc_info_db_id);
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, Code, 1024, Buffer));
        // True only when the byte at offset 3 of the isc_info_db_id reply equals 4; that byte sits
        // just before the file-name length read by GetDBFileName.
        Result = Marshal.ReadByte(Buffer, 3) == 4;
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
        Marshal.FreeHGlobal(Code);
      }
      return Result;
    }
    internal TStringList GetActiveTransactions()
    {
      // Runs before the buffers are allocated, so a raise here leaves nothing to free.
      CheckConnection();
      int I;
      TStringList Result;
      IntPtr Buffer, Code;
      Buffer = Marshal.AllocHGlobal(1024);
      Code = Marshal.AllocHGlobal(1);
      try {
        Marshal.WriteByte(Code, isc_info_active_transactions);
        // The list is created on the first call and reused afterwards; Clear follows Check, so a
        // failing query keeps the earlier contents.
        if (FActiveTransactions == null)
          FActiveTransactions = new TStringList();
        Result = FActiveTransactions;
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, Code, 1024, Buffer));
        Result.Clear();
        I = 0;
        // Each record is an item byte, two length bytes and a 4-byte transaction number, stepped
        // through with a fixed stride of 7; records at offsets 0 and 7 yield the numbers read at 3
        // and 10.
        while (Marshal.ReadByte(Buffer, I) == isc_info_active_transactions) {
          I += 3;
          Result.Add(SysUtils.IntToStr(Marshal.ReadInt32(Buffer, I)));
          I += 4;
        }
      }
      finally {
        Marshal.FreeHGlobal(Buffer);
        Marshal.FreeHGlobal(Code);
      }
      return Result;
    }
    internal string GetStringDatabaseInfo(int DatabaseInfoCommand)
    {
      CheckConnection();
      string Result;
      IntPtr ABuffer, AnItem;
      ABuffer = Marshal.AllocHGlobal(1024);
      AnItem = Marshal.AllocHGlobal(1);
      try {
        Marshal.WriteByte(AnItem, (Byte)DatabaseInfoCommand);
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, AnItem, 1024, ABuffer));
        // Here the length byte is at offset 3 and the text starts at offset 4, one earlier than in
        // GetVersion; a zero is written after the text and the read is also bounded by that
        // length. The first reply byte is not compared with the requested item.
        Marshal.WriteByte(IntPtr.Add(ABuffer, 4 + Marshal.ReadByte(ABuffer, 3)), 0);
        Result = Marshal.PtrToStringAnsi(IntPtr.Add(ABuffer, 4), Marshal.ReadByte(ABuffer, 3));
      }
      finally {
        Marshal.FreeHGlobal(ABuffer);
        Marshal.FreeHGlobal(AnItem);
      }
      return Result;
    }
    internal bool GetBooleanDatabaseInfo(int DatabaseInfoCommand)
    {
      bool Result;
      // The read-only item is not requested when the on-disk structure major version is below 10;
      // reading ODSMajorVersion issues its own query first. Otherwise only the low byte of the
      // integer counts, so a value of 256 reads as false.
      if ((DatabaseInfoCommand == isc_info_db_read_only) && (ODSMajorVersion < 10))
        Result = false;
      else
        Result = (Byte)GetIntDatabaseInfo(DatabaseInfoCommand) != 0;
      return Result;
    }
    internal int GetIntDatabaseInfo(int DatabaseInfoCommand)
    {
      int Result = -1;
      CheckConnection();
      IntPtr ABuffer, AnItem;
      ABuffer = Marshal.AllocHGlobal(1024);
      AnItem = Marshal.AllocHGlobal(1);
      try {
        Marshal.WriteByte(AnItem, (Byte)DatabaseInfoCommand);
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, AnItem, 1024, ABuffer));
        // A reply that lacks the dialect item reports dialect 1; for any other item, a reply that
        // starts with a different code yields 0.
        if ((DatabaseInfoCommand == isc_info_db_SQL_dialect) && (Marshal.ReadByte(ABuffer, 0) != isc_info_db_SQL_dialect))
          Result = 1;
        else
          if (Marshal.ReadByte(ABuffer, 0) != DatabaseInfoCommand)
            Result = 0;
          else
            switch (DatabaseInfoCommand) {
              // The base level is taken from offset 4, one byte past where other values start.
              case isc_info_base_level: Result = Marshal.ReadByte(ABuffer, 4);
                break;
              default:
                // Other items are decoded by the 2-byte value length at offset 1: 1 reads a byte,
                // 2 a 16-bit and 4 a 32-bit integer, all from offset 3. Value bytes 0x00 0x10 with
                // length 2 give 4096 on a little-endian machine. Length 0 gives 0, and any other
                // length goes to RaiseError.
                switch (Marshal.ReadInt16(ABuffer, 1)) {
                  case 0: Result = 0;
                    break;
                  case 1: Result = Marshal.ReadByte(ABuffer, 3);
                    break;
                  case 2: Result = Marshal.ReadInt16(ABuffer, 3);
                    break;
                  case 4: Result = Marshal.ReadInt32(ABuffer, 3);
                    break;
                  default: IBCErrorUni.RaiseError("Unsupported length");
                    break;
                }
                break;
            }
      }
      finally {
        Marshal.FreeHGlobal(ABuffer);
        Marshal.FreeHGlobal(AnItem);
      }
      return Result;
    }
    internal TStringList GetOperationCounts(int DataBaseInfoCommand, TStringList FOperation)
    {
      int I, L, OIndex, Count;
      TStringList Result;
      IntPtr ABuffer, AnItem;
      ABuffer = Marshal.AllocHGlobal(1024);
      AnItem = Marshal.AllocHGlobal(1);
      try {
        Marshal.WriteByte(AnItem, (Byte)DataBaseInfoCommand);
        // When null is passed, a new list is created for this call and assigned to the parameter,
        // not to the field the caller named.
        if (FOperation == null)
          FOperation = new TStringList();
        Result = FOperation;
        FGDSConnection.Check(FGDSConnection.GDS.isc_database_info(FGDSConnection.FStatusVector, FGDSConnection.FDatabaseHandle,
          1, AnItem, 1024, ABuffer));
        FOperation.Clear();
        // The value length at offset 1 is split into 6-byte records, each a 2-byte index followed
        // by the count. A length of 12 gives L = 12 / 6 - 1 = 1, so indexes are read at 3 and 9
        // and counts at 5 and 11; a length of 0 gives L = -1 and no entries.
        for (I = 0, L = Marshal.ReadInt16(ABuffer, 1) / 6 - 1; I <= L; I++) {
          OIndex = Marshal.ReadInt16(ABuffer, 3 + I * 6);
          // The full 4-byte count field of each record is read here, at offset 5.
          Count = Marshal.ReadInt32(ABuffer, 5 + I * 6);
          // Entries take the form index=count, e.g. "7=120".
          FOperation.Add(SysUtils.IntToStr(OIndex) + "=" + SysUtils.IntToStr(Count));
        }
      }
      finally {
        Marshal.FreeHGlobal(ABuffer);
        Marshal.FreeHGlobal(AnItem);
      }
      return Result;
    }
    /// <summary>
    /// The connection every query runs against; while it is null CheckConnection raises on the
    /// property reads that call it.
    /// </summary>
    internal TGDSConnection Owner
    {
      get
      {
        return FGDSConnection;
      }
      set
      {
        FGDSConnection = value;
      }
    }
    public TGDSDatabaseInfo()
    {
      // Only the user-name list is built up front; the other list fields start null.
      FUserNames = new TStringList();
      FBackoutCount = null;
      FDeleteCount = null;
      FExpungeCount = null;
      FInsertCount = null;
      FPurgeCount = null;
      FReadIdxCount = null;
      FReadSeqCount = null;
      FUpdateCount = null;
      FActiveTransactions = null;
    }
    /// <summary>
    /// Destroys an instance of the TGDSDatabaseInfo type.
    /// </summary>
    public virtual void Dispose()
    {
      // After the first call the guard makes Dispose do nothing; lists already handed to callers
      // are freed here, so they must not be used afterwards.
      if (!Disposed_) {
        TObjectHelper.Free(FActiveTransactions);
        TObjectHelper.Free(FUserNames);
        TObjectHelper.Free(FBackoutCount);
        TObjectHelper.Free(FDeleteCount);
        TObjectHelper.Free(FExpungeCount);
        TObjectHelper.Free(FInsertCount);
        TObjectHelper.Free(FPurgeCount);
        TObjectHelper.Free(FReadIdxCount);
        TObjectHelper.Free(FReadSeqCount);
        TObjectHelper.Free(FUpdateCount);
        Disposed_ = true;
      }
    }
    /// <summary>
    /// Every property queries the server on each read and caches nothing; Browsable(false) keeps
    /// them out of the designer's property grid.
    /// </summary>
    [Browsable(false)]
    public int Allocation
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_allocation);
      }
    }
    /// <summary>
    /// Decoded specially from reply offset 4 in GetIntDatabaseInfo.
    /// </summary>
    [Browsable(false)]
    public int BaseLevel
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_base_level);
      }
    }
    /// <summary>
    /// Issues its own isc_info_db_id query; DBSiteName and IsRemoteConnect each repeat that query.
    /// </summary>
    [Browsable(false)]
    public string DBFileName
    {
      get
      {
        return GetDBFileName();
      }
    }
    [Browsable(false)]
    public string DBSiteName
    {
      get
      {
        return GetDBSiteName();
      }
    }
    [Browsable(false)]
    public bool IsRemoteConnect
    {
      get
      {
        return GetIsRemoteConnect();
      }
    }
    [Browsable(false)]
    public int DBImplementationNo
    {
      get
      {
        return GetDBImplementationNo();
      }
    }
    [Browsable(false)]
    public int DBImplementationClass
    {
      get
      {
        return GetDBImplementationClass();
      }
    }
    [Browsable(false)]
    public int NoReserve
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_no_reserve);
      }
    }
    [Browsable(false)]
    public int ODSMinorVersion
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_ods_minor_version);
      }
    }
    /// <summary>
    /// Also read by GetBooleanDatabaseInfo before it asks for the read-only flag.
    /// </summary>
    [Browsable(false)]
    public int ODSMajorVersion
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_ods_version);
      }
    }
    [Browsable(false)]
    public int PageSize
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_page_size);
      }
    }
    /// <summary>
    /// Gives "" when the reply does not start with isc_info_version.
    /// </summary>
    [Browsable(false)]
    public string Version
    {
      get
      {
        return GetVersion(isc_info_version);
      }
    }
    [Browsable(false)]
    public int CurrentMemory
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_current_memory);
      }
    }
    [Browsable(false)]
    public int ForcedWrites
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_forced_writes);
      }
    }
    [Browsable(false)]
    public int MaxMemory
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_max_memory);
      }
    }
    [Browsable(false)]
    public int NumBuffers
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_num_buffers);
      }
    }
    [Browsable(false)]
    public int SweepInterval
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_sweep_interval);
      }
    }
    /// <summary>
    /// Returns the same list object on every read, cleared and refilled by GetUserNames.
    /// </summary>
    [Browsable(false)]
    public TStringList UserNames
    {
      get
      {
        return GetUserNames();
      }
    }
    [Browsable(false)]
    public int Fetches
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_fetches);
      }
    }
    [Browsable(false)]
    public int Marks
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_marks);
      }
    }
    [Browsable(false)]
    public int Reads
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_reads);
      }
    }
    [Browsable(false)]
    public int Writes
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_writes);
      }
    }
    /// <summary>
    /// Each read issues a fresh query and yields index=count entries.
    /// </summary>
    [Browsable(false)]
    public TStringList BackoutCount
    {
      get
      {
        return GetBackoutCount();
      }
    }
    [Browsable(false)]
    public TStringList DeleteCount
    {
      get
      {
        return GetDeleteCount();
      }
    }
    [Browsable(false)]
    public TStringList ExpungeCount
    {
      get
      {
        return GetExpungeCount();
      }
    }
    [Browsable(false)]
    public TStringList InsertCount
    {
      get
      {
        return GetInsertCount();
      }
    }
    [Browsable(false)]
    public TStringList PurgeCount
    {
      get
      {
        return GetPurgeCount();
      }
    }
    [Browsable(false)]
    public TStringList ReadIdxCount
    {
      get
      {
        return GetReadIdxCount();
      }
    }
    [Browsable(false)]
    public TStringList ReadSeqCount
    {
      get
      {
        return GetReadSeqCount();
      }
    }
    [Browsable(false)]
    public TStringList UpdateCount
    {
      get
      {
        return GetUpdateCount();
      }
    }
    /// <summary>
    /// Reports 1 when the server's reply does not contain the dialect item.
    /// </summary>
    [Browsable(false)]
    public int DBSQLDialect
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_db_SQL_dialect);
      }
    }
    /// <summary>
    /// False for on-disk structure major versions below 10 without querying the flag.
    /// </summary>
    [Browsable(false)]
    public bool ReadOnly
    {
      get
      {
        return GetBooleanDatabaseInfo(isc_info_db_read_only);
      }
    }
    [Browsable(false)]
    public int LogFile
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_logfile);
      }
    }
    /// <summary>
    /// Decoded by GetStringDatabaseInfo, whose text starts at offset 4 rather than 5.
    /// </summary>
    [Browsable(false)]
    public string CurLogFileName
    {
      get
      {
        return GetStringDatabaseInfo(isc_info_cur_logfile_name);
      }
    }
    [Browsable(false)]
    public int CurLogPartitionOffset
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_cur_log_part_offset);
      }
    }
    [Browsable(false)]
    public int NumWALBuffers
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_num_wal_buffers);
      }
    }
    [Browsable(false)]
    public int WALBufferSize
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_wal_buffer_size);
      }
    }
    [Browsable(false)]
    public int WALCheckpointLength
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_wal_ckpt_length);
      }
    }
    [Browsable(false)]
    public int WALCurCheckpointInterval
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_wal_cur_ckpt_interval);
      }
    }
    /// <summary>
    /// Uses the same string decoding as CurLogFileName.
    /// </summary>
    [Browsable(false)]
    public string WALPrvCheckpointFilename
    {
      get
      {
        return GetStringDatabaseInfo(isc_info_wal_prv_ckpt_fname);
      }
    }
    [Browsable(false)]
    public int WALPrvCheckpointPartOffset
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_wal_prv_ckpt_poffset);
      }
    }
    [Browsable(false)]
    public int WALGroupCommitWaitUSecs
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_wal_grpc_wait_usecs);
      }
    }
    [Browsable(false)]
    public int WALNumIO
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_wal_num_io);
      }
    }
    [Browsable(false)]
    public int WALAverageIOSize
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_wal_avg_io_size);
      }
    }
    [Browsable(false)]
    public int WALNumCommits
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_wal_num_commits);
      }
    }
    [Browsable(false)]
    public int WALAverageGroupCommitSize
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_wal_avg_grpc_size);
      }
    }
    [Browsable(false)]
    public int AttachmentID
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_attachment_id);
      }
    }
    /// <summary>
    /// Uses the same decoding as Version, including "" when the reply's item byte differs.
    /// </summary>
    [Browsable(false)]
    public string FBVersion
    {
      get
      {
        return GetVersion(isc_info_firebird_version);
      }
    }
    [Browsable(false)]
    public int InfoAttCharset
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_att_charset);
      }
    }
    [Browsable(false)]
    public int InfoDbClass
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_db_class);
      }
    }
    [Browsable(false)]
    public int InfoOldestTransaction
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_oldest_transaction);
      }
    }
    [Browsable(false)]
    public int InfoOldestActive
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_oldest_active);
      }
    }
    [Browsable(false)]
    public int InfoOldestSnapshot
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_oldest_snapshot);
      }
    }
    [Browsable(false)]
    public int InfoNextTransaction
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_next_transaction);
      }
    }
    [Browsable(false)]
    public int InfoDbProvider
    {
      get
      {
        return GetIntDatabaseInfo(isc_info_db_provider);
      }
    }
    /// <summary>
    /// Transaction numbers as decimal strings in the reused FActiveTransactions list, replaced on
    /// every read.
    /// </summary>
    [Browsable(false)]
    public TStringList InfoActiveTransactions
    {
      get
      {
        return GetActiveTransactions();
      }
    }
  }
}

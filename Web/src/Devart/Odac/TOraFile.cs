/*
 * Wraps Oracle OCI LOB and BFILE locators and keeps a shared registry of object types. TOraLob
 * keeps its locator handle in a pointer-sized unmanaged cell, so OCI can be given its address. It
 * takes the OCI environment and Unicode flag from the service context, allocates and frees
 * descriptors, and creates temporary LOBs. It reads data either from its cached buffer or straight
 * from the server. TOraFile reuses that plumbing for read-only BFILEs, adding directory/name
 * access, open/close, existence checks and a one-step rollback of the directory and name.
 * TObjectTypes is a locked list of type descriptors that is searched and cleared per service
 * context.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;

using Borland.Delphi;
using Borland.Vcl;

using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac.Units;

namespace Devart.Odac
{
    /// <summary>
    /// BFILE locator built on OCI_DTYPE_FILE descriptors; loading its data always brackets ReadLob
    /// between Open and Close.
    /// </summary>
    public class TOraFile: TOraLob
    {
      /// <summary>
      /// Set by EnableRollback and cleared by Commit and Cancel; while it is set, the first
      /// directory or name change snapshots the previous values.
      /// </summary>
      internal bool FNeedRollback;
      internal string FRollbackFileDir;
      internal string FRollbackFileName;
      /// <summary>
      /// Becomes true once a snapshot exists, so later changes do not overwrite it and Cancel
      /// returns to the state before the first change.
      /// </summary>
      protected internal bool CanRollback;
      /// <summary>
      /// Returns "" when the locator is unallocated or uninitialized; otherwise it asks OCI for the
      /// directory alias into a 255-character buffer.
      /// </summary>
      internal string GetFileDir()
      {
        string GetFileDirRet;
        if ((hLobLocator != IntPtr.Zero) && IsInit())
        {
          // The buffer size is in bytes; if SizeOfCharOCI returns 2, the buffer holds 510 bytes.
          ushort FileDirLen =  (ushort)(255 * OraCallUni.SizeOfCharOCI(FUnicodeEnv));
          IntPtr FileDirLenPtr;
          IntPtr FileDirPtr = Marshal.AllocHGlobal(FileDirLen);
          // The length goes to OCI by pointer; OCI treats it as the capacity and writes back the
          // byte count it stored, which PtrToOrdinal reads in the finally block.
          FileDirLenPtr = MemUtils.OrdinalToPtr(ref FileDirLen);
          try
          {
            // Only the directory buffer is passed and the name pointers are zero, so just the
            // directory is fetched.
            Check(OraCallUni.OCILobFileGetName(hOCIEnv, OraCallUni.hOCIError, hLobLocator, FileDirPtr, FileDirLenPtr, IntPtr.Zero, IntPtr.Zero));
          }
          finally
          {
            // Running in finally means the buffer is freed even when Check throws.
            MemUtils.PtrToOrdinal(FileDirLenPtr, ref FileDirLen);
            GetFileDirRet = OraCallUni.PtrToStringOCI(FileDirPtr, FileDirLen, FUnicodeEnv);
            Marshal.FreeHGlobal(FileDirPtr);
          }
          // A result of one NUL character is reported as an empty directory.
          if (GetFileDirRet == "\x0")
          {
            GetFileDirRet = "";
          }
        }
        else
          GetFileDirRet = "";
        return GetFileDirRet;
      }

      /// <summary>
      /// OCI sets the directory and name together, so the current name is read back and kept; the
      /// directory is uppercased first.
      /// </summary>
      internal void SetFileDir([In] string Value)
      {
        SetFileDirAndName(MemUtils._UpperCase(Value), FileName);
      }

      internal string GetFileName()
      {
        string GetFileNameRet;
        if ((hLobLocator != IntPtr.Zero) && IsInit())
        {
          ushort FileNameLen =  (ushort)(255 * OraCallUni.SizeOfCharOCI(FUnicodeEnv));
          IntPtr FileNameLenPtr;
          IntPtr FileNamePtr = Marshal.AllocHGlobal(FileNameLen);
          FileNameLenPtr = MemUtils.OrdinalToPtr(ref FileNameLen);
          try
          {
            Check(OraCallUni.OCILobFileGetName(hOCIEnv, OraCallUni.hOCIError, hLobLocator, IntPtr.Zero, IntPtr.Zero, FileNamePtr, FileNameLenPtr));
          }
          finally
          {
            MemUtils.PtrToOrdinal(FileNameLenPtr, ref FileNameLen);
            GetFileNameRet = OraCallUni.PtrToStringOCI(FileNamePtr, FileNameLen, FUnicodeEnv);
            Marshal.FreeHGlobal(FileNamePtr);
          }
          if (GetFileNameRet == "\x0")
          {
            GetFileNameRet = "";
          }
        }
        else
          GetFileNameRet = "";
        return GetFileNameRet;
      }

      /// <summary>
      /// Keeps the current directory, and unlike SetFileDir, it does not change the case of the
      /// name.
      /// </summary>
      internal void SetFileName([In] string Value)
      {
        SetFileDirAndName(FileDir, Value);
      }

      /// <summary>
      /// Requires an allocated locator. The snapshot is taken before the change, and only when
      /// rollback is enabled and no snapshot exists yet.
      /// </summary>
      internal void SetFileDirAndName([In] string FileDir, [In] string FileName)
      {
        CheckAlloc();
        if (FNeedRollback && !CanRollback)
          SaveToRollback();
        int Status;
        int DirLength = 0;
        int NameLength = 0;
        IntPtr DirPtr = OraCallUni.StringToHGlobalOCI(FileDir, ref DirLength, FUnicodeEnv);
        // When the conversion yields zero length, one character size is passed instead of zero.
        if (DirLength == 0)
        {
          DirLength = OraCallUni.SizeOfCharOCI(FUnicodeEnv);
        }
        IntPtr NamePtr = OraCallUni.StringToHGlobalOCI(FileName, ref NameLength, FUnicodeEnv);
        if (NameLength == 0)
        {
          NameLength = OraCallUni.SizeOfCharOCI(FUnicodeEnv);
        }
        // Passes phLobLocator, the address of the handle cell, because OCILobFileSetName takes the
        // locator by double pointer.
        Status = OraCallUni.OCILobFileSetName(hOCIEnv, OraCallUni.hOCIError, phLobLocator, DirPtr, (ushort)DirLength, NamePtr, (ushort)NameLength);
        // The strings are freed before Check, so an error status does not leak them.
        OraCallUni.FreeStringOCI(DirPtr, FUnicodeEnv);
        OraCallUni.FreeStringOCI(NamePtr, FUnicodeEnv);
        Check(Status);
      }

      /// <summary>
      /// Loads pending data only when the file exists, closing it in finally even if ReadLob fails;
      /// a missing file leaves the buffer untouched.
      /// </summary>
      protected override void CheckValue()
      {
        if (FNeedReadLob && Exists())
        {
          Open();
          try
          {
            ReadLob();
          }
          finally
          {
            Close();
          }
        }
      }

      /// <summary>
      /// BFILE contents are counted as bytes, so a pending-size query returns LengthLob times 1.
      /// </summary>
      protected internal override byte CharSize()
      {
        return 1;
      }

      /// <summary>
      /// Records the directory and name currently on the locator for Cancel.
      /// </summary>
      protected internal override void SaveToRollback()
      {
        FRollbackFileDir = GetFileDir();
        FRollbackFileName = GetFileName();
        CanRollback = true;
      }

      /// <summary>
      /// base.Destroy reaches FreeBlob virtually, so the OCI_DTYPE_FILE override frees the
      /// descriptor; the Disposed_ guard makes repeat calls no-ops.
      /// </summary>
      public override void Destroy()
      {
        if (!Disposed_)
        {
          base.Destroy();
          Disposed_ = true;
        }
      }

      /// <summary>
      /// Allocates only when no locator exists and marks it native, so FreeBlob will free it.
      /// </summary>
      public override void AllocLob()
      {
        IntPtr Temp;
        if (hLobLocator == IntPtr.Zero)
        {
          if (!OraCallUni.OCIInited)
            OraClassesUni.OCIInit();
          // hLobLocator is a property and cannot be passed by ref, so a local is used and written
          // back.
          Temp = hLobLocator;
          Check(OraCallUni.OCIDescriptorAlloc(hOCIEnv, ref Temp, OraCallUni.OCI_DTYPE_FILE, 0, IntPtr.Zero));
          hLobLocator = Temp;
          FNativeHandle = true;
        }
      }

      /// <summary>
      /// Frees the descriptor only if this object allocated it; a locator assigned from outside is
      /// just dropped.
      /// </summary>
      public override void FreeBlob()
      {
        if (hLobLocator != IntPtr.Zero)
        {
          if (FNativeHandle)
            Check(OraCallUni.OCIDescriptorFree(hLobLocator, OraCallUni.OCI_DTYPE_FILE));
          hLobLocator = System.IntPtr.Zero;
          FNativeHandle = false;
        }

      }

      /// <summary>
      /// Needs an allocated locator and a service context, otherwise it raises an error; an
      /// uninitialized locator is silently skipped.
      /// </summary>
      public void Open()
      {
        CheckAlloc();
        CheckSession();
        if (IsInit())
          Check(OraCallUni.OCILobFileOpen(FSvcCtx, OraCallUni.hOCIError, hLobLocator, OraCallUni.OCI_LOB_READONLY));
      }

      public void Close()
      {
        CheckAlloc();
        CheckSession();
        if (IsInit())
          Check(OraCallUni.OCILobFileClose(FSvcCtx, OraCallUni.hOCIError, hLobLocator));
      }


      public void EnableRollback()
      {
        FNeedRollback = true;
      }

      /// <summary>
      /// Keeps the current directory and name and discards the snapshot.
      /// </summary>
      public override void Commit()
      {
        CanRollback = false;
        FNeedRollback = false;
      }

      /// <summary>
      /// Setting FileName uses the current directory; setting FileDir then uses the restored name,
      /// so both parts end restored. CanRollback is still true during these calls, so no new
      /// snapshot is taken.
      /// </summary>
      public override void Cancel()
      {
        if (CanRollback)
        {
          FileName = FRollbackFileName;
          FileDir = FRollbackFileDir;
          // A cached object reloads at once, while an uncached one empties its buffer and defers
          // the read.
          if (Cached)
          {
            Refresh();
          }
          else
          {
            Clear();
            FNeedReadLob = true;
          }
        }

        // Both flags are cleared even when no snapshot existed.
        CanRollback = false;
        FNeedRollback = false;
      }

      /// <summary>
      /// Empties the buffer and reloads the whole file only if it exists, so a missing file leaves
      /// the object empty.
      /// </summary>
      public void Refresh()
      {
        CheckAlloc();
        CheckSession();
        Clear();
        if (Exists())
        {
          Open();
          try
          {
            ReadLob();
          }
          finally
          {
            Close();
          }
        }
      }

      /// <summary>
      /// Returns false without any OCI call when the locator is unallocated or uninitialized.
      /// </summary>
      public bool IsOpen()
      {
        bool IsOpenRet = false;
        int Flag = 0;
        if ((hLobLocator != IntPtr.Zero) && IsInit())
        {
          CheckSession();
          Check(OraCallUni.OCILobFileIsOpen(FSvcCtx, OraCallUni.hOCIError, hLobLocator, ref Flag));
          IsOpenRet = Flag != 0;
        }

        return IsOpenRet;
      }

      /// <summary>
      /// Returns false when the locator is unallocated or uninitialized, or the name is empty.
      /// </summary>
      public bool Exists()
      {
        int Status;
        bool ExistsRet = false;
        int Flag = 0;
        if ((hLobLocator != IntPtr.Zero) && IsInit())
        {
          CheckSession();
          if (!string.IsNullOrEmpty(FileName))
          {
            Status = OraCallUni.OCILobFileExists(FSvcCtx, OraCallUni.hOCIError, hLobLocator, ref Flag);
            if (Status == 0)
            {
              ExistsRet = (Flag != 0);
            }
            else
            {
              // Status code 22285 is reported as false rather than raised; any other error raises.
              if (OraCallUni.GetOraError(Status, FUnicodeEnv, IntPtr.Zero) != 22285)
                OraCallUni.OraError(Status, FUnicodeEnv, IntPtr.Zero);
            }
          }
        }
        return ExistsRet;
      }

      [Browsable(false)]
      public string FileDir
      {
        get
        {
          return GetFileDir();
        }
        set
        {
          SetFileDir(value);
        }
      }

      [Browsable(false)]
      public string FileName
      {
        get
        {
          return GetFileName();
        }
        set
        {
          SetFileName(value);
        }
      }

      /// <summary>
      /// Forces the OraClassesUni static initializer to run before this type is used.
      /// </summary>
      static TOraFile()
      {
        RuntimeHelpers.RunClassConstructor(typeof(OraClassesUni).TypeHandle);
      }

      public TOraFile(IntPtr ASvcCtx): base(ASvcCtx)
      {
      }
    }

    public partial class TOraLob: TCompressedBlob
    {
      internal TOCIConnection FConnection;
      internal IntPtr FSvcCtx;
      /// <summary>
      /// Unmanaged cell holding the locator handle. It is allocated in the constructor and freed in
      /// Destroy, and hLobLocator reads and writes through it.
      /// </summary>
      internal IntPtr phLobLocator;
      /// <summary>
      /// Environment handle read from the service context; it is left unchanged when the context is
      /// set to zero.
      /// </summary>
      internal IntPtr hOCIEnv;
      internal bool FUnicodeEnv;
      /// <summary>
      /// True when this object owns the descriptor and must free it; false for locators adopted
      /// from outside.
      /// </summary>
      internal bool FNativeHandle;
      internal bool FCached;
      /// <summary>
      /// Zero means unknown and is queried lazily by CheckCharSetForm; CreateTemporary sets it to 1
      /// or 2.
      /// </summary>
      internal int FCharsetForm;
      internal TLobType FLobType;
      internal byte FCharLength;
      internal bool FIsTemporary;
      /// <summary>
      /// True when the server data has not been loaded into the buffer yet.
      /// </summary>
      protected internal bool FNeedReadLob;
      /// <summary>
      /// Allocates a locator on first access, so the getter never returns zero unless allocation
      /// fails.
      /// </summary>
      internal IntPtr GetOCILobLocator()
      {
        IntPtr GetOCILobLocatorRet;
        if (hLobLocator == IntPtr.Zero)
        {
          AllocLob();
        }
        GetOCILobLocatorRet = hLobLocator;
        return GetOCILobLocatorRet;
      }

      internal IntPtr GethOCILobLocator()
      {
        return Marshal.ReadIntPtr(phLobLocator);
      }

      internal void SethOCILobLocator(IntPtr Value)
      {
        Marshal.WriteIntPtr(phLobLocator, Value);
      }

      /// <summary>
      /// Frees the current locator, including any owned temporary LOB, then adopts the given handle
      /// without taking ownership.
      /// </summary>
      internal void SetOCILobLocator([In] IntPtr Value)
      {
        FreeLob();
        hLobLocator = Value;
        if (hLobLocator != System.IntPtr.Zero)
          FNativeHandle = false;
      }

      internal IntPtr GetOCILobLocatorPtr()
      {
        IntPtr GetOCILobLocatorPtrRet;
        if (hLobLocator == System.IntPtr.Zero)
          AllocLob();
        GetOCILobLocatorPtrRet = phLobLocator;
        return GetOCILobLocatorPtrRet;
      }

      /// <summary>
      /// Turning caching off discards the buffer and marks data as pending, so reads go to the
      /// server; turning it on loads nothing.
      /// </summary>
      internal void SetCached([In] bool Value)
      {
        if (FCached != Value)
        {
          if (!Value && (FData.Length != 0))
          {
            FData = new byte[0];
            FNeedReadLob = true;
          }
          FCached = Value;
        }
      }

      /// <summary>
      /// Clears the connection, then derives the environment and Unicode flag from the context; a
      /// zero context leaves FUnicodeEnv false.
      /// </summary>
      internal void SetOCISvcCtx([In] IntPtr Value)
      {
        FConnection = null;
        FSvcCtx = Value;
        FUnicodeEnv = false;
        int Data = 0;
        if (FSvcCtx != IntPtr.Zero)
        {
          Check(OraCallUni.OCIAttrGetPtr(FSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, ref hOCIEnv, OraCallUni.OCI_ATTR_ENV, OraCallUni.hOCIError));
          FUnicodeEnv = OraCallUni.IsUnicodeEnv(hOCIEnv, OraCallUni.hOCIError);
        }
      }

      /// <summary>
      /// A null value keeps the current service context but clears the connection; SetOCISvcCtx
      /// nulls FConnection, so it is assigned afterwards.
      /// </summary>
      internal void SetConnection([In] TOCIConnection Value)
      {
        if (Value != null)
        {
          SetOCISvcCtx(Value.hSvcCtx);
        }
        FConnection = Value;
      }

      internal IntPtr hLobLocator
      {
        get
        {
          return GethOCILobLocator();
        }
        set
        {
          SethOCILobLocator(value);
        }
      }

      /// <summary>
      /// Zero means success; any other status raises through the shared error handle.
      /// </summary>
      protected internal void Check (int Status)
      {
        if (Status != 0)
          OraCallUni.OraError(Status, FUnicodeEnv, OraCallUni.hOCIError);
      }

      protected override void CheckValue()
      {
        if (FNeedReadLob)
          ReadLob();
      }

      /// <summary>
      /// If data is pending in a multi-byte non-Unicode charset, it is loaded first and the size
      /// comes from the buffer. Otherwise a pending size is LengthLob times CharSize, so 100
      /// characters with FIsUnicode give 200.
      /// </summary>
      protected override uint GetSize()
      {
        uint GetSizeRet;
        if (FNeedReadLob && (FCharLength > 1) && !FIsUnicode)
          ReadLob();
        if (FNeedReadLob)
        {
          GetSizeRet = (uint)(LengthLob() * CharSize());
        }
        else
          GetSizeRet = base.GetSize();
        return GetSizeRet;
      }

      protected internal void CheckAlloc()
      {
        if (hLobLocator == IntPtr.Zero)
          OraErrorUni.RaiseError(OraConstsUni.SLobNotAllocatted);
      }

      protected internal void CheckSession()
      {
        if (FSvcCtx == IntPtr.Zero)
          OraErrorUni.RaiseError(OraConstsUni.SSvcCtxNotDefined);
      }

      protected internal void CheckInit()
      {
        if (!IsInit())
          OraErrorUni.RaiseError(OraConstsUni.SLobNotInited);
      }

      /// <summary>
      /// Queries the charset form only once; form 2 reclassifies the LOB as ltNClob.
      /// </summary>
      protected internal void CheckCharSetForm()
      {
        byte Value = 0;
        if (FCharsetForm == 0)
        {
          Check(OraCallUni.OCILobCharSetForm(hOCIEnv, OraCallUni.hOCIError, hLobLocator, ref Value));
          FCharsetForm = Value;
          if (Value == 2)
            FLobType = TLobType.ltNClob;
        }
      }

      protected internal virtual byte CharSize()
      {
        byte CharSizeRet = 1;
        if (FIsUnicode)
          CharSizeRet = 2;
        return CharSizeRet;
      }

      /// <summary>
      /// The handle cell starts at zero, meaning no locator. Caching is on by default, and the
      /// OCISvcCtx setter derives the environment.
      /// </summary>
      public unsafe TOraLob(IntPtr ASvcCtx): base(false)
      {
        phLobLocator = Marshal.AllocHGlobal(sizeof(IntPtr));
        Marshal.WriteIntPtr(phLobLocator, IntPtr.Zero);
        OCISvcCtx = ASvcCtx;
        FCached = true;
        FCharsetForm = 0;
      }

      /// <summary>
      /// FreeLob must run before the cell is freed, because hLobLocator reads through phLobLocator.
      /// </summary>
      public override void Destroy()
      {
        if (!Disposed_)
        {
          FreeLob();
          Marshal.FreeHGlobal(phLobLocator);
          base.Destroy();
          Disposed_ = true;
        }
      }

      public virtual void AllocLob()
      {
        IntPtr Temp;
        if (hLobLocator == IntPtr.Zero)
        {
          if (!OraCallUni.OCIInited)
            OraClassesUni.OCIInit();
          Temp = hLobLocator;
          Check(OraCallUni.OCIDescriptorAlloc(hOCIEnv, ref Temp, OraCallUni.OCI_DTYPE_LOB, 0, IntPtr.Zero));
          hLobLocator = Temp;
          FNativeHandle = true;
        }
      }

      /// <summary>
      /// A server temporary LOB is freed first only when this object owns it, flagged it as
      /// temporary and OCI confirms it. The charset form is reset so it is queried again.
      /// </summary>
      public override void FreeBlob()
      {
        if ((hLobLocator != IntPtr.Zero) && FNativeHandle && FIsTemporary && (IsTemporary() != default(LongBool)))
          FreeTemporary();
        if (hLobLocator != IntPtr.Zero)
        {
          if (FNativeHandle)
            Check(OraCallUni.OCIDescriptorFree(hLobLocator, OraCallUni.OCI_DTYPE_LOB));
          hLobLocator = System.IntPtr.Zero;
          FCharsetForm = 0;
          FNativeHandle = false;
          FIsTemporary = false;
        }
      }

      public void FreeLob()
      {
        FreeBlob();
      }

      public override void Disconnect()
      {
        FreeBlob();
      }

      /// <summary>
      /// Sets the OCI_ATTR_LOBEMPTY attribute on the locator, so it becomes an initialized empty
      /// LOB.
      /// </summary>
      public void Init()
      {
        int Data = 0;
        Check(OraCallUni.OCIAttrSet2(hLobLocator, OraCallUni.OCI_DTYPE_LOB, ref Data, 0, OraCallUni.OCI_ATTR_LOBEMPTY, OraCallUni.hOCIError));
      }

      /// <summary>
      /// Requires OCI 8.1 and drops any current locator. A national CLOB with a connection goes
      /// through PL/SQL; other types are created directly with session duration.
      /// </summary>
      public void CreateTemporary([In] TLobType LobType)
      {
        OraCallUni.CheckOCI81();
        FreeLob();
        byte FOCILobType = (byte)(((byte)LobType) + 1);
        if ((LobType == TLobType.ltNClob) && (FConnection != null))
        {
          CreateNClob(this);
        }
        else
          {
          AllocLob();
          Check(OraCallUni.OCILobCreateTemporary(FSvcCtx, OraCallUni.hOCIError, hLobLocator, 0, 0, FOCILobType, 0, (byte)OraCallUni.OCI_DURATION_SESSION));
          }
        FLobType = LobType;
        FIsTemporary = true;
        // The OCI type code is the enum value plus one; the temporary CLOB and BLOB codes get
        // charset form 1, and any other code gets form 2.
        if ((FOCILobType == OraCallUni.OCI_TEMP_CLOB) || (FOCILobType == OraCallUni.OCI_TEMP_BLOB))
          FCharsetForm = 1;
        else
          FCharsetForm = 2;

      }

      /// <summary>
      /// Frees the server-side temporary LOB, then the descriptor; FIsTemporary is cleared first,
      /// so FreeBlob does not free it twice.
      /// </summary>
      public void FreeTemporary()
      {
        Check(OraCallUni.OCILobFreeTemporary(FSvcCtx, OraCallUni.hOCIError, hLobLocator));
        FIsTemporary = false;
        FreeLob();
      }

      public LongBool IsTemporary()
      {
        LongBool IsTemporaryRet = default(LongBool);
        Check(OraCallUni.OCILobIsTemporary(hOCIEnv, OraCallUni.hOCIError, hLobLocator, ref IsTemporaryRet));
        return IsTemporaryRet;
      }

      /// <summary>
      /// Raises an error when the locator is unallocated, so callers test hLobLocator first.
      /// </summary>
      public bool IsInit()
      {
        bool IsInitRet;
        int Flag = 0;
        CheckAlloc();
        Check(OraCallUni.OCILobLocatorIsInit(hOCIEnv, OraCallUni.hOCIError, hLobLocator, ref Flag));
        IsInitRet = (Flag != 0);
        return IsInitRet;
      }

      /// <summary>
      /// A zero length or an uninitialized locator clears the pending-read flag, since there is
      /// nothing to load.
      /// </summary>
      public int LengthLob()
      {
        int LengthLobRet;
        CheckAlloc();
        CheckSession();
        uint Length = 0;
        if (IsInit())
        {
          Check(OraCallUni.OCILobGetLength(FSvcCtx, OraCallUni.hOCIError, hLobLocator, ref Length));
          LengthLobRet = (int)Length;
          if (LengthLobRet == 0)
            FNeedReadLob = false;
        }
        else
        {
          LengthLobRet = 0;
          FNeedReadLob = false;
        }
        return LengthLobRet;
      }

      public void EnableBuffering()
      {
        CheckAlloc();
        CheckSession();
        Check(OraCallUni.OCILobEnableBuffering(FSvcCtx, OraCallUni.hOCIError, hLobLocator));

      }

      public void DisableBuffering()
      {
        CheckAlloc();
        CheckSession();
        Check(OraCallUni.OCILobDisableBuffering(FSvcCtx, OraCallUni.hOCIError, hLobLocator));
      }

      public void ReadLob()
      {
        PPieceHeader Dest = (PPieceHeader)IntPtr.Zero;
        ReadLob(ref Dest);
      }

      /// <summary>
      /// Cached objects read from the buffer. Otherwise the zero-based position becomes OCI's
      /// one-based offset (0 becomes 1). A zero Count reads the LOB's full character length into a
      /// buffer of Size bytes.
      /// </summary>
      public override uint Read(uint Position, uint Count, IntPtr Dest)
      {
        uint ReadRet = 0;
        if (!Cached)
        {
          CheckAlloc();
          CheckSession();
          if (IsInit())
          {
            int Status;
            ushort FPieceSize;
            uint FLength = Count;
            CheckCharSetForm();
            if (FLength == 0)
            {
              FLength = (uint)LengthLob();
            }
            if (Count == 0)
              Count = Size;
            // Unicode reads use a piece size of 1000; other reads use 0.
            if (FIsUnicode)
            {
              FPieceSize = 1000;
            }
            else
              FPieceSize = 0;
            // OCI 10.0 and later use OCILobRead2 with 64-bit amounts and return its byte count;
            // older clients multiply the returned characters by CharSize.
            if (OraCallUni.OCIVersion >= 10000)
            {
              long ByteAmt = FLength;
              long CharAmt = FLength;
              Status = OraCallUni.OCILobRead2(FSvcCtx, OraCallUni.hOCIError, hLobLocator, ref ByteAmt, ref CharAmt, Position + 1, Dest, Count, 1, IntPtr.Zero, IntPtr.Zero, FPieceSize, (byte)FCharsetForm);
              FLength = (uint)CharAmt;
              ReadRet = (uint)ByteAmt;
            }
            else
              {
              Status = OraCallUni.OCILobRead(FSvcCtx, OraCallUni.hOCIError, hLobLocator, ref FLength, Position + 1, Dest, Count, IntPtr.Zero, IntPtr.Zero, FPieceSize, (byte)FCharsetForm);
              ReadRet = FLength * CharSize();
              }
            // OCI_NEED_DATA is treated as success rather than raised.
            if (Status != OraCallUni.OCI_NEED_DATA)
              Check(Status);
          }
        }
        else
          ReadRet = base.Read(Position, Count, Dest);
        return ReadRet;
      }

      /// <summary>
      /// Writing turns caching on, so the data goes to the in-memory buffer and not to the server.
      /// </summary>
      public override void Write(uint Position, uint Count, IntPtr Source)
      {
        Cached = true;
        base.Write(Position, Count, Source);
      }

      /// <summary>
      /// Clears the pending flag, so the emptied buffer is not reloaded later.
      /// </summary>
      public override void Clear()
      {
        FNeedReadLob = false;
        base.Clear();
      }

      /// <summary>
      /// A non-zero size loads pending data first, so the kept prefix is real data; a zero size
      /// skips loading.
      /// </summary>
      public override void Truncate(uint NewSize)
      {
        if (NewSize == 0)
          FNeedReadLob = false;
        else
          CheckValue();
        base.Truncate(NewSize);
      }

      [Browsable(false)]
      public IntPtr OCISvcCtx
      {
        get
        {
          return FSvcCtx;
        }
        set
        {
          SetOCISvcCtx(value);
        }
      }

      [Browsable(false)]
      public TOCIConnection Connection
      {
        get
        {
          return FConnection;
        }
        set
        {
          SetConnection(value);
        }
      }

      [Browsable(false)]
      public IntPtr OCILobLocator
      {
        get
        {
          return GetOCILobLocator();
        }
        set
        {
          SetOCILobLocator(value);
        }
      }

      [Browsable(false)]
      public IntPtr OCILobLocatorPtr
      {
        // Returns the address of the handle cell, allocating a locator first if none exists.
        get
        {
          return GetOCILobLocatorPtr();
        }
      }

      [Browsable(false)]
      public bool Cached
      {
        get
        {
          return FCached;
        }
        set
        {
          SetCached(value);
        }
      }

      [Browsable(false)]
      public TLobType LobType
      {
        get
        {
          return FLobType;
        }
        set
        {
          FLobType = value;
        }
      }

      static TOraLob()
      {
        RuntimeHelpers.RunClassConstructor(typeof(OraClassesUni).TypeHandle);
      }

      /// <summary>
      /// Runs a PL/SQL block that creates a national temporary LOB into a fresh TOraLob bound as a
      /// parameter. It then moves that locator into Self, and the command is freed in finally.
      /// </summary>
      private static void CreateNClob([In] TOraLob Self)
      {
        TOCICommand Command = new TOCICommand();
        try
        {
          Command.SetConnection(Self.FConnection);
          Command.SetProp(5, false);
          Command.SetSQL("begin dbms_lob.createtemporary(:TempClob, False); end;");
          TOraLob Lob;
          TOraParamDesc Param = (TOraParamDesc)Command.Params.get_Items(0);
          Param.SetDataType(103);
          Param.SetParamType(TParamDirection.pdInput);
          Param.SetNational(true);
          Lob = new TOraLob(IntPtr.Zero);
          Param.SetObject(Lob);
          Lob.Release();
          Command.Execute(1);
          // This setter frees Self's old locator and clears its ownership flag, so ownership is
          // moved after the assignment.
          Self.OCILobLocator = Lob.hLobLocator;
          // The helper lob gives up ownership, so only Self frees the descriptor.
          Lob.FNativeHandle = false;
          Self.FNativeHandle = true;
        }
        finally
        {
          Command.Free();
        }
      }
    }

    public class TObjectTypes: TThreadList
    {
      /// <summary>
      /// Searches under the list lock and returns the first entry whose uppercased name equals the
      /// quoted name and whose service context matches, or null; the lock is released in finally.
      /// </summary>
      public TObjectType FindType(IntPtr SvcCtx, string Name)
      {
        Name = OraClassesUni.QuotedSQLName(Name);
        int I;
        TList L = LockList();
        int Cnt;
        TObjectType Result = null;
        try
        {
          Cnt = (L.Count - 1) + 1;
          I = 0;
          // An empty list skips the do-while loop.
          if (Cnt - 1 >= I)
          {
            Cnt = (Cnt - 1) + 1;
            do
            {
              if ((MemUtils._UpperCase((L.get_Items(I) as TObjectType).Name) == Name) && ((L.get_Items(I) as TOraType).FSvcCtx == SvcCtx))
              {
                Result = L.get_Items(I) as TObjectType;
                break;
              }
              I++;
            }
            while (I != Cnt);
          }
        }
        finally
        {
          UnlockList();
        }
        return Result;
      }

      /// <summary>
      /// With LeaveTypes, matching types are only marked invalid. Otherwise each one gets an extra
      /// reference, has its attributes cleared and is then released.
      /// </summary>
      public void ClearTypes(IntPtr SvcCtx, bool LeaveTypes)
      {
        TOraType T;
        int I;
        TList L = LockList();
        try
        {
          int Cnt;
          Cnt = (L.Count - 1) + 1;
          I = 0;
          if (Cnt - 1 >= I)
          {
            Cnt = (Cnt - 1) + 1;
            do
            {
              T = L.get_Items(I) as TOraType;
              if (T.FSvcCtx == SvcCtx)
              {
                if (LeaveTypes)
                  T.FValid = false;
                else
                  T.AddRef();
              }
              I++;
            }
            while (I != Cnt);
          }
          if (LeaveTypes)
          {
            // Returning inside try still runs UnlockList in finally.
            return ;
          }
          Cnt = (L.Count - 1) + 1;
          I = 0;
          if (Cnt - 1 >= I)
          {
            Cnt = (Cnt - 1) + 1;
            do
            {
              T = L.get_Items(I) as TOraType;
              if (T.FSvcCtx == SvcCtx)
              {
                T.ClearAttributes();
              }
              I++;
            }
            while (I != Cnt);
          }
          I = 0;
          while (I < L.Count)
          {
            T = L.get_Items(I) as TOraType;
            if (T.FSvcCtx == SvcCtx)
              T.Release();
            else
              I++;
          }
        }
        finally
        {
          UnlockList();
        }
      }

      static TObjectTypes()
      {
        RuntimeHelpers.RunClassConstructor(typeof(OraObjectsUni).TypeHandle);
      }
    }
}

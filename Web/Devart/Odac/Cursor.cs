// Devart.Odac: the value of a REF CURSOR parameter or field (TOraCursor: an OCI statement handle
// the server opens and the client fetches from), and OCI's date structure (OCIDate).
namespace Devart.Odac
{
    using System;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Devart.Dac;
    using Devart.Odac.Units;

    /// <summary>OCI's date: year, month, day and the time of day, as the client library lays it out.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct OCITime
    {
        public byte OCITimeHH;
        public byte OCITimeMI;
        public byte OCITimeSS;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct OCIDate
    {
        public short OCIDateYYYY;
        public byte OCIDateMM;
        public byte OCIDateDD;
        public OCITime OCIDateTime;
    }

    /// <summary>
    /// A cursor opened on the server (a REF CURSOR out parameter, a cursor column): the statement
    /// handle it is fetched through and its state. The handle is made on first use and freed with
    /// the cursor or when its connection closes.
    /// </summary>
    [TUnitName("Devart.Odac.OraClassesUni")]
    public partial class TOraCursor : TCRCursor
    {
        internal IntPtr hOCIStmt;
        internal IntPtr phOCIStmt;
        internal TCursorState FState = TCursorState.csInactive;

        public TOraCursor()
        {
            phOCIStmt = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(phOCIStmt, IntPtr.Zero);
        }

        /// <summary>The statement handle, made in the process's environment when first asked for.</summary>
        public IntPtr OCIStmt
        {
            get
            {
                if (hOCIStmt == IntPtr.Zero)
                    AllocCursor();
                return hOCIStmt;
            }
        }

        /// <summary>The cell that holds the handle, for binding the cursor by reference.</summary>
        public IntPtr OCIStmtPtr
        {
            get
            {
                Marshal.WriteIntPtr(phOCIStmt, OCIStmt);
                return phOCIStmt;
            }
        }

        public TCursorState State { get { return FState; } set { FState = value; } }

        public void AllocCursor()
        {
            if (hOCIStmt != IntPtr.Zero)
                return;
            OraClassesUni.OCIInit();
            IntPtr h = IntPtr.Zero;
            OraCallUni.Check(OraCallUni.OCIHandleAlloc(OraCallUni.hOCIEnv, ref h, OraCallUni.OCI_HTYPE_STMT, 0, IntPtr.Zero), IntPtr.Zero);
            hOCIStmt = h;
            FState = TCursorState.csInactive;
        }

        public void FreeCursor()
        {
            if (hOCIStmt != IntPtr.Zero)
                OraCallUni.OCIHandleFree(hOCIStmt, OraCallUni.OCI_HTYPE_STMT);
            hOCIStmt = IntPtr.Zero;
            FState = TCursorState.csInactive;
        }

        public override void Disconnect()
        {
            FreeCursor();
        }

        public override void Destroy()
        {
            if (!Disposed_)
            {
                FreeCursor();
                Marshal.FreeHGlobal(phOCIStmt);
                base.Destroy();
                Disposed_ = true;
            }
        }
    }
}

namespace Devart.Odac
{
    public partial struct OCINumber
    {
        /// <summary>Gives the value its own copy of the number's bytes (a value copy shares them).</summary>
        public void Clone()
        {
            if (OCINumberPart != null)
                OCINumberPart = (byte[])OCINumberPart.Clone();
        }
    }
}

// Devart.Odac: moving a LOB's value between the server and the blob that caches it (TOraLob).
namespace Devart.Odac
{
    using System;
    using System.Runtime.InteropServices;
    using Devart.Dac;
    using Devart.Odac.Units;

    public partial class TOraLob
    {
        private const byte OCI_ONE_PIECE = 0;
        private const ushort OCI_UTF16ID = 1000;

        /// <summary>
        /// Reads the whole value of the LOB from the server into the blob (Dest is a piece of
        /// another value to read into; the blob keeps its value in one piece, so a zero Dest is
        /// the only one taken).
        /// </summary>
        internal void ReadLob(ref PPieceHeader Dest)
        {
            FNeedReadLob = false;
            FData = new byte[0];
            if (hLobLocator == IntPtr.Zero || FSvcCtx == IntPtr.Zero || !IsInit())
                return;
            int chars = LengthLob();
            if (chars == 0)
                return;
            uint bytes = (uint)(chars * Math.Max(CharSize(), Math.Max(1, (int)FCharLength)));
            IntPtr buf = Marshal.AllocHGlobal((int)bytes);
            bool cached = FCached;
            try
            {
                FCached = false;
                uint n = Read(0, bytes, buf);
                FData = new byte[n];
                Marshal.Copy(buf, FData, 0, (int)n);
            }
            finally
            {
                FCached = cached;
                Marshal.FreeHGlobal(buf);
            }
        }

        /// <summary>Writes the blob's value to the LOB on the server, in place of what it held.</summary>
        public void WriteLob()
        {
            CheckAlloc();
            CheckSession();
            CheckInit();
            if (FLobType != TLobType.ltBlob)
                CheckCharSetForm();
            Check(OraCallUni.OCILobTrim(FSvcCtx, OraCallUni.hOCIError, hLobLocator, 0));
            if (FData.Length == 0)
                return;
            IntPtr buf = Marshal.AllocHGlobal(FData.Length);
            try
            {
                Marshal.Copy(FData, 0, buf, FData.Length);
                uint amount = (uint)(FIsUnicode ? FData.Length / 2 : FData.Length);
                Check(OraCallUni.OCILobWrite(FSvcCtx, OraCallUni.hOCIError, hLobLocator, ref amount, 1, buf, (uint)FData.Length,
                    OCI_ONE_PIECE, IntPtr.Zero, IntPtr.Zero, FIsUnicode ? OCI_UTF16ID : (ushort)0, (byte)FCharsetForm));
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }
        }
    }
}

// Stand-in piece of OLE DB (Microsoft's data access interfaces, outside code): PDBPropSet, the
// pointer to a DBPROPSET that the OLE DB interfaces of Odac/Devart.Sdac.cs (ICommandProperties)
// and the SQL Server provider name. It reads and writes the structure's fields in place:
// rgProperties (a pointer), cProperties (a count), guidPropertySet (a GUID), laid out as C lays
// them out.
namespace Devart.Sdac
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential)]
    public struct PDBPropSet
    {
        private IntPtr ptr;

        private static readonly int CountOffset = IntPtr.Size;
        private static readonly int GuidOffset = IntPtr.Size + 4;

        public static explicit operator PDBPropSet(IntPtr Value) { PDBPropSet p; p.ptr = Value; return p; }
        public static explicit operator IntPtr(PDBPropSet Value) { return Value.ptr; }

        public IntPtr rgProperties
        {
            get { return Marshal.ReadIntPtr(ptr); }
            set { Marshal.WriteIntPtr(ptr, value); }
        }

        public uint cProperties
        {
            get { return (uint)Marshal.ReadInt32(ptr, CountOffset); }
            set { Marshal.WriteInt32(ptr, CountOffset, (int)value); }
        }

        public Guid guidPropertySet
        {
            get
            {
                byte[] b = new byte[16];
                Marshal.Copy(ptr + GuidOffset, b, 0, 16);
                return new Guid(b);
            }
            set
            {
                byte[] b = value.ToByteArray();
                Marshal.Copy(b, 0, ptr + GuidOffset, 16);
            }
        }
    }
}

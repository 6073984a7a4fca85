// Devart.Odac: the changes a database change notification carries, read from OCI's change
// descriptors (OraClassesUni; TNotifyTableChanges, the typed list, is in src/Devart/Odac).
namespace Devart.Odac
{
    using System;
    using System.Runtime.InteropServices;
    using Devart.Odac.Units;

    /// <summary>A list of change descriptors read from an OCI collection: one item per element,
    /// made by CreateItem.</summary>
    [Borland.Delphi.TUnitName("Devart.Odac.OraClassesUni")]
    public abstract partial class TCustomNotifyChanges
    {
        protected internal object[] FItems;

        protected TCustomNotifyChanges(IntPtr OCIColl)
        {
            int size = 0;
            if (OCIColl != IntPtr.Zero)
                OraCallUni.Check(OraCallUni.OCICollSize(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIColl, ref size), IntPtr.Zero);
            FItems = new object[size];
            for (int i = 0; i < size; i++)
            {
                int exists = 0;
                IntPtr elem = IntPtr.Zero, elemInd = IntPtr.Zero;
                OraCallUni.Check(OraCallUni.OCICollGetElem(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIColl, i, ref exists, ref elem, ref elemInd), IntPtr.Zero);
                FItems[i] = exists != 0 && elem != IntPtr.Zero ? CreateItem(Marshal.ReadIntPtr(elem)) : null;
            }
        }

        protected internal abstract object CreateItem(IntPtr ChangeDescriptor);

        public int Count { get { return FItems.Length; } }
    }

    /// <summary>
    /// A notification OCI delivers to a change subscription: its kind (object change, end of
    /// the subscription, ...) and the changes of the tables it carries.
    /// </summary>
    [Borland.Delphi.TUnitName("Devart.Odac.OraClassesUni")]
    public partial class TNotifyChange
    {
        private const uint OCI_DTYPE_CHDES = 77;
        private const uint OCI_ATTR_CHDES_NFYTYPE = 406, OCI_ATTR_CHDES_TABLE_CHANGES = 408;

        public TChangeNotifyEventType NotifyType;
        public TNotifyTableChanges TableChanges;

        public TNotifyChange(IntPtr Descriptor)
        {
            IntPtr val = Marshal.AllocHGlobal(IntPtr.Size);
            try
            {
                Marshal.WriteIntPtr(val, IntPtr.Zero);
                OraCallUni.Check(OraCallUni.OCIAttrGet1(Descriptor, OCI_DTYPE_CHDES, val, IntPtr.Zero, OCI_ATTR_CHDES_NFYTYPE, OraCallUni.hOCIError), IntPtr.Zero);
                NotifyType = EventTypeOf(Marshal.ReadInt32(val));
                Marshal.WriteIntPtr(val, IntPtr.Zero);
                if (NotifyType == TChangeNotifyEventType.cneObjChange)
                {
                    OraCallUni.Check(OraCallUni.OCIAttrGet1(Descriptor, OCI_DTYPE_CHDES, val, IntPtr.Zero, OCI_ATTR_CHDES_TABLE_CHANGES, OraCallUni.hOCIError), IntPtr.Zero);
                    TableChanges = new TNotifyTableChanges(Marshal.ReadIntPtr(val));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(val);
            }
        }

        /// <summary>OCI's event of a notification (OCI_EVENT_*) as the kind the provider reports.</summary>
        internal static TChangeNotifyEventType EventTypeOf(int Event)
        {
            // OCI numbers its events none, startup, shutdown, shutdown any, drop database,
            // deregistration, object change (0 to 6), the order of TChangeNotifyEventType.
            return Event >= 0 && Event <= 6 ? (TChangeNotifyEventType)Event : TChangeNotifyEventType.cneNone;
        }
    }

    /// <summary>The change of one table: its name and the operations done on it.</summary>
    [Borland.Delphi.TUnitName("Devart.Odac.OraClassesUni")]
    public partial class TNotifyTableChange
    {
        private const uint OCI_ATTR_CHDES_TABLE_NAME = 409, OCI_ATTR_CHDES_TABLE_OPFLAGS = 410;
        private const uint OCI_DTYPE_TABLE_CHDES = 78;

        public string TableName = "";
        public TChangeNotifyOperations Operations;

        public TNotifyTableChange(IntPtr ChangeDescriptor)
        {
            IntPtr val = Marshal.AllocHGlobal(IntPtr.Size);
            IntPtr len = Marshal.AllocHGlobal(4);
            try
            {
                Marshal.WriteIntPtr(val, IntPtr.Zero);
                Marshal.WriteInt32(len, 0);
                OraCallUni.Check(OraCallUni.OCIAttrGet1(ChangeDescriptor, OCI_DTYPE_TABLE_CHDES, val, len, OCI_ATTR_CHDES_TABLE_NAME, OraCallUni.hOCIError), IntPtr.Zero);
                TableName = OraCallUni.PtrToStringOCI(Marshal.ReadIntPtr(val), Marshal.ReadInt32(len), OraCallUni.OCIUnicode);
                Marshal.WriteInt32(val, 0);
                OraCallUni.Check(OraCallUni.OCIAttrGet1(ChangeDescriptor, OCI_DTYPE_TABLE_CHDES, val, IntPtr.Zero, OCI_ATTR_CHDES_TABLE_OPFLAGS, OraCallUni.hOCIError), IntPtr.Zero);
                Operations = OperationsOf((uint)Marshal.ReadInt32(val));
            }
            finally
            {
                Marshal.FreeHGlobal(val);
                Marshal.FreeHGlobal(len);
            }
        }

        /// <summary>OCI's operation flags (all rows 1, insert 2, update 4, delete 8, alter 16, drop 32)
        /// as a set of operations.</summary>
        internal static TChangeNotifyOperations OperationsOf(uint Flags)
        {
            TChangeNotifyOperations r = 0;
            if ((Flags & 0x1) != 0) r |= TChangeNotifyOperations.cnoAllRows;
            if ((Flags & 0x2) != 0) r |= TChangeNotifyOperations.cnoInsert;
            if ((Flags & 0x4) != 0) r |= TChangeNotifyOperations.cnoUpdate;
            if ((Flags & 0x8) != 0) r |= TChangeNotifyOperations.cnoDelete;
            if ((Flags & 0x10) != 0) r |= TChangeNotifyOperations.cnoAlter;
            if ((Flags & 0x20) != 0) r |= TChangeNotifyOperations.cnoDrop;
            return r;
        }
    }
}

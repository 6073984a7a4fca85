// Stand-in for the Borland RTL of Delphi for .NET: the Classes unit's types in namespace Borland.Vcl
// (TStrings, TStringList, TList, TObjectList, TThreadList, TThread, TStream, TFileStream,
// TCollection, TCollectionItem, TNotifyEvent) as the providers call them. Indexed properties are
// called through their accessor methods (get_Strings, get_Values, get_Items, ...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Borland.Delphi;

[assembly: InternalsVisibleTo("Devart")]

namespace Borland.Vcl
{
    public delegate void TNotifyEvent(object Sender);
    public delegate int TStringListSortCompare(TStringList List, int Index1, int Index2);

    public enum TSeekOrigin { soBeginning, soCurrent, soEnd }

    public class EListError : Exception { public EListError(string msg) : base(msg) { } }
    public class EStringListError : EListError { public EStringListError(string msg) : base(msg) { } }
    public class EStreamError : Exception { public EStreamError(string msg) : base(msg) { } }
    public class EReadError : EStreamError { public EReadError(string msg) : base(msg) { } }

    /// <summary>A list of strings, each with an associated object; "name=value" lines act as a dictionary.</summary>
    public abstract class TStrings : IDisposable
    {
        private int updateCount;
        private string nameValueSeparator = "=";
        private char delimiter = ',';
        private char quoteChar = '"';

        public abstract int Count { get; }
        public abstract string get_Strings(int Index);
        public abstract void set_Strings(int Index, string Value);
        public abstract object get_Objects(int Index);
        public abstract void set_Objects(int Index, object Value);
        public abstract void Insert(int Index, string S);
        public abstract void Delete(int Index);
        public abstract void Clear();

        public string this[int Index] { get { return get_Strings(Index); } set { set_Strings(Index, value); } }

        public virtual int Capacity { get { return Count; } set { } }
        protected int UpdateCount { get { return updateCount; } }

        public virtual int Add(string S)
        {
            int i = Count;
            Insert(i, S);
            return i;
        }

        public virtual int AddObject(string S, object AObject)
        {
            int i = Add(S);
            set_Objects(i, AObject);
            return i;
        }

        public void Append(string S) { Add(S); }

        public virtual void InsertObject(int Index, string S, object AObject)
        {
            Insert(Index, S);
            set_Objects(Index, AObject);
        }

        public virtual void AddStrings(TStrings Strings)
        {
            BeginUpdate();
            try
            {
                for (int i = 0; i < Strings.Count; i++)
                    AddObject(Strings.get_Strings(i), Strings.get_Objects(i));
            }
            finally { EndUpdate(); }
        }

        public virtual void Assign(object Source)
        {
            TStrings src = Source as TStrings;
            // A Source that is not a TStrings raises InvalidCastException in this stub, whereas
            // the VCL's TPersistent.AssignError raises EConvertError.
            if (src == null)
                throw new InvalidCastException("Cannot assign " + (Source == null ? "nil" : Source.GetType().Name) + " to " + GetType().Name);
            BeginUpdate();
            try
            {
                Clear();
                nameValueSeparator = src.nameValueSeparator;
                delimiter = src.delimiter;
                quoteChar = src.quoteChar;
                AddStrings(src);
            }
            finally { EndUpdate(); }
        }

        public void BeginUpdate()
        {
            if (updateCount == 0) SetUpdateState(true);
            updateCount++;
        }

        public void EndUpdate()
        {
            updateCount--;
            if (updateCount == 0) SetUpdateState(false);
        }

        protected virtual void SetUpdateState(bool Updating) { }

        protected virtual int CompareStrings(string S1, string S2)
        {
            return string.Compare(S1, S2, StringComparison.CurrentCultureIgnoreCase);
        }

        public virtual int IndexOf(string S)
        {
            for (int i = 0; i < Count; i++)
                if (CompareStrings(get_Strings(i), S) == 0) return i;
            return -1;
        }

        public virtual int IndexOfName(string Name)
        {
            for (int i = 0; i < Count; i++)
            {
                string s = get_Strings(i);
                int p = s.IndexOf(nameValueSeparator, StringComparison.Ordinal);
                if (p >= 0 && CompareStrings(s.Substring(0, p), Name) == 0) return i;
            }
            return -1;
        }

        public string get_Names(int Index)
        {
            string s = get_Strings(Index);
            int p = s.IndexOf(nameValueSeparator, StringComparison.Ordinal);
            return p >= 0 ? s.Substring(0, p) : string.Empty;
        }

        public string get_Values(string Name)
        {
            int i = IndexOfName(Name);
            return i >= 0 ? get_ValueFromIndex(i) : string.Empty;
        }

        /// <summary>Sets the value of a name; an empty value removes the line.</summary>
        public void set_Values(string Name, string Value)
        {
            int i = IndexOfName(Name);
            if (!string.IsNullOrEmpty(Value))
            {
                if (i < 0) Add(Name + nameValueSeparator + Value);
                else set_Strings(i, Name + nameValueSeparator + Value);
            }
            else if (i >= 0)
                Delete(i);
        }

        public string get_ValueFromIndex(int Index)
        {
            string s = get_Strings(Index);
            int p = s.IndexOf(nameValueSeparator, StringComparison.Ordinal);
            return p >= 0 ? s.Substring(p + nameValueSeparator.Length) : string.Empty;
        }

        /// <summary>The lines joined, each ended by CR LF; setting it splits at CR LF, LF or CR.</summary>
        public virtual string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < Count; i++) sb.Append(get_Strings(i)).Append("\r\n");
                return sb.ToString();
            }
            set
            {
                BeginUpdate();
                try
                {
                    Clear();
                    if (string.IsNullOrEmpty(value)) return;
                    int start = 0;
                    for (int i = 0; i < value.Length; i++)
                    {
                        char c = value[i];
                        if (c == '\r' || c == '\n')
                        {
                            Add(value.Substring(start, i - start));
                            if (c == '\r' && i + 1 < value.Length && value[i + 1] == '\n') i++;
                            start = i + 1;
                        }
                    }
                    if (start < value.Length) Add(value.Substring(start));
                }
                finally { EndUpdate(); }
            }
        }

        /// <summary>The lines separated by Delimiter, quoted where they hold spaces, delimiters or quotes.</summary>
        public string DelimitedText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < Count; i++)
                {
                    if (i > 0) sb.Append(delimiter);
                    string s = get_Strings(i);
                    bool quote = s.Length == 0 && Count == 1;
                    foreach (char c in s)
                        if (c <= ' ' || c == delimiter || c == quoteChar) { quote = true; break; }
                    if (quote)
                        sb.Append(quoteChar).Append(s.Replace(quoteChar.ToString(), new string(quoteChar, 2))).Append(quoteChar);
                    else
                        sb.Append(s);
                }
                return sb.ToString();
            }
            set
            {
                BeginUpdate();
                try
                {
                    Clear();
                    string s = value ?? string.Empty;
                    int i = 0;
                    while (i < s.Length && s[i] <= ' ') i++;
                    while (i < s.Length)
                    {
                        StringBuilder item = new StringBuilder();
                        if (s[i] == quoteChar)
                        {
                            i++;
                            while (i < s.Length)
                            {
                                if (s[i] == quoteChar)
                                {
                                    if (i + 1 < s.Length && s[i + 1] == quoteChar) { item.Append(quoteChar); i += 2; continue; }
                                    i++;
                                    break;
                                }
                                item.Append(s[i++]);
                            }
                        }
                        else
                            while (i < s.Length && s[i] > ' ' && s[i] != delimiter) item.Append(s[i++]);
                        Add(item.ToString());
                        while (i < s.Length && s[i] <= ' ') i++;
                        if (i < s.Length && s[i] == delimiter)
                        {
                            i++;
                            while (i < s.Length && s[i] <= ' ') i++;
                            if (i == s.Length) Add(string.Empty);
                        }
                    }
                }
                finally { EndUpdate(); }
            }
        }

        public string CommaText
        {
            get
            {
                char d = delimiter, q = quoteChar;
                delimiter = ','; quoteChar = '"';
                try { return DelimitedText; }
                finally { delimiter = d; quoteChar = q; }
            }
            set
            {
                char d = delimiter, q = quoteChar;
                delimiter = ','; quoteChar = '"';
                try { DelimitedText = value; }
                finally { delimiter = d; quoteChar = q; }
            }
        }

        public void Free() { Dispose(); }
        public virtual void Dispose() { }
    }

    /// <summary>A TStrings held in memory; when Sorted it keeps its lines in order and finds them by binary search.</summary>
    public class TStringList : TStrings
    {
        private readonly List<string> strings = new List<string>();
        private readonly List<object> objects = new List<object>();
        private bool sorted;
        private bool caseSensitive;

        public TNotifyEvent OnChange;
        public TNotifyEvent OnChanging;

        public override int Count { get { return strings.Count; } }
        public override int Capacity { get { return strings.Capacity; } set { if (value >= strings.Count) { strings.Capacity = value; objects.Capacity = value; } } }

        public bool CaseSensitive
        {
            get { return caseSensitive; }
            set { if (caseSensitive != value) { caseSensitive = value; if (sorted) Sort(); } }
        }

        public bool Sorted
        {
            get { return sorted; }
            set { if (sorted != value) { if (value) Sort(); sorted = value; } }
        }

        protected override int CompareStrings(string S1, string S2)
        {
            return string.Compare(S1, S2, caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
        }

        protected virtual void Changing()
        {
            if (UpdateCount == 0 && OnChanging != null) OnChanging(this);
        }

        protected virtual void Changed()
        {
            if (UpdateCount == 0 && OnChange != null) OnChange(this);
        }

        protected override void SetUpdateState(bool Updating)
        {
            if (Updating) Changing(); else Changed();
        }

        private void CheckIndex(int Index, int max)
        {
            if (Index < 0 || Index > max)
                throw new EStringListError("List index out of bounds (" + Index + ")");
        }

        public override string get_Strings(int Index)
        {
            CheckIndex(Index, strings.Count - 1);
            return strings[Index];
        }

        public override void set_Strings(int Index, string Value)
        {
            if (sorted) throw new EStringListError("Operation not allowed on sorted list");
            CheckIndex(Index, strings.Count - 1);
            Changing();
            strings[Index] = Value;
            Changed();
        }

        public override object get_Objects(int Index)
        {
            CheckIndex(Index, objects.Count - 1);
            return objects[Index];
        }

        public override void set_Objects(int Index, object Value)
        {
            CheckIndex(Index, objects.Count - 1);
            Changing();
            objects[Index] = Value;
            Changed();
        }

        public override int Add(string S) { return AddObject(S, null); }

        public override int AddObject(string S, object AObject)
        {
            int index;
            // A sorted list always ignores a duplicate here and returns the existing index; the
            // VCL class has a Duplicates property whose default, dupIgnore, behaves like this,
            // while dupAccept inserts the copy and dupError raises EStringListError.
            if (!sorted)
                index = strings.Count;
            else if (Find(S, out index))
                return index; // a sorted list holds each string once
            InsertItem(index, S, AObject);
            return index;
        }

        public override void Insert(int Index, string S) { InsertObject(Index, S, null); }

        public override void InsertObject(int Index, string S, object AObject)
        {
            if (sorted) throw new EStringListError("Operation not allowed on sorted list");
            CheckIndex(Index, strings.Count);
            InsertItem(Index, S, AObject);
        }

        private void InsertItem(int Index, string S, object AObject)
        {
            Changing();
            strings.Insert(Index, S);
            objects.Insert(Index, AObject);
            Changed();
        }

        public override void Delete(int Index)
        {
            CheckIndex(Index, strings.Count - 1);
            Changing();
            strings.RemoveAt(Index);
            objects.RemoveAt(Index);
            Changed();
        }

        public override void Clear()
        {
            if (strings.Count == 0) return;
            Changing();
            strings.Clear();
            objects.Clear();
            Changed();
        }

        /// <summary>Binary search of a sorted list: true when found; Index is the match or the insert position.</summary>
        public virtual bool Find(string S, out int Index)
        {
            bool result = false;
            int lo = 0, hi = strings.Count - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                int c = CompareStrings(strings[mid], S);
                if (c < 0) lo = mid + 1;
                else
                {
                    hi = mid - 1;
                    if (c == 0)
                    {
                        result = true;
                        lo = mid;
                    }
                }
            }
            Index = lo;
            return result;
        }

        public override int IndexOf(string S)
        {
            if (!sorted) return base.IndexOf(S);
            int i;
            return Find(S, out i) ? i : -1;
        }

        public virtual void Sort() { SortItems((list, a, b) => list.CompareStrings(list.strings[a], list.strings[b])); }

        /// <summary>Sorts an unsorted list by the comparison of two of its indexes.</summary>
        public virtual void CustomSort(TStringListSortCompare Compare)
        {
            if (!sorted) SortItems(Compare);
        }

        private void SortItems(TStringListSortCompare Compare)
        {
            if (strings.Count < 2) return;
            Changing();
            // A stable sort of the indexes; Compare reads the list, which stays unchanged meanwhile.
            int[] order = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Range(0, strings.Count), i => i, Comparer<int>.Create((a, b) => Compare(this, a, b))));
            string[] s = new string[order.Length];
            object[] o = new object[order.Length];
            for (int i = 0; i < order.Length; i++) { s[i] = strings[order[i]]; o[i] = objects[order[i]]; }
            strings.Clear(); strings.AddRange(s);
            objects.Clear(); objects.AddRange(o);
            Changed();
        }
    }

    /// <summary>A list of object references.</summary>
    public class TList : IDisposable
    {
        protected readonly List<object> FList = new List<object>();

        public int Count
        {
            get { return FList.Count; }
            // Shrinking the list through Count removes the trailing entries without calling
            // Notify, so a TObjectList does not free them here; the VCL's SetCount deletes them
            // one by one, which does notify.
            set
            {
                while (FList.Count < value) FList.Add(null);
                if (FList.Count > value) FList.RemoveRange(value, FList.Count - value);
            }
        }

        /// <summary>
        /// A capacity below Count is silently ignored in this stub, whereas the VCL's TList raises
        /// EListError.
        /// </summary>
        public int Capacity { get { return FList.Capacity; } set { if (value >= FList.Count) FList.Capacity = value; } }

        public object this[int Index] { get { return get_Items(Index); } set { set_Items(Index, value); } }

        private void CheckIndex(int Index, int max)
        {
            if (Index < 0 || Index > max) throw new EListError("List index out of bounds (" + Index + ")");
        }

        public object get_Items(int Index)
        {
            CheckIndex(Index, FList.Count - 1);
            return FList[Index];
        }

        public void set_Items(int Index, object Item)
        {
            CheckIndex(Index, FList.Count - 1);
            // This stub notifies even when Item is the same reference already stored, so on a
            // TObjectList that object is freed while it stays in the list; the VCL's TList.Put
            // makes no change and sends no notification in that case.
            object old = FList[Index];
            FList[Index] = Item;
            if (old != null) Notify(old, false);
            if (Item != null) Notify(Item, true);
        }

        protected virtual void Notify(object Item, bool Added) { }

        public int Add(object Item)
        {
            FList.Add(Item);
            if (Item != null) Notify(Item, true);
            return FList.Count - 1;
        }

        public void Insert(int Index, object Item)
        {
            CheckIndex(Index, FList.Count);
            FList.Insert(Index, Item);
            if (Item != null) Notify(Item, true);
        }

        public void Delete(int Index)
        {
            CheckIndex(Index, FList.Count - 1);
            object old = FList[Index];
            FList.RemoveAt(Index);
            if (old != null) Notify(old, false);
        }

        public int IndexOf(object Item)
        {
            for (int i = 0; i < FList.Count; i++)
                if (ReferenceEquals(FList[i], Item) || (FList[i] != null && FList[i].Equals(Item))) return i;
            return -1;
        }

        public int Remove(object Item)
        {
            int i = IndexOf(Item);
            if (i >= 0) Delete(i);
            return i;
        }

        public void Assign(TList ListA)
        {
            Clear();
            for (int i = 0; i < ListA.Count; i++) Add(ListA.get_Items(i));
        }

        public virtual void Clear()
        {
            while (FList.Count > 0) Delete(FList.Count - 1);
        }

        public void Free() { Dispose(); }
        public virtual void Dispose() { Clear(); }
    }

    /// <summary>A TList that frees the objects it owns when they are removed.</summary>
    public class TObjectList : TList
    {
        /// <summary>
        /// Every removed object is always freed here, because this stub has no OwnsObjects
        /// property; the VCL's TObjectList frees only while OwnsObjects is true (its default), and
        /// Extract removes an item without freeing it.
        /// </summary>
        protected override void Notify(object Item, bool Added)
        {
            if (!Added) TObjectHelper.Free(Item);
        }
    }

    /// <summary>A TList guarded by a lock: LockList enters it and returns the list, UnlockList leaves it.</summary>
    public class TThreadList : IDisposable
    {
        private readonly TList list = new TList();

        [System.Runtime.InteropServices.ComVisible(false)]
        public class __n5713730ce5b3e8d9e5f6d7e3 : __na21253d601aa31a4612b438b
        {
            public static readonly __n5713730ce5b3e8d9e5f6d7e3 __nb235c1e93c71e7796b98d39c = new __n5713730ce5b3e8d9e5f6d7e3();
            public __n5713730ce5b3e8d9e5f6d7e3() { FInstanceTypeHandle = typeof(TThreadList).TypeHandle; }
        }

        public TList LockList()
        {
            Monitor.Enter(list);
            return list;
        }

        public void UnlockList() { Monitor.Exit(list); }

        public void Add(object Item)
        {
            // An item already in the list is not added again.
            lock (list)
                if (list.IndexOf(Item) < 0) list.Add(Item);
        }

        public void Remove(object Item) { lock (list) list.Remove(Item); }
        public void Clear() { lock (list) list.Clear(); }

        public void Free() { Dispose(); }
        public virtual void Dispose() { lock (list) list.Clear(); }
    }

    /// <summary>A thread object: Execute runs on its own thread; it may be created suspended and started by Resume.</summary>
    public abstract class TThread : IDisposable
    {
        [System.Runtime.InteropServices.ComVisible(false)]
        public class __n91075248e8f09c5a3bfe1d5a : __na21253d601aa31a4612b438b
        {
            public static readonly __n91075248e8f09c5a3bfe1d5a __nb235c1e93c71e7796b98d39c = new __n91075248e8f09c5a3bfe1d5a();
            public __n91075248e8f09c5a3bfe1d5a() { FInstanceTypeHandle = typeof(TThread).TypeHandle; }
        }

        private readonly Thread thread;
        private readonly ManualResetEvent resumed = new ManualResetEvent(false);
        private readonly ManualResetEvent finished = new ManualResetEvent(false);
        private volatile bool terminated;
        private volatile bool suspended;
        private bool started;
        private bool destroyed;
        private TNotifyEvent onTerminate;

        /// <summary>Set by a descendant's destructor once it has run.</summary>
        protected internal bool Disposed_;

        public bool FreeOnTerminate;
        public int ReturnValue;
        public Exception FatalException;

        protected TThread(bool CreateSuspended)
        {
            thread = new Thread(Run);
            thread.IsBackground = true;
            suspended = CreateSuspended;
            if (!CreateSuspended)
            {
                // The thread runs once the constructors have returned (Delphi's AfterConstruction):
                // it waits for the gate that the first Resume, or this queued start, opens.
                started = true;
                thread.Start();
                ThreadPool.QueueUserWorkItem(delegate { Thread.Sleep(1); resumed.Set(); });
            }
        }

        public bool Terminated { get { return terminated; } }
        public bool Suspended { get { return suspended; } }

        public void set_OnTerminate(TNotifyEvent Value) { onTerminate = Value; }

        protected internal abstract void Execute();

        private void Run()
        {
            resumed.WaitOne();
            try
            {
                if (!terminated) Execute();
            }
            catch (Exception e)
            {
                FatalException = e;
            }
            finally
            {
                finished.Set();
                // The handler runs on the worker thread in this stub, whereas the VCL's
                // TThread.DoTerminate calls OnTerminate through Synchronize on the main thread.
                TNotifyEvent h = onTerminate;
                if (h != null) h(this);
                if (FreeOnTerminate) Free();
            }
        }

        public void Resume()
        {
            suspended = false;
            lock (resumed)
            {
                if (!started)
                {
                    started = true;
                    thread.Start();
                }
            }
            resumed.Set();
        }

        public void Terminate() { terminated = true; }

        /// <summary>Waits until Execute has returned and gives the thread's ReturnValue.</summary>
        public int WaitFor()
        {
            if (started) finished.WaitOne();
            return ReturnValue;
        }

        public virtual void Destroy()
        {
            if (destroyed) return;
            destroyed = true;
            if (started && !finished.WaitOne(0))
            {
                Terminate();
                if (suspended) Resume();
                if (Thread.CurrentThread != thread) WaitFor();
            }
        }

        public void Free() { Dispose(); }
        public void Dispose() { Destroy(); }
    }

    /// <summary>A stream of bytes (Delphi's TStream) over a .NET stream.</summary>
    public abstract class TStream : IDisposable
    {
        public abstract int Read(byte[] Buffer, int Offset, int Count);
        public abstract int Write(byte[] Buffer, int Offset, int Count);
        public abstract long Seek(long Offset, TSeekOrigin Origin);

        public int Read(byte[] Buffer, int Count) { return Read(Buffer, 0, Count); }
        public int Write(byte[] Buffer, int Count) { return Write(Buffer, 0, Count); }
        public int Write(byte[] Buffer) { return Write(Buffer, 0, Buffer.Length); }

        public long Position { get { return Seek(0, TSeekOrigin.soCurrent); } set { Seek(value, TSeekOrigin.soBeginning); } }

        public virtual long Size
        {
            get
            {
                long pos = Seek(0, TSeekOrigin.soCurrent);
                long size = Seek(0, TSeekOrigin.soEnd);
                Seek(pos, TSeekOrigin.soBeginning);
                return size;
            }
            set { SetSize(value); }
        }

        /// <summary>
        /// The base class raises EStreamError here, whereas the VCL's TStream.SetSize has an empty
        /// body and does nothing.
        /// </summary>
        public virtual void SetSize(long NewSize) { throw new EStreamError("Stream size cannot be changed"); }

        public void ReadBuffer(byte[] Buffer, int Count)
        {
            if (Read(Buffer, 0, Count) != Count) throw new EReadError("Stream read error");
        }

        /// <summary>Reads a little-endian 32-bit integer.</summary>
        public void ReadBuffer(ref int Value, int Count)
        {
            byte[] b = new byte[4];
            ReadBuffer(b, Count);
            Value = BitConverter.ToInt32(b, 0);
        }

        public void Free() { Dispose(); }
        public virtual void Dispose() { }
    }

    /// <summary>A TStream over any .NET stream.</summary>
    public class TCLRStreamWrapper : TStream
    {
        protected Stream FHandle;
        public TCLRStreamWrapper(Stream AHandle) { FHandle = AHandle; }
        public Stream Handle { get { return FHandle; } }

        public override int Read(byte[] Buffer, int Offset, int Count)
        {
            int total = 0;
            while (total < Count)
            {
                int n = FHandle.Read(Buffer, Offset + total, Count - total);
                if (n <= 0) break;
                total += n;
            }
            return total;
        }

        public override int Write(byte[] Buffer, int Offset, int Count)
        {
            FHandle.Write(Buffer, Offset, Count);
            return Count;
        }

        public override long Seek(long Offset, TSeekOrigin Origin)
        {
            return FHandle.Seek(Offset, Origin == TSeekOrigin.soBeginning ? SeekOrigin.Begin : Origin == TSeekOrigin.soCurrent ? SeekOrigin.Current : SeekOrigin.End);
        }

        public override long Size { get { return FHandle.Length; } set { SetSize(value); } }
        public override void SetSize(long NewSize) { FHandle.SetLength(NewSize); }
        public override void Dispose() { FHandle.Dispose(); }
    }

    /// <summary>A file opened by the Delphi fmXXX mode: 0xFFFF create, low bits the access, next bits the sharing.</summary>
    public class TFileStream : TCLRStreamWrapper
    {
        public const ushort fmCreate = 0xFFFF;
        public const ushort fmOpenRead = 0x0000, fmOpenWrite = 0x0001, fmOpenReadWrite = 0x0002;
        public const ushort fmShareExclusive = 0x0010, fmShareDenyWrite = 0x0020, fmShareDenyRead = 0x0030, fmShareDenyNone = 0x0040;

        public readonly string FileName;

        /// <summary>
        /// A file that cannot be opened or created lets the .NET FileStream exception propagate in
        /// this stub, whereas the VCL's TFileStream raises EFOpenError or EFCreateError.
        /// </summary>
        public TFileStream(string FileName, ushort Mode) : base(Open(FileName, Mode)) { this.FileName = FileName; }

        private static Stream Open(string name, ushort mode)
        {
            if (mode == fmCreate) return new FileStream(name, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            FileAccess access = (mode & 3) == fmOpenWrite ? FileAccess.Write : (mode & 3) == fmOpenReadWrite ? FileAccess.ReadWrite : FileAccess.Read;
            FileShare share;
            switch (mode & 0xF0)
            {
                case fmShareExclusive: share = FileShare.None; break;
                case fmShareDenyWrite: share = FileShare.Read; break;
                case fmShareDenyRead: share = FileShare.Write; break;
                default: share = FileShare.ReadWrite; break;
            }
            return new FileStream(name, FileMode.Open, access, share);
        }
    }

    /// <summary>An item of a TCollection.</summary>
    public class TCollectionItem : IDisposable
    {
        private TCollection collection;

        public TCollectionItem(TCollection Collection) { if (Collection != null) Collection.InsertItem(this); }

        public TCollection Collection
        {
            get { return collection; }
            set
            {
                if (collection == value) return;
                if (collection != null) collection.RemoveItem(this);
                if (value != null) value.InsertItem(this);
            }
        }

        internal void SetCollection(TCollection c) { collection = c; }

        public int Index { get { return collection == null ? -1 : collection.IndexOf(this); } }

        /// <summary>
        /// This stub always raises InvalidCastException, whereas the VCL raises EConvertError; a
        /// null Source fails when GetType is called on it.
        /// </summary>
        public virtual void Assign(object Source) { throw new InvalidCastException("Cannot assign " + Source.GetType().Name + " to " + GetType().Name); }

        public void Free() { Dispose(); }
        public virtual void Dispose() { if (collection != null) collection.RemoveItem(this); }
    }

    /// <summary>A list of items of one class, created by Add through the item class's reference.</summary>
    public class TCollection : IDisposable
    {
        private readonly List<TCollectionItem> items = new List<TCollectionItem>();
        private readonly TMetaClass itemClass;
        private int updateCount;

        public TCollection(TMetaClass ItemClass) { itemClass = ItemClass; }

        public TMetaClass ItemClass { get { return itemClass; } }
        public int Count { get { return items.Count; } }

        public TCollectionItem get_Items(int Index)
        {
            if (Index < 0 || Index >= items.Count) throw new EListError("List index out of bounds (" + Index + ")");
            return items[Index];
        }

        public void set_Items(int Index, TCollectionItem Value) { get_Items(Index).Assign(Value); }

        /// <summary>Creates an item of the item class; its constructor takes the collection.</summary>
        public TCollectionItem Add()
        {
            TCollectionItem item = (TCollectionItem)itemClass.Create(this);
            if (item.Collection != this) InsertItem(item);
            return item;
        }

        public TCollectionItem Insert(int Index)
        {
            TCollectionItem item = Add();
            items.Remove(item);
            items.Insert(Index, item);
            return item;
        }

        internal void InsertItem(TCollectionItem item)
        {
            items.Add(item);
            item.SetCollection(this);
            Notify(item, true);
        }

        internal void RemoveItem(TCollectionItem item)
        {
            if (items.Remove(item))
            {
                item.SetCollection(null);
                Notify(item, false);
            }
        }

        protected virtual void Notify(TCollectionItem Item, bool Added) { Changed(); }

        protected virtual void Update(TCollectionItem Item) { }

        private void Changed() { if (updateCount == 0) Update(null); }

        public int IndexOf(TCollectionItem item) { return items.IndexOf(item); }

        public void Delete(int Index) { get_Items(Index).Dispose(); }

        public virtual void Clear()
        {
            BeginUpdate();
            try { while (items.Count > 0) items[items.Count - 1].Dispose(); }
            finally { EndUpdate(); }
        }

        public virtual void BeginUpdate() { updateCount++; }
        public virtual void EndUpdate() { if (--updateCount == 0) Changed(); }

        public virtual void Assign(object Source)
        {
            TCollection src = Source as TCollection;
            if (src == null) throw new InvalidCastException("Cannot assign to " + GetType().Name);
            BeginUpdate();
            try
            {
                Clear();
                for (int i = 0; i < src.Count; i++) Add().Assign(src.get_Items(i));
            }
            finally { EndUpdate(); }
        }

        public void Free() { Dispose(); }
        public virtual void Dispose() { Clear(); }
    }
}

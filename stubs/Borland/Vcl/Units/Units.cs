// Stand-in for the Borland RTL of Delphi for .NET: the unit classes of Classes, SyncObjs, Registry
// and ActiveX (Borland.Vcl.Units). The providers' unit initializations run their class constructors
// first; Classes registers component classes and ActiveX creates COM objects.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>Name the callers give the class reference of a component class (see Borland.Delphi.TMetaClass).</summary>
    public class TComponentClass : _TClass { }
}

namespace Borland.Vcl.Units
{
    public sealed class Classes
    {
        private static readonly Dictionary<string, List<TMetaClass>> pages = new Dictionary<string, List<TMetaClass>>();

        /// <summary>Registers component classes on a palette page.</summary>
        public static void RegisterComponents(string Page, TMetaClass[] ComponentClasses)
        {
            lock (pages)
            {
                List<TMetaClass> list;
                if (!pages.TryGetValue(Page, out list)) pages[Page] = list = new List<TMetaClass>();
                foreach (TMetaClass c in ComponentClasses)
                    if (c != null && !list.Contains(c)) list.Add(c);
            }
        }
    }

    /// <summary>The SyncObjs unit; its types are Borland.Vcl.TEvent and TCriticalSection.</summary>
    public sealed class SyncObjs { }

    /// <summary>The Registry unit; the providers only initialize it.</summary>
    public sealed class Registry { }

    public sealed class ActiveX
    {
        public const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        [DllImport("ole32.dll", EntryPoint = "CoCreateInstance", ExactSpelling = true, PreserveSig = true)]
        private static extern int _CoCreateInstance([In] ref Guid rclsid, [MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter,
            int dwClsContext, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);

        /// <summary>Creates a COM object; REGDB_E_CLASSNOTREG where COM is not available.</summary>
        public static int CoCreateInstance(Guid ClsId, object UnkOuter, int ClsContext, Guid IID, out object pv)
        {
            try
            {
                return _CoCreateInstance(ref ClsId, UnkOuter, ClsContext, ref IID, out pv);
            }
            catch (DllNotFoundException)
            {
                pv = null;
                return REGDB_E_CLASSNOTREG;
            }
            catch (EntryPointNotFoundException)
            {
                pv = null;
                return REGDB_E_CLASSNOTREG;
            }
        }
    }
}

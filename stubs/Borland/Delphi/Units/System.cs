// Stand-in for the Borland RTL of Delphi for .NET: the System unit (Borland.Delphi.Units.System):
// string routines with Delphi's 1-based positions, ANSI/UTF-8 conversions, assertions, resource
// strings, unit finalization and class references. Some routines are called by their compiled
// (hashed) names; each is written from what its callers pass and expect.
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Borland.Delphi.Units
{
    public sealed partial class System
    {
        private static readonly List<_FinalizeHandler> exitProcs = new List<_FinalizeHandler>();

        static System()
        {
            global::System.AppDomain.CurrentDomain.DomainUnload += RunExitProcs;
            global::System.AppDomain.CurrentDomain.ProcessExit += RunExitProcs;
        }

        /// <summary>The exception being handled (Delphi's ExceptObject).</summary>
        public static global::System.Exception __n27183e02080b4dd4d85181a9;

        // ---- unit finalization

        /// <summary>Registers a unit's finalization; they run in reverse order when the program ends.</summary>
        public static void AddExitProc(_FinalizeHandler handler)
        {
            lock (exitProcs) exitProcs.Add(handler);
        }

        /// <summary>Registers a unit's finalization (compiled name of AddExitProc's twin).</summary>
        public static void __na72c6c8fc57917a5275fac75(_FinalizeHandler handler) { AddExitProc(handler); }

        private static void RunExitProcs(object sender, global::System.EventArgs e)
        {
            _FinalizeHandler[] procs;
            lock (exitProcs)
            {
                procs = exitProcs.ToArray();
                exitProcs.Clear();
            }
            for (int i = procs.Length - 1; i >= 0; i--)
            {
                try { procs[i](); }
                catch (global::System.Exception) { }
            }
        }

        public static bool IsLibrary() { return true; }

        public static int GetLastError() { return global::System.Runtime.InteropServices.Marshal.GetLastWin32Error(); }

        // ---- strings

        /// <summary>1-based position of sub in s, 0 when absent.</summary>
        public static int Pos(string sub, string s)
        {
            if (string.IsNullOrEmpty(sub) || string.IsNullOrEmpty(s)) return 0;
            return s.IndexOf(sub, global::System.StringComparison.Ordinal) + 1;
        }

        /// <summary>Delphi's Copy: count characters from the 1-based index, clipped to the string.</summary>
        public static string Copy(string s, int index, int count)
        {
            if (s == null) return string.Empty;
            if (index < 1) index = 1;
            if (index > s.Length || count <= 0) return string.Empty;
            if (count > s.Length - index + 1) count = s.Length - index + 1;
            return s.Substring(index - 1, count);
        }

        public static string __n96faef23f3f411bd0cf79c45(string s, int index, int count) { return Copy(s, index, count); }

        /// <summary>Ordinal comparison; nil and the empty string are equal.</summary>
        public static int StrComp(string a, string b) { return string.CompareOrdinal(a ?? string.Empty, b ?? string.Empty); }

        public static int __n5c13c701d68c16d38d30a747(string a, string b) { return StrComp(a, b); }

        /// <summary>Sets the character at the 0-based index.</summary>
        public static void __ncafe2d68e7e29d260da0ace1(ref string s, int index, char c)
        {
            char[] chars = s.ToCharArray();
            chars[index] = c;
            s = new string(chars);
        }

        /// <summary>Delphi's Val for an integer: code is 0 on success, else the 1-based position of the bad character.</summary>
        public static int __ndd13dd50ccc03bb80af9f485(string s, ref int code)
        {
            s = s ?? string.Empty;
            int i = 0;
            while (i < s.Length && s[i] == ' ') i++;
            bool neg = false;
            if (i < s.Length && (s[i] == '-' || s[i] == '+')) { neg = s[i] == '-'; i++; }
            long v = 0;
            int start = i;
            for (; i < s.Length; i++)
            {
                char c = s[i];
                if (c < '0' || c > '9' || v > int.MaxValue) { code = i + 1; return 0; }
                v = v * 10 + (c - '0');
            }
            if (i == start) { code = i + 1; return 0; }
            code = 0;
            return (int)(neg ? -v : v);
        }

        public static long Round(double x) { return (long)global::System.Math.Round(x); }

        // ---- ANSI and UTF-8

        public static byte[] StringToBytes(string s) { return s == null ? new byte[0] : AnsiString.Ansi.GetBytes(s); }

        public static string BytesToString(byte[] b) { return b == null ? string.Empty : AnsiString.Ansi.GetString(b); }

        public static byte[] __nb13b4484d67b9c3774c37499(string s) { return StringToBytes(s); }

        public static string __n295aa26e710f203661a48328(byte[] b) { return BytesToString(b); }

        public static byte[] ConvertToAnsi(string s) { return s == null ? null : StringToBytes(s); }

        public static AnsiString UTF8Encode(string s) { return new AnsiString(s == null ? new byte[0] : Encoding.UTF8.GetBytes(s)); }

        public static string UTF8Decode(AnsiString s) { return s.Data == null ? string.Empty : Encoding.UTF8.GetString(s.Data); }

        public static string UTF8Decode(byte[] b) { return b == null ? string.Empty : Encoding.UTF8.GetString(b); }

        public static string UTF8Decode(string s) { return s == null ? string.Empty : Encoding.UTF8.GetString(AnsiString.Ansi.GetBytes(s)); }

        // ---- assertions

        public static void Assert(string message, string fileName, int lineNumber) { AssertError(message, fileName, lineNumber); }

        public static void _Assert(string message, string fileName, int lineNumber) { AssertError(message, fileName, lineNumber); }

        public static void __na9e2653a6652c9751c5e0669(string message, string fileName, int lineNumber) { AssertError(message, fileName, lineNumber); }

        public static void AssertError(string message, string fileName, int lineNumber)
        {
            throw new Borland.Vcl.EAssertionFailed(string.Format("{0} ({1}, line {2})", message, fileName, lineNumber));
        }

        // ---- resource strings

        /// <summary>A unit's resource string: "Unit:Name" names a string constant or static field of the unit's type.</summary>
        public static string LoadResString(global::System.Type unit, string id)
        {
            string name = id;
            int colon = id.LastIndexOf(':');
            if (colon >= 0) name = id.Substring(colon + 1);
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            FieldInfo f = unit.GetField(name, flags);
            if (f != null) return global::System.Convert.ToString(f.GetValue(null));
            PropertyInfo p = unit.GetProperty(name, flags);
            if (p != null) return global::System.Convert.ToString(p.GetValue(null, null));
            throw new global::System.Resources.MissingManifestResourceException(id);
        }

        public static string LoadResourceString(global::System.Type unit, string id) { return LoadResString(unit, id); }

        public static string ResString(global::System.Type unit, string id) { return LoadResString(unit, id); }

        public static string GetResourceString(global::System.Type unit, string id) { return LoadResString(unit, id); }

        public static string AnsiResourceStringVal(global::System.Type unit, string id) { return LoadResString(unit, id); }

        public static string __n1ed976cf218efd4876055e6d(global::System.Type unit, string id) { return LoadResString(unit, id); }

        // ---- class references

        public static __na21253d601aa31a4612b438b GetMetaFromObject(object obj) { return TObjectHelper.ClassType(obj); }

        public static __na21253d601aa31a4612b438b __nef0726f7190bd53527b35cfc(object obj) { return TObjectHelper.ClassType(obj); }

        public static __na21253d601aa31a4612b438b GetClassOf(object obj) { return TObjectHelper.ClassType(obj); }

        public static __na21253d601aa31a4612b438b GetMetaFromHandle(global::System.RuntimeTypeHandle handle)
        {
            return TObjectHelper.Cast(TMetaClass.Of(global::System.Type.GetTypeFromHandle(handle)));
        }
    }
}

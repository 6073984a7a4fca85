// Devart.Odac: the list of Oracle servers a user can pick (the net service names of tnsnames.ora).
namespace Devart.Odac
{
    using System;
    using System.IO;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Odac.Units;

    /// <summary>
    /// Lists the net service names defined in tnsnames.ora: the file in the TNSPath directory when
    /// one is set, else in TNS_ADMIN, else (not in Direct mode, which needs no client) in the
    /// Oracle home's network/admin. Files named by IFILE are read as well.
    /// </summary>
    [TUnitName("Devart.Odac.OraServicesUni")]
    public partial class TOraServerEnumerator : TCRServerEnumerator
    {
        public partial class MetaTOraServerEnumerator : TCRServerEnumerator.__n034ef829da5dfc445c8af38e
        {
            public static new readonly MetaTOraServerEnumerator Instance = new MetaTOraServerEnumerator();

            public MetaTOraServerEnumerator()
            {
                FInstanceTypeHandle = typeof(TOraServerEnumerator).TypeHandle;
                FClassParent = TCRServerEnumerator.__n034ef829da5dfc445c8af38e.__nb235c1e93c71e7796b98d39c;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOraServerEnumerator();
            }
        }

        // prTNSPath is the property code OraServicesUni gives the directory of tnsnames.ora.
        private const int prHomeName = 1042, prDirect = 1043, prTNSPath = 104;

        internal string FHomeName = "";
        internal bool FDirect;
        internal string FTNSPath = "";

        public TOraServerEnumerator()
        {
        }

        public override bool SetProp(int Prop, object Value)
        {
            switch (Prop)
            {
                case prHomeName: FHomeName = Convert.ToString(Value) ?? ""; return true;
                case prDirect: FDirect = Convert.ToBoolean(Value); return true;
                case prTNSPath: FTNSPath = Convert.ToString(Value) ?? ""; return true;
                default: return base.SetProp(Prop, Value);
            }
        }

        public override bool GetProp(int Prop, ref object Value)
        {
            switch (Prop)
            {
                case prHomeName: Value = FHomeName; return true;
                case prDirect: Value = FDirect; return true;
                case prTNSPath: Value = FTNSPath; return true;
                default: return base.GetProp(Prop, ref Value);
            }
        }

        /// <summary>The tnsnames.ora to read, or "" when there is none.</summary>
        public string GetTNSFileName()
        {
            string home = Environment.GetEnvironmentVariable("ORACLE_HOME");
            string[] dirs = {
                FTNSPath,
                Environment.GetEnvironmentVariable("TNS_ADMIN"),
                FDirect || string.IsNullOrEmpty(home) ? null : Path.Combine(Path.Combine(home, "network"), "admin") };
            foreach (string dir in dirs)
            {
                if (string.IsNullOrEmpty(dir))
                    continue;
                string file = File.Exists(dir) ? dir : Path.Combine(dir, "tnsnames.ora");
                if (File.Exists(file))
                    return file;
            }
            return "";
        }

        public override void GetServerList(TStrings List)
        {
            List.Clear();
            string file = GetTNSFileName();
            if (file != "")
                ParseTNSNames(File.ReadAllText(file), Path.GetDirectoryName(file), List, 0);
        }

        /// <summary>
        /// Adds the names defined at the top level of a tnsnames.ora text ("NAME = (...)", also
        /// "A, B = (...)"); comments start with '#'. An IFILE entry names another file whose
        /// names are added too (relative to BaseDir).
        /// </summary>
        public static void ParseTNSNames(string Text, string BaseDir, TStrings List, int Depth)
        {
            StringBuilder head = new StringBuilder();
            int level = 0;
            int i = 0;
            while (i < Text.Length)
            {
                char c = Text[i];
                if (c == '#')
                {
                    while (i < Text.Length && Text[i] != '\n')
                        i++;
                    continue;
                }
                if (c == '(')
                    level++;
                else if (c == ')')
                {
                    if (level > 0)
                        level--;
                }
                else if (level == 0)
                {
                    if (c == '=')
                    {
                        string names = head.ToString().Trim();
                        head.Length = 0;
                        if (string.Equals(names, "IFILE", StringComparison.OrdinalIgnoreCase))
                        {
                            int end = Text.IndexOf('\n', i);
                            string include = (end < 0 ? Text.Substring(i + 1) : Text.Substring(i + 1, end - i - 1)).Trim().Trim('"', '\'');
                            i = end < 0 ? Text.Length : end;
                            if (!Path.IsPathRooted(include) && BaseDir != null)
                                include = Path.Combine(BaseDir, include);
                            if (Depth < 8 && File.Exists(include))
                                ParseTNSNames(File.ReadAllText(include), Path.GetDirectoryName(include), List, Depth + 1);
                            continue;
                        }
                        foreach (string name in names.Split(','))
                        {
                            string n = name.Trim();
                            if (n.Length > 0 && List.IndexOf(n) < 0)
                                List.Add(n);
                        }
                    }
                    else if (!char.IsWhiteSpace(c) || head.Length > 0)
                        head.Append(c);
                }
                i++;
            }
        }
    }
}

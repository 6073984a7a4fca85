// Stand-in for Microsoft SQL Server: the server's databases, each one SQLite file in the state folder, with
// the catalog of its tables and the T-SQL modules (procedures, views, triggers, functions) it holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Log
    {
        static readonly object Gate = new object();
        public static bool Verbose;
        public static void Write(string line)
        {
            lock (Gate) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
        }
    }

    public sealed class Server
    {
        public readonly string StateDir;
        public readonly string Name = "127.0.0.1";
        public readonly object Lock = new object();
        readonly Dictionary<string, string> logins;
        readonly Dictionary<string, Database> databases = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
        int sessions = 50;

        public Server(string stateDir, Dictionary<string, string> logins)
        {
            StateDir = stateDir;
            this.logins = logins;
            Directory.CreateDirectory(stateDir);
            Functions.Register();
            Open("master");
            foreach (var file in Directory.GetFiles(stateDir, "*.db"))
                if (!databases.ContainsKey(Path.GetFileNameWithoutExtension(file))) Open(Path.GetFileNameWithoutExtension(file));
        }

        public int NextSessionId() { lock (Lock) return ++sessions; }

        public bool CheckLogin(string user, string password) =>
            logins.TryGetValue(user, out string expected) && expected == password;

        public bool HasDatabase(string name) { lock (Lock) return databases.ContainsKey(name); }

        public Database Get(string name)
        {
            lock (Lock)
            {
                if (databases.TryGetValue(name, out var db)) return db;
                throw new TsqlException(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            }
        }

        public Database Create(string name)
        {
            if (databases.ContainsKey(name))
                throw new TsqlException(1801, "Database '" + name + "' already exists. Choose a different database name.");
            return Open(name);
        }

        Database Open(string name)
        {
            var db = new Database(name, Path.Combine(StateDir, name + ".db"));
            databases[name] = db;
            return db;
        }
    }

    /// <summary>A T-SQL module kept in the database: its text, parsed when it first runs.</summary>
    public sealed class Module
    {
        public string Name, Kind, Parent, Definition;
        public TSqlStatement Parsed;
    }

    public sealed class Database
    {
        public readonly string Name, File;
        public readonly SqliteConnection Connection;
        /// <summary>The other databases this one's connection has attached (three-part names: db.dbo.table).</summary>
        public readonly HashSet<string> Attached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public Session TransactionOwner;
        readonly Dictionary<string, Module> modules = new Dictionary<string, Module>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, IList<ColumnDef>> columns = new Dictionary<string, IList<ColumnDef>>(StringComparer.OrdinalIgnoreCase);

        public Database(string name, string file)
        {
            Name = name;
            File = file;
            Connection = new SqliteConnection("Data Source=" + file + ";Version=3;Journal Mode=WAL;Synchronous=Off");
            Connection.Open();
            Run("PRAGMA case_sensitive_like=OFF");
            Run("CREATE TABLE IF NOT EXISTS __modules (name TEXT PRIMARY KEY COLLATE NOCASE, kind TEXT, parent TEXT COLLATE NOCASE, definition TEXT)");
            // SQL Server's catalogue views as the project's SQL reads them: the user tables, views and modules, and the columns.
            Run("CREATE TEMP VIEW sysobjects AS SELECT name, t_objectid(name) AS id, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype, " +
                "CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type, 1 AS uid FROM main.sqlite_master " +
                "WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' AND substr(name, 1, 2) <> '__' " +
                "UNION ALL SELECT name, t_objectid(name), kind, kind, 1 FROM main.__modules WHERE kind <> 'V'");
            // SQL Server's syscolumns carries many more columns, such as type and length; this
            // view gives only name, id, colid and isnullable, so a query reading any other column
            // finds no such column here.
            Run("CREATE TEMP VIEW syscolumns AS SELECT p.name AS name, t_objectid(m.name) AS id, p.cid + 1 AS colid, " +
                "CASE WHEN p.`notnull` = 0 THEN 1 ELSE 0 END AS isnullable FROM main.sqlite_master m, pragma_table_info(m.name) p " +
                "WHERE m.type IN ('table', 'view') AND substr(m.name, 1, 2) <> '__'");
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = "SELECT name, kind, parent, definition FROM __modules";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        modules[r.GetString(0)] = new Module
                        {
                            Name = r.GetString(0), Kind = r.GetString(1), Parent = r.IsDBNull(2) ? null : r.GetString(2), Definition = r.GetString(3),
                        };
            }
        }

        void Run(string sql)
        {
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        public Module FindModule(string name, string kind = null) =>
            modules.TryGetValue(name, out var m) && (kind == null || m.Kind == kind) ? m : null;

        public IEnumerable<Module> Triggers(string table) =>
            modules.Values.Where(m => m.Kind == "TR" && string.Equals(m.Parent, table, StringComparison.OrdinalIgnoreCase));

        public void SaveModule(Module m, bool replace)
        {
            // Only modules, tables and views are checked for a clash here, while SQL Server also
            // refuses the name when a constraint or other schema object already has it.
            if (!replace && (modules.ContainsKey(m.Name) || ObjectExists(m.Name)))
                throw new TsqlException(2714, "There is already an object named '" + m.Name + "' in the database.");
            modules[m.Name] = m;
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = "INSERT OR REPLACE INTO __modules (name, kind, parent, definition) VALUES (@n, @k, @p, @d)";
                cmd.Parameters.Add(new SqliteParameter("@n", m.Name));
                cmd.Parameters.Add(new SqliteParameter("@k", m.Kind));
                cmd.Parameters.Add(new SqliteParameter("@p", (object)m.Parent ?? DBNull.Value));
                cmd.Parameters.Add(new SqliteParameter("@d", m.Definition));
                cmd.ExecuteNonQuery();
            }
        }

        public bool DropModule(string name, string kind)
        {
            if (!modules.TryGetValue(name, out var m) || kind != null && m.Kind != kind) return false;
            modules.Remove(name);
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = "DELETE FROM __modules WHERE name = @n";
                cmd.Parameters.Add(new SqliteParameter("@n", name));
                cmd.ExecuteNonQuery();
            }
            return true;
        }

        public bool ObjectExists(string name)
        {
            if (modules.ContainsKey(name)) return true;
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE name = @n COLLATE NOCASE AND type IN ('table','view')";
                cmd.Parameters.Add(new SqliteParameter("@n", name));
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        public void Forget(string table = null)
        {
            if (table == null) columns.Clear();
            else columns.Remove(table);
        }

        /// <summary>The columns of a table or view (temp ones included) with their T-SQL types; null when there is none.</summary>
        public IList<ColumnDef> Columns(string table)
        {
            if (columns.TryGetValue(table, out var cached)) return cached;
            var list = new List<ColumnDef>();
            // A table of another database (attached): its own schema.
            int other = table.IndexOf(Translator.DatabaseSeparator);
            string name = other < 0 ? table : table.Substring(other + 1);
            foreach (string schema in other < 0 ? new[] { "temp", "main" } : new[] { Translator.Q(table.Substring(0, other)) })
            {
                using (var cmd = Connection.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA " + schema + ".table_xinfo(" + Translator.Q(name) + ")";
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            string decl = r.IsDBNull(2) ? "" : r.GetString(2);
                            long pk = Convert.ToInt64(r.GetValue(5)), hidden = Convert.ToInt64(r.GetValue(6));
                            list.Add(new ColumnDef
                            {
                                Name = r.GetString(1),
                                Type = TType.Parse(decl),
                                Identity = decl.EndsWith(" identity", StringComparison.OrdinalIgnoreCase) || decl.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) && pk == 1,
                                Computed = hidden == 2 || hidden == 3,
                            });
                        }
                }
                if (list.Count > 0) break;
            }
            if (list.Count == 0) return null;
            if (!table.StartsWith("#") && !table.StartsWith("@")) columns[table] = list;
            return list;
        }
    }
}

// Stand-in for SQL-DMO (SQL Server Distributed Management Objects, the COM library SQLDMO), written from
// its one caller, Web/SetWebConfig.aspx: the SQL Servers it may choose (ListAvailableSQLServers: the
// servers named by the application's connection strings), and the databases, tables, views and stored
// procedures of a server, read over System.Data.SqlClient from the catalog views.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;

namespace SQLDMO
{
    /// <summary>A 1-based list of names.</summary>
    public class NameList
    {
        private readonly List<string> names;
        public NameList(List<string> names) { this.names = names; }
        public int Count { get { return names.Count; } }
        public string Item(int index) { return names[index - 1]; }
    }

    public interface Application
    {
        NameList ListAvailableSQLServers();
        bool UseCurrentUserServerGroups { get; set; }
    }

    public class ApplicationClass : Application
    {
        /// <summary>
        /// Stored and never read in this stub, whereas SQL-DMO uses it to choose where registered
        /// server groups are kept.
        /// </summary>
        public bool UseCurrentUserServerGroups { get; set; }

        /// <summary>The distinct data sources of the connection strings in appSettings and connectionStrings.</summary>
        public NameList ListAvailableSQLServers()
        {
            // Real SQL-DMO lists the SQL Server instances it finds on the network, but this stub
            // offers only servers named in the application's own configuration.
            List<string> servers = new List<string>();
            List<string> values = new List<string>();
            foreach (string key in ConfigurationManager.AppSettings.AllKeys) values.Add(ConfigurationManager.AppSettings[key]);
            foreach (ConnectionStringSettings c in ConfigurationManager.ConnectionStrings) values.Add(c.ConnectionString);
            foreach (string v in values)
            {
                if (v == null || v.IndexOf("Data Source", StringComparison.OrdinalIgnoreCase) < 0) continue;
                try
                {
                    string server = new SqlConnectionStringBuilder(v).DataSource;
                    if (server != "" && !servers.Contains(server)) servers.Add(server);
                }
                catch (ArgumentException) { }
                catch (FormatException) { }
            }
            return new NameList(servers);
        }
    }

    /// <summary>An object of a database: a table, view or stored procedure.</summary>
    public class DBObject
    {
        public string Name { get; set; }
    }

    /// <summary>A 1-based collection of named objects (all of the owner dbo).</summary>
    public class DBObjects<T>
    {
        private readonly List<T> items;
        public DBObjects(List<T> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        /// <summary>
        /// ownerName is ignored and index is only positional, while SQL-DMO's Item also accepts an
        /// object name and selects by owner.
        /// </summary>
        public T Item(int index, string ownerName) { return items[index - 1]; }
    }

    public interface _Database
    {
        string Name { get; }
        DBObjects<DBObject> Tables { get; }
        DBObjects<DBObject> Views { get; }
        DBObjects<DBObject> StoredProcedures { get; }
    }

    internal class Database : _Database
    {
        private readonly string connection;
        public Database(string connection, string name) { this.connection = connection; Name = name; }
        public string Name { get; private set; }

        private DBObjects<DBObject> Objects(string type)
        {
            List<DBObject> list = new List<DBObject>();
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(connection) { InitialCatalog = Name };
            using (SqlConnection conn = new SqlConnection(b.ConnectionString))
            using (SqlCommand cmd = new SqlCommand("select name from sysobjects where xtype=@type order by name", conn))
            {
                cmd.Parameters.AddWithValue("@type", type);
                conn.Open();
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read()) list.Add(new DBObject { Name = r.GetString(0) });
            }
            return new DBObjects<DBObject>(list);
        }

        public DBObjects<DBObject> Tables { get { return Objects("U"); } }
        public DBObjects<DBObject> Views { get { return Objects("V"); } }
        public DBObjects<DBObject> StoredProcedures { get { return Objects("P"); } }
    }

    public interface SQLServer
    {
        void Connect(string server, string login, string password);
        DBObjects<_Database> Databases { get; }
    }

    public class SQLServerClass : SQLServer
    {
        private string connection;

        public void Connect(string server, string login, string password)
        {
            // Always a SQL Server login, with null taken as empty, whereas SQL-DMO can use Windows
            // authentication instead.
            connection = new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = "master", UserID = login ?? "", Password = password ?? "" }.ConnectionString;
            // The connection is opened only to test the login and is closed at once, while SQL-DMO
            // keeps its connection open until Disconnect.
            using (SqlConnection conn = new SqlConnection(connection)) conn.Open();
        }

        /// <summary>The server's databases (master..sysdatabases).</summary>
        public DBObjects<_Database> Databases
        {
            get
            {
                List<_Database> list = new List<_Database>();
                using (SqlConnection conn = new SqlConnection(connection))
                using (SqlCommand cmd = new SqlCommand("select name from master..sysdatabases order by name", conn))
                {
                    conn.Open();
                    using (SqlDataReader r = cmd.ExecuteReader())
                        while (r.Read()) list.Add(new Database(connection, r.GetString(0)));
                }
                return new DBObjects<_Database>(list);
            }
        }
    }
}

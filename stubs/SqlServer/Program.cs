// Stand-in for Microsoft SQL Server: the program. It serves TDS on 127.0.0.1, keeping its databases in a
// state folder; with --run it is the client that loads T-SQL scripts into a database, split at GO as sqlcmd does.
//   SqlServer.exe [--port 1433] [--state DIR] [--login user:password]... [--verbose]
//   SqlServer.exe --run DATABASE [--port 1433] [--login user:password] script.sql...
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 1433;
            string state = "state", run = null, user = "sa", password = "sa";
            var logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var files = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--state": state = args[++i]; break;
                    case "--verbose": Log.Verbose = true; break;
                    case "--run": run = args[++i]; break;
                    case "--login":
                    {
                        string[] pair = args[++i].Split(new[] { ':' }, 2);
                        logins[pair[0]] = pair.Length > 1 ? pair[1] : "";
                        user = pair[0]; password = pair.Length > 1 ? pair[1] : "";
                        break;
                    }
                    default: files.Add(args[i]); break;
                }
            }
            if (run != null) return Load(run, port, user, password, files);
            var server = new Server(Path.GetFullPath(state), logins);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Log.Write("SQL Server stand-in listening on 127.0.0.1:" + port + ", state in " + server.StateDir);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var connection = new TdsConnection(server, client);
                new Thread(connection.Run) { IsBackground = true }.Start();
            }
        }

        /// <summary>Runs each script's batches (split at GO lines) in the database, creating it when it is new; stops at the first error.</summary>
        static int Load(string database, int port, string user, string password, List<string> files)
        {
            // A login failure with error 4060 leads to creating the database through master, which
            // sqlcmd never does.
            string Connection(string catalog) => "Data Source=127.0.0.1," + port + ";Initial Catalog=" + catalog + ";User ID=" + user +
                                                 ";Password=" + password + ";Pooling=false;Connect Timeout=30";
            try
            {
                using (var c = new SqlConnection(Connection(database))) c.Open();
            }
            catch (SqlException e) when (e.Number == 4060)
            {
                using (var c = new SqlConnection(Connection("master")))
                {
                    c.Open();
                    using (var cmd = new SqlCommand("CREATE DATABASE [" + database + "]", c)) cmd.ExecuteNonQuery();
                }
            }
            using (var c = new SqlConnection(Connection(database)))
            {
                c.Open();
                foreach (string file in files)
                {
                    string text = File.ReadAllText(file, Encoding.UTF8);
                    int line = 1;
                    var batch = new StringBuilder();
                    int batchLine = 1;
                    foreach (string l in text.Split('\n'))
                    {
                        // sqlcmd also ends a batch at GO followed by a repeat count or a trailing
                        // comment; here only a line that holds GO alone, in any letter case, ends
                        // a batch.
                        if (Regex.IsMatch(l, @"^\s*GO\s*$", RegexOptions.IgnoreCase))
                        {
                            if (!RunBatch(c, batch.ToString(), file, batchLine)) return 1;
                            batch.Clear();
                            batchLine = line + 1;
                        }
                        else batch.Append(l).Append('\n');
                        line++;
                    }
                    if (!RunBatch(c, batch.ToString(), file, batchLine)) return 1;
                }
            }
            return 0;
        }

        static bool RunBatch(SqlConnection c, string sql, string file, int line)
        {
            if (sql.Trim().Length == 0) return true;
            try
            {
                using (var cmd = new SqlCommand(sql, c) { CommandTimeout = 0 }) cmd.ExecuteNonQuery();
                return true;
            }
            catch (SqlException e)
            {
                // sqlcmd reports an error as Msg, Level, State, Server and Line; here the report
                // is the script file, the line in that file, the number and the message.
                Console.Error.WriteLine(file + ":" + (line + e.LineNumber - 1) + ": error " + e.Number + ": " + e.Message);
                return false;
            }
        }
    }
}

// A private MariaDB server for the tests: its own data directory under /tmp, on 127.0.0.1:3310,
// started once (mariadb-install-db, then mariadbd as root) and stopped when the tests end.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Devart.Tests
{
    /// <summary>
    /// A shared fixture that reuses a server already listening on Port or starts one, then makes
    /// sure the test database and user exist. Dispose stops only a server that this instance
    /// started.
    /// </summary>
    public sealed class MariaDb : IDisposable
    {
        public const int Port = 3310;
        /// <summary>
        /// The account the tests connect with; the constructor creates it and grants it all rights
        /// on Database.
        /// </summary>
        public const string User = "devart";
        public const string Password = "devart-pw";
        public const string Database = "devart_test";
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "devart-tests-mariadb");
        private Process server;

        public MariaDb()
        {
            if (!Listening())
            {
                string data = Path.Combine(Dir, "data");
                // The data directory is initialised only when it has no mysql directory yet, so
                // later runs keep their data.
                if (!Directory.Exists(Path.Combine(data, "mysql")))
                {
                    Directory.CreateDirectory(Dir);
                    Run("mariadb-install-db", "--user=root --auth-root-authentication-method=normal --datadir=" + data);
                }
                server = Process.Start(new ProcessStartInfo("mariadbd",
                    "--no-defaults --user=root --datadir=" + data + " --port=" + Port + " --bind-address=127.0.0.1"
                    + " --socket=" + Path.Combine(Dir, "sock") + " --pid-file=" + Path.Combine(Dir, "pid"))
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true
                });
                // Standard error is drained as it arrives so a full pipe does not hold the server
                // up.
                server.ErrorDataReceived += (s, e) => { };
                server.BeginErrorReadLine();
                // Waits up to 100 × 200 ms, or 20 seconds, for the port to accept connections; the
                // loop does not throw if it never does.
                for (int i = 0; i < 100 && !Listening(); i++)
                    Thread.Sleep(200);
            }
            // Each statement is IF NOT EXISTS or a GRANT, so this runs again without harm on every
            // construction.
            Sql("CREATE DATABASE IF NOT EXISTS " + Database + ";"
                + " CREATE USER IF NOT EXISTS '" + User + "'@'localhost' IDENTIFIED BY '" + Password + "';"
                + " GRANT ALL ON " + Database + ".* TO '" + User + "'@'localhost';");
        }

        private static bool Listening()
        {
            try
            {
                using (TcpClient c = new TcpClient("127.0.0.1", Port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static void Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                p.StandardOutput.ReadToEnd();
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                // A non-zero exit code raises an exception that carries the tool's standard error
                // text.
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(file + " failed: " + err);
            }
        }

        /// <summary>Runs SQL as root through the server's socket (the setup of the tests' data).</summary>
        public void Sql(string text)
        {
            // Double quotes in the SQL are escaped with a backslash so they stay inside the -e
            // argument.
            Run("mariadb", "-uroot --socket=" + Path.Combine(Dir, "sock") + " -e \"" + text.Replace("\"", "\\\"") + "\"");
        }

        public void Dispose()
        {
            // server is null when the constructor found a server already listening, so that server
            // is left running.
            if (server != null && !server.HasExited)
            {
                server.Kill();
                server.WaitForExit(10000);
            }
        }
    }
}

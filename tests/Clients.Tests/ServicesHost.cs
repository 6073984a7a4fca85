using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Clients.Tests
{
    /// <summary>Serves the stand-ins of stubs/Services with the README's host/start.sh for the tests, and stops them.</summary>
    public sealed class ServicesHost : IDisposable
    {
        const string Name = "services-test";
        internal static readonly string Root = FindRoot();
        public readonly int Port = int.Parse(Environment.GetEnvironmentVariable("CLIENTS_TEST_PORT") ?? "8202");

        public ServicesHost()
        {
            // The solution is already built by `dotnet test`: NOBUILD skips the start's own build.
            Run("host/start.sh", "NOBUILD=1 NAME=" + Name + " APP=stubs/Services PORT=" + Port);
        }

        public string Url(string asmx) => "http://127.0.0.1:" + Port + "/" + asmx;

        public void Dispose() => Run("host/stop.sh " + Name, "");

        static void Run(string script, string env)
        {
            var psi = new ProcessStartInfo("/usr/bin/env", env + " bash " + script)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Root,
            };
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(script + " failed: " + output);
            }
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Enterprise.sln")))
                dir = dir.Parent;
            return dir?.FullName ?? throw new InvalidOperationException("Enterprise.sln not found");
        }
    }

    [CollectionDefinition("services")]
    public class ServicesCollection : ICollectionFixture<ServicesHost> { }
}

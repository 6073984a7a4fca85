using System;
using Host.Tests;
using Xunit;

namespace Clients.Tests
{
    /// <summary>Serves the stand-ins of stubs/Services with the README's host/start.sh for the tests, and stops them.</summary>
    public sealed class ServicesHost : IDisposable
    {
        internal static readonly string Root = SiteHost.Root;
        readonly SiteHost host = new SiteHost("services-test", int.Parse(Environment.GetEnvironmentVariable("CLIENTS_TEST_PORT") ?? "8202"), "stubs/Services");

        public string Url(string asmx) => host.Url(asmx);

        public void Dispose() => host.Dispose();
    }

    [CollectionDefinition("services")]
    public class ServicesCollection : ICollectionFixture<ServicesHost> { }
}

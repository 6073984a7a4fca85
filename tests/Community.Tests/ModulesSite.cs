using System;
using System.Drawing;
using System.IO;
using Host.Tests;
using Xunit;

namespace Community.Tests
{
    /// <summary>One site for the tests of the Web modules, started with host/start.sh from the site's start, which also serves
    /// the registry's stand-in the exchange calls.</summary>
    public sealed class ModulesSite : IDisposable
    {
        public readonly SiteHost Host;

        public ModulesSite() { Host = new SiteHost("community-modules", 8262); }

        public void Dispose() { Host.Dispose(); }

        /// <summary>A name no earlier run has used (the stand-in's databases stay between runs).</summary>
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    [CollectionDefinition("modules site")]
    public class ModulesSiteCollection : ICollectionFixture<ModulesSite> { }

    static class ShopCode
    {
        /// <summary>Reads the shop's sign-up code from its picture, as the visitor does, cell by cell against the digits drawn alike.</summary>
        public static string Read(byte[] png)
        {
            using (var img = new Bitmap(new MemoryStream(png)))
            {
                int w = web.Code.ValidateCode.CellWidth, cells = img.Width / w;
                var code = "";
                for (int i = 0; i < cells; i++)
                    for (int d = 0; d < 10; d++)
                        using (var digits = web.Code.ValidateCode.Draw(new string((char)('0' + d), cells)))
                            if (Same(img, digits, i * w, w)) { code += d; break; }
                return code;
            }
        }

        static bool Same(Bitmap a, Bitmap b, int x0, int w)
        {
            for (int x = x0; x < x0 + w; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
            return true;
        }
    }
}

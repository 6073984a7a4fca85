// The album search: ReBuildIndex writes an index of every album's words (name, tags, owner, city,
// job) to App_Data/search.idx from the site's database (the start's timer does it at 04:30, and the
// first search after the start); SearchByQuery finds the albums that hold every word of a query,
// one page (20) at a time.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Facade
{
    public static class Searcher
    {
        public const int PageSize = 20;
        private static readonly object sync = new object();
        private static List<KeyValuePair<int, string>> index;
        private static bool built;

        public static string IndexPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "search.idx");

        /// <summary>Rebuilds the index from the albums' words (procedure F2_Search_IndexSource: aid and text columns).</summary>
        public static void ReBuildIndex()
        {
            WriteIndex(F2.Table("F2_Search_IndexSource"));
            built = true;
        }

        /// <summary>Writes one line "aid TAB words" for each row: the first column is the album id, the others its words.</summary>
        public static void WriteIndex(DataTable albums)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow r in albums.Rows)
            {
                sb.Append(Convert.ToInt32(r[0]));
                sb.Append('\t');
                for (int i = 1; i < albums.Columns.Count; i++)
                    sb.Append(Convert.ToString(r[i]).Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' ').ToLowerInvariant()).Append(' ');
                sb.Append('\n');
            }
            lock (sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(IndexPath));
                File.WriteAllText(IndexPath, sb.ToString(), Encoding.UTF8);
                index = null;
            }
        }

        private static List<KeyValuePair<int, string>> Load()
        {
            lock (sync)
            {
                if (!built) ReBuildIndex();
                if (index != null) return index;
                List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
                if (File.Exists(IndexPath))
                    foreach (string line in File.ReadAllLines(IndexPath, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) list.Add(new KeyValuePair<int, string>(int.Parse(line.Substring(0, tab)), line.Substring(tab + 1)));
                    }
                return index = list;
            }
        }

        /// <summary>The ids of one page of the albums holding every word of the query, from the start'th hit; total: all hits.</summary>
        public static IList<int> SearchByQuery(string query, int start, out int total)
        {
            string[] words = (query ?? "").ToLowerInvariant().Split(new char[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            List<int> page = new List<int>();
            total = 0;
            if (words.Length == 0) return page;
            foreach (KeyValuePair<int, string> entry in Load())
            {
                bool all = true;
                foreach (string w in words)
                    if (entry.Value.IndexOf(w, StringComparison.Ordinal) < 0) { all = false; break; }
                if (!all) continue;
                if (total >= start && page.Count < PageSize) page.Add(entry.Key);
                total++;
            }
            return page;
        }
    }
}

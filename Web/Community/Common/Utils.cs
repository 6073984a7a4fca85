// Checks of text that goes into the site's SQL.
namespace Common
{
    public static class Utils
    {
        /// <summary>Doubles single quotes and drops comment marks and statement separators.</summary>
        public static string ChkSQL(string text)
        {
            if (text == null) return "";
            return text.Replace("'", "''").Replace("--", "").Replace(";", "");
        }
    }
}

/*
 * Static helper that reports whether a string is null or exactly empty.
 */
namespace Web
{
    /// <summary>
    /// string2 的摘要说明
    /// </summary>
    public class string2
    {
        public string2()
        {

        }
        /// <summary>
        /// 字符串是否为 null 或者为空字符串
        /// </summary>
        /// <param name="s">字符串</param>
        /// <returns>布尔值</returns>
        public static bool IsNullOrEmpty(string s)
        {
            // Whitespace such as " " does not count as empty here, so it returns false.
            return s == null || s == string.Empty;
        }
    }
}

/*
 * Static helpers for pages: an integer check, single-quote doubling, and a shortened lowercase MD5
 * hex string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

namespace Web
{
    public class PublicClass:Page
    {
        public PublicClass()
        {
            
        }

        /// <summary>
        /// 验证是否是数字
        /// </summary>
        public static bool IsNumeric(string num)
        {
            // int.Parse throws on null, on text like "1.5" and on values beyond Int32 range, so
            // each of these returns false.
            try
            {
                int.Parse(num);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 字符串转换
        /// </summary>
        public static string StrR(string str)
        {
            // Each single quote is doubled, so O'Neil becomes O''Neil; a null argument throws.
            str = str.Replace("'", "''");
            return str;
        }
        /// <summary>md5转化</summary>
        public static string MD5(string sDataIn)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider MD5;
            byte[] bytValue, bytHash;
            MD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            bytValue = System.Text.Encoding.UTF8.GetBytes(sDataIn);
            bytHash = MD5.ComputeHash(bytValue);
            MD5.Clear();
            string sTemp = "";
            for (int i = 0; i < bytHash.Length; i++)
            {
                // Format "X" gives uppercase hex without padding, so PadLeft turns byte 0x0A into
                // "0A" rather than "A".
                sTemp += bytHash[i].ToString("X").PadLeft(2, '0');
            }
            // The 16-byte hash gives 32 hex digits, and the result keeps the 16 lowercase digits
            // starting at index 8, which are bytes 4 through 11.
            return sTemp.ToLower().Substring(8, 16);
        }
    }
}

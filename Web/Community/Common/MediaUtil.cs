// The signed-in member of the site, read from the C_info cookie that the sign-in writes
// (encrypted "UserIDX,NickName,UserEmail,UserPhoto"), and text cleaning of the site's input.
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace Common
{
    public static class MediaUtil
    {
        private static string[] CookieFields()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["C_info"];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
                return null;
            try
            {
                string[] fields = encrypttools.Decrypt(cookie.Value, encrypttools.myKey).Split(',');
                return fields.Length >= 4 ? fields : null;
            }
            catch (FormatException) { return null; }
            catch (System.Security.Cryptography.CryptographicException) { return null; }
        }

        private static string Field(int i)
        {
            string[] f = CookieFields();
            return f == null ? "" : f[i];
        }

        /// <summary>The member's id, 0 when nobody is signed in.</summary>
        public static int ReturnUserIDX()
        {
            int idx;
            return int.TryParse(Field(0), out idx) ? idx : 0;
        }

        /// <summary>The member's id as text for the AJAX calls, "0" when nobody is signed in.</summary>
        public static string ReturnAjaxUserID()
        {
            return ReturnUserIDX().ToString();
        }

        public static string ReturnMyname() { return Field(1); }
        public static string ReturnUserEmail() { return Field(2); }
        public static string ReturnUserPhoto() { return Field(3); }

        /// <summary>Drops tags and the characters that break SQL text or scripts out of a user's input.</summary>
        public static string htmlReplace(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            text = Regex.Replace(text, "<[^>]*>", "");
            return text.Replace("'", "").Replace("\"", "").Replace(";", "").Replace("--", "").Trim();
        }

        public static string HTMLEncode(string text)
        {
            return HttpUtility.HtmlEncode(text ?? "");
        }
    }
}

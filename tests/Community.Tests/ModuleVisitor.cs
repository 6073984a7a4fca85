using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Host.Tests;

namespace Community.Tests
{
    /// <summary>A browser on the site for the Web modules' tests: keeps its cookies, GETs pages and posts a page's form back with
    /// the fields it shows (text, hidden, checked boxes, selected options), the button pressed.</summary>
    sealed class ModuleVisitor
    {
        readonly SiteHost host;
        readonly CookieContainer cookies = new CookieContainer();
        public string Page = "", PagePath, Location;
        /// <summary>False: a redirect is not followed (its target is kept in Location).</summary>
        public bool FollowRedirects = true;

        public ModuleVisitor(SiteHost host) { this.host = host; }

        public string Get(string path) => Send(path, null, null);

        public byte[] GetBytes(string path)
        {
            var request = Request(path);
            using (var response = request.GetResponse())
            using (var ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>Posts the form of the page last read (its hidden and filled fields, checked boxes, selected options)
        /// with the given values and the button pressed: "name" a button, "name.img" an image button, "$name" a link button.</summary>
        public string Post(string button, params (string Name, string Value)[] values)
        {
            var fields = Fields(Page);
            if (button.StartsWith("$")) { fields["__EVENTTARGET"] = button.Substring(1); fields["__EVENTARGUMENT"] = ""; }
            foreach (var v in values)
            {
                if (v.Value == null) fields.Remove(v.Name); else fields[v.Name] = v.Value;
            }
            if (button.EndsWith(".img")) { fields[button.Substring(0, button.Length - 4) + ".x"] = "1"; fields[button.Substring(0, button.Length - 4) + ".y"] = "1"; }
            else if (button != "" && !button.StartsWith("$")) fields[button] = "x";
            var body = new StringBuilder();
            foreach (var f in fields)
                body.Append(body.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
            string action = Regex.Match(Page, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value;
            string path = PagePath.Substring(0, PagePath.LastIndexOf('/') + 1) + System.Web.HttpUtility.HtmlDecode(action);
            return Send(path, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body.ToString()));
        }

        /// <summary>The button of the page last read that shows these words (a button's text, an image button's alternate text), named as Post takes it.</summary>
        public string Shown(string words)
        {
            var m = Regex.Match(Page, "<input type=\"(submit|image)\" name=\"([^\"]*)\"[^>]*(?:value|alt)=\"" + Regex.Escape(words) + "\"");
            if (!m.Success) throw new InvalidOperationException("no button shows " + words);
            return m.Groups[2].Value + (m.Groups[1].Value == "image" ? ".img" : "");
        }

        /// <summary>Posts the form of the page last read as multipart/form-data, with one file.</summary>
        public string PostFile(string button, string fileField, string fileName, byte[] content)
        {
            var fields = Fields(Page);
            fields[button] = "x";
            string boundary = "----" + Guid.NewGuid().ToString("N");
            var ms = new MemoryStream();
            void Write(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
            foreach (var f in fields)
                Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            ms.Write(content, 0, content.Length);
            Write("\r\n--" + boundary + "--\r\n");
            string action = Regex.Match(Page, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value;
            string path = PagePath.Substring(0, PagePath.LastIndexOf('/') + 1) + System.Web.HttpUtility.HtmlDecode(action);
            return Send(path, "multipart/form-data; boundary=" + boundary, ms.ToArray());
        }

        /// <summary>The postback of the page's link (link button, grid command) whose text is given: "$target" for Post;
        /// the first one after the text "after" when that is given (a row of a grid).</summary>
        public string Link(string text, string after = null)
        {
            int from = after == null ? 0 : Page.IndexOf(after, StringComparison.Ordinal);
            var m = new Regex("__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + Regex.Escape(text) + "<").Match(Page, Math.Max(from, 0));
            if (!m.Success) throw new InvalidOperationException("no link " + text + " on " + PagePath + ": " + Page);
            return "$" + m.Groups[1].Value;
        }

        /// <summary>Posts a body of its own (a service call).</summary>
        public string Send(string path, string contentType, byte[] body, string header = null)
        {
            var request = Request(path);
            if (header != null) request.Headers.Add(header);
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (var s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response is HttpWebResponse r) { response = r; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                Page = reader.ReadToEnd();
                PagePath = response.ResponseUri.AbsolutePath;
                Location = response.Headers["Location"];
                if ((int)response.StatusCode >= 500) throw new InvalidOperationException(path + " answered " + (int)response.StatusCode + ": " + Page);
                return Page;
            }
        }

        HttpWebRequest Request(string path)
        {
            var request = (HttpWebRequest)WebRequest.Create(path.StartsWith("http") ? path : host.Url(path));
            request.CookieContainer = cookies;
            request.Timeout = 180000;
            request.AllowAutoRedirect = FollowRedirects;
            request.UserAgent = "Mozilla/5.0 (X11; Linux x86_64)";          // as a browser: the pages read it
            return request;
        }

        static Dictionary<string, string> Fields(string page)
        {
            var fields = new Dictionary<string, string>();
            string Attr(string tag, string name)
            {
                var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
                return m.Success ? System.Web.HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
            }
            foreach (Match m in Regex.Matches(page, "<input[^>]*>"))
            {
                string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLowerInvariant();
                if (name == null || type == "submit" || type == "image" || type == "button" || type == "file") continue;
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
                fields[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(page, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var o = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"");
                if (!o.Success) o = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (o.Success) fields[System.Web.HttpUtility.HtmlDecode(m.Groups[1].Value)] = System.Web.HttpUtility.HtmlDecode(o.Groups[1].Value);
            }
            foreach (Match m in Regex.Matches(page, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                fields[System.Web.HttpUtility.HtmlDecode(m.Groups[1].Value)] = System.Web.HttpUtility.HtmlDecode(m.Groups[2].Value);
            return fields;
        }
    }
}

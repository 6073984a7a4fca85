using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace CALDETEC.Tests
{
	/// <summary>Uses the site as a browser does: keeps the session cookie, follows redirects, and posts a
	/// Web Forms page back with the fields its last answer holds (view state included), changed as given.</summary>
	public sealed class Browser
	{
		readonly string baseUrl;
		CookieContainer cookies = new CookieContainer();
		public string Url { get; private set; }
		public string Html { get; private set; }
		public int Status { get; private set; }

		public Browser(string baseUrl)
		{
			this.baseUrl = baseUrl.TrimEnd('/') + "/";
		}

		/// <summary>A browser for a frame of this page: the same session, a document of its own.</summary>
		public Browser Frame()
		{
			Browser frame = new Browser(baseUrl);
			frame.cookies = cookies;
			return frame;
		}

		public string Get(string path)
		{
			return Send(new Uri(new Uri(baseUrl), path), null, null);
		}

		/// <summary>Posts the page's form back: its fields as the last answer holds them, then <paramref name="fields"/>
		/// (a name with a null value is left out), and the pressed button (name=value) or __EVENTTARGET for a link button;
		/// <paramref name="files"/> gives a file box its file as "name\ncontent".</summary>
		public string Post(IDictionary<string, string> fields, string button = null, string eventTarget = null, IDictionary<string, string> files = null)
		{
			Dictionary<string, string> form = Fields(Html);
			foreach (KeyValuePair<string, string> f in fields)
			{
				if (f.Value == null) form.Remove(f.Key);
				else form[f.Key] = f.Value;
			}
			if (eventTarget != null)
			{
				form["__EVENTTARGET"] = eventTarget;
				form["__EVENTARGUMENT"] = "";
			}
			if (button != null)
			{
				Match tag = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(button) + "\"[^>]*>");
				if (Regex.IsMatch(tag.Value, "type=\"image\"", RegexOptions.IgnoreCase)) { form[button + ".x"] = "1"; form[button + ".y"] = "1"; }
				else form[button] = Attr(tag.Value, "value") ?? "";
			}
			Match action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			Uri target = action.Success ? new Uri(new Uri(Url), WebUtility.HtmlDecode(action.Groups[1].Value)) : new Uri(Url);
			if (!Regex.IsMatch(Html, "<form[^>]*multipart/form-data", RegexOptions.IgnoreCase))
				return Send(target, string.Join("&", form.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))), null);
			// A form with a file box goes as multipart/form-data, each file box with its file (name, then content), or empty.
			string boundary = "----adm" + Guid.NewGuid().ToString("N");
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> f in form)
				sb.Append("--").Append(boundary).Append("\r\nContent-Disposition: form-data; name=\"").Append(f.Key).Append("\"\r\n\r\n").Append(f.Value).Append("\r\n");
			foreach (Match input in Regex.Matches(Html, "<input\\b[^>]*type=\"file\"[^>]*>", RegexOptions.IgnoreCase))
			{
				string name = Attr(input.Value, "name");
				string file = null;
				if (files != null) files.TryGetValue(name, out file);
				string[] parts = file == null ? new[] { "", "" } : file.Split(new[] { '\n' }, 2);
				sb.Append("--").Append(boundary).Append("\r\nContent-Disposition: form-data; name=\"").Append(name).Append("\"; filename=\"").Append(parts[0])
					.Append("\"\r\nContent-Type: application/octet-stream\r\n\r\n").Append(parts[1]).Append("\r\n");
			}
			sb.Append("--").Append(boundary).Append("--\r\n");
			return Send(target, sb.ToString(), "multipart/form-data; boundary=" + boundary);
		}

		/// <summary>The rows of the grid (table) of the given id, each the text of its cells.</summary>
		public List<string[]> Grid(string id)
		{
			Match table = Regex.Match(Html, "<table[^>]*id=\"" + Regex.Escape(id) + "\".*?</table>", RegexOptions.Singleline);
			List<string[]> rows = new List<string[]>();
			foreach (Match tr in Regex.Matches(table.Value, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
				rows.Add(Regex.Matches(tr.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
					.Select(td => WebUtility.HtmlDecode(Regex.Replace(td.Groups[1].Value, "<[^>]+>", "")).Trim()).ToArray());
			return rows;
		}

		/// <summary>The value the page holds in the field of the given name.</summary>
		public string Field(string name)
		{
			string v;
			return Fields(Html).TryGetValue(name, out v) ? v : null;
		}

		/// <summary>The name (or the postback target of a link button) of the control whose id ends with <paramref name="id"/> (controls inside grids get prefixes).</summary>
		public string Name(string id)
		{
			Match m = Regex.Match(Html, "(?:name=\"|__doPostBack\\(&#39;|__doPostBack\\(')([^\"'&]*\\$" + Regex.Escape(id) + "|" + Regex.Escape(id) + ")[\"'&]");
			if (!m.Success) throw new InvalidOperationException(id + " is not on " + Url);
			return m.Groups[1].Value;
		}

		/// <summary>What a user finds by <paramref name="words"/> on the page: the name (or the postback target) of the image
		/// button, button or link button that shows them, or the address of the link that reads them.</summary>
		public string Shown(string words)
		{
			foreach (Match tag in Regex.Matches(Html, "<input\\b[^>]*>|<a\\b([^>]*)>(.*?)</a>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
			{
				string shown = tag.Value.StartsWith("<a", StringComparison.OrdinalIgnoreCase)
					? WebUtility.HtmlDecode(Regex.Replace(tag.Groups[2].Value, "<[^>]+>", "")).Trim()
					: WebUtility.HtmlDecode(Attr(tag.Value, Regex.IsMatch(tag.Value, "type=\"image\"", RegexOptions.IgnoreCase) ? "alt" : "value") ?? "");
				if (shown != words) continue;
				Match target = Regex.Match(tag.Value, "__doPostBack\\((?:&#39;|')([^'&]*)");
				if (target.Success) return target.Groups[1].Value;
				return tag.Groups[1].Success ? WebUtility.HtmlDecode(Attr(tag.Groups[1].Value, "href")) : Attr(tag.Value, "name");
			}
			throw new InvalidOperationException("nothing shows " + words + " on " + Url);
		}

		/// <summary>What a user finds by the name a page gives a field (the text right before it): the field's name, for
		/// a radio or check box list the name of its first box.</summary>
		public string Named(string words)
		{
			foreach (Match m in Regex.Matches(Html, "([^<>]*)<(input|select|textarea|table|span)\\b[^>]*>", RegexOptions.IgnoreCase))
			{
				if (WebUtility.HtmlDecode(m.Groups[1].Value).Trim() != words) continue;
				string field = m.Value.Substring(m.Groups[1].Length);
				if (Regex.IsMatch(m.Groups[2].Value, "^(table|span)$", RegexOptions.IgnoreCase))
					field = Regex.Match(Html.Substring(m.Index + m.Length), "<input\\b[^>]*>", RegexOptions.IgnoreCase).Value;
				return Attr(field, "name");
			}
			throw new InvalidOperationException("no field is named " + words + " on " + Url);
		}

		string Send(Uri uri, string body, string contentType)
		{
			for (int hop = 0; hop < 10; hop++)
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
				request.CookieContainer = cookies;
				request.AllowAutoRedirect = false;
				request.Timeout = 300000;
				if (body != null)
				{
					request.Method = "POST";
					request.ContentType = contentType ?? "application/x-www-form-urlencoded";
					byte[] bytes = Encoding.UTF8.GetBytes(body);
					using (Stream s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);
				}
				HttpWebResponse response;
				try { response = (HttpWebResponse)request.GetResponse(); }
				catch (WebException e) when (e.Response is HttpWebResponse) { response = (HttpWebResponse)e.Response; }
				using (response)
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					Status = (int)response.StatusCode;
					Url = uri.ToString();
					Html = reader.ReadToEnd();
					if (Status >= 300 && Status < 400 && response.Headers["Location"] != null)
					{
						// the server writes the address's characters as UTF-8 bytes, which the header gives back one a byte
						uri = new Uri(uri, Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(response.Headers["Location"])));
						body = null;
						contentType = null;
						continue;
					}
					return Html;
				}
			}
			throw new InvalidOperationException("too many redirects from " + uri);
		}

		/// <summary>The fields a browser sends with the page's form: inputs (checked ones only for check boxes and
		/// radio buttons; no buttons), the selected option of each list, text areas.</summary>
		public static Dictionary<string, string> Fields(string html)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (Match input in Regex.Matches(html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
			{
				string tag = input.Value;
				string name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
				if (name == null || type == "submit" || type == "image" || type == "button" || type == "file" || type == "reset") continue;
				if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, "\\bchecked\\b", RegexOptions.IgnoreCase)) continue;
				form[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type == "checkbox" ? "on" : ""));
			}
			foreach (Match select in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				string name = Attr(select.Groups[1].Value, "name");
				if (name == null) continue;
				MatchCollection options = Regex.Matches(select.Groups[2].Value, "<option\\b([^>]*)>", RegexOptions.IgnoreCase);
				Match chosen = options.Cast<Match>().FirstOrDefault(o => Regex.IsMatch(o.Groups[1].Value, "\\bselected\\b", RegexOptions.IgnoreCase))
					?? options.Cast<Match>().FirstOrDefault();
				if (chosen != null) form[name] = WebUtility.HtmlDecode(Attr(chosen.Groups[1].Value, "value") ?? "");
			}
			foreach (Match area in Regex.Matches(html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				string name = Attr(area.Groups[1].Value, "name");
				if (name != null) form[name] = WebUtility.HtmlDecode(area.Groups[2].Value);
			}
			return form;
		}

		static string Attr(string tag, string name)
		{
			Match m = Regex.Match(tag, "\\b" + name + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", RegexOptions.IgnoreCase);
			return m.Success ? (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
		}
	}
}

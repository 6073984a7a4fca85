// Stand-in for the outside AJAX library AjaxPro, written from the pages that use it: they call
// AjaxPro.Utility.RegisterTypeForAjax(typeof(Page)) while loading and mark public instance methods
// with [AjaxPro.AjaxMethod], which the page's script calls from the browser.
//
// RegisterTypeForAjax writes two script tags into the page: ajaxpro/core.ashx (the caller) and
// ajaxpro/<Namespace.Type>,<Assembly>.ashx (a proxy with one function per [AjaxMethod]). The proxy
// is named after the type: Web.zksignin.GetUserAsHospital(UserName[, callback]). Without a callback
// the call is synchronous and returns {value, error}; with one the callback gets that object.
// AjaxHandlerFactory, registered in web.config for ajaxpro/*.ashx, answers both: GET gives the
// script, POST (method name in the X-AjaxPro-Method header, the arguments as a JSON object by
// parameter name) creates the type, calls the method by reflection and returns {"value":...,
// "error":null} or {"value":null,"error":{"Message":...,"Type":...}} as JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace AjaxPro
{
	/// <summary>
	/// This stub's attribute takes no arguments and has no properties. The library's attribute can
	/// take an HttpSessionStateRequirement, as in
	/// [AjaxMethod(HttpSessionStateRequirement.ReadWrite)], so a page that passes one will not
	/// compile against this stub.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public sealed class AjaxMethodAttribute : Attribute
	{
	}

	public static class Utility
	{
		/// <summary>Folder (under the application) whose *.ashx the handler answers.</summary>
		public const string HandlerFolder = "ajaxpro";

		/// <summary>Adds the script tags for the type's proxy to the page being processed.</summary>
		public static void RegisterTypeForAjax(Type type)
		{
			HttpContext context = HttpContext.Current;
			Page page = context == null ? null : context.Handler as Page;
			if (page == null)
				throw new InvalidOperationException("RegisterTypeForAjax is called while a page is processed.");
			RegisterTypeForAjax(type, page);
		}

		public static void RegisterTypeForAjax(Type type, Page page)
		{
			string root = HandlerRoot(page.Request.ApplicationPath);
			// Only core.ashx and the type's proxy are included here. The library also adds its
			// prototype.ashx and converter.ashx scripts, so browser code that relies on those
			// finds nothing.
			page.ClientScript.RegisterClientScriptInclude(typeof(Utility), "AjaxPro.core", root + "core.ashx");
			page.ClientScript.RegisterClientScriptInclude(typeof(Utility), "AjaxPro." + type.FullName,
				root + HttpUtility.UrlPathEncode(TypeKey(type)) + ".ashx");
		}

		internal static string HandlerRoot(string applicationPath)
		{
			return (applicationPath ?? "/").TrimEnd('/') + "/" + HandlerFolder + "/";
		}

		/// <summary>"Namespace.Type,Assembly": the name a type's handler URL carries.</summary>
		internal static string TypeKey(Type type)
		{
			return type.FullName + "," + type.Assembly.GetName().Name;
		}
	}

	/// <summary>Answers ajaxpro/core.ashx and ajaxpro/&lt;type&gt;,&lt;assembly&gt;.ashx.</summary>
	public class AjaxHandlerFactory : IHttpHandlerFactory
	{
		public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
		{
			// url: the virtual path of the request, e.g. /ajaxpro/Web.zksignin,Community.ashx
			string path = (url ?? context.Request.FilePath).Split('?')[0];
			string name = HttpUtility.UrlDecode(Path.GetFileNameWithoutExtension(path));
			if (string.Equals(name, "core", StringComparison.OrdinalIgnoreCase))
				return new AjaxCoreScriptHandler();
			Type type = Type.GetType(name, false, true);
			if (type == null || AjaxTypeHandler.AjaxMethods(type).Count == 0)
				throw new HttpException(404, "No type with AJAX methods: " + name);
			return new AjaxTypeHandler(type);
		}

		public void ReleaseHandler(IHttpHandler handler)
		{
		}
	}

	internal class AjaxCoreScriptHandler : IHttpHandler
	{
		internal const string Script =
@"var AjaxPro = window.AjaxPro || {};
AjaxPro.ns = function (name) {
	var o = window, parts = name.split('.');
	for (var i = 0; i < parts.length; i++) o = o[parts[i]] = o[parts[i]] || {};
	return o;
};
AjaxPro.invoke = function (url, method, args, callback) {
	var x = new XMLHttpRequest(), async = typeof callback == 'function';
	x.open('POST', url, async);
	x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
	x.setRequestHeader('X-AjaxPro-Method', method);
	var result = function () {
		try { return JSON.parse(x.responseText); }
		catch (e) { return { value: null, error: { Message: x.status + ' ' + x.statusText, Type: 'HttpError' } }; }
	};
	if (async) x.onreadystatechange = function () { if (x.readyState == 4) callback(result()); };
	x.send(JSON.stringify(args));
	return async ? null : result();
};
";

		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentType = "text/javascript; charset=utf-8";
			context.Response.ContentEncoding = Encoding.UTF8;
			context.Response.Write(Script);
		}
	}

	/// <summary>Serves the proxy script of one type and runs its [AjaxMethod] methods.</summary>
	public class AjaxTypeHandler : IHttpHandler, IRequiresSessionState
	{
		/// <summary>
		/// This handler always requires read-write session state, for every method. The library
		/// gives a call session access only when its AjaxMethod attribute asks for it.
		/// </summary>
		public const string MethodHeader = "X-AjaxPro-Method";

		private readonly Type type;

		public AjaxTypeHandler(Type type)
		{
			this.type = type;
		}

		public bool IsReusable
		{
			get { return false; }
		}

		internal static Dictionary<string, MethodInfo> AjaxMethods(Type type)
		{
			Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
				if (m.IsDefined(typeof(AjaxMethodAttribute), true))
					methods[m.Name] = m;
			return methods;
		}

		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentEncoding = Encoding.UTF8;
			if (context.Request.HttpMethod == "POST")
			{
				string body;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					body = reader.ReadToEnd();
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.Write(Invoke(context.Request.Headers[MethodHeader], body));
			}
			else
			{
				context.Response.ContentType = "text/javascript; charset=utf-8";
				context.Response.Write(ProxyScript(Utility.HandlerRoot(context.Request.ApplicationPath)));
			}
		}

		/// <summary>The browser's proxy: one function per [AjaxMethod], on an object named after the type.</summary>
		public string ProxyScript(string handlerRoot)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("(function () {\n");
			sb.Append("var c = AjaxPro.ns(").Append(Json.Write(type.FullName.Replace('+', '.'))).Append(");\n");
			sb.Append("var u = ").Append(Json.Write(handlerRoot + Utility.TypeKey(type) + ".ashx")).Append(";\n");
			foreach (MethodInfo m in AjaxMethods(type).Values)
			{
				List<string> names = new List<string>();
				List<string> pairs = new List<string>();
				foreach (ParameterInfo p in m.GetParameters())
				{
					names.Add(p.Name);
					pairs.Add(Json.Write(p.Name) + ": " + p.Name);
				}
				names.Add("callback");
				sb.Append("c.").Append(m.Name).Append(" = function (").Append(string.Join(", ", names.ToArray()))
					.Append(") { return AjaxPro.invoke(u, ").Append(Json.Write(m.Name)).Append(", {")
					.Append(string.Join(", ", pairs.ToArray())).Append("}, callback); };\n");
			}
			sb.Append("})();\n");
			return sb.ToString();
		}

		/// <summary>Calls the named [AjaxMethod] with the arguments of a JSON object; returns the JSON answer.</summary>
		public string Invoke(string methodName, string body)
		{
			Dictionary<string, object> answer = new Dictionary<string, object>();
			try
			{
				MethodInfo method;
				if (methodName == null || !AjaxMethods(type).TryGetValue(methodName, out method))
					throw new MissingMethodException(type.FullName, methodName ?? "");
				IDictionary<string, object> given = string.IsNullOrEmpty(body) ? null
					: Json.Read(body) as IDictionary<string, object>;
				ParameterInfo[] parameters = method.GetParameters();
				object[] args = new object[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					Type t = parameters[i].ParameterType;
					object value;
					if (given != null && given.TryGetValue(parameters[i].Name, out value) && value != null)
						args[i] = Json.ConvertTo(value, t);
					else
						args[i] = t.IsValueType ? Activator.CreateInstance(t) : null;
				}
				object target = method.IsStatic ? null : Activator.CreateInstance(type);
				answer["value"] = method.Invoke(target, args);
				answer["error"] = null;
			}
			catch (Exception ex)
			{
				Exception e = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
				Dictionary<string, object> error = new Dictionary<string, object>();
				error["Message"] = e.Message;
				error["Type"] = e.GetType().FullName;
				answer["value"] = null;
				answer["error"] = error;
			}
			return Json.Write(answer);
		}
	}

	/// <summary>The JSON of the calls: writes answers, reads arguments.</summary>
	internal static class Json
	{
		public static string Write(object value)
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, value);
			return sb.ToString();
		}

		private static void Write(StringBuilder sb, object value)
		{
			if (value == null || value is DBNull)
				sb.Append("null");
			else if (value is string || value is char || value is Guid)
				WriteString(sb, value.ToString());
			else if (value is bool)
				sb.Append((bool)value ? "true" : "false");
			else if (value is DateTime)
				WriteString(sb, ((DateTime)value).ToString("s", CultureInfo.InvariantCulture));
			else if (value is Enum)
				WriteString(sb, value.ToString());
			else if (value is IConvertible)
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			else if (value is IDictionary)
			{
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry e in (IDictionary)value)
				{
					if (!first)
						sb.Append(',');
					first = false;
					WriteString(sb, Convert.ToString(e.Key, CultureInfo.InvariantCulture));
					sb.Append(':');
					Write(sb, e.Value);
				}
				sb.Append('}');
			}
			else if (value is IEnumerable)
			{
				sb.Append('[');
				bool first = true;
				foreach (object item in (IEnumerable)value)
				{
					if (!first)
						sb.Append(',');
					first = false;
					Write(sb, item);
				}
				sb.Append(']');
			}
			else
			{
				Dictionary<string, object> fields = new Dictionary<string, object>();
				foreach (PropertyInfo p in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
					if (p.CanRead && p.GetIndexParameters().Length == 0)
						fields[p.Name] = p.GetValue(value, null);
				Write(sb, fields);
			}
		}

		private static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						// '<' and '>' escaped too, so an answer never closes a script element.
						if (c < ' ' || c == '<' || c == '>' || c == '\u2028' || c == '\u2029')
							sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
						else
							sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		/// <summary>Reads a JSON text: objects as dictionaries, arrays as lists, numbers as decimal.</summary>
		public static object Read(string text)
		{
			int i = 0;
			object value = ReadValue(text, ref i);
			SkipSpace(text, ref i);
			if (i != text.Length)
				throw new FormatException("Text after the JSON value at " + i);
			return value;
		}

		private static void SkipSpace(string t, ref int i)
		{
			while (i < t.Length && char.IsWhiteSpace(t[i]))
				i++;
		}

		private static object ReadValue(string t, ref int i)
		{
			SkipSpace(t, ref i);
			if (i >= t.Length)
				throw new FormatException("JSON ends too early");
			char c = t[i];
			if (c == '{')
			{
				Dictionary<string, object> obj = new Dictionary<string, object>();
				i++;
				SkipSpace(t, ref i);
				if (i < t.Length && t[i] == '}')
				{
					i++;
					return obj;
				}
				while (true)
				{
					SkipSpace(t, ref i);
					if (i >= t.Length || t[i] != '"')
						throw new FormatException("Name expected at " + i);
					string name = ReadString(t, ref i);
					SkipSpace(t, ref i);
					Expect(t, ref i, ':');
					obj[name] = ReadValue(t, ref i);
					SkipSpace(t, ref i);
					if (i < t.Length && t[i] == ',')
					{
						i++;
						continue;
					}
					Expect(t, ref i, '}');
					return obj;
				}
			}
			if (c == '[')
			{
				List<object> list = new List<object>();
				i++;
				SkipSpace(t, ref i);
				if (i < t.Length && t[i] == ']')
				{
					i++;
					return list;
				}
				while (true)
				{
					list.Add(ReadValue(t, ref i));
					SkipSpace(t, ref i);
					if (i < t.Length && t[i] == ',')
					{
						i++;
						continue;
					}
					Expect(t, ref i, ']');
					return list;
				}
			}
			if (c == '"')
				return ReadString(t, ref i);
			if (string.CompareOrdinal(t, i, "true", 0, 4) == 0) { i += 4; return true; }
			if (string.CompareOrdinal(t, i, "false", 0, 5) == 0) { i += 5; return false; }
			if (string.CompareOrdinal(t, i, "null", 0, 4) == 0) { i += 4; return null; }
			int start = i;
			while (i < t.Length && "+-0123456789.eE".IndexOf(t[i]) >= 0)
				i++;
			if (i == start)
				throw new FormatException("Unexpected '" + c + "' at " + i);
			return decimal.Parse(t.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		private static void Expect(string t, ref int i, char c)
		{
			if (i >= t.Length || t[i] != c)
				throw new FormatException("'" + c + "' expected at " + i);
			i++;
		}

		private static string ReadString(string t, ref int i)
		{
			StringBuilder sb = new StringBuilder();
			i++;
			while (i < t.Length && t[i] != '"')
			{
				char c = t[i++];
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (i >= t.Length)
					break;
				char e = t[i++];
				switch (e)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						sb.Append((char)int.Parse(t.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						i += 4;
						break;
					default: sb.Append(e); break;
				}
			}
			Expect(t, ref i, '"');
			return sb.ToString();
		}

		/// <summary>A value read from JSON as the type of a method's parameter.</summary>
		public static object ConvertTo(object value, Type type)
		{
			Type t = Nullable.GetUnderlyingType(type) ?? type;
			if (value == null || t.IsInstanceOfType(value))
				return value;
			if (t == typeof(string))
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			if (t.IsEnum)
				return Enum.Parse(t, Convert.ToString(value, CultureInfo.InvariantCulture), true);
			if (t == typeof(Guid))
				return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
			if (t.IsArray && value is IList)
			{
				IList items = (IList)value;
				Array array = Array.CreateInstance(t.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++)
					array.SetValue(ConvertTo(items[i], t.GetElementType()), i);
				return array;
			}
			return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
		}
	}
}

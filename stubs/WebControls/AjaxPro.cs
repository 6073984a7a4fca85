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
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;

namespace AjaxPro
{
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
			string name = HttpUtility.UrlDecode(Path.GetFileNameWithoutExtension(context.Request.FilePath));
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
			JavaScriptSerializer json = new JavaScriptSerializer();
			StringBuilder sb = new StringBuilder();
			sb.Append("(function () {\n");
			sb.Append("var c = AjaxPro.ns(").Append(json.Serialize(type.FullName.Replace('+', '.'))).Append(");\n");
			sb.Append("var u = ").Append(json.Serialize(handlerRoot + Utility.TypeKey(type) + ".ashx")).Append(";\n");
			foreach (MethodInfo m in AjaxMethods(type).Values)
			{
				List<string> names = new List<string>();
				List<string> pairs = new List<string>();
				foreach (ParameterInfo p in m.GetParameters())
				{
					names.Add(p.Name);
					pairs.Add(json.Serialize(p.Name) + ": " + p.Name);
				}
				names.Add("callback");
				sb.Append("c.").Append(m.Name).Append(" = function (").Append(string.Join(", ", names.ToArray()))
					.Append(") { return AjaxPro.invoke(u, ").Append(json.Serialize(m.Name)).Append(", {")
					.Append(string.Join(", ", pairs.ToArray())).Append("}, callback); };\n");
			}
			sb.Append("})();\n");
			return sb.ToString();
		}

		/// <summary>Calls the named [AjaxMethod] with the arguments of a JSON object; returns the JSON answer.</summary>
		public string Invoke(string methodName, string body)
		{
			JavaScriptSerializer json = new JavaScriptSerializer();
			Dictionary<string, object> answer = new Dictionary<string, object>();
			try
			{
				MethodInfo method;
				if (methodName == null || !AjaxMethods(type).TryGetValue(methodName, out method))
					throw new MissingMethodException(type.FullName, methodName ?? "");
				IDictionary<string, object> given = string.IsNullOrEmpty(body) ? null
					: json.DeserializeObject(body) as IDictionary<string, object>;
				ParameterInfo[] parameters = method.GetParameters();
				object[] args = new object[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					Type t = parameters[i].ParameterType;
					object value;
					if (given != null && given.TryGetValue(parameters[i].Name, out value) && value != null)
						args[i] = json.ConvertToType(value, t);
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
			return json.Serialize(answer);
		}
	}
}

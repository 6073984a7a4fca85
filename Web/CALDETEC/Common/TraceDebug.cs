/*
 * Filters log messages by level and writes them to System.Diagnostics.Trace. Every overload ends
 * in the four-string nWriteLog, which compares the level with nMinLevel, formats one line and
 * returns 1 if it wrote the line or 0 if it skipped it. The object overloads first turn details
 * into text through reflection in sDescribe. The nested constant classes supply the level codes
 * that callers pass.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Text;

namespace CALDETEC.Common.Debug
{
	/// <summary>
	/// The trace log of the pages and layers: nWriteLog(level, module, function, message).
	/// A message is written when its level reaches the "DebugLevel" key of web.config (default 0: all).
	/// </summary>
	public partial class TraceDebug
	{
		public static int nWriteLog(int nLevel, string sMessage)
		{
			return nWriteLog(nLevel, "", "", sMessage);
		}

		public static int nWriteLog(int nLevel, string sModule, string sFunction)
		{
			return nWriteLog(nLevel, sModule, sFunction, "");
		}

		public static int nWriteLog(string sModule, string sMessage)
		{
			return nWriteLog(0, sModule, "", sMessage);
		}

		public static int nWriteLog(int nLevel, string sModule, string sFunction, string sMessage)
		{
			// The threshold is read from config on every call; with DebugLevel 2, for example,
			// level 0 and 1 messages return 0 and nothing is written.
			if (nLevel < nMinLevel())
				return 0;
			string sLine = sFormat(nLevel, sModule, sFunction, sMessage);
			System.Diagnostics.Trace.WriteLine(sLine);
			return 1;
		}

		public static int nWriteLog(int nLevel, string sModule, string sFunction, string[] sValues)
		{
			// A null array logs an empty message; {"a","b"} is logged as "a,b".
			return nWriteLog(nLevel, sModule, sFunction, sValues == null ? "" : string.Join(",", sValues));
		}

		/// <summary>Writes the fields of each detail of an array (or of one detail).</summary>
		public static int nWriteLog(int nLevel, string sModule, string sFunction, object oDetails, Type type)
		{
			// The level is also checked here so that sDescribe's reflection is skipped for
			// messages that would be dropped anyway.
			if (nLevel < nMinLevel())
				return 0;
			return nWriteLog(nLevel, sModule, sFunction, sDescribe(oDetails, type));
		}

		public static int nWriteLog(string sLevel, string sModule, string sFunction, object oDetails, Type type)
		{
			int nLevel;
			// TryParse leaves 0 when the text is not a number, so such calls log at level 0.
			int.TryParse(sLevel, out nLevel);
			return nWriteLog(nLevel, sModule, sFunction, oDetails, type);
		}

		public static string sFormat(int nLevel, string sModule, string sFunction, string sMessage)
		{
			// Gives the local time to the second, the level in brackets, module, function, a
			// colon, then the message.
			return string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2} {3}: {4}", DateTime.Now, nLevel, sModule, sFunction, sMessage);
		}

		public static string sDescribe(object oDetails, Type type)
		{
			if (oDetails == null)
				return "(null)";
			// A single detail is wrapped into a one-element array so that single details and
			// arrays share the loop below.
			Array arr = oDetails as Array;
			if (arr == null)
				arr = new object[] { oDetails };
			StringBuilder sb = new StringBuilder();
			// The header gives the count and the type name, e.g. "2 x WaitSignItemDetail"; type is
			// used only for this name, and members are read from each element's own runtime type.
			sb.Append(arr.Length).Append(" x ").Append(type == null ? "" : type.Name);
			foreach (object o in arr)
			{
				sb.Append(" {");
				if (o != null)
				{
					// Indexers are skipped because GetValue with no index arguments would throw
					// for them.
					foreach (PropertyInfo p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
						if (p.GetIndexParameters().Length == 0)
							sb.Append(p.Name).Append('=').Append(p.GetValue(o, null)).Append(';');
					// Public fields follow the properties, and a null element shows as "{}".
					foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						sb.Append(f.Name).Append('=').Append(f.GetValue(o)).Append(';');
				}
				sb.Append('}');
			}
			return sb.ToString();
		}

		/// <summary>The level codes the callers pass as the first argument.</summary>
		public static class TDLevel { public const int TRACE = 0; }
		/// <summary>
		/// All these codes are 0 except SystemMng_Error, AppDebug, AppWarning and nLogAbort, so
		/// under the default threshold of 0 every one of them is written.
		/// </summary>
		public static class TraceLevel { public const int TRACE_INFO = 0; }
		public static class Node { public const int nLog = 0; }
		public static class MessageType { public const int Information = 0; }
		public static class OwnerID { public const int System = 0; }
		public static class EventID { public const int SystemMng = 0; public const int SystemMng_Error = 4; }
		public static class enumLogFlag { public const int AppTrace = 0; public const int AppDebug = 1; public const int AppWarning = 2; }
		public static class nLogLebel { public const int nLogPrompt = 0; public const int nLogAbort = 4; }

		static int nMinLevel()
		{
			int n;
			// A missing or non-numeric DebugLevel gives 0, which lets every non-negative level
			// through.
			return int.TryParse(ConfigurationSettings.AppSettings["DebugLevel"], out n) ? n : 0;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace CALDETEC.Common
{
	/// <summary>
	/// Turns an array of detail objects into a DataTable for binding: one text column per public property or
	/// field of the detail type, one row per element. The columns are text as the pages use them: they write a
	/// caption into a code column (dr["nAccountSetStatus"] = "有效") and read codes back as strings.
	/// </summary>
	public class ArraryToDataTable
	{
		public static DataTable rConvertArraryToDataTable(object[] rDetails, Type type)
		{
			return rConvert(rDetails, type, null, null);
		}

		/// <summary>As above; the date columns named in sDateTimeCols are written in a date format
		/// (1: date and time, 2: date, 3: time), empty for no date.</summary>
		public static DataTable rConvertArraryToDataTable(object[] rDetails, Type type, int nDateFormat, string[] sDateTimeCols)
		{
			string sFormat = nDateFormat == 2 ? "yyyy-MM-dd" : nDateFormat == 3 ? "HH:mm:ss" : "yyyy-MM-dd HH:mm:ss";
			return rConvert(rDetails, type, sFormat, sDateTimeCols ?? new string[0]);
		}

		static DataTable rConvert(object[] rDetails, Type type, string sDateFormat, string[] sDateTimeCols)
		{
			DataTable dt = new DataTable(type.Name);
			List<MemberInfo> members = new List<MemberInfo>();
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.GetIndexParameters().Length == 0)
					members.Add(p);
			members.AddRange(type.GetFields(BindingFlags.Public | BindingFlags.Instance));
			foreach (MemberInfo m in members)
				dt.Columns.Add(m.Name, typeof(string));
			if (rDetails == null)
				return dt;
			foreach (object o in rDetails)
			{
				if (o == null)
					continue;
				DataRow row = dt.NewRow();
				foreach (MemberInfo m in members)
				{
					object value = m is PropertyInfo ? ((PropertyInfo)m).GetValue(o, null) : ((FieldInfo)m).GetValue(o);
					if (sDateTimeCols != null && Array.IndexOf(sDateTimeCols, m.Name) >= 0)
						row[m.Name] = value is DateTime && (DateTime)value != DateTime.MinValue ? ((DateTime)value).ToString(sDateFormat) : "";
					else
						row[m.Name] = value == null ? (object)DBNull.Value : Convert.ToString(value);
				}
				dt.Rows.Add(row);
			}
			return dt;
		}

		public static DataTable rConvertDetailArraryToDataTable(object[] rDetails, Type type)
		{
			return rConvertArraryToDataTable(rDetails, type);
		}
	}
}

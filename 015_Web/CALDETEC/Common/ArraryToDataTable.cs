using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;

namespace CALDETEC.Common
{
	/// <summary>
	/// Turns an array of detail objects into a DataTable for binding: one column per public property or field
	/// of the detail type, one row per element.
	/// </summary>
	public class ArraryToDataTable
	{
		public static DataTable rConvertArraryToDataTable(object[] rDetails, Type type)
		{
			DataTable dt = new DataTable(type.Name);
			PropertyInfo[] props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
			FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
			foreach (PropertyInfo p in props)
				if (p.GetIndexParameters().Length == 0)
					dt.Columns.Add(p.Name, ColumnType(p.PropertyType));
			foreach (FieldInfo f in fields)
				dt.Columns.Add(f.Name, ColumnType(f.FieldType));
			if (rDetails == null)
				return dt;
			foreach (object o in rDetails)
			{
				if (o == null)
					continue;
				DataRow row = dt.NewRow();
				foreach (PropertyInfo p in props)
					if (p.GetIndexParameters().Length == 0)
						row[p.Name] = p.GetValue(o, null) ?? DBNull.Value;
				foreach (FieldInfo f in fields)
					row[f.Name] = f.GetValue(o) ?? DBNull.Value;
				dt.Rows.Add(row);
			}
			return dt;
		}

		/// <summary>As above; the date columns named in sDateTimeCols become text in a date format
		/// (1: date and time, 2: date, 3: time).</summary>
		public static DataTable rConvertArraryToDataTable(object[] rDetails, Type type, int nDateFormat, string[] sDateTimeCols)
		{
			DataTable dt = rConvertArraryToDataTable(rDetails, type);
			string sFormat = nDateFormat == 2 ? "yyyy-MM-dd" : nDateFormat == 3 ? "HH:mm:ss" : "yyyy-MM-dd HH:mm:ss";
			// For display: every column becomes text (the page reads DataBinder.Eval(.., "nDevelopTypeID") as a
			// string), the date columns named in sDateTimeCols in the format asked for.
			foreach (DataColumn col in new List<DataColumn>(dt.Columns.Cast<DataColumn>()))
			{
				if (col.DataType == typeof(string))
					continue;
				string sCol = col.ColumnName;
				bool bDate = sDateTimeCols != null && Array.IndexOf(sDateTimeCols, sCol) >= 0;
				DataColumn text = dt.Columns.Add(sCol + "_text", typeof(string));
				foreach (DataRow row in dt.Rows)
				{
					object o = row[sCol];
					row[text] = !bDate ? Convert.ToString(o) : o is DateTime && (DateTime)o != DateTime.MinValue ? ((DateTime)o).ToString(sFormat) : "";
				}
				int nOrdinal = col.Ordinal;
				dt.Columns.Remove(col);
				text.ColumnName = sCol;
				text.SetOrdinal(nOrdinal);
			}
			return dt;
		}

		public static DataTable rConvertDetailArraryToDataTable(object[] rDetails, Type type)
		{
			return rConvertArraryToDataTable(rDetails, type);
		}

		static Type ColumnType(Type t)
		{
			Type u = Nullable.GetUnderlyingType(t);
			if (u != null)
				return u;
			return t.IsArray ? typeof(object) : t;
		}
	}
}

using System;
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

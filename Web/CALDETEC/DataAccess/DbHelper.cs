using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;

namespace CALDETEC.DataAccess
{
	/// <summary>
	/// The one place where the *DB classes reach SQL Server: the connection string (web.config key
	/// "ConnectionString"), the commands, the SQL the methods build and the mapping of rows to detail objects.
	/// </summary>
	public class DbHelper
	{
		public static string ConnectionString
		{
			get { return ConfigurationSettings.AppSettings["ConnectionString"]; }
		}

		// ---------- running commands ----------

		public static DataSet ExecuteDataSet(string sSql, CommandType type, params SqlParameter[] parameters)
		{
			using (SqlConnection conn = new SqlConnection(ConnectionString))
			using (SqlCommand cmd = NewCommand(conn, sSql, type, parameters))
			{
				DataSet ds = new DataSet();
				new SqlDataAdapter(cmd).Fill(ds);
				return ds;
			}
		}

		public static DataSet ExecuteDataSet(string sSql, params SqlParameter[] parameters)
		{
			return ExecuteDataSet(sSql, CommandType.Text, parameters);
		}

		public static DataTable ExecuteTable(string sSql, CommandType type, params SqlParameter[] parameters)
		{
			DataSet ds = ExecuteDataSet(sSql, type, parameters);
			if (ds.Tables.Count == 0)
				return new DataTable();
			// the table stands alone, as one filled by itself: the pages add it to data sets of their own
			DataTable table = ds.Tables[0];
			ds.Tables.Remove(table);
			return table;
		}

		public static int ExecuteNonQuery(string sSql, CommandType type, params SqlParameter[] parameters)
		{
			using (SqlConnection conn = new SqlConnection(ConnectionString))
			using (SqlCommand cmd = NewCommand(conn, sSql, type, parameters))
			{
				conn.Open();
				int n = cmd.ExecuteNonQuery();
				foreach (SqlParameter p in cmd.Parameters)
					if (p.Direction == ParameterDirection.ReturnValue && p.Value is int)
						return (int)p.Value;
				return n;
			}
		}

		public static object ExecuteScalar(string sSql, CommandType type, params SqlParameter[] parameters)
		{
			using (SqlConnection conn = new SqlConnection(ConnectionString))
			using (SqlCommand cmd = NewCommand(conn, sSql, type, parameters))
			{
				conn.Open();
				object o = cmd.ExecuteScalar();
				return o == DBNull.Value ? null : o;
			}
		}

		static SqlCommand NewCommand(SqlConnection conn, string sSql, CommandType type, SqlParameter[] parameters)
		{
			SqlCommand cmd = new SqlCommand(sSql, conn);
			cmd.CommandType = type;
			if (parameters != null)
				foreach (SqlParameter p in parameters)
					cmd.Parameters.Add(p);
			if (type == CommandType.StoredProcedure)
				cmd.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int)).Direction = ParameterDirection.ReturnValue;
			return cmd;
		}

		// ---------- typed results ----------

		/// <summary>The rows as details; no row gives null, which is how the pages tell "none found".</summary>
		public static T[] Select<T>(string sSql, CommandType type, params SqlParameter[] parameters) where T : new()
		{
			T[] rows = ToDetails<T>(ExecuteTable(sSql, type, parameters));
			return rows.Length > 0 ? rows : null;
		}

		public static T SelectOne<T>(string sSql, CommandType type, params SqlParameter[] parameters) where T : new()
		{
			T[] rows = Select<T>(sSql, type, parameters);
			return rows != null ? rows[0] : default(T);
		}

		public static T Scalar<T>(string sSql, CommandType type, params SqlParameter[] parameters)
		{
			return (T)ConvertTo(ExecuteScalar(sSql, type, parameters), typeof(T));
		}

		/// <summary>The first column of each row.</summary>
		public static T[] Column<T>(string sSql, CommandType type, params SqlParameter[] parameters)
		{
			DataTable dt = ExecuteTable(sSql, type, parameters);
			List<T> list = new List<T>();
			foreach (DataRow row in dt.Rows)
				list.Add((T)ConvertTo(row[0], typeof(T)));
			return list.ToArray();
		}

		/// <summary>Maps each row to a new detail, setting the property or field named as the column.</summary>
		public static T[] ToDetails<T>(DataTable dt) where T : new()
		{
			List<T> list = new List<T>();
			if (dt == null)
				return list.ToArray();
			foreach (DataRow row in dt.Rows)
			{
				T detail = new T();
				object boxed = detail;
				foreach (DataColumn col in dt.Columns)
				{
					object value = row[col];
					PropertyInfo p = typeof(T).GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					// an empty text column reads as "" (the pages call ToString()/Trim() on the texts they show)
					if (value == DBNull.Value && p != null && p.CanWrite && p.PropertyType == typeof(string))
						value = "";
					if (value == DBNull.Value)
						continue;
					if (p != null && p.CanWrite)
					{
						p.SetValue(boxed, ConvertTo(value, p.PropertyType), null);
						continue;
					}
					FieldInfo f = typeof(T).GetField(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					if (f != null)
						f.SetValue(boxed, ConvertTo(value, f.FieldType));
				}
				list.Add((T)boxed);
			}
			return list.ToArray();
		}

		public static object ConvertTo(object value, Type type)
		{
			if (value == null || value == DBNull.Value)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			Type u = Nullable.GetUnderlyingType(type) ?? type;
			if (u == typeof(bool) && value is string)
				return (string)value == "1" || string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase);
			if (u.IsEnum)
				return Enum.ToObject(u, Convert.ToInt32(value));
			if (u == typeof(string))
				return Convert.ToString(value);
			if (value is string && ((string)value).Trim() == "" && u.IsValueType)
				return Activator.CreateInstance(u);
			return Convert.ChangeType(value, u);
		}

		// ---------- parameters ----------

		public static SqlParameter Param(string sName, object value)
		{
			if (!sName.StartsWith("@"))
				sName = "@" + sName;
			if (value is Array && !(value is byte[]))
			{
				List<string> parts = new List<string>();
				foreach (object o in (Array)value)
					parts.Add(Convert.ToString(o));
				value = string.Join(",", parts.ToArray());
			}
			return new SqlParameter(sName, value ?? DBNull.Value);
		}

		public static SqlParameter OutParam(string sName, Type type)
		{
			SqlParameter p = Param(sName, null);
			if (type == typeof(string))
			{
				p.SqlDbType = SqlDbType.NVarChar;
				p.Size = 4000;
			}
			else if (type == typeof(int))
				p.SqlDbType = SqlDbType.Int;
			else if (type == typeof(decimal))
				p.SqlDbType = SqlDbType.Decimal;
			else if (type == typeof(DateTime))
				p.SqlDbType = SqlDbType.DateTime;
			p.Direction = ParameterDirection.Output;
			return p;
		}

		/// <summary>One parameter for each readable property or field of a detail, named after it.</summary>
		public static SqlParameter[] DetailParams(object detail, params string[] sSkip)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			foreach (KeyValuePair<string, object> kv in DetailValues(detail))
				if (Array.IndexOf(sSkip, kv.Key) < 0)
					ps.Add(Param(kv.Key, kv.Value));
			return ps.ToArray();
		}

		/// <summary>Adds the columns of a detail as parameters, leaving out the names already given.</summary>
		public static void AddDetail(List<SqlParameter> ps, object detail)
		{
			foreach (SqlParameter p in DetailParams(detail))
				if (!ps.Exists(delegate(SqlParameter q) { return string.Equals(q.ParameterName, p.ParameterName, StringComparison.OrdinalIgnoreCase); }))
					ps.Add(p);
		}

		public static List<KeyValuePair<string, object>> DetailValues(object detail)
		{
			List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
			if (detail == null)
				return values;
			// a member with a non-public setter is read through a view of joined tables and never written
			foreach (PropertyInfo p in detail.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.CanRead && p.GetIndexParameters().Length == 0 && IsColumnType(p.PropertyType) && !(p.CanWrite && p.GetSetMethod() == null))
					values.Add(new KeyValuePair<string, object>(p.Name, NullDate(p.GetValue(detail, null))));
			foreach (FieldInfo f in detail.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (IsColumnType(f.FieldType))
					values.Add(new KeyValuePair<string, object>(f.Name, NullDate(f.GetValue(detail))));
			return values;
		}

		static object NullDate(object o)
		{
			return o is DateTime && (DateTime)o == DateTime.MinValue ? null : o;
		}

		static bool IsColumnType(Type t)
		{
			t = Nullable.GetUnderlyingType(t) ?? t;
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(byte[]) || t == typeof(Guid);
		}

		/// <summary>Parameters for a stored procedure from the names and values of a method's arguments;
		/// a detail argument gives one parameter per column.</summary>
		public static SqlParameter[] Params(string[] sNames, object[] values)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			for (int i = 0; i < sNames.Length; i++)
			{
				object v = values[i];
				if (v != null && !(v is string) && !(v is Array) && !IsColumnType(v.GetType()))
					AddDetail(ps, v);
				else
					ps.Add(Param(sNames[i], v));
			}
			return ps.ToArray();
		}

		// ---------- SQL the methods build ----------

		/// <summary>select FIELDS from TABLE [where FIELD CONDITION]: the callers give the field list,
		/// the field and its condition text (e.g. "sUserCode", "='x'").</summary>
		public static string BuildSelect(string sTable, string sFields, string sField, string sCondition)
		{
			return BuildSelect(sTable, new string[] { sFields }, new string[] { sField }, new string[] { sCondition });
		}

		public static string BuildSelect(string sTable, string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			StringBuilder sb = new StringBuilder("select ");
			// the callers size their field arrays generously: the entries they leave empty name no field (flowcontrol)
			string sList = sFields == null ? "" : string.Join(",", Array.FindAll(sFields, f => f != null && f.Trim() != "")).Trim();
			sb.Append(sList == "" ? "*" : sList).Append(" from ").Append(sTable);
			string sWhere = BuildWhere(sFieldNames, sConditions);
			if (sWhere != "")
				sb.Append(" where ").Append(sWhere);
			return sb.ToString();
		}

		public static string BuildWhere(string[] sFieldNames, string[] sConditions)
		{
			List<string> parts = new List<string>();
			if (sFieldNames != null)
				for (int i = 0; i < sFieldNames.Length; i++)
				{
					string sName = sFieldNames[i] == null ? "" : sFieldNames[i].Trim();
					string sCond = sConditions != null && i < sConditions.Length && sConditions[i] != null ? sConditions[i].Trim() : "";
					// a bare field without a condition sets none (OpportunityGroup asks "nProjectID" with "")
					if (sCond == "" && (sName == "" || System.Text.RegularExpressions.Regex.IsMatch(sName, @"^\w+$")))
						continue;
					parts.Add((sName + " " + sCond).Trim());
				}
			return string.Join(" and ", parts.ToArray());
		}

		/// <summary>select * from TABLE where C1=@C1 and C2=@C2 ...</summary>
		public static string BuildSelectBy(string sTable, params string[] sColumns)
		{
			StringBuilder sb = new StringBuilder("select * from ").Append(sTable);
			for (int i = 0; i < sColumns.Length; i++)
				sb.Append(i == 0 ? " where " : " and ").Append(sColumns[i]).Append("=@").Append(sColumns[i]);
			return sb.ToString();
		}

		public static string BuildInsert(string sTable, object detail, string sKey)
		{
			List<string> cols = new List<string>();
			foreach (KeyValuePair<string, object> kv in DetailValues(detail))
				if (!string.Equals(kv.Key, sKey, StringComparison.OrdinalIgnoreCase))
					cols.Add(kv.Key);
			return "insert into " + sTable + " (" + string.Join(",", cols.ToArray()) + ") values (@" + string.Join(",@", cols.ToArray()) + "); select cast(scope_identity() as int)";
		}

		public static string BuildUpdate(string sTable, object detail, string sKey)
		{
			List<string> sets = new List<string>();
			foreach (KeyValuePair<string, object> kv in DetailValues(detail))
				if (!string.Equals(kv.Key, sKey, StringComparison.OrdinalIgnoreCase))
					sets.Add(kv.Key + "=@" + kv.Key);
			return "update " + sTable + " set " + string.Join(",", sets.ToArray()) + " where " + sKey + "=@" + sKey;
		}

		public static string BuildDelete(string sTable, params string[] sColumns)
		{
			StringBuilder sb = new StringBuilder("delete from ").Append(sTable);
			for (int i = 0; i < sColumns.Length; i++)
				sb.Append(i == 0 ? " where " : " and ").Append(sColumns[i]).Append("=@").Append(sColumns[i]);
			return sb.ToString();
		}

		/// <summary>The key column of a table: nXxxID for the table Xxxs (Users -> nUserID).</summary>
		public static string KeyOf(string sTable)
		{
			string s = sTable;
			if (s.EndsWith("ies"))
				s = s.Substring(0, s.Length - 3) + "y";
			else if (s.EndsWith("sses") || s.EndsWith("xes"))
				s = s.Substring(0, s.Length - 2);
			else if (s.EndsWith("s") && !s.EndsWith("ss") && !s.EndsWith("us"))
				s = s.Substring(0, s.Length - 1);
			return "n" + s + "ID";
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;

namespace Admissions5.Component
{
	/// <summary>Reads the rows of one table by the caller's condition.</summary>
	public abstract class TableQuery
	{
		protected readonly Comm comm;

		protected TableQuery(Comm comm)
		{
			this.comm = comm;
		}

		/// <summary>The table.</summary>
		public abstract string TableName { get; }

		/// <summary>
		/// The rows that the caller's condition (T-SQL, may be empty) selects, in the caller's
		/// order (may be empty).
		/// </summary>
		public DataSet GetDynamic(string where, string orderBy)
		{
			return comm.GetList(DynamicSql(where, orderBy));
		}

		public string DynamicSql(string where, string orderBy)
		{
			string sql = "select * from " + TableName;
			if (where != null && where.Trim().Length > 0) sql += " where " + where;
			if (orderBy != null && orderBy.Trim().Length > 0) sql += " order by " + orderBy;
			return sql;
		}
	}

	/// <summary>
	/// Reads and writes the rows of one table as data objects (Admissions5.Common.*Data): each
	/// public field of the data class stands for the column of the same name. Values go to SQL
	/// Server as parameters.
	/// </summary>
	public abstract class TableService<T> : TableQuery where T : new()
	{
		protected TableService() : this(new Comm())
		{
		}

		protected TableService(Comm comm) : base(comm)
		{
		}

		/// <summary>The columns that together identify a row.</summary>
		public abstract string[] KeyColumns { get; }

		private static FieldInfo[] Fields
		{
			get { return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance); }
		}

		/// <summary>The row as a data object: each field gets its column's value (text or number); a database null
		/// is "" in a text field (the pages call string methods on the fields of a row that is there), null in a
		/// number.</summary>
		public static T ToData(DataRow row)
		{
			T data = new T();
			if (row == null) return data;
			foreach (FieldInfo f in Fields)
			{
				if (!row.Table.Columns.Contains(f.Name)) continue;
				object v = row[f.Name];
				if (v is DBNull) f.SetValue(data, f.FieldType == typeof(string) ? "" : null);
				else if (f.FieldType == typeof(string)) f.SetValue(data, Text(v));
				else f.SetValue(data, System.Convert.ChangeType(v, Nullable.GetUnderlyingType(f.FieldType) ?? f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
			return data;
		}

		/// <summary>A column value as text; dates as the pages write them (yyyy-MM-dd, with the time when there is one).</summary>
		public static string Text(object value)
		{
			if (value is DateTime)
			{
				DateTime d = (DateTime)value;
				return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			}
			return value.ToString();
		}

		private bool IsKey(string name)
		{
			return Array.Exists(KeyColumns, k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
		}

		private string KeyWhere()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string k in KeyColumns)
			{
				if (sb.Length > 0) sb.Append(" and ");
				sb.Append(k).Append("=@").Append(k);
			}
			return sb.ToString();
		}

		private SqlParameter[] KeyParameters(object[] keys)
		{
			if (keys.Length != KeyColumns.Length)
				throw new ArgumentException(TableName + " is identified by " + string.Join(", ", KeyColumns));
			SqlParameter[] p = new SqlParameter[keys.Length];
			for (int i = 0; i < keys.Length; i++)
				p[i] = new SqlParameter("@" + KeyColumns[i], keys[i] ?? DBNull.Value);
			return p;
		}

		private object[] KeysOf(T data)
		{
			object[] keys = new object[KeyColumns.Length];
			for (int i = 0; i < keys.Length; i++)
				keys[i] = typeof(T).GetField(KeyColumns[i]).GetValue(data);
			return keys;
		}

		/// <summary>The row with these key values, or an empty data object when there is none.</summary>
		protected T Details(params object[] keys)
		{
			SqlCommand cmd = SelectCommand(keys);
			DataSet ds = comm.GetList(cmd.CommandText, ParametersOf(cmd));
			return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 ? ToData(ds.Tables[0].Rows[0]) : new T();
		}

		public SqlCommand SelectCommand(params object[] keys)
		{
			return Comm.BuildCommand(CommandType.Text, "select * from " + TableName + " where " + KeyWhere(), KeyParameters(keys));
		}

		/// <summary>Inserts the row: every field that is set (not null) goes to its column.</summary>
		public SqlCommand InsertCommand(T data)
		{
			List<string> cols = new List<string>();
			List<SqlParameter> ps = new List<SqlParameter>();
			foreach (FieldInfo f in Fields)
			{
				object v = f.GetValue(data);
				if (v == null) continue;
				cols.Add(f.Name);
				ps.Add(new SqlParameter("@" + f.Name, v));
			}
			string sql = "insert into " + TableName + "(" + string.Join(",", cols.ToArray()) + ") values(@" + string.Join(",@", cols.ToArray()) + ")";
			return Comm.BuildCommand(CommandType.Text, sql, ps.ToArray());
		}

		/// <summary>Updates the row of the data's key: every other field that is set goes to its column.</summary>
		public SqlCommand UpdateCommand(T data)
		{
			List<string> sets = new List<string>();
			List<SqlParameter> ps = new List<SqlParameter>(KeyParameters(KeysOf(data)));
			foreach (FieldInfo f in Fields)
			{
				if (IsKey(f.Name)) continue;
				object v = f.GetValue(data);
				if (v == null) continue;
				sets.Add(f.Name + "=@" + f.Name);
				ps.Add(new SqlParameter("@" + f.Name, v));
			}
			if (sets.Count == 0) throw new ArgumentException("Nothing to update in " + TableName);
			string sql = "update " + TableName + " set " + string.Join(",", sets.ToArray()) + " where " + KeyWhere();
			return Comm.BuildCommand(CommandType.Text, sql, ps.ToArray());
		}

		public SqlCommand DeleteCommand(params object[] keys)
		{
			return Comm.BuildCommand(CommandType.Text, "delete from " + TableName + " where " + KeyWhere(), KeyParameters(keys));
		}

		private static SqlParameter[] ParametersOf(SqlCommand cmd)
		{
			SqlParameter[] ps = new SqlParameter[cmd.Parameters.Count];
			cmd.Parameters.CopyTo(ps, 0);
			cmd.Parameters.Clear();
			return ps;
		}

		private int Run(SqlCommand cmd)
		{
			return comm.ExecuteSql(cmd.CommandText, ParametersOf(cmd));
		}

		protected int Insert(T data)
		{
			return Run(InsertCommand(data));
		}

		protected int UpdateRow(T data)
		{
			return Run(UpdateCommand(data));
		}

		protected int DeleteRow(params object[] keys)
		{
			return Run(DeleteCommand(keys));
		}

		/// <summary>Updates the row of the data's key when it is there, else inserts it.</summary>
		protected int Save(T data)
		{
			SqlCommand cmd = Comm.BuildCommand(CommandType.Text, "select count(*) from " + TableName + " where " + KeyWhere(), KeyParameters(KeysOf(data)));
			DataSet ds = comm.GetList(cmd.CommandText, ParametersOf(cmd));
			bool exists = System.Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0;
			return exists ? UpdateRow(data) : Insert(data);
		}
	}
}

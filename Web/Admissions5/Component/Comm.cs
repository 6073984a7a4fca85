using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Admissions5.Component
{
	/// <summary>
	/// The SQL helper of the admissions pages: runs the SQL it is given, as it is, on SQL Server
	/// with the connection string of the web.config key HISSqlConnect.
	/// </summary>
	public class Comm
	{
		/// <summary>The web.config (appSettings) key that holds the connection string.</summary>
		public const string ConnectionKey = "HISSqlConnect";

		private readonly string connectionString;

		public Comm() : this(ReadConnectionString())
		{
		}

		public Comm(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public string ConnectionString
		{
			get { return connectionString; }
		}

		public static string ReadConnectionString()
		{
			ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[ConnectionKey];
			if (setting != null) return setting.ConnectionString;
			return ConfigurationManager.AppSettings[ConnectionKey];
		}

		/// <summary>A new, closed connection to the admissions database.</summary>
		public SqlConnection GetConnection()
		{
			return new SqlConnection(connectionString);
		}

		/// <summary>A new, opened connection; hand it back to CloseConnection.</summary>
		public SqlConnection OpenConnection()
		{
			SqlConnection conn = GetConnection();
			conn.Open();
			return conn;
		}

		public void CloseConnection(SqlConnection conn)
		{
			if (conn != null)
			{
				conn.Close();
				conn.Dispose();
			}
		}

		/// <summary>Opens a connection of its own and begins a transaction on it.</summary>
		public SqlTransaction GetTran()
		{
			return OpenConnection().BeginTransaction();
		}

		/// <summary>The command for the given text and parameters, not yet bound to a connection.</summary>
		public static SqlCommand BuildCommand(CommandType commandType, string commandText, SqlParameter[] parameters)
		{
			SqlCommand cmd = new SqlCommand(commandText);
			cmd.CommandType = commandType;
			if (parameters != null)
			{
				foreach (SqlParameter p in parameters)
				{
					if (p == null) continue;
					if (p.Value == null && (p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput))
						p.Value = DBNull.Value;
					cmd.Parameters.Add(p);
				}
			}
			return cmd;
		}

		/// <summary>Runs a query and returns its result sets.</summary>
		public DataSet GetList(string strSql)
		{
			return Fill(BuildCommand(CommandType.Text, strSql, null));
		}

		/// <summary>Runs a query with parameters and returns its result sets.</summary>
		public DataSet GetList(string strSql, SqlParameter[] parameters)
		{
			return Fill(BuildCommand(CommandType.Text, strSql, parameters));
		}

		/// <summary>Runs a query inside the caller's transaction and returns its result sets.</summary>
		public DataSet GetList(SqlTransaction trans, CommandType commandType, string commandText)
		{
			if (trans == null) throw new ArgumentNullException("trans");
			using (SqlCommand cmd = BuildCommand(commandType, commandText, null))
			using (SqlDataAdapter da = new SqlDataAdapter(cmd))
			{
				cmd.Connection = trans.Connection;
				cmd.Transaction = trans;
				DataSet ds = new DataSet();
				da.Fill(ds);
				return ds;
			}
		}

		/// <summary>Runs a statement; returns the number of rows it touched.</summary>
		public int ExecuteSql(string strSql)
		{
			return ExecuteSql(strSql, null);
		}

		/// <summary>Runs a statement with parameters; returns the number of rows it touched.</summary>
		public int ExecuteSql(string strSql, SqlParameter[] parameters)
		{
			using (SqlConnection conn = GetConnection())
			using (SqlCommand cmd = BuildCommand(CommandType.Text, strSql, parameters))
			{
				cmd.Connection = conn;
				conn.Open();
				int n = cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
				return n;
			}
		}

		/// <summary>Runs a statement inside the caller's transaction.</summary>
		public int ExecuteSql(SqlTransaction trans, CommandType commandType, string commandText)
		{
			return ExecuteNonQuery(trans, commandType, commandText);
		}

		public static int ExecuteNonQuery(SqlTransaction trans, CommandType commandType, string commandText)
		{
			return ExecuteNonQuery(trans, commandType, commandText, null);
		}

		public static int ExecuteNonQuery(SqlTransaction trans, CommandType commandType, string commandText, params SqlParameter[] parameters)
		{
			if (trans == null) throw new ArgumentNullException("trans");
			using (SqlCommand cmd = BuildCommand(commandType, commandText, parameters))
			{
				cmd.Connection = trans.Connection;
				cmd.Transaction = trans;
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The first column of the first row as text, "" when the query gives no row or a database
		/// null: the pages call ToString() on it, lookups of a code that has no row included.
		/// </summary>
		public string ExecuteScalar(string strSql)
		{
			using (SqlConnection conn = GetConnection())
			using (SqlCommand cmd = BuildCommand(CommandType.Text, strSql, null))
			{
				cmd.Connection = conn;
				conn.Open();
				return ScalarText(cmd.ExecuteScalar());
			}
		}

		public static string ScalarText(object value)
		{
			return value == null ? "" : value.ToString();
		}

		/// <summary>Runs a stored procedure with the given parameters and returns its result sets.</summary>
		public DataSet ExecuteStored(string storedProcName, params SqlParameter[] parameters)
		{
			return Fill(BuildCommand(CommandType.StoredProcedure, storedProcName, parameters));
		}

		internal DataSet Fill(SqlCommand cmd)
		{
			using (SqlConnection conn = GetConnection())
			using (cmd)
			using (SqlDataAdapter da = new SqlDataAdapter(cmd))
			{
				cmd.Connection = conn;
				DataSet ds = new DataSet();
				da.Fill(ds);
				cmd.Parameters.Clear();
				return ds;
			}
		}
	}
}

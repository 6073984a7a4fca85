using System.Data;
using System.Data.SqlClient;

namespace Admissions5.Component
{
	/// <summary>
	/// The data-access helper that some registration pages call directly (as DBUtility.SQLHelper):
	/// runs the given SQL on the connection string it is handed.
	/// </summary>
	public class SQLHelper
	{
		/// <summary>The admissions database (web.config key HISSqlConnect).</summary>
		public static string CONN_STRING
		{
			get { return Comm.ReadConnectionString(); }
		}

		public static DataSet ExecuteDataset(string connectionString, string commandText)
		{
			return ExecuteDataset(connectionString, CommandType.Text, commandText, null);
		}

		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] parameters)
		{
			return new Comm(connectionString).Fill(Comm.BuildCommand(commandType, commandText, parameters));
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] parameters)
		{
			Comm comm = new Comm(connectionString);
			using (SqlConnection conn = comm.OpenConnection())
			using (SqlCommand cmd = Comm.BuildCommand(commandType, commandText, parameters))
			{
				cmd.Connection = conn;
				int n = cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
				return n;
			}
		}
	}
}

// The SQL Server helper of the HIS pages and their layers (System.Data.SqlClient): runs a command
// text or stored procedure with its parameters on a connection string.
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public static class SqlHelper
    {
        /// <summary>
        /// Null parameter arrays and null entries are skipped, so callers may pass optional
        /// parameters as null.
        /// </summary>
        private static SqlCommand Command(SqlConnection conn, CommandType type, string text, SqlParameter[] parms)
        {
            SqlCommand cmd = new SqlCommand(text, conn);
            cmd.CommandType = type;
            if (parms != null)
                foreach (SqlParameter p in parms)
                    if (p != null) cmd.Parameters.Add(p);
            return cmd;
        }

        public static DataSet ExecuteDataset(string connectionString, CommandType type, string text, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = Command(conn, type, text, parms))
            {
                DataSet ds = new DataSet();
                // The adapter opens and closes the connection itself, so no Open is called here.
                new SqlDataAdapter(cmd).Fill(ds);
                // Clearing detaches the SqlParameter objects, which can belong to only one
                // command's collection at a time, so the caller can reuse them on another command.
                cmd.Parameters.Clear();
                return ds;
            }
        }

        public static int ExecuteNonQuery(string connectionString, CommandType type, string text, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = Command(conn, type, text, parms))
            {
                conn.Open();
                // Returns the number of rows affected; it is -1 for statements that report no
                // count, such as when SET NOCOUNT is on.
                int n = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return n;
            }
        }

        public static object ExecuteScalar(string connectionString, CommandType type, string text, params SqlParameter[] parms)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = Command(conn, type, text, parms))
            {
                conn.Open();
                // Returns null when the result has no rows, and DBNull.Value when the first column
                // of the first row is NULL.
                object o = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return o;
            }
        }

        /// <summary>A reader that closes its connection when it is closed.</summary>
        public static SqlDataReader ExecuteReader(string connectionString, CommandType type, string text, params SqlParameter[] parms)
        {
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                SqlCommand cmd = Command(conn, type, text, parms);
                conn.Open();
                // The connection stays open after return, and the caller must close the reader to
                // free it. A failure before this returns closes the connection in the catch and
                // rethrows.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                conn.Close();
                throw;
            }
        }
    }
}

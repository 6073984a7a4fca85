// The web shop's data helper (web.Code): commands on the shop's database (web.config appSettings
// ShopConnection) and the tables the DAOs read.
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace web.Code
{
    /// <summary>
    /// Static helpers (Command, Query, Execute, Scalar, Int) each build a command on a new
    /// connection and dispose of that connection once the call ends, so callers never share or open
    /// a connection themselves.
    /// </summary>
    public class DataOperater
    {
        /// <summary>
        /// Read once, when the class is first used; AppSettings gives null for a missing key, and
        /// that null then reaches every new SqlConnection.
        /// </summary>
        public static string ConnectionString = ConfigurationManager.AppSettings["ShopConnection"];

        /// <summary>A command on a new connection of the shop's database.</summary>
        public SqlCommand newCommand(string sql)
        {
            // The connection is returned unopened; passing the command to CreateDataSource
            // disposes it, while any other caller must open and dispose it.
            return new SqlCommand(sql, new SqlConnection(ConnectionString));
        }

        /// <summary>The rows of a command, as a view to bind to a list.</summary>
        public ICollection CreateDataSource(SqlCommand comm)
        {
            // CreateDataSet disposes the command's connection, so the command cannot run again
            // afterwards; only the first table's view is returned.
            return CreateDataSet(comm).Tables[0].DefaultView;
        }

        internal static SqlCommand Command(string sql, params object[] pairs)
        {
            SqlCommand cmd = new SqlCommand(sql, new SqlConnection(ConnectionString));
            // Pairs alternate name and value; the test i + 1 < Length drops an odd trailing name,
            // e.g. ("@a", 1, "@b") adds only @a. A null value becomes DBNull so that SQL NULL is
            // sent.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                cmd.Parameters.AddWithValue((string)pairs[i], pairs[i + 1] ?? DBNull.Value);
            return cmd;
        }

        internal static DataSet CreateDataSet(SqlCommand comm)
        {
            // SqlDataAdapter.Fill opens a closed connection itself; the using block disposes the
            // connection even when Fill throws.
            using (comm.Connection)
            {
                DataSet ds = new DataSet();
                new SqlDataAdapter(comm).Fill(ds);
                return ds;
            }
        }

        internal static DataSet Query(string sql, params object[] pairs) { return CreateDataSet(Command(sql, pairs)); }

        internal static int Execute(string sql, params object[] pairs)
        {
            SqlCommand cmd = Command(sql, pairs);
            using (cmd.Connection)
            {
                cmd.Connection.Open();
                // Returns the number of rows affected.
                return cmd.ExecuteNonQuery();
            }
        }

        internal static object Scalar(string sql, params object[] pairs)
        {
            SqlCommand cmd = Command(sql, pairs);
            using (cmd.Connection)
            {
                cmd.Connection.Open();
                return cmd.ExecuteScalar();
            }
        }

        internal static int Int(string sql, params object[] pairs)
        {
            object o = Scalar(sql, pairs);
            // No row (null) and a SQL NULL (DBNull) both give 0; any other value goes through
            // Convert.ToInt32.
            return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
        }
    }
}

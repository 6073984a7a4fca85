// The HIS database's connection string (web.config appSettings HISSqlConnect) and a plain query.
using System.Configuration;
using System.Data;

namespace DAL
{
    public static class CBase
    {
        public static string strConn = ConfigurationManager.AppSettings["HISSqlConnect"];

        /// <summary>The first table of a query on the HIS database.</summary>
        public static DataTable myDataTable(string sql)
        {
            return SqlHelper.ExecuteDataset(strConn, CommandType.Text, sql).Tables[0];
        }
    }
}

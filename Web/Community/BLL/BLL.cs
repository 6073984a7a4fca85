// Business rules of the HIS pages (namespace BLL) over the HIS database (DAL.CBase.strConn):
// subsystems, departments, stock departments, flow parameters, queries and statistics items.
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using DAL;

namespace BLL
{
    public static class BLL
    {
        /// <summary>The literal conditions of a caller joined with " and " (1=1 when there are none).</summary>
        public static string Where(ArrayList conditions)
        {
            StringBuilder sb = new StringBuilder();
            if (conditions != null)
                foreach (object c in conditions)
                {
                    if (sb.Length > 0) sb.Append(" and ");
                    sb.Append(Convert.ToString(c));
                }
            return sb.Length == 0 ? "1=1" : sb.ToString();
        }

        internal static DataTable Table(string sql, params SqlParameter[] parms)
        {
            return SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, sql, parms).Tables[0];
        }

        /// <summary>Text made safe to stand inside a quoted SQL literal ("" for null).</summary>
        public static string SqlEncode(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>The subsystems (G_S_subsys) that meet the conditions.</summary>
        public static DataTable GetSys_Table(ArrayList where) { return Table("select * from G_S_subsys where " + Where(where) + " order by module,SubSysNo"); }
        public static DataTable GetDeptInfo(ArrayList where) { return Table("select * from G_B_Dept where " + Where(where) + " order by DeptName"); }
        /// <summary>The drug types a stock department may apply for (Drug_StockDept).</summary>
        public static DataTable Drug_StockDept(ArrayList where) { return Table("select * from Drug_StockDept where " + Where(where)); }
        /// <summary>The material classes a stock department may see (Materl_StockDept).</summary>
        public static DataTable Materl_StockDept(ArrayList where) { return Table("select * from Materl_StockDept where " + Where(where)); }

        /// <summary>The stock flag of a department (0 when it has none).</summary>
        public static object GetStockDeptFlag(string deptId, string hospitalId)
        {
            object o = SqlHelper.ExecuteScalar(CBase.strConn, CommandType.Text, "select StockDeptFlag from G_B_Dept where DeptID=@DeptID and HospitalID=@HospitalID",
                new SqlParameter("@DeptID", deptId), new SqlParameter("@HospitalID", hospitalId));
            return o == null || o == DBNull.Value ? (object)0 : o;
        }

        /// <summary>The common queries of a module for a stock flag (TableName, TableCName, HospitalID).</summary>
        public static DataTable Get_G_S_Query_Table(string module, int stockFlag, string hospitalId)
        {
            return Table("select * from G_S_Query where Module=@Module and StockFlag=@StockFlag and HospitalID=@HospitalID order by TableCName",
                new SqlParameter("@Module", module), new SqlParameter("@StockFlag", stockFlag), new SqlParameter("@HospitalID", hospitalId));
        }

        /// <summary>A user's own statistics items (SItemID) of a statistic.</summary>
        public static DataTable Get_SItemIDFrom_G_S_Stat_User(string subSysId, string statId, string hospitalId)
        {
            return Table("select SItemID from G_S_Stat_User where SubSysID=@SubSysID and StatID=@StatID and HospitalID=@HospitalID",
                new SqlParameter("@SubSysID", subSysId), new SqlParameter("@StatID", statId), new SqlParameter("@HospitalID", hospitalId));
        }

        /// <summary>Whether flow vouchers are used (flow parameter 是否使用流水凭单: 1 yes, 0 no).</summary>
        public static int GetFlowParameter()
        {
            int v;
            return int.TryParse(Admin.Parameter.GetParameterValue("是否使用流水凭单", "")[0], out v) ? v : 0;
        }

        /// <summary>The assemblies of the application's bin folder that can't be loaded (the system's file check).</summary>
        public static ArrayList DLLCheck()
        {
            ArrayList bad = new ArrayList();
            string bin = HttpRuntime.BinDirectory ?? AppDomain.CurrentDomain.BaseDirectory;
            foreach (string dll in Directory.GetFiles(bin, "*.dll"))
            {
                try { AssemblyName.GetAssemblyName(dll); }
                catch (BadImageFormatException) { bad.Add(Path.GetFileName(dll)); }
                catch (FileLoadException) { bad.Add(Path.GetFileName(dll)); }
            }
            return bad;
        }

        /// <summary>A table as JSON: {"Name":[{"col":"value",...},...]}.</summary>
        public static string DataTable2Json(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{\"").Append(HttpUtility.JavaScriptStringEncode(dt.TableName)).Append("\":[");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append('{');
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    if (j > 0) sb.Append(',');
                    sb.Append('"').Append(HttpUtility.JavaScriptStringEncode(dt.Columns[j].ColumnName)).Append("\":\"")
                      .Append(HttpUtility.JavaScriptStringEncode(Convert.ToString(dt.Rows[i][j]))).Append('"');
                }
                sb.Append('}');
            }
            return sb.Append("]}").ToString();
        }
    }

    /// <summary>Queries and commands built from table names, fields and literal conditions.</summary>
    public static class DBSelect
    {
        /// <summary>select FIELDS from TABLES where CONDITIONS.</summary>
        public static string GetSqlByCondition(string[] tables, string[] fields, ArrayList where)
        {
            return "select " + string.Join(",", fields) + " from " + string.Join(",", tables) + " where " + BLL.Where(where);
        }

        private static string Sql(string[] tables, string[] fields, ArrayList where, string orderBy, bool asc)
        {
            return GetSqlByCondition(tables, fields, where) + (string.IsNullOrEmpty(orderBy) ? "" : " order by " + orderBy + (asc ? " asc" : " desc"));
        }

        public static DataSet SeletMutDS(string[] tables, string[] fields, ArrayList where, string orderBy, bool asc)
        {
            return SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, Sql(tables, fields, where, orderBy, asc));
        }

        public static DataTable SeletDataTable(string[] tables, string[] fields, ArrayList where, string orderBy, bool asc)
        {
            return SeletMutDS(tables, fields, where, orderBy, asc).Tables[0];
        }

        public static SqlDataReader SeletTable(string[] tables, string[] fields, ArrayList where, string orderBy, bool asc)
        {
            return SqlHelper.ExecuteReader(CBase.strConn, CommandType.Text, Sql(tables, fields, where, orderBy, asc));
        }

        public static SqlDataReader SeletTable(string table, string[] fields, ArrayList where)
        {
            return SeletTable(new string[] { table }, fields, where, null, true);
        }
        /// <summary>The rows of a query in an order (the select method of ClassBase/SearchData's data source).</summary>
        public static DataTable GetOnePageData(string strSQL, string order, string orderType)
        {
            return SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, strSQL + (string.IsNullOrEmpty(order) ? "" : " order by " + order + " " + orderType)).Tables[0];
        }
    }

    /// <summary>Inserts, updates and deletes rows of a table: the values go as parameters, the conditions are literal.</summary>
    public static class DataOper
    {
        private static SqlParameter[] Params(Hashtable values, StringBuilder names, StringBuilder marks, StringBuilder sets)
        {
            ArrayList ps = new ArrayList();
            int i = 0;
            foreach (DictionaryEntry e in values)
            {
                string p = "@p" + i++;
                if (names.Length > 0) { names.Append(','); marks.Append(','); sets.Append(','); }
                names.Append(e.Key);
                marks.Append(p);
                sets.Append(e.Key).Append('=').Append(p);
                ps.Add(new SqlParameter(p, e.Value ?? DBNull.Value));
            }
            return (SqlParameter[])ps.ToArray(typeof(SqlParameter));
        }

        private static string Where(string[] where) { return BLL.Where(where == null ? null : new ArrayList(where)); }

        public static int InsertTable(string table, Hashtable values)
        {
            StringBuilder names = new StringBuilder(), marks = new StringBuilder(), sets = new StringBuilder();
            SqlParameter[] ps = Params(values, names, marks, sets);
            return SqlHelper.ExecuteNonQuery(CBase.strConn, CommandType.Text, "insert into " + table + "(" + names + ") values(" + marks + ")", ps);
        }

        public static int UpdateTable(string table, Hashtable values, string[] where)
        {
            StringBuilder names = new StringBuilder(), marks = new StringBuilder(), sets = new StringBuilder();
            SqlParameter[] ps = Params(values, names, marks, sets);
            return SqlHelper.ExecuteNonQuery(CBase.strConn, CommandType.Text, "update " + table + " set " + sets + " where " + Where(where), ps);
        }

        public static int DeleteTable(string table, string[] where)
        {
            return SqlHelper.ExecuteNonQuery(CBase.strConn, CommandType.Text, "delete from " + table + " where " + Where(where));
        }
    }

    /// <summary>The users of the check-login page (table cUserInfo).</summary>
    public class cUserInfo
    {
        /// <summary>1 when a user with this name and password exists, else 0. The page hands them over with their quotes
        /// doubled for SQL text (PublicClass.StrR); as parameters they are taken back as typed.</summary>
        public int ExistsUserInfo(Model.cUserInfoInfo info)
        {
            object o = SqlHelper.ExecuteScalar(CBase.strConn, CommandType.Text, "select count(*) from cUserInfo where U_Name=@U_Name and U_Pass=@U_Pass",
                new SqlParameter("@U_Name", (info.U_Name ?? "").Replace("''", "'")), new SqlParameter("@U_Pass", (info.U_Pass ?? "").Replace("''", "'")));
            return Convert.ToInt32(o) > 0 ? 1 : 0;
        }
    }

    /// <summary>The nurses' fee records of patients.</summary>
    public class NUR_PATI_FEE_REC_Bll
    {
        /// <summary>Loads the nurses' consumable items into Application GLOBAL_NURSE_CONSUM_ITEM.</summary>
        public void Load_Nurse_Consumable_Item()
        {
            HttpContext.Current.Application.Set("GLOBAL_NURSE_CONSUM_ITEM", BLL.Table("select * from NUR_Consumable_Item"));
        }
    }
}

namespace Model
{
    /// <summary>A user of the check-login page.</summary>
    public class cUserInfoInfo
    {
        public string U_Name { get; set; }
        public string U_Pass { get; set; }
    }
}

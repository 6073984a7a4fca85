// Data access of the enterprise-information exchange (Com.Nornelia.SQLHelperDAL): each class reads
// and writes one table of the exchange database (web.config appSettings NorneliaConnection; the
// registry's copy on the server "ip26": NorneliaConnection_ip26). A row maps onto the Model object
// whose properties bear the column names.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using Com.Nornelia.Model;

namespace Com.Nornelia.SQLHelperDAL
{
    /// <summary>Commands on one connection string, and the mapping of rows onto Model objects.</summary>
    public class SQLHelper
    {
        private readonly string connection;

        public SQLHelper(string connectionKey)
        {
            connection = ConfigurationManager.AppSettings[connectionKey];
        }

        public DataSet DataSet(string sql, params SqlParameter[] parms)
        {
            return DAL.SqlHelper.ExecuteDataset(connection, CommandType.Text, sql, parms);
        }

        public int Execute(string sql, params SqlParameter[] parms)
        {
            return DAL.SqlHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parms);
        }

        public object Scalar(string sql, params SqlParameter[] parms)
        {
            object o = DAL.SqlHelper.ExecuteScalar(connection, CommandType.Text, sql, parms);
            return o == DBNull.Value ? null : o;
        }

        /// <summary>The first row as a T (its properties from the columns of the same name), null when there is none.</summary>
        public T One<T>(string sql, params SqlParameter[] parms) where T : new()
        {
            DataTable dt = DataSet(sql, parms).Tables[0];
            return dt.Rows.Count == 0 ? default(T) : Map<T>(dt.Rows[0]);
        }

        /// <summary>A text column that is NULL reads "" (as its ToString() gives it): a page that saved none gets back an empty text.</summary>
        public static T Map<T>(DataRow row) where T : new()
        {
            T o = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
                if (row.Table.Columns.Contains(p.Name) && (row[p.Name] != DBNull.Value || p.PropertyType == typeof(string)))
                    p.SetValue(o, Convert.ChangeType(row[p.Name], p.PropertyType), null);
            return o;
        }

        private static List<SqlParameter> Values(object o, string skip)
        {
            List<SqlParameter> ps = new List<SqlParameter>();
            foreach (PropertyInfo p in o.GetType().GetProperties())
                if (p.Name != skip)
                {
                    object v = p.GetValue(o, null);
                    if (v is DateTime && (DateTime)v == DateTime.MinValue) v = null;
                    ps.Add(new SqlParameter("@" + p.Name, v ?? DBNull.Value));
                }
            return ps;
        }

        /// <summary>insert into TABLE(every property) values(...).</summary>
        public static string InsertSql(string table, object o, out SqlParameter[] parms)
        {
            List<SqlParameter> ps = Values(o, null);
            StringBuilder names = new StringBuilder(), marks = new StringBuilder();
            foreach (SqlParameter p in ps)
            {
                if (names.Length > 0) { names.Append(','); marks.Append(','); }
                names.Append(p.ParameterName.Substring(1));
                marks.Append(p.ParameterName);
            }
            parms = ps.ToArray();
            return "insert into " + table + "(" + names + ") values(" + marks + ")";
        }

        /// <summary>update TABLE set (every other property) where KEY=@KEY.</summary>
        public static string UpdateSql(string table, object o, string key, out SqlParameter[] parms)
        {
            List<SqlParameter> ps = Values(o, key);
            StringBuilder sets = new StringBuilder();
            foreach (SqlParameter p in ps)
            {
                if (sets.Length > 0) sets.Append(',');
                sets.Append(p.ParameterName.Substring(1)).Append('=').Append(p.ParameterName);
            }
            ps.Add(new SqlParameter("@" + key, o.GetType().GetProperty(key).GetValue(o, null) ?? DBNull.Value));
            parms = ps.ToArray();
            return "update " + table + " set " + sets + " where " + key + "=@" + key;
        }

        public int Insert(string table, object o)
        {
            SqlParameter[] ps;
            return Execute(InsertSql(table, o, out ps), ps);
        }

        public int Update(string table, object o, string key)
        {
            SqlParameter[] ps;
            return Execute(UpdateSql(table, o, key, out ps), ps);
        }
    }

    /// <summary>The companies registered with industry and commerce (QYXX_GS) and their shareholders (TZZXX_GS).</summary>
    public class QYXX_GS
    {
        protected SQLHelper db;

        public QYXX_GS() : this("NorneliaConnection") { }
        protected QYXX_GS(string connectionKey) { db = new SQLHelper(connectionKey); }

        /// <summary>The companies; strWhere is the literal rest of the query (" and ... order by ...").</summary>
        public DataSet GetDataSetQYXX_GS(string strWhere, params SqlParameter[] parms) { return db.DataSet("select * from QYXX_GS where 1=1 " + strWhere, parms); }
        public DataSet GetDataSetQYXX_GSBySQL(string sql) { return db.DataSet(sql); }
        public int GetLastId() { return Convert.ToInt32(db.Scalar("select isnull(max(ID),0) from QYXX_GS")); }
        /// <summary>The company with this business-registration number, null when there is none.</summary>
        public QYXX_GSInfo GetQYXX_GSInfoByID(string regNo) { return db.One<QYXX_GSInfo>("select * from QYXX_GS where YYZZZCH_GS=@YYZZZCH_GS", new SqlParameter("@YYZZZCH_GS", regNo ?? "")); }
        public QYXX_GSInfo GetQYXX_GSInfoByQYMC(string name) { return db.One<QYXX_GSInfo>("select * from QYXX_GS where QYMC_GS=@QYMC_GS", new SqlParameter("@QYMC_GS", name ?? "")); }
        public int InsertQYXX_GS(QYXX_GSInfo info) { return db.Insert("QYXX_GS", info); }
        public int UpdateQYXX_GS(QYXX_GSInfo info) { return db.Update("QYXX_GS", info, "ID"); }

        public int InsertTZZXX_GS(string stockName, string regNo, int companyId)
        {
            return db.Execute("insert into TZZXX_GS(TZRMC,YYZZZCH_GS,QYXX_GS_ID) values(@TZRMC,@YYZZZCH_GS,@QYXX_GS_ID)",
                new SqlParameter("@TZRMC", stockName ?? ""), new SqlParameter("@YYZZZCH_GS", regNo ?? ""), new SqlParameter("@QYXX_GS_ID", companyId));
        }

        public bool TZRIsExists(string stockName, int companyId)
        {
            return Convert.ToInt32(db.Scalar("select count(*) from TZZXX_GS where TZRMC=@TZRMC and QYXX_GS_ID=@QYXX_GS_ID",
                new SqlParameter("@TZRMC", stockName ?? ""), new SqlParameter("@QYXX_GS_ID", companyId))) > 0;
        }
    }

    /// <summary>The same company tables on the registry's server "ip26", with its trade codes (HY), companies (QY) and investors (TZZ).</summary>
    public class QYXX_GS_ip26 : QYXX_GS
    {
        public QYXX_GS_ip26() : base("NorneliaConnection_ip26") { }

        /// <summary>The code of a trade from the trade's id in the registry (the id itself when it has none).</summary>
        public string GetHyBhByHyId(string tradeId)
        {
            object o = db.Scalar("select HYBH from HY where HYID=@HYID", new SqlParameter("@HYID", tradeId ?? ""));
            return o == null ? tradeId : o.ToString().Trim();
        }

        /// <summary>The company's id from its business-registration number (0 when there is none).</summary>
        public int GetQyQyIdByQyYyzzzch(string regNo)
        {
            object o = db.Scalar("select QY_ID from QY where QY_YYZZZCH=@QY_YYZZZCH", new SqlParameter("@QY_YYZZZCH", regNo ?? ""));
            return o == null ? 0 : Convert.ToInt32(o);
        }

        public int InsertTzz(int companyId, string stockName)
        {
            return db.Execute("insert into TZZ(QY_ID,TZZMC) values(@QY_ID,@TZZMC)", new SqlParameter("@QY_ID", companyId), new SqlParameter("@TZZMC", stockName ?? ""));
        }
    }

    /// <summary>The companies' details sent by the quality supervision (QYXQ_ZJ).</summary>
    public class QYXQ_ZJ
    {
        private readonly SQLHelper db = new SQLHelper("NorneliaConnection");

        public QYXQ_ZJInfo GetQYXQ_ZJInfoByQYMC_ZJ(string name) { return db.One<QYXQ_ZJInfo>("select * from QYXQ_ZJ where QYMC_ZJ=@QYMC_ZJ", new SqlParameter("@QYMC_ZJ", name ?? "")); }
        public QYXQ_ZJInfo GetQYXQ_ZJInfoByYYZZZCH_ZJ(string regNo) { return db.One<QYXQ_ZJInfo>("select * from QYXQ_ZJ where YYZZZCH_ZJ=@YYZZZCH_ZJ", new SqlParameter("@YYZZZCH_ZJ", regNo ?? "")); }
        public int InsertQYXQ_ZJ(QYXQ_ZJInfo info) { return db.Insert("QYXQ_ZJ", info); }
        public int UpdateQYXQ_ZJByMSG_ID(QYXQ_ZJInfo info) { return db.Update("QYXQ_ZJ", info, "MSG_ID"); }
    }

    /// <summary>The organisation code records of the quality supervision (QYXX_ZJ).</summary>
    public class QYXX_ZJ
    {
        private readonly SQLHelper db = new SQLHelper("NorneliaConnection");

        public QYXX_ZJInfo GetQYXX_ZJInfoByQYMC(string name) { return db.One<QYXX_ZJInfo>("select * from QYXX_ZJ where QYMC_ZJ=@QYMC_ZJ", new SqlParameter("@QYMC_ZJ", name ?? "")); }
        public QYXX_ZJInfo GetQYXX_ZJInfoByYYZZZCH(string regNo) { return db.One<QYXX_ZJInfo>("select * from QYXX_ZJ where YYZZZCH=@YYZZZCH", new SqlParameter("@YYZZZCH", regNo ?? "")); }
        public int InsertQYXX_ZJ(QYXX_ZJInfo info) { return db.Insert("QYXX_ZJ", info); }
        public int UpdateQYXX_ZJByMSG_ID(QYXX_ZJInfo info) { return db.Update("QYXX_ZJ", info, "MSG_ID"); }
    }

    /// <summary>The applications for an organisation code (GSApplys).</summary>
    public class GSApply
    {
        private readonly SQLHelper db = new SQLHelper("NorneliaConnection");

        /// <summary>The applications; strWhere is the literal rest of the query (" and ... order by ...").</summary>
        public DataSet GetDataSetGSApply(string strWhere, params SqlParameter[] parms) { return db.DataSet("select * from GSApplys where 1=1 " + strWhere, parms); }
        public DataSet GetDataSetGSApplyBySQL(string sql) { return db.DataSet(sql); }
        public GSApplyInfo GetGSApplyInfoByID(int id) { return db.One<GSApplyInfo>("select * from GSApplys where ID=@ID", new SqlParameter("@ID", id)); }
        public GSApplyInfo GetGSApplyInfoByApplyID(string applyId) { return db.One<GSApplyInfo>("select * from GSApplys where Apply_ID=@Apply_ID", new SqlParameter("@Apply_ID", applyId ?? "")); }
        public GSApplyInfo GetGSApplyInfoByQYMC(string name) { return db.One<GSApplyInfo>("select * from GSApplys where Organization_Name=@Organization_Name", new SqlParameter("@Organization_Name", name ?? "")); }

        /// <summary>Adds an application (its ID is given by the table).</summary>
        public int InsertGSApply(GSApplyInfo info)
        {
            SqlParameter[] ps;
            string sql = SQLHelper.InsertSql("GSApplys", info, out ps);
            List<SqlParameter> rest = new List<SqlParameter>(ps);
            rest.RemoveAll(p => p.ParameterName == "@ID");
            return db.Execute(sql.Replace("(ID,", "(").Replace("values(@ID,", "values("), rest.ToArray());
        }

        public int UpdateGSApplyByID(GSApplyInfo info) { return db.Update("GSApplys", info, "ID"); }
    }

    /// <summary>The public security's audits of companies (GAAuditData), one per registration number.</summary>
    public class GAAuditData
    {
        private readonly SQLHelper db = new SQLHelper("NorneliaConnection");

        /// <summary>The audit rows of a registration number.</summary>
        public DataSet GetGAAuditData(string regNo) { return db.DataSet("select * from GAAuditData where regNo=@regNo", new SqlParameter("@regNo", regNo ?? "")); }
        public int InsertGAAuditData(GAAuditDataInfo info) { return db.Insert("GAAuditData", info); }
        public int UpdateGAAuditData(GAAuditDataInfo info) { return db.Update("GAAuditData", info, "regNo"); }
    }
}

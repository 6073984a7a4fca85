// Rights and parameters of the HIS (namespace BLL.Admin): a user's rights per subsystem
// (G_B_User_Right) and the flow parameters (G_B_flow_parameter).
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using DAL;

namespace BLL.Admin
{
    public class UserPower
    {
        /// <summary>The user's rights rows in a hospital (SubSysID, AdminFlag, UserRight, DefaultFlag).</summary>
        public DataTable getAccess(string account, string hospitalId)
        {
            return SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text,
                "select SubSysID,AdminFlag,UserRight,DefaultFlag from G_B_User_Right where Account=@Account and HospitalID=@HospitalID order by SubSysID",
                new SqlParameter("@Account", account ?? ""), new SqlParameter("@HospitalID", hospitalId ?? "")).Tables[0];
        }

        /// <summary>The user's rights in one subsystem ("" when none).</summary>
        public string getSysRights(string account, string subSysId, string hospitalId)
        {
            object o = SqlHelper.ExecuteScalar(CBase.strConn, CommandType.Text,
                "select UserRight from G_B_User_Right where Account=@Account and SubSysID=@SubSysID and HospitalID=@HospitalID",
                new SqlParameter("@Account", account ?? ""), new SqlParameter("@SubSysID", subSysId), new SqlParameter("@HospitalID", hospitalId ?? ""));
            return o == null || o == DBNull.Value ? "" : o.ToString().Trim();
        }

        /// <summary>Whether the account exists.</summary>
        public bool chkAccountInfo(string account)
        {
            object o = SqlHelper.ExecuteScalar(CBase.strConn, CommandType.Text, "select count(*) from G_B_account where Account=@Account", new SqlParameter("@Account", account));
            return Convert.ToInt32(o) > 0;
        }
    }

    /// <summary>The rights of the blood bank's users: the same rights table.</summary>
    public class BldUserPower : UserPower
    {
    }

    public static class Parameter
    {
        /// <summary>The flow parameters as PName → PValue: module "+" takes every module, an empty name every name.</summary>
        public static Hashtable getParameterInfo(string module, string name, string hospitalId)
        {
            DataTable dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text,
                "select PName,PValue from G_B_flow_parameter where PDisableFlag='0' and HospitalID=@HospitalID and (@Module='+' or Module=@Module) and (@PName='' or PName=@PName)",
                new SqlParameter("@HospitalID", hospitalId ?? ""), new SqlParameter("@Module", module ?? "+"), new SqlParameter("@PName", name ?? "")).Tables[0];
            Hashtable ht = new Hashtable();
            foreach (DataRow r in dt.Rows)
                ht[r["PName"].ToString().Trim()] = r["PValue"].ToString().Trim();
            return ht;
        }

        /// <summary>A parameter's value and text {PValue, PText} ({"", ""} when it is missing); an empty hospital takes any.</summary>
        public static string[] GetParameterValue(string name, string hospitalId)
        {
            DataTable dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text,
                "select top 1 PValue,PText from G_B_flow_parameter where PName=@PName and (@HospitalID='' or HospitalID=@HospitalID)",
                new SqlParameter("@PName", name), new SqlParameter("@HospitalID", hospitalId ?? "")).Tables[0];
            if (dt.Rows.Count == 0) return new string[] { "", "" };
            return new string[] { dt.Rows[0]["PValue"].ToString().Trim(), dt.Rows[0]["PText"].ToString().Trim() };
        }

        /// <summary>Sets a parameter's value and text; adds it when it is missing.</summary>
        public static int SetParameterValue(string name, string value, string text, string hospitalId)
        {
            SqlParameter[] ps = { new SqlParameter("@PName", name), new SqlParameter("@PValue", value ?? ""), new SqlParameter("@PText", text ?? ""), new SqlParameter("@HospitalID", hospitalId ?? "") };
            return SqlHelper.ExecuteNonQuery(CBase.strConn, CommandType.Text,
                "if exists(select 1 from G_B_flow_parameter where PName=@PName and HospitalID=@HospitalID) " +
                "update G_B_flow_parameter set PValue=@PValue,PText=@PText where PName=@PName and HospitalID=@HospitalID " +
                "else insert into G_B_flow_parameter(PName,PValue,PText,HospitalID,PDisableFlag) values(@PName,@PValue,@PText,@HospitalID,'0')", ps);
        }
    }
}

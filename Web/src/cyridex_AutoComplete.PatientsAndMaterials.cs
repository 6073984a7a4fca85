/*
 * Serves autocomplete lookups as web methods. Each takes the typed prefix, a row limit, the names
 * of the columns to return, and a contextKey whose '|'-separated parts pick filters such as the
 * hospital or the code column to search. Each method builds its SQL, binds values as parameters,
 * opens a connection from the HISSqlConnect app setting, and turns each row into one string. When
 * AutoTextshow lists several comma-separated columns, each value is followed by '|', so columns
 * PName,PValue on a row (A, 1) give A|1|; a single name returns that column's text. EnableSession
 * lets the methods read HospitalID and DeptID from the caller's session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Configuration;
using System.Data.SqlClient;
using System.Collections;
using BLL;
using System.Data;

public partial class cyridex_AutoComplete : System.Web.Services.WebService
{
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPName(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // The limit here is fixed at 10; count only sets the result list's starting capacity.
        string sql = @"select top 10 PName ,PValue  from G_B_flow_parameter   where";
        // Matches the prefix anywhere in the name or in dbo.fGetPy of the name, and keeps only
        // rows whose PDisableFlag is '0'.
        sql += @"  (PName like '%' + @prefixText + '%' or dbo.fGetPy(PName) like  '%' + @prefixText + '%')  and PDisableFlag='0'";
        string[] wwhere = contextKey.Split('|');
        // Split always returns at least one part, so for any non-null contextKey this holds and
        // @HospitalID is always bound; the hospital filter is added only when the first part is
        // not empty.
        if (wwhere.Length > 0)//有上下文关系的连接
        {
            if (wwhere[0] != "" )
            {
                sql = sql + @" and HospitalID=@HospitalID  ";
            }
        }
        // Shorter names come first, so typing ab lists ab before abc.
        sql += " order by  LEN(PName) asc";

        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        // count is only the starting capacity here; a negative count makes the List constructor
        // throw.
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        // A null prefix is bound as an empty string, and '%' + '' + '%' then matches every name.
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        if (wwhere.Length > 0)
        {
            cmd.Parameters.AddWithValue("@HospitalID", wwhere[0]);
        }
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    // value starts as null, and null plus a string is that string, so the first
                    // column needs no special case; a NULL column adds nothing between the bars.
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                // A single name is used as given, without trimming, and a name the query did not
                // select makes the reader throw.
                result.Add(sdr[AutoTextshow].ToString());
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();
    }

   

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] Get_VisitInfoByPatientID(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sql = "";
        // count becomes the TOP limit in the query text. Only visits with RegistStatus 6 and a
        // visit date between the date two days ago and today's date are read; both bounds are
        // yyyy-mm-dd strings from style 120.
        sql = @" Select top " + count + @" a.visitno as 就诊号,a.registID as 号别ID,a.timeslice as 门诊班次,a.patientid 病人ID,a.patientname 病人姓名,a.feetype 费别,a.sex 性别,a.age as 年龄,a.registtype as 挂号种类,case a.firstvisitflag when 0 then '初诊' when 1 then '复诊' end as 初诊标志,case a.emergencyflag when 0 then '门诊' when 1 then '急诊' end as 急诊标志,b.deptname as 就诊科室,a.DeptSpecial as 就诊专科,c.name as 接诊医生,a.visitdate 就诊日期 from regist_visit a left join G_B_Dept b on a.dept=b.deptid and a.hospitalid=b.hospitalid left join G_b_worker c on a.doctor=c.workerid and a.hospitalid=c.hospitalid where a.RegistStatus=6 and a.visitdate between convert(varchar(10),dateadd(day,-2,getdate()),120) and convert(varchar(10),getdate(),120) ";
        string[] wwhere = contextKey.Split('|');
        // The prefix text only switches the filters on; the patient ID prefix comes from the
        // second contextKey part, so H1|P12 keeps hospital H1 and patient IDs starting with P12.
        if (wwhere.Length == 2 && prefixText != "")//有上下文关系的连接
        {
            if (wwhere[0] != "")
            {
                sql = sql + @" and a.HospitalID=@HospitalID ";

            }
            if (wwhere[1] != "")
            {
                sql = sql + @" and a.Patientid like @PatientID + '%' ";

            }
        }
        sql += " order by a.visitdate desc ";
        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        // Both parameters are bound for any two-part contextKey, even when the clauses that use
        // them were left out.
        if (wwhere.Length == 2)
        {
            cmd.Parameters.AddWithValue("@HospitalID", wwhere[0]);
            cmd.Parameters.AddWithValue("@PatientID", wwhere[1]);
        }
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();

    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] Get_VisitInfoByVisitNo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sql = "";
        // Same columns and joins as the patient-ID lookup but without the status and date limits;
        // where 1=1 lets each filter begin with and.
        sql = @" Select top " + count + @" a.visitno as 就诊号,a.registID as 号别ID,a.timeslice as 门诊班次,a.patientid 病人ID,a.patientname 病人姓名,a.feetype 费别,a.sex 性别,a.age as 年龄,a.registtype as 挂号种类,case a.firstvisitflag when 0 then '初诊' when 1 then '复诊' end as 初诊标志,case a.emergencyflag when 0 then '门诊' when 1 then '急诊' end as 急诊标志,b.deptname as 就诊科室,a.DeptSpecial as 就诊专科,c.name as 接诊医生,a.visitdate 就诊日期 from regist_visit a left join G_B_Dept b on a.dept=b.deptid and a.hospitalid=b.hospitalid left join G_b_worker c on a.doctor=c.workerid and a.hospitalid=c.hospitalid where 1=1 ";
        string[] wwhere = contextKey.Split('|');
        if (wwhere.Length == 2 && prefixText != "")//有上下文关系的连接
        {
            if (wwhere[0] != "")
            {
                sql = sql + @" and a.HospitalID=@HospitalID ";
              
            }
            if (wwhere[1] != "")
            {
                // Keeps visit numbers that start with the second contextKey part.
                sql = sql + @" and a.visitno like @VisitNo + '%' ";
                
            }
        }
        // There is no ORDER BY here, so the server decides which rows TOP keeps.
        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        if (wwhere.Length == 2)
        {
            cmd.Parameters.AddWithValue("@HospitalID", wwhere[0]);
            cmd.Parameters.AddWithValue("@VisitNo", wwhere[1]);
        }
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }
        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();

    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] Get_GSArea(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // count sets the TOP limit; the where clause gets a condition only when contextKey
        // contains '|' and the prefix is not empty.
        string sql = @" select top " + count + @" AreaCode,AreaName from G_S_Area ";
        sql += " where   ";

        //判断上下文
        if (contextKey.Contains("|") && prefixText != "")
        {
            string[] combin = contextKey.Split('|');
            // A first part of wb searches WangCode, and any other value searches PhoneticCode;
            // both cases also search the area name and code.
            if (combin[0] != "wb")
            {
                sql += @"  (AreaName like '%' + @prefixText + '%' or AreaCode like '%' + @prefixText + '%' or PhoneticCode like '%' + @prefixText + '%') ";
            }
            else
            {
                sql += @"  (AreaName like '%' + @prefixText + '%' or AreaCode like '%' + @prefixText + '%' or WangCode like '%' + @prefixText + '%' ) ";
            }
        }


        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] Get_PatMasterInfoByPatientID(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sql = "";
        // The subquery gives each patient the highest visit number from the last two days, and the
        // list is ordered by it. Patients with a recent visit come first; patients with none get
        // NULL, which sorts last in descending order.
        sql = @" Select top " + count + @" patientid,name,sex,birthday,feetype,visitno=(select top 1 visitno from regist_visit where a.patientid=regist_visit.patientid  and visitdate between convert(varchar(10),dateadd(day,-2,getdate()),120) and convert(varchar(10),getdate(),120) order by visitno desc) from pat_master_info a where 1=1 ";
        string[] wwhere = contextKey.Split('|');
        // Same rule as the visit lookups: a two-part contextKey and a non-empty prefix turn the
        // filters on.
        if (wwhere.Length == 2 && prefixText != "")//有上下文关系的连接
        {
            if (wwhere[0] != "")
            {
                sql = sql + @" and a.HospitalID=@HospitalID ";

            }
            if (wwhere[1] != "")
            {
                sql = sql + @" and a.Patientid like @PatientID + '%' ";

            }
        }
        sql += " order by visitno desc ";
        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        if (wwhere.Length == 2)
        {
            cmd.Parameters.AddWithValue("@HospitalID", wwhere[0]);
            cmd.Parameters.AddWithValue("@PatientID", wwhere[1]);
        }
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString()); 
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();

    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetMaterlInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Reads the session hospital's materials with their manufacturer names and a text label
        // for LocalityFlag; flags other than the four listed give a NULL label.
        string sql = @" select top " + count + @" MaterlCode,MaterlName,imi.ManufacturerID,ManufacturerName,MaterlSpec,Price,MaterlUnit,LimitYear,LocalityFlag,"
        + "case LocalityFlag when '0' then '国产' when '1' then '合资' when '3' then '进口' when '9' then '其它' end as 'LocalityName',"
        + "imi.MaterlClass,imi.MaterlUnitAmount,ImportUnit from Materl_Master_Info imi left join Materl_Manufacturer im on imi.ManufacturerID=im.ManufacturerID and imi.HospitalID=im.HospitalID  ";
        sql += "where imi.HospitalID=@HospitalID ";

        // Without '|' in contextKey no prefix clause is added, so any material of an allowed class
        // can come back.
        if (contextKey.Contains("|"))
        {

            string[] combin = contextKey.Split('|');
            if (combin[0] != "wb")
            {
                sql += @" and  (MaterlName like '%' + @prefixText + '%' or MaterlEName like '%' + @prefixText + '%' or imi.PhoneticCode like '%' + @prefixText + '%') ";
            }
            else
            {
                sql += @" and  (MaterlName like '%' + @prefixText + '%' or MaterlEName like '%' + @prefixText + '%' or imi.WangCode like '%' + @prefixText + '%' ) ";
            }

        }
        DataTable dt = BLL.BLL.Materl_StockDept(new ArrayList { "HospitalID='" + Session["HospitalID"].ToString() + "'", "StockDept='" + Session["DeptID"].ToString() + "'" });//提取科室有权限查看的管理类别
        string materlClass = "";
        if (dt.Rows.Count > 0)
        {
            // The department's allowed classes are the first row's MaterlClass, a comma list
            // turned into an IN list: 01,02 becomes ('01','02').
            string s = dt.Rows[0]["MaterlClass"].ToString();
            if (s.Contains(","))
            {
                materlClass += s.Replace(",", "','");
                materlClass = "('" + materlClass + "')";
            }
            else
            {
                materlClass = "('" + s + "')";
            }
        }
        // With no row, the list becomes ('X'), so only materials whose class is X can match.
        if (materlClass == "")
        {
            materlClass = "('X')";
        }

        sql += @"  and imi.MaterlClass in " + materlClass;
        sql += " order by  LEN(MaterlName) asc";

        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        // The hospital always comes from session here, never from contextKey.
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetMaterlInfo2(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Same search as GetMaterlInfo, with fewer columns and no department class filter.
        string sql = @" select top " + count + @" MaterlCode,MaterlName,imi.ManufacturerID,ManufacturerName,MaterlSpec,Price,MaterlUnit,LimitYear,LocalityFlag,"
            + "case LocalityFlag when '0' then '国产' when '1' then '合资' when '3' then '进口' when '9' then '其它' end as 'LocalityName',"
            + "imi.MaterlClass from Materl_Master_Info imi left join Materl_Manufacturer im on imi.ManufacturerID=im.ManufacturerID and imi.HospitalID=im.HospitalID  ";
        sql += "where imi.HospitalID=@HospitalID ";

        if (contextKey.Contains("|"))
        {

            string[] combin = contextKey.Split('|');
            if (combin[0] != "wb")
            {
                sql += @" and  (MaterlName like '%' + @prefixText + '%' or MaterlEName like '%' + @prefixText + '%' or imi.PhoneticCode like '%' + @prefixText + '%') ";
            }
            else
            {
                sql += @" and  (MaterlName like '%' + @prefixText + '%' or MaterlEName like '%' + @prefixText + '%' or imi.WangCode like '%' + @prefixText + '%' ) ";
            }

        }
        sql += " order by  LEN(MaterlName) asc";

        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetMaterlInfo3(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Under DISTINCT, SQL Server requires ORDER BY expressions to appear in the select list,
        // which is why len(mi.MaterlName) is selected as the first column.
        string sql = @" select distinct top " + count + @" len(mi.MaterlName) , mi.MaterlName,ms.MaterlCode,ms.MaterlSpec from Materl_Stock  ms left join Materl_Master_Info mi  on ms.MaterlCode=mi.MaterlCode and ms.MaterlSpec=mi.MaterlSpec and ms.HospitalID=mi.HospitalID   ";
        // Starts from the stock rows of the session department and left-joins the master data, so
        // each distinct name, code and spec held in that stock appears once.
        sql += "where ms.HospitalID=@HospitalID and ms.StockDept=@DeptID ";

        if (contextKey.Contains("|"))
        {

            string[] combin = contextKey.Split('|');
            if (combin[0] != "wb")
            {
                // Unlike the other material lookups, this one matches codes that start with the
                // prefix, not codes that contain it.
                sql += @" and   mi.PhoneticCode like @prefixText + '%' ";
            }
            else
            {
                sql += @" and   mi.WangCode like @prefixText + '%' ";
            }

        }
        sql += @"  and   ms.StockDept=@DeptID ";
        sql += @"order by len(mi.MaterlName) ";
        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        // DeptID comes from session, so the list follows the caller's current department.
        cmd.Parameters.AddWithValue("@DeptID", Session["DeptID"].ToString());
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetMaterlManufacturerDept(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sql = "";
        List<SqlParameter> parameters = new List<SqlParameter>();

        // A '|' in contextKey means Split gives at least two parts, so combin[1] exists. The
        // second part chooses the list: 1 and 5 pick manufacturers by different class sets, and 3
        // picks the hospital's other departments.
        if (contextKey.Contains("|") && prefixText != "")
        {
            string[] combin = contextKey.Split('|');
            if (combin[1].ToString().Equals("1"))
            {
                // LocalityName turns the flag into a text label; flags outside the listed values
                // give NULL.
                sql = @" select top " + count + @" ManufacturerID as 'Ac_ID' , ManufacturerName as 'Ac_Name' , LocalityFlag , case LocalityFlag when 0 then '国产' when '1' then '合资' when '3' then '进口' when '9' then '其它' end as 'LocalityName' from Materl_Manufacturer  ";
                sql += "where  (ManufacturerClass='1' or ManufacturerClass='3' or ManufacturerClass='9') and HospitalID=@HospitalID ";
                parameters.Add(new SqlParameter("@HospitalID", Session["HospitalID"].ToString()));
            }
            else if (combin[1].ToString().Equals("5"))
            {
                sql = @" select top " + count + @" ManufacturerID as 'Ac_ID' , ManufacturerName as 'Ac_Name' , LocalityFlag , case LocalityFlag when 0 then '国产' when '1' then '合资' when '3' then '进口' when '9' then '其它' end as 'LocalityName' from Materl_Manufacturer  ";
                sql += "where   (ManufacturerClass='5' or ManufacturerClass='3' or ManufacturerClass='9') and HospitalID=@HospitalID ";
                parameters.Add(new SqlParameter("@HospitalID", Session["HospitalID"].ToString()));
            }
            else if (combin[1].ToString().Equals("3"))
            {
                // Department rows are renamed to Ac_Name and Ac_ID, the same names the
                // manufacturer branches use, so AutoTextshow can name the same columns for every
                // kind.
                sql = @"select top " + count + @" DeptName AS Ac_Name,DeptID AS Ac_ID from G_B_Dept ";
                // The session's own department is left out of the list.
                sql += " Where HospitalID=@HospitalID And DeptID <> @DeptID ";
                parameters.Add(new SqlParameter("@HospitalID", Session["HospitalID"].ToString()));
                parameters.Add(new SqlParameter("@DeptID", Session["DeptID"].ToString()));
            }
            // Codes 1 and 5 share the manufacturer search clause and code 3 searches department
            // names and IDs; wb again selects WangCode over PhoneticCode.
            if (combin[1].ToString().Equals("1") || combin[1].ToString().Equals("5"))
            {
                if (combin[0] == "wb")
                {
                    sql += @" and (ManufacturerName like '%' + @prefixText + '%' or ManufacturerID like '%' + @prefixText + '%' or WangCode like '%' + @prefixText + '%') ";
                }
                else
                {
                    sql += @" and (ManufacturerName like '%' + @prefixText + '%' or ManufacturerID like '%' + @prefixText + '%' or PhoneticCode like '%' + @prefixText + '%') ";
                }
            }
            else if (combin[1].ToString().Equals("3"))
            {
                if (combin[0] == "wb")
                {
                    sql += @" and (DeptName like '%' + @prefixText + '%' or DeptID like '%' + @prefixText + '%' or WangCode like '%' + @prefixText + '%') ";
                }
                else
                {
                    sql += @" and (DeptName like '%' + @prefixText + '%' or DeptID like '%' + @prefixText + '%' or PhoneticCode like '%' + @prefixText + '%') ";
                }
            }
            parameters.Add(new SqlParameter("@prefixText", prefixText ?? ""));
        }
        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        // Binds only the parameters collected above, which match the branch that built the SQL.
        cmd.Parameters.AddRange(parameters.ToArray());
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }

                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetClinicItem(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Keeps only rows with ClinicNo 1 for the session hospital, joined to their class names.
        string sql = @" select top " + count + @" ClinicNo,ClinicClass,ClinicCode, B.ClassName,ClinicName from Clinic_Item_Name A  Inner join G_B_Clinic_Class B  on A.ClinicClass = B.ClassCode and A.HospitalID=B.HospitalID  where A.ClinicNo=1 and A.HospitalID=@HospitalID ";
        List<SqlParameter> parameters = new List<SqlParameter>();
        if (contextKey.Contains("|"))
        {
            //判断上下文环境
            string[] combin = contextKey.Split('|');
            // The second contextKey part is the clinic class to keep, and a first part of wb
            // switches the code match to WangCode.
            sql += " and A.ClinicClass=@ClinicClass ";
            parameters.Add(new SqlParameter("@ClinicClass", combin[1]));
            if (combin[0] == "wb")
            {
                sql += @" and  (A.ClinicName like '%' + @prefixText + '%' or A.WangCode like '%' + @prefixText + '%') ";
            }
            else
            {
                sql += @" and (A.ClinicName like '%' + @prefixText + '%' or A.PhoneticCode like '%' + @prefixText + '%') ";
            }
        }
        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        cmd.Parameters.AddRange(parameters.ToArray());
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();
    }

    //非住院病人查找项目（如体检）
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPatientInfo_NotInHos(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // The columns keep the view's own names, so AutoTextshow must use those names; the
        // extension-info join adds the insurance columns.
        string sql = @" select top " + count + @" 病人ID,姓名,性别,费别,年龄,医疗保险号,出生日期,住院号,门诊号,别名,证件号码,InsuranceType,InsuranceID from View_Pat_Info left join Pat_Extension_Info pei on pei.PatientID=View_Pat_Info.病人ID and pei.HospitalID=View_Pat_Info.医院ID   ";
        // Leaves out patients listed in Pat_In_Hospital for the same hospital.
        sql += @"  where 医院ID=@HospitalID and View_Pat_Info.病人ID not in (select patientid from Pat_In_Hospital where HospitalID=@HospitalID)";
        //判断上下文
        if (contextKey.Contains("|"))
        {
            string[] combin = contextKey.Split('|');
            if (combin[0] != "wb")
            {
                // Without '|' no search clause is added, and the first count matching patients of
                // the hospital come back.
                sql += @" and  (病人ID like '%' + @prefixText + '%' or 拼音码 like '%' + @prefixText + '%' or 姓名 like '%' + @prefixText + '%') ";
            }
            else
            {
                sql += @" and  (病人ID like '%' + @prefixText + '%' or 五笔码 like '%' + @prefixText + '%' or 姓名 like '%' + @prefixText + '%' ) ";
            }
        }
        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }
        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();
    }
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetLisItem(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sql = "";
        List<SqlParameter> parameters = new List<SqlParameter>();
        //判断Context
        if (contextKey.Contains("|"))
        {
            string[] combin = contextKey.Split('|');
            // Read before the check, so a missing session HospitalID makes the method throw even
            // when contextKey names a hospital.
            var HospitalID = Session["HospitalID"].ToString();
            // A second contextKey part that is present and not empty replaces the session
            // hospital, so the lookup can target another hospital.
            if (combin.Length>1&&combin[1] != "")
            {
                HospitalID = combin[1].ToString();
            }
            // UNION merges the lab items with that hospital's class E clinic items and drops
            // duplicate rows; the code match then runs on the combined set.
            sql +=@" select top "+count+@" ITEMID,ITEMName,PhoneticCode,WangCode from (select ITEMID,ITEMName,PhoneticCode,WangCode from G_B_Lis_Item where HospitalID =@HospitalID union select ClinicCode,ClinicName,PhoneticCode,WangCode from (select a.ClinicCode,a.ClinicName, b.PhoneticCode,b.WangCode from Clinic_Item a inner join Clinic_Item_Name b on a.ClinicClass=b.ClinicClass and a.ClinicCode=b.ClinicCode and a.HospitalID=b.HospitalID where a.ClinicClass='E' and a.HospitalID =@HospitalID)b  )t";
            parameters.Add(new SqlParameter("@HospitalID", HospitalID));
            // wb matches the prefix anywhere in WangCode; any other first part matches it in
            // PhoneticCode.
            if (combin[0] != "wb")
            {
                sql += @" where  ( PhoneticCode like '%' + @prefixText + '%' ) ";
            }
            else
            {
                sql += @" where  ( WangCode like '%' + @prefixText + '%' ) ";
            }
            parameters.Add(new SqlParameter("@prefixText", prefixText ?? ""));
        }
        string connStr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(connStr);
        conn.Open();
        List<string> result = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, conn);
        cmd.Parameters.AddRange(parameters.ToArray());
        SqlDataReader sdr = cmd.ExecuteReader();
        while (sdr.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] array = AutoTextshow.Split(',');
                for (int i = 0; i < array.Length; i++)
                {
                    value = value + sdr[array[i].ToString().Trim()] + "|";
                }
                result.Add(value);
            }
            else
            {
                result.Add(sdr[AutoTextshow].ToString());
            }
        }

        sdr.Close();
        sdr.Dispose();
        conn.Close();
        return result.ToArray();
    }
}

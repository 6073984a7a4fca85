/*
 * Serves autocomplete lookups for a hospital web front end. Each web method takes the typed text
 * (prefixText), a row limit (count), a column spec (AutoTextshow) and a context string
 * (contextKey), and returns one string per matching row. Every method follows the same path: build
 * the SQL text, open a connection from the HISSqlConnect app setting, bind the session hospital
 * and the search text as parameters, read the rows, and format each row from the columns named in
 * AutoTextshow. Most methods limit results to Session["HospitalID"], which is why sessions are
 * enabled on each web method. Several methods read contextKey as '|'-separated flags that pick the
 * input-code column, the scope or the source table.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web.Script.Serialization;

public partial class cyridex_AutoComplete : System.Web.Services.WebService
{
    //被挂号从过来的的 增加就诊日期
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPatVisitInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // The limit is written into the text as 'top N', so a count of 10 gives 'select top 10'.
        // This method searches on contextKey; prefixText is accepted but not read. CardNo is a
        // correlated subquery that takes one card with CardFlag=0 for the same patient and
        // hospital, so a visit whose patient has no such card still appears, with a null CardNo.
        string sqlStr = " select top " + count + " Regist_Visit.VisitNo,Regist_Visit.PatientID,Regist_Visit.PatientName,Regist_Visit.Sex,convert(varchar(10),Regist_Visit.Birthday,120) as Birthday,"
            + "Regist_Visit.FeeType,Regist_Visit.VisitDate,Regist_Visit.oBillID,Insurance_Outp_Cost_Master.InsuranceNo,replace(Insurance_Temp_Data.TempData1,'|','$') as TempData1, "
            + "CardNo=(select top 1 CardNo from Card_Master_Info where CardFlag=0 and PatientID=Regist_Visit.PatientID and HospitalID=Regist_Visit.HospitalID) ";
        sqlStr += " from Regist_Visit  ";
        // The left joins keep visits that have no insurance cost record; those rows have null
        // InsuranceNo and TempData1, which the formatter turns into empty text. Because TempData1
        // has '|' replaced by '$', its content cannot add extra fields to the '|'-joined output
        // row.
        sqlStr += " left join Insurance_Outp_Cost_Master on Regist_Visit.ObillID=Insurance_Outp_Cost_Master.ObillID and Regist_Visit.HospitalID=Insurance_Outp_Cost_Master.HospitalID";
        sqlStr += " left join Insurance_Temp_Data on Insurance_Outp_Cost_Master.VisitNo=Insurance_Temp_Data.VisitNo and Insurance_Outp_Cost_Master.VisitNo=Insurance_Temp_Data.VisitNo and Insurance_Outp_Cost_Master.HospitalID=Insurance_Temp_Data.HospitalID";
        // A visit matches when its VisitNo starts with contextKey, or when the patient name
        // contains contextKey and VisitDate equals today as produced by convert style 120
        // (yyyy-mm-dd). Visits from earlier days can therefore only be found by visit number.
        sqlStr += " where Regist_Visit.HospitalID=@HospitalID and (Regist_Visit.VisitNo like @contextKey + '%' or (Regist_Visit.PatientName like '%' + @contextKey + '%' and Regist_Visit.VisitDate=convert(varchar(10),getdate(),120))) ";
        // Visits with RegistStatus 9 are left out.
        sqlStr += " and Regist_Visit.RegistStatus <> 9 ";
        // The connection string is read from configuration on every call.
        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();
        // count also sets the list's starting capacity, and a negative count makes the List
        // constructor throw.
        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        // Session["HospitalID"] must be set, because ToString on a missing entry throws
        // NullReferenceException. The Session object is only available here because the attribute
        // enables sessions.
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        // A null contextKey is bound as an empty string, so both patterns reduce to '%' and match
        // every non-null value, instead of NULL making each comparison unknown.
        cmd.Parameters.AddWithValue("@contextKey", contextKey ?? "");

        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            // AutoTextshow sets the output shape. With a comma it is a list of column names, and
            // each value is followed by '|': the spec 'VisitNo, PatientName' with values A1 and B
            // gives 'A1|B|'. Without a comma it names one column, and the row is that value alone,
            // with no trailing '|'.
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    // value starts as null, and null plus a string gives the string, so the first
                    // column needs no special case. A DBNull column adds empty text. A name that
                    // is not in the result set makes the reader indexer throw
                    // IndexOutOfRangeException.
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                // Here the name is used untrimmed, so a leading or trailing space makes the column
                // lookup fail.
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        // The query has no ORDER BY, so rows come back in whatever order SQL Server produces.
        return items.ToArray();
    }
    //护士站调用
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPatVisitInfo_oNurse(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Nurse-station visit lookup that selects only VisitNo, PatientID and PatientName, so
        // AutoTextshow may name only these three columns.
        string sqlStr = "select top " + count + " v.VisitNo as VisitNo,v.PatientID as PatientID,v.PatientName as PatientName ";
        sqlStr += " from regist_visit v  ";
        // RegistStatus<9 drops status 9 and every higher status. The name test has no visit-date
        // condition, so a name fragment matches visits from any day.
        sqlStr += " where  RegistStatus<9  and  v.HospitalID=@HospitalID and (v.VisitNo like @contextKey + '%' or (v.PatientName like '%' + @contextKey + '%' )) ";

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();
        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        // As in GetPatVisitInfo, contextKey is the search term and prefixText is not read.
        cmd.Parameters.AddWithValue("@contextKey", contextKey ?? "");

        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        return items.ToArray();
    }

    
     /// <summary>
     /// Patient lookup for referral registration over View_Pat_Info that adds address and nation
     /// fields. Errors inside the try block are caught, and the method returns null instead of an
     /// array.
     /// </summary>
     [WebMethod(EnableSession = true)]
     //转诊病人自动提示
     public string[] GetPatientInfo_ReferRegist(string prefixText, int count, string AutoTextshow, string contextKey)
     {
         // The inner join with G_S_Nation keeps only patients whose 民族 value matches a NationCode.
         // The left join to Pat_Extension_Info (pei) keeps patients that have no extension row.
         string sqlStr = " select top " + count + " 病人ID,姓名,性别,费别,年龄,出生日期,Address,NationName,NationCode from View_Pat_Info left join Pat_Extension_Info pei on pei.PatientID=View_Pat_Info.病人ID and pei.HospitalID=View_Pat_Info.医院ID inner join G_S_Nation on View_Pat_Info.民族=G_S_Nation.NationCode  ";
         sqlStr += "  where 医院ID=@HospitalID ";
         // The text filter is added only when contextKey contains '|'; otherwise every patient of
         // the hospital qualifies up to the limit. A null contextKey throws NullReferenceException
         // here, outside the try block, so the exception reaches the caller instead of becoming a
         // null result.
         if (contextKey.Contains('|'))
         {
             string[] para = contextKey.Split('|');
             // Both modes append the same clause. It matches 病人ID, 住院号 and 姓名 by prefix, and 门诊号
             // anywhere in the value.
             if (para[0] != "wb")
             {
                 sqlStr += " and (病人ID like @prefixText + '%' or 住院号 like @prefixText + '%' or 门诊号 like '%' + @prefixText + '%' or 姓名 like @prefixText + '%') ";
             }
             else
             {
                 sqlStr += " and (病人ID like @prefixText + '%'  or 住院号 like @prefixText + '%' or 门诊号 like '%' + @prefixText + '%' or 姓名 like @prefixText + '%') ";
             }
         }
         // Subtracting len(@prefixText) takes the same amount off every row, so rows sort by ID
         // length. With prefix '12', ID '123' scores 1 and ID '12345' scores 3, so the shorter ID
         // comes first. Ties have no fixed order.
         sqlStr += " order by len(病人ID)-len(@prefixText) ";

         string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
         SqlConnection conn = new SqlConnection(sqlstr);
         List<string> items = new List<string>(count);
         // rd starts as null so the finally block can tell whether ExecuteReader was reached.
         SqlDataReader rd = null;
         try
         {
             conn.Open();
             SqlCommand cmd = new SqlCommand(sqlStr, conn);
             // A missing session hospital throws inside the try block and ends in the catch, the
             // same as a connection, SQL or column-name error.
             cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
             cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
              rd = cmd.ExecuteReader();
             while (rd.Read())
             {
                 string value = null;
                 if (AutoTextshow.Contains(','))
                 {
                     string[] columns = AutoTextshow.Split(',');

                     for (int i = 0; i < columns.Length; i++)
                     {
                         value += rd[columns[i].ToString().Trim()] + "|";
                     }
                     items.Add(value);
                 }
                 else
                 {
                     items.Add(rd[AutoTextshow].ToString());
                 }
             }
         }
         catch
         {
             // On any caught exception the caller gets null rather than an empty array. The
             // finally block still runs and closes the reader and the connection.
             return null;
         }
         finally
         {
             if (rd != null)
             {
                 rd.Close();
                 rd.Dispose();
             }
             // Close on a connection that never opened does not throw, so this step also completes
             // when Open failed.
             conn.Close();
         }
         return items.ToArray();
     }


    //门诊病人查询
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPatientInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Outpatient lookup over View_Pat_Info that returns identity, insurance and document
        // fields plus CardNo, the first CardFlag=0 card for the patient in the same hospital. The
        // filter, ordering and null-on-error handling are the same as in
        // GetPatientInfo_ReferRegist. There is no nation join, so no patient is dropped for an
        // unmatched nation code.
        string sqlStr = " select top " + count + " 病人ID,姓名,性别,费别,年龄,医疗保险号,出生日期,住院号,门诊号,别名,证件号码,InsuranceType,InsuranceID,CardNo=(select top 1 CardNo from Card_Master_Info where CardFlag=0 and PatientID=View_Pat_Info.病人ID and HospitalID=View_Pat_Info.医院ID) from View_Pat_Info left join Pat_Extension_Info pei on pei.PatientID=View_Pat_Info.病人ID and pei.HospitalID=View_Pat_Info.医院ID   ";
        sqlStr += "  where 医院ID=@HospitalID ";
        // Without '|' in contextKey no text filter is added: prefixText is bound but not used, and
        // the first count patients of the hospital are returned.
        if (contextKey.Contains('|'))
        {
            string[] para = contextKey.Split('|');
            if (para[0] != "wb")
            {
                sqlStr += " and (病人ID like @prefixText + '%' or 住院号 like @prefixText + '%' or 门诊号 like '%' + @prefixText + '%' or 姓名 like @prefixText + '%') ";
            }
            else
            {
                sqlStr += " and (病人ID like @prefixText + '%'  or 住院号 like @prefixText + '%' or 门诊号 like '%' + @prefixText + '%' or 姓名 like @prefixText + '%') ";
            }
        }
        sqlStr += " order by len(病人ID)-len(@prefixText) ";

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        List<string> items = new List<string>(count);
        SqlDataReader rd = null;
        try
        {
            conn.Open();
            SqlCommand cmd = new SqlCommand(sqlStr, conn);
            cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
            cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
             rd = cmd.ExecuteReader();
            while (rd.Read())
            {
                string value = null;
                if (AutoTextshow.Contains(','))
                {
                    string[] columns = AutoTextshow.Split(',');

                    for (int i = 0; i < columns.Length; i++)
                    {
                        value += rd[columns[i].ToString().Trim()] + "|";
                    }
                    items.Add(value);
                }
                else
                {
                    items.Add(rd[AutoTextshow].ToString());
                }
            }
        }
        catch
        {
            // An AutoTextshow column that is not in this select list also ends here, as null.
            return null;
        }
        finally
        {
            if (rd != null)
            {
                rd.Close();
                rd.Dispose();
            }
            conn.Close();
        }
        return items.ToArray();
    }
    //护士站病人查询
    [WebMethod(EnableSession = true)]
    public string[] GetPatientInfo_oNurse(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Nurse-station patient lookup on Pat_Master_Info that returns only PatientID and Name. It
        // has no hospital condition and no ORDER BY, so rows from any hospital can come back in
        // any order.
        string sqlStr = "select top " + count + " PatientID,Name  ";
        sqlStr += " from Pat_Master_Info ";
        // '1=1' lets the optional clause below begin with 'and' whether or not it is added.
        sqlStr += " where 1=1 ";
        if (contextKey.Contains('|'))
        {
            string[] para = contextKey.Split('|');
            // Both modes match PatientID or Name by prefix. Without '|' in contextKey no filter is
            // added, and the first count rows of the table are returned.
            if (para[0] != "wb")
            {
                sqlStr += " and ( PatientID like @prefixText + '%' or Name like @prefixText + '%' ) ";
            }
            else
            {
                sqlStr += " and ( PatientID like @prefixText + '%' or Name like @prefixText + '%' )";
            }
        }

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();

        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        // Only @prefixText is bound. The session is not read, so this lookup works even when no
        // HospitalID is stored.
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");

        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        return items.ToArray();
    }


    //住院病人查询
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPatientInfo_In_Hospital(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // sqlStr stays empty when contextKey has no '|', and ExecuteReader then throws
        // InvalidOperationException because the command has no text.
        string sqlStr = "";
        if (contextKey.Contains('|'))
        {
            // contextKey is read as 'mode|scope'. Mode 'wb' searches WangCode and any other mode
            // searches PhoneticCode. Scope '0' searches all master patient records; any other
            // scope searches only inpatients of the session hospital. For example, 'wb|1' searches
            // inpatients by WangCode.
            string[] para = contextKey.Split('|');
            if (para[1] == "0")
            {
                // The aliases reuse the names of the View_Pat_Info columns, so a spec such as
                // '病人ID,姓名' also works here. datediff(yy, ...) counts year boundaries crossed, so
                // 年龄 is one higher than the completed age until the birthday in the current year.
                sqlStr = " select top " + count + " '病人ID'=PatientID, '姓名'=Name,'性别'=Sex,'费别'=FeeType, '年龄'=datediff(yy, Birthday, getdate()) ";
                // This scope has no hospital condition, so @HospitalID is bound but not
                // referenced.
                sqlStr += " From Pat_Master_Info Where 1=1 ";
                if (para[0] != "wb")
                {
                    // All four tests have '%' on both sides, so '12' matches any ID, inpatient
                    // number, code or name that contains 12 anywhere.
                    sqlStr += " and  (Patientid like '%' + @prefixText + '%' or InpNo like '%' + @prefixText + '%'   or PhoneticCode like '%' + @prefixText + '%' or Name like '%' + @prefixText + '%') ";
                }
                else
                {
                    sqlStr += " and  (Patientid like '%' + @prefixText + '%' or InpNo like '%' + @prefixText + '%' or WangCode like '%' + @prefixText + '%' or Name like '%' + @prefixText + '%' ) ";
                }
            }
            else
            {
                // The inpatient scope joins Pat_In_Hospital to Pat_Master_Info on PatientID alone
                // and adds 住院ID, 入院时间, 预交金, 费用 and 应收费用. AutoTextshow may name those columns only
                // in this scope.
                sqlStr = " select top " + count + " '病人ID'=PIH.PatientID,'住院ID'=PIH.AdmissionID, '姓名'=PMI.Name,'性别'=PMI.Sex,'费别'=PMI.FeeType,'入院时间'=AdmissionDate, ";
                sqlStr += " '年龄'=datediff(yy, PMI.Birthday, getdate()), Prepayment as '预交金' , Cost as '费用' , Fee as '应收费用' ";
                sqlStr += " From Pat_In_Hospital AS PIH Inner Join Pat_Master_Info AS PMI ";
                sqlStr += " On PIH.Patientid=PMI.Patientid   ";
                // The hospital limit applies to Pat_In_Hospital only.
                sqlStr += " Where PIH.Hospitalid=@HospitalID ";
                if (para[0] != "wb")
                {
                    sqlStr += " and  (PIH.Patientid like '%' + @prefixText + '%' or PMI.InpNo like '%' + @prefixText + '%' or PMI.PhoneticCode like '%' + @prefixText + '%' or PMI.Name like '%' + @prefixText + '%') ";
                }
                else
                {
                    sqlStr += " and  (PIH.Patientid like '%' + @prefixText + '%' or PMI.InpNo like '%' + @prefixText + '%' or PMI.WangCode like '%' + @prefixText + '%' or PMI.Name like '%' + @prefixText + '%' ) ";

                }
            }
        }

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();

        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        // Convert.ToString turns a missing session value into an empty string instead of throwing,
        // unlike the ToString calls in the other lookups.
        cmd.Parameters.AddWithValue("@HospitalID", Convert.ToString(Session["HospitalID"]));
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        return items.ToArray();
    }

    //住院病人查询
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPatByInpNo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Looks up patients by inpatient number or patient ID. It uses the same 'mode|scope'
        // contextKey as GetPatientInfo_In_Hospital but reads only the scope. Without '|' the text
        // stays empty and ExecuteReader throws.
        string sqlStr = "";
        if (contextKey.Contains('|'))
        {
            string[] para = contextKey.Split('|');
            if (para[1] == "0")
            {
                // charindex(@prefixText, col) > 0 is true when the text occurs anywhere in the
                // column; for '05', InpNo 'A0512' gives 2 and matches. An empty prefixText gives 0
                // for every row, so nothing matches, unlike the LIKE-based lookups. (nolock) reads
                // without waiting on locks and can see uncommitted rows. The constant '住院ID'=0
                // gives both scopes the same aliases apart from 入院时间.
                sqlStr = @" select top " + count + @" '住院号'=InpNo,'病人ID'=PatientID,'住院ID'=0, '姓名'=Name,'性别'=Sex,'费别'=FeeType, '年龄'=datediff(yy, Birthday, getdate()) 
                                from Pat_Master_Info (nolock) where  (charindex(@prefixText,InpNo) > 0 or charindex(@prefixText,PatientID) > 0) ";
            }
            else
            {
                // InpNo and AdmissionDate come from Pat_Admission_Info, matched on patient,
                // admission and hospital. Only admissions that have such a row appear, and the
                // session hospital filter is applied to Pat_In_Hospital.
                sqlStr = @" select top " + count + @" '住院号'=a.InpNo,'病人ID'=i.PatientID,'住院ID'=i.AdmissionID, '姓名'=m.Name,'性别'=m.Sex,'费别'=m.FeeType,
                            '入院时间'=a.AdmissionDate,'年龄'=datediff(yy, m.Birthday, getdate())
                            from Pat_In_Hospital (nolock) as i inner join Pat_Master_Info (nolock) as m on i.Patientid=m.PatientID 
                            inner join Pat_Admission_Info (nolock) a on i.PatientID=a.PatientID and i.AdmissionID=a.AdmissionID and i.HospitalID=a.HospitalID  
                            where i.Hospitalid=@HospitalID and (charindex(@prefixText,a.InpNo) > 0 or charindex(@prefixText,a.PatientID) > 0)";
            }
        }

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();

        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Convert.ToString(Session["HospitalID"]));
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        return items.ToArray();
    }

    //卡片录入病人查询
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPatientInfoByCardNo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Card lookup that returns patient fields for each card of the session hospital whose
        // CardNo contains prefixText; contextKey is not read. A patient with several matching
        // cards gives one row per card.
        string sqlStr = "";
        // The age here is exposed as Age, not 年龄, so an AutoTextshow spec must use that name.
        sqlStr = " select top " + count + " c.PatientID,c.CardNo,m.Name,m.Sex,datediff(yy,m.Birthday,getdate()) as 'Age',m.FeeType ";
        // Only the card table is filtered by hospital; the join to Pat_Master_Info uses PatientID
        // alone.
        sqlStr = sqlStr + " from Card_Master_Info c inner join Pat_Master_Info m on c.PatientID=m.PatientID  Where c.HospitalId=@HospitalID ";
        sqlStr = sqlStr + " and  (CardNo like '%' + @prefixText + '%') ";

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();

        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        return items.ToArray();
    }

    //药品处方名
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPriceNameInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // contextKey must have at least three parts, 'mode|class|scope', or reading paramsArr[2]
        // throws IndexOutOfRangeException. For example, 'py||1' searches all of Price_List by
        // PhoneticCode with no class limit.
        string[] paramsArr = contextKey.Split('|');
        // The table name is always one of these two literals, chosen by whether the scope part
        // equals "1".
        string priceList = paramsArr[2] == "1" ? "Price_List" : "View_Price_List";//如果是1则查所有
        // The limit is fixed at 25 here; count only sizes the list. StopFlag is '已停' when StopDate
        // is before now, and a null StopDate is replaced by a later date, so items with no stop
        // date are not flagged.
        string sqlStr = "  select top 25 Name,case when isnull(StopDate,'2099-10-10')<getdate() then '已停' else '' end as 'StopFlag' from  " + priceList + "  ";
        sqlStr += " where ";
        sqlStr = sqlStr + " HospitalID=@HospitalID and ";
        // Matching happens on Price_Name. A price item is kept when any of its Price_Name rows has
        // PhoneticCode (WangCode in 'wb' mode) or PriceCode containing prefixText.
        sqlStr += " Code in (select distinct PriceCode from Price_Name where";
        if (paramsArr[0] != "wb")
        {
            sqlStr += "  ( PhoneticCode like '%' + @prefixText + '%' or PriceCode like '%' + @prefixText + '%' )  ";
        }
        else
        {
            sqlStr += "  ( WangCode like '%' + @prefixText + '%' or PriceCode like '%' + @prefixText + '%' ) ";
        }
        // An empty class part skips the class test. Otherwise Class is tested inside the
        // Price_Name subquery, so it filters name rows, not the price list. @Class is bound in
        // both cases.
        if (paramsArr[1] != "")
        {
            sqlStr += " and Class=@Class";
        }
        sqlStr += " ) ";
        // Shorter names come first, so a short exact name ranks above longer names that contain
        // it.
        sqlStr += "   order by  LEN(Name) asc ";

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();

        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        cmd.Parameters.AddWithValue("@Class", paramsArr[1]);
        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        return items.ToArray();
    }

    //从价格表取处方名---相同不相同的计算的取不相同的，取处方名
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPriceNameInfo_ByPrice(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // contextKey needs at least two parts, 'mode|class', or reading paramsArr[1] throws
        // IndexOutOfRangeException.
        string[] paramsArr = contextKey.Split('|');
        // The hospital is read once and used for both @HospitalID references, in the outer view
        // and in the Price_Name subquery.
        string h = Session["HospitalID"].ToString();
        // SELECT DISTINCT with ORDER BY requires the ordered expression to be in the select list,
        // which is why len(Name) is selected. Rows are distinct on name, code and length together,
        // so one name with two codes appears twice. The limit is fixed at 15.
        string sqlStr = "  select distinct top 15 Name,code,len(Name) from View_Price_List where hospitalID=@HospitalID and Code in ";
        sqlStr += " (select distinct PriceCode from Price_Name where hospitalID=@HospitalID ";
        if (paramsArr[0] != "wb")
        {
            sqlStr += " and ( PhoneticCode like '%' + @prefixText + '%' or PriceCode like '%' + @prefixText + '%' )  ";
        }
        else
        {
            sqlStr += "  and ( WangCode like '%' + @prefixText + '%' or PriceCode like '%' + @prefixText + '%' ) ";
        }
        sqlStr += " ) ";
        // Here the class test comes after the subquery closes, so Class filters View_Price_List
        // rows. In GetPriceNameInfo it filters Price_Name rows instead.
        if (paramsArr[1] != "")
        {
            sqlStr += " and Class=@Class";
        }
        sqlStr += "   order by  LEN(Name) asc ";

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();

        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        cmd.Parameters.AddWithValue("@HospitalID", h);
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        cmd.Parameters.AddWithValue("@Class", paramsArr[1]);
        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        return items.ToArray();
    }

    //医保处方名
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetInsurancePriceName(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Insurance price lookup in which contextKey is the insurance type.
        string sqlStr = " select top " + count + " PriceName from Insurance_Price_List ";
        sqlStr = sqlStr + "where HospitalID=@HospitalID ";
        // An empty contextKey drops the type condition, so every insurance type of the hospital is
        // searched. A null contextKey is not equal to "", so it adds the condition, and the value
        // bound below is an empty string.
        if (contextKey != "")
        {
            sqlStr = sqlStr + " and InsuranceType=@InsuranceType ";
        }
        // InputCode matches anywhere, but InsuranceCode matches only by prefix: for '12',
        // InputCode 'A12' matches while InsuranceCode 'A12' does not. Shorter names sort first.
        sqlStr += " and  (InputCode like '%' + @prefixText + '%' or InsuranceCode like @prefixText + '%') order by len(PriceName) ";

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();

        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        cmd.Parameters.AddWithValue("@InsuranceType", contextKey ?? "");
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        return items.ToArray();
    }

    //从员工信息表中取数据
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] Get_EconWorkerList(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Staff lookup that starts from econ_worker_info and needs a G_B_Worker row in the same
        // hospital. G_B_Dept is left-joined, so workers with no matching department still appear,
        // with a null DeptName.
        string sqlStr = " select top " + count + " A.workerID,B.Name,B.DeptIDServe,C.DeptName from econ_worker_info A "
        + " inner join G_B_Worker B on A.WorkerID=B.WorkerID and A.HospitalID=B.HospitalID "
        + "  left join G_B_Dept C on B.DeptIDServe=C.DeptID and A.HospitalID=C.HospitalID ";
        sqlStr = sqlStr + "where  A.HospitalID=@HospitalID ";
        // The text and flag filters apply only when contextKey contains '|' and prefixText is not
        // empty. An empty prefixText lists all staff of the hospital, ignoring the flag. A null
        // prefixText passes this test and is bound as '', so the prefix patterns match everyone
        // who has the flag.
        if (contextKey.Contains('|') && prefixText!="")
        {
            string[] para = contextKey.Split('|');
            if (para[0] != "wb")
            {
                sqlStr += " and (B.Name like @prefixText + '%' or B.WorkerNo like @prefixText + '%' or B.PhoneticCode like @prefixText + '%') ";
            }
            else
            {
                sqlStr += " and (B.Name like @prefixText + '%' or B.WorkerNo like @prefixText + '%' or B.WangCode like @prefixText + '%') ";
            }
            // contextKey needs three parts, for example 'py||5', or reading para[2] throws. The
            // third part picks one permission flag: '1' PrepayFlag, '3' RegistInvoiceFlag, '5'
            // oInvoiceFlag, '6' iInvoiceFlag. Any other value adds no flag test.
            switch (para[2].Trim())
            {
                case "1":  //预交金
                    sqlStr += " and PrepayFlag ='1'";
                    break;
                case "3":  // 挂号
                    sqlStr += " and RegistInvoiceFlag ='1'";
                    break;
                case "5":  //门诊
                    sqlStr += " and oInvoiceFlag ='1'";
                    break;
                case "6":  //住院
                    sqlStr += " and iInvoiceFlag ='1'";
                    break;
            }
        }
        // Staff are sorted by name in the database collation, not by name length as in the price
        // lookups.
        sqlStr += " order by b.Name asc";

        string sqlstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection conn = new SqlConnection(sqlstr);
        conn.Open();

        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sqlStr, conn);
        cmd.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader rd = cmd.ExecuteReader();
        while (rd.Read())
        {
            string value = null;
            if (AutoTextshow.Contains(','))
            {
                string[] columns = AutoTextshow.Split(',');

                for (int i = 0; i < columns.Length; i++)
                {
                    value += rd[columns[i].ToString().Trim()] + "|";
                }
                items.Add(value);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        conn.Close();
        return items.ToArray();
    }
}

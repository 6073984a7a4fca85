/*
 * Serves autocomplete lookups as session-enabled web methods. Each method takes the typed text, a
 * row limit, a comma list of column names to echo back and a context key. Every method builds a
 * SQL SELECT scoped to the HospitalID held in the session, appends text filters, runs it on the
 * connection string from the HISSqlConnect app setting and turns each row into one string. In most
 * methods the context key is split on '|': the first segment picks whether the typed text is
 * matched against WangCode or PhoneticCode, and in several the second segment narrows results by
 * ward, department, stock department or class. No state is shared between calls beyond the session
 * value and configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data.SqlClient;
using System.Web.Script.Services;
using System.Configuration;

public partial class cyridex_AutoComplete : System.Web.Services.WebService {
    #region  供应商
    /// <summary>
    /// Matches suppliers of the session hospital whose name, ID or spelling code contains the typed
    /// text. The filter is added only when contextKey holds a '|' and prefixText is not empty, so
    /// an empty prefix returns the first count suppliers. EnableSession is required because the
    /// query reads Session["HospitalID"].
    /// </summary>
    [WebMethod(EnableSession = true)]
    //GetDrug_Manufacturer2
        public string[] GetDrug_Manufacturer2(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // count is an int, so it is spliced in as digits: count 10 gives "select top 10 *". Zero
        // returns no rows, and a negative value makes SQL Server reject the TOP clause.
        string sqlStr = " select top " + count + " * from Drug_Manufacturer  ";
        sqlStr += "where  HospitalID=@HospitalID ";
        // contextKey.Contains('|') resolves to LINQ's Enumerable.Contains over the string's
        // characters, and a null contextKey throws here. A null prefixText passes the != "" test
        // and is bound as an empty string below, giving '%%', which matches every non-null column.
        if (contextKey.Contains('|') && prefixText != "")
        {
            string[] KeyAll = contextKey.Split('|');
            // Only the segment before '|' is read here. "wb" switches the spelling-code column to
            // WangCode, and any other value uses PhoneticCode. The second segment never filters
            // suppliers, so "wb|" and "wb|X1" behave the same.
            if (KeyAll[0] == "wb")
            {
                sqlStr += " and (ManufacturerName like '%'+@prefixText+'%' or ManufacturerID like '%'+@prefixText+'%' or WangCode like '%'+@prefixText+'%') ";
            }
            else
            {
                sqlStr += " and (ManufacturerName like '%'+@prefixText+'%' or ManufacturerID like '%'+@prefixText+'%' or PhoneticCode like '%'+@prefixText+'%') ";
            }
        }

        // Shorter manufacturer names come first, so "AB" is listed before "AB Trading" when both
        // match. Names of equal length have no defined order among themselves.
        sqlStr += " order by len(ManufacturerName) asc";
        // The setting is read on every call. If it is absent, the connection gets no connection
        // string and Open throws.
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        // Session["HospitalID"] must be set before any call; when it is missing, ToString on null
        // throws NullReferenceException. Every query in this class is restricted to this hospital.
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        // The typed text is bound as a parameter and joined with '%' inside SQL, so it never
        // becomes part of the statement text. A '%' or '_' typed by the user still acts as a LIKE
        // wildcard.
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        // Rows are read forward one at a time into items in the order the database returns them.
        // If nothing matches, an empty array is returned.
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            // A comma means several columns: each name is trimmed and its value appended with a
            // trailing '|'. For "ManufacturerID, ManufacturerName" and a row (M01, Alpha), the
            // item is "M01|Alpha|", because strTemp starts null and null + "M01" + "|" is "M01|".
            // A DBNull value adds an empty string, as in "M01||". A name not in the result set
            // throws IndexOutOfRangeException from the reader indexer.
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                // A single column name is used exactly as given, without trimming, and the item
                // has no '|' separator. "ManufacturerName " with a trailing space would not be
                // found.
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        // The reader is closed before the connection, which is closed explicitly since no using
        // block owns it. Closing the connection returns it to the ADO.NET pool.
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }
    #endregion
    #region     供应商所有信息
    /// <summary>
    /// Builds the same SQL, binds the same parameters and formats rows the same way as
    /// GetDrug_Manufacturer2, so the two return the same items for the same arguments.
    /// </summary>
    [WebMethod(EnableSession = true)]
        public string[] GetDrug_ManufacturerAll(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sqlStr = " select top " + count + " * from Drug_Manufacturer  ";
        sqlStr += "where  HospitalID=@HospitalID ";
        if (contextKey.Contains('|') && prefixText != "")
        {
            string[] KeyAll = contextKey.Split('|');
            if (KeyAll[0] == "wb")
            {
                sqlStr += " and (ManufacturerName like '%'+@prefixText+'%' or ManufacturerID like '%'+@prefixText+'%' or WangCode like '%'+@prefixText+'%') ";
            }
            else
            {
                sqlStr += " and (ManufacturerName like '%'+@prefixText+'%' or ManufacturerID like '%'+@prefixText+'%' or PhoneticCode like '%'+@prefixText+'%') ";
            }
        }

        sqlStr += " order by len(ManufacturerName) asc";
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }
    #endregion
    #region  根据床位号、姓名、住院号获取病人
    /// <summary>
    /// Looks up patients with DischargeFlag=0 by exact bed number, exact patient ID or a spelling
    /// code that starts with the typed text. Without a '|' in contextKey none of these filters are
    /// added, and the first count such patients of the hospital are returned in no set order.
    /// </summary>
    [WebMethod(EnableSession = true)]
        public string[] GetPatByBedNo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Only bed number, name, patient ID and admission ID are selected, so AutoTextshow must
        // name columns from these four.
        string sqlStr = " select top " + count + " RoomBedNo,m.Name,p.PatientID,p.AdmissionID from Pat_In_Hospital p inner join Pat_Master_Info m on p.PatientID=m.PatientID ";
        sqlStr += "where p.HospitalID=@HospitalID  and DischargeFlag=0  ";
        // Splitting a string that contains '|' always yields at least two parts, so KeyAll[1]
        // exists. For "wb|" it is empty and the ward filter is skipped.
        if (contextKey.Contains('|'))
        {
            string[] KeyAll = contextKey.Split('|');
            if (KeyAll[1].Length > 0)
            {
                sqlStr += " and p.Ward=@Key ";
            }
            if (KeyAll[0] == "wb")
            {
                // Bed number and patient ID need an exact match while the spelling code matches as
                // a prefix. Typing "12" finds bed 12 and patient ID 12 but not bed 120.
                sqlStr += " and  (p.RoomBedNo = @prefixText or m.WangCode like @prefixText+'%' or p.PatientID = @prefixText) ";
            }
            else
            {
                sqlStr += " and (p.RoomBedNo = @prefixText or m.PhoneticCode like @prefixText+'%' or p.PatientID = @prefixText) ";
            }
        }
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        // @Key is bound from the second context segment, or as an empty string when there is no
        // '|'. The SQL refers to it only when that segment is non-empty.
        myCommand.Parameters.AddWithValue("@Key", contextKey.Contains('|') ? contextKey.Split('|')[1] : "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }

    /// <summary>
    /// 根据病区ID调用出病人(在院)
    /// </summary>
    /// <param name="prefixText"></param>
    /// <param name="count"></param>
    /// <param name="AutoTextshow"></param>
    /// <param name="contextKey"></param>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public string[] GetPatInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Finds patients joined to Pat_In_Hospital whose patient ID, InpNo or spelling code
        // contains the typed text, optionally limited to a ward or department. PID_Order is '1'
        // only for an exact patient ID match, so that row sorts first.
        string sqlStr = " select top " + count + " (Case A.PatientID When @prefixText Then '1' Else '2' End) AS PID_Order,RoomBedNo,A.PatientID,AdmissionID,Name,Sex from Pat_Master_Info A  Inner join Pat_In_Hospital B  on A.PatientID = B.PatientID  ";
        sqlStr += "where B.HospitalID=@HospitalID  ";
        if (contextKey.Contains('|'))
        {
            string[] KeyAll = contextKey.Split('|');
            if (KeyAll[1].Length > 0)
            {
                // The second segment is compared with both Ward and Dept, so one key can name
                // either a ward or a department.
                sqlStr += " and (B.Ward=@Key or B.Dept=@Key) ";
            }
            if (KeyAll[0] != "wb")
            {
                sqlStr += " and  ((A.PatientID like '%'+@prefixText+'%') or (A.InpNo like '%'+@prefixText+'%') or (PhoneticCode like '%'+@prefixText+'%')) ";
            }
            else
            {
                sqlStr += " and  ((A.PatientID like '%'+@prefixText+'%') or (A.InpNo like '%'+@prefixText+'%') or (WangCode like '%'+@prefixText+'%') )";
            }
            // Ordering is added only inside this branch. For typed "123" and IDs 0123, 1234 and
            // 123: 123 gets PID_Order 1 and comes first, then the two four-character IDs by
            // trimmed length, with 0123 before 1234 by text. Without a '|' there is neither a text
            // filter nor an ORDER BY, so TOP keeps whichever rows SQL Server returns first.
            sqlStr += " order by PID_Order,len(LTrim(RTrim(A.PatientID))),A.PatientID ASC ";
        }
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCommand.Parameters.AddWithValue("@Key", contextKey.Contains('|') ? contextKey.Split('|')[1] : "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }
    /// <summary>
    /// 根据病区ID调用出病人(在院+出院未结算)
    /// </summary>
    /// <param name="prefixText"></param>
    /// <param name="count"></param>
    /// <param name="AutoTextshow"></param>
    /// <param name="contextKey"></param>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public string[] GetPatAdmisInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Matches patients by patient ID, InpNo or spelling code, optionally by ward, and returns
        // their AdmissionID. The WHERE test on b.hospitalID is NULL for master rows with no
        // Pat_In_Hospital match, so those rows drop out despite the left join.
        string sqlStr = " select top " + count + " (Case A.PatientID When @prefixText Then '1' Else '2' End) AS PID_Order,A.PatientID,name,AdmissionID from Pat_Master_Info A  left join Pat_In_Hospital B  on A.PatientID = B.PatientID   ";
        sqlStr += "where b.hospitalID=@HospitalID ";

        if (contextKey.Contains('|'))
        {
            string[] KeyAll = contextKey.Split('|');
            if (KeyAll[1].Length > 0)
            {
                sqlStr += " and B.Ward=@Key ";
            }
            if (KeyAll[0] != "wb")
            {
                sqlStr += " and  (A.PatientID like '%'+@prefixText+'%' or A.InpNo like '%'+@prefixText+'%'  or PhoneticCode like '%'+@prefixText+'%') ";
            }
            else
            {
                sqlStr += " and  (A.PatientID like '%'+@prefixText+'%' or A.InpNo like '%'+@prefixText+'%' or WangCode like '%'+@prefixText+'%') ";
            }
            // Uses the same ranking as GetPatInfo: an exact patient ID first, then shorter IDs,
            // then by text.
            sqlStr += " order by PID_Order,len(LTrim(RTrim(A.PatientID))),A.PatientID ASC ";
        }
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCommand.Parameters.AddWithValue("@Key", contextKey.Contains('|') ? contextKey.Split('|')[1] : "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();

        return items.ToArray();
    }
    /// <summary>
    /// 根据病区ID调用出病人(出院未结算)
    /// </summary>
    /// <param name="prefixText"></param>
    /// <param name="count"></param>
    /// <param name="AutoTextshow"></param>
    /// <param name="contextKey"></param>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public string[] GetPatInfo2(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // The derived table B keeps one discharged admission per patient. Rows with a
        // DischargeDate are numbered per PatientID by AdmissionID descending, and only number 1 is
        // kept. If a patient has admissions 2 and 3 discharged and admission 4 still open,
        // admission 4 is filtered out before numbering, so admission 3 is returned. Patients with
        // no discharged admission do not appear, since B is inner joined.
        string sqlStr = " select top " + count + " (Case A.PatientID When @prefixText Then '1' Else '2' End) AS PID_Order,A.PatientID,name,AdmissionID from Pat_Master_Info A  inner join (select PatientID,AdmissionID,HospitalID,DischargeWard,DischargeDept from (select PatientID,AdmissionID ,HospitalID,DischargeWard,DischargeDept,row_number() over (partition by PatientID order by AdmissionID desc) as rowindex from  Pat_Admission_Info where DischargeDate is not null) as a where a.rowindex = 1) B  on A.PatientID = B.PatientID   ";
        sqlStr += "where b.HospitalID=@HospitalID ";
        if (contextKey.Contains('|'))
        {
            string[] KeyAll = contextKey.Split('|');
            if (KeyAll[1].Length > 0)
            {
                // The key is checked against the discharge ward and discharge department of that
                // admission, not any current placement.
                sqlStr += " and (B.DischargeWard=@Key or B.DischargeDept=@Key) ";
            }
            if (KeyAll[0] != "wb")
            {
                sqlStr += " and  ((A.PatientID like '%'+@prefixText+'%') or (A.InpNo like '%'+@prefixText+'%')  or (PhoneticCode like '%'+@prefixText+'%')) ";
            }
            else
            {
                sqlStr += " and  ((A.PatientID like '%'+@prefixText+'%') or (A.InpNo like '%'+@prefixText+'%')  or (WangCode like '%'+@prefixText+'%')) ";
            }
            sqlStr += " order by PID_Order,len(LTrim(RTrim(A.PatientID))),A.PatientID ASC ";
        }
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCommand.Parameters.AddWithValue("@Key", contextKey.Contains('|') ? contextKey.Split('|')[1] : "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }
    #endregion
    #region   根据器械编码、名称获取器械信息
    /// <summary>
    /// Lists distinct instrument code and name pairs present in stock for the hospital. DISTINCT is
    /// applied before TOP, so three stock rows of one instrument count once toward count.
    /// </summary>
    [WebMethod(EnableSession = true)]
    //GetInstrmStockInfo
        public string[] GetInstrmStockInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sqlStr = "select distinct top " + count + " Instrm_Stock.InstrumentCode,InstrumentName from Instrm_Stock inner join  Instrm_Master_Info on Instrm_Master_Info.hospitalID=Instrm_Stock.hospitalID and  Instrm_Master_Info.InstrumentCode=Instrm_Stock.InstrumentCode \r\nleft join Instrm_Manufacturer  on Instrm_Manufacturer.ManufacturerID=Instrm_Stock.ManufacturerID and Instrm_Manufacturer.HospitalID=Instrm_Stock.HospitalID  ";
        sqlStr += "where Instrm_Stock.HospitalID=@HospitalID ";
        // Without a '|' in contextKey, neither the text filter nor the stock department filter is
        // added, so the typed text has no effect.
        if (contextKey.Contains('|'))
        {

            string[] KeyAll = contextKey.Split('|');
            if (KeyAll[0] != "wb")
            {
                sqlStr += " and  (InstrumentName like '%'+@prefixText+'%' or InstrumentEName like '%'+@prefixText+'%' or Instrm_Master_Info.PhoneticCode like '%'+@prefixText+'%') ";
            }
            else
            {
                sqlStr += " and  (InstrumentName like '%'+@prefixText+'%' or InstrumentEName like '%'+@prefixText+'%' or Instrm_Master_Info.WangCode like '%'+@prefixText+'%' ) ";
            }
            // A non-empty second segment limits results to stock held in that department: "wb|D01"
            // searches only D01, while "wb|" searches all departments.
            if (KeyAll[1] != "")
            {
                sqlStr += " and instrm_stock.stockdept=@Key";
            }
        }
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCommand.Parameters.AddWithValue("@Key", contextKey.Contains('|') ? contextKey.Split('|')[1] : "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }
    #endregion
    #region  器械自动补全
    /// <summary>
    /// Returns one row per instrument and distinct stock combination of spec, batch, manufacturer
    /// and unit, with the manufacturer name taken through the stock row. An instrument with no
    /// stock still appears once, with NULL stock columns that format as empty strings.
    /// </summary>
    [WebMethod(EnableSession = true)]
    //GetInstrmInfo
        public string[] GetInstrmInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // LocalityName maps LocalityFlag '0', '1', '3' and '9' to display labels; any other flag,
        // including NULL, yields NULL. There is no ORDER BY, so which rows TOP keeps is not fixed.
        string sqlStr = "  select top  " + count + "  imi.InstrumentCode,InstrumentSpec,BatchNo,StockUnit,imi.InstrumentName,isk.ManufacturerID,ManufacturerName,imi.InstrumentUnit,imi.LimitYear,LocalityFlag,case LocalityFlag when '0' then '国产' when '1' then '合资' when '3' then '进口' when '9' then '其它' end as 'LocalityName',imi.InstrmClass from Instrm_Master_Info imi left join (select distinct InstrumentCode ,InstrumentSpec,BatchNo,ManufacturerID,StockUnit,HospitalID from Instrm_Stock  group by InstrumentCode ,InstrumentSpec,BatchNo,ManufacturerID,StockUnit,HospitalID) isk on imi.InstrumentCode=isk.InstrumentCode and imi.HospitalID=isk.HospitalID left join Instrm_Manufacturer im on isk.ManufacturerID=im.ManufacturerID and isk.HospitalID=im.HospitalID ";
        sqlStr += "where imi.HospitalID=@HospitalID ";
        // The filter matches name, English name or spelling code containing the typed text. The
        // second context segment is not read, and without a '|' no text filter is applied.
        if (contextKey.Contains('|'))
        {

            string[] KeyAll = contextKey.Split('|');
            if (KeyAll[0] != "wb")
            {
                sqlStr += " and  (InstrumentName like '%'+@prefixText+'%' or InstrumentEName like '%'+@prefixText+'%' or imi.PhoneticCode like '%'+@prefixText+'%') ";
            }
            else
            {
                sqlStr += " and  (InstrumentName like '%'+@prefixText+'%' or InstrumentEName like '%'+@prefixText+'%' or imi.WangCode like '%'+@prefixText+'%' ) ";
            }
        }
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }
    #region  药品自动补全(供物资调用)
    /// <summary>
    /// Has the same shape as GetInstrmInfo but omits BatchNo from the output. The subquery groups
    /// by BatchNo, but DISTINCT over the remaining columns merges rows that differ only by batch.
    /// An instrument stocked in two batches with the same spec, manufacturer and unit therefore
    /// yields one row.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public string[] GetInstrmInfo3(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sqlStr = "  select top  " + count + "  imi.InstrumentCode,InstrumentSpec,StockUnit,imi.InstrumentName,isk.ManufacturerID,ManufacturerName,imi.InstrumentUnit,imi.LimitYear,LocalityFlag,case LocalityFlag when '0' then '国产' when '1' then '合资' when '3' then '进口' when '9' then '其它' end as 'LocalityName',imi.InstrmClass from Instrm_Master_Info imi left join (select distinct InstrumentCode ,InstrumentSpec,ManufacturerID,StockUnit,HospitalID from Instrm_Stock  group by InstrumentCode ,InstrumentSpec,BatchNo,ManufacturerID,StockUnit,HospitalID) isk on imi.InstrumentCode=isk.InstrumentCode and imi.HospitalID=isk.HospitalID left join Instrm_Manufacturer im on isk.ManufacturerID=im.ManufacturerID and isk.HospitalID=im.HospitalID ";
        sqlStr += "where imi.HospitalID=@HospitalID ";
        if (contextKey.Contains('|'))
        {

            string[] KeyAll = contextKey.Split('|');
            if (KeyAll[0] != "wb")
            {
                sqlStr += " and  (InstrumentName like '%'+@prefixText+'%' or InstrumentEName like '%'+@prefixText+'%' or imi.PhoneticCode like '%'+@prefixText+'%') ";
            }
            else
            {
                sqlStr += " and  (InstrumentName like '%'+@prefixText+'%' or InstrumentEName like '%'+@prefixText+'%' or imi.WangCode like '%'+@prefixText+'%' ) ";
            }
        }
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }

    #endregion
    [WebMethod(EnableSession = true)]
    //GetInstrmInfo2
        public string[] GetInstrmInfo2(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // NOT EXISTS keeps a stock row only when no other row with the same code, spec, batch,
        // manufacturer, unit and hospital has a later PurchaseDate. This gives the latest purchase
        // and its Price per combination; two rows sharing the latest date are both kept, and a row
        // with NULL in any compared column finds no match and is kept. Unit falls back to the
        // master InstrumentUnit when StockUnit is NULL, and the manufacturer comes from the master
        // record rather than the stock row.
        string sqlStr = "    select top " + count + "  imi.InstrumentCode,imi.InstrumentName,Unit=(case  when isk.StockUnit  is null then  imi.InstrumentUnit else isk.StockUnit end),isk.InstrumentSpec,isk.BatchNo,im.ManufacturerID,im.ManufacturerName,isk.Price from Instrm_Master_Info imi left join (select InstrumentCode,InstrumentSpec,BatchNo,ManufacturerID,StockUnit,HospitalID,Price   from   Instrm_Stock   as   AA   where   not   exists(select   InstrumentCode,InstrumentSpec,BatchNo,ManufacturerID,StockUnit,HospitalID   from   Instrm_Stock   as   BB   where   AA.InstrumentCode=BB.InstrumentCode  and AA.InstrumentSpec=BB.InstrumentSpec  and AA.BatchNo=BB.BatchNo  and AA.ManufacturerID=BB.ManufacturerID and AA.StockUnit=BB.StockUnit  and AA.HospitalID=BB.HospitalID   and   AA.PurchaseDate <BB.PurchaseDate)) isk on imi.InstrumentCode=isk.InstrumentCode and imi.HospitalID=isk.HospitalID left join Instrm_Manufacturer im on imi.ManufacturerID=im.ManufacturerID and imi.HospitalID=im.HospitalID  ";
        sqlStr += "where imi.HospitalID=@HospitalID ";
        if (contextKey.Contains('|'))
        {

            string[] KeyAll = contextKey.Split('|');
            if (KeyAll[0] != "wb")
            {
                sqlStr += " and  (InstrumentName like '%'+@prefixText+'%' or InstrumentEName like '%'+@prefixText+'%' or imi.PhoneticCode like '%'+@prefixText+'%') ";
            }
            else
            {
                sqlStr += " and  (InstrumentName like '%'+@prefixText+'%' or InstrumentEName like '%'+@prefixText+'%' or imi.WangCode like '%'+@prefixText+'%' ) ";
            }
        }
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }

    /// <summary>
    /// 器械档案编码自动补全
    /// </summary>
    /// <param name="prefixText"></param>
    /// <param name="count"></param>
    /// <param name="AutoTextshow"></param>
    /// <param name="contextKey"></param>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public string[] GetInstrmArchiveInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Lists archive numbers containing the typed text that appear in none of the adjustment,
        // depreciation and maintenance logs. There is no TOP, so count does not limit the result,
        // and contextKey is not read.
        string sqlStr = "select ArchivesNo,iar.InstrumentCode,InstrumentName from Instrm_Archives iar inner join Instrm_Master_Info imi on iar.InstrumentCode=imi.InstrumentCode and iar.HospitalID=imi.HospitalID ";
        // The three log lists are combined with UNION, so an archive number present in any one of
        // them is excluded.
        sqlStr += "where iar.HospitalID=@HospitalID and ArchivesNo like '%'+@prefixText+'%' and ArchivesNo not in(select ArchivesNo from Instrm_Archives_Adjust union (select ArchivesNo from Instrm_Depreciation_Log) union (select ArchivesNo from Instrm_Maintain_Log))";
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();

        return items.ToArray();
    }
    #endregion

    #region 器械所有信息
    /// <summary>
    /// Returns full instrument master records with the operator's name from G_B_Worker and the
    /// manufacturer name. Both are left joins, so a missing worker or manufacturer gives NULL
    /// columns rather than dropping the record.
    /// </summary>
    [WebMethod(EnableSession = true)]
    //GetInstrmMasterInfo
        public string[] GetInstrmMasterInfo(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sqlStr = " select top " + count + " InstrumentCode,InstrumentName,InstrmClass,InstrumentEName,InstrumentUnit,LimitYear,i.ManufacturerID,StatClass,i.PhoneticCode,i.WangCode,Operator,OperDate,name,ManufacturerName from Instrm_Master_Info i left join G_B_Worker g on Operator=WorkerID and i.HospitalID=g.HospitalID left join    Instrm_Manufacturer im on i.ManufacturerID=im.ManufacturerID and i.HospitalID=im.HospitalID    ";
        sqlStr += "where i.HospitalID=@HospitalID ";
        // contextKey comes either as "selector|class" or as a bare selector without '|'. In both
        // forms only the spelling-code column is matched, never the instrument name.
        if (contextKey.Contains('|'))
        {
            string[] KeyAll = contextKey.Split('|');
            // A class of "" or "-1" adds no class filter: "wb|-1" adds the WangCode test alone.
            // "abc|C1" requires InstrmClass = C1 and a PhoneticCode match.
            if (KeyAll[1] == "" || KeyAll[1] == null || KeyAll[1] == "-1")//如果没有选属药品类别
            {
                if (KeyAll[0] != "wb")//拼音
                {
                    sqlStr += "  and i.PhoneticCode like '%'+@prefixText+'%' ";
                }
                else//五笔
                {
                    sqlStr += "  and  i.WangCode like '%'+@prefixText+'%'  ";
                }
            }
            else if (KeyAll[0] != "wb")
            {
                sqlStr += " and  (InstrmClass=@Key and i.PhoneticCode like '%'+@prefixText+'%') ";
            }
            else
            {
                sqlStr += " and  (InstrmClass=@Key and  i.WangCode like '%'+@prefixText+'%' ) ";
            }
        }
        else
        {
            // With no '|', the whole contextKey is the selector: exactly "wb" uses WangCode and
            // any other value uses PhoneticCode. @Key is still bound as an empty string but is not
            // referenced.
            if (contextKey != "wb")
            {
                sqlStr += " and  i.PhoneticCode like '%'+@prefixText+'%' ";
            }
            else
            {
                sqlStr += " and  i.WangCode like '%'+@prefixText+'%' ";
            }
        }
        string strHISSqlConnect = ConfigurationManager.AppSettings["HISSqlConnect"];
        SqlConnection myConnection = new SqlConnection(strHISSqlConnect);
        myConnection.Open();
        List<string> items = new List<string>();
        SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
        myCommand.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCommand.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCommand.Parameters.AddWithValue("@Key", contextKey.Contains('|') ? contextKey.Split('|')[1] : "");
        SqlDataReader reader = myCommand.ExecuteReader();
        while (reader.Read())
        {
            string strTemp = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strAllTextshow = AutoTextshow.Split(',');
                for (int intForTemp = 0; intForTemp < strAllTextshow.Length; intForTemp++)
                {
                    strTemp = strTemp + reader[strAllTextshow[intForTemp].ToString().Trim()] + "|";
                }
                items.Add(strTemp);
            }
            else
            {
                items.Add(reader[AutoTextshow].ToString());
            }
        }
        reader.Close();
        reader.Dispose();
        myConnection.Close();
        return items.ToArray();
    }
    #endregion

}

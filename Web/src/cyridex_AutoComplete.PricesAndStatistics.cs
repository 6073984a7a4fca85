/*
 * Serves autocomplete lookups as session-enabled web methods. Each method builds a SELECT over
 * price, drug, worker, department, symptom, patient or parameter tables from the typed prefixText
 * and an options string contextKey, which is usually split on '|', where "wb" picks WangCode
 * instead of PhoneticCode matching. The typed text, and in most methods the session's HospitalID,
 * are bound as SQL parameters, while count, where it is used, is concatenated into TOP. Every
 * method opens a connection from the HISSqlConnect app setting, reads the rows with a
 * SqlDataReader and turns each row into one string shaped by AutoTextshow. The methods share no
 * state beyond the ASP.NET session and can be called in any order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using BLL;
using YYControls;
using System.Collections;

public partial class cyridex_AutoComplete : System.Web.Services.WebService
{ 
    /// <summary>
    /// 判断可用的收费项目
    /// </summary>
    /// <param name="prefixText"></param>
    /// <param name="count"></param>
    /// <param name="AutoTextshow"></param>
    /// <param name="contextKey"></param>
    /// <returns></returns>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPriceList2(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        #region 2015/6/4 的方法
        // A one-character prefix returns null, not an empty array, so the caller gets no
        // suggestions. An empty prefix is not stopped here.
        if (prefixText.Length==1)
        {
            return null;
        }

        // p_PriceName, p_Class and the @ClassList items stay null or empty unless a branch below
        // needs them. Only the non-null ones are attached to the command before it runs.
        SqlParameter p_count = null;
        SqlParameter p_HospitalID = null;
        SqlParameter p_PriceName = null;
        SqlParameter p_Class = null;
        SqlParameter p_Code = null;
        SqlParameter p_OuterCode1 = null;
        List<SqlParameter> p_ClassList = new List<SqlParameter>();
        StringBuilder strWhere = new StringBuilder();
        StringBuilder strWhereJoin = new StringBuilder();
        StringBuilder strbSql = new StringBuilder();
        #region p_count
        p_count = new SqlParameter();
        p_count.ParameterName = "@count";
        p_count.Value = count;
        p_count.SqlDbType = SqlDbType.Int;
        p_count.Size = 4;
        #endregion
        // This is the default query, used as-is when contextKey has no '|', so then no text or
        // class filter applies and the first count items of the hospital come back. DrugInsurClass
        // comes from the first '医保' mapping whose class, code, unit, hospital and
        // dbo.Get_StrArrayStrOfIndex(...,'-',1) of the specification match. A matched row with a
        // null DrugInsurClass shows '自费', and no match leaves the column null.
        strbSql.Append(" select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as Name,A.Specification,A.Unit,A.Price,'' as NameFlag,"
                       + "'DrugInsurClass'=(select top 1 isnull(ipl.DrugInsurClass,'自费') from Insurance_Price_List ipl inner join Insurance_VS_Price v on ipl.InsuranceType=v.InsuranceType"
                       + " and ipl.PriceClass=v.InsurancePriceType and ipl.PriceCode=v.InsuranceCode and ipl.HospitalID=v.HospitalID where ipl.InsuranceType='医保' and v.PriceClass=A.Class"
                       + " and v.PriceCode=A.Code and dbo.Get_StrArrayStrOfIndex(V.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(A.Specification,'-',1) and v.PriceUnit=A.Unit and v.HospitalID=A.HospitalID)"
                       + " from View_Price_List A "
                       + " Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID "
                       + " left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID  "
                       + " ");
        // The WHERE clause is collected apart from strbSql so the drug branch can replace the
        // SELECT and FROM parts and still keep every condition gathered so far. It is appended
        // only at the end.
        strWhere.Append("where  A.HospitalID=@HospitalID ");
        #region p_HospitalID
        p_HospitalID = new SqlParameter();
        p_HospitalID.ParameterName = "@HospitalID";
        // Requires HospitalID in the session; ToString throws a NullReferenceException when it is
        // absent.
        p_HospitalID.Value = Session["HospitalID"].ToString();
        p_HospitalID.SqlDbType = SqlDbType.NVarChar;
        #endregion

        // contextKey is read as two '|' segments: the first chooses the code column to search, and
        // the second limits A.Class.
        if (contextKey.Contains('|'))
        {
            string[] ss = contextKey.Split('|');
            #region p_PriceName
            p_PriceName = new SqlParameter();
            p_PriceName.ParameterName = "@PriceName";
            p_PriceName.Value = prefixText;
            p_PriceName.SqlDbType = SqlDbType.NVarChar;
            p_PriceName.Size = 40;
            #endregion

            // The name and the WangCode or PhoneticCode may contain the text anywhere, while
            // OuterCode1 must start with it. For example, "12" matches OuterCode1 "123" but not
            // "0123".
            if (ss[0] == "wb")
            {
                strWhere.Append("   and  ("
                                + "C.PriceName like '%'+@PriceName+'%' or C.WangCode like  '%'+@PriceName+'%' or A.OuterCode1 like  ''+@PriceName+'%') ");
            }
            else
            {
                strWhere.Append("   and  ("
                                + "C.PriceName like  '%'+@PriceName+'%' or C.PhoneticCode like  '%'+@PriceName+'%' or "
                                + " A.OuterCode1 like  ''+@PriceName+'%') ");
            }
            

            // The class filter comes from the second segment. Empty adds nothing. A single "X"
            // excludes classes A, B and C. Any other single letter must equal A.Class. A longer
            // value is split as a comma list when it contains A, B or C, and otherwise also
            // excludes A, B and C. For example, "A,C" becomes A.Class in
            // (@ClassList0,@ClassList1), while "DE" becomes not in ('A','B','C').
            if (ss[1].Length > 0)
            {
                if (ss[1].Length == 1)
                {
                    if (ss[1] == "X")
                    {
                        strWhere.Append(" and A.Class not in ('A','B','C') ");
                    }
                    else
                    {
                        strWhere.Append(" and A.Class=@Class ");
                        #region p_Class
                        p_Class = new SqlParameter();
                        p_Class.ParameterName = "@Class";
                        p_Class.Value = ss[1];
                        p_Class.SqlDbType = SqlDbType.NVarChar;
                        p_Class.Size = 2;
                        #endregion
                    }

                }
                else
                {
                    // The test is by substring, so "AB" without a comma becomes a single parameter
                    // valued "AB", and "A,,B" yields an empty @ClassList1.
                    if (ss[1].IndexOf("A") >= 0 || ss[1].IndexOf("B") >= 0 || ss[1].IndexOf("C") >= 0)
                    {
                        string[] classes = ss[1].Split(',');
                        StringBuilder classNames = new StringBuilder();
                        // Each list entry gets its own numbered parameter, so the values are bound
                        // rather than spliced into the SQL text.
                        for (int i = 0; i < classes.Length; i++)
                        {
                            if (i > 0)
                            {
                                classNames.Append(",");
                            }
                            classNames.Append("@ClassList" + i);
                            SqlParameter p_ClassItem = new SqlParameter();
                            p_ClassItem.ParameterName = "@ClassList" + i;
                            p_ClassItem.Value = classes[i];
                            p_ClassItem.SqlDbType = SqlDbType.NVarChar;
                            p_ClassList.Add(p_ClassItem);
                        }
                        strWhere.Append(" and A.Class in (" + classNames.ToString() + ") ");
                    }
                    else
                    {
                        strWhere.Append(" and A.Class not in ('A','B','C') ");
                    }
                }
            }

            //药品判断
            if (ss[1].IndexOf("A") >= 0 || ss[1].IndexOf("B") >= 0 || ss[1].IndexOf("C") >= 0)
            {
                #region
                // When the class segment contains A, B or C, the default SELECT is discarded by
                // resetting Length to 0 and rebuilt to start from in-stock drug batches. strWhere
                // is untouched, so the filters above still apply. A single "X" skips this, since
                // it contains none of those letters.
                strbSql.Length = 0;
                // NameFlag is blank when C.PriceNo is 1 and otherwise repeats A.Name.
                strbSql.Append(" select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as 'Name',A.Specification,A.Unit,A.Price,"
                               + "case C.PriceNo when 1 then '' else A.Name end as NameFlag, ");
                strbSql.Append(" 'DrugInsurClass'=(select top 1 isnull(ipl.DrugInsurClass,'自费') from Insurance_Price_List ipl inner join Insurance_VS_Price v on ipl.InsuranceType=v.InsuranceType"
                               + " and ipl.PriceClass=v.InsurancePriceType and ipl.PriceCode=v.InsuranceCode and ipl.HospitalID=v.HospitalID where ipl.InsuranceType='医保' and v.PriceClass=A.Class"
                               + " and v.PriceCode=A.Code and dbo.Get_StrArrayStrOfIndex(V.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(A.Specification,'-',1) and v.PriceUnit=A.Unit and v.HospitalID=A.HospitalID)"
                               + " from (");
                // Stock counts only with Amount above zero and ExpireDate on or after today's date
                // text from convert style 120 (yyyy-mm-dd). The specification is built as
                // DrugSpec--SerialNo, e.g. "10mg" and 3 give "10mg--3", so it can be joined to
                // View_Price_List.Specification and to Drug_Info.
                strbSql.Append(" select distinct DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) as Specification,HospitalID from Drug_Stock "
                               + " where Amount>0 and ExpireDate>=convert(nvarchar(10),getdate(),120) ");
                // View_Price_List is left joined, but the inner join to G_B_Price_Class on A.Class
                // follows. Stock rows without a matching price row therefore drop out.
                strbSql.Append("  ) as S left join View_Price_List A ");
                strbSql.Append("  on S.DrugCode=A.Code and S.Specification=A.Specification and S.HospitalID=A.HospitalID ");
                strbSql.Append("  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID  ");
                strbSql.Append("  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID ");
                strbSql.Append("  left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,UseFlag,HospitalID from Drug_Info ) Drug_Info on S.DrugCode=Drug_Info.DrugCode and S.Specification=Drug_Info.DrugSpec and S.HospitalID=Drug_Info.HospitalID ");

                // Drug_Info is joined only in the rebuilt query, so this condition must stay
                // inside this branch. A stock row with no Drug_Info match counts as UseFlag 1.
                strWhere.Append("   and isnull(Drug_Info.UseFlag,1)=1 ");
                #endregion
            }
        }
        strbSql.Append(strWhere);
        // Shorter names sort first, e.g. a 4-character name before an 8-character one, and ties
        // are broken by specification.
        strbSql.Append(" order by len(A.Name) Asc,A.Specification ");

        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        List<string> items = new List<string>(count);
        using (SqlConnection sqlConnection = new SqlConnection(conn))
        {
            using (SqlCommand sqlCommand = new SqlCommand())
            {
                SqlDataReader sqlDataReader = null;
                try
                {
                    if (sqlConnection.State != ConnectionState.Open)
                    {
                        sqlConnection.Open();
                    }
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandText = strbSql.ToString();
                    if (p_HospitalID != null)
                    {
                        sqlCommand.Parameters.Add(p_HospitalID);
                    }
                    if (p_PriceName != null)
                    {
                        sqlCommand.Parameters.Add(p_PriceName);
                    }
                    if (p_Class != null)
                    {
                        sqlCommand.Parameters.Add(p_Class);
                    }
                    if (p_Code != null)
                    {
                        sqlCommand.Parameters.Add(p_Code);
                    }
                    if (p_OuterCode1 != null)
                    {
                        sqlCommand.Parameters.Add(p_OuterCode1);
                    }
                    foreach (SqlParameter p_ClassItem in p_ClassList)
                    {
                        sqlCommand.Parameters.Add(p_ClassItem);
                    }
                    sqlDataReader = sqlCommand.ExecuteReader();
                    // The command has already run and the reader holds its results, so clearing
                    // the parameters here does not change the rows read.
                    sqlCommand.Parameters.Clear();

                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            string list = null;
                            // If AutoTextshow contains a comma, each named column, trimmed, is
                            // written followed by '|'. For example, "Name, Price" gives
                            // "Aspirin|12.5|" with a trailing bar. Otherwise the single named
                            // column is returned as text. A column name that is not in the result
                            // throws IndexOutOfRangeException.
                            if (AutoTextshow.Contains(","))
                            {
                                string[] fields = AutoTextshow.Split(',');
                                for (int i9 = 0; i9 < fields.Length; i9++)
                                {
                                    list += sqlDataReader[(fields[i9].ToString()).Trim()] + "|";
                                }
                                items.Add(list);
                            }
                            else
                            {
                                items.Add(sqlDataReader[AutoTextshow].ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any error, including a bad AutoTextshow column, ends up here. The method
                    // then returns the items read before the failure, possibly none.
                    sqlConnection.Close();
                }
                finally
                {
                    if (sqlDataReader != null)
                    {
                        sqlDataReader.Close();
                        sqlDataReader.Dispose();
                    }
                    sqlConnection.Close();
                }
            }
        }
        return items.ToArray();
        #endregion
    }


    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetCompleteList_Price(string prefixText, int count, string sqlstr, string constr, string AutoTextshow)
    {
        // Returns up to 25 distinct Name/OuterCode1 pairs whatever count is, and count only sizes
        // the list. PhoneticCode must contain the text anywhere.
        string strSQL = "select  distinct top 25 Name,OuterCode1 from View_Price_List b left join price_Name a on a.hospitalID=b.hospitalID and a.priceClass=b.class and a.priceCode=b.code  where PhoneticCode like '%'+@prefixText+'%' ";
        strSQL = strSQL + " and A.HospitalID=@HospitalID";

        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        List<string> items = new List<string>(count);
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open(); SqlCommand myCom = new SqlCommand(strSQL, myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        // Like most methods here, this requires HospitalID in the session; ToString throws when it
        // is missing.
        myCom.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            // The row formatting is the same as in GetPriceList2: a comma list in AutoTextshow
            // yields the values each followed by '|', otherwise one column's text.
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }

        rd.Close();
        rd.Dispose();
        myCon.Close();



        return items.ToArray();
    }


    /// <summary>
    /// 通过病人ID查询
    /// </summary>
    /// <param name="prefixText"></param>
    /// <param name="count"></param>
    /// <param name="AutoTextshow"></param>
    /// <param name="contextKey"></param>
    /// <returns></returns>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] Get_PatMasterInfo_ByPatientID(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Matches patients whose patientID contains the text anywhere, with no hospital condition,
        // and returns the first count rows with the shortest Name first.
        string strSQL = "  select top " + count + " Name,patientID from pat_Master_Info where 1=1 ";
        strSQL += " and  patientID like '%'+@prefixText+'%' ";
        
   
        strSQL += "   order by  LEN(Name) asc ";



        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open();

        List<string> items = new List<string>(count);

        SqlCommand myCom = new SqlCommand(strSQL, myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }

        rd.Close();
        rd.Dispose();
        myCon.Close();



        return items.ToArray();
    }

    /// <summary>
    /// 获取该机构指定人员姓名
    /// </summary>
    /// <param name="prefixText">输入的汉语拼音</param>
    /// <param name="count">显示数量</param>
    /// <param name="AutoTextshow">自动完成显示的字段</param>
    /// <param name="contextKey">判断类型</param>
    /// <returns>输入好看的拼音返回查询结果</returns>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetWorkName(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Returns the worker's deptIDserve under the name deptID, so AutoTextshow must say
        // "deptID" to show it.
        string strSQL = " Select Top " + count + " name,workerID,deptIDserve as deptID  from G_B_worker where 1=1 ";
        // Here contextKey is compared whole. Exactly "wb" searches WangCode and anything else
        // searches PhoneticCode, so "wb|x" also uses PhoneticCode.
        if (contextKey == "wb")
        {
            strSQL = strSQL + " And ( WangCode like '%'+@prefixText+'%')";
        }
        else
        {
            strSQL = strSQL + " And ( PhoneticCode like '%'+@prefixText+'%')";
        }
        strSQL = strSQL + " and HospitalID=@HospitalID ";
        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open(); 

        List<string> items = new List<string>(count);

        SqlCommand myCom = new SqlCommand(strSQL, myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCom.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }

        rd.Close();
        rd.Dispose();
        myCon.Close();


        return items.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] Get_Exam_Lis_DeptCode(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Only departments with ClinicFlag '2' are listed. Both the text and HospitalID conditions
        // are added only when contextKey has '|' and prefixText is not empty. Otherwise the first
        // count such departments come back without a hospital condition.
        string strSQL = " Select Top " + count + " DeptName, DeptID from G_B_Dept where 1=1 And ClinicFlag='2' ";

        if (contextKey.Contains('|') && prefixText != "")
        {
            string[] ss = contextKey.Split('|');
            if (ss[0] == "wb")
            {
                strSQL = strSQL + " And ( WangCode like '%'+@prefixText+'%')";
            }
            else
            {
                strSQL = strSQL + " And ( PhoneticCode like '%'+@prefixText+'%')";
            }
            strSQL = strSQL + " And HospitalID=@HospitalID ";
        }

        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open();

        List<string> items = new List<string>(count);

        SqlCommand myCom = new SqlCommand(strSQL, myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        // Convert.ToString does not throw when the session has no HospitalID, unlike the ToString
        // calls in the other methods.
        myCom.Parameters.AddWithValue("@HospitalID", Convert.ToString(Session["HospitalID"]));
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }

        rd.Close();
        rd.Dispose();
        myCon.Close();

        return items.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetCompleteList_Drug5(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string strSQL = "";
        // Returns at most 10 drugs, shortest DrugName first, and count only sizes the list. Rows
        // are limited to the session hospital, to the name-code search, and to the DrugFlag values
        // allowed for the stock department.
        strSQL = " Select  Top 10  b.DrugName,a.DrugCode,a.DrugSpec,a.SerialNo from Drug_info a inner join drug_Master_Info b on b.hospitalID=a.hospitalID and  b.drugcode=a.drugcode ";
        strSQL = strSQL + " Where a.HospitalID=@HospitalID ";
        // Where holds condition strings for BLL.BLL.Drug_StockDept, separate from the main query's
        // parameters. Only ss[1] has its single quotes doubled before being quoted.
        ArrayList Where = new ArrayList();
        Where.Add("HospitalID='" + Session["HospitalID"].ToString() + "'");

        //药库编码：药房药库按仓库编码分组
        if (contextKey.Contains("|") && contextKey.Split('|').Length == 2)
        {
            string[] ss = contextKey.Split('|');
            if (ss[0] == "py")
            {
                strSQL = strSQL + " and a.drugcode in(select drugcode from drug_Name where hospitalID=@HospitalID and PhoneticCode like '%'+@prefixText+'%')  ";
            }
            else if (ss[0] == "wb")
            {
                strSQL = strSQL + " and a.drugcode in(select drugcode from drug_Name where hospitalID=@HospitalID and wangcode like '%'+@prefixText+'%') ";
            }

            Where.Add("StockDept='" + ss[1].Replace("'", "''") + "'");
        }
        else
        {
            if (contextKey == "py")
            {
                strSQL = strSQL + "  and a.drugcode in(select drugcode from drug_Name where hospitalID=@HospitalID and PhoneticCode like '%'+@prefixText+'%')  ";
            }
            else if (contextKey == "wb")
            {
                strSQL = strSQL + " and a.drugcode in(select drugcode from drug_Name where hospitalID=@HospitalID and wangcode like '%'+@prefixText+'%')  ";
            }

            Where.Add("StockDept='" + Session["DeptID"].ToString() + "'");
        }

        DataTable dt = BLL.BLL.Drug_StockDept(Where);

        // DrugClass in the first row returned by Drug_StockDept is split on commas, and each entry
        // becomes a numbered parameter. For example, "1,3" gives DrugFlag in
        // (@DrugClass0,@DrugClass1). With no row, the filter becomes DrugFlag in ('X').
        string DrugClass = "";
        List<string> drugClasses = new List<string>();
        if (dt.Rows.Count > 0)
        {
            string DrugClassTemp = dt.Rows[0]["DrugClass"].ToString();
            drugClasses.AddRange(DrugClassTemp.Split(','));
            for (int i = 0; i < drugClasses.Count; i++)
            {
                DrugClass += (i > 0 ? "," : "") + "@DrugClass" + i;
            }
            DrugClass = "(" + DrugClass + ")";
        }

        if (DrugClass == "")
        {
            DrugClass = "('X')";
        }

        strSQL = strSQL + "  and DrugFlag in   " + DrugClass + "  ";

        strSQL += " order by  LEN(b.DrugName) asc";


        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open();

        List<string> items = new List<string>(count);

        SqlCommand myCom = new SqlCommand(strSQL, myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCom.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        // Parameters are added with the same indexes used to build the DrugClass text, so each
        // @DrugClass placeholder gets its list entry.
        for (int i = 0; i < drugClasses.Count; i++)
        {
            myCom.Parameters.AddWithValue("@DrugClass" + i, drugClasses[i]);
        }
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }

        rd.Close();
        rd.Dispose();
        myCon.Close();

        return items.ToArray();
    }
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPriceList_Stat(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        StringBuilder strSQL = new StringBuilder();
        string strClass = "";
        // Unlike GetPriceList2, PriceName must start with the text here. WangCode or PhoneticCode
        // may contain it anywhere, and OuterCode1 must start with it. Without '|' in contextKey,
        // no text filter is added and the first count items of the hospital come back.
        strSQL.Append(" select top " + count + " a.Name,a.Class,a.Code,a.Specification,a.Unit,a.price,c.ClassName from View_Price_List a inner join Price_Name b on a.HospitalID=b.HospitalID and a.Class=b.PriceClass and a.Code=b.PriceCode left join G_B_Price_Class c on c.HospitalID=a.HospitalID and c.ClassCode=a.Class  ");
        strSQL.Append("where  A.HospitalID=@HospitalID ");
        if (contextKey.Contains('|'))
        {
            string[] ss = contextKey.Split('|');

            if (ss[0] != null && ss[0] == "wb")
            {
                strSQL.Append("   and  (b.PriceName like ''+@prefixText+'%' or b.WangCode like  '%'+@prefixText+'%' or A.OuterCode1 like  ''+@prefixText+'%') ");
            }
            else
            {
                strSQL.Append("   and  (b.PriceName like ''+@prefixText+'%' or b.PhoneticCode like  '%'+@prefixText+'%' or A.OuterCode1 like  ''+@prefixText+'%') ");
            }
            // A non-empty second segment limits a.class. @Class is bound below in every case, with
            // an empty value when the SQL does not use it.
            if (ss[1] != null && ss[1] != "")
            {
                strSQL.Append(" and a.class=@Class" );
                strClass = ss[1];
            }
        }
        strSQL.Append(" order by len(A.Name) Asc,A.Specification ");
        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        List<string> items = new List<string>(count);
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open();

        SqlCommand myCom = new SqlCommand(strSQL.ToString(), myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCom.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        myCom.Parameters.AddWithValue("@Class", strClass);
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        myCon.Close();

        return items.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPriceClass_Stat(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        StringBuilder strSQL = new StringBuilder();
        // Lists the hospital's price classes ordered by No. An empty second segment, as in "py|",
        // excludes class codes 'a', 'b' and 'c', while a non-empty one adds no class condition.
        strSQL.Append(" select top " + count + " classCode,className from G_B_Price_Class  ");
        strSQL.Append("where  HospitalID=@HospitalID ");
        if (contextKey.Contains('|'))
        {
            string[] ss = contextKey.Split('|');

            if (ss[0] != null && ss[0] == "wb")
            {
                strSQL.Append("   and   WangCode like  '%'+@prefixText+'%' ");
            }
            else
            {
                strSQL.Append("   and  PhoneticCode like  '%'+@prefixText+'%' ");
            }
            if (ss[1] != null && ss[1] == "")
            {
                strSQL.Append(" and classCode not in ('a','b','c') ");
            }
        }
        strSQL.Append(" order by No ");
        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        List<string> items = new List<string>(count);
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open();

        SqlCommand myCom = new SqlCommand(strSQL.ToString(), myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCom.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }
        rd.Close();
        rd.Dispose();
        myCon.Close();

        return items.ToArray();
    }
    /// <summary>
    /// 症状返回高约
    /// </summary>
    /// <param name="prefixText"></param>
    /// <param name="count"></param>
    /// <param name="AutoTextshow"></param>
    /// <param name="contextKey"></param>
    /// <returns></returns>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] Get_oDoct_VisitSymptom(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Without '|' there is no text filter. Otherwise SymptomName may contain the text, plus
        // PhoneticCode unless the first segment is exactly "wb", which uses WangCode. There is no
        // ORDER BY, so the database decides which count rows come back.
        string strSQL = "    select top " + count + "  SymptomID,SymptomCode,SymptomName from G_B_Symptom  ";
        strSQL = strSQL + "where G_B_Symptom.HospitalID=@HospitalID ";

        if (contextKey.Contains('|'))
        {
            string[] ss = contextKey.Split('|');

            if (ss[0] != null && ss[0] != "wb")
            {
                strSQL = strSQL + " and  (G_B_Symptom.SymptomName like '%'+@prefixText+'%' or G_B_Symptom.SymptomName like '%'+@prefixText+'%' or G_B_Symptom.PhoneticCode like '%'+@prefixText+'%') ";
            }
            else
            {
                strSQL = strSQL + " and  (G_B_Symptom.SymptomName like '%'+@prefixText+'%' or G_B_Symptom.SymptomName like '%'+@prefixText+'%' or G_B_Symptom.WangCode like '%'+@prefixText+'%' ) ";
            }
        }


        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open();

        List<string> items = new List<string>(count);

        SqlCommand myCom = new SqlCommand(strSQL, myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCom.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }

        rd.Close();
        rd.Dispose();
        myCon.Close();

        return items.ToArray();
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPriceInfo_InsuranceVSPrice(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // contextKey needs at least three '|' segments, and fewer throws IndexOutOfRangeException.
        // A third segment of "1" reads Price_List and anything else reads View_Price_List, so the
        // table name is always one of two fixed values.
        string[] strkey = contextKey.Split('|');
        string tables = strkey[2] == "1" ? "Price_List" : "View_Price_List";
        // The inner query takes 25 distinct rows whatever count is, and the outer query sorts only
        // those by name length. The 25 are not chosen by length.
        string strSQL = " select * from (select distinct top 25 Code,Name,dbo.Get_StrArrayStrOfIndex(Specification,'-' ,1) as Specification from  "+tables+"  ";
        strSQL += " where ";
        strSQL = strSQL + " HospitalID=@HospitalID and ";
        // A Code is kept when some Price_Name row's PhoneticCode or WangCode, or its PriceCode,
        // contains the text. The optional class condition sits inside this subquery.
        strSQL += " Code in (select distinct PriceCode from Price_Name where";
        if (strkey[0] != "wb")
        {
            strSQL = strSQL + "  ( PhoneticCode like '%'+@prefixText+'%' or PriceCode like '%'+@prefixText+'%' )  ";
        }
        else
        {
            strSQL = strSQL + "  ( WangCode like '%'+@prefixText+'%' or PriceCode like '%'+@prefixText+'%' ) ";
        }


        if (strkey[1] != "")
        {
            strSQL = strSQL + " and Class=@Class";
        }
        strSQL += " )) aa ";
        strSQL += "   order by  LEN(Name) asc ";

        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open();

        List<string> items = new List<string>(count);

        SqlCommand myCom = new SqlCommand(strSQL, myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCom.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        // @Class is bound even when the second segment is empty and the SQL does not reference it.
        myCom.Parameters.AddWithValue("@Class", strkey[1]);
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }

        rd.Close();
        rd.Dispose();
        myCon.Close();



        return items.ToArray();
    }
    /// <summary>
    /// 参数设置名称查询
    /// </summary>
    /// <param name="prefixText"></param>
    /// <param name="count"></param>
    /// <param name="AutoTextshow"></param>
    /// <param name="contextKey">wb 1</param> 
    /// <returns></returns>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetParam(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Returns at most 10 parameters of the hospital, shortest PName first. Only a key with
        // exactly two segments filters: "py" or "wb" matches PName or dbo.fGetPy or dbo.fGetWb of
        // PName, and a second segment other than "1" keeps only rows with PDisableFlag 0. For
        // example, "py|0" searches enabled parameters, while "wb|1" includes disabled ones.
        string strSQL = "select top 10 PName ,PValue,module  from G_B_flow_parameter   where hospitalID=@HospitalID";
        string[] ss = contextKey.Split('|');
        if (ss.Length == 2)
        {
            if (ss[0] == "py")
            {
                strSQL = strSQL + " and (PName like '%'+@prefixText+'%' or dbo.fGetPy(PName) like  '%'+@prefixText+'%')  ";
            }
            if (ss[0] == "wb")
            {
                strSQL = strSQL + " and (PName like '%'+@prefixText+'%' or dbo.fGetWb(PName) like  '%'+@prefixText+'%')  ";
            }
            if (ss[1] != "1")
            {
                strSQL += "  and PDisableFlag=0 ";
            }
        }
        strSQL += " order by  LEN(PName) asc";
        

        string conn = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection myCon = new SqlConnection(conn);
        myCon.Open();

        List<string> items = new List<string>(count);

        SqlCommand myCom = new SqlCommand(strSQL, myCon);
        myCom.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        myCom.Parameters.AddWithValue("@HospitalID", Session["HospitalID"].ToString());
        SqlDataReader rd = myCom.ExecuteReader();

        while (rd.Read())
        {
            string list = null;
            // The row formatting is the same as in the other methods: for "PName,PValue" each row
            // becomes the two values each followed by '|'.
            if (AutoTextshow.Contains(","))
            {
                string[] fields = AutoTextshow.Split(',');
                for (int i9 = 0; i9 < fields.Length; i9++)
                {
                    list += rd[(fields[i9].ToString()).Trim()] + "|";
                }
                items.Add(list);
            }
            else
            {
                items.Add(rd[AutoTextshow].ToString());
            }
        }

        rd.Close();
        rd.Dispose();
        myCon.Close();
        return items.ToArray();
    }
}

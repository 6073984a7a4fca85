/*
 * Serves autocomplete lists to script clients by querying the SQL Server database named by the
 * HISSqlConnect app setting and returning one display string per result row. Every method follows
 * the same path. It builds a SQL statement, binds the typed text as a parameter, runs a reader,
 * and formats each row from the column names listed in AutoTextshow. The hospital, and for drug
 * lookups the department, come from the ASP.NET session, which is why the web methods enable
 * session state. No state is kept between calls other than that session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.Collections;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.None)]
[System.Web.Script.Services.ScriptService]
public partial class cyridex_AutoComplete : System.Web.Services.WebService
{
    public cyridex_AutoComplete()
    {
    }

    [WebMethod]
    public string HelloWorld()
    {
        return "Hello World";
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetCompleteList(string prefixText, int count, string sqlstr,string constr,string AutoTextshow)
    {
        // Only the exact double-quote placeholder is rewritten here; any other spelling is left in
        // the SQL text unchanged.
        string sql = sqlstr.Replace("'%\" + TextValue + \"%'", "'%'+@prefixText+'%'");
        // When the text contains a backslash, the rewrite starts again from sqlstr using the
        // backslash-quoted placeholder, so the result of the first rewrite is replaced.
        if (sql.Contains("\\"))
            sql = sqlstr.Replace("'%\\ + TextValue + \\%'", "'%'+@prefixText+'%'");
        string connectionString = ConfigurationSettings.AppSettings["HISSqlConnect"];

        // count only presizes the list; the number of rows returned is whatever the supplied SQL
        // yields.
        List<string> items = new List<string>(count);
        SqlConnection myconn = new SqlConnection(connectionString);
        myconn.Open();
        SqlCommand cmd = new SqlCommand(sql, myconn);
        // A null prefix is sent as an empty string, so '%'+''+'%' matches every row the rest of
        // the query allows.
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader myreader = cmd.ExecuteReader();
        while (myreader.Read())
        {
            string strShow = null;
            // With a comma in AutoTextshow, each named column is trimmed and appended followed by
            // '|'. For example, "DrugName, DrugCode" yields "nameValue|codeValue|" with a trailing
            // pipe, and a DBNull column contributes an empty segment.
            if (AutoTextshow.Contains(','))
            {
                string[] strshow = AutoTextshow.Split(',');
                for (int j = 0; j < strshow.Length; j++)
                {
                    strShow += myreader[strshow[j].ToString().Trim()] + "|";
                }
                items.Add(strShow);
            }
            else
            {
                // A single column name is used as given, without trimming, so stray spaces make
                // the reader lookup fail.
                items.Add(myreader[AutoTextshow].ToString());
            }
        }
         // The reader is closed before the connection because the connection cannot be released
         // while a reader is open on it.
         myreader.Close();
        myreader.Dispose();
        myconn.Close();
        return items.ToArray();
    }
    

    /// <summary>
    /// Builds its own drug-name query instead of using sqlstr. It limits results to the hospital in
    /// session and to the drug classes the session department's stock setting allows.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetCompleteList_Drug(string prefixText, int count, string sqlstr, string constr, string AutoTextshow)
    {
        string sql = "";
        // Small requested counts are raised. For example, 10 becomes TOP 30, while 11 or more is
        // used unchanged.
        if(count<11)
            count = 30;
        // formName comes from a correlated subquery on Drug_Form keyed by hospital and the master
        // record's DrugForm. The left join keeps names that have no master record, and those get a
        // null formName.
        sql = " Select  Top " + count + "  Drug_Name.DrugName,Drug_Name.DrugCode, (select formName  from Drug_Form where hospitalID=drug_Name.hospitalID and formcode=drug_master_Info.DrugForm) as formName from Drug_Name left join drug_Master_Info on drug_Master_Info.hospitalID=drug_Name.hospitalID and  drug_Master_Info.drugcode=drug_Name.drugcode ";
        // The hospital ID is read from session on every call; a session without HospitalID makes
        // ToString throw before any query runs.
        sql += " Where Drug_Name.HospitalID='" + Session["HospitalID"].ToString() + "' ";
        // The prefix may match anywhere in the phonetic code, the WangCode or the drug name.
        sql += " and ( PhoneticCode like '%'+@prefixText+'%'  or  WangCode like '%'+@prefixText+'%' or Drug_Name.DrugName like '%'+@prefixText+'%') ";

        // Drug_StockDept receives condition strings for the session hospital and department, and
        // only the DrugClass of its first returned row is used.
        DataTable dt = BLL.BLL.Drug_StockDept(new ArrayList() { "HospitalID='" + Session["HospitalID"].ToString() + "'", "StockDept='" + Session["DeptID"].ToString() + "'" });           //根据药库设置能申领药品的类型
        string drugwhere = "";
        string str = "";
        if (dt.Rows.Count > 0)
        {
            str = dt.Rows[0]["DrugClass"].ToString();
            if (str.Contains(","))
            {
                // A comma list is turned into a quoted IN list. For example, "A,B,C" becomes
                // "A','B','C" and then "('A','B','C')".
                drugwhere += str.Replace(",", "','");
                drugwhere = "('" + drugwhere + "')";
            }
            else
            {
                // A single class such as "A" becomes "('A')". An empty DrugClass gives "('')",
                // which is not caught by the fallback below.
                drugwhere = "('" + str + "')";
            }
        }
        // With no stock setting row, the IN list falls back to one literal value, so the SQL stays
        // syntactically valid.
        if (drugwhere == "")
            drugwhere = "('X')";
      sql=sql+  "  and DrugFlag in   " + drugwhere + "  ";
      // Shorter drug names sort first, so the closest, least-qualified matches head the list.
      sql += " order by  LEN(drug_Name.DrugName) asc";
            string connectionString = ConfigurationSettings.AppSettings["HISSqlConnect"];

            // Rows are read and formatted exactly as in GetCompleteList. Here count also caps the
            // rows through TOP.
            List<string> items = new List<string>(count);
            SqlConnection myconn = new SqlConnection(connectionString);
            myconn.Open();
            SqlCommand cmd = new SqlCommand(sql, myconn);
            cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
            SqlDataReader myreader = cmd.ExecuteReader();
            while (myreader.Read())
            {
                string strShow = null;
                if (AutoTextshow.Contains(','))
                {
                    string[] strshow = AutoTextshow.Split(',');
                    for (int j = 0; j < strshow.Length; j++)
                    {
                        strShow += myreader[strshow[j].ToString().Trim()] + "|";
                    }
                    items.Add(strShow);
                }
                else
                {
                    items.Add(myreader[AutoTextshow].ToString());
                }
            }
            myreader.Close();
            myreader.Dispose();
            myconn.Close();
            return items.ToArray();
    }
    /// <summary>
    /// Same query and class filter as GetCompleteList_Drug, plus an InsDrugClass column taken from
    /// the first matching insurance price entry.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetCompleteList_Drug2(string prefixText, int count, string sqlstr, string constr, string AutoTextshow)
    {
        string sql = "";
        if (count < 11)
            count = 30;
        // The insurance subquery only considers entries whose type contains '医保' and whose start
        // date has passed. A null stopdate is replaced by a far-future date, so open-ended entries
        // count as current. A blank DrugInsurClass shows as '医保', and no match at all shows as
        // '非医保'.
        sql = " Select  Top " + count + "  Drug_Name.DrugName,Drug_Name.DrugCode, (select formName  from Drug_Form where hospitalID=drug_Name.hospitalID and formcode=drug_master_Info.DrugForm) as formName,"
            + "isnull((select top 1 \r\n"
            + "case when DrugInsurClass='' then '医保'  else DrugInsurClass end \r\n"
            + "  from   Insurance_Price_List as a\r\n"
            + "left join  Insurance_VS_Price b on a.InsuranceType=b.InsuranceType and a.PriceClass=b.InsurancePriceType\r\n"
            + " and a.pricecode=b.InsuranceCode and a.pricespec=b.InsuranceSpec and a.priceUnit=b.InsuranceUnit\r\n"
            + "  where b.hospitalID=drug_master_Info.hospitaliD and b.priceclass=drug_Master_Info.drugFlag "
            + "and b.pricecode=drug_master_Info.drugcode and b.InsuranceType like '%医保%' and a.startdate<getdate() and getdate()<isnull(a.stopdate,'2088-1-1')),'非医保') as InsDrugClass"
            + " from Drug_Name left join drug_Master_Info on drug_Master_Info.hospitalID=drug_Name.hospitalID and  drug_Master_Info.drugcode=drug_Name.drugcode ";
        sql += " Where Drug_Name.HospitalID='" + Session["HospitalID"].ToString() + "' ";
        sql += " and ( PhoneticCode like '%'+@prefixText+'%'  or  WangCode like '%'+@prefixText+'%' or Drug_Name.DrugName like '%'+@prefixText+'%') ";

        // Same allowed-class lookup as GetCompleteList_Drug: the first row's DrugClass becomes the
        // IN list, and a fixed single-value list is used when there is no row.
        DataTable dt = BLL.BLL.Drug_StockDept(new ArrayList() { "HospitalID='" + Session["HospitalID"].ToString() + "'", "StockDept='" + Session["DeptID"].ToString() + "'" });           //根据药库设置能申领药品的类型
        string drugwhere = "";
        string str = "";
        if (dt.Rows.Count > 0)
        {
            str = dt.Rows[0]["DrugClass"].ToString();
            if (str.Contains(","))
            {
                drugwhere += str.Replace(",", "','");
                drugwhere = "('" + drugwhere + "')";
            }
            else
            {
                drugwhere = "('" + str + "')";
            }
        }
        if (drugwhere == "")
            drugwhere = "('X')";
        sql = sql + "  and DrugFlag in   " + drugwhere + "  ";
        sql += " order by  LEN(drug_Name.DrugName) asc";
        string connectionString = ConfigurationSettings.AppSettings["HISSqlConnect"];

        // Rows are formatted the same way as the other lookups, so AutoTextshow can also name
        // InsDrugClass.
        List<string> items = new List<string>(count);
        SqlConnection myconn = new SqlConnection(connectionString);
        myconn.Open();
        SqlCommand cmd = new SqlCommand(sql, myconn);
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader myreader = cmd.ExecuteReader();
        while (myreader.Read())
        {
            string strShow = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strshow = AutoTextshow.Split(',');
                for (int j = 0; j < strshow.Length; j++)
                {
                    strShow += myreader[strshow[j].ToString().Trim()] + "|";
                }
                items.Add(strShow);
            }
            else
            {
                items.Add(myreader[AutoTextshow].ToString());
            }
        }
        myreader.Close();
        myreader.Dispose();
        myconn.Close();
        return items.ToArray();
    }



    /// <summary>
    /// Like GetCompleteList, but it also accepts a pipe-quoted placeholder and appends a hospital
    /// filter and ordering to the supplied SQL.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetCompleteListMore(string prefixText, int count, string sqlstr, string constr, string AutoTextshow)
    {
        // Each later match restarts from sqlstr, so only the last applicable placeholder form
        // takes effect. For text containing both "||" and a backslash, the backslash form wins.
        string sql = sqlstr.Replace("'%\" + TextValue + \"%'", "'%'+@prefixText+'%'");
        if (sql.Contains("||"))
            sql = sqlstr.Replace("'%|| + TextValue + ||%'", "'%'+@prefixText+'%'");
        if (sql.Contains("\\"))
            sql = sqlstr.Replace("'%\\ + TextValue + \\%'", "'%'+@prefixText+'%'");
        // This is appended with "and", so sqlstr must already end inside a WHERE clause and alias
        // the filtered table as A.
        sql += " and A.HospitalID='" + Session["HospitalID"].ToString() + "'";
        string connectionString = ConfigurationSettings.AppSettings["HISSqlConnect"];

        List<string> items = new List<string>(count);
        SqlConnection myconn = new SqlConnection(connectionString);
        myconn.Open();
        // The ordering is appended after the hospital filter, so sqlstr must not carry its own
        // ORDER BY. Shorter phonetic codes come first.
        sql += " order by  LEN(a.PhoneticCode) asc";
        SqlCommand cmd = new SqlCommand(sql, myconn);
        cmd.Parameters.AddWithValue("@prefixText", prefixText ?? "");
        SqlDataReader myreader = cmd.ExecuteReader();
        while (myreader.Read())
        {
            string strShow = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strshow = AutoTextshow.Split(',');
                for (int j = 0; j < strshow.Length; j++)
                {
                    strShow += myreader[strshow[j].ToString().Trim()] + "|";
                }
                items.Add(strShow);
            }
            else
            {
                items.Add(myreader[AutoTextshow].ToString());
            }
        }
         myreader.Close();
        myreader.Dispose();
        myconn.Close();
        return items.ToArray();
    }

    //处方选药的方式
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPriceList_Recipe(string prefixText, int count, string AutoTextshow,string contextKey)
    {
        // Searches billable price items for a prescription, reading search options from
        // contextKey. An empty prefix returns null rather than an empty array.
        if (prefixText.Length == 0) return null;
          
        // Each optional parameter stays null unless the branch that writes its placeholder into
        // the SQL creates it. Only the non-null ones are attached before execution, which keeps
        // the SQL text and the bound parameters in step.
        SqlParameter parameterPriceName=null;
        SqlParameter parameterClass=null;
        SqlParameter parameterStockDept=null;
         SqlParameter parameterStoreHouse = null; 
        StringBuilder strWhere = new StringBuilder();
        StringBuilder byDiseSql = new StringBuilder();

        // Default query over View_Price_List. DrugInsurClass is the first insurance class linked
        // through Insurance_VS_Price, falling back to '自费', with specifications compared through
        // dbo.Get_StrArrayStrOfIndex. The empty NameFlag, Amount and DeptName columns mirror the
        // columns of the stock query at 318.
        byDiseSql.Append(" select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as Name,A.Specification,A.Unit,A.Price,'' as NameFlag,'DrugInsurClass'=(select top 1 isnull(ipl.DrugInsurClass,'自费') from Insurance_Price_List ipl inner join Insurance_VS_Price v on ipl.InsuranceType=v.InsuranceType and ipl.PriceClass=v.InsurancePriceType and ipl.PriceCode=v.InsuranceCode and ipl.HospitalID=v.HospitalID where v.PriceClass=A.Class and v.PriceCode=A.Code and dbo.Get_StrArrayStrOfIndex(V.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(A.Specification,'-',1) and v.PriceUnit=A.Unit and v.HospitalID=A.HospitalID),'' as Amount ,'' as DeptName from View_Price_List A "
                               + " Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID "
                               + " left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID "
                                + "  ");

        // The WHERE clause is collected separately and appended after whichever FROM and join text
        // is finally chosen, so it may refer to the aliases A and C, and in stock branches also to
        // D and Drug_Info.
        strWhere.Append("where  A.HospitalID='" + Session["HospitalID"].ToString() + "' ");
        // Without a '|' in contextKey, no name filter is added and prefixText is not used. The
        // query then returns the first count price items of the hospital.
        if (contextKey.Contains('|'))
        {
            // Parts are positional. [0] is the search mode, [1] the class selector and [2] the
            // stock department. When there are more than five parts, [4] is the out flag and [5]
            // the store house; otherwise [3] is the out flag and [4] the store house.
            string[] wheres = contextKey.Split('|');
            parameterPriceName = new SqlParameter();
            parameterPriceName.ParameterName = "@PriceName";
            parameterPriceName.Value = prefixText;
            parameterPriceName.SqlDbType = System.Data.SqlDbType.NVarChar;
            // The name parameter is sent as NVarChar of size 40, so longer prefixes are cut to 40
            // characters.
            parameterPriceName.Size = 40;
            // "wb" searches WangCode and any other mode searches PhoneticCode. OuterCode1 is
            // matched only at its start, because its pattern has no leading '%'.
            if (wheres[0] == "wb")
            {
                strWhere.Append("   and  (C.PriceName like '%'+@PriceName+'%' or C.WangCode like  '%'+@PriceName+'%' or A.OuterCode1 like  ''+@PriceName+'%') ");
            }
            else
            {
                strWhere.Append("   and  (C.PriceName like  '%'+@PriceName+'%' or C.PhoneticCode like  '%'+@PriceName+'%' or  A.OuterCode1 like  ''+@PriceName+'%') ");
            }
            // An empty class selector adds no class restriction.
            if (wheres[1].Length > 0)
            {
                if (wheres[1].Length == 1)
                {
                    // "X" excludes classes A, B and C and keeps outInflag 1 or 2, with a null
                    // outInflag counting as 2.
                    if (wheres[1] == "X")
                    {
                        strWhere.Append(" and A.Class not in ('A','B','C') ");
                        strWhere.Append(" and isnull(A.outInflag,2) in ('1','2') ");
                    }
                    else
                    {
                        // Any other single letter must match A.Class exactly through the
                        // two-character @Class parameter.
                        strWhere.Append(" and A.Class=@Class ");
                        parameterClass = new SqlParameter();
                        parameterClass.ParameterName = "@Class";
                        parameterClass.Value = wheres[1];
                        parameterClass.SqlDbType = System.Data.SqlDbType.NVarChar;
                        parameterClass.Size = 2;
                    }
                }
                else
                {
                    // A longer selector that names A, B or C is used as a literal IN list with
                    // single quotes doubled. For example, "A,B" becomes "('A','B')".
                    if (wheres[1].IndexOf("A") >= 0 || wheres[1].IndexOf("B") >= 0 || wheres[1].IndexOf("C") >= 0)
                    {
                        strWhere.Append(" and A.Class in ('" + wheres[1].Replace("'", "''").Replace(",", "','") + "') ");
                    }
                    else
                    {
                        // A longer selector without A, B or C restricts outInflag by the out flag
                        // ("OutFlag" gives 1 or 2, anything else 3 or 2) and excludes classes A, B
                        // and C. This condition reads wheres[4] before wheres[3].
                        if (wheres[4] == "OutFlag" || wheres[3] == "OutFlag")
                        {
                            strWhere.Append(" and isnull(A.outInflag,2) in ('1','2') ");
                        }
                        else
                        {
                            strWhere.Append(" and isnull(A.outInflag,2) in ('3','2') ");
                        }
                        strWhere.Append(" and A.Class not in ('A','B','C') ");
                    }
                }
            }

            // Any selector containing A, B or C switches the FROM part to stock rows, so only
            // items with positive, unexpired stock are listed. This also applies to a single "A",
            // which additionally carries the @Class filter.
            if (wheres[1].IndexOf("A") >= 0 || wheres[1].IndexOf("B") >= 0 || wheres[1].IndexOf("C") >= 0)   //统计该科室有无库存
            {
                // More than five parts selects the variant that also returns the summed amount and
                // the stocking department's name.
                if (wheres.Length > 5)
                {
                    // Setting Length to 0 discards the default query before the stock version is
                    // written.
                    byDiseSql.Length = 0;
                    // NameFlag is empty when C.PriceNo is 1 and holds A.Name otherwise.
                    byDiseSql.Append(" select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as 'Name',A.Specification,A.Unit,A.Price," +
                        "case C.PriceNo when 1 then '' else A.Name end as NameFlag, ");
           
                    byDiseSql.Append(" 'DrugInsurClass'=(select top 1 isnull(ipl.DrugInsurClass,'自费') from Insurance_Price_List ipl inner join Insurance_VS_Price v on ipl.InsuranceType=v.InsuranceType and ipl.PriceClass=v.InsurancePriceType and ipl.PriceCode=v.InsuranceCode and ipl.HospitalID=v.HospitalID where v.PriceClass=A.Class and v.PriceCode=A.Code and dbo.Get_StrArrayStrOfIndex(V.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(A.Specification,'-',1) and v.PriceUnit=A.Unit and v.HospitalID=A.HospitalID),S.Amount,G_B_Dept.DeptName from (");   
               
                    // The stock specification is rebuilt as DrugSpec + '--' + SerialNo so it can
                    // join View_Price_List.Specification. Amount is summed in packages and rounded
                    // to two places; for example, 25 units with PackageAmount 10 gives 2.5. Expiry
                    // is compared with today as yyyy-MM-dd text.
                    byDiseSql.Append(" select distinct DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) as Specification,HospitalID,StockDept,convert(float,round(sum(Amount/PackageAmount),2))Amount from Drug_Stock  where Amount>0 and ExpireDate>=convert(nvarchar(10),getdate(),120) ");
                    // The department filter applies only when the third part is non-empty, and the
                    // store-house filter from the sixth part is only added inside it.
                    if (wheres.Length > 2 && wheres[2].Length > 0)
                    {
                        byDiseSql.Append(" and StockDept=@StockDept ");
                        if (wheres[5].Length > 0 && wheres[5] != "")
                        {
                            byDiseSql.Append(" and StoreHouse=@StoreHouse ");
                            parameterStoreHouse = new SqlParameter();
                            parameterStoreHouse.ParameterName = "@StoreHouse";
                            parameterStoreHouse.Value = wheres[5];
                            parameterStoreHouse.SqlDbType = System.Data.SqlDbType.NVarChar;
                        }
                        parameterStockDept = new SqlParameter();
                        parameterStockDept.ParameterName = "@StockDept";
                        parameterStockDept.Value = wheres[2];
                        parameterStockDept.SqlDbType = System.Data.SqlDbType.NVarChar;
                        parameterStockDept.Size = 8;
                    }
                    // Grouping gives one row per drug, specification, hospital and department, so
                    // without a department filter a drug held in two departments appears twice.
                    byDiseSql.Append(" group by DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) ,HospitalID,StockDept ");
                    byDiseSql.Append("  ) as S ");
                    byDiseSql.Append("  left join G_B_Dept on S.StockDept=G_B_Dept.DeptID  and S.HospitalID=G_B_Dept.HospitalID ");
                    byDiseSql.Append("  left join View_Price_List A on S.DrugCode=A.Code and S.Specification=A.Specification and S.HospitalID=A.HospitalID ");
                    byDiseSql.Append("  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID  ");
                    byDiseSql.Append("  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID ");
                    // The stock plan and drug info tables are joined on the same rebuilt
                    // specification key. Left joins keep drugs that have no row there.
                    byDiseSql.Append("  left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,SupplyFlag,StockDept,HospitalID from Drug_Stock_Plan ) D  on  S.DrugCode=D.DrugCode and S.Specification=D.DrugSpec and S.HospitalID=D.HospitalID and S.StockDept=D.StockDept ");
                    byDiseSql.Append("  left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,UseFlag,HospitalID from Drug_Info ) Drug_Info on S.DrugCode=Drug_Info.DrugCode and S.Specification=Drug_Info.DrugSpec and S.HospitalID=Drug_Info.HospitalID ");
                    // A missing plan or info row counts as flag 1 through isnull, so only rows
                    // explicitly set to another value are dropped.
                    strWhere.Append("  and isnull(D.SupplyFlag,1)=1 and isnull(Drug_Info.UseFlag,1)=1 ");

                    // In this layout the out flag is the fifth part.
                    if (wheres[4]== "OutFlag")
                    {
                        strWhere.Append(" and isnull(A.outInflag,2) in ('1','2') ");
                    }
                    else
                    {
                        strWhere.Append(" and isnull(A.outInflag,2) in ('3','2') ");
                    }
                }
                else
                {
                    // The five-or-fewer-part variant. It has no Amount or DeptName columns, takes
                    // the store house from the fifth part and the out flag from the fourth.
                    byDiseSql.Length = 0;
                    byDiseSql.Append(" select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as 'Name',A.Specification,A.Unit,A.Price," +
                        "case C.PriceNo when 1 then '' else A.Name end as NameFlag, ");

                    byDiseSql.Append(" 'DrugInsurClass'=(select top 1 isnull(ipl.DrugInsurClass,'自费') from Insurance_Price_List ipl inner join Insurance_VS_Price v on ipl.InsuranceType=v.InsuranceType and ipl.PriceClass=v.InsurancePriceType and ipl.PriceCode=v.InsuranceCode and ipl.HospitalID=v.HospitalID where v.PriceClass=A.Class and v.PriceCode=A.Code and dbo.Get_StrArrayStrOfIndex(V.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(A.Specification,'-',1) and v.PriceUnit=A.Unit and v.HospitalID=A.HospitalID) from (");

                    // distinct here plays the role of the GROUP BY in the longer variant, since no
                    // amount is aggregated.
                    byDiseSql.Append(" select distinct DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) as Specification,HospitalID,StockDept from Drug_Stock  where Amount>0 and ExpireDate>=convert(nvarchar(10),getdate(),120) ");
                    if (wheres.Length > 2 && wheres[2].Length > 0)
                    {
                        byDiseSql.Append(" and StockDept=@StockDept ");
                        if (wheres[4].Length > 0 && wheres[4] != "")
                        {
                            byDiseSql.Append(" and StoreHouse=@StoreHouse ");
                            parameterStoreHouse = new SqlParameter();
                            parameterStoreHouse.ParameterName = "@StoreHouse";
                            parameterStoreHouse.Value = wheres[4];
                            parameterStoreHouse.SqlDbType = System.Data.SqlDbType.NVarChar;
                        }
                        parameterStockDept = new SqlParameter();
                        parameterStockDept.ParameterName = "@StockDept";
                        parameterStockDept.Value = wheres[2];
                        parameterStockDept.SqlDbType = System.Data.SqlDbType.NVarChar;
                        parameterStockDept.Size = 8;
                    }
                    byDiseSql.Append("  ) as S left join View_Price_List A ");
                    byDiseSql.Append("  on S.DrugCode=A.Code and S.Specification=A.Specification and S.HospitalID=A.HospitalID ");
                    byDiseSql.Append("  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID  ");
                    byDiseSql.Append("  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID ");
                    byDiseSql.Append("  left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,SupplyFlag,StockDept,HospitalID from Drug_Stock_Plan ) D  on  S.DrugCode=D.DrugCode and S.Specification=D.DrugSpec and S.HospitalID=D.HospitalID and S.StockDept=D.StockDept ");
                    byDiseSql.Append("  left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,UseFlag,HospitalID from Drug_Info ) Drug_Info on S.DrugCode=Drug_Info.DrugCode and S.Specification=Drug_Info.DrugSpec and S.HospitalID=Drug_Info.HospitalID ");
                    strWhere.Append("  and isnull(D.SupplyFlag,1)=1 and isnull(Drug_Info.UseFlag,1)=1 ");

                    if (wheres[3] == "OutFlag")
                    {
                        strWhere.Append(" and isnull(A.outInflag,2) in ('1','2') ");
                    }
                    else
                    {
                        strWhere.Append(" and isnull(A.outInflag,2) in ('3','2') ");
                    }
                }
                               
            }
        }
        // The WHERE clause is added only now, after the FROM part has been finalized by the
        // branches above.
        byDiseSql.Append(strWhere);

        // Shorter item names first, then by specification.
        byDiseSql.Append(" order by len(A.Name) Asc,A.Specification ");

        string connectionString = ConfigurationSettings.AppSettings["HISSqlConnect"];
        List<string> items = new List<string>(count);
        SqlConnection conn = new SqlConnection(connectionString);
        
        try
        {
            SqlCommand cmd = new SqlCommand();
            try
            {
                SqlDataReader reader = null;
                try
                {
                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    cmd.Connection = conn;
                    cmd.CommandText = byDiseSql.ToString();
                    if (parameterPriceName != null)
                    {
                        cmd.Parameters.Add(parameterPriceName);
                    }
                    if (parameterClass != null)
                    {
                        cmd.Parameters.Add(parameterClass);
                    }
                    if (parameterStockDept != null)
                    {
                        cmd.Parameters.Add(parameterStockDept);
                    }
                    if (parameterStoreHouse != null)
                    {
                        cmd.Parameters.Add(parameterStoreHouse);
                    }
                    reader = cmd.ExecuteReader();
                    // Parameters are cleared once the reader is open; the query has already been
                    // sent with them.
                    cmd.Parameters.Clear();

                    // The display strings are built exactly as in GetCompleteList.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            string strShow = null;
                            if (AutoTextshow.Contains(','))
                            {
                                string[] strshow = AutoTextshow.Split(',');
                                for (int j = 0; j < strshow.Length; j++)
                                {
                                    strShow += reader[strshow[j].ToString().Trim()] + "|";
                                }
                                items.Add(strShow);
                            }
                            else
                            {
                                items.Add(reader[AutoTextshow].ToString());
                            }
                        }
                    }
                    
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The reader is closed before the connection. The outer finally blocks then
                    // dispose the command and the connection even when opening or executing fails.
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }
                    conn.Close();
                }
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
        }
        finally
        {
            if (conn != null)
                conn.Dispose();
        }
        // Any exception inside the innermost try is caught and discarded, so the result holds only
        // the rows read before the failure and may be an empty array.
        return items.ToArray();
    }


       

    //处方选药的方式
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetPriceList_Old(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Earlier variant of the prescription search, without insurance, amount or supply checks.
        // A one-character prefix returns null, while an empty prefix still runs the query.
        if (prefixText.Length == 1) return null;

        string sqlWhere = "";
        // Parameters are collected as each filter is added and attached together at 583, so only
        // placeholders present in the SQL are bound.
        List<SqlParameter> parameters = new List<SqlParameter>();

        #region 通用药品
         // Default query over View_Price_List, used unless the class selector asks for stocked
         // drugs.
         string sql = " select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as Name,A.Specification,A.Unit,A.Price,'' as 'NameFlag' from View_Price_List A "
                               + " Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID "
                               + " left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID "
                                + "  ";
        #endregion
         sqlWhere += "where  A.HospitalID='" + Session["HospitalID"].ToString() + "' ";

         // Without a '|' in contextKey, no name filter is added and the prefix is ignored.
         if (contextKey.Contains('|'))
        {
            string[] strs = contextKey.Split('|');
            parameters.Add(new SqlParameter("@PriceName", prefixText));
            //检索方式
            if (strs[0] == "wb")
            {
                // Unlike GetPriceList_Recipe, OuterCode1 is not searched.
                sqlWhere += "   and  (C.PriceName like  '%'+@PriceName+'%' or C.WangCode like  '%'+@PriceName+'%') ";
            }
            else
            {
                sqlWhere += "   and  (C.PriceName like  '%'+@PriceName+'%' or C.PhoneticCode like  '%'+@PriceName+'%') ";
            }
            if (strs[1].Length > 0)
            {
                if (strs[1].Length == 1)
                {
                    // The existing comment describes "X": every class except A, B and C, with no
                    // outInflag condition.
                    if (strs[1] == "X")  //不是药品，其它都可以
                    {
                        sqlWhere += " and A.Class not in ('A','B','C') ";
                    }
                    else
                    {
                        sqlWhere += " and A.Class=@Class ";
                        parameters.Add(new SqlParameter("@Class", strs[1]));
                    }
                
                }
                else
                {
                    // A multi-letter selector naming A, B or C becomes a quoted IN list; otherwise
                    // classes A, B and C are excluded.
                    if (strs[1].IndexOf("A") >= 0 || strs[1].IndexOf("B") >= 0 || strs[1].IndexOf("C") >= 0)
                    {
                        sqlWhere += " and A.Class in ('" + strs[1].Replace("'", "''").Replace(",", "','") + "') ";
                    }
                    else
                    {
                        sqlWhere += " and A.Class not in ('A','B','C') ";
                    }
                }
                 
            }
            //统计该科室有无库存
            if (strs[1].IndexOf("A") >= 0 || strs[1].IndexOf("B") >= 0 || strs[1].IndexOf("C") >= 0)
            {
                // The stock variant only requires Amount>0 and checks neither expiry nor supply or
                // use flags. It also does not group by department.
                sql = " select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as 'Name',A.Specification,A.Unit,A.Price,"+
                    "case C.PriceNo when 1 then '' else A.Name end as 'NameFlag' from (";
                sql += " select distinct DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) as Specification,HospitalID from Drug_Stock  where Amount>0 ";
                // The department filter is applied only when a non-empty third part exists.
                if (strs.Length > 2 && strs[2].Length > 0)
                {
                    sql += " and StockDept=@StockDept ";
                    parameters.Add(new SqlParameter("@StockDept", strs[2]));
                }
                sql += " ) as S left join View_Price_List A ";
                sql += "  on S.DrugCode=A.Code and S.Specification=A.Specification and S.HospitalID=A.HospitalID ";
                sql += "  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID  ";
                sql += "  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID ";
            }
        }

         sql += sqlWhere;

         // Ties in name length are broken by name, then PriceNo, then specification.
         sql += " order by len(A.Name) Asc,A.Name,C.PriceNo,A.Specification ";

        string connectionString = ConfigurationSettings.AppSettings["HISSqlConnect"];

        SqlConnection myconn = new SqlConnection(connectionString);
        myconn.Open();
        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, myconn);
        // AddRange attaches whichever parameters the branches created, including none when
        // contextKey had no '|'.
        cmd.Parameters.AddRange(parameters.ToArray());
        SqlDataReader myreader = cmd.ExecuteReader();
        while (myreader.Read())
        {
            string strShow = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strshow = AutoTextshow.Split(',');
                for (int j = 0; j < strshow.Length; j++)
                {
                    strShow += myreader[strshow[j].ToString().Trim()] + "|";
                }
                items.Add(strShow);
            }
            else
            {
                items.Add(myreader[AutoTextshow].ToString());
            }
        }
        myreader.Close();
        myreader.Dispose();
        myconn.Close();
        return items.ToArray();
    }

    //模板
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetTempletDetail(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // Looks up price templates by name or code. An empty prefix returns null.
        if (prefixText.Length == 0) return null;

        string sql = "";

        // Only TempletID and TempletName are selected, so AutoTextshow can name only those two
        // columns.
        sql = " select top " + count + " TempletID,TempletName from Price_Templet_Master A  ";
        sql += " where  A.HospitalID='" + Session["HospitalID"].ToString() + "' ";
        // Only the exact value "wb" searches WangCode; any other contextKey searches PhoneticCode.
        if (contextKey == "wb")//模糊查询
        {
            sql += "   and  (TempletName like  '%'+@prefixText+'%' or WangCode like  '%'+@prefixText+'%') ";
        }
        else
        {
            sql += "   and  (TempletName like  '%'+@prefixText+'%' or PhoneticCode like  '%'+@prefixText+'%') ";
        }
        // Templates are listed alphabetically, unlike the length-based ordering of the other
        // searches.
        sql += " order by TempletName asc";
        
        string connectionString = ConfigurationSettings.AppSettings["HISSqlConnect"];

        SqlConnection myconn = new SqlConnection(connectionString);
        myconn.Open();
        List<string> items = new List<string>(count);
        SqlCommand cmd = new SqlCommand(sql, myconn);
        // prefixText is already known to be non-null here, because the length check above
        // dereferenced it.
        cmd.Parameters.AddWithValue("@prefixText", prefixText);
        SqlDataReader myreader = cmd.ExecuteReader();
        while (myreader.Read())
        {
            string strShow = null;
            if (AutoTextshow.Contains(','))
            {
                string[] strshow = AutoTextshow.Split(',');
                for (int j = 0; j < strshow.Length; j++)
                {
                    strShow += myreader[strshow[j].ToString().Trim()] + "|";

                }
                items.Add(strShow);
            }
            else
            {
                items.Add(myreader[AutoTextshow].ToString());
            }
        }
        myreader.Close();
        myreader.Dispose();
        myconn.Close();
        return items.ToArray();
    }
}

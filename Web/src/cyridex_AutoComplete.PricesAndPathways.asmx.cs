/*
 * Serves typeahead suggestion lists for a hospital information system: each web method turns the
 * typed text (prefixText), a row limit (count), a list of output column names (AutoTextshow) and a
 * pipe-delimited option string (contextKey) into a SQL query against the database named by the
 * HISSqlConnect app setting. Each method builds its SQL text and binds the typed text as a
 * parameter. It then reads the rows and formats each one the same way: a single column's text, or
 * several named columns each followed by "|". Most methods also read HospitalID from the ASP.NET
 * session to limit rows to one hospital, so a session must be established before they are called.
 * The two price-list methods add class, stock and insurance-category logic on top of this shared
 * pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Services;

public partial class cyridex_AutoComplete : System.Web.Services.WebService
{
    #region 检查项目
    /// <summary>
    /// Suggests result entries from CP_B_Result, matching the text against WangCode or
    /// PhoneticCode; unlike the other methods it applies no hospital filter.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public string[] GetIndiResult(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // count is an int, so it is placed directly after TOP; for example count 10 yields "Select
        // Top 10 ResultNo,ResultName ...".
        string s = " Select Top " + count + " ResultNo,ResultName from CP_B_Result ";
        s += " Where 1=1 ";
        // The text filter is added only when contextKey contains '|' and the text is not empty;
        // otherwise the first count rows come back unfiltered. The part before the first '|' picks
        // the column: "wb" uses WangCode and anything else uses PhoneticCode.
        if (contextKey.Contains('|') && prefixText != "")
        {
            string[] sr = contextKey.Split('|');
            if (sr[0] == "wb")
            {
                s += " And ( WangCode like '%'+@prefixText+'%')";
            }
            else
            {
                s += " And ( PhoneticCode like '%'+@prefixText+'%')";
            }
 
        }
        string sqlconstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(sqlconstr);
        sqlcon.Open();
        List<string> ls = new List<string>(count);
        SqlCommand sqlcom = new SqlCommand(s, sqlcon);
        // The parameter is bound even when the SQL has no @prefixText placeholder, and a null
        // prefix is sent as an empty string.
        sqlcom.Parameters.AddWithValue("@prefixText", prefixText ?? string.Empty);
        SqlDataReader sqldr = sqlcom.ExecuteReader();
        while (sqldr.Read())
        {
            string Temptxt = null;
            // With a comma in AutoTextshow, each row becomes the named columns joined with "|",
            // trailing separator included; for example "ResultNo, ResultName" gives
            // "R01|Glucose|". Names are trimmed, so spaces after commas are allowed.
            if (AutoTextshow.Contains(','))
            {
                string[] str = AutoTextshow.Split(',');
                for (int i = 0; i < str.Length; i++)
                {
                    // Temptxt starts as null, and C# string concatenation treats null as empty, so
                    // the first pass yields just the value plus "|".
                    Temptxt = Temptxt + sqldr[str[i].ToString().Trim()] + "|";
                }
                ls.Add(Temptxt);
            }
            else
            {
                // With a single column name, the value is returned as is, with no "|" appended.
                ls.Add(sqldr[AutoTextshow].ToString());
            }
        }
        sqldr.Close();
        sqldr.Dispose();
        sqlcon.Close();
        return ls.ToArray();
    }
    #endregion

    #region 药物选项
    /// <summary>
    /// Suggests drug name, code and specification rows for the session hospital, matching the text
    /// against the name and either WangCode or PhoneticCode.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public string[] GetDrug_NameSpec(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string sql = " Select distinct Top " + count + "  Drug_Name.DrugName,Drug_Name.DrugCode,drug_Info.drugspec from drug_Info left join Drug_Name on Drug_Name.hospitalID=drug_Info.hospitalID and Drug_Name.drugcode=drug_Info.drugcode  ";

        // Session["HospitalID"] must be set; ToString on a missing entry throws before any query
        // runs.
        string hospitalID = HttpContext.Current.Session["HospitalID"].ToString();
        // This condition sits on the left-joined Drug_Name table, so drug_Info rows with no
        // matching Drug_Name row are dropped from the result.
        sql += " Where Drug_Name.HospitalID=@HospitalID ";
        //智能提示
        if (contextKey == "wb")
        {
            // Here contextKey is compared whole to "wb" rather than split on '|'. An empty prefix
            // turns each pattern into '%%', which matches every non-null value, so the filter then
            // lets every named drug through.
            sql += " and ( Drug_Name.WangCode like '%'+@prefixText+'%' or Drug_Name.DrugName like '%'+@prefixText+'%') ";
        }
        else
        {
            sql += " and ( Drug_Name.PhoneticCode like '%'+@prefixText+'%'  or Drug_Name.DrugName like '%'+@prefixText+'%') ";
        }
        // DISTINCT requires the ORDER BY column to appear in the select list, and
        // Drug_Name.DrugName does.
        sql += "order by Drug_Name.DrugName";
        string sqlconstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(sqlconstr);
        sqlcon.Open();
        List<string> ls = new List<string>(count);
        SqlCommand sqlcom = new SqlCommand(sql, sqlcon);
        sqlcom.Parameters.AddWithValue("@HospitalID", hospitalID);
        sqlcom.Parameters.AddWithValue("@prefixText", prefixText ?? string.Empty);
        SqlDataReader sqldr = sqlcom.ExecuteReader();

        while (sqldr.Read())
        {
            string Temptxt = null;
            if (AutoTextshow.Contains(','))
            {
                string[] str = AutoTextshow.Split(',');
                for (int i = 0; i < str.Length; i++)
                {
                    Temptxt = Temptxt + sqldr[str[i].ToString().Trim()] + "|";
                }
                ls.Add(Temptxt);
            }
            else
            {
                ls.Add(sqldr[AutoTextshow].ToString());
            }
        }
        sqldr.Close();
        sqldr.Dispose();
        sqlcon.Close();
        return ls.ToArray();
    }
    #endregion

    #region 价表控件
    /// <summary>
    /// Suggests price-list items for the session hospital. With a drug class (A, B or C) in
    /// contextKey, it switches to a query over in-stock, unexpired drug batches joined to the price
    /// view.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public string[] GetPriceList(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // A one-character prefix returns null rather than an empty array, so callers must handle
        // both.
        if (prefixText.Length == 1)
            return null;

        SqlParameter countPar = null;
        SqlParameter prefixTextPar = null;
        SqlParameter ClassPar = null;
        SqlParameter DrugCodePar = null;
        SqlParameter StockDeptPar = null;
        List<SqlParameter> ClassListPars = new List<SqlParameter>();
        StringBuilder StrBuild = new StringBuilder();
        StringBuilder StrBuildWhere = new StringBuilder();
        StringBuilder Instrsql = new StringBuilder();
        countPar = new SqlParameter();
        countPar.ParameterName = "@count";
        countPar.Value = count;
        countPar.SqlDbType = SqlDbType.Int;
        countPar.Size = 4;
        // Default query for non-drug items: StockDept comes from A.PerformDept and NameFlag is
        // blank. DrugInsurClass is the first matching insurance-list category for the same class,
        // code, unit and hospital. Specifications are compared after dbo.Get_StrArrayStrOfIndex
        // with '-' and 1. If no mapping row matches, the subquery yields NULL, because isnull only
        // replaces a null category inside a matched row.
        StrBuild.Append(" select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as Name,A.Specification,A.Unit,A.Price,'' as NameFlag,'StockDept'=A.PerformDept,'DrugInsurClass'=(select top 1 isnull(ipl.DrugInsurClass,'自费') from Insurance_Price_List ipl inner join Insurance_VS_Price v on ipl.InsuranceType=v.InsuranceType and ipl.PriceClass=v.InsurancePriceType and ipl.PriceCode=v.InsuranceCode and ipl.HospitalID=v.HospitalID where ipl.InsuranceType='医保' and v.PriceClass=A.Class and v.PriceCode=A.Code and dbo.Get_StrArrayStrOfIndex(V.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(A.Specification,'-',1) and v.PriceUnit=A.Unit and v.HospitalID=A.HospitalID) from View_Price_List A  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID   ");

        string hospitalID = HttpContext.Current.Session["HospitalID"].ToString();
        // The WHERE clause is kept in its own builder so it survives when StrBuild is cleared for
        // the drug-stock query below; it is appended last.
        StrBuildWhere.Append("where  A.HospitalID=@HospitalID ");
        // Without '|' in contextKey there is no text or class filter, and the first count price
        // rows of the hospital are returned. With '|', Split yields at least two parts, so sr[1]
        // always exists.
        if (contextKey.Contains('|'))
        {
            string[] sr = contextKey.Split('|');
            prefixTextPar = new SqlParameter();
            prefixTextPar.ParameterName = "@PriceName";
            prefixTextPar.Value = prefixText;
            prefixTextPar.SqlDbType = SqlDbType.NVarChar;
            // Size 40 caps the length of the text sent for @PriceName.
            prefixTextPar.Size = 40;
            if (sr[0] == "wb")
            {
                // Name and input code match anywhere in the value, while A.OuterCode1 must start
                // with the typed text.
                StrBuildWhere.Append("   and  (C.PriceName like '%'+@PriceName+'%' or C.WangCode like  '%'+@PriceName+'%' or A.OuterCode1 like  ''+@PriceName+'%') ");
            }
            else
            {
                StrBuildWhere.Append("   and  (C.PriceName like  '%'+@PriceName+'%' or C.PhoneticCode like  '%'+@PriceName+'%' or  A.OuterCode1 like  ''+@PriceName+'%') ");
            }
            // sr[1] selects classes. Empty means no class filter. "X" excludes A, B and C, and any
            // other single letter matches that class exactly. A longer value containing A, B or C
            // becomes an IN list, and a longer value without them also excludes A, B and C.
            if (sr[1].Length > 0)
            {
                if (sr[1].Length == 1)
                {
                    if (sr[1] == "X")
                    {
                        StrBuildWhere.Append(" and A.Class not in ('A','B','C') ");
                    }
                    else
                    {
                        StrBuildWhere.Append(" and A.Class=@Class ");
                        ClassPar = new SqlParameter();
                        ClassPar.ParameterName = "@Class";
                        ClassPar.Value = sr[1];
                        ClassPar.SqlDbType = SqlDbType.NVarChar;
                        ClassPar.Size = 2;
                    }
                }
                else
                {
                    // Each comma-separated item gets its own parameter; for example "A,B" yields "
                    // and A.Class in (@ClassItem0,@ClassItem1) " with the values A and B.
                    if (sr[1].IndexOf("A") >= 0 || sr[1].IndexOf("B") >= 0 || sr[1].IndexOf("C") >= 0)
                    {
                        string[] classItems = sr[1].Split(',');
                        List<string> classNames = new List<string>();
                        for (int c = 0; c < classItems.Length; c++)
                        {
                            SqlParameter classItemPar = new SqlParameter("@ClassItem" + c, SqlDbType.NVarChar);
                            classItemPar.Value = classItems[c];
                            ClassListPars.Add(classItemPar);
                            classNames.Add(classItemPar.ParameterName);
                        }
                        StrBuildWhere.Append(" and A.Class in (" + string.Join(",", classNames) + ") ");
                    }
                    else
                    {
                        StrBuildWhere.Append(" and A.Class not in ('A','B','C') ");
                    }
                }
            }


            // This test also fires for a single "A", "B" or "C", so every drug-class request goes
            // through the stock-based query.
            if (sr[1].IndexOf("A") >= 0 || sr[1].IndexOf("B") >= 0 || sr[1].IndexOf("C") >= 0)
            {
                // Clearing the builder discards the default SELECT and FROM; the WHERE text built
                // so far is kept in StrBuildWhere.
                StrBuild.Length = 0;
                StrBuild.Append(" select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as 'Name',A.Specification,A.Unit,A.Price,case C.PriceNo when 1 then '' else A.Name end as NameFlag,'StockDept'=S.StockDept, ");
                StrBuild.Append(" 'DrugInsurClass'=(select top 1 isnull(ipl.DrugInsurClass,'自费') from Insurance_Price_List ipl inner join Insurance_VS_Price v on ipl.InsuranceType=v.InsuranceType and ipl.PriceClass=v.InsurancePriceType and ipl.PriceCode=v.InsuranceCode and ipl.HospitalID=v.HospitalID where ipl.InsuranceType='医保' and v.PriceClass=A.Class and v.PriceCode=A.Code and dbo.Get_StrArrayStrOfIndex(V.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(A.Specification,'-',1) and v.PriceUnit=A.Unit and v.HospitalID=A.HospitalID) from (");
                // S lists distinct stock batches with Amount above zero and an ExpireDate not
                // before today. Style 120 truncated to 10 characters gives the date as yyyy-mm-dd.
                // The batch specification is DrugSpec, "--" and SerialNo; for example "10mg" with
                // serial 3 becomes "10mg--3", and View_Price_List must hold that exact form to
                // join.
                StrBuild.Append(" select distinct DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) as Specification,HospitalID,StockDept from Drug_Stock  where Amount>0 and ExpireDate>=convert(nvarchar(10),getdate(),120) ");
                //增加药品库房条件
                if (sr.Length > 2 && sr[2].Length > 0)
                {
                    // sr[2], when present and non-empty, limits the batches to one stock
                    // department; StockDept in the output then comes from S.
                    StrBuild.Append(" and StockDept=@StockDept ");
                    StockDeptPar = new SqlParameter();
                    StockDeptPar.ParameterName = "@StockDept";
                    StockDeptPar.Value = sr[2];
                    StockDeptPar.SqlDbType = SqlDbType.NVarChar;
                    StockDeptPar.Size = 8;
                }
                // Although View_Price_List is left-joined, the WHERE condition on A.HospitalID
                // drops any stock batch without a price row.
                StrBuild.Append("  ) as S left join View_Price_List A ");
                StrBuild.Append("  on S.DrugCode=A.Code and S.Specification=A.Specification and S.HospitalID=A.HospitalID ");
                StrBuild.Append("  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID  ");
                StrBuild.Append("  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID ");
                StrBuild.Append("  left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,SupplyFlag,StockDept,HospitalID from Drug_Stock_Plan ) D  on  S.DrugCode=D.DrugCode and S.Specification=D.DrugSpec and S.HospitalID=D.HospitalID and S.StockDept=D.StockDept ");
                StrBuild.Append("  left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,UseFlag,HospitalID from Drug_Info ) Drug_Info on S.DrugCode=Drug_Info.DrugCode and S.Specification=Drug_Info.DrugSpec and S.HospitalID=Drug_Info.HospitalID ");
                // isnull(...,1) means a batch with no Drug_Stock_Plan or Drug_Info row still
                // counts as supplied and in use; only an explicit value other than 1 excludes it.
                StrBuildWhere.Append("  and isnull(D.SupplyFlag,1)=1 and isnull(Drug_Info.UseFlag,1)=1 ");
            }


        }
        // The WHERE text is appended here, after whichever FROM clause was chosen, so it must only
        // reference aliases both queries define: A, B and C, plus D and Drug_Info when the drug
        // branch added them.
        StrBuild.Append(StrBuildWhere);
        // Shorter names sort first, then rows are ordered by specification.
        StrBuild.Append(" order by len(A.Name) Asc,A.Specification ");
        string sqlconstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        List<string> ls = new List<string>(count);
        using (SqlConnection sqlcon = new SqlConnection(sqlconstr))
        {
            using (SqlCommand sqlcom = new SqlCommand())
            {
                SqlDataReader sqldr = null;
                // Any exception is swallowed, including SQL errors and a column name in
                // AutoTextshow that the result lacks. The caller then receives the rows read up to
                // that point, possibly an empty array.
                try
                {
                    // A new connection starts closed, so this always opens it.
                    if (sqlcon.State != ConnectionState.Open)
                    {
                        sqlcon.Open();
                    }
                    sqlcom.Connection = sqlcon;
                    sqlcom.CommandText = StrBuild.ToString();
                    sqlcom.Parameters.AddWithValue("@HospitalID", hospitalID);
                    if (prefixTextPar != null)
                    {
                        sqlcom.Parameters.Add(prefixTextPar);
                    }
                    if (ClassPar != null)
                    {
                        sqlcom.Parameters.Add(ClassPar);
                    }
                    foreach (SqlParameter classItemPar in ClassListPars)
                    {
                        sqlcom.Parameters.Add(classItemPar);
                    }
                    if (DrugCodePar != null)
                    {
                        sqlcom.Parameters.Add(DrugCodePar);
                    }
                    if (StockDeptPar != null)
                    {
                        sqlcom.Parameters.Add(StockDeptPar);
                    }
                    sqldr = sqlcom.ExecuteReader();
                    // The parameters have already been sent with ExecuteReader, so clearing them
                    // does not affect the open reader.
                    sqlcom.Parameters.Clear();
                    if (sqldr.HasRows)
                    {
                        while (sqldr.Read())
                        {
                            string Temptxt = null;
                            if (AutoTextshow.Contains(','))
                            {
                                string[] str = AutoTextshow.Split(',');
                                for (int i = 0; i < str.Length; i++)
                                {
                                    Temptxt = Temptxt + sqldr[str[i].ToString().Trim()] + "|";
                                }
                                ls.Add(Temptxt);
                            }
                            else
                            {
                                ls.Add(sqldr[AutoTextshow].ToString());
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
                finally
                {
                    // The reader is closed before the connection; the using blocks then dispose
                    // the command and connection.
                    if (sqldr != null)
                    {
                        sqldr.Close();
                        sqldr.Dispose();
                    }
                    sqlcon.Close();
                }
            }
        }
        return ls.ToArray();
    }
    #endregion

    #region 价表控件带材料费
    /// <summary>
    /// Same as GetPriceList, except that the drug-stock query uses DISTINCT, adds a len(A.Name)
    /// column and returns no StockDept column.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public string[] GetPriceList_fee(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // A one-character prefix returns null here as well.
        if (prefixText.Length == 1)
            return null;

        SqlParameter countPar = null;
        SqlParameter prefixTextPar = null;
        SqlParameter ClassPar = null;
        SqlParameter DrugCodePar = null;
        SqlParameter StockDeptPar = null;
        List<SqlParameter> ClassListPars = new List<SqlParameter>();
        StringBuilder StrBuild = new StringBuilder();
        StringBuilder StrBuildWhere = new StringBuilder();
        StringBuilder Instrsql = new StringBuilder();
        countPar = new SqlParameter();
        countPar.ParameterName = "@count";
        countPar.Value = count;
        countPar.SqlDbType = SqlDbType.Int;
        countPar.Size = 4;
        StrBuild.Append(" select top " + count + " B.ClassCode,A.Class,A.Code,C.PriceName as Name,A.Specification,A.Unit,A.Price,'' as NameFlag,'StockDept'=A.PerformDept,'DrugInsurClass'=(select top 1 isnull(ipl.DrugInsurClass,'自费') from Insurance_Price_List ipl inner join Insurance_VS_Price v on ipl.InsuranceType=v.InsuranceType and ipl.PriceClass=v.InsurancePriceType and ipl.PriceCode=v.InsuranceCode and ipl.HospitalID=v.HospitalID where ipl.InsuranceType='医保' and v.PriceClass=A.Class and v.PriceCode=A.Code and dbo.Get_StrArrayStrOfIndex(V.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(A.Specification,'-',1) and v.PriceUnit=A.Unit and v.HospitalID=A.HospitalID) from View_Price_List A  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID   ");

        string hospitalID = HttpContext.Current.Session["HospitalID"].ToString();
        StrBuildWhere.Append("where  A.HospitalID=@HospitalID ");
        if (contextKey.Contains('|'))
        {
            string[] sr = contextKey.Split('|');
            prefixTextPar = new SqlParameter();
            prefixTextPar.ParameterName = "@PriceName";
            prefixTextPar.Value = prefixText;
            prefixTextPar.SqlDbType = SqlDbType.NVarChar;
            prefixTextPar.Size = 40;
            if (sr[0] == "wb")
            {
                StrBuildWhere.Append("   and  (C.PriceName like '%'+@PriceName+'%' or C.WangCode like  '%'+@PriceName+'%' or A.OuterCode1 like  ''+@PriceName+'%') ");
            }
            else
            {
                StrBuildWhere.Append("   and  (C.PriceName like  '%'+@PriceName+'%' or C.PhoneticCode like  '%'+@PriceName+'%' or  A.OuterCode1 like  ''+@PriceName+'%') ");
            }
            if (sr[1].Length > 0)
            {
                if (sr[1].Length == 1)
                {
                    if (sr[1] == "X")
                    {
                        StrBuildWhere.Append(" and A.Class not in ('A','B','C') ");
                    }
                    else
                    {
                        StrBuildWhere.Append(" and A.Class=@Class ");
                        ClassPar = new SqlParameter();
                        ClassPar.ParameterName = "@Class";
                        ClassPar.Value = sr[1];
                        ClassPar.SqlDbType = SqlDbType.NVarChar;
                        ClassPar.Size = 2;
                    }
                }
                else
                {
                    if (sr[1].IndexOf("A") >= 0 || sr[1].IndexOf("B") >= 0 || sr[1].IndexOf("C") >= 0)
                    {
                        string[] classItems = sr[1].Split(',');
                        List<string> classNames = new List<string>();
                        for (int c = 0; c < classItems.Length; c++)
                        {
                            SqlParameter classItemPar = new SqlParameter("@ClassItem" + c, SqlDbType.NVarChar);
                            classItemPar.Value = classItems[c];
                            ClassListPars.Add(classItemPar);
                            classNames.Add(classItemPar.ParameterName);
                        }
                        StrBuildWhere.Append(" and A.Class in (" + string.Join(",", classNames) + ") ");
                    }
                    else
                    {
                        StrBuildWhere.Append(" and A.Class not in ('A','B','C') ");
                    }
                }
            }


            // As in GetPriceList, a class value containing A, B or C replaces the default query
            // with the stock-based one.
            if (sr[1].IndexOf("A") >= 0 || sr[1].IndexOf("B") >= 0 || sr[1].IndexOf("C") >= 0)
            {
                StrBuild.Length = 0;
                // Because of DISTINCT, SQL Server requires ORDER BY expressions to be in the
                // select list, so len(A.Name) is selected for the final sort. With StockDept left
                // out, a drug and specification held in several stock departments would repeat,
                // and DISTINCT folds those rows into one. An AutoTextshow naming StockDept
                // therefore fails in this branch, and the exception is swallowed.
                StrBuild.Append(" select distinct top " + count + " B.ClassCode,A.Class,A.Code,len(A.Name),C.PriceName as 'Name',A.Specification,A.Unit,A.Price,case C.PriceNo when 1 then '' else A.Name end as NameFlag, ");
                StrBuild.Append(" 'DrugInsurClass'=(select top 1 isnull(ipl.DrugInsurClass,'自费') from Insurance_Price_List ipl inner join Insurance_VS_Price v on ipl.InsuranceType=v.InsuranceType and ipl.PriceClass=v.InsurancePriceType and ipl.PriceCode=v.InsuranceCode and ipl.HospitalID=v.HospitalID where ipl.InsuranceType='医保' and v.PriceClass=A.Class and v.PriceCode=A.Code and dbo.Get_StrArrayStrOfIndex(V.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(A.Specification,'-',1) and v.PriceUnit=A.Unit and v.HospitalID=A.HospitalID) from (");
                StrBuild.Append(" select distinct DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) as Specification,HospitalID,StockDept from Drug_Stock  where Amount>0 and ExpireDate>=convert(nvarchar(10),getdate(),120) ");
                //增加药品库房条件
                if (sr.Length > 2 && sr[2].Length > 0)
                {
                    // The department filter still narrows which batches qualify, even though the
                    // department is not returned.
                    StrBuild.Append(" and StockDept=@StockDept ");
                    StockDeptPar = new SqlParameter();
                    StockDeptPar.ParameterName = "@StockDept";
                    StockDeptPar.Value = sr[2];
                    StockDeptPar.SqlDbType = SqlDbType.NVarChar;
                    StockDeptPar.Size = 8;
                }
                StrBuild.Append("  ) as S left join View_Price_List A ");
                StrBuild.Append("  on S.DrugCode=A.Code and S.Specification=A.Specification and S.HospitalID=A.HospitalID ");
                StrBuild.Append("  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID  ");
                StrBuild.Append("  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID ");
                StrBuild.Append("  left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,SupplyFlag,StockDept,HospitalID from Drug_Stock_Plan ) D  on  S.DrugCode=D.DrugCode and S.Specification=D.DrugSpec and S.HospitalID=D.HospitalID and S.StockDept=D.StockDept ");
                StrBuild.Append("  left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,UseFlag,HospitalID from Drug_Info ) Drug_Info on S.DrugCode=Drug_Info.DrugCode and S.Specification=Drug_Info.DrugSpec and S.HospitalID=Drug_Info.HospitalID ");
                StrBuildWhere.Append("  and isnull(D.SupplyFlag,1)=1 and isnull(Drug_Info.UseFlag,1)=1 ");
            }


        }
        StrBuild.Append(StrBuildWhere);
        // Both ordering expressions appear in the drug-branch select list, as DISTINCT requires.
        StrBuild.Append(" order by len(A.Name) Asc,A.Specification ");
        string sqlconstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        List<string> ls = new List<string>(count);
        using (SqlConnection sqlcon = new SqlConnection(sqlconstr))
        {
            using (SqlCommand sqlcom = new SqlCommand())
            {
                SqlDataReader sqldr = null;
                try
                {
                    if (sqlcon.State != ConnectionState.Open)
                    {
                        sqlcon.Open();
                    }
                    sqlcom.Connection = sqlcon;
                    sqlcom.CommandText = StrBuild.ToString();
                    sqlcom.Parameters.AddWithValue("@HospitalID", hospitalID);
                    if (prefixTextPar != null)
                    {
                        sqlcom.Parameters.Add(prefixTextPar);
                    }
                    if (ClassPar != null)
                    {
                        sqlcom.Parameters.Add(ClassPar);
                    }
                    foreach (SqlParameter classItemPar in ClassListPars)
                    {
                        sqlcom.Parameters.Add(classItemPar);
                    }
                    if (DrugCodePar != null)
                    {
                        sqlcom.Parameters.Add(DrugCodePar);
                    }
                    if (StockDeptPar != null)
                    {
                        sqlcom.Parameters.Add(StockDeptPar);
                    }
                    sqldr = sqlcom.ExecuteReader();
                    sqlcom.Parameters.Clear();
                    if (sqldr.HasRows)
                    {
                        while (sqldr.Read())
                        {
                            string Temptxt = null;
                            if (AutoTextshow.Contains(','))
                            {
                                string[] str = AutoTextshow.Split(',');
                                for (int i = 0; i < str.Length; i++)
                                {
                                    Temptxt = Temptxt + sqldr[str[i].ToString().Trim()] + "|";
                                }
                                ls.Add(Temptxt);
                            }
                            else
                            {
                                ls.Add(sqldr[AutoTextshow].ToString());
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
                finally
                {
                    if (sqldr != null)
                    {
                        sqldr.Close();
                        sqldr.Dispose();
                    }
                    sqlcon.Close();
                }
            }
        }
        return ls.ToArray();
    }
    #endregion

    /// <summary>
    /// 查询路径项目
    /// </summary>
    /// <param name="prefixText">input的值</param>
    /// <param name="count">要显示的数量</param>
    /// <param name="AutoTextshow">input对应查询出来表中的字段，多字段以“,”隔开</param>
    [WebMethod(EnableSession = true)]
    public string[] GetCPPath(string prefixText, int count, string AutoTextshow,string contextKey)
    {
        // Lists clinical pathway IDs and names from CP_Version joined to CP_Dict; DISTINCT folds
        // several versions of one pathway into a single row.
        string s = " Select distinct Top " + count + " v.CPID,d.CPName from CP_Version v inner join CP_Dict d on v.CPID=d.CPID and v.HospitalID=d.HospitalID  where 1=1 ";
        string hospitalID = null;
        //智能提示
        if (contextKey.Contains('|')) {
            string[] sr = contextKey.Split('|');
            // An empty prefix adds no text condition. Otherwise the name matches directly or
            // through dbo.fGetWb or dbo.fGetPy, picked by the part before '|'.
            if (prefixText != "")
            {
                if (sr[0] == "wb")
                {
                    s += " And ( dbo.fGetWb(CPName) like '%'+@prefixText+'%' or CPName like '%'+@prefixText+'%')";
                }
                else
                {
                    s += " And ( dbo.fGetPy(CPName) like '%'+@prefixText+'%' or CPName like '%'+@prefixText+'%')";
                }
            }
            // The hospital filter, and the session read it needs, apply only when contextKey
            // contains '|'; without it, pathways of every hospital are listed.
            hospitalID = HttpContext.Current.Session["HospitalID"].ToString();
            s = s + " and d.HospitalID=@HospitalID ";
        }
        string sqlconstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(sqlconstr);
        sqlcon.Open();
        List<string> ls = new List<string>(count);
        SqlCommand sqlcom = new SqlCommand(s, sqlcon);
        sqlcom.Parameters.AddWithValue("@prefixText", prefixText ?? string.Empty);
        // When no hospital condition was added, @HospitalID is bound as an empty string that the
        // SQL does not reference.
        sqlcom.Parameters.AddWithValue("@HospitalID", hospitalID ?? string.Empty);
        SqlDataReader sqldr = sqlcom.ExecuteReader();
        while (sqldr.Read()) {
            string Temptxt = null;
            if (AutoTextshow.Contains(','))
            {
                string[] str = AutoTextshow.Split(',');
                for (int i = 0; i < str.Length; i++)
                {
                    Temptxt = Temptxt + sqldr[str[i].ToString().Trim()] + "|";
                }
                ls.Add(Temptxt);
            }
            else {
                ls.Add(sqldr[AutoTextshow].ToString());
            }
        }
        sqldr.Close();
        sqldr.Dispose();
        sqlcon.Close();
        return ls.ToArray();
    }

    /// <summary>
    /// 原因要素
    /// </summary>
    [WebMethod(EnableSession = true)]
    public string[] GetElementName(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // The command text stays blank unless contextKey contains '|', because only that branch
        // assigns a query.
        string s = " ";
        string hospitalID = null;
        if (contextKey.Contains('|'))
        {
            string[] sr = contextKey.Split('|');
            // The second '|' part chooses the source: "net" reads KB_List, and anything else reads
            // ZB_Element.
            if(sr[1]=="net")
            {
                // KB_Name is aliased as ElementName so that AutoTextshow can name ElementName for
                // either source.
                s = "Select distinct Top " + count + " 'ElementName'=KB_Name from KB_List where 1=1 ";
                // An empty prefix skips the text condition; the first '|' part picks dbo.fGetWb
                // for "wb" or dbo.fGetPy otherwise.
                if (prefixText != "")
                {
                    if (sr[0] == "wb")
                    {
                        s += " And ( dbo.fGetWb(KB_Name) like '%'+@prefixText+'%')";
                    }
                    else
                    {
                        s += " And ( dbo.fGetPy(KB_Name) like '%'+@prefixText+'%')";
                    }
                }
                hospitalID = HttpContext.Current.Session["HospitalID"].ToString();
                // Both branches read HospitalID from the session, so it must be set whenever
                // contextKey contains '|'.
                s = s + " and HospitalID=@HospitalID ";
            }
            else 
            {
                s = "Select distinct Top " + count + " 'ElementName'=ElementName from ZB_Element where 1=1 ";
                if (prefixText != "")
                {
                    if (sr[0] == "wb")
                    {
                        s += " And ( dbo.fGetWb(ElementName) like '%'+@prefixText+'%')";
                    }
                    else
                    {
                        s += " And ( dbo.fGetPy(ElementName) like '%'+@prefixText+'%')";
                    }
                }
                hospitalID = HttpContext.Current.Session["HospitalID"].ToString();
                s = s + " and HospitalID=@HospitalID ";
            }
        }
        string sqlconstr = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(sqlconstr);
        sqlcon.Open();
        List<string> ls = new List<string>(count);
        SqlCommand sqlcom = new SqlCommand(s, sqlcon);
        sqlcom.Parameters.AddWithValue("@prefixText", prefixText ?? string.Empty);
        // Both parameters are always bound; unused ones are harmless because the SQL does not
        // reference them.
        sqlcom.Parameters.AddWithValue("@HospitalID", hospitalID ?? string.Empty);
        SqlDataReader sqldr = sqlcom.ExecuteReader();
        while (sqldr.Read())
        {
            string Temptxt = null;
            if (AutoTextshow.Contains(','))
            {
                string[] str = AutoTextshow.Split(',');
                for (int i = 0; i < str.Length; i++)
                {
                    Temptxt = Temptxt + sqldr[str[i].ToString().Trim()] + "|";
                }
                ls.Add(Temptxt);
            }
            else
            {
                // A single column name returns the bare value per row, usually ElementName for
                // this method.
                ls.Add(sqldr[AutoTextshow].ToString());
            }
        }
        sqldr.Close();
        sqldr.Dispose();
        sqlcon.Close();
        return ls.ToArray();
    }
}

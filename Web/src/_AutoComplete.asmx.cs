/*
 * Serves autocomplete lookups as web methods. Each database-backed method builds a T-SQL SELECT
 * capped with TOP count and limited to the HospitalID held in session state. Further filters on
 * the typed text and other columns depend on options packed into a '|'-separated contextKey, and
 * all values are bound as SqlParameter placeholders. Each method then opens a connection from the
 * HISSqlConnect app setting and turns every row into one string: the single column named by
 * AutoTextshow, or several comma-listed columns each followed by '|'. AddInListParameters is the
 * shared helper that expands a comma list into numbered IN parameters, while the two GetData
 * overloads filter fixed in-memory lists instead of the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;

public partial class cyridex_AutoComplete : System.Web.Services.WebService
{
    /// <summary>
    /// 价表项目及执行科室列表 电脑拼音搜索
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <param name="AutoTextshow">需要显示数据库字段</param>
    /// <param name="contextKey">传至数据集的参数 用‘|'隔开</param>
    /// <returns></returns> 
    [WebMethod(EnableSession = true)]
    public string[] GetPriceListAndPerformDept(string prefixText, int count, string AutoTextshow, string contextKey)
    {

        // The typed text only filters rows when contextKey contains '|'. Without a '|', the query
        // returns the first count price rows of the session hospital. Segment 0 chooses the code
        // column ("wb" searches WangCode, anything else PhoneticCode), segment 1 is the class
        // filter, and optional segment 2 is a stock department used only in the stock-driven query
        // below.
        string strWhere = "";
        List<SqlParameter> parameters = new List<SqlParameter>();
        // count goes straight into TOP, so 0 yields no rows. Name comes from the left-joined
        // Price_Name, so an item with no Price_Name row comes back with a null Name.
        string strSql = " select top " + count + @" B.ClassCode,A.Class,A.Code,C.PriceName as Name,A.Specification,A.Unit,A.Price,d.DeptName,d.DeptID from View_Price_List A  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID 
                               left join G_B_Dept d on d.hospitalID=A.HospitalID and d.DeptID=A.PerformDept ";
        strSql += @"  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID ";
        strWhere = strWhere + "where  A.HospitalID=@hospitalId ";
        // Session["HospitalID"] must be set before the call. If it is missing, ToString on null
        // throws before any SQL is built, and every query here is bound to this one hospital
        // through @hospitalId.
        parameters.Add(new SqlParameter("@hospitalId", Session["HospitalID"].ToString()));
        if (contextKey.Contains('|'))
        {
            // The Contains('|') test above guarantees Split yields at least two segments, so
            // str[1] always exists here, though it may be empty.
            string[] str = contextKey.Split('|');
            if (str[0] == "wb")
            {
                // Wrapping the parameter in '%' on both sides inside SQL makes this a substring
                // match anywhere in the name or code column, not a prefix match.
                strWhere += "   and  (C.PriceName like  '%'+@prefixText+'%' or C.WangCode like  '%'+@prefixText+'%') ";
            }
            else
            {
                strWhere += "   and  (C.PriceName like  '%'+@prefixText+'%' or C.PhoneticCode like  '%'+@prefixText+'%') ";
            }
            // A null prefixText is bound as an empty string, so the pattern becomes '%%' and
            // matches every non-null name or code.
            parameters.Add(new SqlParameter("@prefixText", prefixText ?? ""));
            // Class segment rules: empty means no class filter and one character means an exact
            // class. A longer segment containing A, B or C anywhere is treated as a comma list for
            // IN, so "A,B" gives "in (@class0,@class1)". Any other longer segment, such as "XY",
            // excludes classes A, B and C.
            if (str[1].Length > 0)
            {
                if (str[1].Length == 1)
                {
                    strWhere += " and A.Class=@class ";
                    parameters.Add(new SqlParameter("@class", str[1]));
                }
                else
                {
                    if (str[1].IndexOf("A") >= 0 || str[1].IndexOf("B") >= 0 || str[1].IndexOf("C") >= 0)
                        strWhere += " and A.Class in (" + AddInListParameters(parameters, "@class", str[1].Split(',')) + ") ";
                    else
                        strWhere += " and A.Class not in ('A','B','C') ";

                }
            }
            // This test also holds for a single "A", "B" or "C". When it holds, the whole SELECT
            // is replaced by one driven from Drug_Stock rows with Amount>0, so only items in stock
            // are listed. strWhere, built above, is still appended, so the class and text filters
            // apply to this query too.
            if (str[1].IndexOf("A") >= 0 || str[1].IndexOf("B") >= 0 || str[1].IndexOf("C") >= 0)
            {
                strSql = " select top " + count + @" B.ClassCode,A.Class,A.Code,A.Name,A.Specification,A.Unit,A.Price,d.DeptName,d.DeptID  from (";
                // Specification is rebuilt as DrugSpec + '--' + SerialNo so it can equal
                // View_Price_List.Specification in the join below. distinct collapses repeated
                // stock rows for the same drug and spec into one.
                strSql += " select distinct DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) as Specification,HospitalID from Drug_Stock  where Amount>0 ";
                // The length check is needed because contextKey may carry only two segments. An
                // empty third segment means stock from any department counts.
                if (str.Length > 2 && str[2].Length > 0)
                {
                    strSql += " and StockDept=@stockDept ";
                    parameters.Add(new SqlParameter("@stockDept", str[2]));
                }
                // Although this is a left join from stock rows, the inner join on price class and
                // the A.HospitalID condition in strWhere drop stock rows with no matching price
                // row.
                strSql += " ) as S left join View_Price_List A ";

                strSql += "  on S.DrugCode=A.Code and S.Specification=A.Specification and S.HospitalID=A.HospitalID ";
                strSql += "  Inner join G_B_Price_Class B on A.Class=B.ClassCode and A.HospitalID=B.HospitalID  ";
                strSql += @"  left join G_B_Dept d on d.hospitalID=A.HospitalID and d.DeptID=A.PerformDept ";
                strSql += @"  left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID ";
            }
        }
        // strWhere goes after all joins, whichever query text was built. Ordering by name length
        // puts shorter, closer matches ahead of longer names with the same text inside.
        strSql += strWhere;
        strSql += " order by len(A.Name) Asc,A.Specification ";
        string _con_HIS = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(_con_HIS);
        sqlcon.Open();
        // A negative count makes this List constructor throw ArgumentOutOfRangeException, after
        // the connection has already been opened.
        List<string> items = new List<string>(count);

        SqlCommand sqlcmd = new SqlCommand(strSql, sqlcon);
        // Parameter names collected while building the text are attached in one go, and each
        // branch adds every name at most once. The single-class @class and the listed @class0,
        // @class1 names never meet in one query.
        sqlcmd.Parameters.AddRange(parameters.ToArray());

        SqlDataReader dr = sqlcmd.ExecuteReader();

        while (dr.Read())
        {
            // showText starts as null, and C# concatenation treats null as empty, so the first +=
            // just writes the first value. With AutoTextshow "Code,Name", a row gives "001|abc|",
            // with a '|' after every column including the last.
            string showText = null;
            // A single column name (no comma) is used untrimmed and yields the bare value with no
            // '|'. A column name the query does not return makes the reader indexer throw
            // IndexOutOfRangeException.
            if (AutoTextshow.Contains(','))
            {
                string[] s = AutoTextshow.Split(',');
                for (int i = 0; i < s.Length; i++)
                {
                    showText += dr[s[i].ToString().Trim()] + "|";
                }
                items.Add(showText);
            }
            else
            {
                items.Add(dr[AutoTextshow].ToString());
            }
        }


        dr.Close();
        dr.Dispose();
        sqlcon.Close();


        return items.ToArray();
    }

    /// <summary>
    /// 价表项目列表（不校验库存） 电脑拼音搜索
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <param name="AutoTextshow">需要显示数据库字段</param>
    /// <param name="contextKey">传至数据集的参数 用‘|'隔开</param>
    /// <returns></returns> 
    [WebMethod(EnableSession = true)]
    public string[] GetPriceListNoStock(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        // A one-character prefix returns null instead of an empty array, so nothing is offered
        // until a second character is typed. An empty prefix passes on, and a null prefixText
        // throws here on Length.
        if (prefixText.Length == 1)//第一个字母不匹配
            return null;
        string strWhere = "";
        List<SqlParameter> parameters = new List<SqlParameter>();
        // Same shape as GetPriceListAndPerformDept without the department join, and the query is
        // never swapped for a stock-driven one, so items are listed whether or not they are in
        // stock.
        string strSql = " select top " + count + @" B.ClassCode,A.Class,A.Code,C.PriceName as Name,A.Specification,A.Unit,A.Price from View_Price_List A  Inner join G_B_Price_Class B on A.Class=B.ClassCode 
                        and A.HospitalID=B.HospitalID
                        left join Price_Name C on A.Class=C.PriceClass and A.Code=C.PriceCode and A.HospitalID=C.HospitalID   ";
        strWhere = strWhere + "where  A.HospitalID=@hospitalId ";
        parameters.Add(new SqlParameter("@hospitalId", Session["HospitalID"].ToString()));
        if (contextKey.Contains('|'))
        {
            string[] str = contextKey.Split('|');
            if (str[0] == "wb")
            {
                strWhere += "   and  (C.PriceName like  '%'+@prefixText+'%' or C.WangCode like  '%'+@prefixText+'%') ";
            }
            else
            {
                strWhere += "   and  (C.PriceName like  '%'+@prefixText+'%' or C.PhoneticCode like  '%'+@prefixText+'%') ";
            }
            // prefixText is bound as it stands, since a null value has already thrown at the
            // length test above.
            parameters.Add(new SqlParameter("@prefixText", prefixText));

            // Segment rules match GetPriceListAndPerformDept except for the extra "ZZ" case. "ZZ"
            // contains none of A, B, C, and here it gets its own branch instead of the not-in
            // filter.
            if (str[1].Length > 0)
            {
                if (str[1].Length == 1)
                {
                    strWhere += " and A.Class=@class ";
                    parameters.Add(new SqlParameter("@class", str[1]));
                }
                else if (str[1] == "ZZ")
                {
                    // "ZZ" keeps class A items that also have a Drug_Master_Info row for the same
                    // hospital whose drugflag is 'Q'.
                    strWhere += " and A.Class='A' and exists(select 1 from Drug_Master_Info BB where BB.drugcode=A.code and A.hospitalid=BB.hospitalid and BB.drugflag='Q')  ";
                }
                else
                {
                    // For example, "A,C" gives "in (@class0,@class1)", while "DE" excludes classes
                    // A, B and C.
                    if (str[1].IndexOf("A") >= 0 || str[1].IndexOf("B") >= 0 || str[1].IndexOf("C") >= 0)
                        strWhere += " and A.Class in (" + AddInListParameters(parameters, "@class", str[1].Split(',')) + ") ";
                    else
                        strWhere += " and A.Class not in ('A','B','C') ";
                }
            }
        }
        strSql += strWhere;
        strSql += " order by len(A.Name) Asc,A.Specification ";
        string _con_HIS = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(_con_HIS);
        sqlcon.Open();
        List<string> items = new List<string>(count);

        SqlCommand sqlcmd = new SqlCommand(strSql, sqlcon);
        sqlcmd.Parameters.AddRange(parameters.ToArray());

        SqlDataReader dr = sqlcmd.ExecuteReader();

        while (dr.Read())
        {
            string showText = null;
            if (AutoTextshow.Contains(','))
            {
                string[] s = AutoTextshow.Split(',');
                for (int i = 0; i < s.Length; i++)
                {
                    showText += dr[s[i].ToString().Trim()] + "|";
                }
                items.Add(showText);
            }
            else
            {
                items.Add(dr[AutoTextshow].ToString());
            }
        }


        dr.Close();
        dr.Dispose();
        sqlcon.Close();


        return items.ToArray();
    }


    /// <summary>
    /// 诊疗项目列表 电脑拼音搜索
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <param name="AutoTextshow">需要显示数据库字段</param>
    /// <param name="contextKey">传至数据集的参数 用‘|'隔开</param>
    /// <returns></returns> 
    [WebMethod(EnableSession = true)]
    public string[] GetClinicOrderOld(string prefixText, int count, string AutoTextshow, string contextKey)
    {

        string strWhere = "";
        string strSql = "";
        List<SqlParameter> parameters = new List<SqlParameter>();
        // contextKey is split without a '|' check, so a key with no '|' yields one segment and
        // reading str[1] throws IndexOutOfRangeException.
        string[] str = contextKey.Split('|');
        // Both queries return the same columns with an empty DrugInsurClass. The first qualifies
        // its columns with the table alias, which the second does only in part.
        if (str[1] == "A" || str[1] == "B" || str[1] == "C" || str[1] == "AB")//抗菌药物计费项目
        {
            strSql = "select top " + count + @" ClinicNo,A.ClinicClass,A.ClinicCode,ClassName,ClinicName,A.Specification,A.Unit,'' as DrugInsurClass from Clinic_Item_Name A  
                            inner join G_B_Clinic_Class B on A.ClinicClass = B.ClassCode and A.HospitalID=B.HospitalID ";
            strWhere = strWhere + " where A.HospitalID=@hospitalId ";
        }
        else
        {
            strSql = " select top " + count + " ClinicNo,ClinicClass,ClinicCode, B.ClassName,ClinicName,A.Specification,A.Unit,'' as DrugInsurClass from Clinic_Item_Name A " +
           " Inner join G_B_Clinic_Class B " +
            " on A.ClinicClass = B.ClassCode and A.HospitalID=B.HospitalID  ";

            strWhere = strWhere + "where A.HospitalID=@hospitalId ";
        }
        parameters.Add(new SqlParameter("@hospitalId", Session["HospitalID"].ToString()));
        // Class rules: one character means exact class, and "AB" means ClinicClass < 'C' by string
        // comparison, so "A", "B" and anything sorting before "C". Anything else, including an
        // empty segment or "ZZ", means ClinicClass > 'C', so class C itself is reached only by the
        // exact single-character case.
        if (str[1].Length == 1)
        {
            strWhere += " and A.ClinicClass=@clinicClass ";
            parameters.Add(new SqlParameter("@clinicClass", str[1]));
        }
        else if (str[1] == "AB")
        {
            strWhere += " and A.ClinicClass < 'C'";
        }
        else
        {
            strWhere += " and A.ClinicClass>'C' ";
        }
        // Unlike GetClinicOrder, only the code column is searched here, not ClinicName.
        if (str[0] == "wb")
            strWhere += " and  (A.WangCode like '%'+@prefixText+'%') ";
        else
            strWhere = strWhere + " and (A.PhoneticCode like '%'+@prefixText+'%') ";
        parameters.Add(new SqlParameter("@prefixText", prefixText ?? ""));

        // The ORDER BY is placed in strWhere so it lands after the filters once strWhere is
        // appended to strSql on the next line.
        strWhere += " order by  LEN(A.PhoneticCode) asc";
        strSql = strSql + strWhere;

        string _con_HIS = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(_con_HIS);
        sqlcon.Open();
        List<string> items = new List<string>(count);

        SqlCommand sqlcmd = new SqlCommand(strSql, sqlcon);
        sqlcmd.Parameters.AddRange(parameters.ToArray());

        SqlDataReader dr = sqlcmd.ExecuteReader();

        while (dr.Read())
        {
            string showText = null;
            if (AutoTextshow.Contains(','))
            {
                string[] s = AutoTextshow.Split(',');
                for (int i = 0; i < s.Length; i++)
                {
                    showText += dr[s[i].ToString().Trim()] + "|";
                }
                items.Add(showText);
            }
            else
            {
                items.Add(dr[AutoTextshow].ToString());
            }
        }


        dr.Close();
        dr.Dispose();
        sqlcon.Close();


        return items.ToArray();
    }

    /// <summary>
    /// 诊疗医嘱项目列表（含库存、医保类别） 电脑拼音搜索
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <param name="AutoTextshow">需要显示数据库字段</param>
    /// <param name="contextKey">传至数据集的参数 用‘|'隔开</param>
    /// <returns></returns> 
    [WebMethod(EnableSession = true)]
    public string[] GetClinicOrder(string prefixText, int count, string AutoTextshow, string contextKey)
    {

        string strWhere = "";
        string strSql = "";
        List<SqlParameter> parameters = new List<SqlParameter>();
        // Segment layout: [0] code column choice and [1] class. [2] equal to "0" selects the first
        // stock-department condition, and anything else the second. [3] is a hospital guard, [4]
        // insurance type (default "医保"), [5] stock department, and [6] flags (default "1"). With
        // no '|' in contextKey, str[1] throws IndexOutOfRangeException.
        string[] str = contextKey.Split('|');
        string flag = "";
        string depId = "";
        string flags = "1";
        string hospitalId = Session["HospitalID"].ToString();
        string strInsuranType = "医保";
        // A non-empty segment 3 that names a hospital other than the session one returns an empty
        // array without touching the database.
        if (str.Length > 3 && str[3] != "" && str[3] != hospitalId)
        {
            return new string[0];
        }
        if (str.Length > 4 && str[4] != "")
        {
            strInsuranType = str[4];
        }
        if (str.Length > 5 && str[5] != "")
        {
            depId = str[5];
        }
        if (str.Length > 6 && str[6] != "")
        {
            flags = str[6];
        }
        // flag is raw SQL text taken from one of two fixed strings, never from caller input. It
        // limits which stock departments count, by StockDeptClass and the joined dept's OutInFlag.
        if (str.Length > 2 && str[2] == "0")
        {
            flag = " (StockDeptClass =1 or StockDeptClass =2 or StockDeptClass =4 or StockDeptClass =7)  and (d.OutInFlag='2' or d.OutInFlag='1')  ";
        }
        else
        {
            flag = "(StockDeptClass =2 or StockDeptClass =3 or StockDeptClass =5 or StockDeptClass =7)  and (d.OutInFlag='2' or d.OutInFlag='3')  ";
        }
        parameters.Add(new SqlParameter("@hospitalId", hospitalId));
        // @insuranType feeds the correlated insurance-class subquery in all three query variants
        // below, so it is bound even when no stock is read.
        parameters.Add(new SqlParameter("@insuranType", strInsuranType));
        if (str[1] == "A" || str[1] == "B" || str[1] == "C" || str[1] == "AB")//抗菌药物计费项目
        {
            if (flags == "1")//限制用药控制 只限取库存
            {
                // The stock subquery sums Amount/PackageAmount per drug, spec, hospital and
                // department, over departments matching flag, keeping stock whose expiry date is
                // not before today (both compared as yyyy-mm-dd text via style 120). An item held
                // in two departments therefore appears as two rows, each with its own StockDept.
                // DrugInsurClass shows '限制' when DrugSpecial is '1', and matches specs on
                // dbo.Get_StrArrayStrOfIndex(...,'-',1) of both sides rather than the whole
                // string.
                strSql = "select  top " + count + @" ClinicNo,A.ClinicClass,A.ClinicCode,ClassName,ClinicName,A.Specification,convert(float,round(Drug_Stock.Amount,2)) as amount,A.Unit,
                          (select top 1 (case when DrugSpecial ='1' then '限制' else DrugInsurClass end) from Insurance_Price_List l inner join Insurance_VS_Price v on l.InsuranceType=v.InsuranceType and l.PriceClass=v.InsurancePriceType and l.PriceCode=v.InsuranceCode 
                         and l.HospitalID=v.HospitalID where v.InsuranceType=@insuranType and v.HospitalID=@hospitalId and v.PriceClass=a.ClinicClass and v.PriceCode=a.ClinicCode and dbo.Get_StrArrayStrOfIndex(v.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(a.Specification,'-',1) and v.PriceUnit=a.Unit and v.HospitalID=a.HospitalID) as DrugInsurClass,
                          G_B_Dept.DeptName as StockDept,Drug_Stock.StockDept as StockDeptID,Drug_Info.Price,Drug_Master_Info.Toxin from Clinic_Item_Name A  
                          inner join G_B_Clinic_Class B on A.ClinicClass = B.ClassCode and A.HospitalID=B.HospitalID
                          left join (select DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) as Specification,HospitalID,StockDept,sum(Amount/PackageAmount) Amount from Drug_Stock where  StockDept in (select StockDept from Drug_StockDept left join g_b_dept d on Drug_StockDept.StockDept=d.deptid 
                         and Drug_StockDept.HospitalID=d.HospitalID
                          where "+ flag + @" and drug_Stockdept.hospitalID=@hospitalId and convert(varchar(10),Drug_Stock.ExpireDate,120)>=convert(varchar(10),getdate(),120)  ) group by DrugCode,DrugSpec+'--'+convert(varchar(4),SerialNo) ,HospitalID,StockDept) Drug_Stock on Drug_Stock.DrugCode=A.ClinicCode and Drug_Stock.Specification=A.Specification and A.HospitalID=Drug_Stock.HospitalID 
                          left join (select distinct DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,SupplyFlag,StockDept,HospitalID from Drug_Stock_Plan where StockDept in (select StockDept from Drug_StockDept left join g_b_dept d on Drug_StockDept.StockDept=d.deptid 
                         and Drug_StockDept.HospitalID=d.HospitalID
                          where "+ flag + @"  and Drug_StockDept.HospitalID=Drug_Stock_Plan.HospitalID) ) D  on Drug_Stock.DrugCode=D.DrugCode and Drug_Stock.Specification=D.DrugSpec and Drug_Stock.HospitalID=D.HospitalID and Drug_Stock.StockDept=D.StockDept ";
                strSql += " left join G_B_Dept on Drug_Stock.StockDept=G_B_Dept.DeptID  and A.HospitalID=G_B_Dept.HospitalID  ";
                strSql += " left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,UseFlag,Price,HospitalID from Drug_Info ) Drug_Info on A.ClinicCode=Drug_Info.DrugCode and A.Specification=Drug_Info.DrugSpec and A.HospitalID=Drug_Info.HospitalID ";
                strSql += " left join Drug_Master_Info on Drug_Master_Info.DrugCode=A.ClinicCode  and Drug_Master_Info.HospitalID=A.HospitalID  ";
                // Drug_Stock.Amount>0 discards the rows the left join filled with nulls, so only
                // stocked items remain. A missing plan row or a missing Drug_Info row counts as
                // allowed through the isnull defaults of 1.
                strWhere = strWhere + " where A.HospitalID=@hospitalId and isnull(D.SupplyFlag,1)=1 and Drug_Stock.Amount>0 and isnull(Drug_Info.UseFlag,1)=1  ";
            }
            else
            {
                // The no-stock variant returns empty strings for amount, StockDept and
                // StockDeptID, so its column set matches the stock query and the same AutoTextshow
                // list works for both.
                strSql = "select  top " + count + @" ClinicNo,A.ClinicClass,A.ClinicCode,ClassName,ClinicName,A.Specification,'' as amount,A.Unit,
                          (select top 1 (case when DrugSpecial ='1' then '限制' else DrugInsurClass end) from Insurance_Price_List l inner join Insurance_VS_Price v on l.InsuranceType=v.InsuranceType and l.PriceClass=v.InsurancePriceType and l.PriceCode=v.InsuranceCode 
                         and l.HospitalID=v.HospitalID where v.InsuranceType=@insuranType and v.HospitalID=@hospitalId and v.PriceClass=a.ClinicClass and v.PriceCode=a.ClinicCode and dbo.Get_StrArrayStrOfIndex(v.PriceSpec,'-',1)=dbo.Get_StrArrayStrOfIndex(a.Specification,'-',1) and v.PriceUnit=a.Unit and v.HospitalID=a.HospitalID) as DrugInsurClass,
                          '' as StockDept,'' as StockDeptID,Drug_Info.Price,Drug_Master_Info.Toxin from Clinic_Item_Name A  
                          inner join G_B_Clinic_Class B on A.ClinicClass = B.ClassCode and A.HospitalID=B.HospitalID ";
                strSql += " left join (select DrugCode,DrugSpec+'--'+convert(varchar(8),SerialNo) as DrugSpec,UseFlag,Price,HospitalID from Drug_Info ) Drug_Info on A.ClinicCode=Drug_Info.DrugCode and A.Specification=Drug_Info.DrugSpec and A.HospitalID=Drug_Info.HospitalID ";
                strSql += " left join Drug_Master_Info on Drug_Master_Info.DrugCode=A.ClinicCode  and Drug_Master_Info.HospitalID=A.HospitalID  ";
                strWhere = strWhere + " where A.HospitalID=@hospitalId and isnull(Drug_Info.UseFlag,1)=1  ";
            }
        }
        else
        {
            // Non-drug classes match the insurance spec on the full Specification. Price and Toxin
            // are empty strings, which keeps the Toxin lookup in the read loop from failing.
            strSql = " select top " + count + @" ClinicNo,ClinicClass,ClinicCode, B.ClassName,ClinicName,A.Specification,'' as amount,A.Unit,(select top 1 (case when DrugSpecial ='1' then '限制' else DrugInsurClass end) from Insurance_Price_List l inner join Insurance_VS_Price v on l.InsuranceType=v.InsuranceType and l.PriceClass=v.InsurancePriceType and l.PriceCode=v.InsuranceCode 
                         and l.HospitalID=v.HospitalID where v.InsuranceType=@insuranType and v.HospitalID=@hospitalId and v.PriceClass=a.ClinicClass and v.PriceCode=a.ClinicCode and v.PriceSpec=a.Specification and v.PriceUnit=a.Unit and v.HospitalID=a.HospitalID) as DrugInsurClass,'' as StockDept ,'' as StockDeptID,'' as Price,'' as Toxin from Clinic_Item_Name A " +
            " Inner join G_B_Clinic_Class B " +
            " on A.ClinicClass = B.ClassCode and A.HospitalID=B.HospitalID  ";

            strWhere = strWhere + "where A.HospitalID=@hospitalId ";
        }
        // Unlike GetClinicOrderOld, a single "A" widens to ClinicClass < 'C' (same as "AB"), while
        // "B" or "C" stay exact. Other values give ClinicClass > 'C'.
        if (str[1].Length == 1)
        {
            if (str[1] == "A")
            {
                strWhere += " and A.ClinicClass < 'C'";
            }
            else
            {
                strWhere += " and A.ClinicClass=@clinicClass ";
                parameters.Add(new SqlParameter("@clinicClass", str[1]));
            }

        }
        else if (str[1] == "AB")
        {
            strWhere += " and A.ClinicClass < 'C'";
        }
        else
        {
            strWhere += " and A.ClinicClass>'C' ";
        }
        // Drug_Stock is joined only in the stock-limited query (drug classes with flags "1"), so
        // this filter relies on that branch having been built.
        if (depId != "" && flags == "1")
        {
            strWhere = strWhere + "and Drug_Stock.StockDept=@depId";
            parameters.Add(new SqlParameter("@depId", depId));
        }
        // Here the text may match either the code column or ClinicName, so typed item names are
        // found too.
        if (str[0] == "wb")
            strWhere += " and ( (A.WangCode like '%'+@prefixText+'%') or  ClinicName like '%'+@prefixText+'%' )";
        else
            strWhere = strWhere + " and ((A.PhoneticCode like '%'+@prefixText+'%')  or  ClinicName like '%'+@prefixText+'%') ";
        parameters.Add(new SqlParameter("@prefixText", prefixText ?? ""));

        strWhere += " order by  LEN(A.PhoneticCode) asc";
        strSql = strSql + strWhere;

        string _con_HIS = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(_con_HIS);
        sqlcon.Open();
        List<string> items = new List<string>(count);

        SqlCommand sqlcmd = new SqlCommand(strSql, sqlcon);
        sqlcmd.Parameters.AddRange(parameters.ToArray());

        SqlDataReader dr = sqlcmd.ExecuteReader();

        while (dr.Read())
        {
            string showText = null;
            if (AutoTextshow.Contains(','))
            {
                string[] s = AutoTextshow.Split(',');
                for (int i = 0; i < s.Length; i++)
                {
                    showText += dr[s[i].ToString().Trim()] + "|";
                }
                // Only in multi-column output, a row whose trimmed Toxin is non-empty and not "普通"
                // gets "@@" after the final '|'. For example, "001|abc|" becomes "001|abc|@@",
                // while single-column output is never marked.
                if (dr["Toxin"].ToString().Trim().Length > 0 && dr["Toxin"].ToString().Trim() != "普通")
                {
                    showText += "@@";
                }
                items.Add(showText);
            }
            else
            {
                items.Add(dr[AutoTextshow].ToString());
            }
        }


        dr.Close();
        dr.Dispose();
        sqlcon.Close();


        return items.ToArray();
    }



    /// <summary>
    /// 人员名字列表 电脑拼音搜索
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <param name="AutoTextshow">需要显示数据库字段</param>
    /// <param name="contextKey">传至数据集的参数 用‘|'隔开</param>
    /// <returns></returns> 
    [WebMethod(EnableSession = true)]
    public string[] GetWorkerList(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string strWhere = "";
        List<SqlParameter> parameters = new List<SqlParameter>();
        // Department name comes from a left join on the serving department, so a worker with no
        // matching dept still appears, with a null DeptNameServe.
        string strSql = " select top " + count + " WorkerID,WorkerNo,Name,DeptIDServe,B.DeptName as DeptNameServe from G_B_Worker A " +
           " Left join G_B_Dept B " +
            " on A.DeptIDServe=B.DeptID and A.HospitalID=B.HospitalID  ";
        // Filters apply only when contextKey has a '|' and prefixText is not empty; otherwise the
        // first count workers of the hospital are listed. A null prefixText passes the != "" test
        // and is bound below as an empty string.
        if (contextKey.Contains('|')&&prefixText!="")
        {
            string[] str = contextKey.Split('|');
            // " where " is written before the hospital check, because the guard below may still
            // return early and discard strWhere.
            strWhere += " where  ";
            // A non-empty segment 3 naming a different hospital returns an empty array, the same
            // guard as in GetClinicOrder.
            if (str.Length > 3 && str[3]!="" && str[3] != Session["HospitalID"].ToString())
                return new string[0];
            else
                parameters.Add(new SqlParameter("@hospitalId", Session["HospitalID"].ToString()));
            strWhere += " (A.HospitalID=@hospitalId) ";
            if (str[0] == "wb")
                strWhere += " and (A.Name like '%'+@prefixText+'%' or A.WorkerNo like '%'+@prefixText+'%' or A.WangCode like '%'+@prefixText+'%') ";
            else
                strWhere += " and (A.Name like '%'+@prefixText+'%' or A.WorkerNo like '%'+@prefixText+'%' or A.PhoneticCode like '%'+@prefixText+'%') ";
            parameters.Add(new SqlParameter("@prefixText", prefixText ?? ""));
            // str.Length > 1 always holds inside this branch. A non-empty segment 1 matches
            // workers who either belong to or serve that department.
            if (str.Length > 1 && str[1] != "")
            {
                strWhere += " and (A.DeptIDBelongTo=@dept or A.DeptIDServe=@dept) ";
                parameters.Add(new SqlParameter("@dept", str[1]));
            }
            if (str.Length > 2 && str[2] != "")
            {
                strWhere += " and (A.job=@job) ";
                parameters.Add(new SqlParameter("@job", str[2]));
                
            }
        }
        else
        {
            strWhere = strWhere + "  where A.HospitalID=@hospitalId ";
            parameters.Add(new SqlParameter("@hospitalId", Session["HospitalID"].ToString()));
        }
        // Results are grouped by serving department and then sorted by name, rather than ordered
        // by match closeness.
        strWhere += " order by A.DeptIDServe asc,A.Name asc";
        strSql = strSql + strWhere;

        string _con_HIS = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(_con_HIS);
        sqlcon.Open();
        List<string> items = new List<string>(count);

        SqlCommand sqlcmd = new SqlCommand(strSql, sqlcon);
        sqlcmd.Parameters.AddRange(parameters.ToArray());

        SqlDataReader dr = sqlcmd.ExecuteReader();

        while (dr.Read())
        {
            string showText = null;
            if (AutoTextshow.Contains(','))
            {
                string[] s = AutoTextshow.Split(',');
                for (int i = 0; i < s.Length; i++)
                {
                    showText += dr[s[i].ToString().Trim()] + "|";
                }
                items.Add(showText);
            }
            else
            {
                items.Add(dr[AutoTextshow].ToString());
            }
        }


        dr.Close();
        dr.Dispose();
        sqlcon.Close();


        return items.ToArray();
    }

    /// <summary>
    /// 获取手术室人名列表 电脑拼音搜索
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <param name="AutoTextshow">需要显示数据库字段</param>
    /// <param name="contextKey">传至数据集的参数 用‘|'隔开</param>
    /// <returns></returns> 
    [WebMethod(EnableSession = true)]
    public string[] GetWorkerListByDeptType(string prefixText, int count, string AutoTextshow, string contextKey)
    {
        string strWhere = "";
        List<SqlParameter> parameters = new List<SqlParameter>();
        // The inner join on Operation_Dept keeps only workers whose serving department is listed
        // there for the same hospital.
        string strSql = " select top " + count + @" WorkerID,WorkerNo,Name,DeptIDServe,B.DeptName as DeptNameServe from G_B_Worker A  Left join G_B_Dept B  on A.DeptIDServe=B.DeptID and A.HospitalID=B.HospitalID  
                              inner join Operation_Dept C on C.HospitalID=B.HospitalID and C.DeptCode=B.DeptId ";
        strWhere = strWhere + "where  A.HospitalID=@hospitalId";
        parameters.Add(new SqlParameter("@hospitalId", Session["HospitalID"].ToString()));
        // Without '|' or with an empty prefix, no DeptFlag or text filter is added, so workers of
        // every Operation_Dept department are listed.
        if (contextKey.Contains('|') && prefixText != "")
        {
            string[] str = contextKey.Split('|');
            strWhere = strWhere + " and C.DeptFlag=@deptFlag ";
            // Segment 1 is compared exactly with DeptFlag, so an empty segment matches only rows
            // whose DeptFlag is an empty string.
            parameters.Add(new SqlParameter("@deptFlag", str[1].ToString()));
            if (str[0] == "wb")
                strWhere += " and (A.Name like '%'+@prefixText+'%' or A.WorkerNo like '%'+@prefixText+'%' or A.WangCode like '%'+@prefixText+'%') ";
            else
                strWhere += " and (A.Name like '%'+@prefixText+'%' or A.WorkerNo like '%'+@prefixText+'%' or A.PhoneticCode like '%'+@prefixText+'%') ";
            parameters.Add(new SqlParameter("@prefixText", prefixText ?? ""));
            if (str.Length > 2 && str[2] != "")
            {
                strWhere += " and (A.job=@job) ";
                parameters.Add(new SqlParameter("@job", str[2]));

            }
        }
        strWhere += " order by A.DeptIDServe asc,A.Name asc";
        strSql = strSql + strWhere;

        string _con_HIS = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(_con_HIS);
        sqlcon.Open();
        List<string> items = new List<string>(count);

        SqlCommand sqlcmd = new SqlCommand(strSql, sqlcon);
        sqlcmd.Parameters.AddRange(parameters.ToArray());

        SqlDataReader dr = sqlcmd.ExecuteReader();

        while (dr.Read())
        {
            string showText = null;
            if (AutoTextshow.Contains(','))
            {
                string[] s = AutoTextshow.Split(',');
                for (int i = 0; i < s.Length; i++)
                {
                    showText += dr[s[i].ToString().Trim()] + "|";
                }
                items.Add(showText);
            }
            else
            {
                items.Add(dr[AutoTextshow].ToString());
            }
        }


        dr.Close();
        dr.Dispose();
        sqlcon.Close();


        return items.ToArray();
    }
    /// <summary>
    /// 包含匹配文本的四位数字列表
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <returns></returns>
    [WebMethod]
    public string[] GetData(string prefixText, int count)
    {
        // Builds "0000" to "9999" on every call and returns, in ascending order, the first count
        // entries containing prefixText. Prefix "12" with count 3 gives "0012", "0112", "0120". An
        // empty prefix matches everything, and a null prefix makes IndexOf throw
        // ArgumentNullException.
        string[] items = new string[10000];
        for (int i = 0; i < items.Length; i++)
            items[i] = i.ToString("0000");
        return items.Where(p => p.IndexOf(prefixText) >= 0)
        .Take(count).ToArray();
    }
    /// <summary>
    /// 包含匹配文本的固定示例列表
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <param name="contextKey">传至数据集的参数 用‘|'隔开</param>
    /// <returns></returns>
    [WebMethod(MessageName = "GetDataByContextKey")]
    public string[] GetData(string prefixText, int count, string contextKey)
    {
        // MessageName gives this overload its own web method name, GetDataByContextKey, and
        // contextKey is ignored. The match is a case-sensitive substring test, so "aa" returns
        // "aaaa", "aaadd", "ccaabb".
        string[] items = new string[5];
        items[0] = "aaaa";
        items[1] = "bbbb";
        items[2] = "ccc";
        items[3] = "aaadd";
        items[4] = "ccaabb";
        return items.Where(p => p.IndexOf(prefixText) >= 0)
        .Take(count).ToArray();
    }

    /// <summary>
    /// 物品生产人名字列表 电脑拼音搜索
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <param name="AutoTextshow">需要显示数据库字段</param>
    /// <param name="contextKey">传至数据集的参数 用‘|'隔开</param>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public string[] GetDrug_Manufacturer(string prefixText, int count, string AutoTextshow, string contextKey)
    {

        string strWhere = "";
        List<SqlParameter> parameters = new List<SqlParameter>();
        // Selecting * lets AutoTextshow name any Drug_Manufacturer column.
        string strSql = " select top " + count + " * from Drug_Manufacturer  ";

        strWhere = strWhere + "where  HospitalID=@hospitalId ";
        parameters.Add(new SqlParameter("@hospitalId", Session["HospitalID"].ToString()));
        // Text filtering only happens when contextKey has a '|' and prefixText is non-empty. Only
        // segment 0 is read, to pick WangCode or PhoneticCode, and name and ManufacturerID are
        // searched either way.
        if (contextKey.Contains('|') && prefixText != "")
        {
            string[] str = contextKey.Split('|');
            if (str[0] == "wb")
                strWhere += " and (ManufacturerName like '%'+@prefixText+'%' or ManufacturerID like '%'+@prefixText+'%' or WangCode like '%'+@prefixText+'%') ";
            else
                strWhere += " and (ManufacturerName like '%'+@prefixText+'%' or ManufacturerID like '%'+@prefixText+'%' or PhoneticCode like '%'+@prefixText+'%') ";
            parameters.Add(new SqlParameter("@prefixText", prefixText ?? ""));
        }
        // Shorter manufacturer names come first, which puts near-exact name matches at the top.
        strWhere += " order by len(ManufacturerName) asc";
        strSql = strSql + strWhere;

        string _con_HIS = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(_con_HIS);
        sqlcon.Open();
        List<string> items = new List<string>(count);

        SqlCommand sqlcmd = new SqlCommand(strSql, sqlcon);
        sqlcmd.Parameters.AddRange(parameters.ToArray());

        SqlDataReader dr = sqlcmd.ExecuteReader();

        while (dr.Read())
        {
            string showText = null;
            if (AutoTextshow.Contains(','))
            {
                string[] s = AutoTextshow.Split(',');
                for (int i = 0; i < s.Length; i++)
                {
                    showText += dr[s[i].ToString().Trim()] + "|";
                }
                items.Add(showText);
            }
            else
            {
                items.Add(dr[AutoTextshow].ToString());
            }
        }


        dr.Close();
        dr.Dispose();
        sqlcon.Close();


        return items.ToArray();
    }

    /// <summary>
    /// 物品生产人名字含生成企业列表 电脑拼音搜索
    /// </summary>
    /// <param name="prefixText">匹配的文本，大写英文字母表示</param>
    /// <param name="count">结果集大小</param>
    /// <param name="AutoTextshow">需要显示数据库字段</param>
    /// <param name="contextKey">传至数据集的参数 用‘|'隔开</param>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public string[] GetDrug_Manufacturer_prod(string prefixText, int count, string AutoTextshow, string contextKey)
    {

        string strWhere = "";
        List<SqlParameter> parameters = new List<SqlParameter>();
        string strSql = " select top " + count + " * from Drug_Manufacturer  ";

        // Unlike GetDrug_Manufacturer, only ManufacturerClass '1', '3' or '9' rows are eligible,
        // before any text filter.
        strWhere = strWhere + "where  HospitalID=@hospitalId and (ManufacturerClass='1' or ManufacturerClass='3' or ManufacturerClass='9')  ";
        parameters.Add(new SqlParameter("@hospitalId", Session["HospitalID"].ToString()));
        if (contextKey.Contains('|') && prefixText != "")
        {
            string[] str = contextKey.Split('|');
            if (str[0] == "wb")
                strWhere += " and (ManufacturerName like '%'+@prefixText+'%' or ManufacturerID like '%'+@prefixText+'%' or WangCode like '%'+@prefixText+'%') ";
            else
                strWhere += " and (ManufacturerName like '%'+@prefixText+'%' or ManufacturerID like '%'+@prefixText+'%' or PhoneticCode like '%'+@prefixText+'%') ";
            parameters.Add(new SqlParameter("@prefixText", prefixText ?? ""));
        }
        strWhere += " order by len(ManufacturerName) asc";
        strSql = strSql + strWhere;

        string _con_HIS = ConfigurationSettings.AppSettings["HISSqlConnect"];
        SqlConnection sqlcon = new SqlConnection(_con_HIS);
        sqlcon.Open();
        List<string> items = new List<string>(count);

        SqlCommand sqlcmd = new SqlCommand(strSql, sqlcon);
        sqlcmd.Parameters.AddRange(parameters.ToArray());

        SqlDataReader dr = sqlcmd.ExecuteReader();

        while (dr.Read())
        {
            string showText = null;
            if (AutoTextshow.Contains(','))
            {
                string[] s = AutoTextshow.Split(',');
                for (int i = 0; i < s.Length; i++)
                {
                    showText += dr[s[i].ToString().Trim()] + "|";
                }
                items.Add(showText);
            }
            else
            {
                items.Add(dr[AutoTextshow].ToString());
            }
        }


        dr.Close();
        dr.Dispose();
        sqlcon.Close();


        return items.ToArray();
    }

    /// <summary>
    /// 为逗号分隔的取值生成 in 列表的参数
    /// </summary>
    private static string AddInListParameters(List<SqlParameter> parameters, string prefix, string[] values)
    {
        // Returns the parameter names joined by commas and adds one SqlParameter per value, in the
        // same order. Prefix "@class" with values ["A","B"] returns "@class0,@class1". Values are
        // not trimmed, so "A, B" binds " B" with a leading space. Callers must use a prefix only
        // once per parameter list, or the numbered names would repeat.
        string names = "";
        for (int i = 0; i < values.Length; i++)
        {
            if (i > 0)
                names += ",";
            names += prefix + i;
            parameters.Add(new SqlParameter(prefix + i, values[i]));
        }
        return names;
    }
}

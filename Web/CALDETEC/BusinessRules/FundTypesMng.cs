/*
 * Reads fund types and their items for a company, and keeps a contract's agency fee steps in line
 * with an XML file the list page writes. nUpdateAgencyPaymentList applies the file's deletions
 * first, then inserts or updates each flagged Detail row with inline SQL against ProcessEntry. It
 * reads node text through Field, ToInt and ToDecimal, so missing or bad values become empty, 0 or
 * 0m instead of exceptions. The read methods each return one DbHelper result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Xml;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of FundTypes between the pages and the data layer.</summary>
	public class FundTypesMng
	{

		/// <summary>Applies to the contract the agency fee list that the list page left in the user's XML file
		/// (AgencyPayment: Detail rows, ModifyFlag 1 for a new or changed one, ProcessID 0 for a new one; Delete:
		/// the ProcessIDs taken off): its agency fee steps (system operation 102, as the agency fee control saves them)
		/// are inserted, changed and deleted. The file is used up. Returns the number of steps written.</summary>
		public int nUpdateAgencyPaymentList(int nUserID, int ContractID, string strMappath, int nProjectID)
		{
			// A missing file means there is nothing to apply, so 0 is returned and nothing is
			// deleted.
			if (!File.Exists(strMappath))
				return 0;
			XmlDocument doc = new XmlDocument();
			// With no resolver, references inside the document are not fetched while it loads.
			doc.XmlResolver = null;
			doc.Load(strMappath);
			XmlNode root = doc.SelectSingleNode("//AgencyPayment");
			int nCount = 0;
			if (root != null)
			{
				// Deletions run before the Detail rows, so a ProcessID listed in both is removed
				// first and its update then matches no row. Blank, non-numeric or non-positive ids
				// are skipped.
				foreach (XmlNode n in root.SelectNodes("Delete/ProcessID"))
				{
					int nProcessID = ToInt(n.InnerText);
					if (nProcessID > 0)
						nCount += DbHelper.ExecuteNonQuery("delete from ProcessEntry where nProcessID=@nProcessID and nContractID=@nContractID and nSystemOperateID=102",
							CommandType.Text, DbHelper.Param("nProcessID", nProcessID), DbHelper.Param("nContractID", ContractID));
				}
				foreach (XmlNode row in root.SelectNodes("Detail"))
				{
					if (Field(row, "ModifyFlag") != "1")
						continue;
					DateTime dtLimit;
					List<SqlParameter> ps = new List<SqlParameter>();
					ps.Add(DbHelper.Param("nContractID", ContractID));
					ps.Add(DbHelper.Param("nProcessID", ToInt(Field(row, "ProcessID"))));
					ps.Add(DbHelper.Param("nPaymentType", ToInt(Field(row, "FundTypeID"))));
					ps.Add(DbHelper.Param("sPaymentTypeName", Field(row, "FundTypeName")));
					ps.Add(DbHelper.Param("dlMoneyToPay", ToDecimal(Field(row, "MoneyToPay"))));
					ps.Add(DbHelper.Param("sCurrencySystemCode", Field(row, "CurrencySystemCode")));
					// A date that fails to parse, or that falls in 1900 or earlier, is sent as
					// null.
					ps.Add(DbHelper.Param("dtFinishTimeLimit", DateTime.TryParse(Field(row, "FinishTimeLimit"), out dtLimit) && dtLimit.Year > 1900 ? (object)dtLimit : null));
					// A ProcessID of 0, or one that doesn't parse, takes the insert branch; any
					// other id updates that step for this contract. The update recomputes what is
					// left: MoneyToPay 500 on a step with 200 already paid leaves 300, and a null
					// paid amount counts as 0.
					if (ToInt(Field(row, "ProcessID")) == 0)
					{
						ps.Add(DbHelper.Param("nUserID", nUserID));
						ps.Add(DbHelper.Param("nProjectID", nProjectID));
						// An empty ProductType defaults to 1, while a non-numeric one becomes 0
						// through ToInt.
						ps.Add(DbHelper.Param("nProductType", Field(row, "ProductType") == "" ? 1 : ToInt(Field(row, "ProductType"))));
						ps.Add(DbHelper.Param("sItemName", "代收费"));
						// The insert starts with nothing paid, so dlMoneyPayLeft equals
						// dlMoneyToPay. The second statement copies the new identity into
						// nProcessID, giving the step the id that later updates and deletes match
						// on. The batch's result is folded to 1, so nCount counts steps, not
						// statements.
						nCount += DbHelper.ExecuteNonQuery("insert into ProcessEntry (nContractID,nSystemOperateID,sItemName,nPaymentType,sPaymentTypeName,dlMoneyToPay,dlMoneyPayed,dlMoneyPayLeft,"
							+ "sCurrencySystemCode,dtFinishTimeLimit,nCompleteStatus,nUserID,nProjectID,nProductType) values (@nContractID,102,@sItemName,@nPaymentType,@sPaymentTypeName,"
							+ "@dlMoneyToPay,0,@dlMoneyToPay,@sCurrencySystemCode,@dtFinishTimeLimit,0,@nUserID,@nProjectID,@nProductType); "
							+ "update ProcessEntry set nProcessID=nProcessEntryID where nProcessEntryID=scope_identity()",
							CommandType.Text, ps.ToArray()) > 0 ? 1 : 0;
					}
					else
						nCount += DbHelper.ExecuteNonQuery("update ProcessEntry set nPaymentType=@nPaymentType,sPaymentTypeName=@sPaymentTypeName,dlMoneyToPay=@dlMoneyToPay,"
							+ "dlMoneyPayLeft=@dlMoneyToPay-isnull(dlMoneyPayed,0),sCurrencySystemCode=isnull(@sCurrencySystemCode,sCurrencySystemCode),dtFinishTimeLimit=@dtFinishTimeLimit "
							+ "where nProcessID=@nProcessID and nContractID=@nContractID", CommandType.Text, ps.ToArray());
				}
			}
			// The file is deleted even when it had no AgencyPayment root; an exception before this
			// line leaves it in place.
			File.Delete(strMappath);
			return nCount;
		}

		/// <summary>
		/// A missing child and an empty child both yield "", so callers cannot tell them apart.
		/// </summary>
		static string Field(XmlNode row, string sName)
		{
			XmlNode n = row.SelectSingleNode(sName);
			return n == null ? "" : n.InnerText.Trim();
		}

		static int ToInt(string s)
		{
			int n;
			return int.TryParse(s, out n) ? n : 0;
		}

		static decimal ToDecimal(string s)
		{
			decimal d;
			// The text is parsed with the invariant culture, so "1,234.50" gives 1234.50 on any
			// server locale; anything unparsable becomes 0.
			return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		public DataTable rGetAgencyPaymentList(int nContractID, int nSystemOperateID, int nCompanyID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nSystemOperateID", nSystemOperateID));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			return DbHelper.ExecuteTable("sp_FundTypes_rGetAgencyPaymentList", CommandType.StoredProcedure, ps.ToArray());
		}

		public FundTypesDetail[] rGetFundTypesInfoForAgency(int nCompanyID)
		{
			// rGetFundTypesInfoForAgency and rGetFundTypesInfo build the same select on FundTypes
			// filtered by nCompanyID and map the rows onto FundTypesDetail.
			string sSql = DbHelper.BuildSelectBy("FundTypes", "nCompanyID");
			return DbHelper.Select<FundTypesDetail>(sSql, CommandType.Text, DbHelper.Param("nCompanyID", nCompanyID));
		}

		public FundTypeItemDetail[] rGetFundTypeItemInfo(int nFundTypeID, int nCompanyID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nFundTypeID", nFundTypeID));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			return DbHelper.Select<FundTypeItemDetail>("sp_FundTypes_rGetFundTypeItemInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public FundTypesDetail[] rGetFundTypesInfo(int nCompanyID)
		{
			string sSql = DbHelper.BuildSelectBy("FundTypes", "nCompanyID");
			return DbHelper.Select<FundTypesDetail>(sSql, CommandType.Text, DbHelper.Param("nCompanyID", nCompanyID));
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Xml;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of SavePreConcertContract between the pages and the data layer.</summary>
	public class SavePreConcertContract
	{
		/// <summary>Saves a rent contract as the page left it in the user's nodes (sFunction xmlNode) of the
		/// scratch files: the contract, its houses and tenants (strFile: RentHouse/HouseItem, Customer/HouseItem with their nContractType, 0 a rent),
		/// its expenses (strExpenseFile: RentExpense/ExpenseItem) and processes (strProcessFile:
		/// RentProcess/ProcessItem) by their sOperateFlag (New, Modify, Delete; an open process of an expense item asks the
		/// contract's first expense of that item), the houses' rent status for the
		/// step SysOperateID (93 temporary agreement, 94 formal contract, 100 renewal, 101 reservation), an event
		/// for each house and the rent log line. Returns the contract's id, -1 when the save fails.</summary>
		public int PreConcertSaveControl(string strFile, HouseRentContractDetail oPreContract, HouseRentEventDetail oRentEvent, int nUserID, string xmlNode, string HouseID, string strExpenseFile, string strProcessFile, int SysOperateID, HouseRentLogDetail oRentLog)
		{
			try
			{
				int nContractID = nSaveContract("HouseRentContract", "nHouseRentContractID", oPreContract);
				XmlNode user = UserNode(strFile, nUserID, xmlNode);
				List<int> houses = HouseIDs(user, HouseID);
				DbHelper.ExecuteNonQuery("delete from HouseRentContractHouseExtends where nContractID=@nContractID", CommandType.Text, DbHelper.Param("nContractID", nContractID));
				foreach (int nHouseID in houses)
					DbHelper.ExecuteNonQuery("insert into HouseRentContractHouseExtends (nContractID, nHouseID) values (@nContractID, @nHouseID)", CommandType.Text,
						DbHelper.Param("nContractID", nContractID), DbHelper.Param("nHouseID", nHouseID));
				DbHelper.ExecuteNonQuery("delete from HouseRentContractCustomerExtends where nContractID=@nContractID", CommandType.Text, DbHelper.Param("nContractID", nContractID));
				if (user != null)
					foreach (XmlElement customer in user.SelectNodes("Customer/HouseItem"))
						DbHelper.ExecuteNonQuery("insert into HouseRentContractCustomerExtends (nContractID, nCustomerID, sCustomerName, nContractType) values (@nContractID, @nCustomerID, @sCustomerName, @nContractType)", CommandType.Text,
							DbHelper.Param("nContractID", nContractID), DbHelper.Param("nCustomerID", DbHelper.ConvertTo(customer.GetAttribute("nCustomerID"), typeof(int))),
							DbHelper.Param("sCustomerName", customer.GetAttribute("sCustomerName")), DbHelper.Param("nContractType", DbHelper.ConvertTo(customer.GetAttribute("nContractType"), typeof(int))));
				SaveItems(UserNode(strExpenseFile, nUserID, xmlNode), "RentExpense/ExpenseItem", "HouseRentExpense", "nRentExpenseID", typeof(HouseRentExpenseDetail), nContractID);
				SaveItems(UserNode(strProcessFile, nUserID, xmlNode), "RentProcess/ProcessItem", "HouseRentProcess", "nRentProcessID", typeof(HouseRentProcessDetail), nContractID, "nHouseRentProcessID");
				// a process of an expense item (the rent step 99 of item 1302) asks the contract's expense of that item
				DbHelper.ExecuteNonQuery("update HouseRentProcess set dlMoneyToPay=isnull((select top 1 e.dlPaymentValue from HouseRentExpense e"
					+ " where e.nContractID=HouseRentProcess.nContractID and e.nExpenseProjectID=HouseRentProcess.nExpenseProjectID order by e.nHouseRentExpenseID), 0)"
					+ " where nContractID=@nContractID and isnull(nExpenseProjectID, 0)>0 and isnull(dlMoneyToPay, 0)=0 and isnull(nCompleteStatus, 0)=0;"
					+ " update HouseRentProcess set dlMoneyPayLeft=dlMoneyToPay-isnull(dlMoneyPayed, 0) where nContractID=@nContractID and isnull(nExpenseProjectID, 0)>0",
					CommandType.Text, DbHelper.Param("nContractID", nContractID));
				int nRentStatus = SysOperateID == 101 ? 203 : SysOperateID == 93 ? 202 : SysOperateID == 94 || SysOperateID == 100 ? 201 : 0;
				foreach (int nHouseID in houses)
				{
					if (nRentStatus > 0)
						DbHelper.ExecuteNonQuery("update Houses set nSaleStatusID=@nSaleStatusID, sSaleStatusDesc=(select sSaleStatusName from SaleStatus where nSaleStatusID=@nSaleStatusID) where nHouseID=@nHouseID",
							CommandType.Text, DbHelper.Param("nSaleStatusID", nRentStatus), DbHelper.Param("nHouseID", nHouseID));
					if (oRentEvent != null)
					{
						oRentEvent.nContractID = nContractID;
						oRentEvent.nHouseID = nHouseID;
						DbHelper.ExecuteScalar(DbHelper.BuildInsert("HouseRentEvent", oRentEvent, "nHouseRentEventID"), CommandType.Text, DbHelper.DetailParams(oRentEvent, "nHouseRentEventID"));
					}
				}
				if (oRentLog != null)
					DbHelper.ExecuteScalar(DbHelper.BuildInsert("HouseRentLog", oRentLog, "nHouseRentLogID"), CommandType.Text, DbHelper.DetailParams(oRentLog));
				return nContractID;
			}
			catch (Exception e)
			{
				TraceDebug.nWriteLog(1, "租赁管理", "SavePreConcertContract/PreConcertSaveControl()", e.Message);
				return -1;
			}
		}

		/// <summary>Updates a contract (by its nContractID) or adds it; a new contract without an id takes the
		/// row's key as its nContractID. Returns the contract's id.</summary>
		internal static int nSaveContract(string sTable, string sRowKey, object contract)
		{
			PropertyInfo id = contract.GetType().GetProperty("nContractID");
			int nContractID = (int)id.GetValue(contract, null);
			if (nContractID > 0 && DbHelper.ExecuteNonQuery(DbHelper.BuildUpdate(sTable, contract, "nContractID"), CommandType.Text, DbHelper.DetailParams(contract)) > 0)
				return nContractID;
			int nRowID = Convert.ToInt32(DbHelper.ExecuteScalar(DbHelper.BuildInsert(sTable, contract, sRowKey), CommandType.Text, DbHelper.DetailParams(contract)));
			if (nContractID <= 0)
			{
				DbHelper.ExecuteNonQuery("update " + sTable + " set nContractID=" + sRowKey + " where " + sRowKey + "=@nRowID", CommandType.Text, DbHelper.Param("nRowID", nRowID));
				nContractID = nRowID;
				id.SetValue(contract, nContractID, null);
			}
			return nContractID;
		}

		/// <summary>The user's node of a scratch file (User with nUserID and sFunction, wherever it stands), null
		/// when the file or the node is missing.</summary>
		internal static XmlNode UserNode(string sFile, int nUserID, string sFunction)
		{
			if (sFile == null || !System.IO.File.Exists(sFile))
				return null;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(sFile);
			return doc.SelectSingleNode("//User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + sFunction.Replace("'", "") + "']");
		}

		/// <summary>The houses of the user's node (RentHouse/HouseItem), else those of the list "1,2,...".</summary>
		internal static List<int> HouseIDs(XmlNode user, string sHouseIDs)
		{
			List<int> houses = new List<int>();
			if (user != null)
				foreach (XmlElement house in user.SelectNodes("RentHouse/HouseItem"))
				{
					int n;
					if (int.TryParse(house.GetAttribute("nHouseID"), out n) && !houses.Contains(n))
						houses.Add(n);
				}
			if (houses.Count == 0 && sHouseIDs != null)
				foreach (string s in sHouseIDs.Split(','))
				{
					int n;
					if (int.TryParse(s.Trim(), out n) && !houses.Contains(n))
						houses.Add(n);
				}
			return houses;
		}

		/// <summary>Writes the items of the user's node to their table for the contract: New adds the row, Modify
		/// changes the contract's row of the same sKey (adds it when there is none), Delete removes it. An added row takes its
		/// key sRowKey, when given, as its sKey (the template's numbers repeat in every contract).</summary>
		internal static void SaveItems(XmlNode user, string sPath, string sTable, string sKey, Type detailType, int nContractID, string sRowKey = null)
		{
			if (user == null)
				return;
			foreach (XmlElement item in user.SelectNodes(sPath))
			{
				string sFlag = item.GetAttribute("sOperateFlag");
				object detail = Activator.CreateInstance(detailType);
				foreach (PropertyInfo p in detailType.GetProperties())
					if (item.HasAttribute(p.Name) && p.CanWrite)
						p.SetValue(detail, DbHelper.ConvertTo(item.GetAttribute(p.Name), p.PropertyType), null);
				detailType.GetProperty("nContractID").SetValue(detail, nContractID, null);
				SqlParameter[] ps = DbHelper.DetailParams(detail);
				if (sFlag == "Delete")
					DbHelper.ExecuteNonQuery("delete from " + sTable + " where " + sKey + "=@" + sKey + " and nContractID=@nContractID", CommandType.Text, ps);
				else if (sFlag == "New" || (sFlag == "Modify"
					&& DbHelper.ExecuteNonQuery(DbHelper.BuildUpdate(sTable, detail, sKey) + " and nContractID=@nContractID", CommandType.Text, ps) == 0))
				{
					object nRowID = DbHelper.ExecuteScalar(DbHelper.BuildInsert(sTable, detail, ""), CommandType.Text, DbHelper.DetailParams(detail));
					if (sRowKey != null)
						DbHelper.ExecuteNonQuery("update " + sTable + " set " + sKey + "=" + sRowKey + " where " + sRowKey + "=@nRowID", CommandType.Text, DbHelper.Param("nRowID", Convert.ToInt32(nRowID)));
				}
			}
		}
	}
}

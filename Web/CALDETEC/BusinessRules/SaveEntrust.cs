using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of SaveEntrust between the pages and the data layer.</summary>
	public class SaveEntrust
	{
		/// <summary>Saves a consignment contract as the page left it in the user's node (sFunction) of the
		/// scratch file strPath: the contract, its houses (RentHouse/HouseItem, else the list HouseID) and owners
		/// (Customer/HouseItem), an event for each house and the operation's log line (nSysOperateID). Returns the
		/// contract's id, -1 when the save fails.</summary>
		public int PreConcertSaveControl(string strPath, ConsignContractDetail ConsignContractDetail, HouseRentEventDetail objHouseRentEvent, int nUserID, string sFunction, string HouseID, int nSysOperateID)
		{
			try
			{
				int nContractID = SavePreConcertContract.nSaveContract("ConsignContract", "nConsignContractID", ConsignContractDetail);
				XmlNode user = SavePreConcertContract.UserNode(strPath, nUserID, sFunction);
				List<int> houses = SavePreConcertContract.HouseIDs(user, HouseID);
				DbHelper.ExecuteNonQuery("delete from HouseRentContractHouseExtends where nContractID=@nContractID", CommandType.Text, DbHelper.Param("nContractID", nContractID));
				foreach (int nHouseID in houses)
					DbHelper.ExecuteNonQuery("insert into HouseRentContractHouseExtends (nContractID, nHouseID) values (@nContractID, @nHouseID)", CommandType.Text,
						DbHelper.Param("nContractID", nContractID), DbHelper.Param("nHouseID", nHouseID));
				DbHelper.ExecuteNonQuery("delete from ContractCustomerExtends where nContractID=@nContractID", CommandType.Text, DbHelper.Param("nContractID", nContractID));
				if (user != null)
					foreach (XmlElement customer in user.SelectNodes("Customer/HouseItem"))
						DbHelper.ExecuteNonQuery("insert into ContractCustomerExtends (nContractID, nCustomerID) values (@nContractID, @nCustomerID)", CommandType.Text,
							DbHelper.Param("nContractID", nContractID), DbHelper.Param("nCustomerID", DbHelper.ConvertTo(customer.GetAttribute("nCustomerID"), typeof(int))));
				if (objHouseRentEvent != null)
					foreach (int nHouseID in houses)
					{
						objHouseRentEvent.nContractID = nContractID;
						objHouseRentEvent.nHouseID = nHouseID;
						DbHelper.ExecuteScalar(DbHelper.BuildInsert("HouseRentEvent", objHouseRentEvent, "nHouseRentEventID"), CommandType.Text, DbHelper.DetailParams(objHouseRentEvent, "nHouseRentEventID"));
					}
				DbHelper.ExecuteNonQuery("insert into EventLogs (dtEventTime, nProjectID, nUserID, sDescription, nSystemOperateID) values (@dtEventTime, @nProjectID, @nUserID, @sDescription, @nSystemOperateID)",
					CommandType.Text, DbHelper.Param("dtEventTime", DateTime.Now), DbHelper.Param("nProjectID", objHouseRentEvent == null ? 0 : objHouseRentEvent.nProjectID),
					DbHelper.Param("nUserID", nUserID), DbHelper.Param("sDescription", "委托合同 " + nContractID.ToString()), DbHelper.Param("nSystemOperateID", nSysOperateID));
				return nContractID;
			}
			catch (Exception e)
			{
				TraceDebug.nWriteLog(1, "租赁管理", "SaveEntrust/PreConcertSaveControl()", e.Message);
				return -1;
			}
		}
	}
}

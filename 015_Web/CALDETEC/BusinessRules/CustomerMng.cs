using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Customer between the pages and the data layer.</summary>
	public class CustomerMng
	{

		public int nUpdateCustomerDevelopType(int nContractID, int p2)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("p2", p2));
			return DbHelper.ExecuteNonQuery("sp_Customer_nUpdateCustomerDevelopType", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCustomer(CustomersDetail rCustomersDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rCustomersDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nUpdateCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomer(CustomersDetail rCustomersDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rCustomersDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nCustomerAttemperBetweenProject(int SelectedItem, string sCustIDStr, string sProjectIDStr, int p4, int p5, string p6, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("SelectedItem", SelectedItem));
			ps.Add(DbHelper.Param("sCustIDStr", sCustIDStr));
			ps.Add(DbHelper.Param("sProjectIDStr", sProjectIDStr));
			ps.Add(DbHelper.Param("p4", p4));
			ps.Add(DbHelper.Param("p5", p5));
			ps.Add(DbHelper.Param("p6", p6));
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nCustomerAttemperBetweenProject", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteCustomer(int p1, OperatorDetail pobjOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("p1", p1));
			DbHelper.AddDetail(ps, pobjOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nDeleteCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomerEvent(CustomerEventsDetail objCustomerEventDetail, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCustomerEventDetail);
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerEvent", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCustomerEvent(CustomerEventsDetail objCustomerEventDetail, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCustomerEventDetail);
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_Customer_nUpdateCustomerEvent", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteCustomerEvent(int nCustomerEventID, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerEventID", nCustomerEventID));
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_Customer_nDeleteCustomerEvent", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCustomerInfoComeFrom(object rCustomerInfoComeFromDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("rCustomerInfoComeFromDetail", rCustomerInfoComeFromDetail));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nUpdateCustomerInfoComeFrom", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomerHistory(CustomersDetail CustomersInfo, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, CustomersInfo);
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerHistory", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomerFamilyStructure(int nCustomerID, string strFamilyStructureList, OperatorDetail vOptrDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			ps.Add(DbHelper.Param("strFamilyStructureList", strFamilyStructureList));
			DbHelper.AddDetail(ps, vOptrDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerFamilyStructure", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomerHabit(int intCustomerID, string HabbitIDList, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("intCustomerID", intCustomerID));
			ps.Add(DbHelper.Param("HabbitIDList", HabbitIDList));
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerHabit", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomerInfoComeFrom(CustomerInfoComeFromDetail oCustomerInfoComeFromDetail, OperatorDetail oOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oCustomerInfoComeFromDetail);
			DbHelper.AddDetail(ps, oOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerInfoComeFrom", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}

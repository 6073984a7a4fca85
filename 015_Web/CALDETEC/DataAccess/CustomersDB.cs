using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Customers on SQL Server through DbHelper.</summary>
	public class CustomersDB
	{

		public MyCustomerDetail[] rStatMyCustomer(int nUserID, DateTime dtBegin, DateTime dtEnd, int nStatType, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("dtBegin", dtBegin));
			ps.Add(DbHelper.Param("dtEnd", dtEnd));
			ps.Add(DbHelper.Param("nStatType", nStatType));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.Select<MyCustomerDetail>("sp_Customers_rStatMyCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] rGetMyCustomer(int nOperatorID, DateTime StartDate, DateTime EndDate, int p4, int nProjectID, int nRoleID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nOperatorID", nOperatorID));
			ps.Add(DbHelper.Param("StartDate", StartDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("p4", p4));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rGetMyCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable dtGetMyCustomerInfo(int p1, int p2, int p3, string p4)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("p1", p1));
			ps.Add(DbHelper.Param("p2", p2));
			ps.Add(DbHelper.Param("p3", p3));
			ps.Add(DbHelper.Param("p4", p4));
			return DbHelper.ExecuteTable("sp_Customers_dtGetMyCustomerInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail GetCustomersInfo(object nCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			return DbHelper.SelectOne<CustomersDetail>("sp_Customers_GetCustomersInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] rGetAllCustomerInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Customers", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CustomersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public CustomersDetail[] rGetCustomerInfo(string sCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sCustomerID", sCustomerID));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rGetCustomerInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable rGetNoteCustomerInfo(string sCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sCustomerID", sCustomerID));
			return DbHelper.ExecuteTable("sp_Customers_rGetNoteCustomerInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCustomers(CustomersDetail objCustomerDetail, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCustomerDetail);
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.ExecuteNonQuery("sp_Customers_nUpdateCustomers", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomers(CustomersDetail objCustomerDetail, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCustomerDetail);
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.ExecuteNonQuery("sp_Customers_nInsertCustomers", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] rFindQueryTemplateCustomer(int nCurProject, int nTemplateID, int p3, int p4)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCurProject", nCurProject));
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
			ps.Add(DbHelper.Param("p3", p3));
			ps.Add(DbHelper.Param("p4", p4));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rFindQueryTemplateCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nGetCustomerNumber(string[] sqlwhere, string[] sqlCond)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sqlwhere", sqlwhere));
			ps.Add(DbHelper.Param("sqlCond", sqlCond));
			return DbHelper.Scalar<int>("sp_Customers_nGetCustomerNumber", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail GetTemplateCustomerInfo(int nTemplateID)
		{
			string sSql = DbHelper.BuildSelectBy("Customers", "nTemplateID");
			return DbHelper.SelectOne<CustomersDetail>(sSql, CommandType.Text, DbHelper.Param("nTemplateID", nTemplateID));
		}

		public CustomrerNumberDistributingDetail[] rStatAllCustomerByAttribute(int nProjectID, string p2, string sActionTypeIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("p2", p2));
			ps.Add(DbHelper.Param("sActionTypeIDs", sActionTypeIDs));
			return DbHelper.Select<CustomrerNumberDistributingDetail>("sp_Customers_rStatAllCustomerByAttribute", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] rGetCustomerInfoBySection(string sCustomerIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sCustomerIDs", sCustomerIDs));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rGetCustomerInfoBySection", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] rGetMyCustomerInfo(string nUserID, string nProjectID, string nRoleID, string dtDate, string sCustomerType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("dtDate", dtDate));
			ps.Add(DbHelper.Param("sCustomerType", sCustomerType));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rGetMyCustomerInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public MyCustomerDetail[] rStatMyCustomer(int nUserID, int nRoleID, DateTime beginDate, DateTime endDate, int nStatType, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("beginDate", beginDate));
			ps.Add(DbHelper.Param("endDate", endDate));
			ps.Add(DbHelper.Param("nStatType", nStatType));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.Select<MyCustomerDetail>("sp_Customers_rStatMyCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] GetCustomersInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Customers", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CustomersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public CustomersDetail[] rFindQueryTemplateCustomer(int nCurProject, int nTemplateID, int p3, int p4, DateTime dt)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCurProject", nCurProject));
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
			ps.Add(DbHelper.Param("p3", p3));
			ps.Add(DbHelper.Param("p4", p4));
			ps.Add(DbHelper.Param("dt", dt));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rFindQueryTemplateCustomer", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}

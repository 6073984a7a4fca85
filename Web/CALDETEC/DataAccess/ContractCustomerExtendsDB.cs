/*
 * Lists, inserts and updates ContractCustomerExtends rows through DbHelper's SQL builders and
 * executors, with nContractCustomerExtendID as the key for update and insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ContractCustomerExtends on SQL Server through DbHelper.</summary>
	public class ContractCustomerExtendsDB
	{

		/// <summary>
		/// There are two list overloads: this one takes arrays of fields, names and conditions, and
		/// the one below takes single strings. Both put them into the SQL text and bind no
		/// parameters.
		/// </summary>
		public ContractCustomerExtendsDetail[] GetContractCustomerExtendsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("ContractCustomerExtends", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ContractCustomerExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nUpdateContractCustomerExtends(ContractCustomerExtendsDetail p1)
		{
			string sSql = DbHelper.BuildUpdate("ContractCustomerExtends", p1, "nContractCustomerExtendID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(p1));
		}

		/// <summary>
		/// The insert leaves nContractCustomerExtendID out of its parameters and returns the
		/// Scalar&lt;int&gt; its SQL yields. The update above binds the whole detail, key included.
		/// </summary>
		public int nInsertContractCustomerExtends(ContractCustomerExtendsDetail rcContractCustomerExtendsDetail)
		{
			string sSql = DbHelper.BuildInsert("ContractCustomerExtends", rcContractCustomerExtendsDetail, "nContractCustomerExtendID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(rcContractCustomerExtendsDetail, "nContractCustomerExtendID"));
		}

		public ContractCustomerExtendsDetail[] GetContractCustomerExtendsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("ContractCustomerExtends", sFields, sFieldName, sCondition);
			return DbHelper.Select<ContractCustomerExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}

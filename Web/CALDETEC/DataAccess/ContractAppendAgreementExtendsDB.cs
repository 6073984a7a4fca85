/*
 * Reads, inserts, updates and deletes ContractAppendAgreementExtends rows. Each method builds its
 * SQL text with a DbHelper builder and runs it through the matching DbHelper executor. Single-row
 * work is keyed on nContractAppendAgreementExtendID, and the list read takes conditions the caller
 * writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ContractAppendAgreementExtends on SQL Server through DbHelper.</summary>
	public class ContractAppendAgreementExtendsDB
	{

		public ContractAppendAgreementExtendsDetail[] GetContractAppendAgreementExtendsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// The condition strings become part of the SQL text itself, which is why an empty
			// parameter array is passed.
			string sSql = DbHelper.BuildSelect("ContractAppendAgreementExtends", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ContractAppendAgreementExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The argument is bound as nContractAppendAgreementExtendID, the column the built delete
		/// is keyed on.
		/// </summary>
		public int nDeleteContractAppendAgreementExtends(int nAppendAgreementID)
		{
			string sSql = DbHelper.BuildDelete("ContractAppendAgreementExtends", "nContractAppendAgreementExtendID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nContractAppendAgreementExtendID", nAppendAgreementID));
		}

		public int nUpdateContractAppendAgreementExtends(ContractAppendAgreementExtendsDetail objContractAgreeExtendDetail)
		{
			// DetailParams gets the whole detail here, key included, since the update is keyed on
			// it; the insert below leaves the key out.
			string sSql = DbHelper.BuildUpdate("ContractAppendAgreementExtends", objContractAgreeExtendDetail, "nContractAppendAgreementExtendID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(objContractAgreeExtendDetail));
		}

		public int nInsertContractAppendAgreementExtends(ContractAppendAgreementExtendsDetail objContractAgreeExtendDetail)
		{
			// The key is left out of the parameters, and the result is the Scalar<int> the built
			// insert yields, not a row count.
			string sSql = DbHelper.BuildInsert("ContractAppendAgreementExtends", objContractAgreeExtendDetail, "nContractAppendAgreementExtendID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(objContractAgreeExtendDetail, "nContractAppendAgreementExtendID"));
		}

		public ContractAppendAgreementExtendsDetail GetContractAppendAgreementExtendsInfo(int nContractAppendAgreementID)
		{
			string sSql = DbHelper.BuildSelectBy("ContractAppendAgreementExtends", "nContractAppendAgreementExtendID");
			return DbHelper.SelectOne<ContractAppendAgreementExtendsDetail>(sSql, CommandType.Text, DbHelper.Param("nContractAppendAgreementExtendID", nContractAppendAgreementID));
		}
	}
}

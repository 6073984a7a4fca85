using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads the family structures of customers (CustomerFamilyStructure, which
	/// CustomerMng.nInsertCustomerFamilyStructure fills) on SQL Server through DbHelper.</summary>
	public class FamilyStructureDB
	{

		public FamilyStructureDetail[] GetFamilyStructureInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("CustomerFamilyStructure", sFields, sFieldNames, sConditions);
			return DbHelper.Select<FamilyStructureDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}

/*
 * Inserts one BackReceipt row, leaving nBackReceiptID out, and returns the first value it yields
 * as an int.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes BackReceipt on SQL Server through DbHelper.</summary>
	public class BackReceiptDB
	{

		public int nInsertBackReceipt(BackReceiptDetail backReceipt)
		{
			string sSql = DbHelper.BuildInsert("BackReceipt", backReceipt, "nBackReceiptID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(backReceipt, "nBackReceiptID"));
		}
	}
}

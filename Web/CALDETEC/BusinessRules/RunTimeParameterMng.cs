using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of RunTimeParameter between the pages and the data layer.</summary>
	public class RunTimeParameterMng
	{

		/// <summary>
		/// Writes the run-time parameters into RunTimeParameter.xml in the given folder (the login page
		/// refreshes it at each visit), one Parameter element per row, ordered by name and id.
		/// </summary>
		public void ChangeRunTimeParameterToXml(string sApplicationPath)
		{
			DataSet ds = DbHelper.ExecuteDataSet("select * from RunTimeParameter order by sParameterName, nID");
			ds.DataSetName = "RunTimeParameter";
			ds.Tables[0].TableName = "Parameter";
			ds.WriteXml(Path.Combine(sApplicationPath, "RunTimeParameter.xml"));
		}
	}
}

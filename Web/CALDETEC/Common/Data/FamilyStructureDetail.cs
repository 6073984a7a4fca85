using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FamilyStructure: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FamilyStructureDetail
	{
		public int nFamilyStructureID { get; set; }

		/// <summary>The column of the database views for a field: its name without the type prefix (nMarriageID -> MarriageID).</summary>
		public static string sGetDataBaseField(string sFieldName)
		{
			return System.Text.RegularExpressions.Regex.Replace(sFieldName ?? "", "^(dt|dl|str|n|s|b|f|d)(?=[A-Z])", "");
		}
	}
}

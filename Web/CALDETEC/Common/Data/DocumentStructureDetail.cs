/*
 * Carries one DocumentStructure row as serializable auto-properties: a field of a document with
 * its show type, size, position and page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of DocumentStructure: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class DocumentStructureDetail
	{
		public string sTableFieldName { get; set; }
		public int nShowType { get; set; }
		public string sDefaultValue { get; set; }
		public string sObjectName { get; set; }
		public string sFieldName { get; set; }
		/// <summary>
		/// nid and nDocumentStructureID are separate int properties, so setting one doesn't change
		/// the other.
		/// </summary>
		public int nid { get; set; }
		public int nShowWidth { get; set; }
		public int nShowHeight { get; set; }
		public int nLeftSite { get; set; }
		public int nTopSite { get; set; }
		public int nDocumentType { get; set; }
		public int nPageNum { get; set; }
		public int nProjectID { get; set; }
		/// <summary>
		/// ShowType is static, so a single value is shared by every instance in the process, and
		/// serializing an instance leaves it out.
		/// </summary>
		public static DocumentStructureDetail ShowType { get; set; }
		public int TextBox { get; set; }
		public int TextField { get; set; }
		public int nDocumentStructureID { get; set; }
	}
}

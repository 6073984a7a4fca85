/*
 * Carries one field of a document's values: the object and table field it names, its value and
 * default, and the position, size and show type it is displayed with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of DocValue: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class DocValueDetail
	{
		public string sObjectName { get; set; }
		public string sTableFieldName { get; set; }
		/// <summary>
		/// nid is held as a string, unlike the int IDs of the other row classes.
		/// </summary>
		public string nid { get; set; }
		public string sFieldValue { get; set; }
		public string sDefaultValue { get; set; }
		/// <summary>
		/// Left, top, width and height together give the field's box on the page.
		/// </summary>
		public int nLeftSite { get; set; }
		public int nShowWidth { get; set; }
		public int nTopSite { get; set; }
		public int nShowHeight { get; set; }
		public int nShowType { get; set; }
		public string sFieldName { get; set; }
	}
}

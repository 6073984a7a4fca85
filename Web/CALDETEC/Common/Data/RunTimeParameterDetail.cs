/*
 * One parameter record as settable properties, with every value held as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RunTimeParameter: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RunTimeParameterDetail
	{
		public int nParameterType { get; set; }
		public int nID { get; set; }
		/// <summary>
		/// sParameterValue and sParameterValue1 are separate strings. sValueType is stored beside
		/// them, but no conversion to that type happens in this class.
		/// </summary>
		public string sParameterValue { get; set; }
		public string sParameterCaption { get; set; }
		public string sModuleName { get; set; }
		public string sParameterNameCHN { get; set; }
		public string sParameterName { get; set; }
		public string sParameterValue1 { get; set; }
		public string sValueType { get; set; }
		public string sRemark { get; set; }
		public string sParameterGroup { get; set; }
		public int nRunTimeParameterID { get; set; }
	}
}

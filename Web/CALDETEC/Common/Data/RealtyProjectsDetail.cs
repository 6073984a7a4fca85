/*
 * Holds one project's descriptive, certificate and area data as settable properties with no
 * behaviour. Rounding settings, certificate numbers with their dates, and the area figures are
 * each stored as given, and none is checked against another. Unset dates read as
 * DateTime.MinValue. Because the class is [Serializable], all of these values travel together
 * whenever the object is serialized.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RealtyProjects: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RealtyProjectsDetail
	{
		public string sCompanyName { get; set; }
		public string sProjectName { get; set; }
		/// <summary>
		/// nRoundDigit, nRoundTypeID and their unit counterparts are only held here; nothing in
		/// this class rounds a value with them, and a negative digit count is accepted.
		/// </summary>
		public int nRoundDigit { get; set; }
		public int nRoundTypeID { get; set; }
		public int nUnitRoundDigit { get; set; }
		public int nUnitRoundTypeID { get; set; }
		public int nProjectID { get; set; }
		public int nCompanyID { get; set; }
		public int nCityID { get; set; }
		public string sLogoPicture { get; set; }
		/// <summary>
		/// These money values read 0m when unset, and no minimum is enforced.
		/// </summary>
		public decimal dlSubscription { get; set; }
		public decimal dlSincerityAmount { get; set; }
		public string sSaleCertNo { get; set; }
		public string sExportSaleCertNo { get; set; }
		public DateTime dtBeginSale { get; set; }
		public string sPlace { get; set; }
		public string sLandNo { get; set; }
		public string sLandObtainMetod { get; set; }
		public string sLandUsingCertType { get; set; }
		public string sLandUsingCertNo { get; set; }
		public string sDesignUsage { get; set; }
		/// <summary>
		/// dtBeginUsingTime is not checked against dtEndUsingTime.
		/// </summary>
		public DateTime dtBeginUsingTime { get; set; }
		public DateTime dtEndUsingTime { get; set; }
		/// <summary>
		/// The four area figures are independent; dlBuildArea is not summed from dlBaseArea and
		/// dlPublicArea here.
		/// </summary>
		public decimal dlLandArea { get; set; }
		public decimal dlBaseArea { get; set; }
		public decimal dlPublicArea { get; set; }
		public decimal dlBuildArea { get; set; }
		public string sDescription { get; set; }
		public string sPlanCertNo { get; set; }
		public string sBuildCertNo { get; set; }
		public string sSaleCertType { get; set; }
		public DateTime dtCreateDate { get; set; }
		public string sBuildStyle { get; set; }
		public string sEstablishment { get; set; }
		public string sCityName { get; set; }
		public string sStatus { get; set; }
		public string sPublicLandUsingCertNo { get; set; }
		public string sDevelopUsingLandProPreNo { get; set; }
		public string sDevelopEngProPreNo { get; set; }
		public string sDevelopEngConPreNo { get; set; }
		public string sMerchandiseSellPreNo { get; set; }
		/// <summary>
		/// Each GetDate member matches a certificate number above by name but is set separately; a
		/// number with no date leaves the date at DateTime.MinValue.
		/// </summary>
		public DateTime dtPublicLandUsingCertNoGetDate { get; set; }
		public DateTime dtDevelopUsingLandProPreNoGetDate { get; set; }
		public DateTime dtDevelopEngProPreNoGetDate { get; set; }
		public DateTime dtDevelopEngConPreNoGetDate { get; set; }
		public DateTime dtMerchandiseSellPreNoGetDate { get; set; }
		/// <summary>
		/// An int with no range check; it reads 0 when unset.
		/// </summary>
		public int nCarTotal { get; set; }
		public string sLandUsingSaleContNo { get; set; }
	}
}

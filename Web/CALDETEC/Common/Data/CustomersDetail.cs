/*
 * Carries one Customers row, personal and company fields alike, as serializable auto-properties,
 * and maps its property names to columns of the database views. sGetDataBaseField turns a property
 * name into a column name by removing one type prefix, so callers can build column references from
 * the names here. Many lookups appear twice, as an int ID and as a display string (nMarriageID and
 * sMarriage, nGraduateID and sGraduate), and the class keeps no link between the two. Three
 * properties have internal setters, so only code in this assembly can assign them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Customers: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomersDetail
	{
		public int nCustomerID { get; set; }
		public string sName { get; set; }
		public string sFirstTelephone { get; set; }
		public string sRegisteredAddress { get; set; }
		/// <summary>
		/// nEntityTypeID and sEntityTypeName are set independently, so changing one leaves the
		/// other as it was.
		/// </summary>
		public int nEntityTypeID { get; set; }
		public string sNameSpell { get; set; }
		public string sNationality { get; set; }
		public DateTime dtBirthday { get; set; }
		public string sGraduate { get; set; }
		public string sMobile { get; set; }
		public string sWorkshopName { get; set; }
		public string sCertificateNo { get; set; }
		public string sCertificateName { get; set; }
		/// <summary>
		/// A second certificate is carried in sCertificateNo2, sCertificateName2 and
		/// nCertificationID2, separate from the first set.
		/// </summary>
		public string sCertificateNo2 { get; set; }
		public string sCertificateName2 { get; set; }
		public string sAddress { get; set; }
		public string sResidenceAddressName { get; set; }
		public DateTime dtRegisteredTime { get; set; }
		public string sSex { get; set; }
		public string sOtherContactPerson { get; set; }
		public string sIncorporator { get; set; }
		public string sIncorporatorNational { get; set; }
		public string sBusinessLicenseNo { get; set; }
		public string sContactPersonGender { get; set; }
		public int nOperatorID { get; set; }
		public string sPostalNo { get; set; }
		/// <summary>
		/// nNationalID and nIncorporatorNationalID are int keys that sit beside the text fields
		/// sNationality and sIncorporatorNational.
		/// </summary>
		public int nNationalID { get; set; }
		public int nCertificationID { get; set; }
		public int nIncorporatorNationalID { get; set; }
		public string sIncorporatorSex { get; set; }
		public int nRegisteredAddressID { get; set; }
		public int nProjectID { get; set; }
		public int nResidenceAddress { get; set; }
		public int nAvailableStatus { get; set; }
		public string sOperatorName { get; set; }
		public string sCompanyName { get; set; }
		public int nDevelopTypeID { get; set; }
		public string sFamilyTelephone { get; set; }
		public string sCompanyPostalNo { get; set; }
		public string sContactPerson { get; set; }
		public string sCompanyType { get; set; }
		public string sIncorporatorCertificationNo { get; set; }
		public string sIncorporatorCertificationName { get; set; }
		public string sTelephone { get; set; }
		public string sEntityTypeName { get; set; }
		public string sMarriage { get; set; }
		public string sFamilyMonthIncome { get; set; }
		public string sLifeAddress { get; set; }
		public string sCurrentLivingStatus { get; set; }
		public string sProfession { get; set; }
		public string sGraduatedFrom { get; set; }
		public string sNativePlaceName { get; set; }
		public int nMarriageID { get; set; }
		public int nCarCountID { get; set; }
		public int nHousingTypeID { get; set; }
		public int nHousingKindID { get; set; }
		public int nHousingAreaID { get; set; }
		public int nGraduateID { get; set; }
		public string sHeadship { get; set; }
		public string sEmail { get; set; }
		public string sFax { get; set; }
		public int nFamilyMonthIncomeID { get; set; }
		public int nHousingCountID { get; set; }
		public int nHousingRange { get; set; }
		public string sProjectName { get; set; }
		public string sCompanyAverageArea { get; set; }
		public string sBusinessRange { get; set; }
		public string sCompanyCarCount { get; set; }
		public string sCompanyAddr { get; set; }
		public string sCompanyRegistedAddress { get; set; }
		public string sCompanyWorkArea { get; set; }
		public string sCompanyRegistedMoney { get; set; }
		public string sCompanyTurnOver { get; set; }
		public string sCompanyWay { get; set; }
		public string sHouseServiceRent { get; set; }
		public string sHouseServiceType { get; set; }
		public string sCompanyInterestRate { get; set; }
		public string sCompanyPersonSize { get; set; }
		public string sCompanyWorkDistrictName { get; set; }
		public string sIdentityTypeName { get; set; }
		public int nNativePlace { get; set; }
		public string sIDCard { get; set; }
		public int nProfessionID { get; set; }
		public int nHeadShipID { get; set; }
		public int nWorkRange { get; set; }
		public int nCertificationID2 { get; set; }
		public int nAgeRangeID { get; set; }
		/// <summary>
		/// Like dtBirthday and dtRegisteredTime, dtRegisterSystemTime and dtIncorporatorBirthday
		/// read DateTime.MinValue until set.
		/// </summary>
		public DateTime dtRegisterSystemTime { get; set; }
		public int nCompanyID { get; set; }
		/// <summary>
		/// sExpectBirthday is a string beside the DateTime dtBirthday, so it accepts any text.
		/// </summary>
		public string sExpectBirthday { get; set; }
		public int nIdentityTypeID { get; set; }
		public int nCompanyWorkDistrict { get; set; }
		public DateTime dtIncorporatorBirthday { get; set; }
		public int nCompanyWayID { get; set; }
		public int nCompanyTurnOverID { get; set; }
		public int nCompanyCarCountID { get; set; }
		public int nHouseServiceTypeID { get; set; }
		public int nCompanyPersonSizeID { get; set; }
		public int nIncorporatorCertificationID { get; set; }
		public int nCompanyTypeID { get; set; }
		public string sIncorporatorTel { get; set; }
		public string sDevelopType { get; set; }
		public string sAgeRange { get; set; }

		/// <summary>The column of the database views for a field: its name without the type prefix (nMarriageID -> MarriageID).</summary>
		public static string sGetDataBaseField(string sFieldName)
		{
			// The alternatives are tried left to right, and the lookahead requires a capital
			// letter next. So dtBirthday loses dt and gives Birthday, strName gives Name,
			// sTelephone gives Telephone and sIDCard gives IDCard, while nid and TextBox come back
			// unchanged. Only one prefix, at the start, is removed, and a null name returns an
			// empty string instead of throwing.
			return System.Text.RegularExpressions.Regex.Replace(sFieldName ?? "", "^(dt|dl|str|n|s|b|f|d)(?=[A-Z])", "");
		}

		// read through a view of the tables the row joins (Sql/views.sql), or kept by the procedures
		// (the last contact); never written from the detail
		public int nO2CID { get; internal set; }
		/// <summary>
		/// With internal setters, code outside this assembly can read these three values but not
		/// assign them; their backing fields are still serialized with the rest of the object.
		/// </summary>
		public DateTime dtContactDate { get; internal set; }
		public int nOpportunityPhaseID { get; internal set; }
	}
}

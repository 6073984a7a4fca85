/*
 * Holds one CompetitorBuilding record as a flat, serializable set of auto-properties with no
 * logic. Almost every field is a string, including the areas, prices, counts and rates, so values
 * are kept exactly as entered, and any arithmetic or sorting on them needs parsing first. Only the
 * keys, nCityID and nSaleType are int, and only the investigation date and the sale-start date are
 * DateTime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CompetitorBuilding: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CompetitorBuildingDetail
	{
		/// <summary>
		/// nObjectID reads 0 until it is set, and the class can't tell that apart from an explicit
		/// 0.
		/// </summary>
		public int nObjectID { get; set; }
		public string sHouseTypeLayout { get; set; }
		public string sHouseType { get; set; }
		/// <summary>
		/// The area, count-and-rate and unit-price values are free text, and nothing here checks
		/// their format, so text that doesn't parse as a number is accepted.
		/// </summary>
		public string sHouseArea { get; set; }
		public string sHouseFace { get; set; }
		public string sHouseCountAndRate { get; set; }
		public string sHouseUnitPrice { get; set; }
		public string sFloorPriceDfference { get; set; }
		public string sTotalPriceDfference { get; set; }
		public string sSaleCondition { get; set; }
		public string sHouseTypeScore { get; set; }
		public string sWholeSpecialty { get; set; }
		public string sObjectName { get; set; }
		public string sTelephone { get; set; }
		public string sLocation { get; set; }
		public string sHouseUse { get; set; }
		public string sDeveloper { get; set; }
		public string sPlaner { get; set; }
		public string sDesigner { get; set; }
		public string sBuilder { get; set; }
		public string sSurveillanceCompany { get; set; }
		public string sHouseManage { get; set; }
		public string sIndustryCharge { get; set; }
		public string sCustomerSource { get; set; }
		public string sSaleAnalyse { get; set; }
		public string sProjectScore { get; set; }
		public string sInvestigateResult { get; set; }
		public string sInvestigater { get; set; }
		/// <summary>
		/// dtInvestigateDate reads DateTime.MinValue when it was never set, because a DateTime
		/// can't be null.
		/// </summary>
		public DateTime dtInvestigateDate { get; set; }
		public int nCityID { get; set; }
		/// <summary>
		/// nSaleType is a plain int, and this class defines no values for it.
		/// </summary>
		public int nSaleType { get; set; }
		/// <summary>
		/// sBuildArea, sTotalArea, sHouseCount and the two rate fields are strings as well, unlike
		/// the decimal areas on BuildingsDetail, so copying a value between the two types needs a
		/// conversion.
		/// </summary>
		public string sBuildArea { get; set; }
		public string sTotalArea { get; set; }
		public string sHouseCount { get; set; }
		public string sVirescenceRate { get; set; }
		public string sCapacityRate { get; set; }
		public string sBulidLayout { get; set; }
		public string sBulidPeriod { get; set; }
		public string sBulidSize { get; set; }
		public string sBulidType { get; set; }
		public string sBulidStructure { get; set; }
		public string sClubArea { get; set; }
		public string sClubFunction { get; set; }
		public string sClubManageType { get; set; }
		public string sParkingRate { get; set; }
		public string sParkingPrice { get; set; }
		public string sOtherEquipment { get; set; }
		public string sAroundDescription { get; set; }
		public string sCommerce { get; set; }
		public string sEducation { get; set; }
		public string sNatureCondition { get; set; }
		public string sTraffic { get; set; }
		public string sOutsideFitment { get; set; }
		public string sCommonFitment { get; set; }
		public string sInsideFitment { get; set; }
		public string sHeatingType { get; set; }
		public string sCoolType { get; set; }
		public string sHotwater { get; set; }
		public string sDrinkingwater { get; set; }
		public string sTVType { get; set; }
		public string sCommunicationType { get; set; }
		public string sIntelligentize { get; set; }
		public string sOtherDivice { get; set; }
		public string sCertificateCondition { get; set; }
		public string sSalingCondition { get; set; }
		public string sSalePrice { get; set; }
		public string sBeginSalePrice { get; set; }
		public string sBeginSalePolicy { get; set; }
		public string sCurrentSalePrice { get; set; }
		public string sSaleSchedule { get; set; }
		public string sMortgageCondition { get; set; }
		public string sDiscount { get; set; }
		public string sPriceAnalyse { get; set; }
		public string sSaleTime { get; set; }
		/// <summary>
		/// dtBeginSaleDate is one of only two DateTime fields; the other sale-timing value,
		/// sSaleTime, is a string.
		/// </summary>
		public DateTime dtBeginSaleDate { get; set; }
		public string sAdCondition { get; set; }
		public string sSalePlace { get; set; }
		public string sTempletCondition { get; set; }
		public string sVisualCondition { get; set; }
		public string sSalesPromotion { get; set; }
		public string sOtherSaleCondition { get; set; }
		/// <summary>
		/// nCompanyID and nProjectID are the only int keys besides nObjectID and nCityID, and both
		/// read 0 until set.
		/// </summary>
		public int nCompanyID { get; set; }
		public int nProjectID { get; set; }
	}
}

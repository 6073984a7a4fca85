/*
 * Holds one house as plain settable properties: names and codes, planned and finished areas,
 * prices, sale status, location from project down to floor and unit, and rent price and currency.
 * The one read-only member, nHouseRentState, only returns nSaleStatusID. So sale pages and rent
 * pages read the same stored value under two names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Houses: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HousesDetail
	{
		public string sSaleStatusDesc { get; set; }
		public string sHouseName { get; set; }
		/// <summary>
		/// Areas come in planned and finished pairs: build, use, garden, basement, public and flat.
		/// Nothing here copies one into the other or compares them, so a finished area stays 0
		/// until something sets it.
		/// </summary>
		public decimal dlBuildArea { get; set; }
		public decimal dlUseArea { get; set; }
		public decimal dlFinishBuildArea { get; set; }
		public decimal dlFinishUseArea { get; set; }
		public decimal dlGardenArea { get; set; }
		public decimal dlFinishGardenArea { get; set; }
		public decimal dlBasementArea { get; set; }
		public decimal dlFinishBasementArea { get; set; }
		public string sBuildType { get; set; }
		public decimal dlPublicArea { get; set; }
		/// <summary>
		/// dlUnitPrice and dlTotalPrices are stored separately, and the class never multiplies a
		/// price by an area. They agree only if whoever sets them keeps them in step.
		/// </summary>
		public decimal dlUnitPrice { get; set; }
		public decimal dlTotalPrices { get; set; }
		public string sHouseCode { get; set; }
		public int nBuildingID { get; set; }
		public string sHouseTypeName { get; set; }
		public decimal dlTerraceArea { get; set; }
		public decimal dlFinishPublicArea { get; set; }
		/// <summary>
		/// Setting nSaleStatusID also changes what nHouseRentState returns, because that property
		/// has no field of its own. Serializers that copy fields carry the status only here.
		/// </summary>
		public int nSaleStatusID { get; set; }
		public string sPeriodName { get; set; }
		public DateTime dtBeginSaleDate { get; set; }
		public string sUnitName { get; set; }
		public string sFloorName { get; set; }
		public string sHouseNo { get; set; }
		public decimal dlFlatArea { get; set; }
		public string sContractHouseNo { get; set; }
		public string sFaceTo { get; set; }
		public string sStructure { get; set; }
		public string sHouseUseName { get; set; }
		public string sCurrencySystem { get; set; }
		public string sHouseBuildStructure { get; set; }
		public int nIsBalanced { get; set; }
		public string sDevelopCompany { get; set; }
		public string sEquipment { get; set; }
		public string sDescription { get; set; }
		public string sHouseTypePicture { get; set; }
		public string sRegionName { get; set; }
		public string sBuildingName { get; set; }
		public int nHouseTypeID { get; set; }
		public string sProjectName { get; set; }
		public int nHouseID { get; set; }
		public string sHouseVerificationCode { get; set; }
		public string sHouseVerificationName { get; set; }
		public string sOutGarageCode { get; set; }
		public string sFitmentVerificationCode { get; set; }
		public string sFitmentVerificationName { get; set; }
		public int nProjectID { get; set; }
		public decimal dlFinishFlatArea { get; set; }
		public string sFitmentStandard { get; set; }
		public string sDoorNumber { get; set; }
		public int nUnitSN { get; set; }
		public int nFloorNo { get; set; }
		public int nHouseStyleID { get; set; }
		public int nHouseSN { get; set; }
		public string sHouseTypePictureDesc { get; set; }
		public string sStructurePicture { get; set; }
		public decimal dlLowest { get; set; }
		public int nPeriodID { get; set; }
		public int nHouseUseID { get; set; }
		public decimal dlConstructionArea { get; set; }
		public decimal dlConstructionAreaUnitPrice { get; set; }
		public string sHouseStyle { get; set; }
		public int nRegionID { get; set; }
		/// <summary>
		/// The rent price and its currency are held apart from dlUnitPrice and sCurrencySystem, so
		/// a house can carry sale and rent amounts in different currency codes.
		/// </summary>
		public decimal dlHouseRentPrice { get; set; }
		public string sRentCurrencyType { get; set; }
		/// <summary>The rent status (SaleStatus 201-205) as the HouseRent pages read it: the rent processes keep it
		/// in nSaleStatusID.</summary>
		public int nHouseRentState { get { return nSaleStatusID; } }
	}
}

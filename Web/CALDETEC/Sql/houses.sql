-- CALDETEC, group "houses": the stored procedures of the houses, buildings, regions, periods, parkings, fitments, fix prices, product locks and sale discounts that the layers call (SQL Server, T-SQL).

-- ---------- tables and columns these procedures need beside caldetec.sql ----------

-- IdentityDiscountDB reads a discount by nDiscountID and the discount page shows and keeps it.
ALTER TABLE IdentityDiscount ADD nDiscountID int NULL;
GO

-- ---------- Houses ----------

-- After a step of a contract's sale process is done: the house takes the status of the furthest finished step (in the
-- process's order) that sets one (a step without a status keeps 0).
CREATE PROCEDURE sp_Houses_nModifyStatusByContract
	@ContractID int
AS
	SET NOCOUNT ON;
	DECLARE @nHouseID int, @nStatus int;
	-- a parking contract (2xxxxxxx): the parking's status (ParkingProcess's contract step calls this for its parking)
	IF @ContractID BETWEEN 20000000 AND 29999999
	BEGIN
		EXEC @nStatus = sp_Parkings_nModifyParkingStatusbyContract @ContractID;
		RETURN @nStatus;
	END
	SELECT @nHouseID = nHouseID FROM Contracts WHERE nContractID = @ContractID;
	IF @nHouseID IS NULL
		RETURN -1;
	SELECT TOP 1 @nStatus = nHouseStatus FROM ProcessEntry
		WHERE nContractID = @ContractID AND nCompleteStatus = 1 AND ISNULL(nHouseStatus, 0) > 0 AND ISNULL(nProductType, 1) = 1
		ORDER BY nProcessEntryID DESC;
	IF @nStatus IS NOT NULL
		UPDATE Houses SET nSaleStatusID = @nStatus,
			sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = @nStatus)
			WHERE nHouseID = @nHouseID;
	RETURN 0;
GO

-- The full name of a house: building and house.
CREATE PROCEDURE sp_Houses_sGetHouseName
	@HouseID int
AS
	SELECT ISNULL(sBuildingName, '') + ISNULL(sHouseName, '') AS sHouseName FROM Houses WHERE nHouseID = @HouseID;
GO

-- Locking a house (status 2) that is locked already returns -10021, which the subscribe pages test.
CREATE PROCEDURE sp_Houses_nModifyHouseStatus
	@HouseID int,
	@nSaleStatusID int
AS
	SET NOCOUNT ON;
	UPDATE Houses SET nSaleStatusID = @nSaleStatusID,
		sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = @nSaleStatusID)
		WHERE nHouseID = @HouseID AND NOT (@nSaleStatusID = 2 AND ISNULL(nSaleStatusID, 0) = 2);
	IF @@ROWCOUNT = 0
	BEGIN
		IF EXISTS (SELECT 1 FROM Houses WHERE nHouseID = @HouseID)
			RETURN -10021;
		RETURN -1;
	END
	RETURN 0;
GO

-- The sale status of a house as this user sees it: a house whose last lock record is another user's lock shows -1.
CREATE PROCEDURE sp_Houses_nGetHouseSaleStatus
	@HouseID int,
	@nSessionUserId int,
	@nSessionRoleId int
AS
	SET NOCOUNT ON;
	DECLARE @nLockStatus int, @nLockUserID int;
	SELECT TOP 1 @nLockStatus = nLockStatus, @nLockUserID = nLockUserID FROM ProductLock
		WHERE nProductID = @HouseID AND nProductType = 1 ORDER BY dtLockDatetime DESC, nProductLockID DESC;
	SELECT CASE WHEN @nLockStatus = 0 AND ISNULL(@nLockUserID, 0) <> @nSessionUserId THEN -1 ELSE ISNULL(nSaleStatusID, 0) END AS nSaleStatusID
		FROM Houses WHERE nHouseID = @HouseID;
GO

-- nCheckType 1: counts the houses of a building; 2: deletes the building's houses first. Returns the houses left.
CREATE PROCEDURE sp_Houses_nHouseCheck
	@nBuildingID int,
	@nCheckType int
AS
	SET NOCOUNT ON;
	IF @nCheckType = 2
		DELETE FROM Houses WHERE nBuildingID = @nBuildingID;
	DECLARE @n int;
	SELECT @n = COUNT(*) FROM Houses WHERE nBuildingID = @nBuildingID;
	RETURN @n;
GO

-- Creates the houses of a building: units x floors x houses. sUnitCodeStr / sHouseCodeStr, when given,
-- are comma lists of the unit / house names in place of the numbers. Returns 0, or 1 when the building has no project.
CREATE PROCEDURE sp_Houses_nAutoCreateHouse
	@nBuildingID int,
	@nUnitNumBegin int,
	@nUnitNumEnd int,
	@nFloorNumBegin int,
	@nFloorNumEnd int,
	@nHouseNumBegin int,
	@nHouseNumEnd int,
	@sUnitCodeStr nvarchar(200),
	@sHouseCodeStr nvarchar(200),
	@sIntervalChar nvarchar(200),
	@nOperateType int
AS
	SET NOCOUNT ON;
	DECLARE @nProjectID int, @nRegionID int, @nPeriodID int, @sProjectName nvarchar(200), @sRegionName nvarchar(200),
		@sBuildingName nvarchar(200), @sPeriodName nvarchar(200);
	SELECT @nProjectID = nProjectID, @nRegionID = nRegionID, @nPeriodID = nPeriodID, @sProjectName = sProjectName,
		@sRegionName = sRegionName, @sBuildingName = sBuildingName, @sPeriodName = sPeriodName
		FROM Buildings WHERE nBuildingID = @nBuildingID;
	IF ISNULL(@nProjectID, 0) = 0
		RETURN 1;
	DECLARE @sSep nvarchar(10), @sUnits nvarchar(4000), @sHouses nvarchar(4000);
	SET @sSep = ISNULL(@sIntervalChar, '');
	SET @sUnits = ISNULL(@sUnitCodeStr, '');
	SET @sHouses = ISNULL(@sHouseCodeStr, '');
	DECLARE @nUnitCount int, @nHouseCount int;
	SET @nUnitCount = CASE WHEN @sUnits = '' THEN @nUnitNumEnd - @nUnitNumBegin + 1 ELSE LEN(@sUnits) - LEN(REPLACE(@sUnits, ',', '')) + 1 END;
	SET @nHouseCount = CASE WHEN @sHouses = '' THEN @nHouseNumEnd - @nHouseNumBegin + 1 ELSE LEN(@sHouses) - LEN(REPLACE(@sHouses, ',', '')) + 1 END;
	DECLARE @u int, @f int, @h int, @sUnit nvarchar(200), @sHouse nvarchar(200), @sFloor nvarchar(200), @sCode nvarchar(200), @sRest nvarchar(4000);
	SET @u = 0;
	WHILE @u < @nUnitCount
	BEGIN
		IF @sUnits = ''
			SET @sUnit = CAST(@nUnitNumBegin + @u AS nvarchar(20));
		ELSE
		BEGIN
			SET @sRest = @sUnits + ',';
			SET @h = 0;
			WHILE @h < @u
			BEGIN
				SET @sRest = SUBSTRING(@sRest, CHARINDEX(',', @sRest) + 1, 4000);
				SET @h = @h + 1;
			END
			SET @sUnit = LTRIM(RTRIM(LEFT(@sRest, CHARINDEX(',', @sRest) - 1)));
		END
		SET @f = @nFloorNumBegin;
		WHILE @f <= @nFloorNumEnd
		BEGIN
			SET @sFloor = CAST(@f AS nvarchar(20));
			SET @h = 0;
			SET @sRest = @sHouses + ',';
			WHILE @h < @nHouseCount
			BEGIN
				IF @sHouses = ''
					SET @sHouse = RIGHT('0' + CAST(@nHouseNumBegin + @h AS nvarchar(20)), 2);
				ELSE
				BEGIN
					SET @sHouse = LTRIM(RTRIM(LEFT(@sRest, CHARINDEX(',', @sRest) - 1)));
					SET @sRest = SUBSTRING(@sRest, CHARINDEX(',', @sRest) + 1, 4000);
				END
				SET @sCode = @sUnit + @sSep + @sFloor + @sHouse;
				INSERT INTO Houses (nBuildingID, nProjectID, nRegionID, nPeriodID, sProjectName, sRegionName, sBuildingName, sPeriodName,
						nUnitSN, sUnitName, nFloorNo, sFloorName, nHouseSN, sHouseNo, sHouseCode, sHouseName, nSaleStatusID, sSaleStatusDesc)
					VALUES (@nBuildingID, @nProjectID, @nRegionID, @nPeriodID, @sProjectName, @sRegionName, @sBuildingName, @sPeriodName,
						@u + 1, @sUnit, @f, @sFloor, @h + 1, @sHouse, @sCode, @sCode, 1,
						(SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 1));
				SET @h = @h + 1;
			END
			SET @f = @f + 1;
		END
		SET @u = @u + 1;
	END
	UPDATE Buildings SET nHouseNumber = (SELECT COUNT(*) FROM Houses WHERE nBuildingID = @nBuildingID) WHERE nBuildingID = @nBuildingID;
	RETURN 0;
GO

-- The houses of a building, floor and unit (-1: all floors / units).
CREATE PROCEDURE sp_Houses_GetHousesInfo
	@nBuildingID int,
	@nFloorNo int,
	@nUnitID int
AS
	SELECT * FROM Houses WHERE nBuildingID = @nBuildingID AND (@nFloorNo = -1 OR nFloorNo = @nFloorNo) AND (@nUnitID = -1 OR nUnitSN = @nUnitID)
		ORDER BY nUnitSN, nFloorNo, nHouseSN, sHouseNo;
GO

-- ---------- ProductLock ----------

-- The last lock record of a product (nProductType 1 house, 2 parking); nLockStatus 0 is locked.
CREATE PROCEDURE sp_ProductLock_rGetLockDetail
	@nProductID int,
	@nProductType int
AS
	SELECT TOP 1 * FROM ProductLock WHERE nProductID = @nProductID AND nProductType = @nProductType
		ORDER BY dtLockDatetime DESC, nProductLockID DESC;
GO

-- ---------- Buildings ----------

-- The houses of a building for the building control, one "nHouseID,sHouseName,nUnitSN,nFloorNo,nSaleStatusID,sBackGroundColor;"
-- each; a house whose last lock record is another user's lock shows the status -1.
CREATE PROCEDURE sp_Buildings_sGetBuildingHouseInfo
	@nBuildingID int,
	@nUserID int,
	@nSystemRole int,
	@nStatusType int
AS
	SELECT (SELECT CAST(h.nHouseID AS nvarchar(20)) + ',' + ISNULL(h.sHouseName, '') + ','
			+ CAST(ISNULL(h.nUnitSN, 0) AS nvarchar(20)) + ',' + CAST(ISNULL(h.nFloorNo, 0) AS nvarchar(20)) + ','
			+ CAST(CASE WHEN l.nLockStatus = 0 AND ISNULL(l.nLockUserID, 0) <> @nUserID THEN -1 ELSE ISNULL(h.nSaleStatusID, 0) END AS nvarchar(20)) + ','
			+ ISNULL(s.sBackGroundColor, '') + ';'
		FROM Houses h
		LEFT JOIN SaleStatus s ON s.nSaleStatusID = h.nSaleStatusID
		OUTER APPLY (SELECT TOP 1 nLockStatus, nLockUserID FROM ProductLock WHERE nProductID = h.nHouseID AND nProductType = 1
			ORDER BY dtLockDatetime DESC, nProductLockID DESC) l
		WHERE h.nBuildingID = @nBuildingID
		ORDER BY h.nUnitSN, h.nFloorNo, h.nHouseSN
		FOR XML PATH(''), TYPE).value('.', 'nvarchar(max)') AS sHouseInfo;
GO

-- The units of a building (-1: of all buildings).
CREATE PROCEDURE sp_Buildings_GetBuildingUnit
	@nBuildingID int
AS
	SELECT DISTINCT nUnitSN, sUnitName FROM Houses
		WHERE (@nBuildingID = -1 OR nBuildingID = @nBuildingID) AND nUnitSN IS NOT NULL
		ORDER BY nUnitSN, sUnitName;
GO

-- The floors of a building (-1: of all buildings).
CREATE PROCEDURE sp_Buildings_GetBuildingFloor
	@nBuildingID int
AS
	SELECT DISTINCT nFloorNo, sFloorName FROM Houses
		WHERE (@nBuildingID = -1 OR nBuildingID = @nBuildingID) AND nFloorNo IS NOT NULL
		ORDER BY nFloorNo, sFloorName;
GO

-- ---------- Fitments ----------

CREATE PROCEDURE sp_Fitments_GetFitmentsInfo
	@nFitmentID int
AS
	SELECT nFitmentID AS nID, sFitmentName, nProjectID, dlArea, dlTotalPrices, sConfirmBy, sFitmentCode, sCurrencySystem, sCreator, dtCreatDate, dtConfirmDate, sDescription, sRemark FROM Fitments WHERE nFitmentID = @nFitmentID;
GO

-- ---------- House (HouseMng) ----------

CREATE PROCEDURE sp_House_nUpdateHouseStatus
	@nHouseID int,
	@nSaleStatusID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE Houses SET nSaleStatusID = @nSaleStatusID,
		sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = @nSaleStatusID)
		WHERE nHouseID = @nHouseID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	-- As the auto-created houses: the building's project, region and names, the period's and use's names, the
	-- sale status's text, and the code as the name when the page gives none.
	UPDATE Houses SET nRegionID = b.nRegionID, sRegionName = b.sRegionName, sBuildingName = b.sBuildingName, sProjectName = b.sProjectName,
		sPeriodName = (SELECT TOP 1 p.sPeriodName FROM ProjectPeriods p WHERE p.nID = Houses.nPeriodID AND p.nProjectID = b.nProjectID),
		sHouseUseName = (SELECT TOP 1 r.sParameterValue FROM RunTimeParameter r WHERE r.sParameterName = 'HouseUseID' AND r.nID = Houses.nHouseUseID),
		sSaleStatusDesc = ISNULL(Houses.sSaleStatusDesc, (SELECT s.sSaleStatusName FROM SaleStatus s WHERE s.nSaleStatusID = Houses.nSaleStatusID)),
		sHouseName = ISNULL(NULLIF(Houses.sHouseName, ''), Houses.sHouseCode)
		FROM Buildings b WHERE b.nBuildingID = Houses.nBuildingID AND Houses.nHouseID = @nHouseID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'house status changed', @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_House_nUpdateHouse
	@sSaleStatusDesc nvarchar(200),
	@sHouseName nvarchar(200),
	@dlBuildArea decimal(18,4),
	@dlUseArea decimal(18,4),
	@dlFinishBuildArea decimal(18,4),
	@dlFinishUseArea decimal(18,4),
	@dlGardenArea decimal(18,4),
	@dlFinishGardenArea decimal(18,4),
	@dlBasementArea decimal(18,4),
	@dlFinishBasementArea decimal(18,4),
	@sBuildType nvarchar(200),
	@dlPublicArea decimal(18,4),
	@dlUnitPrice decimal(18,4),
	@dlTotalPrices decimal(18,4),
	@sHouseCode nvarchar(200),
	@nBuildingID int,
	@sHouseTypeName nvarchar(200),
	@dlTerraceArea decimal(18,4),
	@dlFinishPublicArea decimal(18,4),
	@nSaleStatusID int,
	@sPeriodName nvarchar(200),
	@dtBeginSaleDate datetime,
	@sUnitName nvarchar(200),
	@sFloorName nvarchar(200),
	@sHouseNo nvarchar(200),
	@dlFlatArea decimal(18,4),
	@sContractHouseNo nvarchar(200),
	@sFaceTo nvarchar(200),
	@sStructure nvarchar(200),
	@sHouseUseName nvarchar(200),
	@sCurrencySystem nvarchar(200),
	@sHouseBuildStructure nvarchar(200),
	@nIsBalanced int,
	@sDevelopCompany nvarchar(200),
	@sEquipment nvarchar(200),
	@sDescription nvarchar(200),
	@sHouseTypePicture nvarchar(200),
	@sRegionName nvarchar(200),
	@sBuildingName nvarchar(200),
	@nHouseTypeID int,
	@sProjectName nvarchar(200),
	@nHouseID int,
	@sHouseVerificationCode nvarchar(200),
	@sHouseVerificationName nvarchar(200),
	@sOutGarageCode nvarchar(200),
	@sFitmentVerificationCode nvarchar(200),
	@sFitmentVerificationName nvarchar(200),
	@nProjectID int,
	@dlFinishFlatArea decimal(18,4),
	@sFitmentStandard nvarchar(200),
	@sDoorNumber nvarchar(200),
	@nUnitSN int,
	@nFloorNo int,
	@nHouseStyleID int,
	@nHouseSN int,
	@sHouseTypePictureDesc nvarchar(200),
	@sStructurePicture nvarchar(200),
	@dlLowest decimal(18,4),
	@nPeriodID int,
	@nHouseUseID int,
	@dlConstructionArea decimal(18,4),
	@dlConstructionAreaUnitPrice decimal(18,4),
	@sHouseStyle nvarchar(200),
	@nRegionID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@dlHouseRentPrice decimal(18,4) = NULL,
	@sRentCurrencyType nvarchar(4000) = NULL,
	@nHouseRentState int = NULL
AS
	SET NOCOUNT ON;
	UPDATE Houses SET
		sSaleStatusDesc = @sSaleStatusDesc,
		sHouseName = @sHouseName,
		dlBuildArea = @dlBuildArea,
		dlUseArea = @dlUseArea,
		dlFinishBuildArea = @dlFinishBuildArea,
		dlFinishUseArea = @dlFinishUseArea,
		dlGardenArea = @dlGardenArea,
		dlFinishGardenArea = @dlFinishGardenArea,
		dlBasementArea = @dlBasementArea,
		dlFinishBasementArea = @dlFinishBasementArea,
		sBuildType = @sBuildType,
		dlPublicArea = @dlPublicArea,
		dlUnitPrice = @dlUnitPrice,
		dlTotalPrices = @dlTotalPrices,
		sHouseCode = @sHouseCode,
		nBuildingID = @nBuildingID,
		sHouseTypeName = @sHouseTypeName,
		dlTerraceArea = @dlTerraceArea,
		dlFinishPublicArea = @dlFinishPublicArea,
		nSaleStatusID = @nSaleStatusID,
		sPeriodName = @sPeriodName,
		dtBeginSaleDate = @dtBeginSaleDate,
		sUnitName = @sUnitName,
		sFloorName = @sFloorName,
		sHouseNo = @sHouseNo,
		dlFlatArea = @dlFlatArea,
		sContractHouseNo = @sContractHouseNo,
		sFaceTo = @sFaceTo,
		sStructure = @sStructure,
		sHouseUseName = @sHouseUseName,
		sCurrencySystem = @sCurrencySystem,
		sHouseBuildStructure = @sHouseBuildStructure,
		nIsBalanced = @nIsBalanced,
		sDevelopCompany = @sDevelopCompany,
		sEquipment = @sEquipment,
		sDescription = @sDescription,
		sHouseTypePicture = @sHouseTypePicture,
		sRegionName = @sRegionName,
		sBuildingName = @sBuildingName,
		nHouseTypeID = @nHouseTypeID,
		sProjectName = @sProjectName,
		sHouseVerificationCode = @sHouseVerificationCode,
		sHouseVerificationName = @sHouseVerificationName,
		sOutGarageCode = @sOutGarageCode,
		sFitmentVerificationCode = @sFitmentVerificationCode,
		sFitmentVerificationName = @sFitmentVerificationName,
		nProjectID = @nProjectID,
		dlFinishFlatArea = @dlFinishFlatArea,
		sFitmentStandard = @sFitmentStandard,
		sDoorNumber = @sDoorNumber,
		nUnitSN = @nUnitSN,
		nFloorNo = @nFloorNo,
		nHouseStyleID = @nHouseStyleID,
		nHouseSN = @nHouseSN,
		sHouseTypePictureDesc = @sHouseTypePictureDesc,
		sStructurePicture = @sStructurePicture,
		dlLowest = @dlLowest,
		nPeriodID = @nPeriodID,
		nHouseUseID = @nHouseUseID,
		dlConstructionArea = @dlConstructionArea,
		dlConstructionAreaUnitPrice = @dlConstructionAreaUnitPrice,
		sHouseStyle = @sHouseStyle,
		nRegionID = @nRegionID
		WHERE nHouseID = @nHouseID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'house updated', @nSystemOperateID);
	RETURN 0;
GO

-- Returns the new house's id.
CREATE PROCEDURE sp_House_nInsertHouse
	@sSaleStatusDesc nvarchar(200),
	@sHouseName nvarchar(200),
	@dlBuildArea decimal(18,4),
	@dlUseArea decimal(18,4),
	@dlFinishBuildArea decimal(18,4),
	@dlFinishUseArea decimal(18,4),
	@dlGardenArea decimal(18,4),
	@dlFinishGardenArea decimal(18,4),
	@dlBasementArea decimal(18,4),
	@dlFinishBasementArea decimal(18,4),
	@sBuildType nvarchar(200),
	@dlPublicArea decimal(18,4),
	@dlUnitPrice decimal(18,4),
	@dlTotalPrices decimal(18,4),
	@sHouseCode nvarchar(200),
	@nBuildingID int,
	@sHouseTypeName nvarchar(200),
	@dlTerraceArea decimal(18,4),
	@dlFinishPublicArea decimal(18,4),
	@nSaleStatusID int,
	@sPeriodName nvarchar(200),
	@dtBeginSaleDate datetime,
	@sUnitName nvarchar(200),
	@sFloorName nvarchar(200),
	@sHouseNo nvarchar(200),
	@dlFlatArea decimal(18,4),
	@sContractHouseNo nvarchar(200),
	@sFaceTo nvarchar(200),
	@sStructure nvarchar(200),
	@sHouseUseName nvarchar(200),
	@sCurrencySystem nvarchar(200),
	@sHouseBuildStructure nvarchar(200),
	@nIsBalanced int,
	@sDevelopCompany nvarchar(200),
	@sEquipment nvarchar(200),
	@sDescription nvarchar(200),
	@sHouseTypePicture nvarchar(200),
	@sRegionName nvarchar(200),
	@sBuildingName nvarchar(200),
	@nHouseTypeID int,
	@sProjectName nvarchar(200),
	@nHouseID int,
	@sHouseVerificationCode nvarchar(200),
	@sHouseVerificationName nvarchar(200),
	@sOutGarageCode nvarchar(200),
	@sFitmentVerificationCode nvarchar(200),
	@sFitmentVerificationName nvarchar(200),
	@nProjectID int,
	@dlFinishFlatArea decimal(18,4),
	@sFitmentStandard nvarchar(200),
	@sDoorNumber nvarchar(200),
	@nUnitSN int,
	@nFloorNo int,
	@nHouseStyleID int,
	@nHouseSN int,
	@sHouseTypePictureDesc nvarchar(200),
	@sStructurePicture nvarchar(200),
	@dlLowest decimal(18,4),
	@nPeriodID int,
	@nHouseUseID int,
	@dlConstructionArea decimal(18,4),
	@dlConstructionAreaUnitPrice decimal(18,4),
	@sHouseStyle nvarchar(200),
	@nRegionID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@dlHouseRentPrice decimal(18,4) = NULL,
	@sRentCurrencyType nvarchar(4000) = NULL,
	@nHouseRentState int = NULL
AS
	SET NOCOUNT ON;
	INSERT INTO Houses (sSaleStatusDesc, sHouseName, dlBuildArea, dlUseArea, dlFinishBuildArea, dlFinishUseArea, dlGardenArea, dlFinishGardenArea, dlBasementArea, dlFinishBasementArea, sBuildType, dlPublicArea, dlUnitPrice, dlTotalPrices, sHouseCode, nBuildingID, sHouseTypeName, dlTerraceArea, dlFinishPublicArea, nSaleStatusID, sPeriodName, dtBeginSaleDate, sUnitName, sFloorName, sHouseNo, dlFlatArea, sContractHouseNo, sFaceTo, sStructure, sHouseUseName, sCurrencySystem, sHouseBuildStructure, nIsBalanced, sDevelopCompany, sEquipment, sDescription, sHouseTypePicture, sRegionName, sBuildingName, nHouseTypeID, sProjectName, sHouseVerificationCode, sHouseVerificationName, sOutGarageCode, sFitmentVerificationCode, sFitmentVerificationName, nProjectID, dlFinishFlatArea, sFitmentStandard, sDoorNumber, nUnitSN, nFloorNo, nHouseStyleID, nHouseSN, sHouseTypePictureDesc, sStructurePicture, dlLowest, nPeriodID, nHouseUseID, dlConstructionArea, dlConstructionAreaUnitPrice, sHouseStyle, nRegionID)
		VALUES (@sSaleStatusDesc, @sHouseName, @dlBuildArea, @dlUseArea, @dlFinishBuildArea, @dlFinishUseArea, @dlGardenArea, @dlFinishGardenArea, @dlBasementArea, @dlFinishBasementArea, @sBuildType, @dlPublicArea, @dlUnitPrice, @dlTotalPrices, @sHouseCode, @nBuildingID, @sHouseTypeName, @dlTerraceArea, @dlFinishPublicArea, @nSaleStatusID, @sPeriodName, @dtBeginSaleDate, @sUnitName, @sFloorName, @sHouseNo, @dlFlatArea, @sContractHouseNo, @sFaceTo, @sStructure, @sHouseUseName, @sCurrencySystem, @sHouseBuildStructure, @nIsBalanced, @sDevelopCompany, @sEquipment, @sDescription, @sHouseTypePicture, @sRegionName, @sBuildingName, @nHouseTypeID, @sProjectName, @sHouseVerificationCode, @sHouseVerificationName, @sOutGarageCode, @sFitmentVerificationCode, @sFitmentVerificationName, @nProjectID, @dlFinishFlatArea, @sFitmentStandard, @sDoorNumber, @nUnitSN, @nFloorNo, @nHouseStyleID, @nHouseSN, @sHouseTypePictureDesc, @sStructurePicture, @dlLowest, @nPeriodID, @nHouseUseID, @dlConstructionArea, @dlConstructionAreaUnitPrice, @sHouseStyle, @nRegionID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	-- As the auto-created houses: the building's project, region and names, the period's and use's names, the
	-- sale status's text, and the code as the name when the page gives none.
	UPDATE Houses SET nRegionID = b.nRegionID, sRegionName = b.sRegionName, sBuildingName = b.sBuildingName, sProjectName = b.sProjectName,
		sPeriodName = (SELECT TOP 1 p.sPeriodName FROM ProjectPeriods p WHERE p.nID = Houses.nPeriodID AND p.nProjectID = b.nProjectID),
		sHouseUseName = (SELECT TOP 1 r.sParameterValue FROM RunTimeParameter r WHERE r.sParameterName = 'HouseUseID' AND r.nID = Houses.nHouseUseID),
		sSaleStatusDesc = ISNULL(Houses.sSaleStatusDesc, (SELECT s.sSaleStatusName FROM SaleStatus s WHERE s.nSaleStatusID = Houses.nSaleStatusID)),
		sHouseName = ISNULL(NULLIF(Houses.sHouseName, ''), Houses.sHouseCode)
		FROM Buildings b WHERE b.nBuildingID = Houses.nBuildingID AND Houses.nHouseID = @nNewID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'house added', @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_House_nDeleteHouse
	@nHouseID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DELETE FROM Houses WHERE nHouseID = @nHouseID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'house deleted', @nSystemOperateID);
	RETURN 0;
GO

-- ---------- HouseMaintance: periods, regions, buildings, parkings ----------
-- A period is known by nID and a region by nRegionID (the columns that the pages and ProjectPeriodsDB /
-- BuildingRegionsDB read); an insert sets them to the new row's key.

CREATE PROCEDURE sp_HouseMaintance_nDeletePeriNo
	@nID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DELETE FROM ProjectPeriods WHERE nID = @nID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'period deleted', @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_HouseMaintance_nUpdatePeriNo
	@nID int,
	@sPeriodName nvarchar(200),
	@sPeriodCode nvarchar(200),
	@sRemark nvarchar(200),
	@nProjectID int,
	@sProjectName nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE ProjectPeriods SET
		sPeriodName = @sPeriodName,
		sPeriodCode = @sPeriodCode,
		sRemark = @sRemark,
		nProjectID = @nProjectID,
		sProjectName = @sProjectName
		WHERE nID = @nID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	UPDATE Buildings SET sPeriodName = @sPeriodName WHERE nPeriodID = @nID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'period updated', @nSystemOperateID);
	RETURN 0;
GO

-- Returns the new period's nID.
CREATE PROCEDURE sp_HouseMaintance_nInsertPeriNo
	@nID int,
	@sPeriodName nvarchar(200),
	@sPeriodCode nvarchar(200),
	@sRemark nvarchar(200),
	@nProjectID int,
	@sProjectName nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	INSERT INTO ProjectPeriods (sPeriodName, sPeriodCode, sRemark, nProjectID, sProjectName)
		VALUES (@sPeriodName, @sPeriodCode, @sRemark, @nProjectID, @sProjectName);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE ProjectPeriods SET nID = @nNewID WHERE nProjectPeriodID = @nNewID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'period added', @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_HouseMaintance_nDeleteRegion
	@nRegionID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DELETE FROM BuildingRegions WHERE nRegionID = @nRegionID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'region deleted', @nSystemOperateID);
	RETURN 0;
GO

-- Returns the new region's nRegionID.
CREATE PROCEDURE sp_HouseMaintance_nInsertRegion
	@sProjectName nvarchar(200),
	@sRegionName nvarchar(200),
	@nRegionID int,
	@sRegionCode nvarchar(200),
	@sPeriodNo nvarchar(200),
	@dtStartTime datetime,
	@dtFinishTime datetime,
	@dlBuildArea decimal(18,4),
	@dlUseArea decimal(18,4),
	@dlGreenArea decimal(18,4),
	@dlHouseAmount decimal(18,4),
	@dlPriceExpected decimal(18,4),
	@sPlace nvarchar(200),
	@sPlanePicture nvarchar(200),
	@sDescription nvarchar(200),
	@nProjectID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	INSERT INTO BuildingRegions (sProjectName, sRegionName, sRegionCode, sPeriodNo, dtStartTime, dtFinishTime, dlBuildArea, dlUseArea, dlGreenArea, dlHouseAmount, dlPriceExpected, sPlace, sPlanePicture, sDescription, nProjectID)
		VALUES (@sProjectName, @sRegionName, @sRegionCode, @sPeriodNo, @dtStartTime, @dtFinishTime, @dlBuildArea, @dlUseArea, @dlGreenArea, @dlHouseAmount, @dlPriceExpected, @sPlace, @sPlanePicture, @sDescription, @nProjectID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE BuildingRegions SET nRegionID = @nNewID WHERE nBuildingRegionID = @nNewID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'region added', @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_HouseMaintance_nUpdateRegion
	@sProjectName nvarchar(200),
	@sRegionName nvarchar(200),
	@nRegionID int,
	@sRegionCode nvarchar(200),
	@sPeriodNo nvarchar(200),
	@dtStartTime datetime,
	@dtFinishTime datetime,
	@dlBuildArea decimal(18,4),
	@dlUseArea decimal(18,4),
	@dlGreenArea decimal(18,4),
	@dlHouseAmount decimal(18,4),
	@dlPriceExpected decimal(18,4),
	@sPlace nvarchar(200),
	@sPlanePicture nvarchar(200),
	@sDescription nvarchar(200),
	@nProjectID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE BuildingRegions SET
		sProjectName = @sProjectName,
		sRegionName = @sRegionName,
		sRegionCode = @sRegionCode,
		sPeriodNo = @sPeriodNo,
		dtStartTime = @dtStartTime,
		dtFinishTime = @dtFinishTime,
		dlBuildArea = @dlBuildArea,
		dlUseArea = @dlUseArea,
		dlGreenArea = @dlGreenArea,
		dlHouseAmount = @dlHouseAmount,
		dlPriceExpected = @dlPriceExpected,
		sPlace = @sPlace,
		sPlanePicture = @sPlanePicture,
		sDescription = @sDescription,
		nProjectID = @nProjectID
		WHERE nRegionID = @nRegionID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	UPDATE Buildings SET sRegionName = @sRegionName WHERE nRegionID = @nRegionID;
	UPDATE Houses SET sRegionName = @sRegionName WHERE nRegionID = @nRegionID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'region updated', @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_HouseMaintance_nUpdateBuilding
	@nBuildingID int,
	@nRegionID int,
	@dtLiveInTime datetime,
	@sProjectName nvarchar(200),
	@sRegionName nvarchar(200),
	@sBuildingName nvarchar(200),
	@sBuildingCode nvarchar(200),
	@sContractBuildingNo nvarchar(200),
	@dtStartTime datetime,
	@dtFinishTime datetime,
	@sReportNo nvarchar(200),
	@dlBuildArea decimal(18,4),
	@dlUseArea decimal(18,4),
	@dlGreenArea decimal(18,4),
	@nFloorNumber int,
	@nSubFloorNumber int,
	@nHouseNumber int,
	@dlPriceExpected decimal(18,4),
	@sSurfacePicture nvarchar(200),
	@sPlanePicture nvarchar(200),
	@sDevelopCompany nvarchar(200),
	@sDescription nvarchar(200),
	@dtBeginSaleDate datetime,
	@sBuildPlanAreaCode nvarchar(200),
	@sBuildType nvarchar(200),
	@dlFloorHight decimal(18,4),
	@dlBuildingHight decimal(18,4),
	@nProjectID int,
	@nPeriodID int,
	@sPeriodName nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE Buildings SET
		nRegionID = @nRegionID,
		dtLiveInTime = @dtLiveInTime,
		sProjectName = @sProjectName,
		sRegionName = @sRegionName,
		sBuildingName = @sBuildingName,
		sBuildingCode = @sBuildingCode,
		sContractBuildingNo = @sContractBuildingNo,
		dtStartTime = @dtStartTime,
		dtFinishTime = @dtFinishTime,
		sReportNo = @sReportNo,
		dlBuildArea = @dlBuildArea,
		dlUseArea = @dlUseArea,
		dlGreenArea = @dlGreenArea,
		nFloorNumber = @nFloorNumber,
		nSubFloorNumber = @nSubFloorNumber,
		nHouseNumber = @nHouseNumber,
		dlPriceExpected = @dlPriceExpected,
		sSurfacePicture = @sSurfacePicture,
		sPlanePicture = @sPlanePicture,
		sDevelopCompany = @sDevelopCompany,
		sDescription = @sDescription,
		dtBeginSaleDate = @dtBeginSaleDate,
		sBuildPlanAreaCode = @sBuildPlanAreaCode,
		sBuildType = @sBuildType,
		dlFloorHight = @dlFloorHight,
		dlBuildingHight = @dlBuildingHight,
		nProjectID = @nProjectID,
		nPeriodID = @nPeriodID,
		sPeriodName = @sPeriodName
		WHERE nBuildingID = @nBuildingID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	UPDATE Houses SET sBuildingName = @sBuildingName WHERE nBuildingID = @nBuildingID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'building updated', @nSystemOperateID);
	RETURN 0;
GO

-- Returns the new building's id.
CREATE PROCEDURE sp_HouseMaintance_nInsertBuilding
	@nBuildingID int,
	@nRegionID int,
	@dtLiveInTime datetime,
	@sProjectName nvarchar(200),
	@sRegionName nvarchar(200),
	@sBuildingName nvarchar(200),
	@sBuildingCode nvarchar(200),
	@sContractBuildingNo nvarchar(200),
	@dtStartTime datetime,
	@dtFinishTime datetime,
	@sReportNo nvarchar(200),
	@dlBuildArea decimal(18,4),
	@dlUseArea decimal(18,4),
	@dlGreenArea decimal(18,4),
	@nFloorNumber int,
	@nSubFloorNumber int,
	@nHouseNumber int,
	@dlPriceExpected decimal(18,4),
	@sSurfacePicture nvarchar(200),
	@sPlanePicture nvarchar(200),
	@sDevelopCompany nvarchar(200),
	@sDescription nvarchar(200),
	@dtBeginSaleDate datetime,
	@sBuildPlanAreaCode nvarchar(200),
	@sBuildType nvarchar(200),
	@dlFloorHight decimal(18,4),
	@dlBuildingHight decimal(18,4),
	@nProjectID int,
	@nPeriodID int,
	@sPeriodName nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	INSERT INTO Buildings (nRegionID, dtLiveInTime, sProjectName, sRegionName, sBuildingName, sBuildingCode, sContractBuildingNo, dtStartTime, dtFinishTime, sReportNo, dlBuildArea, dlUseArea, dlGreenArea, nFloorNumber, nSubFloorNumber, nHouseNumber, dlPriceExpected, sSurfacePicture, sPlanePicture, sDevelopCompany, sDescription, dtBeginSaleDate, sBuildPlanAreaCode, sBuildType, dlFloorHight, dlBuildingHight, nProjectID, nPeriodID, sPeriodName)
		VALUES (@nRegionID, @dtLiveInTime, @sProjectName, @sRegionName, @sBuildingName, @sBuildingCode, @sContractBuildingNo, @dtStartTime, @dtFinishTime, @sReportNo, @dlBuildArea, @dlUseArea, @dlGreenArea, @nFloorNumber, @nSubFloorNumber, @nHouseNumber, @dlPriceExpected, @sSurfacePicture, @sPlanePicture, @sDevelopCompany, @sDescription, @dtBeginSaleDate, @sBuildPlanAreaCode, @sBuildType, @dlFloorHight, @dlBuildingHight, @nProjectID, @nPeriodID, @sPeriodName);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'building added', @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_HouseMaintance_nDeleteBuilding
	@nBuildingID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DELETE FROM Buildings WHERE nBuildingID = @nBuildingID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'building deleted', @nSystemOperateID);
	RETURN 0;
GO

-- ---------- Parkings ----------

-- The parkings of a project (nType 1), region (2) or building (3) for the building control, one
-- "nParkingID,sparkingCode,nSaleStatusID,sBackGroundColor;" each.
CREATE PROCEDURE sp_Parkings_sGetParkingInfo
	@nEntityID int,
	@nType int,
	@nStatusType int
AS
	SELECT (SELECT CAST(p.nParkingID AS nvarchar(20)) + ',' + ISNULL(p.sparkingCode, '') + ','
			+ CAST(ISNULL(p.nSaleStatusID, 0) AS nvarchar(20)) + ',' + ISNULL(s.sBackGroundColor, '') + ';'
		FROM Parkings p
		LEFT JOIN SaleStatus s ON s.nSaleStatusID = p.nSaleStatusID
		WHERE p.nAllotTypeID = @nType
			AND ((@nType = 1 AND p.nProjectID = @nEntityID) OR (@nType = 2 AND p.nRegionID = @nEntityID) OR (@nType = 3 AND p.nBuildingID = @nEntityID))
		ORDER BY p.sparkingCode
		FOR XML PATH(''), TYPE).value('.', 'nvarchar(max)') AS sParkingInfo;
GO

-- After a step of a parking contract's sale process is done: the parking takes the status of the furthest finished step.
CREATE PROCEDURE sp_Parkings_nModifyParkingStatusbyContract
	@ContractID int
AS
	SET NOCOUNT ON;
	DECLARE @nParkingID int, @nStatus int;
	SELECT @nParkingID = nParkingID FROM ParkingContracts WHERE nParkingContractID = @ContractID;
	IF @nParkingID IS NULL
		RETURN -1;
	SELECT TOP 1 @nStatus = nHouseStatus FROM ProcessEntry
		WHERE nContractID = @ContractID AND nCompleteStatus = 1 AND ISNULL(nHouseStatus, 0) > 0 AND nProductType = 2
		ORDER BY nProcessEntryID DESC;
	IF @nStatus IS NOT NULL
		UPDATE Parkings SET nSaleStatusID = @nStatus,
			sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = @nStatus)
			WHERE nParkingID = @nParkingID;
	RETURN 0;
GO

-- Locking a parking (status 2) that is locked already returns -10021, which the subscribe pages test.
CREATE PROCEDURE sp_Parkings_nModifyParkingStatus
	@ParkingID int,
	@nSaleStatusID int
AS
	SET NOCOUNT ON;
	UPDATE Parkings SET nSaleStatusID = @nSaleStatusID,
		sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = @nSaleStatusID)
		WHERE nParkingID = @ParkingID AND NOT (@nSaleStatusID = 2 AND ISNULL(nSaleStatusID, 0) = 2);
	IF @@ROWCOUNT = 0
	BEGIN
		IF EXISTS (SELECT 1 FROM Parkings WHERE nParkingID = @ParkingID)
			RETURN -10021;
		RETURN -1;
	END
	RETURN 0;
GO

-- ---------- Parking (ParkingMng) ----------

-- The parking is known by nParkingID (ParkingMng passes it beside the detail).
CREATE PROCEDURE sp_Parking_nUpdateParking
	@nParkingID int,
	@sparkingCode nvarchar(200),
	@sParkingTypeName nvarchar(200),
	@dlArea decimal(18,4),
	@dlUnitPrice decimal(18,4),
	@dlTotalPrices decimal(18,4),
	@sSaleStatusDesc nvarchar(200),
	@nSaleStatusID int,
	@nAllotTypeID int,
	@nRegionID int,
	@nBuildingID int,
	@sProjectName nvarchar(200),
	@sRegionName nvarchar(200),
	@sBuildingName nvarchar(200),
	@nParkingTypeID int,
	@sParkingVerificationCode nvarchar(200),
	@sParkingVerificationName nvarchar(200),
	@sCurrencySystem nvarchar(200),
	@sDescription nvarchar(200),
	@nProjectID int,
	@nKindID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE Parkings SET
		sparkingCode = @sparkingCode,
		sParkingTypeName = @sParkingTypeName,
		dlArea = @dlArea,
		dlUnitPrice = @dlUnitPrice,
		dlTotalPrices = @dlTotalPrices,
		sSaleStatusDesc = @sSaleStatusDesc,
		nSaleStatusID = @nSaleStatusID,
		nAllotTypeID = @nAllotTypeID,
		nRegionID = @nRegionID,
		nBuildingID = @nBuildingID,
		sProjectName = @sProjectName,
		sRegionName = @sRegionName,
		sBuildingName = @sBuildingName,
		nParkingTypeID = @nParkingTypeID,
		sParkingVerificationCode = @sParkingVerificationCode,
		sParkingVerificationName = @sParkingVerificationName,
		sCurrencySystem = @sCurrencySystem,
		sDescription = @sDescription,
		nProjectID = @nProjectID,
		nKindID = @nKindID
		WHERE nParkingID = @nParkingID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'parking updated', @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Parking_nDeleteParking
	@nParkingID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DELETE FROM Parkings WHERE nParkingID = @nParkingID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'parking deleted', @nSystemOperateID);
	RETURN 0;
GO

-- Creates the parkings sPrefix + nStartCode .. sPrefix + nEndCode of a project (nControlType 1), region (2)
-- or building (3) of the operator's project, for sale.
CREATE PROCEDURE sp_Parking_nAutoCreateParking
	@nEntityID int,
	@nControlType int,
	@sPrefix nvarchar(200),
	@nStartCode int,
	@nEndCode int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DECLARE @nRegionID int, @nBuildingID int, @sRegionName nvarchar(200), @sBuildingName nvarchar(200), @sProjectName nvarchar(200), @n int;
	IF @nControlType = 2
		SELECT @nRegionID = nRegionID, @sRegionName = sRegionName FROM BuildingRegions WHERE nRegionID = @nEntityID;
	IF @nControlType = 3
		SELECT @nBuildingID = nBuildingID, @nRegionID = nRegionID, @sRegionName = sRegionName, @sBuildingName = sBuildingName
			FROM Buildings WHERE nBuildingID = @nEntityID;
	SELECT @sProjectName = sProjectName FROM RealtyProjects WHERE nProjectID = @nProjectID;
	SET @n = @nStartCode;
	WHILE @n <= @nEndCode
	BEGIN
		INSERT INTO Parkings (sparkingCode, nAllotTypeID, nProjectID, nRegionID, nBuildingID, sProjectName, sRegionName, sBuildingName,
				nSaleStatusID, sSaleStatusDesc, nKindID)
			VALUES (ISNULL(@sPrefix, '') + CAST(@n AS nvarchar(20)), @nControlType, @nProjectID, @nRegionID, @nBuildingID,
				@sProjectName, @sRegionName, @sBuildingName, 1, (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 1), 1);
		SET @n = @n + 1;
	END
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'parkings created', @nSystemOperateID);
	RETURN 0;
GO

-- Returns the new row's id.
CREATE PROCEDURE sp_Parking2Customer_nInsertParking2Customer
	@nCustomerID int,
	@dtCreateTime datetime,
	@dtUpdateTime datetime,
	@nActivityStatus int,
	@nParkingContractID int,
	@nParkingID int,
	@nProjectID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	INSERT INTO Parking2Customer (nCustomerID, dtCreateTime, dtUpdateTime, nActivityStatus, nParkingContractID, nParkingID, nProjectID)
		VALUES (@nCustomerID, @dtCreateTime, @dtUpdateTime, @nActivityStatus, @nParkingContractID, @nParkingID, @nProjectID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'parking customer added', @nSystemOperateID);
	RETURN @nNewID;
GO

-- Returns the new parking contract's id.
CREATE PROCEDURE sp_ParkingContract_nInsertParikingContract
	@dtGiveParkingTime datetime,
	@dlUnitPriceManagement decimal(18,4),
	@sSalesCertificateNo nvarchar(200),
	@sPayBank nvarchar(200),
	@sPayBankAccount nvarchar(200),
	@sArbitrationMethod nvarchar(200),
	@sNotarialState nvarchar(200),
	@sExportCertificateNo nvarchar(200),
	@sContact nvarchar(200),
	@sParkingCode nvarchar(200),
	@dlSalePrice decimal(18,4),
	@nJoinHouseContract int,
	@dtSalesTime datetime,
	@sCustomerName nvarchar(200),
	@sPaymentMethod nvarchar(200),
	@dlSaleUnitPrice decimal(18,4),
	@dlDiscount decimal(18,4),
	@sCurrencySystemCode nvarchar(200),
	@sSales nvarchar(200),
	@dlTakeMoney decimal(18,4),
	@dlTakeRatio decimal(18,4),
	@nParkingContractID int,
	@nContractID int,
	@dlParkingArea decimal(18,4),
	@nParkingID int,
	@nPaymentTemplateID int,
	@nActivityStatus int,
	@nOldParkingContractID int,
	@nProjectID int,
	@nHistoryStatus int,
	@dtContractTime datetime,
	@nUserID int,
	@dlFirstMoney decimal(18,4),
	@dlParkingTotalPrice decimal(18,4),
	@nHouseID int,
	@sRemark nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	INSERT INTO ParkingContracts (dtGiveParkingTime, dlUnitPriceManagement, sSalesCertificateNo, sPayBank, sPayBankAccount, sArbitrationMethod, sNotarialState, sExportCertificateNo, sContact, sParkingCode, dlSalePrice, nJoinHouseContract, dtSalesTime, sCustomerName, sPaymentMethod, dlSaleUnitPrice, dlDiscount, sCurrencySystemCode, sSales, dlTakeMoney, dlTakeRatio, nContractID, dlParkingArea, nParkingID, nPaymentTemplateID, nActivityStatus, nOldParkingContractID, nProjectID, nHistoryStatus, dtContractTime, nUserID, dlFirstMoney, dlParkingTotalPrice, nHouseID, sRemark)
		VALUES (@dtGiveParkingTime, @dlUnitPriceManagement, @sSalesCertificateNo, @sPayBank, @sPayBankAccount, @sArbitrationMethod, @sNotarialState, @sExportCertificateNo, @sContact, @sParkingCode, @dlSalePrice, @nJoinHouseContract, @dtSalesTime, @sCustomerName, @sPaymentMethod, @dlSaleUnitPrice, @dlDiscount, @sCurrencySystemCode, @sSales, @dlTakeMoney, @dlTakeRatio, @nContractID, @dlParkingArea, @nParkingID, @nPaymentTemplateID, @nActivityStatus, @nOldParkingContractID, @nProjectID, @nHistoryStatus, @dtContractTime, @nUserID, @dlFirstMoney, @dlParkingTotalPrice, @nHouseID, @sRemark);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'parking contract added', @nSystemOperateID);
	RETURN @nNewID;
GO

-- ---------- Discounts ----------
-- A sale discount is known by nDiscountID, its link to an entity by nID and an identity discount by nDiscountID
-- (the columns that the pages and the *DB classes read); an insert sets them to the new row's key.

CREATE PROCEDURE sp_Discount_nInsertDiscount2Entity
	@nDiscountEntityID int,
	@dtCreateDate datetime,
	@nDiscountEntityTypeID int,
	@nSaleDiscountID int,
	@sDiscountEntityName nvarchar(200),
	@sDiscountEntityTypeName nvarchar(200),
	@nUserID int,
	@sUserName nvarchar(200),
	@nID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	INSERT INTO SaleDiscount2Entity (nDiscountEntityID, dtCreateDate, nDiscountEntityTypeID, nSaleDiscountID, sDiscountEntityName, sDiscountEntityTypeName, nUserID, sUserName)
		VALUES (@nDiscountEntityID, @dtCreateDate, @nDiscountEntityTypeID, @nSaleDiscountID, @sDiscountEntityName, @sDiscountEntityTypeName, @nUserID, @sUserName);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE SaleDiscount2Entity SET nID = @nNewID WHERE nSaleDiscount2EntityID = @nNewID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'discount entity added', @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Discount_nDeleteSaleDiscount2Entity
	@nID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DELETE FROM SaleDiscount2Entity WHERE nID = @nID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'discount entity deleted', @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Discount_nInsertSaleDiscount
	@dlDiscount decimal(18,4),
	@dtCreateDate datetime,
	@dtStartTime datetime,
	@dtFinishTime datetime,
	@nInUse int,
	@nMarkingActivityID int,
	@nProjectID int,
	@nType int,
	@sDiscountName nvarchar(200),
	@sReason nvarchar(200),
	@sRemark nvarchar(200),
	@sCreator nvarchar(200),
	@nDiscountID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	INSERT INTO SaleDiscount (dlDiscount, dtCreateDate, dtStartTime, dtFinishTime, nInUse, nMarkingActivityID, nProjectID, nType, sDiscountName, sReason, sRemark, sCreator)
		VALUES (@dlDiscount, @dtCreateDate, @dtStartTime, @dtFinishTime, @nInUse, @nMarkingActivityID, @nProjectID, @nType, @sDiscountName, @sReason, @sRemark, @sCreator);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE SaleDiscount SET nDiscountID = @nNewID WHERE nSaleDiscountID = @nNewID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'sale discount added', @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Discount_nUpdateSaleDiscount
	@dlDiscount decimal(18,4),
	@dtCreateDate datetime,
	@dtStartTime datetime,
	@dtFinishTime datetime,
	@nInUse int,
	@nMarkingActivityID int,
	@nProjectID int,
	@nType int,
	@sDiscountName nvarchar(200),
	@sReason nvarchar(200),
	@sRemark nvarchar(200),
	@sCreator nvarchar(200),
	@nDiscountID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE SaleDiscount SET
		dlDiscount = @dlDiscount,
		dtCreateDate = @dtCreateDate,
		dtStartTime = @dtStartTime,
		dtFinishTime = @dtFinishTime,
		nInUse = @nInUse,
		nMarkingActivityID = @nMarkingActivityID,
		nProjectID = @nProjectID,
		nType = @nType,
		sDiscountName = @sDiscountName,
		sReason = @sReason,
		sRemark = @sRemark,
		sCreator = @sCreator
		WHERE nDiscountID = @nDiscountID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'sale discount updated', @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Discount_nDeleteSaleDiscount
	@nDiscountID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DELETE FROM SaleDiscount WHERE nDiscountID = @nDiscountID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'sale discount deleted', @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Discount_nInsertIdentityDiscount
	@nDiscountID int,
	@sDiscountName nvarchar(200),
	@nIdentityTypeID int,
	@dlDiscount decimal(18,4),
	@dtCreateDate datetime,
	@nRelationEntityType int,
	@nRelationEntityID int,
	@sCreator nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	INSERT INTO IdentityDiscount (sDiscountName, nIdentityTypeID, dlDiscount, dtCreateDate, nRelationEntityType, nRelationEntityID, sCreator)
		VALUES (@sDiscountName, @nIdentityTypeID, @dlDiscount, @dtCreateDate, @nRelationEntityType, @nRelationEntityID, @sCreator);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE IdentityDiscount SET nDiscountID = @nNewID WHERE nIdentityDiscountID = @nNewID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'identity discount added', @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Discount_nUpdateIdentityDiscount
	@nDiscountID int,
	@sDiscountName nvarchar(200),
	@nIdentityTypeID int,
	@dlDiscount decimal(18,4),
	@dtCreateDate datetime,
	@nRelationEntityType int,
	@nRelationEntityID int,
	@sCreator nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE IdentityDiscount SET
		sDiscountName = @sDiscountName,
		nIdentityTypeID = @nIdentityTypeID,
		dlDiscount = @dlDiscount,
		dtCreateDate = @dtCreateDate,
		nRelationEntityType = @nRelationEntityType,
		nRelationEntityID = @nRelationEntityID,
		sCreator = @sCreator
		WHERE nDiscountID = @nDiscountID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'identity discount updated', @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Discount_nDeleteIdentityDiscount
	@nDiscountID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DELETE FROM IdentityDiscount WHERE nDiscountID = @nDiscountID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'identity discount deleted', @nSystemOperateID);
	RETURN 0;
GO

-- The discounts (in percent) that a customer gets on a house with a payment template: the sale discounts of the
-- house's project in use today whose entities allow it (for each kind of entity a discount names - payment
-- template 1, house 2, customer identity 3, customer 5 to 8 - one must be this one), and the identity discounts of
-- the customer's identity in the project (relation 2) or its company (relation 1).
CREATE PROCEDURE sp_SaleDiscount_rGetDiscountExpressionTable
	@nCustomerID int,
	@nHouseID int,
	@nPaymentTemplateID int
AS
	SET NOCOUNT ON;
	DECLARE @nProjectID int, @nCompanyID int, @nIdentityTypeID int, @dtToday datetime;
	SET @dtToday = CONVERT(datetime, CONVERT(varchar(10), GETDATE(), 120), 120);
	SELECT @nProjectID = nProjectID FROM Houses WHERE nHouseID = @nHouseID;
	SELECT TOP 1 @nCompanyID = nCompanyID FROM RealtyProjects WHERE nProjectID = @nProjectID;
	SELECT @nIdentityTypeID = nIdentityTypeID FROM Customers WHERE nCustomerID = @nCustomerID;
	SELECT CAST(d.dlDiscount * 100 AS decimal(18,2)) AS Discount, d.sDiscountName AS DiscountName
	FROM SaleDiscount d
	WHERE d.nInUse = 1 AND d.nProjectID = @nProjectID
		AND (d.dtStartTime IS NULL OR d.dtStartTime <= @dtToday) AND (d.dtFinishTime IS NULL OR d.dtFinishTime >= @dtToday)
		AND NOT EXISTS (SELECT 1 FROM SaleDiscount2Entity e WHERE e.nSaleDiscountID = d.nDiscountID
			AND NOT EXISTS (SELECT 1 FROM SaleDiscount2Entity m WHERE m.nSaleDiscountID = d.nDiscountID
				AND (CASE WHEN m.nDiscountEntityTypeID BETWEEN 5 AND 8 THEN 5 ELSE m.nDiscountEntityTypeID END)
					= (CASE WHEN e.nDiscountEntityTypeID BETWEEN 5 AND 8 THEN 5 ELSE e.nDiscountEntityTypeID END)
				AND ((m.nDiscountEntityTypeID = 1 AND m.nDiscountEntityID = @nPaymentTemplateID)
					OR (m.nDiscountEntityTypeID = 2 AND m.nDiscountEntityID = @nHouseID)
					OR (m.nDiscountEntityTypeID = 3 AND m.nDiscountEntityID = @nIdentityTypeID)
					OR (m.nDiscountEntityTypeID BETWEEN 5 AND 8 AND m.nDiscountEntityID = @nCustomerID))))
	UNION ALL
	SELECT CAST(i.dlDiscount * 100 AS decimal(18,2)), i.sDiscountName
	FROM IdentityDiscount i
	WHERE i.nIdentityTypeID = @nIdentityTypeID
		AND ((i.nRelationEntityType = 2 AND i.nRelationEntityID = @nProjectID) OR (i.nRelationEntityType = 1 AND i.nRelationEntityID = @nCompanyID));
GO

-- ---------- Fix prices: factor groups, factors, plans, trial prices ----------
-- A plan (FixPricePlanMaster, nAllotEntityType 5: a building) has factors of four kinds, each row with its plan in
-- nFixPriceID and its mode in nSetMode (2: percent of the base price, 1: a price difference). The pages keep a value
-- left as "-" as -1E-09 or -1E-05, so the values have room for them; such a value counts for nothing.
-- nComputeFixPrice writes one FixPriceTrial row per house of the plan's building.

-- The price-factor groups the price page links to, by id: 1 floor, 2 house type, 3 house, 4 garden, 5 house, 6 house.
CREATE TABLE FixPriceFactorGroup (
	nFixPriceFactorGroupID int IDENTITY(1,1) PRIMARY KEY,
	sFixPriceFactorGroupName nvarchar(200) NULL
);
GO
INSERT INTO FixPriceFactorGroup (sFixPriceFactorGroupName) VALUES (N'楼层');
INSERT INTO FixPriceFactorGroup (sFixPriceFactorGroupName) VALUES (N'户型');
INSERT INTO FixPriceFactorGroup (sFixPriceFactorGroupName) VALUES (N'房间');
INSERT INTO FixPriceFactorGroup (sFixPriceFactorGroupName) VALUES (N'景观');
INSERT INTO FixPriceFactorGroup (sFixPriceFactorGroupName) VALUES (N'房间');
INSERT INTO FixPriceFactorGroup (sFixPriceFactorGroupName) VALUES (N'房间');
GO

CREATE TABLE FloorFactor (
	nFloorFactorID int IDENTITY(1,1) PRIMARY KEY,
	sFloorGroupName nvarchar(200) NULL,
	sFloorNo nvarchar(200) NULL,
	dlDiffPriceValue decimal(28,10) NULL,
	nFixPriceID int NULL,
	nSetMode int NULL
);
GO

CREATE TABLE HouseTypeFactor (
	nHouseTypeFactorID int IDENTITY(1,1) PRIMARY KEY,
	nHouseTypeID int NULL,
	sHouseTypeName nvarchar(200) NULL,
	dlDiffPriceValue decimal(28,10) NULL,
	nFixPriceID int NULL,
	nSetMode int NULL
);
GO

CREATE TABLE GradenFactor (
	nGradenFactorID int IDENTITY(1,1) PRIMARY KEY,
	nFactorTypeID int NULL,
	nElementValueOrder int NULL,
	sElementValueName nvarchar(200) NULL,
	dlDiffPriceValue decimal(28,10) NULL,
	nFixPriceID int NULL,
	nSetMode int NULL
);
GO

CREATE TABLE HouseFactor (
	nHouseFactorID int IDENTITY(1,1) PRIMARY KEY,
	dlDiffPriceValue decimal(28,10) NULL,
	nFactorID int NULL,
	nFixPriceGroupID int NULL,
	nFixPriceID int NULL,
	nSetMode int NULL,
	sElementGroupName nvarchar(200) NULL,
	sElementValue nvarchar(200) NULL,
	sElementValueName nvarchar(200) NULL,
	sFactorName nvarchar(200) NULL
);
GO

-- HousePricePlanMain reads a house's trial price by plan and house.
ALTER TABLE FixPriceTrial ADD nFixPricePlanMasterID int NULL;
ALTER TABLE FixPriceTrial ADD nHouseID int NULL;
GO

CREATE PROCEDURE sp_ProductFixPrice_rGetFactorGroup
	@nProjectID int
AS
	SELECT nFixPriceFactorGroupID, sFixPriceFactorGroupName FROM FixPriceFactorGroup ORDER BY nFixPriceFactorGroupID;
GO

-- The floor factors of the building's last plan that has them; else one per unit (group) and floor of its houses.
CREATE PROCEDURE sp_ProductFixPrice_rGetFloorFactor
	@nProjectID int,
	@nBuildingID int
AS
	SET NOCOUNT ON;
	DECLARE @nPlanID int;
	SELECT @nPlanID = MAX(p.nFixPricePlanMasterID) FROM FixPricePlanMaster p
		WHERE p.nAllotEntityType = 5 AND p.nAllotEntityID = @nBuildingID
			AND EXISTS (SELECT 1 FROM FloorFactor f WHERE f.nFixPriceID = p.nFixPricePlanMasterID);
	IF @nPlanID IS NOT NULL
		SELECT sFloorGroupName, sFloorNo, dlDiffPriceValue, nFixPriceID, nSetMode FROM FloorFactor
			WHERE nFixPriceID = @nPlanID ORDER BY nFloorFactorID;
	ELSE
		SELECT ISNULL(sUnitName, '') AS sFloorGroupName, CAST(nFloorNo AS nvarchar(20)) AS sFloorNo,
				CAST(0 AS decimal(28,10)) AS dlDiffPriceValue, 0 AS nFixPriceID, 2 AS nSetMode
			FROM Houses WHERE nBuildingID = @nBuildingID AND nFloorNo IS NOT NULL
			GROUP BY nUnitSN, sUnitName, nFloorNo ORDER BY nUnitSN, nFloorNo;
GO

-- The house-type factors of the building's last plan that has them; else one per house type of its houses.
CREATE PROCEDURE sp_ProductFixPrice_rGetHouseTypeFactor
	@nProjectID int,
	@nBuildingID int
AS
	SET NOCOUNT ON;
	DECLARE @nPlanID int;
	SELECT @nPlanID = MAX(p.nFixPricePlanMasterID) FROM FixPricePlanMaster p
		WHERE p.nAllotEntityType = 5 AND p.nAllotEntityID = @nBuildingID
			AND EXISTS (SELECT 1 FROM HouseTypeFactor f WHERE f.nFixPriceID = p.nFixPricePlanMasterID);
	IF @nPlanID IS NOT NULL
		SELECT nHouseTypeID, sHouseTypeName, dlDiffPriceValue, nFixPriceID, nSetMode FROM HouseTypeFactor
			WHERE nFixPriceID = @nPlanID ORDER BY nHouseTypeFactorID;
	ELSE
		SELECT h.nHouseTypeID, MAX(ISNULL(t.sHouseTypeName, h.sHouseTypeName)) AS sHouseTypeName,
				CAST(0 AS decimal(28,10)) AS dlDiffPriceValue, 0 AS nFixPriceID, 2 AS nSetMode
			FROM Houses h LEFT JOIN HouseTypes t ON t.nHouseTypeID = h.nHouseTypeID
			WHERE h.nBuildingID = @nBuildingID AND h.nHouseTypeID IS NOT NULL
			GROUP BY h.nHouseTypeID ORDER BY h.nHouseTypeID;
GO

-- The garden factors of the building's last plan that has them, else of the project's last plan that has them.
CREATE PROCEDURE sp_ProductFixPrice_rGetGradenFactor
	@nProjectID int,
	@nBuildingID int
AS
	SET NOCOUNT ON;
	DECLARE @nPlanID int;
	SELECT @nPlanID = MAX(p.nFixPricePlanMasterID) FROM FixPricePlanMaster p
		WHERE p.nAllotEntityType = 5 AND p.nAllotEntityID = @nBuildingID
			AND EXISTS (SELECT 1 FROM GradenFactor f WHERE f.nFixPriceID = p.nFixPricePlanMasterID);
	IF @nPlanID IS NULL
		SELECT @nPlanID = MAX(p.nFixPricePlanMasterID) FROM FixPricePlanMaster p
			WHERE p.nProjectID = @nProjectID AND EXISTS (SELECT 1 FROM GradenFactor f WHERE f.nFixPriceID = p.nFixPricePlanMasterID);
	SELECT nFactorTypeID, nElementValueOrder, sElementValueName, dlDiffPriceValue, nFixPriceID, nSetMode FROM GradenFactor
		WHERE nFixPriceID = @nPlanID ORDER BY nFactorTypeID, nElementValueOrder;
GO

-- The house factors of group nFixPriceFactorGroupID of the building's last plan that has them; else one per house
-- of the building (the element value is the house's id).
CREATE PROCEDURE sp_ProductFixPrice_rGetHouseFactor
	@nProjectID int,
	@nBuildingID int,
	@nFixPriceFactorGroupID int
AS
	SET NOCOUNT ON;
	DECLARE @nPlanID int;
	SELECT @nPlanID = MAX(p.nFixPricePlanMasterID) FROM FixPricePlanMaster p
		WHERE p.nAllotEntityType = 5 AND p.nAllotEntityID = @nBuildingID
			AND EXISTS (SELECT 1 FROM HouseFactor f WHERE f.nFixPriceID = p.nFixPricePlanMasterID AND f.nFixPriceGroupID = @nFixPriceFactorGroupID);
	IF @nPlanID IS NOT NULL
		SELECT dlDiffPriceValue, nFactorID, nFixPriceGroupID, nFixPriceID, nSetMode, sElementGroupName, sElementValue, sElementValueName, sFactorName
			FROM HouseFactor WHERE nFixPriceID = @nPlanID AND nFixPriceGroupID = @nFixPriceFactorGroupID ORDER BY nHouseFactorID;
	ELSE
		SELECT CAST(0 AS decimal(28,10)) AS dlDiffPriceValue, @nFixPriceFactorGroupID AS nFactorID, @nFixPriceFactorGroupID AS nFixPriceGroupID,
				0 AS nFixPriceID, 2 AS nSetMode, h.sUnitName AS sElementGroupName, CAST(h.nHouseID AS nvarchar(20)) AS sElementValue,
				h.sHouseName AS sElementValueName, g.sFixPriceFactorGroupName AS sFactorName
			FROM Houses h LEFT JOIN FixPriceFactorGroup g ON g.nFixPriceFactorGroupID = @nFixPriceFactorGroupID
			WHERE h.nBuildingID = @nBuildingID ORDER BY h.nUnitSN, h.nFloorNo, h.nHouseSN;
GO

-- Returns the new plan's id.
CREATE PROCEDURE sp_FixPricePlanMaster_nInsertFixPricePlanMaster
	@nFixPricePlanMasterID int,
	@sFixPricePlanMasterName nvarchar(200),
	@nUserID int,
	@nActivityStatus int,
	@nAllotEntityID int,
	@dlBasePrice decimal(18,4),
	@dtUpdateDate datetime,
	@nAllotEntityType int,
	@nProjectID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	INSERT INTO FixPricePlanMaster (sFixPricePlanMasterName, nUserID, nActivityStatus, nAllotEntityID, dlBasePrice, dtUpdateDate, nAllotEntityType, nProjectID)
		VALUES (@sFixPricePlanMasterName, @nUserID, @nActivityStatus, @nAllotEntityID, @dlBasePrice, @dtUpdateDate, @nAllotEntityType, @nProjectID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'fix price plan added', @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FixPricePlanMaster_nUpdateFixPricePlanMaster
	@nFixPricePlanMasterID int,
	@sFixPricePlanMasterName nvarchar(200),
	@nUserID int,
	@nActivityStatus int,
	@nAllotEntityID int,
	@dlBasePrice decimal(18,4),
	@dtUpdateDate datetime,
	@nAllotEntityType int,
	@nProjectID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE FixPricePlanMaster SET
		sFixPricePlanMasterName = @sFixPricePlanMasterName,
		nUserID = @nUserID,
		nActivityStatus = @nActivityStatus,
		nAllotEntityID = @nAllotEntityID,
		dlBasePrice = @dlBasePrice,
		dtUpdateDate = @dtUpdateDate,
		nAllotEntityType = @nAllotEntityType,
		nProjectID = @nProjectID
		WHERE nFixPricePlanMasterID = @nFixPricePlanMasterID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'fix price plan updated', @nSystemOperateID);
	RETURN 0;
GO

-- Status -1 trial, 1 saved, 2 applied: applying a plan gives its houses their trial prices.
CREATE PROCEDURE sp_FixPricePlanMaster_nModifyFixPricePlanStatus
	@nFixPricePlanID int,
	@iActivityStatus int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE FixPricePlanMaster SET nActivityStatus = @iActivityStatus, dtUpdateDate = GETDATE() WHERE nFixPricePlanMasterID = @nFixPricePlanID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	IF @iActivityStatus = 2
		UPDATE Houses SET dlUnitPrice = ISNULL(t.dlBasePrice, 0) + ISNULL(t.dlIncrement, 0), dlTotalPrices = t.dlTotalPrice
			FROM Houses JOIN FixPriceTrial t ON t.nHouseID = Houses.nHouseID
			WHERE t.nFixPricePlanMasterID = @nFixPricePlanID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'fix price plan status changed', @nSystemOperateID);
	RETURN 0;
GO

-- Saves a trial plan under its name (HousePricePreview).
CREATE PROCEDURE sp_ProductFixPrice_nSaveFixPricePlan
	@nTabNo int,
	@sFixPricePlan nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE FixPricePlanMaster SET sFixPricePlanMasterName = @sFixPricePlan, nActivityStatus = 1, dtUpdateDate = GETDATE()
		WHERE nFixPricePlanMasterID = @nTabNo;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'fix price plan saved', @nSystemOperateID);
	RETURN 0;
GO

-- The trial prices of a plan: per house of its building, the base price plus the increments of the factors that
-- match the house (floor: its floor, in its unit's group or a group without name; house type: its type; house: its id).
-- Returns the houses priced.
CREATE PROCEDURE sp_ProductFixPrice_nComputeFixPrice
	@nInsertResult int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	DECLARE @nBuildingID int, @dlBasePrice decimal(18,4), @n int;
	SELECT @nBuildingID = nAllotEntityID, @dlBasePrice = ISNULL(dlBasePrice, 0) FROM FixPricePlanMaster WHERE nFixPricePlanMasterID = @nInsertResult;
	IF @nBuildingID IS NULL
		RETURN -1;
	DELETE FROM FixPriceTrial WHERE nFixPricePlanMasterID = @nInsertResult;
	INSERT INTO FixPriceTrial (nFixPricePlanMasterID, nHouseID, dlBasePrice, dlIncrement, dlBuildArea, dlTotalPrice)
	SELECT @nInsertResult, x.nHouseID, @dlBasePrice, x.dlIncrement, x.dlBuildArea, (@dlBasePrice + x.dlIncrement) * x.dlBuildArea
	FROM (SELECT h.nHouseID, ISNULL(h.dlBuildArea, 0) AS dlBuildArea,
			ISNULL((SELECT SUM(CASE WHEN f.nSetMode = 1 THEN f.dlDiffPriceValue ELSE @dlBasePrice * f.dlDiffPriceValue / 100 END)
				FROM FloorFactor f WHERE f.nFixPriceID = @nInsertResult AND f.dlDiffPriceValue NOT IN (-0.000000001, -0.00001)
					AND f.sFloorNo = CAST(h.nFloorNo AS nvarchar(20)) AND (ISNULL(f.sFloorGroupName, '') = '' OR f.sFloorGroupName = h.sUnitName)), 0)
			+ ISNULL((SELECT SUM(CASE WHEN f.nSetMode = 1 THEN f.dlDiffPriceValue ELSE @dlBasePrice * f.dlDiffPriceValue / 100 END)
				FROM HouseTypeFactor f WHERE f.nFixPriceID = @nInsertResult AND f.dlDiffPriceValue NOT IN (-0.000000001, -0.00001)
					AND f.nHouseTypeID = h.nHouseTypeID), 0)
			+ ISNULL((SELECT SUM(CASE WHEN f.nSetMode = 1 THEN f.dlDiffPriceValue ELSE @dlBasePrice * f.dlDiffPriceValue / 100 END)
				FROM HouseFactor f WHERE f.nFixPriceID = @nInsertResult AND f.dlDiffPriceValue NOT IN (-0.000000001, -0.00001)
					AND f.sElementValue = CAST(h.nHouseID AS nvarchar(20))), 0) AS dlIncrement
		FROM Houses h WHERE h.nBuildingID = @nBuildingID) x;
	SET @n = @@ROWCOUNT;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'fix price computed', @nSystemOperateID);
	RETURN @n;
GO

-- The houses of a plan's trial among the chosen houses.
CREATE PROCEDURE sp_ProductFixPrice_nGetThisTimesProductCount
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nFixPricePlanID int
AS
	SELECT COUNT(*) FROM FixPriceTrial t JOIN Houses h ON h.nHouseID = t.nHouseID
	WHERE t.nFixPricePlanMasterID = @nFixPricePlanID
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID) AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID) AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID) AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID);
GO

-- Their build area.
CREATE PROCEDURE sp_ProductFixPrice_dlGetThisTimesProductArea
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nFixPricePlanID int
AS
	SELECT ISNULL(SUM(t.dlBuildArea), 0) FROM FixPriceTrial t JOIN Houses h ON h.nHouseID = t.nHouseID
	WHERE t.nFixPricePlanMasterID = @nFixPricePlanID
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID) AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID) AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID) AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID);
GO

-- The sale amount of the chosen houses at their prices.
CREATE PROCEDURE sp_ProductFixPrice_dlForecastSaleAmount
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int
AS
	SELECT ISNULL(SUM(h.dlTotalPrices), 0) FROM Houses h
	WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID) AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID) AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID) AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID);
GO

-- The chosen houses with their prices (PriceAdjust).
CREATE PROCEDURE sp_ProductFixPrice_rGetHouseFixPrice
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int
AS
	SELECT h.nHouseID, ISNULL(h.sBuildingName, '') + ISNULL(h.sHouseName, '') AS sHouseName, h.sSaleStatusDesc,
			h.dlBuildArea, h.dlUnitPrice, h.dlTotalPrices
		FROM Houses h
		WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID) AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID) AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID) AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
		ORDER BY h.nBuildingID, h.nUnitSN, h.nFloorNo, h.nHouseSN;
GO

-- The price table of the chosen houses (HousePricePreview).
CREATE PROCEDURE sp_ProductFixPrice_rGetProductFixPriceBaseInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int
AS
	SELECT h.nHouseID, h.sBuildingName, h.sUnitName, h.sFloorName, h.sHouseNo, h.sHouseTypeName, h.dlBuildArea,
			h.dlUnitPrice, h.dlTotalPrices, h.sSaleStatusDesc
		FROM Houses h
		WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID) AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID) AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID) AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
		ORDER BY h.nBuildingID, h.nUnitSN, h.nFloorNo, h.nHouseSN;
GO

-- A plan's trial prices of the chosen houses by house type (nStartType 1), facing (2), building type (3) or build
-- area in whole square metres (4): average unit price, total amount, houses and area.
CREATE PROCEDURE sp_ProductFixPrice_rStatHousePrice
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nStartType int,
	@nFixPricePlanID int
AS
	SELECT CASE WHEN SUM(x.dlBuildArea) > 0 THEN SUM(x.dlTotalPrice) / SUM(x.dlBuildArea) ELSE 0 END AS dlAveragePrice,
			SUM(x.dlTotalPrice) AS dlTotalAmount, x.sStatItem, COUNT(*) AS nHouseCount, SUM(x.dlBuildArea) AS dlBuildArea
	FROM (SELECT ISNULL(t.dlTotalPrice, 0) AS dlTotalPrice, ISNULL(t.dlBuildArea, 0) AS dlBuildArea,
			CASE @nStartType WHEN 1 THEN ISNULL(h.sHouseTypeName, '') WHEN 2 THEN ISNULL(h.sFaceTo, '') WHEN 3 THEN ISNULL(h.sBuildType, '')
				ELSE CAST(CAST(ROUND(ISNULL(h.dlBuildArea, 0), 0) AS int) AS nvarchar(20)) END AS sStatItem
		FROM FixPriceTrial t JOIN Houses h ON h.nHouseID = t.nHouseID
		WHERE t.nFixPricePlanMasterID = @nFixPricePlanID
			AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID) AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID) AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID) AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID)) x
	GROUP BY x.sStatItem
	ORDER BY x.sStatItem;
GO

-- Adjusts the prices of the products (nProductType 1 houses, 2 parkings) in the id list whose sale status is in
-- sSaleStatusIDs (all when empty): nAdjustType 1 adds dlPrice to the unit price, 2 to the total price; the other
-- price follows from the area.
CREATE PROCEDURE sp_ProductFixPrice_nAdjustProductPrice
	@sProductIDs nvarchar(4000),
	@dlPrice decimal(18,4),
	@sSaleStatusIDs nvarchar(200),
	@nAdjustType int,
	@nProductType int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	IF @nProductType = 2
	BEGIN
		UPDATE Parkings SET
			dlUnitPrice = CASE WHEN @nAdjustType = 2 THEN CASE WHEN ISNULL(dlArea, 0) > 0 THEN (ISNULL(dlTotalPrices, 0) + @dlPrice) / dlArea ELSE dlUnitPrice END
				ELSE ISNULL(dlUnitPrice, 0) + @dlPrice END,
			dlTotalPrices = CASE WHEN @nAdjustType = 2 THEN ISNULL(dlTotalPrices, 0) + @dlPrice ELSE (ISNULL(dlUnitPrice, 0) + @dlPrice) * ISNULL(dlArea, 0) END
			WHERE ',' + @sProductIDs + ',' LIKE '%,' + CAST(nParkingID AS varchar(20)) + ',%'
				AND (ISNULL(@sSaleStatusIDs, '') = '' OR ',' + @sSaleStatusIDs + ',' LIKE '%,' + CAST(nSaleStatusID AS varchar(20)) + ',%');
	END
	ELSE
		UPDATE Houses SET
			dlUnitPrice = CASE WHEN @nAdjustType = 2 THEN CASE WHEN ISNULL(dlBuildArea, 0) > 0 THEN (ISNULL(dlTotalPrices, 0) + @dlPrice) / dlBuildArea ELSE dlUnitPrice END
				ELSE ISNULL(dlUnitPrice, 0) + @dlPrice END,
			dlTotalPrices = CASE WHEN @nAdjustType = 2 THEN ISNULL(dlTotalPrices, 0) + @dlPrice ELSE (ISNULL(dlUnitPrice, 0) + @dlPrice) * ISNULL(dlBuildArea, 0) END
			WHERE ',' + @sProductIDs + ',' LIKE '%,' + CAST(nHouseID AS varchar(20)) + ',%'
				AND (ISNULL(@sSaleStatusIDs, '') = '' OR ',' + @sSaleStatusIDs + ',' LIKE '%,' + CAST(nSaleStatusID AS varchar(20)) + ',%');
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'prices adjusted', @nSystemOperateID);
	RETURN 0;
GO

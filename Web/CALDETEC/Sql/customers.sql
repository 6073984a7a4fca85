-- The stored procedures of the customer group (customers, their events, intents, likes, relations,
-- house links) that the CALDETEC layers call, with the tables and columns they need. SQL Server (T-SQL).
-- Conventions read from the callers: an insert returns the new key, an update or delete returns 0
-- (an update keeps a column the caller leaves null, e.g. a date it did not set);
-- call events are CustomerEvents.nEventTypeID 2, visit events 3 (the report's TypeValue 2/3); a role
-- whose Roles.nSystemRole is 4 sees the whole project, any other user only the customers he handles.

-- dtContactDate: the last contact (registration, then each event); sOpportunityPhaseName: the phase
-- of his latest CustomerOpportunityPhase row (kept by the trigger below). The customer lists filter on both.
ALTER TABLE Customers ADD dtContactDate datetime NULL, sOpportunityPhaseName nvarchar(200) NOT NULL DEFAULT N'' WITH VALUES;
GO

-- nFromProjectID: the project a customer was copied from (nCustomerAttemperBetweenProject), 0 for one registered in
-- his project; the sale team's customer assignment lists the customers by it.
ALTER TABLE Customers ADD nFromProjectID int NOT NULL DEFAULT 0 WITH VALUES;
GO

CREATE TRIGGER trg_CustomerOpportunityPhase_Customers ON CustomerOpportunityPhase AFTER INSERT, UPDATE
AS
	SET NOCOUNT ON;
	UPDATE c SET sOpportunityPhaseName = ISNULL(i.sOpportunityPhaseName, N'')
	FROM Customers c JOIN inserted i ON i.nCustomerID = c.nCustomerID
	WHERE i.nCustomerOpportunityPhaseID = (SELECT MAX(x.nCustomerOpportunityPhaseID) FROM inserted x WHERE x.nCustomerID = i.nCustomerID);
GO

ALTER TABLE CustomerHistory ADD nHistoryID int NULL, nCustomerID int NULL, nUserID int NULL, dtCreateDate datetime NULL;
GO

ALTER TABLE CustomerHabit ADD nCustomerID int NULL, nID int NULL, nHabitID int NULL, sHabitName nvarchar(200) NULL;
GO

CREATE TABLE CustomerFamilyStructure (
	nCustomerFamilyStructureID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	nFamilyStructureID int NULL,
	sFamilyStructureName nvarchar(200) NULL
);
GO

CREATE TABLE CustomerPurchaseLike (
	nCustomerPurchaseLikeID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	sGroupName nvarchar(200) NULL,
	nPurchaseLikeID int NULL,
	nUserID int NULL,
	dtSignDate datetime NULL
);
GO

-- ---------- Customers (CustomersDB) ----------

-- Calls, visits and new customers of a user in a period: nStatType 2 is the month of @beginDate,
-- any other value the days from @beginDate to @endDate.
CREATE PROCEDURE sp_Customers_rStatMyCustomer
	@nUserID int,
	@nRoleID int,
	@beginDate datetime,
	@endDate datetime,
	@nStatType int,
	@nProjectID int
AS
	SET NOCOUNT ON;
	DECLARE @dtFrom datetime, @dtTo datetime, @bProject bit;
	IF @nStatType = 2
	BEGIN
		SET @dtFrom = DATEADD(month, DATEDIFF(month, 0, @beginDate), 0);
		SET @dtTo = DATEADD(month, 1, @dtFrom);
	END
	ELSE
	BEGIN
		SET @dtFrom = DATEADD(day, DATEDIFF(day, 0, @beginDate), 0);
		SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @endDate) + 1, 0);
	END
	SET @bProject = 0;
	IF EXISTS (SELECT 1 FROM Roles WHERE nRoleID = @nRoleID AND nSystemRole = 4)
		SET @bProject = 1;
	SELECT
		(SELECT COUNT(*) FROM CustomerEvents e WHERE e.nEventTypeID = 2 AND e.nProjectID = @nProjectID
			AND (e.nUserID = @nUserID OR @bProject = 1) AND e.dtEventTime >= @dtFrom AND e.dtEventTime < @dtTo) AS nTelephoneNumber,
		(SELECT COUNT(*) FROM CustomerEvents e WHERE e.nEventTypeID = 3 AND e.nProjectID = @nProjectID
			AND (e.nUserID = @nUserID OR @bProject = 1) AND e.dtEventTime >= @dtFrom AND e.dtEventTime < @dtTo) AS nVisitNumber,
		(SELECT COUNT(*) FROM Customers c WHERE c.nProjectID = @nProjectID AND c.nAvailableStatus <> 0
			AND (c.nOperatorID = @nUserID OR @bProject = 1) AND c.dtRegisterSystemTime >= @dtFrom AND c.dtRegisterSystemTime < @dtTo) AS nNewCustomer;
GO

-- The customers a user registered from the day of @StartDate to the end of the day of @EndDate
-- (the range the receiving page shows: today, week, month, quarter, year, from a date).
CREATE PROCEDURE sp_Customers_rGetMyCustomer
	@nOperatorID int,
	@StartDate datetime,
	@EndDate datetime,
	@nStatType int,
	@nProjectID int,
	@nRoleID int
AS
	SET NOCOUNT ON;
	DECLARE @dtFrom datetime, @dtTo datetime;
	SET @dtFrom = DATEADD(day, DATEDIFF(day, 0, @StartDate), 0);
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @EndDate) + 1, 0);
	SELECT c.* FROM Customers c
	WHERE c.nProjectID = @nProjectID AND c.nAvailableStatus <> 0
		AND (c.nOperatorID = @nOperatorID OR EXISTS (SELECT 1 FROM Roles r WHERE r.nRoleID = @nRoleID AND r.nSystemRole = 4))
		AND c.dtRegisterSystemTime >= @dtFrom AND c.dtRegisterSystemTime < @dtTo
	ORDER BY c.dtRegisterSystemTime DESC;
GO

-- How many customers of each kind a user has had since @dtDate: callers, visitors, new ones,
-- subscribers and signers (the same sets sp_Customers_rGetMyCustomerInfo lists as types 1 to 5).
CREATE PROCEDURE sp_Customers_dtGetMyCustomerInfo
	@nUserID int,
	@nProjectID int,
	@nRoleID int,
	@dtDate datetime
AS
	SET NOCOUNT ON;
	DECLARE @bProject bit;
	SET @bProject = 0;
	IF EXISTS (SELECT 1 FROM Roles WHERE nRoleID = @nRoleID AND nSystemRole = 4)
		SET @bProject = 1;
	SELECT
		(SELECT COUNT(DISTINCT e.nCustomerID) FROM CustomerEvents e WHERE e.nEventTypeID = 2 AND e.nProjectID = @nProjectID
			AND (e.nUserID = @nUserID OR @bProject = 1) AND e.dtEventTime >= @dtDate) AS TelephoneCount,
		(SELECT COUNT(DISTINCT e.nCustomerID) FROM CustomerEvents e WHERE e.nEventTypeID = 3 AND e.nProjectID = @nProjectID
			AND (e.nUserID = @nUserID OR @bProject = 1) AND e.dtEventTime >= @dtDate) AS CallInCount,
		(SELECT COUNT(*) FROM Customers c WHERE c.nProjectID = @nProjectID AND c.nAvailableStatus <> 0
			AND (c.nOperatorID = @nUserID OR @bProject = 1) AND c.dtRegisterSystemTime >= @dtDate) AS NewCount,
		(SELECT COUNT(DISTINCT h.nCustomerID) FROM House2Customer h JOIN Contracts k ON k.nContractID = h.nContractID
			WHERE k.nProjectID = @nProjectID AND (k.nUserID = @nUserID OR @bProject = 1) AND k.dtSalesTime >= @dtDate) AS SubcribeCount,
		(SELECT COUNT(DISTINCT h.nCustomerID) FROM House2Customer h JOIN Contracts k ON k.nContractID = h.nContractID
			WHERE k.nProjectID = @nProjectID AND (k.nUserID = @nUserID OR @bProject = 1) AND k.dtContractTime >= @dtDate) AS SignContractCount;
GO

CREATE PROCEDURE sp_Customers_GetCustomersInfo
	@nCustomerID int
AS
	SET NOCOUNT ON;
	SELECT * FROM Customers WHERE nCustomerID = @nCustomerID;
GO

-- The customers whose ids are in the list "1,2,3".
CREATE PROCEDURE sp_Customers_rGetCustomerInfo
	@sCustomerIDs nvarchar(4000)
AS
	SET NOCOUNT ON;
	SELECT * FROM Customers
	WHERE ',' + REPLACE(@sCustomerIDs, ' ', '') + ',' LIKE '%,' + CAST(nCustomerID AS varchar(20)) + ',%'
	ORDER BY nCustomerID;
GO

-- Id, name and mobile of the listed customers, for the short messages sent to them.
CREATE PROCEDURE sp_Customers_rGetNoteCustomerInfo
	@sCustomerIDs nvarchar(4000)
AS
	SET NOCOUNT ON;
	SELECT nCustomerID AS CustomerID, sName AS Name, sMobile AS Mobile FROM Customers
	WHERE ',' + REPLACE(@sCustomerIDs, ' ', '') + ',' LIKE '%,' + CAST(nCustomerID AS varchar(20)) + ',%'
	ORDER BY nCustomerID;
GO

-- Keeps the customer's row as it was in CustomerHistory, then writes the new values.
CREATE PROCEDURE sp_Customers_nUpdateCustomers
	@sName nvarchar(200),
	@sFirstTelephone nvarchar(200),
	@sRegisteredAddress nvarchar(200),
	@nEntityTypeID int,
	@sNameSpell nvarchar(200),
	@sNationality nvarchar(200),
	@dtBirthday datetime,
	@sGraduate nvarchar(200),
	@sMobile nvarchar(200),
	@sWorkshopName nvarchar(200),
	@sCertificateNo nvarchar(200),
	@sCertificateName nvarchar(200),
	@sCertificateNo2 nvarchar(200),
	@sCertificateName2 nvarchar(200),
	@sAddress nvarchar(200),
	@sResidenceAddressName nvarchar(200),
	@dtRegisteredTime datetime,
	@sSex nvarchar(200),
	@sOtherContactPerson nvarchar(200),
	@sIncorporator nvarchar(200),
	@sIncorporatorNational nvarchar(200),
	@sBusinessLicenseNo nvarchar(200),
	@sContactPersonGender nvarchar(200),
	@nOperatorID int,
	@sPostalNo nvarchar(200),
	@nNationalID int,
	@nCertificationID int,
	@nIncorporatorNationalID int,
	@sIncorporatorSex nvarchar(200),
	@nRegisteredAddressID int,
	@nProjectID int,
	@nResidenceAddress int,
	@nAvailableStatus int,
	@sOperatorName nvarchar(200),
	@sCompanyName nvarchar(200),
	@nDevelopTypeID int,
	@nCustomerID int,
	@sFamilyTelephone nvarchar(200),
	@sCompanyPostalNo nvarchar(200),
	@sContactPerson nvarchar(200),
	@sCompanyType nvarchar(200),
	@sIncorporatorCertificationNo nvarchar(200),
	@sIncorporatorCertificationName nvarchar(200),
	@sTelephone nvarchar(200),
	@sEntityTypeName nvarchar(200),
	@sMarriage nvarchar(200),
	@sFamilyMonthIncome nvarchar(200),
	@sLifeAddress nvarchar(200),
	@sCurrentLivingStatus nvarchar(200),
	@sProfession nvarchar(200),
	@sGraduatedFrom nvarchar(200),
	@sNativePlaceName nvarchar(200),
	@nMarriageID int,
	@nCarCountID int,
	@nHousingTypeID int,
	@nHousingKindID int,
	@nHousingAreaID int,
	@nGraduateID int,
	@sHeadship nvarchar(200),
	@sEmail nvarchar(200),
	@sFax nvarchar(200),
	@nFamilyMonthIncomeID int,
	@nHousingCountID int,
	@nHousingRange int,
	@sProjectName nvarchar(200),
	@sCompanyAverageArea nvarchar(200),
	@sBusinessRange nvarchar(200),
	@sCompanyCarCount nvarchar(200),
	@sCompanyAddr nvarchar(200),
	@sCompanyRegistedAddress nvarchar(200),
	@sCompanyWorkArea nvarchar(200),
	@sCompanyRegistedMoney nvarchar(200),
	@sCompanyTurnOver nvarchar(200),
	@sCompanyWay nvarchar(200),
	@sHouseServiceRent nvarchar(200),
	@sHouseServiceType nvarchar(200),
	@sCompanyInterestRate nvarchar(200),
	@sCompanyPersonSize nvarchar(200),
	@sCompanyWorkDistrictName nvarchar(200),
	@sIdentityTypeName nvarchar(200),
	@nNativePlace int,
	@sIDCard nvarchar(200),
	@nProfessionID int,
	@nHeadShipID int,
	@nWorkRange int,
	@nCertificationID2 int,
	@nAgeRangeID int,
	@dtRegisterSystemTime datetime,
	@nCompanyID int,
	@sExpectBirthday nvarchar(200),
	@nIdentityTypeID int,
	@nCompanyWorkDistrict int,
	@dtIncorporatorBirthday datetime,
	@nCompanyWayID int,
	@nCompanyTurnOverID int,
	@nCompanyCarCountID int,
	@nHouseServiceTypeID int,
	@nCompanyPersonSizeID int,
	@nIncorporatorCertificationID int,
	@nCompanyTypeID int,
	@sIncorporatorTel nvarchar(200),
	@sDevelopType nvarchar(200),
	@sAgeRange nvarchar(200),
	@nUserID int
AS
	SET NOCOUNT ON;
	DECLARE @nHistoryID int;
	IF NOT EXISTS (SELECT 1 FROM Customers WHERE nCustomerID = @nCustomerID)
		RETURN -31602;
	INSERT INTO CustomerHistory (nCustomerID, nUserID, dtCreateDate, sOtherInfo)
	SELECT nCustomerID, @nUserID, GETDATE(), LEFT(
		N'sName=' + ISNULL(sName, N'') + N'; sCertificateNo=' + ISNULL(sCertificateNo, N'')
		+ N'; sTelephone=' + ISNULL(sTelephone, N'') + N'; sMobile=' + ISNULL(sMobile, N'')
		+ N'; sAddress=' + ISNULL(sAddress, N'') + N'; sPostalNo=' + ISNULL(sPostalNo, N'')
		+ N'; sEmail=' + ISNULL(sEmail, N'') + N'; sWorkshopName=' + ISNULL(sWorkshopName, N''), 200)
	FROM Customers WHERE nCustomerID = @nCustomerID;
	SET @nHistoryID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE CustomerHistory SET nHistoryID = @nHistoryID WHERE nCustomerHistoryID = @nHistoryID;
	UPDATE Customers SET
		sName = ISNULL(@sName, sName),
		sFirstTelephone = ISNULL(@sFirstTelephone, sFirstTelephone),
		sRegisteredAddress = ISNULL(@sRegisteredAddress, sRegisteredAddress),
		nEntityTypeID = ISNULL(@nEntityTypeID, nEntityTypeID),
		sNameSpell = ISNULL(@sNameSpell, sNameSpell),
		sNationality = ISNULL(@sNationality, sNationality),
		dtBirthday = ISNULL(@dtBirthday, dtBirthday),
		sGraduate = ISNULL(@sGraduate, sGraduate),
		sMobile = ISNULL(@sMobile, sMobile),
		sWorkshopName = ISNULL(@sWorkshopName, sWorkshopName),
		sCertificateNo = ISNULL(@sCertificateNo, sCertificateNo),
		sCertificateName = ISNULL(@sCertificateName, sCertificateName),
		sCertificateNo2 = ISNULL(@sCertificateNo2, sCertificateNo2),
		sCertificateName2 = ISNULL(@sCertificateName2, sCertificateName2),
		sAddress = ISNULL(@sAddress, sAddress),
		sResidenceAddressName = ISNULL(@sResidenceAddressName, sResidenceAddressName),
		dtRegisteredTime = ISNULL(@dtRegisteredTime, dtRegisteredTime),
		sSex = ISNULL(@sSex, sSex),
		sOtherContactPerson = ISNULL(@sOtherContactPerson, sOtherContactPerson),
		sIncorporator = ISNULL(@sIncorporator, sIncorporator),
		sIncorporatorNational = ISNULL(@sIncorporatorNational, sIncorporatorNational),
		sBusinessLicenseNo = ISNULL(@sBusinessLicenseNo, sBusinessLicenseNo),
		sContactPersonGender = ISNULL(@sContactPersonGender, sContactPersonGender),
		nOperatorID = ISNULL(@nOperatorID, nOperatorID),
		sPostalNo = ISNULL(@sPostalNo, sPostalNo),
		nNationalID = ISNULL(@nNationalID, nNationalID),
		nCertificationID = ISNULL(@nCertificationID, nCertificationID),
		nIncorporatorNationalID = ISNULL(@nIncorporatorNationalID, nIncorporatorNationalID),
		sIncorporatorSex = ISNULL(@sIncorporatorSex, sIncorporatorSex),
		nRegisteredAddressID = ISNULL(@nRegisteredAddressID, nRegisteredAddressID),
		nProjectID = ISNULL(@nProjectID, nProjectID),
		nResidenceAddress = ISNULL(@nResidenceAddress, nResidenceAddress),
		nAvailableStatus = ISNULL(@nAvailableStatus, nAvailableStatus),
		sOperatorName = ISNULL(@sOperatorName, sOperatorName),
		sCompanyName = ISNULL(@sCompanyName, sCompanyName),
		nDevelopTypeID = ISNULL(@nDevelopTypeID, nDevelopTypeID),
		sFamilyTelephone = ISNULL(@sFamilyTelephone, sFamilyTelephone),
		sCompanyPostalNo = ISNULL(@sCompanyPostalNo, sCompanyPostalNo),
		sContactPerson = ISNULL(@sContactPerson, sContactPerson),
		sCompanyType = ISNULL(@sCompanyType, sCompanyType),
		sIncorporatorCertificationNo = ISNULL(@sIncorporatorCertificationNo, sIncorporatorCertificationNo),
		sIncorporatorCertificationName = ISNULL(@sIncorporatorCertificationName, sIncorporatorCertificationName),
		sTelephone = ISNULL(@sTelephone, sTelephone),
		sEntityTypeName = ISNULL(@sEntityTypeName, sEntityTypeName),
		sMarriage = ISNULL(@sMarriage, sMarriage),
		sFamilyMonthIncome = ISNULL(@sFamilyMonthIncome, sFamilyMonthIncome),
		sLifeAddress = ISNULL(@sLifeAddress, sLifeAddress),
		sCurrentLivingStatus = ISNULL(@sCurrentLivingStatus, sCurrentLivingStatus),
		sProfession = ISNULL(@sProfession, sProfession),
		sGraduatedFrom = ISNULL(@sGraduatedFrom, sGraduatedFrom),
		sNativePlaceName = ISNULL(@sNativePlaceName, sNativePlaceName),
		nMarriageID = ISNULL(@nMarriageID, nMarriageID),
		nCarCountID = ISNULL(@nCarCountID, nCarCountID),
		nHousingTypeID = ISNULL(@nHousingTypeID, nHousingTypeID),
		nHousingKindID = ISNULL(@nHousingKindID, nHousingKindID),
		nHousingAreaID = ISNULL(@nHousingAreaID, nHousingAreaID),
		nGraduateID = ISNULL(@nGraduateID, nGraduateID),
		sHeadship = ISNULL(@sHeadship, sHeadship),
		sEmail = ISNULL(@sEmail, sEmail),
		sFax = ISNULL(@sFax, sFax),
		nFamilyMonthIncomeID = ISNULL(@nFamilyMonthIncomeID, nFamilyMonthIncomeID),
		nHousingCountID = ISNULL(@nHousingCountID, nHousingCountID),
		nHousingRange = ISNULL(@nHousingRange, nHousingRange),
		sProjectName = ISNULL(@sProjectName, sProjectName),
		sCompanyAverageArea = ISNULL(@sCompanyAverageArea, sCompanyAverageArea),
		sBusinessRange = ISNULL(@sBusinessRange, sBusinessRange),
		sCompanyCarCount = ISNULL(@sCompanyCarCount, sCompanyCarCount),
		sCompanyAddr = ISNULL(@sCompanyAddr, sCompanyAddr),
		sCompanyRegistedAddress = ISNULL(@sCompanyRegistedAddress, sCompanyRegistedAddress),
		sCompanyWorkArea = ISNULL(@sCompanyWorkArea, sCompanyWorkArea),
		sCompanyRegistedMoney = ISNULL(@sCompanyRegistedMoney, sCompanyRegistedMoney),
		sCompanyTurnOver = ISNULL(@sCompanyTurnOver, sCompanyTurnOver),
		sCompanyWay = ISNULL(@sCompanyWay, sCompanyWay),
		sHouseServiceRent = ISNULL(@sHouseServiceRent, sHouseServiceRent),
		sHouseServiceType = ISNULL(@sHouseServiceType, sHouseServiceType),
		sCompanyInterestRate = ISNULL(@sCompanyInterestRate, sCompanyInterestRate),
		sCompanyPersonSize = ISNULL(@sCompanyPersonSize, sCompanyPersonSize),
		sCompanyWorkDistrictName = ISNULL(@sCompanyWorkDistrictName, sCompanyWorkDistrictName),
		sIdentityTypeName = ISNULL(@sIdentityTypeName, sIdentityTypeName),
		nNativePlace = ISNULL(@nNativePlace, nNativePlace),
		sIDCard = ISNULL(@sIDCard, sIDCard),
		nProfessionID = ISNULL(@nProfessionID, nProfessionID),
		nHeadShipID = ISNULL(@nHeadShipID, nHeadShipID),
		nWorkRange = ISNULL(@nWorkRange, nWorkRange),
		nCertificationID2 = ISNULL(@nCertificationID2, nCertificationID2),
		nAgeRangeID = ISNULL(@nAgeRangeID, nAgeRangeID),
		dtRegisterSystemTime = ISNULL(@dtRegisterSystemTime, dtRegisterSystemTime),
		nCompanyID = ISNULL(@nCompanyID, nCompanyID),
		sExpectBirthday = ISNULL(@sExpectBirthday, sExpectBirthday),
		nIdentityTypeID = ISNULL(@nIdentityTypeID, nIdentityTypeID),
		nCompanyWorkDistrict = ISNULL(@nCompanyWorkDistrict, nCompanyWorkDistrict),
		dtIncorporatorBirthday = ISNULL(@dtIncorporatorBirthday, dtIncorporatorBirthday),
		nCompanyWayID = ISNULL(@nCompanyWayID, nCompanyWayID),
		nCompanyTurnOverID = ISNULL(@nCompanyTurnOverID, nCompanyTurnOverID),
		nCompanyCarCountID = ISNULL(@nCompanyCarCountID, nCompanyCarCountID),
		nHouseServiceTypeID = ISNULL(@nHouseServiceTypeID, nHouseServiceTypeID),
		nCompanyPersonSizeID = ISNULL(@nCompanyPersonSizeID, nCompanyPersonSizeID),
		nIncorporatorCertificationID = ISNULL(@nIncorporatorCertificationID, nIncorporatorCertificationID),
		nCompanyTypeID = ISNULL(@nCompanyTypeID, nCompanyTypeID),
		sIncorporatorTel = ISNULL(@sIncorporatorTel, sIncorporatorTel),
		sDevelopType = ISNULL(@sDevelopType, sDevelopType),
		sAgeRange = ISNULL(@sAgeRange, sAgeRange)
	WHERE nCustomerID = @nCustomerID;
	RETURN 0;
GO

-- A new customer (available: 1) handled by its operator, or else by the user who enters it.
CREATE PROCEDURE sp_Customers_nInsertCustomers
	@sName nvarchar(200),
	@sFirstTelephone nvarchar(200),
	@sRegisteredAddress nvarchar(200),
	@nEntityTypeID int,
	@sNameSpell nvarchar(200),
	@sNationality nvarchar(200),
	@dtBirthday datetime,
	@sGraduate nvarchar(200),
	@sMobile nvarchar(200),
	@sWorkshopName nvarchar(200),
	@sCertificateNo nvarchar(200),
	@sCertificateName nvarchar(200),
	@sCertificateNo2 nvarchar(200),
	@sCertificateName2 nvarchar(200),
	@sAddress nvarchar(200),
	@sResidenceAddressName nvarchar(200),
	@dtRegisteredTime datetime,
	@sSex nvarchar(200),
	@sOtherContactPerson nvarchar(200),
	@sIncorporator nvarchar(200),
	@sIncorporatorNational nvarchar(200),
	@sBusinessLicenseNo nvarchar(200),
	@sContactPersonGender nvarchar(200),
	@nOperatorID int,
	@sPostalNo nvarchar(200),
	@nNationalID int,
	@nCertificationID int,
	@nIncorporatorNationalID int,
	@sIncorporatorSex nvarchar(200),
	@nRegisteredAddressID int,
	@nProjectID int,
	@nResidenceAddress int,
	@nAvailableStatus int,
	@sOperatorName nvarchar(200),
	@sCompanyName nvarchar(200),
	@nDevelopTypeID int,
	@nCustomerID int,
	@sFamilyTelephone nvarchar(200),
	@sCompanyPostalNo nvarchar(200),
	@sContactPerson nvarchar(200),
	@sCompanyType nvarchar(200),
	@sIncorporatorCertificationNo nvarchar(200),
	@sIncorporatorCertificationName nvarchar(200),
	@sTelephone nvarchar(200),
	@sEntityTypeName nvarchar(200),
	@sMarriage nvarchar(200),
	@sFamilyMonthIncome nvarchar(200),
	@sLifeAddress nvarchar(200),
	@sCurrentLivingStatus nvarchar(200),
	@sProfession nvarchar(200),
	@sGraduatedFrom nvarchar(200),
	@sNativePlaceName nvarchar(200),
	@nMarriageID int,
	@nCarCountID int,
	@nHousingTypeID int,
	@nHousingKindID int,
	@nHousingAreaID int,
	@nGraduateID int,
	@sHeadship nvarchar(200),
	@sEmail nvarchar(200),
	@sFax nvarchar(200),
	@nFamilyMonthIncomeID int,
	@nHousingCountID int,
	@nHousingRange int,
	@sProjectName nvarchar(200),
	@sCompanyAverageArea nvarchar(200),
	@sBusinessRange nvarchar(200),
	@sCompanyCarCount nvarchar(200),
	@sCompanyAddr nvarchar(200),
	@sCompanyRegistedAddress nvarchar(200),
	@sCompanyWorkArea nvarchar(200),
	@sCompanyRegistedMoney nvarchar(200),
	@sCompanyTurnOver nvarchar(200),
	@sCompanyWay nvarchar(200),
	@sHouseServiceRent nvarchar(200),
	@sHouseServiceType nvarchar(200),
	@sCompanyInterestRate nvarchar(200),
	@sCompanyPersonSize nvarchar(200),
	@sCompanyWorkDistrictName nvarchar(200),
	@sIdentityTypeName nvarchar(200),
	@nNativePlace int,
	@sIDCard nvarchar(200),
	@nProfessionID int,
	@nHeadShipID int,
	@nWorkRange int,
	@nCertificationID2 int,
	@nAgeRangeID int,
	@dtRegisterSystemTime datetime,
	@nCompanyID int,
	@sExpectBirthday nvarchar(200),
	@nIdentityTypeID int,
	@nCompanyWorkDistrict int,
	@dtIncorporatorBirthday datetime,
	@nCompanyWayID int,
	@nCompanyTurnOverID int,
	@nCompanyCarCountID int,
	@nHouseServiceTypeID int,
	@nCompanyPersonSizeID int,
	@nIncorporatorCertificationID int,
	@nCompanyTypeID int,
	@sIncorporatorTel nvarchar(200),
	@sDevelopType nvarchar(200),
	@sAgeRange nvarchar(200),
	@nUserID int
AS
	SET NOCOUNT ON;
	IF @nOperatorID IS NULL OR @nOperatorID = 0
		SET @nOperatorID = @nUserID;
	IF @dtRegisterSystemTime IS NULL
		SET @dtRegisterSystemTime = GETDATE();
	IF @nAvailableStatus IS NULL OR @nAvailableStatus = 0
		SET @nAvailableStatus = 1;
	INSERT INTO Customers (sName, sFirstTelephone, sRegisteredAddress, nEntityTypeID, sNameSpell, sNationality, dtBirthday, sGraduate, sMobile, sWorkshopName, sCertificateNo, sCertificateName, sCertificateNo2, sCertificateName2, sAddress, sResidenceAddressName, dtRegisteredTime, sSex, sOtherContactPerson, sIncorporator, sIncorporatorNational, sBusinessLicenseNo, sContactPersonGender, nOperatorID, sPostalNo, nNationalID, nCertificationID, nIncorporatorNationalID, sIncorporatorSex, nRegisteredAddressID, nProjectID, nResidenceAddress, nAvailableStatus, sOperatorName, sCompanyName, nDevelopTypeID, sFamilyTelephone, sCompanyPostalNo, sContactPerson, sCompanyType, sIncorporatorCertificationNo, sIncorporatorCertificationName, sTelephone, sEntityTypeName, sMarriage, sFamilyMonthIncome, sLifeAddress, sCurrentLivingStatus, sProfession, sGraduatedFrom, sNativePlaceName, nMarriageID, nCarCountID, nHousingTypeID, nHousingKindID, nHousingAreaID, nGraduateID, sHeadship, sEmail, sFax, nFamilyMonthIncomeID, nHousingCountID, nHousingRange, sProjectName, sCompanyAverageArea, sBusinessRange, sCompanyCarCount, sCompanyAddr, sCompanyRegistedAddress, sCompanyWorkArea, sCompanyRegistedMoney, sCompanyTurnOver, sCompanyWay, sHouseServiceRent, sHouseServiceType, sCompanyInterestRate, sCompanyPersonSize, sCompanyWorkDistrictName, sIdentityTypeName, nNativePlace, sIDCard, nProfessionID, nHeadShipID, nWorkRange, nCertificationID2, nAgeRangeID, dtRegisterSystemTime, nCompanyID, sExpectBirthday, nIdentityTypeID, nCompanyWorkDistrict, dtIncorporatorBirthday, nCompanyWayID, nCompanyTurnOverID, nCompanyCarCountID, nHouseServiceTypeID, nCompanyPersonSizeID, nIncorporatorCertificationID, nCompanyTypeID, sIncorporatorTel, sDevelopType, sAgeRange, dtContactDate)
	VALUES (@sName, @sFirstTelephone, @sRegisteredAddress, @nEntityTypeID, @sNameSpell, @sNationality, @dtBirthday, @sGraduate, @sMobile, @sWorkshopName, @sCertificateNo, @sCertificateName, @sCertificateNo2, @sCertificateName2, @sAddress, @sResidenceAddressName, @dtRegisteredTime, @sSex, @sOtherContactPerson, @sIncorporator, @sIncorporatorNational, @sBusinessLicenseNo, @sContactPersonGender, @nOperatorID, @sPostalNo, @nNationalID, @nCertificationID, @nIncorporatorNationalID, @sIncorporatorSex, @nRegisteredAddressID, @nProjectID, @nResidenceAddress, @nAvailableStatus, ISNULL(@sOperatorName, (SELECT sName FROM Users WHERE nUserID = @nOperatorID)), @sCompanyName, @nDevelopTypeID, @sFamilyTelephone, @sCompanyPostalNo, @sContactPerson, @sCompanyType, @sIncorporatorCertificationNo, @sIncorporatorCertificationName, @sTelephone, @sEntityTypeName, @sMarriage, @sFamilyMonthIncome, @sLifeAddress, @sCurrentLivingStatus, @sProfession, @sGraduatedFrom, @sNativePlaceName, @nMarriageID, @nCarCountID, @nHousingTypeID, @nHousingKindID, @nHousingAreaID, @nGraduateID, @sHeadship, @sEmail, @sFax, @nFamilyMonthIncomeID, @nHousingCountID, @nHousingRange, @sProjectName, @sCompanyAverageArea, @sBusinessRange, @sCompanyCarCount, @sCompanyAddr, @sCompanyRegistedAddress, @sCompanyWorkArea, @sCompanyRegistedMoney, @sCompanyTurnOver, @sCompanyWay, @sHouseServiceRent, @sHouseServiceType, @sCompanyInterestRate, @sCompanyPersonSize, @sCompanyWorkDistrictName, @sIdentityTypeName, @nNativePlace, @sIDCard, @nProfessionID, @nHeadShipID, @nWorkRange, @nCertificationID2, @nAgeRangeID, @dtRegisterSystemTime, @nCompanyID, @sExpectBirthday, @nIdentityTypeID, @nCompanyWorkDistrict, @dtIncorporatorBirthday, @nCompanyWayID, @nCompanyTurnOverID, @nCompanyCarCountID, @nHouseServiceTypeID, @nCompanyPersonSizeID, @nIncorporatorCertificationID, @nCompanyTypeID, @sIncorporatorTel, @sDevelopType, @sAgeRange, @dtRegisterSystemTime);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

-- The number of customers matching the condition the layer built (see CustomersDB.sCustomerWhere).
CREATE PROCEDURE sp_Customers_nGetCustomerNumber
	@sWhere nvarchar(max)
AS
	SET NOCOUNT ON;
	DECLARE @sSql nvarchar(max);
	SET @sSql = N'SELECT COUNT(*) FROM Customers';
	IF LTRIM(ISNULL(@sWhere, N'')) <> N''
		SET @sSql = @sSql + N' WHERE ' + @sWhere;
	EXEC sp_executesql @sSql;
GO

-- Drill-down of a project's customers by attributes: @sParameterValues names the attributes
-- ("MarriageID,CarCountID", each a RunTimeParameter name whose Customers column is n<name>),
-- @sActionTypeIDs the value chosen for each but the last. Counts the customers by the values of
-- the last attribute.
CREATE PROCEDURE sp_Customers_rStatAllCustomerByAttribute
	@nProjectID int,
	@sParameterValues nvarchar(4000),
	@sActionTypeIDs nvarchar(4000)
AS
	SET NOCOUNT ON;
	DECLARE @sNames nvarchar(4000), @sIDs nvarchar(4000), @sName nvarchar(200), @sID nvarchar(4000), @i int,
		@sWhere nvarchar(max), @sSql nvarchar(max);
	SET @sWhere = N'';
	SET @sNames = ISNULL(@sParameterValues, N'');
	SET @sIDs = ISNULL(@sActionTypeIDs, N'') + N',';
	WHILE CHARINDEX(N',', @sNames) > 0
	BEGIN
		SET @i = CHARINDEX(N',', @sNames);
		SET @sName = LTRIM(RTRIM(LEFT(@sNames, @i - 1)));
		SET @sNames = SUBSTRING(@sNames, @i + 1, 4000);
		SET @i = CHARINDEX(N',', @sIDs);
		SET @sID = N'';
		IF @i > 0
		BEGIN
			SET @sID = LTRIM(RTRIM(LEFT(@sIDs, @i - 1)));
			SET @sIDs = SUBSTRING(@sIDs, @i + 1, 4000);
		END
		IF COL_LENGTH('Customers', 'n' + @sName) IS NOT NULL AND @sID <> N'' AND @sID NOT LIKE N'%[^0-9]%'
			SET @sWhere = @sWhere + N' AND c.' + QUOTENAME('n' + @sName) + N' = ' + @sID;
	END
	SET @sName = LTRIM(RTRIM(@sNames));
	IF COL_LENGTH('Customers', 'n' + @sName) IS NULL
		SET @sName = N'';
	SET @sSql = N'SELECT p.sParameterCaption AS sParamValue, p.nID AS nParamValueID, COUNT(c.nCustomerID) AS nCustomerNumber'
		+ N' FROM RunTimeParameter p LEFT JOIN Customers c ON c.nProjectID = @nProjectID AND c.nAvailableStatus <> 0';
	IF @sName <> N''
		SET @sSql = @sSql + N' AND c.' + QUOTENAME('n' + @sName) + N' = p.nID' + @sWhere;
	ELSE
		SET @sSql = @sSql + N' AND 1 = 0';
	SET @sSql = @sSql + N' WHERE p.sParameterName = @sName GROUP BY p.sParameterCaption, p.nID ORDER BY p.nID';
	EXEC sp_executesql @sSql, N'@nProjectID int, @sName nvarchar(200)', @nProjectID, @sName;
GO

-- The customers the expert system returned, as a list of ids.
CREATE PROCEDURE sp_Customers_rGetCustomerInfoBySection
	@sCustomerIDs nvarchar(4000)
AS
	SET NOCOUNT ON;
	SELECT * FROM Customers
	WHERE ',' + REPLACE(@sCustomerIDs, ' ', '') + ',' LIKE '%,' + CAST(nCustomerID AS varchar(20)) + ',%'
	ORDER BY nCustomerID;
GO

-- The customers of one kind since @dtDate: 1 callers, 2 visitors, 3 new, 4 subscribers, 5 signers.
CREATE PROCEDURE sp_Customers_rGetMyCustomerInfo
	@nUserID int,
	@nProjectID int,
	@nRoleID int,
	@dtDate datetime,
	@sCustomerType nvarchar(20)
AS
	SET NOCOUNT ON;
	DECLARE @bProject bit;
	SET @bProject = 0;
	IF EXISTS (SELECT 1 FROM Roles WHERE nRoleID = @nRoleID AND nSystemRole = 4)
		SET @bProject = 1;
	SELECT c.* FROM Customers c
	WHERE c.nProjectID = @nProjectID AND c.nAvailableStatus <> 0 AND (
		(@sCustomerType IN (N'1', N'2') AND EXISTS (SELECT 1 FROM CustomerEvents e WHERE e.nCustomerID = c.nCustomerID
			AND e.nEventTypeID = CASE @sCustomerType WHEN N'1' THEN 2 ELSE 3 END AND e.nProjectID = @nProjectID
			AND (e.nUserID = @nUserID OR @bProject = 1) AND e.dtEventTime >= @dtDate))
		OR (@sCustomerType = N'3' AND (c.nOperatorID = @nUserID OR @bProject = 1) AND c.dtRegisterSystemTime >= @dtDate)
		OR (@sCustomerType IN (N'4', N'5') AND EXISTS (SELECT 1 FROM House2Customer h JOIN Contracts k ON k.nContractID = h.nContractID
			WHERE h.nCustomerID = c.nCustomerID AND k.nProjectID = @nProjectID AND (k.nUserID = @nUserID OR @bProject = 1)
			AND ((@sCustomerType = N'4' AND k.dtSalesTime >= @dtDate) OR (@sCustomerType = N'5' AND k.dtContractTime >= @dtDate)))))
	ORDER BY c.nCustomerID;
GO

-- ---------- Customer (CustomerMng) ----------

-- The customers of a contract get the development type of its step (1 subscribed, 4 signed,
-- 3 cancelled), with its caption.
CREATE PROCEDURE sp_Customer_nUpdateCustomerDevelopType
	@nContractID int,
	@nDevelopTypeID int
AS
	SET NOCOUNT ON;
	UPDATE Customers SET nDevelopTypeID = @nDevelopTypeID,
		sDevelopType = (SELECT TOP 1 p.sParameterCaption FROM RunTimeParameter p WHERE p.sParameterName = 'DevelopTypeID' AND p.nID = @nDevelopTypeID)
	WHERE nCustomerID IN (SELECT h.nCustomerID FROM House2Customer h WHERE h.nContractID = @nContractID
		UNION SELECT x.nCustomerID FROM ContractCustomerExtends x WHERE x.nContractID = @nContractID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Customer_nUpdateCustomer
	@sName nvarchar(200),
	@sFirstTelephone nvarchar(200),
	@sRegisteredAddress nvarchar(200),
	@nEntityTypeID int,
	@sNameSpell nvarchar(200),
	@sNationality nvarchar(200),
	@dtBirthday datetime,
	@sGraduate nvarchar(200),
	@sMobile nvarchar(200),
	@sWorkshopName nvarchar(200),
	@sCertificateNo nvarchar(200),
	@sCertificateName nvarchar(200),
	@sCertificateNo2 nvarchar(200),
	@sCertificateName2 nvarchar(200),
	@sAddress nvarchar(200),
	@sResidenceAddressName nvarchar(200),
	@dtRegisteredTime datetime,
	@sSex nvarchar(200),
	@sOtherContactPerson nvarchar(200),
	@sIncorporator nvarchar(200),
	@sIncorporatorNational nvarchar(200),
	@sBusinessLicenseNo nvarchar(200),
	@sContactPersonGender nvarchar(200),
	@nOperatorID int,
	@sPostalNo nvarchar(200),
	@nNationalID int,
	@nCertificationID int,
	@nIncorporatorNationalID int,
	@sIncorporatorSex nvarchar(200),
	@nRegisteredAddressID int,
	@nProjectID int,
	@nResidenceAddress int,
	@nAvailableStatus int,
	@sOperatorName nvarchar(200),
	@sCompanyName nvarchar(200),
	@nDevelopTypeID int,
	@nCustomerID int,
	@sFamilyTelephone nvarchar(200),
	@sCompanyPostalNo nvarchar(200),
	@sContactPerson nvarchar(200),
	@sCompanyType nvarchar(200),
	@sIncorporatorCertificationNo nvarchar(200),
	@sIncorporatorCertificationName nvarchar(200),
	@sTelephone nvarchar(200),
	@sEntityTypeName nvarchar(200),
	@sMarriage nvarchar(200),
	@sFamilyMonthIncome nvarchar(200),
	@sLifeAddress nvarchar(200),
	@sCurrentLivingStatus nvarchar(200),
	@sProfession nvarchar(200),
	@sGraduatedFrom nvarchar(200),
	@sNativePlaceName nvarchar(200),
	@nMarriageID int,
	@nCarCountID int,
	@nHousingTypeID int,
	@nHousingKindID int,
	@nHousingAreaID int,
	@nGraduateID int,
	@sHeadship nvarchar(200),
	@sEmail nvarchar(200),
	@sFax nvarchar(200),
	@nFamilyMonthIncomeID int,
	@nHousingCountID int,
	@nHousingRange int,
	@sProjectName nvarchar(200),
	@sCompanyAverageArea nvarchar(200),
	@sBusinessRange nvarchar(200),
	@sCompanyCarCount nvarchar(200),
	@sCompanyAddr nvarchar(200),
	@sCompanyRegistedAddress nvarchar(200),
	@sCompanyWorkArea nvarchar(200),
	@sCompanyRegistedMoney nvarchar(200),
	@sCompanyTurnOver nvarchar(200),
	@sCompanyWay nvarchar(200),
	@sHouseServiceRent nvarchar(200),
	@sHouseServiceType nvarchar(200),
	@sCompanyInterestRate nvarchar(200),
	@sCompanyPersonSize nvarchar(200),
	@sCompanyWorkDistrictName nvarchar(200),
	@sIdentityTypeName nvarchar(200),
	@nNativePlace int,
	@sIDCard nvarchar(200),
	@nProfessionID int,
	@nHeadShipID int,
	@nWorkRange int,
	@nCertificationID2 int,
	@nAgeRangeID int,
	@dtRegisterSystemTime datetime,
	@nCompanyID int,
	@sExpectBirthday nvarchar(200),
	@nIdentityTypeID int,
	@nCompanyWorkDistrict int,
	@dtIncorporatorBirthday datetime,
	@nCompanyWayID int,
	@nCompanyTurnOverID int,
	@nCompanyCarCountID int,
	@nHouseServiceTypeID int,
	@nCompanyPersonSizeID int,
	@nIncorporatorCertificationID int,
	@nCompanyTypeID int,
	@sIncorporatorTel nvarchar(200),
	@sDevelopType nvarchar(200),
	@sAgeRange nvarchar(200),
	@dtOperatorDate datetime,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE Customers SET
		sName = ISNULL(@sName, sName),
		sFirstTelephone = ISNULL(@sFirstTelephone, sFirstTelephone),
		sRegisteredAddress = ISNULL(@sRegisteredAddress, sRegisteredAddress),
		nEntityTypeID = ISNULL(@nEntityTypeID, nEntityTypeID),
		sNameSpell = ISNULL(@sNameSpell, sNameSpell),
		sNationality = ISNULL(@sNationality, sNationality),
		dtBirthday = ISNULL(@dtBirthday, dtBirthday),
		sGraduate = ISNULL(@sGraduate, sGraduate),
		sMobile = ISNULL(@sMobile, sMobile),
		sWorkshopName = ISNULL(@sWorkshopName, sWorkshopName),
		sCertificateNo = ISNULL(@sCertificateNo, sCertificateNo),
		sCertificateName = ISNULL(@sCertificateName, sCertificateName),
		sCertificateNo2 = ISNULL(@sCertificateNo2, sCertificateNo2),
		sCertificateName2 = ISNULL(@sCertificateName2, sCertificateName2),
		sAddress = ISNULL(@sAddress, sAddress),
		sResidenceAddressName = ISNULL(@sResidenceAddressName, sResidenceAddressName),
		dtRegisteredTime = ISNULL(@dtRegisteredTime, dtRegisteredTime),
		sSex = ISNULL(@sSex, sSex),
		sOtherContactPerson = ISNULL(@sOtherContactPerson, sOtherContactPerson),
		sIncorporator = ISNULL(@sIncorporator, sIncorporator),
		sIncorporatorNational = ISNULL(@sIncorporatorNational, sIncorporatorNational),
		sBusinessLicenseNo = ISNULL(@sBusinessLicenseNo, sBusinessLicenseNo),
		sContactPersonGender = ISNULL(@sContactPersonGender, sContactPersonGender),
		nOperatorID = ISNULL(@nOperatorID, nOperatorID),
		sPostalNo = ISNULL(@sPostalNo, sPostalNo),
		nNationalID = ISNULL(@nNationalID, nNationalID),
		nCertificationID = ISNULL(@nCertificationID, nCertificationID),
		nIncorporatorNationalID = ISNULL(@nIncorporatorNationalID, nIncorporatorNationalID),
		sIncorporatorSex = ISNULL(@sIncorporatorSex, sIncorporatorSex),
		nRegisteredAddressID = ISNULL(@nRegisteredAddressID, nRegisteredAddressID),
		nProjectID = ISNULL(@nProjectID, nProjectID),
		nResidenceAddress = ISNULL(@nResidenceAddress, nResidenceAddress),
		nAvailableStatus = ISNULL(@nAvailableStatus, nAvailableStatus),
		sOperatorName = ISNULL(@sOperatorName, sOperatorName),
		sCompanyName = ISNULL(@sCompanyName, sCompanyName),
		nDevelopTypeID = ISNULL(@nDevelopTypeID, nDevelopTypeID),
		sFamilyTelephone = ISNULL(@sFamilyTelephone, sFamilyTelephone),
		sCompanyPostalNo = ISNULL(@sCompanyPostalNo, sCompanyPostalNo),
		sContactPerson = ISNULL(@sContactPerson, sContactPerson),
		sCompanyType = ISNULL(@sCompanyType, sCompanyType),
		sIncorporatorCertificationNo = ISNULL(@sIncorporatorCertificationNo, sIncorporatorCertificationNo),
		sIncorporatorCertificationName = ISNULL(@sIncorporatorCertificationName, sIncorporatorCertificationName),
		sTelephone = ISNULL(@sTelephone, sTelephone),
		sEntityTypeName = ISNULL(@sEntityTypeName, sEntityTypeName),
		sMarriage = ISNULL(@sMarriage, sMarriage),
		sFamilyMonthIncome = ISNULL(@sFamilyMonthIncome, sFamilyMonthIncome),
		sLifeAddress = ISNULL(@sLifeAddress, sLifeAddress),
		sCurrentLivingStatus = ISNULL(@sCurrentLivingStatus, sCurrentLivingStatus),
		sProfession = ISNULL(@sProfession, sProfession),
		sGraduatedFrom = ISNULL(@sGraduatedFrom, sGraduatedFrom),
		sNativePlaceName = ISNULL(@sNativePlaceName, sNativePlaceName),
		nMarriageID = ISNULL(@nMarriageID, nMarriageID),
		nCarCountID = ISNULL(@nCarCountID, nCarCountID),
		nHousingTypeID = ISNULL(@nHousingTypeID, nHousingTypeID),
		nHousingKindID = ISNULL(@nHousingKindID, nHousingKindID),
		nHousingAreaID = ISNULL(@nHousingAreaID, nHousingAreaID),
		nGraduateID = ISNULL(@nGraduateID, nGraduateID),
		sHeadship = ISNULL(@sHeadship, sHeadship),
		sEmail = ISNULL(@sEmail, sEmail),
		sFax = ISNULL(@sFax, sFax),
		nFamilyMonthIncomeID = ISNULL(@nFamilyMonthIncomeID, nFamilyMonthIncomeID),
		nHousingCountID = ISNULL(@nHousingCountID, nHousingCountID),
		nHousingRange = ISNULL(@nHousingRange, nHousingRange),
		sProjectName = ISNULL(@sProjectName, sProjectName),
		sCompanyAverageArea = ISNULL(@sCompanyAverageArea, sCompanyAverageArea),
		sBusinessRange = ISNULL(@sBusinessRange, sBusinessRange),
		sCompanyCarCount = ISNULL(@sCompanyCarCount, sCompanyCarCount),
		sCompanyAddr = ISNULL(@sCompanyAddr, sCompanyAddr),
		sCompanyRegistedAddress = ISNULL(@sCompanyRegistedAddress, sCompanyRegistedAddress),
		sCompanyWorkArea = ISNULL(@sCompanyWorkArea, sCompanyWorkArea),
		sCompanyRegistedMoney = ISNULL(@sCompanyRegistedMoney, sCompanyRegistedMoney),
		sCompanyTurnOver = ISNULL(@sCompanyTurnOver, sCompanyTurnOver),
		sCompanyWay = ISNULL(@sCompanyWay, sCompanyWay),
		sHouseServiceRent = ISNULL(@sHouseServiceRent, sHouseServiceRent),
		sHouseServiceType = ISNULL(@sHouseServiceType, sHouseServiceType),
		sCompanyInterestRate = ISNULL(@sCompanyInterestRate, sCompanyInterestRate),
		sCompanyPersonSize = ISNULL(@sCompanyPersonSize, sCompanyPersonSize),
		sCompanyWorkDistrictName = ISNULL(@sCompanyWorkDistrictName, sCompanyWorkDistrictName),
		sIdentityTypeName = ISNULL(@sIdentityTypeName, sIdentityTypeName),
		nNativePlace = ISNULL(@nNativePlace, nNativePlace),
		sIDCard = ISNULL(@sIDCard, sIDCard),
		nProfessionID = ISNULL(@nProfessionID, nProfessionID),
		nHeadShipID = ISNULL(@nHeadShipID, nHeadShipID),
		nWorkRange = ISNULL(@nWorkRange, nWorkRange),
		nCertificationID2 = ISNULL(@nCertificationID2, nCertificationID2),
		nAgeRangeID = ISNULL(@nAgeRangeID, nAgeRangeID),
		dtRegisterSystemTime = ISNULL(@dtRegisterSystemTime, dtRegisterSystemTime),
		nCompanyID = ISNULL(@nCompanyID, nCompanyID),
		sExpectBirthday = ISNULL(@sExpectBirthday, sExpectBirthday),
		nIdentityTypeID = ISNULL(@nIdentityTypeID, nIdentityTypeID),
		nCompanyWorkDistrict = ISNULL(@nCompanyWorkDistrict, nCompanyWorkDistrict),
		dtIncorporatorBirthday = ISNULL(@dtIncorporatorBirthday, dtIncorporatorBirthday),
		nCompanyWayID = ISNULL(@nCompanyWayID, nCompanyWayID),
		nCompanyTurnOverID = ISNULL(@nCompanyTurnOverID, nCompanyTurnOverID),
		nCompanyCarCountID = ISNULL(@nCompanyCarCountID, nCompanyCarCountID),
		nHouseServiceTypeID = ISNULL(@nHouseServiceTypeID, nHouseServiceTypeID),
		nCompanyPersonSizeID = ISNULL(@nCompanyPersonSizeID, nCompanyPersonSizeID),
		nIncorporatorCertificationID = ISNULL(@nIncorporatorCertificationID, nIncorporatorCertificationID),
		nCompanyTypeID = ISNULL(@nCompanyTypeID, nCompanyTypeID),
		sIncorporatorTel = ISNULL(@sIncorporatorTel, sIncorporatorTel),
		sDevelopType = ISNULL(@sDevelopType, sDevelopType),
		sAgeRange = ISNULL(@sAgeRange, sAgeRange)
	WHERE nCustomerID = @nCustomerID;
	IF @@ROWCOUNT = 0
		RETURN -31602;
	RETURN 0;
GO

-- A new customer: available (1) unless the page says otherwise.
CREATE PROCEDURE sp_Customer_nInsertCustomer
	@sName nvarchar(200),
	@sFirstTelephone nvarchar(200),
	@sRegisteredAddress nvarchar(200),
	@nEntityTypeID int,
	@sNameSpell nvarchar(200),
	@sNationality nvarchar(200),
	@dtBirthday datetime,
	@sGraduate nvarchar(200),
	@sMobile nvarchar(200),
	@sWorkshopName nvarchar(200),
	@sCertificateNo nvarchar(200),
	@sCertificateName nvarchar(200),
	@sCertificateNo2 nvarchar(200),
	@sCertificateName2 nvarchar(200),
	@sAddress nvarchar(200),
	@sResidenceAddressName nvarchar(200),
	@dtRegisteredTime datetime,
	@sSex nvarchar(200),
	@sOtherContactPerson nvarchar(200),
	@sIncorporator nvarchar(200),
	@sIncorporatorNational nvarchar(200),
	@sBusinessLicenseNo nvarchar(200),
	@sContactPersonGender nvarchar(200),
	@nOperatorID int,
	@sPostalNo nvarchar(200),
	@nNationalID int,
	@nCertificationID int,
	@nIncorporatorNationalID int,
	@sIncorporatorSex nvarchar(200),
	@nRegisteredAddressID int,
	@nProjectID int,
	@nResidenceAddress int,
	@nAvailableStatus int,
	@sOperatorName nvarchar(200),
	@sCompanyName nvarchar(200),
	@nDevelopTypeID int,
	@nCustomerID int,
	@sFamilyTelephone nvarchar(200),
	@sCompanyPostalNo nvarchar(200),
	@sContactPerson nvarchar(200),
	@sCompanyType nvarchar(200),
	@sIncorporatorCertificationNo nvarchar(200),
	@sIncorporatorCertificationName nvarchar(200),
	@sTelephone nvarchar(200),
	@sEntityTypeName nvarchar(200),
	@sMarriage nvarchar(200),
	@sFamilyMonthIncome nvarchar(200),
	@sLifeAddress nvarchar(200),
	@sCurrentLivingStatus nvarchar(200),
	@sProfession nvarchar(200),
	@sGraduatedFrom nvarchar(200),
	@sNativePlaceName nvarchar(200),
	@nMarriageID int,
	@nCarCountID int,
	@nHousingTypeID int,
	@nHousingKindID int,
	@nHousingAreaID int,
	@nGraduateID int,
	@sHeadship nvarchar(200),
	@sEmail nvarchar(200),
	@sFax nvarchar(200),
	@nFamilyMonthIncomeID int,
	@nHousingCountID int,
	@nHousingRange int,
	@sProjectName nvarchar(200),
	@sCompanyAverageArea nvarchar(200),
	@sBusinessRange nvarchar(200),
	@sCompanyCarCount nvarchar(200),
	@sCompanyAddr nvarchar(200),
	@sCompanyRegistedAddress nvarchar(200),
	@sCompanyWorkArea nvarchar(200),
	@sCompanyRegistedMoney nvarchar(200),
	@sCompanyTurnOver nvarchar(200),
	@sCompanyWay nvarchar(200),
	@sHouseServiceRent nvarchar(200),
	@sHouseServiceType nvarchar(200),
	@sCompanyInterestRate nvarchar(200),
	@sCompanyPersonSize nvarchar(200),
	@sCompanyWorkDistrictName nvarchar(200),
	@sIdentityTypeName nvarchar(200),
	@nNativePlace int,
	@sIDCard nvarchar(200),
	@nProfessionID int,
	@nHeadShipID int,
	@nWorkRange int,
	@nCertificationID2 int,
	@nAgeRangeID int,
	@dtRegisterSystemTime datetime,
	@nCompanyID int,
	@sExpectBirthday nvarchar(200),
	@nIdentityTypeID int,
	@nCompanyWorkDistrict int,
	@dtIncorporatorBirthday datetime,
	@nCompanyWayID int,
	@nCompanyTurnOverID int,
	@nCompanyCarCountID int,
	@nHouseServiceTypeID int,
	@nCompanyPersonSizeID int,
	@nIncorporatorCertificationID int,
	@nCompanyTypeID int,
	@sIncorporatorTel nvarchar(200),
	@sDevelopType nvarchar(200),
	@sAgeRange nvarchar(200),
	@dtOperatorDate datetime,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	IF @dtRegisterSystemTime IS NULL
		SET @dtRegisterSystemTime = GETDATE();
	IF @nAvailableStatus IS NULL OR @nAvailableStatus = 0
		SET @nAvailableStatus = 1;
	INSERT INTO Customers (sName, sFirstTelephone, sRegisteredAddress, nEntityTypeID, sNameSpell, sNationality, dtBirthday, sGraduate, sMobile, sWorkshopName, sCertificateNo, sCertificateName, sCertificateNo2, sCertificateName2, sAddress, sResidenceAddressName, dtRegisteredTime, sSex, sOtherContactPerson, sIncorporator, sIncorporatorNational, sBusinessLicenseNo, sContactPersonGender, nOperatorID, sPostalNo, nNationalID, nCertificationID, nIncorporatorNationalID, sIncorporatorSex, nRegisteredAddressID, nProjectID, nResidenceAddress, nAvailableStatus, sOperatorName, sCompanyName, nDevelopTypeID, sFamilyTelephone, sCompanyPostalNo, sContactPerson, sCompanyType, sIncorporatorCertificationNo, sIncorporatorCertificationName, sTelephone, sEntityTypeName, sMarriage, sFamilyMonthIncome, sLifeAddress, sCurrentLivingStatus, sProfession, sGraduatedFrom, sNativePlaceName, nMarriageID, nCarCountID, nHousingTypeID, nHousingKindID, nHousingAreaID, nGraduateID, sHeadship, sEmail, sFax, nFamilyMonthIncomeID, nHousingCountID, nHousingRange, sProjectName, sCompanyAverageArea, sBusinessRange, sCompanyCarCount, sCompanyAddr, sCompanyRegistedAddress, sCompanyWorkArea, sCompanyRegistedMoney, sCompanyTurnOver, sCompanyWay, sHouseServiceRent, sHouseServiceType, sCompanyInterestRate, sCompanyPersonSize, sCompanyWorkDistrictName, sIdentityTypeName, nNativePlace, sIDCard, nProfessionID, nHeadShipID, nWorkRange, nCertificationID2, nAgeRangeID, dtRegisterSystemTime, nCompanyID, sExpectBirthday, nIdentityTypeID, nCompanyWorkDistrict, dtIncorporatorBirthday, nCompanyWayID, nCompanyTurnOverID, nCompanyCarCountID, nHouseServiceTypeID, nCompanyPersonSizeID, nIncorporatorCertificationID, nCompanyTypeID, sIncorporatorTel, sDevelopType, sAgeRange, dtContactDate)
	VALUES (@sName, @sFirstTelephone, @sRegisteredAddress, @nEntityTypeID, @sNameSpell, @sNationality, @dtBirthday, @sGraduate, @sMobile, @sWorkshopName, @sCertificateNo, @sCertificateName, @sCertificateNo2, @sCertificateName2, @sAddress, @sResidenceAddressName, @dtRegisteredTime, @sSex, @sOtherContactPerson, @sIncorporator, @sIncorporatorNational, @sBusinessLicenseNo, @sContactPersonGender, @nOperatorID, @sPostalNo, @nNationalID, @nCertificationID, @nIncorporatorNationalID, @sIncorporatorSex, @nRegisteredAddressID, @nProjectID, @nResidenceAddress, @nAvailableStatus, ISNULL(@sOperatorName, (SELECT sName FROM Users WHERE nUserID = @nOperatorID)), @sCompanyName, @nDevelopTypeID, @sFamilyTelephone, @sCompanyPostalNo, @sContactPerson, @sCompanyType, @sIncorporatorCertificationNo, @sIncorporatorCertificationName, @sTelephone, @sEntityTypeName, @sMarriage, @sFamilyMonthIncome, @sLifeAddress, @sCurrentLivingStatus, @sProfession, @sGraduatedFrom, @sNativePlaceName, @nMarriageID, @nCarCountID, @nHousingTypeID, @nHousingKindID, @nHousingAreaID, @nGraduateID, @sHeadship, @sEmail, @sFax, @nFamilyMonthIncomeID, @nHousingCountID, @nHousingRange, @sProjectName, @sCompanyAverageArea, @sBusinessRange, @sCompanyCarCount, @sCompanyAddr, @sCompanyRegistedAddress, @sCompanyWorkArea, @sCompanyRegistedMoney, @sCompanyTurnOver, @sCompanyWay, @sHouseServiceRent, @sHouseServiceType, @sCompanyInterestRate, @sCompanyPersonSize, @sCompanyWorkDistrictName, @sIdentityTypeName, @nNativePlace, @sIDCard, @nProfessionID, @nHeadShipID, @nWorkRange, @nCertificationID2, @nAgeRangeID, @dtRegisterSystemTime, @nCompanyID, @sExpectBirthday, @nIdentityTypeID, @nCompanyWorkDistrict, @dtIncorporatorBirthday, @nCompanyWayID, @nCompanyTurnOverID, @nCompanyCarCountID, @nHouseServiceTypeID, @nCompanyPersonSizeID, @nIncorporatorCertificationID, @nCompanyTypeID, @sIncorporatorTel, @sDevelopType, @sAgeRange, @dtRegisterSystemTime);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

-- Copies the listed customers of one project into each of the listed projects, handled there by
-- @nUserID, and logs the operation.
CREATE PROCEDURE sp_Customer_nCustomerAttemperBetweenProject
	@nSourceProjectID int,
	@sCustIDStr nvarchar(4000),
	@sProjectIDStr nvarchar(4000),
	@nUserID int,
	@nSystemOperateID int,
	@sDescription nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int
AS
	SET NOCOUNT ON;
	INSERT INTO Customers (sName, sFirstTelephone, sRegisteredAddress, nEntityTypeID, sNameSpell, sNationality, dtBirthday, sGraduate, sMobile, sWorkshopName, sCertificateNo, sCertificateName, sCertificateNo2, sCertificateName2, sAddress, sResidenceAddressName, dtRegisteredTime, sSex, sOtherContactPerson, sIncorporator, sIncorporatorNational, sBusinessLicenseNo, sContactPersonGender, nOperatorID, sPostalNo, nNationalID, nCertificationID, nIncorporatorNationalID, sIncorporatorSex, nRegisteredAddressID, nProjectID, nResidenceAddress, nAvailableStatus, sOperatorName, sCompanyName, nDevelopTypeID, sFamilyTelephone, sCompanyPostalNo, sContactPerson, sCompanyType, sIncorporatorCertificationNo, sIncorporatorCertificationName, sTelephone, sEntityTypeName, sMarriage, sFamilyMonthIncome, sLifeAddress, sCurrentLivingStatus, sProfession, sGraduatedFrom, sNativePlaceName, nMarriageID, nCarCountID, nHousingTypeID, nHousingKindID, nHousingAreaID, nGraduateID, sHeadship, sEmail, sFax, nFamilyMonthIncomeID, nHousingCountID, nHousingRange, sProjectName, sCompanyAverageArea, sBusinessRange, sCompanyCarCount, sCompanyAddr, sCompanyRegistedAddress, sCompanyWorkArea, sCompanyRegistedMoney, sCompanyTurnOver, sCompanyWay, sHouseServiceRent, sHouseServiceType, sCompanyInterestRate, sCompanyPersonSize, sCompanyWorkDistrictName, sIdentityTypeName, nNativePlace, sIDCard, nProfessionID, nHeadShipID, nWorkRange, nCertificationID2, nAgeRangeID, dtRegisterSystemTime, nCompanyID, sExpectBirthday, nIdentityTypeID, nCompanyWorkDistrict, dtIncorporatorBirthday, nCompanyWayID, nCompanyTurnOverID, nCompanyCarCountID, nHouseServiceTypeID, nCompanyPersonSizeID, nIncorporatorCertificationID, nCompanyTypeID, sIncorporatorTel, sDevelopType, sAgeRange, dtContactDate, sOpportunityPhaseName, nFromProjectID)
	SELECT c.sName, c.sFirstTelephone, c.sRegisteredAddress, c.nEntityTypeID, c.sNameSpell, c.sNationality, c.dtBirthday, c.sGraduate, c.sMobile, c.sWorkshopName, c.sCertificateNo, c.sCertificateName, c.sCertificateNo2, c.sCertificateName2, c.sAddress, c.sResidenceAddressName, c.dtRegisteredTime, c.sSex, c.sOtherContactPerson, c.sIncorporator, c.sIncorporatorNational, c.sBusinessLicenseNo, c.sContactPersonGender, @nUserID, c.sPostalNo, c.nNationalID, c.nCertificationID, c.nIncorporatorNationalID, c.sIncorporatorSex, c.nRegisteredAddressID, p.nProjectID, c.nResidenceAddress, c.nAvailableStatus, c.sOperatorName, c.sCompanyName, c.nDevelopTypeID, c.sFamilyTelephone, c.sCompanyPostalNo, c.sContactPerson, c.sCompanyType, c.sIncorporatorCertificationNo, c.sIncorporatorCertificationName, c.sTelephone, c.sEntityTypeName, c.sMarriage, c.sFamilyMonthIncome, c.sLifeAddress, c.sCurrentLivingStatus, c.sProfession, c.sGraduatedFrom, c.sNativePlaceName, c.nMarriageID, c.nCarCountID, c.nHousingTypeID, c.nHousingKindID, c.nHousingAreaID, c.nGraduateID, c.sHeadship, c.sEmail, c.sFax, c.nFamilyMonthIncomeID, c.nHousingCountID, c.nHousingRange, p.sProjectName, c.sCompanyAverageArea, c.sBusinessRange, c.sCompanyCarCount, c.sCompanyAddr, c.sCompanyRegistedAddress, c.sCompanyWorkArea, c.sCompanyRegistedMoney, c.sCompanyTurnOver, c.sCompanyWay, c.sHouseServiceRent, c.sHouseServiceType, c.sCompanyInterestRate, c.sCompanyPersonSize, c.sCompanyWorkDistrictName, c.sIdentityTypeName, c.nNativePlace, c.sIDCard, c.nProfessionID, c.nHeadShipID, c.nWorkRange, c.nCertificationID2, c.nAgeRangeID, GETDATE(), c.nCompanyID, c.sExpectBirthday, c.nIdentityTypeID, c.nCompanyWorkDistrict, c.dtIncorporatorBirthday, c.nCompanyWayID, c.nCompanyTurnOverID, c.nCompanyCarCountID, c.nHouseServiceTypeID, c.nCompanyPersonSizeID, c.nIncorporatorCertificationID, c.nCompanyTypeID, c.sIncorporatorTel, c.sDevelopType, c.sAgeRange, c.dtContactDate, c.sOpportunityPhaseName, @nSourceProjectID
	FROM Customers c, RealtyProjects p
	WHERE c.nProjectID = @nSourceProjectID
		AND ',' + REPLACE(@sCustIDStr, ' ', '') + ',' LIKE '%,' + CAST(c.nCustomerID AS varchar(20)) + ',%'
		AND ',' + REPLACE(@sProjectIDStr, ' ', '') + ',' LIKE '%,' + CAST(p.nProjectID AS varchar(20)) + ',%'
		AND p.nProjectID <> @nSourceProjectID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (GETDATE(), @nCompanyID, @nSourceProjectID, @nOperatorID,
		LEFT(ISNULL(NULLIF(@sDescription, N''), N'customers ' + @sCustIDStr + N' to projects ' + @sProjectIDStr), 200), @nSystemOperateID);
	RETURN 0;
GO

-- A customer is deleted by setting nAvailableStatus to 0 ("0-删除").
CREATE PROCEDURE sp_Customer_nDeleteCustomer
	@nCustomerID int,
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
	UPDATE Customers SET nAvailableStatus = 0 WHERE nCustomerID = @nCustomerID;
	IF @@ROWCOUNT = 0
		RETURN -31603;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'delete customer ' + CAST(@nCustomerID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

-- An event of a customer; its time becomes his last contact date (Customers.dtContactDate) when later.
CREATE PROCEDURE sp_Customer_nInsertCustomerEvent
	@dtEventTime datetime,
	@nContractID int,
	@nCustomerID int,
	@nEventTypeID int,
	@nHouseEventID int,
	@nHouseID int,
	@nProjectID int,
	@nUserID int,
	@sDescription nvarchar(200),
	@sHouseName nvarchar(200),
	@sProjectName nvarchar(200),
	@nClubPoint int,
	@nClubEventTypeID int,
	@nCustomerEventID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@dtSystemTime datetime = NULL
AS
	SET NOCOUNT ON;
	IF @nUserID IS NULL OR @nUserID = 0
		SET @nUserID = @nOperatorID;
	DECLARE @nNewID int;
	INSERT INTO CustomerEvents (dtEventTime, nContractID, nCustomerID, nEventTypeID, nHouseEventID, nHouseID, nProjectID, nUserID, sDescription, sHouseName, sProjectName, nClubPoint, nClubEventTypeID, dtSystemTime)
	VALUES (@dtEventTime, @nContractID, @nCustomerID, @nEventTypeID, @nHouseEventID, @nHouseID, @nProjectID, @nUserID, @sDescription, @sHouseName, @sProjectName, @nClubPoint, @nClubEventTypeID, ISNULL(@dtSystemTime, GETDATE()));
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE Customers SET dtContactDate = @dtEventTime
	WHERE nCustomerID = @nCustomerID AND (dtContactDate IS NULL OR dtContactDate < @dtEventTime);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Customer_nUpdateCustomerEvent
	@dtEventTime datetime,
	@nContractID int,
	@nCustomerID int,
	@nEventTypeID int,
	@nHouseEventID int,
	@nHouseID int,
	@nProjectID int,
	@nUserID int,
	@sDescription nvarchar(200),
	@sHouseName nvarchar(200),
	@sProjectName nvarchar(200),
	@nClubPoint int,
	@nClubEventTypeID int,
	@nCustomerEventID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@dtSystemTime datetime = NULL
AS
	SET NOCOUNT ON;
	UPDATE CustomerEvents SET
		dtEventTime = ISNULL(@dtEventTime, dtEventTime),
		nContractID = ISNULL(@nContractID, nContractID),
		nCustomerID = ISNULL(@nCustomerID, nCustomerID),
		nEventTypeID = ISNULL(@nEventTypeID, nEventTypeID),
		nHouseEventID = ISNULL(@nHouseEventID, nHouseEventID),
		nHouseID = ISNULL(@nHouseID, nHouseID),
		nProjectID = ISNULL(@nProjectID, nProjectID),
		nUserID = ISNULL(@nUserID, nUserID),
		sDescription = ISNULL(@sDescription, sDescription),
		sHouseName = ISNULL(@sHouseName, sHouseName),
		sProjectName = ISNULL(@sProjectName, sProjectName),
		nClubPoint = ISNULL(@nClubPoint, nClubPoint),
		nClubEventTypeID = ISNULL(@nClubEventTypeID, nClubEventTypeID)
	WHERE nCustomerEventID = @nCustomerEventID;
	IF @@ROWCOUNT = 0
		RETURN -31602;
	RETURN 0;
GO

CREATE PROCEDURE sp_Customer_nDeleteCustomerEvent
	@nCustomerEventID int,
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
	DELETE FROM CustomerEvents WHERE nCustomerEventID = @nCustomerEventID;
	IF @@ROWCOUNT = 0
		RETURN -31603;
	RETURN 0;
GO

-- A customer has one record of how he heard of the project: it is written over, or added when
-- there is none yet.
CREATE PROCEDURE sp_Customer_nUpdateCustomerInfoComeFrom
	@nInfoComeType int,
	@sCognizeMedia nvarchar(200),
	@sTopicConcept nvarchar(200),
	@sFeedBack nvarchar(200),
	@sAttentionMedia nvarchar(200),
	@nMarkingActivityTopicID int,
	@nInfoComeFromID int,
	@nCustomerID int,
	@nUserID int,
	@dtSignDate datetime,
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
	UPDATE CustomerInfoComeFrom SET
		nInfoComeType = ISNULL(@nInfoComeType, nInfoComeType),
		sCognizeMedia = ISNULL(@sCognizeMedia, sCognizeMedia),
		sTopicConcept = ISNULL(@sTopicConcept, sTopicConcept),
		sFeedBack = ISNULL(@sFeedBack, sFeedBack),
		sAttentionMedia = ISNULL(@sAttentionMedia, sAttentionMedia),
		nMarkingActivityTopicID = ISNULL(@nMarkingActivityTopicID, nMarkingActivityTopicID),
		nInfoComeFromID = ISNULL(@nInfoComeFromID, nInfoComeFromID),
		nUserID = ISNULL(@nUserID, nUserID),
		dtSignDate = ISNULL(@dtSignDate, dtSignDate),
		nProjectID = ISNULL(@nProjectID, nProjectID)
	WHERE nCustomerID = @nCustomerID;
	IF @@ROWCOUNT = 0
		INSERT INTO CustomerInfoComeFrom (nInfoComeType, sCognizeMedia, sTopicConcept, sFeedBack, sAttentionMedia, nMarkingActivityTopicID, nInfoComeFromID, nCustomerID, nUserID, dtSignDate, nProjectID)
		VALUES (@nInfoComeType, @sCognizeMedia, @sTopicConcept, @sFeedBack, @sAttentionMedia, @nMarkingActivityTopicID, @nInfoComeFromID, @nCustomerID, @nUserID, @dtSignDate, @nProjectID);
	RETURN 0;
GO

-- Called before a customer is updated: keeps who changed him, when, and his main data as they were.
CREATE PROCEDURE sp_Customer_nInsertCustomerHistory
	@sName nvarchar(200),
	@sFirstTelephone nvarchar(200),
	@sRegisteredAddress nvarchar(200),
	@nEntityTypeID int,
	@sNameSpell nvarchar(200),
	@sNationality nvarchar(200),
	@dtBirthday datetime,
	@sGraduate nvarchar(200),
	@sMobile nvarchar(200),
	@sWorkshopName nvarchar(200),
	@sCertificateNo nvarchar(200),
	@sCertificateName nvarchar(200),
	@sCertificateNo2 nvarchar(200),
	@sCertificateName2 nvarchar(200),
	@sAddress nvarchar(200),
	@sResidenceAddressName nvarchar(200),
	@dtRegisteredTime datetime,
	@sSex nvarchar(200),
	@sOtherContactPerson nvarchar(200),
	@sIncorporator nvarchar(200),
	@sIncorporatorNational nvarchar(200),
	@sBusinessLicenseNo nvarchar(200),
	@sContactPersonGender nvarchar(200),
	@nOperatorID int,
	@sPostalNo nvarchar(200),
	@nNationalID int,
	@nCertificationID int,
	@nIncorporatorNationalID int,
	@sIncorporatorSex nvarchar(200),
	@nRegisteredAddressID int,
	@nProjectID int,
	@nResidenceAddress int,
	@nAvailableStatus int,
	@sOperatorName nvarchar(200),
	@sCompanyName nvarchar(200),
	@nDevelopTypeID int,
	@nCustomerID int,
	@sFamilyTelephone nvarchar(200),
	@sCompanyPostalNo nvarchar(200),
	@sContactPerson nvarchar(200),
	@sCompanyType nvarchar(200),
	@sIncorporatorCertificationNo nvarchar(200),
	@sIncorporatorCertificationName nvarchar(200),
	@sTelephone nvarchar(200),
	@sEntityTypeName nvarchar(200),
	@sMarriage nvarchar(200),
	@sFamilyMonthIncome nvarchar(200),
	@sLifeAddress nvarchar(200),
	@sCurrentLivingStatus nvarchar(200),
	@sProfession nvarchar(200),
	@sGraduatedFrom nvarchar(200),
	@sNativePlaceName nvarchar(200),
	@nMarriageID int,
	@nCarCountID int,
	@nHousingTypeID int,
	@nHousingKindID int,
	@nHousingAreaID int,
	@nGraduateID int,
	@sHeadship nvarchar(200),
	@sEmail nvarchar(200),
	@sFax nvarchar(200),
	@nFamilyMonthIncomeID int,
	@nHousingCountID int,
	@nHousingRange int,
	@sProjectName nvarchar(200),
	@sCompanyAverageArea nvarchar(200),
	@sBusinessRange nvarchar(200),
	@sCompanyCarCount nvarchar(200),
	@sCompanyAddr nvarchar(200),
	@sCompanyRegistedAddress nvarchar(200),
	@sCompanyWorkArea nvarchar(200),
	@sCompanyRegistedMoney nvarchar(200),
	@sCompanyTurnOver nvarchar(200),
	@sCompanyWay nvarchar(200),
	@sHouseServiceRent nvarchar(200),
	@sHouseServiceType nvarchar(200),
	@sCompanyInterestRate nvarchar(200),
	@sCompanyPersonSize nvarchar(200),
	@sCompanyWorkDistrictName nvarchar(200),
	@sIdentityTypeName nvarchar(200),
	@nNativePlace int,
	@sIDCard nvarchar(200),
	@nProfessionID int,
	@nHeadShipID int,
	@nWorkRange int,
	@nCertificationID2 int,
	@nAgeRangeID int,
	@dtRegisterSystemTime datetime,
	@nCompanyID int,
	@sExpectBirthday nvarchar(200),
	@nIdentityTypeID int,
	@nCompanyWorkDistrict int,
	@dtIncorporatorBirthday datetime,
	@nCompanyWayID int,
	@nCompanyTurnOverID int,
	@nCompanyCarCountID int,
	@nHouseServiceTypeID int,
	@nCompanyPersonSizeID int,
	@nIncorporatorCertificationID int,
	@nCompanyTypeID int,
	@sIncorporatorTel nvarchar(200),
	@sDevelopType nvarchar(200),
	@sAgeRange nvarchar(200),
	@nUserID int
AS
	SET NOCOUNT ON;
	DECLARE @nHistoryID int;
	IF NOT EXISTS (SELECT 1 FROM Customers WHERE nCustomerID = @nCustomerID)
		RETURN -31601;
	INSERT INTO CustomerHistory (nCustomerID, nUserID, dtCreateDate, sOtherInfo)
	SELECT nCustomerID, @nUserID, GETDATE(), LEFT(
		N'sName=' + ISNULL(sName, N'') + N'; sCertificateNo=' + ISNULL(sCertificateNo, N'')
		+ N'; sTelephone=' + ISNULL(sTelephone, N'') + N'; sMobile=' + ISNULL(sMobile, N'')
		+ N'; sAddress=' + ISNULL(sAddress, N'') + N'; sPostalNo=' + ISNULL(sPostalNo, N'')
		+ N'; sEmail=' + ISNULL(sEmail, N'') + N'; sWorkshopName=' + ISNULL(sWorkshopName, N''), 200)
	FROM Customers WHERE nCustomerID = @nCustomerID;
	SET @nHistoryID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE CustomerHistory SET nHistoryID = @nHistoryID WHERE nCustomerHistoryID = @nHistoryID;
	RETURN @nHistoryID;
GO

-- The family structure of a customer becomes the listed ids ("3,7") of the FamilyStructureID
-- parameters.
CREATE PROCEDURE sp_Customer_nInsertCustomerFamilyStructure
	@nCustomerID int,
	@strFamilyStructureList nvarchar(4000),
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
	DELETE FROM CustomerFamilyStructure WHERE nCustomerID = @nCustomerID;
	INSERT INTO CustomerFamilyStructure (nCustomerID, nFamilyStructureID, sFamilyStructureName)
	SELECT @nCustomerID, p.nID, p.sParameterValue FROM RunTimeParameter p
	WHERE p.sParameterName = 'FamilyStructureID'
		AND ',' + REPLACE(@strFamilyStructureList, ' ', '') + ',' LIKE '%,' + CAST(p.nID AS varchar(20)) + ',%';
	RETURN 0;
GO

-- The habits of a customer become the listed ids of the HabitID parameters.
CREATE PROCEDURE sp_Customer_nInsertCustomerHabit
	@nCustomerID int,
	@sHabitIDList nvarchar(4000),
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
	DELETE FROM CustomerHabit WHERE nCustomerID = @nCustomerID;
	INSERT INTO CustomerHabit (nCustomerID, nID, nHabitID, sHabitName)
	SELECT @nCustomerID, p.nID, p.nID, p.sParameterValue FROM RunTimeParameter p
	WHERE p.sParameterName = 'HabitID'
		AND ',' + REPLACE(@sHabitIDList, ' ', '') + ',' LIKE '%,' + CAST(p.nID AS varchar(20)) + ',%';
	RETURN 0;
GO

CREATE PROCEDURE sp_Customer_nInsertCustomerInfoComeFrom
	@nInfoComeType int,
	@sCognizeMedia nvarchar(200),
	@sTopicConcept nvarchar(200),
	@sFeedBack nvarchar(200),
	@sAttentionMedia nvarchar(200),
	@nMarkingActivityTopicID int,
	@nInfoComeFromID int,
	@nCustomerID int,
	@nUserID int,
	@dtSignDate datetime,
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
	INSERT INTO CustomerInfoComeFrom (nInfoComeType, sCognizeMedia, sTopicConcept, sFeedBack, sAttentionMedia, nMarkingActivityTopicID, nInfoComeFromID, nCustomerID, nUserID, dtSignDate, nProjectID)
	VALUES (@nInfoComeType, @sCognizeMedia, @sTopicConcept, @sFeedBack, @sAttentionMedia, @nMarkingActivityTopicID, @nInfoComeFromID, @nCustomerID, @nUserID, @dtSignDate, @nProjectID);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

-- ---------- CustomerIntent ----------

CREATE PROCEDURE sp_CustomerIntent_nInsertCustomerIntentHouse
	@nCustomerID int,
	@nHouseID int,
	@sPrecedenceLevel nvarchar(200),
	@sRemark nvarchar(200),
	@sSaleStatus nvarchar(200),
	@sHouseCode nvarchar(200),
	@sHouseType nvarchar(200),
	@nCustomerIntentID int,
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
	INSERT INTO CustomerIntent (nCustomerID, nHouseID, sPrecedenceLevel, sRemark, sSaleStatus, sHouseCode, sHouseType)
	VALUES (@nCustomerID, @nHouseID, @sPrecedenceLevel, @sRemark, @sSaleStatus, @sHouseCode, @sHouseType);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

CREATE PROCEDURE sp_CustomerIntent_nDeleteCustomerIntentHouse
	@nHouseID int,
	@nCustomerID int,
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
	DELETE FROM CustomerIntent WHERE nHouseID = @nHouseID AND nCustomerID = @nCustomerID;
	IF @@ROWCOUNT = 0
		RETURN -31603;
	RETURN 0;
GO

-- The houses a customer is interested in, with the sale status of each (the grid's columns).
CREATE PROCEDURE sp_CustomerIntent_dtGetCustomerIntentInfo
	@nCustomerID int
AS
	SET NOCOUNT ON;
	SELECT i.nHouseID AS HouseID, ISNULL(i.sHouseCode, h.sHouseCode) AS HouseCode, i.sHouseType AS HouseType,
		i.sPrecedenceLevel AS PrecedenceLevel, ISNULL(s.sSaleStatusName, i.sSaleStatus) AS SaleStatusName
	FROM CustomerIntent i
		LEFT JOIN Houses h ON h.nHouseID = i.nHouseID
		LEFT JOIN SaleStatus s ON s.nSaleStatusID = h.nSaleStatusID
	WHERE i.nCustomerID = @nCustomerID
	ORDER BY i.nCustomerIntentID;
GO

CREATE PROCEDURE sp_CustomerIntent_nDeleteCustomerIntent
	@nHouseID int,
	@nCustomerID int
AS
	SET NOCOUNT ON;
	DELETE FROM CustomerIntent WHERE nHouseID = @nHouseID AND nCustomerID = @nCustomerID;
	IF @@ROWCOUNT = 0
		RETURN -31603;
	RETURN 0;
GO

-- ---------- CustomerLike(s): the purchase likes ----------

-- @sCustomizeFieldName lists the groups ("HouseTypeID;StructureID;..."), @sCustomizeValue the ids
-- chosen in each, in the same order ("1,4;2;..."): they replace the customer's likes.
CREATE PROCEDURE sp_CustomerLike_nUpdateCustomerPurchaseLikeInfo
	@nCustomerID int,
	@sCustomizeFieldName nvarchar(4000),
	@sCustomizeValue nvarchar(4000),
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
	DECLARE @sNames nvarchar(4000), @sValues nvarchar(4000), @sName nvarchar(200), @sValue nvarchar(4000), @sID nvarchar(4000), @i int;
	DELETE FROM CustomerPurchaseLike WHERE nCustomerID = @nCustomerID;
	SET @sNames = ISNULL(@sCustomizeFieldName, N'') + N';';
	SET @sValues = ISNULL(@sCustomizeValue, N'') + N';';
	WHILE CHARINDEX(N';', @sNames) > 0
	BEGIN
		SET @i = CHARINDEX(N';', @sNames);
		SET @sName = LTRIM(RTRIM(LEFT(@sNames, @i - 1)));
		SET @sNames = SUBSTRING(@sNames, @i + 1, 4000);
		SET @i = CHARINDEX(N';', @sValues);
		SET @sValue = N'';
		IF @i > 0
		BEGIN
			SET @sValue = LEFT(@sValues, @i - 1) + N',';
			SET @sValues = SUBSTRING(@sValues, @i + 1, 4000);
		END
		WHILE CHARINDEX(N',', @sValue) > 0
		BEGIN
			SET @i = CHARINDEX(N',', @sValue);
			SET @sID = LTRIM(RTRIM(LEFT(@sValue, @i - 1)));
			SET @sValue = SUBSTRING(@sValue, @i + 1, 4000);
			IF @sName <> N'' AND @sID <> N'' AND @sID NOT LIKE N'%[^0-9]%'
				INSERT INTO CustomerPurchaseLike (nCustomerID, sGroupName, nPurchaseLikeID, nUserID, dtSignDate)
				VALUES (@nCustomerID, @sName, CAST(@sID AS int), @nOperatorID, GETDATE());
		END
	END
	RETURN 0;
GO

CREATE PROCEDURE sp_CustomerLikes_dtGetCustomerPurchaseLikeInfo
	@nCustomerID int
AS
	SET NOCOUNT ON;
	SELECT sGroupName AS GroupName, nPurchaseLikeID AS PurchaseLikeID, dtSignDate FROM CustomerPurchaseLike
	WHERE nCustomerID = @nCustomerID
	ORDER BY nCustomerPurchaseLikeID;
GO

-- ---------- CustomerRelation ----------

CREATE PROCEDURE sp_CustomerRelation_nInsertCustomerRelation
	@sRelationCertificateNo nvarchar(200),
	@nCustomerID int,
	@sRelationEmail nvarchar(200),
	@sRelationFax nvarchar(200),
	@sRelationFirstTelephone nvarchar(200),
	@sRelationMobile nvarchar(200),
	@sRelationName nvarchar(200),
	@sRelationRemark nvarchar(200),
	@sRelationTelephone nvarchar(200),
	@nRelationTypeID int,
	@sRelationSex nvarchar(200),
	@sRelationCertificateName nvarchar(200),
	@nRelationLeaderID int,
	@sRelationHeadshipName nvarchar(200),
	@nEntityTypeID int,
	@nRelationisOwner int,
	@nRelationHeadshipID int,
	@nRelationID int,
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
	INSERT INTO CustomerRelation (sRelationCertificateNo, nCustomerID, sRelationEmail, sRelationFax, sRelationFirstTelephone, sRelationMobile, sRelationName, sRelationRemark, sRelationTelephone, nRelationTypeID, sRelationSex, sRelationCertificateName, nRelationLeaderID, sRelationHeadshipName, nEntityTypeID, nRelationisOwner, nRelationHeadshipID)
	VALUES (@sRelationCertificateNo, @nCustomerID, @sRelationEmail, @sRelationFax, @sRelationFirstTelephone, @sRelationMobile, @sRelationName, @sRelationRemark, @sRelationTelephone, @nRelationTypeID, @sRelationSex, @sRelationCertificateName, @nRelationLeaderID, @sRelationHeadshipName, @nEntityTypeID, @nRelationisOwner, @nRelationHeadshipID);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

CREATE PROCEDURE sp_CustomerRelation_nUpdateCustomerRelation
	@sRelationCertificateNo nvarchar(200),
	@nCustomerID int,
	@sRelationEmail nvarchar(200),
	@sRelationFax nvarchar(200),
	@sRelationFirstTelephone nvarchar(200),
	@sRelationMobile nvarchar(200),
	@sRelationName nvarchar(200),
	@sRelationRemark nvarchar(200),
	@sRelationTelephone nvarchar(200),
	@nRelationTypeID int,
	@sRelationSex nvarchar(200),
	@sRelationCertificateName nvarchar(200),
	@nRelationLeaderID int,
	@sRelationHeadshipName nvarchar(200),
	@nEntityTypeID int,
	@nRelationisOwner int,
	@nRelationHeadshipID int,
	@nRelationID int,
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
	UPDATE CustomerRelation SET
		sRelationCertificateNo = ISNULL(@sRelationCertificateNo, sRelationCertificateNo),
		nCustomerID = ISNULL(@nCustomerID, nCustomerID),
		sRelationEmail = ISNULL(@sRelationEmail, sRelationEmail),
		sRelationFax = ISNULL(@sRelationFax, sRelationFax),
		sRelationFirstTelephone = ISNULL(@sRelationFirstTelephone, sRelationFirstTelephone),
		sRelationMobile = ISNULL(@sRelationMobile, sRelationMobile),
		sRelationName = ISNULL(@sRelationName, sRelationName),
		sRelationRemark = ISNULL(@sRelationRemark, sRelationRemark),
		sRelationTelephone = ISNULL(@sRelationTelephone, sRelationTelephone),
		nRelationTypeID = ISNULL(@nRelationTypeID, nRelationTypeID),
		sRelationSex = ISNULL(@sRelationSex, sRelationSex),
		sRelationCertificateName = ISNULL(@sRelationCertificateName, sRelationCertificateName),
		nRelationLeaderID = ISNULL(@nRelationLeaderID, nRelationLeaderID),
		sRelationHeadshipName = ISNULL(@sRelationHeadshipName, sRelationHeadshipName),
		nEntityTypeID = ISNULL(@nEntityTypeID, nEntityTypeID),
		nRelationisOwner = ISNULL(@nRelationisOwner, nRelationisOwner),
		nRelationHeadshipID = ISNULL(@nRelationHeadshipID, nRelationHeadshipID)
	WHERE nRelationID = @nRelationID;
	IF @@ROWCOUNT = 0
		RETURN -31602;
	RETURN 0;
GO

CREATE PROCEDURE sp_CustomerRelation_nDeleteCustomerRelation
	@nCustomerRelationID int,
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
	DELETE FROM CustomerRelation WHERE nRelationID = @nCustomerRelationID;
	IF @@ROWCOUNT = 0
		RETURN -31603;
	RETURN 0;
GO

-- A customer's relations as the grid shows them: name first, id second, the leader's name as type.
CREATE PROCEDURE sp_CustomerRelation_GetCustomerRelation
	@nCustomerID int
AS
	SET NOCOUNT ON;
	SELECT r.sRelationName AS RelationName, r.nRelationID AS RelationID, r.sRelationFirstTelephone AS RelationFirstTelephone,
		l.sRelationName AS RelationTypeName, r.nRelationLeaderID AS RelationLeaderID,
		l.sRelationName AS RelationLeaderName, r.sRelationHeadshipName AS RelationHeadshipName
	FROM CustomerRelation r LEFT JOIN CustomerRelation l ON l.nRelationID = r.nRelationLeaderID
	WHERE r.nCustomerID = @nCustomerID
	ORDER BY r.nRelationID;
GO

-- ---------- CustomerEvents ----------

-- A user's calls (@nStatObjectType 2) or visits (3) from the day of @StartDate to the end of the
-- day of @EndDate (the receiving page's range), or (1) the customers he registered in it as events
-- of the day they came.
CREATE PROCEDURE sp_CustomerEvents_rGetMyCustomerDetail
	@nUserID int,
	@StartDate datetime,
	@EndDate datetime,
	@nStatType int,
	@nProjectID int,
	@nStatObjectType int
AS
	SET NOCOUNT ON;
	DECLARE @dtFrom datetime, @dtTo datetime;
	SET @dtFrom = DATEADD(day, DATEDIFF(day, 0, @StartDate), 0);
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @EndDate) + 1, 0);
	IF @nStatObjectType = 1
		SELECT c.nCustomerID, c.dtRegisterSystemTime AS dtEventTime, c.nProjectID, c.nOperatorID AS nUserID,
			c.sName AS sDescription, c.sProjectName
		FROM Customers c
		WHERE c.nProjectID = @nProjectID AND c.nOperatorID = @nUserID AND c.nAvailableStatus <> 0
			AND c.dtRegisterSystemTime >= @dtFrom AND c.dtRegisterSystemTime < @dtTo
		ORDER BY c.dtRegisterSystemTime;
	ELSE
		SELECT e.* FROM CustomerEvents e
		WHERE e.nProjectID = @nProjectID AND e.nUserID = @nUserID AND e.nEventTypeID = @nStatObjectType
			AND e.dtEventTime >= @dtFrom AND e.dtEventTime < @dtTo
		ORDER BY e.dtEventTime;
GO

-- ---------- House2Customer ----------

-- The customers of a contract also become those of the contract that replaces it.
CREATE PROCEDURE sp_House2Customer_nCopyOldH2C
	@nContractID int,
	@nNewContractID int
AS
	SET NOCOUNT ON;
	INSERT INTO House2Customer (nCustomerID, dtCreateTime, dtUpdateTime, nActivityStatus, nContractID, nHouseID, nProjectID)
	SELECT nCustomerID, GETDATE(), GETDATE(), nActivityStatus, @nNewContractID, nHouseID, nProjectID
	FROM House2Customer WHERE nContractID = @nContractID;
	RETURN 0;
GO

CREATE PROCEDURE sp_House2Customer_nInsertHouse2Customer
	@nCustomerID int,
	@nHouse2CustomerID int,
	@dtCreateTime datetime,
	@dtUpdateTime datetime,
	@nActivityStatus int,
	@nContractID int,
	@nHouseID int,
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
	IF @dtCreateTime IS NULL
		SET @dtCreateTime = GETDATE();
	INSERT INTO House2Customer (nCustomerID, dtCreateTime, dtUpdateTime, nActivityStatus, nContractID, nHouseID, nProjectID)
	VALUES (@nCustomerID, @dtCreateTime, @dtUpdateTime, @nActivityStatus, @nContractID, @nHouseID, @nProjectID);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

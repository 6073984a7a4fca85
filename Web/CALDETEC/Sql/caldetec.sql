-- CALDETEC: the tables that the DataAccess *DB classes read and write (DbHelper builds the
-- select / insert / update / delete on them): one table per *DB class, its columns those of the
-- detail of the same name, its key n<Row>ID or the name the pages know it under (nID, nObjectID, ...),
-- and the columns the pages name in the field lists and conditions they hand the *DB selects.
-- SQL Server (T-SQL).

CREATE TABLE AccountSetAllot (
	nAccountSetAllotID int IDENTITY(1,1) PRIMARY KEY,
	nAccountSetID int NULL,
	nAllotTypeID int NULL,
	nAllotEntityID int NULL,
	nAllotStatus int NULL
);
GO

CREATE TABLE AccountSets (
	nAccountSetID int IDENTITY(1,1) PRIMARY KEY,
	nCompanyID int NULL,
	sAccountSetName nvarchar(200) NULL,
	nAccountSetStatus int NULL
);
GO

CREATE TABLE AccountantSubjectItems (
	nAccountantSubjectItemID int IDENTITY(1,1) PRIMARY KEY,
	sSubjectItemCode nvarchar(200) NULL,
	sSubjectItemName nvarchar(200) NULL,
	sSubjectItemNameEng nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	nSubjectID int NULL
);
GO

CREATE TABLE AccountantSubjects (
	nSubjectID int IDENTITY(1,1) PRIMARY KEY,
	sSubjectCode nvarchar(200) NULL,
	sSubjectName nvarchar(200) NULL,
	sSubjectNameEng nvarchar(200) NULL,
	nStatisticStatus int NULL,
	nAccountSetID int NULL
);
GO

CREATE TABLE ActionGroup2Template (
	nActionGroup2TemplateID int IDENTITY(1,1) PRIMARY KEY,
	sActionName nvarchar(200) NULL,
	nActionTemplateID int NULL
);
GO

CREATE TABLE ActionGroups (
	nActionGroupID int IDENTITY(1,1) PRIMARY KEY,
	sGroupName nvarchar(200) NULL,
	sGroupDescription nvarchar(200) NULL,
	sOpportunitySumUp nvarchar(200) NULL,
	sCustomerDescription nvarchar(200) NULL,
	nFinishStatus int NULL,
	nMarkingActivityID int NULL,
	dtPlanBeginDate datetime NULL,
	dtPlanFinishDate datetime NULL,
	nOperatorID int NULL,
	nUserID int NULL,
	nProjectID int NULL,
	dtCreateDate datetime NULL,
	dtBeginDate datetime NULL,
	dtFinishDate datetime NULL,
	nGroupID int NULL,
	sActionDescription nvarchar(200) NULL
);
GO

CREATE TABLE ActionProcesses (
	nActionProcessID int IDENTITY(1,1) PRIMARY KEY,
	sCustomerName nvarchar(200) NULL,
	nCustomerID int NULL,
	sFeedbackMind nvarchar(200) NULL,
	dlSubjectiveRate decimal(18,4) NULL,
	nSuccessContact int NULL,
	nCustomerOpportunityID int NULL,
	nActionTemplateID int NULL,
	nFinishStatus int NULL,
	nOpportunityPhaseID int NULL
);
GO

CREATE TABLE ActionTemplates (
	nActionTemplateID int IDENTITY(1,1) PRIMARY KEY,
	sActionScript nvarchar(200) NULL,
	sActionName nvarchar(200) NULL,
	sActionTopic nvarchar(200) NULL,
	sActionDescription nvarchar(200) NULL,
	sHistoryCase nvarchar(200) NULL,
	nUserID int NULL,
	nActivitySatus int NULL,
	nDependenceTypeID int NULL,
	dtCreateDate datetime NULL,
	nDependenceID int NULL,
	nActionTemplateType int NULL
);
GO

CREATE TABLE AgencyPayment (
	nAgencyPaymentID int IDENTITY(1,1) PRIMARY KEY,
	dtCreateDate datetime NULL,
	nPaymentID int NULL,
	nUserID int NULL,
	sConfirmBy nvarchar(200) NULL,
	sReason nvarchar(200) NULL,
	sRemark nvarchar(200) NULL
);
GO

CREATE TABLE AnswerOptions (
	nAnswerOptionID int IDENTITY(1,1) PRIMARY KEY,
	nChecked int NULL,
	nOptionID int NULL,
	sOptionText nvarchar(200) NULL,
	nQuestionID int NULL
);
GO

CREATE TABLE AnswerSheets (
	nAnswerSheetID int IDENTITY(1,1) PRIMARY KEY,
	nQuestionSheetID int NULL,
	dtAnswerDate datetime NULL,
	sSheetSubject nvarchar(200) NULL,
	sOptionIDs nvarchar(200) NULL,
	nActivityID int NULL,
	nCustomerAnswerType int NULL,
	nCustomerID int NULL
);
GO

CREATE TABLE AreaMargins (
	nAreaMarginID int IDENTITY(1,1) PRIMARY KEY,
	dlPrice decimal(18,4) NULL,
	dlMarginArea decimal(18,4) NULL,
	dlMarginAmount decimal(18,4) NULL,
	dlMarginRatio decimal(18,4) NULL,
	dtOperationDate datetime NULL,
	nUserID int NULL,
	nHouseID int NULL,
	nProcessID int NULL
);
GO

CREATE TABLE AttendMember (
	nAttendMemberID int IDENTITY(1,1) PRIMARY KEY,
	nMasterCustomerID int NULL,
	nMemberActivityID int NULL,
	nAddPoint int NULL,
	nAMID int NULL,
	nContact int NULL,
	nAttend int NULL
);
GO

CREATE TABLE BackReceipt (
	nBackReceiptID int IDENTITY(1,1) PRIMARY KEY,
	nReceiptID int NULL,
	nContractID int NULL,
	sBackReceiptCode nvarchar(200) NULL,
	sBackReceiptCreator nvarchar(200) NULL,
	dtBackReceiptDate datetime NULL,
	sBackPayManner nvarchar(200) NULL,
	sMark nvarchar(200) NULL
);
GO

CREATE TABLE BankAccounts (
	nBankAccountID int IDENTITY(1,1) PRIMARY KEY,
	sBankAccountCode nvarchar(200) NULL,
	nBankID int NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	dlPosRate decimal(18,4) NULL,
	nAllotTypeID int NULL,
	nAllotEntityID int NULL
);
GO

CREATE TABLE Banks (
	nBankID int IDENTITY(1,1) PRIMARY KEY,
	sBankName nvarchar(200) NULL,
	nCompanyID int NULL
);
GO

CREATE TABLE BuildingRegions (
	nBuildingRegionID int IDENTITY(1,1) PRIMARY KEY,
	sProjectName nvarchar(200) NULL,
	sRegionName nvarchar(200) NULL,
	nRegionID int NULL,
	sRegionCode nvarchar(200) NULL,
	sPeriodNo nvarchar(200) NULL,
	dtStartTime datetime NULL,
	dtFinishTime datetime NULL,
	dlBuildArea decimal(18,4) NULL,
	dlUseArea decimal(18,4) NULL,
	dlGreenArea decimal(18,4) NULL,
	dlHouseAmount decimal(18,4) NULL,
	dlPriceExpected decimal(18,4) NULL,
	sPlace nvarchar(200) NULL,
	sPlanePicture nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	nProjectID int NULL
);
GO

CREATE TABLE Buildings (
	nBuildingID int IDENTITY(1,1) PRIMARY KEY,
	nRegionID int NULL,
	dtLiveInTime datetime NULL,
	sProjectName nvarchar(200) NULL,
	sRegionName nvarchar(200) NULL,
	sBuildingName nvarchar(200) NULL,
	sBuildingCode nvarchar(200) NULL,
	sContractBuildingNo nvarchar(200) NULL,
	dtStartTime datetime NULL,
	dtFinishTime datetime NULL,
	sReportNo nvarchar(200) NULL,
	dlBuildArea decimal(18,4) NULL,
	dlUseArea decimal(18,4) NULL,
	dlGreenArea decimal(18,4) NULL,
	nFloorNumber int NULL,
	nSubFloorNumber int NULL,
	nHouseNumber int NULL,
	dlPriceExpected decimal(18,4) NULL,
	sSurfacePicture nvarchar(200) NULL,
	sPlanePicture nvarchar(200) NULL,
	sDevelopCompany nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	dtBeginSaleDate datetime NULL,
	sBuildPlanAreaCode nvarchar(200) NULL,
	sBuildType nvarchar(200) NULL,
	dlFloorHight decimal(18,4) NULL,
	dlBuildingHight decimal(18,4) NULL,
	nProjectID int NULL,
	nPeriodID int NULL,
	sPeriodName nvarchar(200) NULL
);
GO

CREATE TABLE CertificateType (
	nCertificateTypeID int IDENTITY(1,1) PRIMARY KEY,
	sCertificateTypeName nvarchar(200) NULL,
	nSaleStatusID int NULL
);
GO

CREATE TABLE Certificates (
	nCertificateID int IDENTITY(1,1) PRIMARY KEY,
	nContractID int NULL,
	nDeveloperID int NULL,
	nBankID int NULL,
	sCertificateCode nvarchar(200) NULL,
	sProjectName nvarchar(200) NULL,
	dtCreateDate datetime NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	sDeveloperName nvarchar(200) NULL,
	sCreator nvarchar(200) NULL,
	sBankName nvarchar(200) NULL,
	sUserName nvarchar(200) NULL,
	nCertificateTypeID int NULL
);
GO

CREATE TABLE ClubEventType (
	nClubEventTypeID int IDENTITY(1,1) PRIMARY KEY,
	nClubPoint int NULL,
	nIsActive int NULL,
	sCreator nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	sName nvarchar(200) NULL,
	dtCreateTime datetime NULL,
	dtUpdateTime datetime NULL,
	nProjectID int NULL,
	nID int NULL
);
GO

CREATE TABLE CollaborationEvents (
	nCollaborationEventID int IDENTITY(1,1) PRIMARY KEY,
	nToProjectID int NULL,
	sIssueReson nvarchar(200) NULL,
	sIssueContent nvarchar(200) NULL,
	dtIssueDate datetime NULL
);
GO

CREATE TABLE Companies (
	nCompanyID int IDENTITY(1,1) PRIMARY KEY,
	sCompanyName nvarchar(200) NULL,
	nUpCompanyID int NULL,
	nCityID int NULL,
	sCityName nvarchar(200) NULL,
	nLevel int NULL
);
GO
-- The company first, then the companies under it at any depth, as CompanyID and CompanyName
-- (the pages' company lists and rights checks).
CREATE PROCEDURE sp_Companies_GetCompanies
	@nCompanyID int
AS
	WITH Tree (nCompanyID, sCompanyName, nDepth) AS (
		SELECT c.nCompanyID, c.sCompanyName, 0 FROM Companies c WHERE c.nCompanyID = @nCompanyID
		UNION ALL
		SELECT c.nCompanyID, c.sCompanyName, t.nDepth + 1 FROM Companies c JOIN Tree t ON c.nUpCompanyID = t.nCompanyID
		WHERE c.nCompanyID <> t.nCompanyID)
	SELECT nCompanyID AS CompanyID, sCompanyName AS CompanyName FROM Tree ORDER BY nDepth, nCompanyID;
GO

CREATE TABLE CompetitorBuilding (
	nObjectID int IDENTITY(1,1) PRIMARY KEY,
	sHouseTypeLayout nvarchar(200) NULL,
	sHouseType nvarchar(200) NULL,
	sHouseArea nvarchar(200) NULL,
	sHouseFace nvarchar(200) NULL,
	sHouseCountAndRate nvarchar(200) NULL,
	sHouseUnitPrice nvarchar(200) NULL,
	sFloorPriceDfference nvarchar(200) NULL,
	sTotalPriceDfference nvarchar(200) NULL,
	sSaleCondition nvarchar(200) NULL,
	sHouseTypeScore nvarchar(200) NULL,
	sWholeSpecialty nvarchar(200) NULL,
	sObjectName nvarchar(200) NULL,
	sTelephone nvarchar(200) NULL,
	sLocation nvarchar(200) NULL,
	sHouseUse nvarchar(200) NULL,
	sDeveloper nvarchar(200) NULL,
	sPlaner nvarchar(200) NULL,
	sDesigner nvarchar(200) NULL,
	sBuilder nvarchar(200) NULL,
	sSurveillanceCompany nvarchar(200) NULL,
	sHouseManage nvarchar(200) NULL,
	sIndustryCharge nvarchar(200) NULL,
	sCustomerSource nvarchar(200) NULL,
	sSaleAnalyse nvarchar(200) NULL,
	sProjectScore nvarchar(200) NULL,
	sInvestigateResult nvarchar(200) NULL,
	sInvestigater nvarchar(200) NULL,
	dtInvestigateDate datetime NULL,
	nCityID int NULL,
	-- the city name the competitor list shows and searches (LIKE); nothing of the program writes it, cities are in PublicPage/China.xml
	sCityName nvarchar(200) NOT NULL DEFAULT N'',
	nSaleType int NULL,
	sBuildArea nvarchar(200) NULL,
	sTotalArea nvarchar(200) NULL,
	sHouseCount nvarchar(200) NULL,
	sVirescenceRate nvarchar(200) NULL,
	sCapacityRate nvarchar(200) NULL,
	sBulidLayout nvarchar(200) NULL,
	sBulidPeriod nvarchar(200) NULL,
	sBulidSize nvarchar(200) NULL,
	sBulidType nvarchar(200) NULL,
	sBulidStructure nvarchar(200) NULL,
	sClubArea nvarchar(200) NULL,
	sClubFunction nvarchar(200) NULL,
	sClubManageType nvarchar(200) NULL,
	sParkingRate nvarchar(200) NULL,
	sParkingPrice nvarchar(200) NULL,
	sOtherEquipment nvarchar(200) NULL,
	sAroundDescription nvarchar(200) NULL,
	sCommerce nvarchar(200) NULL,
	sEducation nvarchar(200) NULL,
	sNatureCondition nvarchar(200) NULL,
	sTraffic nvarchar(200) NULL,
	sOutsideFitment nvarchar(200) NULL,
	sCommonFitment nvarchar(200) NULL,
	sInsideFitment nvarchar(200) NULL,
	sHeatingType nvarchar(200) NULL,
	sCoolType nvarchar(200) NULL,
	sHotwater nvarchar(200) NULL,
	sDrinkingwater nvarchar(200) NULL,
	sTVType nvarchar(200) NULL,
	sCommunicationType nvarchar(200) NULL,
	sIntelligentize nvarchar(200) NULL,
	sOtherDivice nvarchar(200) NULL,
	sCertificateCondition nvarchar(200) NULL,
	sSalingCondition nvarchar(200) NULL,
	sSalePrice nvarchar(200) NULL,
	sBeginSalePrice nvarchar(200) NULL,
	sBeginSalePolicy nvarchar(200) NULL,
	sCurrentSalePrice nvarchar(200) NULL,
	sSaleSchedule nvarchar(200) NULL,
	sMortgageCondition nvarchar(200) NULL,
	sDiscount nvarchar(200) NULL,
	sPriceAnalyse nvarchar(200) NULL,
	sSaleTime nvarchar(200) NULL,
	dtBeginSaleDate datetime NULL,
	sAdCondition nvarchar(200) NULL,
	sSalePlace nvarchar(200) NULL,
	sTempletCondition nvarchar(200) NULL,
	sVisualCondition nvarchar(200) NULL,
	sSalesPromotion nvarchar(200) NULL,
	sOtherSaleCondition nvarchar(200) NULL,
	nCompanyID int NULL,
	nProjectID int NULL
);
GO

-- A consignment contract's houses and events stand beside the rent contracts' (HouseRentContractHouseExtends,
-- HouseRentEvent) and its owners beside the sale contracts' (ContractCustomerExtends), all by contract id: its ids are
-- a range of their own, 5xxxxxxx.
CREATE TABLE ConsignContract (
	nConsignContractID int IDENTITY(50000001,1) PRIMARY KEY,
	sCustomerName nvarchar(200) NULL,
	nContractID int NULL,
	sConsignToUser nvarchar(200) NULL,
	nContractState int NULL,
	nOperateID int NULL,
	dlCommission decimal(18,4) NULL,
	dlHopeRent decimal(18,4) NULL,
	dlHopeRentPrice decimal(18,4) NULL,
	sAdvertisementplaceDec nvarchar(200) NULL,
	sBreachContractDec nvarchar(200) NULL,
	sCurrencyCommissionCode nvarchar(200) NULL,
	sCurrencyRentCode nvarchar(200) NULL,
	sMobilePlace nvarchar(200) NULL,
	sOtherDec nvarchar(200) NULL,
	sTelephoneDec nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	dtContractDate datetime NULL,
	dtConsignBeginDate datetime NULL,
	dtConsignEndDate datetime NULL
);
GO

CREATE TABLE ContractAppendAgreementExtends (
	nContractAppendAgreementExtendID int IDENTITY(1,1) PRIMARY KEY,
	sAppendAgreementNo nvarchar(200) NULL,
	sSubscribe nvarchar(200) NULL,
	dtSubscribeTime datetime NULL,
	sAppendAgreementPath nvarchar(200) NULL,
	nContractID int NULL
);
GO

CREATE TABLE ContractCustomerExtends (
	nContractCustomerExtendID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	dlPropertyRightRatio decimal(18,4) NULL,
	nContractID int NULL,
	sCertificateName nvarchar(200) NULL,
	sTelephone nvarchar(200) NULL,
	sContact nvarchar(200) NULL,
	sAddress nvarchar(200) NULL,
	sPostalCode nvarchar(200) NULL,
	sCustomerName nvarchar(200) NULL,
	dtBirthday datetime NULL,
	sCertificateNo nvarchar(200) NULL,
	sMobile nvarchar(200) NULL,
	sContactPhone nvarchar(200) NULL,
	sCustomerType nvarchar(200) NULL
);
GO

CREATE TABLE ContractRelieveExtends (
	nContractRelieveExtendID int IDENTITY(1,1) PRIMARY KEY,
	sTransactName nvarchar(200) NULL,
	dtTransactDate datetime NULL,
	sRemark nvarchar(200) NULL,
	nIsAgreement int NULL,
	nContractID int NULL
);
GO

-- The contracts of the four products are numbered in their own ranges, which the process controls read the product
-- from (UCSaleTempProcessDetail, TempProcessDetail, UCAgencyPayment): houses 1xxxxxxx, parkings 2xxxxxxx, fitments
-- 3xxxxxxx, precedencies 4xxxxxxx.
CREATE TABLE Contracts (
	nContractID int IDENTITY(10000001,1) PRIMARY KEY,
	sCustomerName nvarchar(200) NULL,
	dtSalesTime datetime NULL,
	sPaymentMethod nvarchar(200) NULL,
	dlSaleUnitPrice decimal(18,4) NULL,
	dlSaleTotalPrices decimal(18,4) NULL,
	dlDiscount decimal(18,4) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	sSales nvarchar(200) NULL,
	nAreaType int NULL,
	dlBargainArea decimal(18,4) NULL,
	sSpecialReason nvarchar(200) NULL,
	sSubscribeNo nvarchar(200) NULL,
	nContractBookCopyCount int NULL,
	nContractBookCount int NULL,
	nPreSaleRegisteCount int NULL,
	dtPreSaleTime datetime NULL,
	sContractNo nvarchar(200) NULL,
	nTakePeriodNo int NULL,
	dtContractTime datetime NULL,
	sDiscountExpression nvarchar(200) NULL,
	dlTakeMoney decimal(18,4) NULL,
	dlTakeRatio decimal(18,4) NULL,
	dlUnitPriceOfManagement decimal(18,4) NULL,
	sSalesCertificateNo nvarchar(200) NULL,
	sPayBank nvarchar(200) NULL,
	sPayBankAccount nvarchar(200) NULL,
	sArbitrationMethod nvarchar(200) NULL,
	sNotarialState nvarchar(200) NULL,
	sExportCertificateNo nvarchar(200) NULL,
	dtGiveHouseTime datetime NULL,
	sMortagageBankDeTail nvarchar(200) NULL,
	sMortagageBar nvarchar(200) NULL,
	nTakeBankID int NULL,
	dlFinishBuildArea decimal(18,4) NULL,
	dlAreaCompensateMoney decimal(18,4) NULL,
	nHouseID int NULL,
	sTakeBankInFact nvarchar(200) NULL,
	nPayBankID int NULL,
	nIsLendPayment int NULL,
	nTransactionMortagageID int NULL,
	nCancelSign int NULL,
	sTakeBank nvarchar(200) NULL,
	nOldContractID int NULL,
	nActivityStatus int NULL,
	sTransactionMortagage nvarchar(200) NULL,
	nPaymentTemplateID int NULL,
	dlBuildArea decimal(18,4) NULL,
	dlGardenArea decimal(18,4) NULL,
	dlHouseAmount decimal(18,4) NULL,
	dlPublicArea decimal(18,4) NULL,
	nFirstPayRatio int NULL,
	dlFirstMoney decimal(18,4) NULL,
	dlTotalPrices decimal(18,4) NULL,
	dlUnitPrice decimal(18,4) NULL,
	dlUseArea decimal(18,4) NULL,
	sHouseName nvarchar(200) NULL,
	nProjectID int NULL,
	nUserID int NULL,
	sHouseType nvarchar(200) NULL,
	dlPreferentialPrice decimal(18,4) NULL,
	nBargainType int NULL,
	dlParkingAmount decimal(18,4) NULL,
	dlFitmentAmount int NULL,
	nHistoryStatus int NULL,
	nContractState int NULL
);
GO

CREATE TABLE CountryCode (
	nCountryCodeID int IDENTITY(1,1) PRIMARY KEY
);
GO

CREATE TABLE CurrencySystems (
	nID int IDENTITY(1,1) PRIMARY KEY,
	sCurrencySystemCode nvarchar(200) NULL,
	nCompanyID int NULL,
	sCurrencySystemName nvarchar(200) NULL,
	nIsLocalSystem int NULL,
	dlInExchangeRate decimal(18,4) NULL,
	dlOutExchangeRate decimal(18,4) NULL,
	dtStartDate datetime NULL,
	dtEndDate datetime NULL,
	nProjectID int NULL
);
GO

CREATE TABLE CustomerAnalysisGroup (
	nCustomerAnalysisGroupID int IDENTITY(1,1) PRIMARY KEY,
	sAnalysisGroupName nvarchar(200) NULL,
	dtCreateDate datetime NULL,
	sDescription nvarchar(200) NULL,
	nOrder int NULL,
	nType int NULL,
	nProjectID int NULL,
	nUserID int NULL
);
GO
CREATE PROCEDURE sp_CustomerAnalysisGroup_rGetCustomerAnalysisGroup
	@nUserID int,
	@nType int
AS
	-- nType 4: all the groups the user sees, the system's (type 1) and his own
	SELECT * FROM CustomerAnalysisGroup
	WHERE (@nType = 4 AND (nType = 1 OR nUserID = @nUserID)) OR (@nType <> 4 AND nUserID = @nUserID AND nType = @nType)
	ORDER BY nOrder, nCustomerAnalysisGroupID;
GO

CREATE TABLE CustomerEvents (
	nCustomerEventID int IDENTITY(1,1) PRIMARY KEY,
	dtEventTime datetime NULL,
	nContractID int NULL,
	nCustomerID int NULL,
	nEventTypeID int NULL,
	nHouseEventID int NULL,
	nHouseID int NULL,
	nProjectID int NULL,
	nUserID int NULL,
	sDescription nvarchar(200) NULL,
	sHouseName nvarchar(200) NULL,
	sProjectName nvarchar(200) NULL,
	nClubPoint int NULL,
	nClubEventTypeID int NULL,
	dtSystemTime datetime NULL
);
GO

CREATE TABLE CustomerHabit (
	nCustomerHabitID int IDENTITY(1,1) PRIMARY KEY
);
GO

CREATE TABLE CustomerHistory (
	nCustomerHistoryID int IDENTITY(1,1) PRIMARY KEY,
	sOtherInfo nvarchar(200) NULL
);
GO

CREATE TABLE CustomerInfoComeFrom (
	nCustomerInfoComeFromID int IDENTITY(1,1) PRIMARY KEY,
	nInfoComeType int NULL,
	sCognizeMedia nvarchar(200) NULL,
	sTopicConcept nvarchar(200) NULL,
	sFeedBack nvarchar(200) NULL,
	sAttentionMedia nvarchar(200) NULL,
	nMarkingActivityTopicID int NULL,
	nInfoComeFromID int NULL,
	nCustomerID int NULL,
	nUserID int NULL,
	dtSignDate datetime NULL,
	nProjectID int NULL
);
GO

CREATE TABLE CustomerIntent (
	nCustomerIntentID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	nHouseID int NULL,
	sPrecedenceLevel nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	sSaleStatus nvarchar(200) NULL,
	sHouseCode nvarchar(200) NULL,
	sHouseType nvarchar(200) NULL
);
GO
CREATE PROCEDURE sp_CustomerIntent_GetCustomerIntentInfo
	@nCustomerID int,
	@nHouseID int
AS
	SELECT * FROM CustomerIntent WHERE nCustomerID = @nCustomerID AND nHouseID = @nHouseID;
GO

CREATE TABLE CustomerLikes (
	nCustomerLikeID int IDENTITY(1,1) PRIMARY KEY,
	nLikeID int NULL,
	dtSignDate datetime NULL,
	sRemark nvarchar(200) NULL,
	sHouseTypeIDs nvarchar(200) NULL,
	sStructureIDs nvarchar(200) NULL,
	sFaceToIDs nvarchar(200) NULL,
	sBuildAreaIDs nvarchar(200) NULL,
	sEquipmentIDs nvarchar(200) NULL,
	sLikeFloorIDs nvarchar(200) NULL,
	sPurposeID nvarchar(200) NULL,
	sPaymentTempleteID nvarchar(200) NULL,
	sPriceIDs nvarchar(200) NULL,
	sTotalPriceIDs nvarchar(200) NULL
);
GO

CREATE TABLE CustomerOpportunityPhase (
	nCustomerOpportunityPhaseID int IDENTITY(1,1) PRIMARY KEY,
	dlSubjectiveRate decimal(18,4) NULL,
	nOpportunityPhaseID int NULL,
	nCustomerID int NULL,
	nOperatorID int NULL,
	dtUpdateDate datetime NULL,
	sOpportunityPhaseName nvarchar(200) NULL,
	sFeedbackMind nvarchar(200) NULL
);
GO

CREATE TABLE CustomerRelation (
	nRelationID int IDENTITY(1,1) PRIMARY KEY,
	sRelationCertificateNo nvarchar(200) NULL,
	nCustomerID int NULL,
	sRelationEmail nvarchar(200) NULL,
	sRelationFax nvarchar(200) NULL,
	sRelationFirstTelephone nvarchar(200) NULL,
	sRelationMobile nvarchar(200) NULL,
	sRelationName nvarchar(200) NULL,
	sRelationRemark nvarchar(200) NULL,
	sRelationTelephone nvarchar(200) NULL,
	nRelationTypeID int NULL,
	sRelationSex nvarchar(200) NULL,
	sRelationCertificateName nvarchar(200) NULL,
	nRelationLeaderID int NULL,
	sRelationHeadshipName nvarchar(200) NULL,
	nEntityTypeID int NULL,
	nRelationisOwner int NULL,
	nRelationHeadshipID int NULL
);
GO

CREATE TABLE Customers (
	nCustomerID int IDENTITY(1,1) PRIMARY KEY,
	sName nvarchar(200) NULL,
	sFirstTelephone nvarchar(200) NULL,
	sRegisteredAddress nvarchar(200) NULL,
	nEntityTypeID int NULL,
	sNameSpell nvarchar(200) NULL,
	sNationality nvarchar(200) NULL,
	dtBirthday datetime NULL,
	sGraduate nvarchar(200) NULL,
	sMobile nvarchar(200) NULL,
	sWorkshopName nvarchar(200) NULL,
	sCertificateNo nvarchar(200) NULL,
	sCertificateName nvarchar(200) NULL,
	sCertificateNo2 nvarchar(200) NULL,
	sCertificateName2 nvarchar(200) NULL,
	sAddress nvarchar(200) NULL,
	sResidenceAddressName nvarchar(200) NULL,
	dtRegisteredTime datetime NULL,
	sSex nvarchar(200) NULL,
	sOtherContactPerson nvarchar(200) NULL,
	sIncorporator nvarchar(200) NULL,
	sIncorporatorNational nvarchar(200) NULL,
	sBusinessLicenseNo nvarchar(200) NULL,
	sContactPersonGender nvarchar(200) NULL,
	nOperatorID int NULL,
	sPostalNo nvarchar(200) NULL,
	nNationalID int NULL,
	nCertificationID int NULL,
	nIncorporatorNationalID int NULL,
	sIncorporatorSex nvarchar(200) NULL,
	nRegisteredAddressID int NULL,
	nProjectID int NULL,
	nResidenceAddress int NULL,
	nAvailableStatus int NULL,
	sOperatorName nvarchar(200) NULL,
	sCompanyName nvarchar(200) NULL,
	nDevelopTypeID int NULL,
	sFamilyTelephone nvarchar(200) NULL,
	sCompanyPostalNo nvarchar(200) NULL,
	sContactPerson nvarchar(200) NULL,
	sCompanyType nvarchar(200) NULL,
	sIncorporatorCertificationNo nvarchar(200) NULL,
	sIncorporatorCertificationName nvarchar(200) NULL,
	sTelephone nvarchar(200) NULL,
	sEntityTypeName nvarchar(200) NULL,
	sMarriage nvarchar(200) NULL,
	sFamilyMonthIncome nvarchar(200) NULL,
	sLifeAddress nvarchar(200) NULL,
	sCurrentLivingStatus nvarchar(200) NULL,
	sProfession nvarchar(200) NULL,
	sGraduatedFrom nvarchar(200) NULL,
	sNativePlaceName nvarchar(200) NULL,
	nMarriageID int NULL,
	nCarCountID int NULL,
	nHousingTypeID int NULL,
	nHousingKindID int NULL,
	nHousingAreaID int NULL,
	nGraduateID int NULL,
	sHeadship nvarchar(200) NULL,
	sEmail nvarchar(200) NULL,
	sFax nvarchar(200) NULL,
	nFamilyMonthIncomeID int NULL,
	nHousingCountID int NULL,
	nHousingRange int NULL,
	sProjectName nvarchar(200) NULL,
	sCompanyAverageArea nvarchar(200) NULL,
	sBusinessRange nvarchar(200) NULL,
	sCompanyCarCount nvarchar(200) NULL,
	sCompanyAddr nvarchar(200) NULL,
	sCompanyRegistedAddress nvarchar(200) NULL,
	sCompanyWorkArea nvarchar(200) NULL,
	sCompanyRegistedMoney nvarchar(200) NULL,
	sCompanyTurnOver nvarchar(200) NULL,
	sCompanyWay nvarchar(200) NULL,
	sHouseServiceRent nvarchar(200) NULL,
	sHouseServiceType nvarchar(200) NULL,
	sCompanyInterestRate nvarchar(200) NULL,
	sCompanyPersonSize nvarchar(200) NULL,
	sCompanyWorkDistrictName nvarchar(200) NULL,
	sIdentityTypeName nvarchar(200) NULL,
	nNativePlace int NULL,
	sIDCard nvarchar(200) NULL,
	nProfessionID int NULL,
	nHeadShipID int NULL,
	nWorkRange int NULL,
	nCertificationID2 int NULL,
	nAgeRangeID int NULL,
	dtRegisterSystemTime datetime NULL,
	nCompanyID int NULL,
	sExpectBirthday nvarchar(200) NULL,
	nIdentityTypeID int NULL,
	nCompanyWorkDistrict int NULL,
	dtIncorporatorBirthday datetime NULL,
	nCompanyWayID int NULL,
	nCompanyTurnOverID int NULL,
	nCompanyCarCountID int NULL,
	nHouseServiceTypeID int NULL,
	nCompanyPersonSizeID int NULL,
	nIncorporatorCertificationID int NULL,
	nCompanyTypeID int NULL,
	sIncorporatorTel nvarchar(200) NULL,
	sDevelopType nvarchar(200) NULL,
	sAgeRange nvarchar(200) NULL
);
GO

CREATE TABLE DataDictionaryDetail (
	nDataDictionaryDetailID int IDENTITY(1,1) PRIMARY KEY,
	sFieldNameCHN nvarchar(200) NULL,
	sFieldName nvarchar(200) NULL,
	sType nvarchar(200) NULL,
	nFieldLength int NULL,
	nObjectID int NULL
);
GO

CREATE TABLE DataDictionaryMaster (
	nDataDictionaryMasterID int IDENTITY(1,1) PRIMARY KEY,
	sObjectNameCHN nvarchar(200) NULL,
	nObjectID int NULL,
	sObjectName nvarchar(200) NULL,
	nProjectID int NULL
);
GO

CREATE TABLE DocumentPage (
	nID int IDENTITY(1,1) PRIMARY KEY,
	sBackImage nvarchar(200) NULL,
	nProjectID int NULL,
	nDocumentType int NULL,
	nLeftMargin int NULL,
	nTopMargin int NULL,
	nDocumentPageNum int NULL
);
GO

CREATE TABLE DocumentStructure (
	nDocumentStructureID int IDENTITY(1,1) PRIMARY KEY,
	sTableFieldName nvarchar(200) NULL,
	nShowType int NULL,
	sDefaultValue nvarchar(200) NULL,
	sObjectName nvarchar(200) NULL,
	sFieldName nvarchar(200) NULL,
	nid int NULL,
	nShowWidth int NULL,
	nShowHeight int NULL,
	nLeftSite int NULL,
	nTopSite int NULL,
	nDocumentType int NULL,
	nPageNum int NULL,
	nProjectID int NULL,
	TextBox int NULL,
	TextField int NULL
);
GO

CREATE TABLE DocumentType (
	nDocumentType int IDENTITY(1,1) PRIMARY KEY,
	nDataObjectID int NULL,
	nProjectID int NULL,
	sDocumentName nvarchar(200) NULL,
	nPrintType int NULL
);
GO

CREATE TABLE DocumentValue (
	nDocumentValueID int IDENTITY(1,1) PRIMARY KEY,
	nDocumentID int NULL,
	nDocumentType int NULL,
	nPageNum int NULL,
	nProjectID int NULL,
	sFieldName nvarchar(200) NULL,
	sFieldValue nvarchar(200) NULL
);
GO

-- The texts of the error codes the layers return (-31602, -10021, ...): the code is the key.
CREATE TABLE ErrorInformations (
	nErrorInformationID int PRIMARY KEY,
	sErrorDescription nvarchar(200) NULL
);
GO

CREATE TABLE EventLogs (
	nEventLogID int IDENTITY(1,1) PRIMARY KEY,
	dtEventTime datetime NULL,
	nCompanyID int NULL,
	nProjectID int NULL,
	nUserID int NULL,
	sDescription nvarchar(200) NULL,
	nSystemOperateID int NULL
);
GO

CREATE TABLE FamilyStructure (
	nFamilyStructureID int IDENTITY(1,1) PRIMARY KEY
);
GO

CREATE TABLE FinanceInterfaceTemp (
	nFinanceInterfaceTempID int IDENTITY(1,1) PRIMARY KEY
);
GO

CREATE TABLE FinanceSetting (
	nID int IDENTITY(1,1) PRIMARY KEY,
	sVoucherWord nvarchar(200) NULL,
	nCreditCheckCode1 int NULL,
	nCreditCheckCode12 int NULL,
	nCreditCheckCode2 int NULL,
	nCreditCheckCode22 int NULL,
	nCreditCheckName1 int NULL,
	nCreditCheckName12 int NULL,
	nCreditCheckName2 int NULL,
	nCreditCheckName22 int NULL,
	nCreditCheckTypeName1 int NULL,
	nCreditCheckTypeName12 int NULL,
	nCreditCheckTypeName2 int NULL,
	nCreditCheckTypeName22 int NULL,
	nDebitCheckCode1 int NULL,
	nDebitCheckCode12 int NULL,
	nDebitCheckCode2 int NULL,
	nDebitCheckCode22 int NULL,
	nDebitCheckName1 int NULL,
	nDebitCheckName12 int NULL,
	nDebitCheckName2 int NULL,
	nDebitCheckName22 int NULL,
	nDebitCheckTypeName1 int NULL,
	nDebitCheckTypeName12 int NULL,
	nDebitCheckTypeName2 int NULL,
	nDebitCheckTypeName22 int NULL,
	sCreditSubjectCode1 nvarchar(200) NULL,
	sCreditSubjectCode2 nvarchar(200) NULL,
	sCreditSubjectName1 nvarchar(200) NULL,
	sCreditSubjectName2 nvarchar(200) NULL,
	sDebitSubjectCode1 nvarchar(200) NULL,
	sDebitSubjectCode2 nvarchar(200) NULL,
	sDebitSubjectName1 nvarchar(200) NULL,
	sDebitSubjectName2 nvarchar(200) NULL,
	nOperateType int NULL,
	nProductType int NULL,
	nFundTypeID int NULL,
	nPayedMannerID int NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	nBankID int NULL,
	sBankAccountCode nvarchar(200) NULL,
	nIsBalanced int NULL,
	nOperateDirection int NULL,
	sDescription nvarchar(200) NULL
);
GO

CREATE TABLE FitmentContracts (
	nFitmentContractID int IDENTITY(30000001,1) PRIMARY KEY,
	dlTotalPrices decimal(18,4) NULL,
	nJoinHouseContract int NULL,
	nFitmentID int NULL,
	nContractID int NULL,
	dlSaleTotalPrices decimal(18,4) NULL,
	nHouse2CustomerID int NULL,
	nProjectID int NULL,
	sCurrencySystem nvarchar(200) NULL,
	nActivityStatus int NULL,
	nOldContractID int NULL
);
GO

CREATE TABLE Fitments (
	nFitmentID int IDENTITY(1,1) PRIMARY KEY,
	sFitmentName nvarchar(200) NULL,
	nProjectID int NULL,
	dlArea decimal(18,4) NULL,
	dlTotalPrices decimal(18,4) NULL,
	sConfirmBy nvarchar(200) NULL,
	sFitmentCode nvarchar(200) NULL,
	sCurrencySystem nvarchar(200) NULL,
	sCreator nvarchar(200) NULL,
	dtCreatDate datetime NULL,
	dtConfirmDate datetime NULL,
	sDescription nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	nID int NULL
);
GO

CREATE TABLE FixPricePlanMaster (
	nFixPricePlanMasterID int IDENTITY(1,1) PRIMARY KEY,
	sFixPricePlanMasterName nvarchar(200) NULL,
	nUserID int NULL,
	nActivityStatus int NULL,
	nAllotEntityID int NULL,
	dlBasePrice decimal(18,4) NULL,
	dtUpdateDate datetime NULL,
	nAllotEntityType int NULL,
	nProjectID int NULL
);
GO

CREATE TABLE FixPriceTrial (
	nFixPriceTrialID int IDENTITY(1,1) PRIMARY KEY,
	dlBasePrice decimal(18,4) NULL,
	dlIncrement decimal(18,4) NULL,
	dlTotalPrice decimal(18,4) NULL,
	dlBuildArea decimal(18,4) NULL
);
GO

CREATE TABLE FundType2AccSubject (
	nFundType2AccSubjectID int IDENTITY(1,1) PRIMARY KEY,
	nCompanyID int NULL,
	nFundTypeID int NULL,
	nSubjectID int NULL,
	nUserID int NULL,
	nisBalance int NULL
);
GO

CREATE TABLE FundType2SystemOperate (
	nID int IDENTITY(1,1) PRIMARY KEY,
	nCompanyID int NULL,
	nFundTypeID int NULL,
	nSystemOperateID int NULL
);
GO
-- The page's grid reads the fund type, the operation, the company and the row's key in this order.
CREATE PROCEDURE sp_FundType2SystemOperate_rGetFundType2SystemOperate
	@nCompanyID int
AS
	SELECT nFundTypeID, nSystemOperateID, nCompanyID, nID
	FROM FundType2SystemOperate WHERE nCompanyID = @nCompanyID
	ORDER BY nID;
GO

CREATE TABLE FundTypes (
	nFundTypeID int IDENTITY(1,1) PRIMARY KEY,
	nCompanyID int NULL,
	sFundTypeName nvarchar(200) NULL,
	nFundTypeStatus int NULL,
	dlLateFeeRate decimal(18,4) NULL
);
GO

CREATE TABLE Guaranty (
	nID int IDENTITY(1,1) PRIMARY KEY,
	nContractID int NULL,
	sHypothecLocation nvarchar(200) NULL,
	sHypothecMan nvarchar(200) NULL,
	sHypothecManLocation nvarchar(200) NULL,
	sHypothecUser nvarchar(200) NULL,
	sHypothecUserIDCard nvarchar(200) NULL,
	sHypothecUserTelephone nvarchar(200) NULL,
	sIDCard nvarchar(200) NULL,
	sLocation nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	sTelephone nvarchar(200) NULL,
	nUserID int NULL,
	dtGuarantyRecordDate datetime NULL,
	sGuarantyScount nvarchar(200) NULL,
	dtPresellContractToBankDate datetime NULL,
	dtPresellContractToBarDate datetime NULL,
	dtDeliverToBankDate datetime NULL,
	nHouseID int NULL,
	nProjectID int NULL,
	sUserName nvarchar(200) NULL,
	dtFinishDate datetime NULL
);
GO

CREATE TABLE House2Customer (
	nHouse2CustomerID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	dtCreateTime datetime NULL,
	dtUpdateTime datetime NULL,
	nActivityStatus int NULL,
	nContractID int NULL,
	nHouseID int NULL,
	nProjectID int NULL
);
GO

CREATE TABLE HouseBacks (
	nHouseBackID int IDENTITY(1,1) PRIMARY KEY,
	nContractID int NULL,
	dtApplyDate datetime NULL,
	sReason nvarchar(200) NULL,
	sConfirmByCharge nvarchar(200) NULL,
	dtChargeConfirmDate datetime NULL,
	sChargeProcessMind nvarchar(200) NULL,
	sConfirmByManager nvarchar(200) NULL,
	dtManagerConfirmDate datetime NULL,
	sManagerProcessMind nvarchar(200) NULL,
	sEngineer nvarchar(200) NULL,
	dtEngineerAuditDate datetime NULL,
	sEngineerOpinion nvarchar(200) NULL,
	sConfirmByLawDepartmentPrincipal nvarchar(200) NULL,
	dtLawDepartmentConfirmDate datetime NULL,
	sLawDepartmentConfirmProcessMind nvarchar(200) NULL,
	sConfirmByFinancialPrincipal nvarchar(200) NULL,
	dtFinancialPrincipalConfirmDate datetime NULL,
	sFinancialParincipalProcessMind nvarchar(200) NULL,
	sConfirmByProjectPrincipal nvarchar(200) NULL,
	dtProjectPrincipalConfirmDate datetime NULL,
	sProjectPrincipalProcessMind nvarchar(200) NULL,
	dlDiscountAmount decimal(18,4) NULL,
	dlBackHouseAmount decimal(18,4) NULL,
	dlHandlingCharge decimal(18,4) NULL,
	sHouseBackMode nvarchar(200) NULL,
	dtHandlingChargeDate datetime NULL,
	dtMoneyBackDate datetime NULL,
	dtSaleControlAuditDate datetime NULL,
	sSaleControl nvarchar(200) NULL,
	nProjectID int NULL,
	dlMoneyBackConfirm decimal(18,4) NULL,
	nHouseEventID int NULL
);
GO

CREATE TABLE HouseChanges (
	nHouseChangeID int IDENTITY(1,1) PRIMARY KEY,
	nOldContractID int NULL,
	nHouseEventID int NULL,
	nNewContractID int NULL,
	nNewHouseID int NULL,
	sReason nvarchar(200) NULL,
	dtApplyDate datetime NULL,
	sConfirmByCharge nvarchar(200) NULL,
	sChargeProcessMind nvarchar(200) NULL,
	dtChargeConfirmDate datetime NULL,
	sConfirmByManager nvarchar(200) NULL,
	sManagerProcessMind nvarchar(200) NULL,
	dtManagerConfirmDate datetime NULL,
	sConfirmByFinancialPrincipal nvarchar(200) NULL,
	sFinancialParincipalProcessMind nvarchar(200) NULL,
	dtFinancialPrincipalConfirmDate datetime NULL,
	sConfirmByProjectPrincipal nvarchar(200) NULL,
	sProjectPrincipalProcessMind nvarchar(200) NULL,
	dtProjectPrincipalConfirmDate datetime NULL,
	sConfirmByLawDepartmentPrincipal nvarchar(200) NULL,
	sLawDepartmentConfirmProcessMind nvarchar(200) NULL,
	dtLawDepartmentConfirmDate datetime NULL,
	sConfirmByCompanyLeader nvarchar(200) NULL,
	sCompanyLeaderProcessMind nvarchar(200) NULL,
	dtCompanyLeaderConfirmDate datetime NULL,
	dlMoneyBackConfirm decimal(18,4) NULL,
	dlHandlingCharge decimal(18,4) NULL,
	nProjectID int NULL,
	dlOldDiscount decimal(18,4) NULL,
	dlNewDiscount decimal(18,4) NULL,
	dlOldPrices decimal(18,4) NULL,
	dlNewPrices decimal(18,4) NULL,
	sMoneyBackExecutor nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	dtHandlingChargeDate datetime NULL,
	nOldHouseID int NULL
);
GO

CREATE TABLE HouseDiscounts (
	nHouseDiscountID int IDENTITY(1,1) PRIMARY KEY,
	nNewContractID int NULL,
	nHouseEventID int NULL,
	nOldContractID int NULL,
	sReason nvarchar(200) NULL,
	dtHandlingChargeDate datetime NULL,
	sConfirmByCharge nvarchar(200) NULL,
	sChargeProcessMind nvarchar(200) NULL,
	dtChargeConfirmDate datetime NULL,
	sConfirmByManager nvarchar(200) NULL,
	sManagerProcessMind nvarchar(200) NULL,
	dtManagerConfirmDate datetime NULL,
	sConfirmByFinancialPrincipal nvarchar(200) NULL,
	sFinancialParincipalProcessMind nvarchar(200) NULL,
	dtFinancialPrincipalConfirmDate datetime NULL,
	sConfirmByCompanyLeader nvarchar(200) NULL,
	sCompanyLeaderProcessMind nvarchar(200) NULL,
	dtCompanyLeaderConfirmDate datetime NULL,
	dlMoneyBackConfirm decimal(18,4) NULL,
	dlHandlingCharge decimal(18,4) NULL,
	sProcessMemo nvarchar(200) NULL,
	nProjectID int NULL,
	dlOldDiscount decimal(18,4) NULL,
	dlNewDiscount decimal(18,4) NULL,
	dlOldPrices decimal(18,4) NULL,
	dlNewPrices decimal(18,4) NULL,
	sMoneyBackExecutor nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL
);
GO

CREATE TABLE HouseEvents (
	nHouseEventID int IDENTITY(1,1) PRIMARY KEY,
	dtApplyDate datetime NULL,
	dtCheckDate datetime NULL,
	dtConfirmDate datetime NULL,
	dtFinanceCheckDate datetime NULL,
	dtHappenDateTime datetime NULL,
	nContractID int NULL,
	nSystemOperateID int NULL,
	nEventType int NULL,
	nHouseID int NULL,
	sExecutor nvarchar(200) NULL,
	sFinanceChecker nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	nProjectID int NULL,
	nCustomerID int NULL,
	nProcessID int NULL,
	nFinishSatus int NULL
);
GO

CREATE TABLE HousePapers (
	nHousePaperID int IDENTITY(1,1) PRIMARY KEY,
	dlContractTax decimal(18,4) NULL,
	dlHousePaperCharge decimal(18,4) NULL,
	dlOtherCharge decimal(18,4) NULL,
	dlStampTax decimal(18,4) NULL,
	dlTradeCharge decimal(18,4) NULL,
	dlApplique decimal(18,4) NULL,
	dlBlueStampJoinCharge decimal(18,4) NULL,
	dtHaveRecordDate datetime NULL,
	dtOnRecordDate datetime NULL,
	dtTakePaperDate datetime NULL,
	dtTransactDate datetime NULL,
	dtTranBankDate datetime NULL,
	dtRockRegistDate datetime NULL,
	sHousePaperCode nvarchar(200) NULL,
	sHousePaperTogetherCode nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	sTakePaperCertificate nvarchar(200) NULL,
	sTakePaperMan nvarchar(200) NULL,
	sUnitiveCode nvarchar(200) NULL,
	sConsigner nvarchar(200) NULL,
	dlPublicMaintainFund decimal(18,4) NULL,
	nCustomerID int NULL,
	nHouse2CustomerID int NULL,
	nHouseID int NULL,
	nProjectID int NULL
);
GO

CREATE TABLE HousePapersDataExtends (
	nHousePapersDataExtendID int IDENTITY(1,1) PRIMARY KEY,
	sAcceptName nvarchar(200) NULL,
	dtAcceptTime datetime NULL,
	sRemark nvarchar(200) NULL,
	nCustomerSortID int NULL,
	nHousePaperDataID int NULL,
	nAcceptState int NULL,
	nHousePaperID int NULL,
	sCustomerSortName nvarchar(200) NULL,
	sHousePaperDataName nvarchar(200) NULL
);
GO

CREATE TABLE HouseRenames (
	nHouseRenameID int IDENTITY(1,1) PRIMARY KEY,
	sReason nvarchar(200) NULL,
	dtHandlingChargeDate datetime NULL,
	dlHandlingCharge decimal(18,4) NULL,
	nNewContractID int NULL,
	nOldContractID int NULL,
	sOldCustomerName nvarchar(200) NULL,
	sNewCustomerName nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	nNewCustomerID int NULL,
	nOldCustomerID int NULL,
	nProjectID int NULL,
	nHouseEventID int NULL
);
GO

CREATE TABLE HouseRentChangeRentEvent (
	nHouseRentChangeRentEventID int IDENTITY(1,1) PRIMARY KEY,
	dlTotalPrice decimal(18,4) NULL,
	dlRentPrice decimal(18,4) NULL,
	dtChangeRentDate datetime NULL,
	dtChangeRentRatifyDate datetime NULL,
	sChangeRentRatifyMes nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	sChangeRentRatifier nvarchar(200) NULL,
	nContractID int NULL,
	nHouseRentEventID nvarchar(200) NULL,
	nChangeRentEventID int NULL,
	sCurrencyType nvarchar(200) NULL,
	dlOldRentPrice decimal(18,4) NULL,
	dlOldTotalPrice decimal(18,4) NULL
);
GO

CREATE TABLE HouseRentContract (
	nHouseRentContractID int IDENTITY(1,1) PRIMARY KEY,
	nUserID int NULL,
	sAdvertisementplaceDec nvarchar(200) NULL,
	sBreachContractDec nvarchar(200) NULL,
	dlInExchangeRate decimal(18,4) NULL,
	dtFitmentBeginDate datetime NULL,
	dtFitmentFinishDate datetime NULL,
	sMobilePlace nvarchar(200) NULL,
	sNoRentCourse nvarchar(200) NULL,
	nOldContractID int NULL,
	sRemark nvarchar(200) NULL,
	dtFormalContractDate datetime NULL,
	dtRentBeginDate datetime NULL,
	sRentCourse nvarchar(200) NULL,
	dtRentEndDate datetime NULL,
	sTelephoneDec nvarchar(200) NULL,
	dtTempContractDate datetime NULL,
	sTempContractNo nvarchar(200) NULL,
	sFormalContractNo nvarchar(200) NULL,
	nTempContractNo int NULL,
	nFormalContractNo int NULL,
	sOtherDec nvarchar(200) NULL,
	sCustomerName nvarchar(200) NULL,
	nContractID int NULL,
	nProjectID int NULL,
	dlRentPrice decimal(18,4) NULL,
	dlTotalPrice decimal(18,4) NULL,
	nContractState int NULL,
	sRentHouseID nvarchar(200) NULL,
	sHouseName nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL
);
GO

CREATE TABLE HouseRentContractCustomerExtends (
	nHouseRentContractCustomerExtendID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	sCustomerName nvarchar(200) NULL,
	nContractType int NULL
);
GO

CREATE TABLE HouseRentContractHouseExtends (
	nHouseRentContractHouseExtendID int IDENTITY(1,1) PRIMARY KEY,
	nHouseID int NULL
);
GO

CREATE TABLE HouseRentEvent (
	nHouseRentEventID int IDENTITY(1,1) PRIMARY KEY,
	nContractID int NULL,
	nEventType int NULL,
	nHouseID int NULL,
	nProjectID int NULL,
	nUserID int NULL,
	nOperaterID int NULL,
	dtOccorDate datetime NULL,
	dtRatifyDate datetime NULL,
	sEventRatifier nvarchar(200) NULL,
	sRatifyContain nvarchar(200) NULL,
	sEventDec nvarchar(200) NULL
);
GO

CREATE TABLE HouseRentExpense (
	nHouseRentExpenseID int IDENTITY(1,1) PRIMARY KEY,
	nContractID int NULL,
	sCurrencyType nvarchar(200) NULL,
	nExchangeRateType int NULL,
	nRentExpenseID int NULL,
	nExpenseProjectID int NULL,
	sExpenseProjectName nvarchar(200) NULL,
	nParentProjectID int NULL,
	sPaymentCycle nvarchar(200) NULL,
	dtPaymentDate datetime NULL,
	nPaymentModeID int NULL,
	dlPaymentValue decimal(18,4) NULL,
	sRemark nvarchar(200) NULL,
	nUserID int NULL,
	sPaymentModeName nvarchar(200) NULL,
	sPaymentModeType nvarchar(200) NULL
);
GO
CREATE PROCEDURE sp_HouseRentExpense_dtGetRentExpenseByContractID
	@nContractID int
AS
	-- the rent expense number first: the pages' grid reads it from the first cell
	SELECT nRentExpenseID, nContractID, sCurrencyType, nExchangeRateType, nExpenseProjectID, sExpenseProjectName, nParentProjectID,
		sPaymentCycle, dtPaymentDate, nPaymentModeID, dlPaymentValue, sRemark, nUserID, sPaymentModeName, sPaymentModeType, nHouseRentExpenseID
	FROM HouseRentExpense WHERE nContractID = @nContractID
	ORDER BY nRentExpenseID;
GO

CREATE TABLE HouseRentPaymentMode (
	nPaymentModeID int IDENTITY(1,1) PRIMARY KEY,
	sPaymentCycle nvarchar(200) NULL,
	sPaymentModeName nvarchar(200) NULL,
	sPaymentModeType nvarchar(200) NULL
);
GO

CREATE TABLE HouseRentProcess (
	nHouseRentProcessID int IDENTITY(1,1) PRIMARY KEY,
	nSystemOperateID int NULL,
	nCompleteStatus int NULL,
	sItemName nvarchar(200) NULL,
	nRentProcessID int NULL,
	nPrefixProcess int NULL,
	dtFinishTimeLimit datetime NULL,
	dtFinishTime datetime NULL,
	nContractID int NULL,
	dlMoneyPayLeft decimal(18,4) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	dlMoneyToPay decimal(18,4) NULL,
	dlMoneyPayed decimal(18,4) NULL,
	dlPrincipalDeratePay decimal(18,4) NULL,
	sDescription nvarchar(200) NULL,
	dlLateFeeToPay decimal(18,4) NULL,
	dlLateFeePayed decimal(18,4) NULL,
	dlLateFeePayLeft decimal(18,4) NULL,
	dlLateDeratePay decimal(18,4) NULL,
	nProcessOrder int NULL,
	nExpenseProjectID int NULL,
	sExpenseProjectName nvarchar(200) NULL,
	nFundTypeID int NULL,
	sPaymentTypeName nvarchar(200) NULL,
	nProductType int NULL,
	sRemark nvarchar(200) NULL
);
GO

CREATE TABLE HouseRentProcessTemplate (
	nHouseRentProcessTemplateID int IDENTITY(1,1) PRIMARY KEY,
	nTemplateID int NULL,
	nRentProcessID int NULL,
	nSystemOperateID int NULL,
	sItemName nvarchar(200) NULL,
	nProcessOrder int NULL,
	nPrefixProcess int NULL,
	nTimeInterval int NULL,
	nCompleteStatus int NULL,
	dtFinishTime datetime NULL,
	nContractID int NULL,
	nExpenseProjectID int NULL,
	sExpenseProjectName nvarchar(200) NULL,
	nFundTypeID int NULL,
	sPaymentTypeName nvarchar(200) NULL,
	nProductType int NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	dlMoneyToPay decimal(18,4) NULL,
	dlMoneyPayed decimal(18,4) NULL,
	dlMoneyPayLeft decimal(18,4) NULL,
	dlPrincipalDeratePay decimal(18,4) NULL,
	dlLateFeeToPay decimal(18,4) NULL,
	dlLateFeePayed decimal(18,4) NULL,
	dlLateFeePayLeft decimal(18,4) NULL,
	dlLateDeratePay decimal(18,4) NULL,
	sDescription nvarchar(200) NULL,
	sRemark nvarchar(200) NULL
);
GO

CREATE TABLE HouseTypes (
	nHouseTypeID int IDENTITY(1,1) PRIMARY KEY,
	sHouseTypeName nvarchar(200) NULL,
	sHouseTypeCode nvarchar(200) NULL,
	nProjectID int NULL
);
GO

CREATE TABLE Houses (
	nHouseID int IDENTITY(1,1) PRIMARY KEY,
	dlHouseRentPrice decimal(18,4) NULL,
	sRentCurrencyType nvarchar(200) NULL,
	nHouseRentState int NULL,
	sSaleStatusDesc nvarchar(200) NULL,
	sHouseName nvarchar(200) NULL,
	dlBuildArea decimal(18,4) NULL,
	dlUseArea decimal(18,4) NULL,
	dlFinishBuildArea decimal(18,4) NULL,
	dlFinishUseArea decimal(18,4) NULL,
	dlGardenArea decimal(18,4) NULL,
	dlFinishGardenArea decimal(18,4) NULL,
	dlBasementArea decimal(18,4) NULL,
	dlFinishBasementArea decimal(18,4) NULL,
	sBuildType nvarchar(200) NULL,
	dlPublicArea decimal(18,4) NULL,
	dlUnitPrice decimal(18,4) NULL,
	dlTotalPrices decimal(18,4) NULL,
	sHouseCode nvarchar(200) NULL,
	nBuildingID int NULL,
	sHouseTypeName nvarchar(200) NULL,
	dlTerraceArea decimal(18,4) NULL,
	dlFinishPublicArea decimal(18,4) NULL,
	nSaleStatusID int NULL,
	sPeriodName nvarchar(200) NULL,
	dtBeginSaleDate datetime NULL,
	sUnitName nvarchar(200) NULL,
	sFloorName nvarchar(200) NULL,
	sHouseNo nvarchar(200) NULL,
	dlFlatArea decimal(18,4) NULL,
	sContractHouseNo nvarchar(200) NULL,
	sFaceTo nvarchar(200) NULL,
	sStructure nvarchar(200) NULL,
	sHouseUseName nvarchar(200) NULL,
	sCurrencySystem nvarchar(200) NULL,
	sHouseBuildStructure nvarchar(200) NULL,
	nIsBalanced int NULL,
	sDevelopCompany nvarchar(200) NULL,
	sEquipment nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	sHouseTypePicture nvarchar(200) NULL,
	sRegionName nvarchar(200) NULL,
	sBuildingName nvarchar(200) NULL,
	nHouseTypeID int NULL,
	sProjectName nvarchar(200) NULL,
	sHouseVerificationCode nvarchar(200) NULL,
	sHouseVerificationName nvarchar(200) NULL,
	sOutGarageCode nvarchar(200) NULL,
	sFitmentVerificationCode nvarchar(200) NULL,
	sFitmentVerificationName nvarchar(200) NULL,
	nProjectID int NULL,
	dlFinishFlatArea decimal(18,4) NULL,
	sFitmentStandard nvarchar(200) NULL,
	sDoorNumber nvarchar(200) NULL,
	nUnitSN int NULL,
	nFloorNo int NULL,
	nHouseStyleID int NULL,
	nHouseSN int NULL,
	sHouseTypePictureDesc nvarchar(200) NULL,
	sStructurePicture nvarchar(200) NULL,
	dlLowest decimal(18,4) NULL,
	nPeriodID int NULL,
	nHouseUseID int NULL,
	dlConstructionArea decimal(18,4) NULL,
	dlConstructionAreaUnitPrice decimal(18,4) NULL,
	sHouseStyle nvarchar(200) NULL,
	nRegionID int NULL
);
GO

CREATE TABLE IdentityDiscount (
	nIdentityDiscountID int IDENTITY(1,1) PRIMARY KEY,
	sDiscountName nvarchar(200) NULL,
	nIdentityTypeID int NULL,
	dlDiscount decimal(18,4) NULL,
	dtCreateDate datetime NULL,
	nRelationEntityType int NULL,
	nRelationEntityID int NULL,
	sCreator nvarchar(200) NULL
);
GO

CREATE TABLE InvoiceBooks (
	nInvoiceBookID int IDENTITY(1,1) PRIMARY KEY,
	sBeginCode nvarchar(200) NULL,
	sEndCode nvarchar(200) NULL,
	sBookCode nvarchar(200) NULL,
	nCompanyID int NULL,
	sDigital nvarchar(200) NULL,
	sGetUser nvarchar(200) NULL,
	dtPurchaseDate datetime NULL,
	sRemark nvarchar(200) NULL,
	dtUseDate datetime NULL,
	nUserID int NULL,
	dtVerifyCancelDate datetime NULL,
	nUseEntityType int NULL,
	nUseCompanyID int NULL,
	nUseProjectID int NULL,
	nisCheck int NULL,
	nVerifyCancel int NULL
);
GO

CREATE TABLE Invoices (
	nInvoiceID int IDENTITY(1,1) PRIMARY KEY,
	sPayer nvarchar(200) NULL,
	nInvoiceStatus int NULL,
	nProductID int NULL,
	dlRegisterMoney decimal(18,4) NULL,
	dtCreatDate datetime NULL,
	nCustomerID int NULL,
	nProductType int NULL,
	nProjectID int NULL,
	nUserID int NULL,
	sCreator nvarchar(200) NULL,
	sDocket nvarchar(200) NULL,
	sKeeper nvarchar(200) NULL,
	sInvoiceCode nvarchar(200) NULL,
	sPayerCompany nvarchar(200) NULL,
	nContractID int NULL,
	nNewInvoiceID int NULL,
	nInvoiceBookID int NULL
);
GO

CREATE TABLE MarketingActivity (
	nMarketingActivityID int IDENTITY(1,1) PRIMARY KEY,
	nMarkingActivityID int NULL,
	dlBudgetCost decimal(18,4) NULL,
	dtBeginDate datetime NULL,
	dtEndDate datetime NULL,
	nEffectDays int NULL,
	sAttendDepartment nvarchar(200) NULL,
	sAttendDescription nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	sMarkingActivityTopic nvarchar(200) NULL,
	dlActivityCost decimal(18,4) NULL,
	sCharacterDescript nvarchar(200) NULL,
	nMarkingActivityTypeID int NULL,
	nEntityID int NULL,
	nAllotTypeID int NULL
);
GO

CREATE TABLE MarketingActivityAttend (
	nMarketingActivityAttendID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	sCustomerName nvarchar(200) NULL
);
GO

CREATE TABLE MasterCustomers (
	nMasterCustomerID int IDENTITY(1,1) PRIMARY KEY,
	sName nvarchar(200) NULL,
	sNameSpell nvarchar(200) NULL,
	sTelephone nvarchar(200) NULL,
	sCertificateName nvarchar(200) NULL,
	sCertificateNo nvarchar(200) NULL,
	sClubNo nvarchar(200) NULL,
	dtRegisteredTime datetime NULL,
	nAvailableStatus int NULL,
	nRegisterCompanyID int NULL
);
GO

CREATE TABLE MemberActivity (
	nMemberActivityID int IDENTITY(1,1) PRIMARY KEY,
	sMemberActivityName nvarchar(200) NULL,
	sTopicDescription nvarchar(200) NULL,
	sCustomerRange nvarchar(200) NULL,
	dlActivityCost decimal(18,4) NULL,
	sMasterTransact nvarchar(200) NULL,
	sAssistTransact nvarchar(200) NULL,
	sActivityAddress nvarchar(200) NULL,
	dtPlanEndDate datetime NULL,
	dtBeginDate datetime NULL,
	dtEndDate datetime NULL,
	sRemark nvarchar(200) NULL,
	nActivityStatus int NULL,
	nClubEventTypeID int NULL
);
GO

CREATE TABLE MenuDictionary (
	nMenuDictionaryID int IDENTITY(1,1) PRIMARY KEY,
	nSystemOperateID int NULL,
	sMenuName nvarchar(200) NULL,
	nMenuID int NULL,
	nModuleID int NULL,
	sModuleName nvarchar(200) NULL,
	sMenuPicture nvarchar(200) NULL,
	sDisableMenuPicture nvarchar(200) NULL,
	nMenuOrder int NULL,
	nMenuLevel int NULL,
	nParentMenuID int NULL,
	nRootID int NULL,
	nMenuStatus int NULL
);
GO

CREATE TABLE Modules (
	nModuleID int IDENTITY(1,1) PRIMARY KEY,
	sFootImage nvarchar(200) NULL,
	sHeadImage1 nvarchar(200) NULL,
	sHeadImage2 nvarchar(200) NULL,
	sHeadImage3 nvarchar(200) NULL,
	sHeadImage4 nvarchar(200) NULL,
	sHeadBackColor nvarchar(200) NULL,
	sForeColor nvarchar(200) NULL,
	sSelectedForeColor nvarchar(200) NULL,
	sModuleName nvarchar(200) NULL
);
GO

CREATE TABLE Navigation (
	nNavigationID int IDENTITY(1,1) PRIMARY KEY,
	sNavigationName nvarchar(200) NULL,
	nParentNavigationID int NULL,
	sNavigationPage nvarchar(200) NULL
);
GO

CREATE TABLE Operator2Customer (
	nOperator2CustomerID int IDENTITY(1,1) PRIMARY KEY,
	nOperatorID int NULL,
	nHoldStatusID int NULL,
	sOperatorName nvarchar(200) NULL,
	sHoldStatusName nvarchar(200) NULL,
	nRightType int NULL
);
GO

CREATE TABLE OpportunityPhases (
	nOpportunityPhaseID int IDENTITY(1,1) PRIMARY KEY,
	sPhaseName nvarchar(200) NULL,
	dlPhaseRate decimal(18,4) NULL,
	nPhaseOrder int NULL,
	nActivityStatus int NULL,
	sPhaseDescription nvarchar(200) NULL,
	nProjectID int NULL,
	nUserID int NULL,
	dtCreateDate datetime NULL
);
GO

CREATE TABLE OutstandingAchievementAsses (
	nOutstandingAchievementAssID int IDENTITY(1,1) PRIMARY KEY,
	nCurrentOpportunity int NULL,
	nOrigialOpportunity int NULL,
	nFailedOpportunity int NULL,
	nNewCustomer int NULL,
	dlPlanSaleAmount decimal(18,4) NULL,
	dlFactSaleAmount decimal(18,4) NULL,
	dlPlanBackAmount decimal(18,4) NULL,
	dlFactBackAmount decimal(18,4) NULL,
	sOperatorName nvarchar(200) NULL,
	nProjectID int NULL
);
GO

CREATE TABLE Parking2Customer (
	nParking2CustomerID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	dtCreateTime datetime NULL,
	dtUpdateTime datetime NULL,
	nActivityStatus int NULL,
	nParkingContractID int NULL,
	nParkingID int NULL,
	nProjectID int NULL
);
GO

CREATE TABLE ParkingBacks (
	nParkingBackID int IDENTITY(1,1) PRIMARY KEY,
	nParkingContractID int NULL,
	dtHandlingChargeDate datetime NULL,
	sReason nvarchar(200) NULL,
	sSaleControl nvarchar(200) NULL,
	dtSaleControlCheckDate datetime NULL,
	sSaleControlOpinion nvarchar(200) NULL,
	sSaleManage nvarchar(200) NULL,
	dtSaleManageCheckDate datetime NULL,
	sSaleManageOpinion nvarchar(200) NULL,
	sMoneyBackConfirmBy nvarchar(200) NULL,
	dtMoneyBackConfirmDate datetime NULL,
	sMoneyBackOpinion nvarchar(200) NULL,
	sLeader nvarchar(200) NULL,
	dtLeaderCheckDate datetime NULL,
	sLeaderOpinion nvarchar(200) NULL,
	dlDiscountMoney decimal(18,4) NULL,
	dlTotalMoneyBack decimal(18,4) NULL,
	dlHandlingCharge decimal(18,4) NULL,
	sBackParkingType nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	dlMoneyBackConfirm decimal(18,4) NULL,
	dlMoneyPayed decimal(18,4) NULL,
	nProjectID int NULL,
	nParkingEventID int NULL
);
GO

CREATE TABLE ParkingChanges (
	nParkingChangeID int IDENTITY(1,1) PRIMARY KEY,
	nOldParkingContractID int NULL,
	nParkingEventID int NULL,
	nNewParkingID int NULL,
	nNewParkingContractID int NULL,
	sReason nvarchar(200) NULL,
	dtHandlingChargeDate datetime NULL,
	sSaleControl nvarchar(200) NULL,
	sSaleControlOpinion nvarchar(200) NULL,
	dtSaleControlCheckDate datetime NULL,
	sSaleManage nvarchar(200) NULL,
	sSaleManageOpinion nvarchar(200) NULL,
	dtSaleManageCheckDate datetime NULL,
	sMoneyBackConfirmBy nvarchar(200) NULL,
	sMoneyBackConfirmMind nvarchar(200) NULL,
	dtMoneyBackConfirmDate datetime NULL,
	sLeader nvarchar(200) NULL,
	sLeaderOpinion nvarchar(200) NULL,
	dtLeaderCheckDate datetime NULL,
	dlMoneyBackConfirm decimal(18,4) NULL,
	dlHandlingCharge decimal(18,4) NULL,
	nProjectID int NULL,
	dlOldDiscount decimal(18,4) NULL,
	dlNewDiscount decimal(18,4) NULL,
	dlOldPrices decimal(18,4) NULL,
	dlNewPrices decimal(18,4) NULL,
	sMoneyBackExecutor nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL
);
GO

CREATE TABLE ParkingContracts (
	nParkingContractID int IDENTITY(20000001,1) PRIMARY KEY,
	dtGiveParkingTime datetime NULL,
	dlUnitPriceManagement decimal(18,4) NULL,
	sSalesCertificateNo nvarchar(200) NULL,
	sPayBank nvarchar(200) NULL,
	sPayBankAccount nvarchar(200) NULL,
	sArbitrationMethod nvarchar(200) NULL,
	sNotarialState nvarchar(200) NULL,
	sExportCertificateNo nvarchar(200) NULL,
	sContact nvarchar(200) NULL,
	sParkingCode nvarchar(200) NULL,
	dlSalePrice decimal(18,4) NULL,
	nJoinHouseContract int NULL,
	dtSalesTime datetime NULL,
	sCustomerName nvarchar(200) NULL,
	sPaymentMethod nvarchar(200) NULL,
	dlSaleUnitPrice decimal(18,4) NULL,
	dlDiscount decimal(18,4) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	sSales nvarchar(200) NULL,
	dlTakeMoney decimal(18,4) NULL,
	dlTakeRatio decimal(18,4) NULL,
	nContractID int NULL,
	dlParkingArea decimal(18,4) NULL,
	nParkingID int NULL,
	nPaymentTemplateID int NULL,
	nActivityStatus int NULL,
	nOldParkingContractID int NULL,
	nProjectID int NULL,
	nHistoryStatus int NULL,
	dtContractTime datetime NULL,
	nUserID int NULL,
	dlFirstMoney decimal(18,4) NULL,
	dlParkingTotalPrice decimal(18,4) NULL,
	nHouseID int NULL,
	sRemark nvarchar(200) NULL
);
GO

CREATE TABLE ParkingDiscounts (
	nParkingDiscountID int IDENTITY(1,1) PRIMARY KEY,
	nOldParkingContractID int NULL,
	sReason nvarchar(200) NULL,
	dtHandlingChargeDate datetime NULL,
	sConfirmByCharge nvarchar(200) NULL,
	sChargeProcessMind nvarchar(200) NULL,
	dtChargeConfirmDate datetime NULL,
	sConfirmByManager nvarchar(200) NULL,
	sManagerProcessMind nvarchar(200) NULL,
	dtManagerConfirmDate datetime NULL,
	sConfirmByFinancialPrincipal nvarchar(200) NULL,
	sFinancialParincipalProcessMind nvarchar(200) NULL,
	dtFinancialPrincipalConfirmDate datetime NULL,
	sConfirmByCompanyLeader nvarchar(200) NULL,
	sCompanyLeaderProcessMind nvarchar(200) NULL,
	dtCompanyLeaderConfirmDate datetime NULL,
	dlMoneyBackConfirm decimal(18,4) NULL,
	dlHandlingCharge decimal(18,4) NULL,
	nNewParkingContractID int NULL,
	nProjectID int NULL,
	dlOldDiscount decimal(18,4) NULL,
	dlNewDiscount decimal(18,4) NULL,
	dlOldPrices decimal(18,4) NULL,
	dlNewPrices decimal(18,4) NULL,
	sMoneyBackExecutor nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	nParkingEventID int NULL
);
GO

CREATE TABLE ParkingEvents (
	nParkingEventID int IDENTITY(1,1) PRIMARY KEY,
	nParkingContractID int NULL,
	dtApplyDate datetime NULL,
	dtCheckDate datetime NULL,
	dtConfirmDate datetime NULL,
	dtFinanceCheckDate datetime NULL,
	dtHappenDateTime datetime NULL,
	nEventType int NULL,
	nParkingID int NULL,
	sExecutor nvarchar(200) NULL,
	sFinanceChecker nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	nProjectID int NULL,
	nCustomerID int NULL
);
GO

CREATE TABLE ParkingRenames (
	nParkingRenameID int IDENTITY(1,1) PRIMARY KEY,
	nOldParkingContractID int NULL,
	nParkingEventID int NULL,
	nNewParkingContractID int NULL,
	sReason nvarchar(200) NULL,
	dtHandlingChargeDate datetime NULL,
	dlHandlingCharge decimal(18,4) NULL,
	sOldCustomerName nvarchar(200) NULL,
	sNewCustomerName nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	nNewCustomerID int NULL,
	nOldCustomerID int NULL,
	nProjectID int NULL
);
GO

CREATE TABLE ParkingTypes (
	nParkingTypeID int IDENTITY(1,1) PRIMARY KEY,
	sParkingTypeName nvarchar(200) NULL
);
GO

CREATE TABLE Parkings (
	nParkingID int IDENTITY(1,1) PRIMARY KEY,
	sparkingCode nvarchar(200) NULL,
	sParkingTypeName nvarchar(200) NULL,
	dlArea decimal(18,4) NULL,
	dlUnitPrice decimal(18,4) NULL,
	dlTotalPrices decimal(18,4) NULL,
	sSaleStatusDesc nvarchar(200) NULL,
	nSaleStatusID int NULL,
	nAllotTypeID int NULL,
	nRegionID int NULL,
	nBuildingID int NULL,
	sProjectName nvarchar(200) NULL,
	sRegionName nvarchar(200) NULL,
	sBuildingName nvarchar(200) NULL,
	nParkingTypeID int NULL,
	sParkingVerificationCode nvarchar(200) NULL,
	sParkingVerificationName nvarchar(200) NULL,
	sCurrencySystem nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	nProjectID int NULL,
	nKindID int NULL
);
GO

CREATE TABLE PayedManner2AccSubject (
	nPayedManner2AccSubjectID int IDENTITY(1,1) PRIMARY KEY,
	nCompanyID int NULL,
	nPayedMannerID int NULL,
	nSubjectID int NULL,
	sDeVoucherWord nvarchar(200) NULL,
	sVoucherWord nvarchar(200) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	nUserID int NULL
);
GO

CREATE TABLE PayedManners (
	nPayedMannerID int IDENTITY(1,1) PRIMARY KEY,
	nCompanyID int NULL,
	sPayedMannerName nvarchar(200) NULL,
	nPayedMannerTypeID int NULL,
	nPayedMannerStatus int NULL
);
GO

CREATE TABLE PaymentListTemplate (
	nPaymentListTemplateID int IDENTITY(1,1) PRIMARY KEY,
	nTemplateID int NULL,
	nStartID int NULL,
	nTemplateItemID int NULL,
	sItemName nvarchar(200) NULL,
	nStartType int NULL,
	nTimeIntervalUnit int NULL,
	dtStartTime datetime NULL,
	nTimeInterval int NULL,
	dlAdjustSpecially decimal(18,4) NULL,
	dlPaymentMoney decimal(18,4) NULL,
	dlPaymentRatio decimal(18,4) NULL,
	sAdjustReason nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	nSystemOperateID int NULL,
	nPaymentType int NULL,
	nPaymentSetType int NULL,
	nPaymentHouseType int NULL,
	nHouseStatus int NULL,
	nMoneyPrecision int NULL,
	nMoneyInElse int NULL,
	nItemOrder int NULL
);
GO

CREATE TABLE PaymentTemplate (
	nPaymentTemplateID int IDENTITY(1,1) PRIMARY KEY,
	sTemplateName nvarchar(200) NULL,
	nTemplateID int NULL,
	dlBankTakeRatio decimal(18,4) NULL,
	nTemplateTypeID int NULL,
	dlDiscount decimal(18,4) NULL,
	nProjectID int NULL,
	sTemplateCode nvarchar(200) NULL,
	dtEstablishTime datetime NULL,
	nProductType int NULL,
	sTemplateType nvarchar(200) NULL,
	sBankName nvarchar(200) NULL,
	nFirstPeriodType int NULL,
	dlFirstPeriodRatio decimal(18,4) NULL,
	dlFirstPeriodMoney decimal(18,4) NULL,
	sYearOrPeriod nvarchar(200) NULL,
	nBankTakePeriod int NULL,
	dlInnerTakeRatio decimal(18,4) NULL,
	dlInnerTakePeriod decimal(18,4) NULL,
	nMonthsOfYear int NULL,
	dlBankTakeMonthInterestRate decimal(18,4) NULL,
	dlInnerTakeMonthInterestRate decimal(18,4) NULL,
	sCountMethod nvarchar(200) NULL,
	nMoneyPrecision int NULL
);
GO

CREATE TABLE Payments (
	nPaymentID int IDENTITY(1,1) PRIMARY KEY,
	nReceiptID int NULL,
	nOutputStatus int NULL,
	nProcessID int NULL,
	sDebitSubjectCode1 nvarchar(200) NULL,
	sDebitSubjectName1 nvarchar(200) NULL,
	dlDebitAmount1 decimal(18,4) NULL,
	sCreditSubjectCode1 nvarchar(200) NULL,
	sCreditSubjectName1 nvarchar(200) NULL,
	dlCreditAmount1 decimal(18,4) NULL,
	dlDebitAmount2 decimal(18,4) NULL,
	dtAuditDate datetime NULL,
	sAuditMan nvarchar(200) NULL,
	nAuditStatus int NULL,
	sAuditRemark nvarchar(200) NULL,
	nContractID int NULL,
	dlConvertAmount decimal(18,4) NULL,
	dtCreateDate datetime NULL,
	sCreator nvarchar(200) NULL,
	dlCreditAmount2 decimal(18,4) NULL,
	sCreditProductCode1 nvarchar(200) NULL,
	sCreditProductCode12 nvarchar(200) NULL,
	sCreditProductCode2 nvarchar(200) NULL,
	sCreditProductCode22 nvarchar(200) NULL,
	sCreditProductName1 nvarchar(200) NULL,
	sCreditProductName12 nvarchar(200) NULL,
	sCreditProductName2 nvarchar(200) NULL,
	sCreditProductName22 nvarchar(200) NULL,
	sCreditProductTypeName1 nvarchar(200) NULL,
	sCreditProductTypeName12 nvarchar(200) NULL,
	sCreditProductTypeName2 nvarchar(200) NULL,
	sCreditProductTypeName22 nvarchar(200) NULL,
	sCreditSubjectCode2 nvarchar(200) NULL,
	sCreditSubjectName2 nvarchar(200) NULL,
	sDebitProductCode1 nvarchar(200) NULL,
	sDebitProductCode12 nvarchar(200) NULL,
	sDebitProductCode2 nvarchar(200) NULL,
	sDebitProductCode22 nvarchar(200) NULL,
	sDebitProductName1 nvarchar(200) NULL,
	sDebitProductName12 nvarchar(200) NULL,
	sDebitProductName2 nvarchar(200) NULL,
	sDebitProductName22 nvarchar(200) NULL,
	sDebitProductTypeName1 nvarchar(200) NULL,
	sDebitProductTypeName12 nvarchar(200) NULL,
	sDebitProductTypeName2 nvarchar(200) NULL,
	sDebitProductTypeName22 nvarchar(200) NULL,
	sDebitSubjectCode2 nvarchar(200) NULL,
	sDebitSubjectName2 nvarchar(200) NULL,
	sDocket nvarchar(200) NULL,
	nExchangeProductID int NULL,
	sFixedCurrencySystemCode nvarchar(200) NULL,
	nHistoryStatus int NULL,
	dlInExchangeRate decimal(18,4) NULL,
	dlLateFee decimal(18,4) NULL,
	dlOutExchangeRate decimal(18,4) NULL,
	sPayedCurrencySystemCode nvarchar(200) NULL,
	nPayedMannerID int NULL,
	sPayedMannerName nvarchar(200) NULL,
	dlPosFee decimal(18,4) NULL,
	sProcessName nvarchar(200) NULL,
	nProductID int NULL,
	sProductName nvarchar(200) NULL,
	nProductType int NULL,
	nProjectID int NULL,
	sProjectName nvarchar(200) NULL,
	sReceiptCode nvarchar(200) NULL,
	dtReceiptDate datetime NULL,
	dtStatusUpdateDate datetime NULL,
	nUserID int NULL,
	sUserName nvarchar(200) NULL,
	sVoucherWord nvarchar(200) NULL
);
GO

CREATE TABLE PrecedencyContracts (
	nPrecedencyContractID int IDENTITY(40000001,1) PRIMARY KEY,
	nPaymentTemplateID int NULL,
	dlDiscount decimal(18,4) NULL,
	dlSincerityAmount decimal(18,4) NULL,
	sRemark nvarchar(200) NULL,
	sCurrencySystem nvarchar(200) NULL,
	sPaymentMethod nvarchar(200) NULL,
	dlMortgageRatio decimal(18,4) NULL,
	dlSaleUnitPrice decimal(18,4) NULL,
	dlSaleTotalPrices decimal(18,4) NULL,
	dlUnitPrice decimal(18,4) NULL,
	sPriorityNo nvarchar(200) NULL,
	dtSalesTime datetime NULL,
	dtExpireDate datetime NULL,
	sSales nvarchar(200) NULL,
	nCustomerID int NULL,
	nActivityStatus int NULL,
	nContractID int NULL,
	sContractType nvarchar(200) NULL,
	sCustomerName nvarchar(200) NULL,
	nHouseID int NULL,
	nProjectID int NULL,
	dtContractTime datetime NULL,
	nUserID int NULL,
	sContactPhone nvarchar(200) NULL
);
GO

CREATE TABLE PrecedencyCustomerLikeEx (
	nPrecedencyCustomerLikeExID int IDENTITY(1,1) PRIMARY KEY,
	sHouseTypeIDs nvarchar(200) NULL,
	sBuildAreaIDs nvarchar(200) NULL,
	sFirstPeriodID nvarchar(200) NULL,
	sMonthPayID nvarchar(200) NULL,
	sTotalPriceIDs nvarchar(200) NULL,
	nPrecedencyContractID int NULL,
	nProjectID int NULL,
	nUserID int NULL,
	dtSignDate datetime NULL
);
GO

CREATE TABLE ProcessEntry (
	nProcessEntryID int IDENTITY(1,1) PRIMARY KEY,
	nCompleteStatus int NULL,
	dtFinishTime datetime NULL,
	sDescription nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	dtFinishTimeLimit datetime NULL,
	sItemName nvarchar(200) NULL,
	sProcessOrder nvarchar(200) NULL,
	nProductType int NULL,
	nHouseStatus int NULL,
	dlMoneyToPay decimal(18,4) NULL,
	nPaymentType int NULL,
	nPaymentTypeItem int NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	nSystemOperateID int NULL,
	nContractID int NULL,
	nProcessID int NULL,
	nUserID int NULL,
	nProjectID int NULL,
	dlMoneyPayLeft decimal(18,4) NULL,
	dlMoneyPayed decimal(18,4) NULL,
	nPrefixProcess int NULL,
	sPaymentTypeName nvarchar(200) NULL,
	dlLateFeePayLeft decimal(18,4) NULL,
	dlLateFeeToPay decimal(18,4) NULL,
	dlLateFeePayed decimal(18,4) NULL
);
GO

CREATE TABLE ProductLock (
	nProductLockID int IDENTITY(1,1) PRIMARY KEY,
	nLockStatus int NULL,
	nLockUserID int NULL,
	nProductID int NULL,
	nProductType int NULL,
	sLockReason nvarchar(200) NULL,
	sUserName nvarchar(200) NULL,
	dtLockDatetime datetime NULL
);
GO

CREATE TABLE ProjectPeriods (
	nProjectPeriodID int IDENTITY(1,1) PRIMARY KEY,
	nID int NULL,
	sPeriodName nvarchar(200) NULL,
	sPeriodCode nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	nProjectID int NULL,
	sProjectName nvarchar(200) NULL
);
GO

CREATE TABLE QueryTemplate (
	nQueryTemplateID int IDENTITY(1,1) PRIMARY KEY,
	nQueryCount int NULL,
	nActivityStatus int NULL,
	dtCreateDate datetime NULL,
	nProjectID int NULL,
	nUserID int NULL,
	nTemplateID int NULL,
	sTemplateName nvarchar(200) NULL
);
GO

CREATE TABLE QuestionSheetItems (
	nQuestionSheetItemID int IDENTITY(1,1) PRIMARY KEY
);
GO

CREATE TABLE QuestionSheets (
	nQuestionSheetID int IDENTITY(1,1) PRIMARY KEY,
	sSheetSubject nvarchar(200) NULL,
	dtDateCreated datetime NULL,
	sDescription nvarchar(200) NULL,
	nDefaultUsing int NULL,
	nQuestionSheetType int NULL,
	nProjectID int NULL
);
GO

CREATE TABLE Questions (
	nQuestionID int IDENTITY(1,1) PRIMARY KEY,
	sQuestionText nvarchar(200) NULL,
	dtCreateDate datetime NULL,
	nOrderNo int NULL,
	nBusinessType int NULL,
	nQuestionType int NULL,
	nQuestionTypeID int NULL
);
GO

CREATE TABLE RealtyProjects (
	nRealtyProjectID int IDENTITY(1,1) PRIMARY KEY,
	sCompanyName nvarchar(200) NULL,
	sProjectName nvarchar(200) NULL,
	nRoundDigit int NULL,
	nRoundTypeID int NULL,
	nUnitRoundDigit int NULL,
	nUnitRoundTypeID int NULL,
	nProjectID int NULL,
	nCompanyID int NULL,
	nCityID int NULL,
	sLogoPicture nvarchar(200) NULL,
	dlSubscription decimal(18,4) NULL,
	dlSincerityAmount decimal(18,4) NULL,
	sSaleCertNo nvarchar(200) NULL,
	sExportSaleCertNo nvarchar(200) NULL,
	dtBeginSale datetime NULL,
	sPlace nvarchar(200) NULL,
	sLandNo nvarchar(200) NULL,
	sLandObtainMetod nvarchar(200) NULL,
	sLandUsingCertType nvarchar(200) NULL,
	sLandUsingCertNo nvarchar(200) NULL,
	sDesignUsage nvarchar(200) NULL,
	dtBeginUsingTime datetime NULL,
	dtEndUsingTime datetime NULL,
	dlLandArea decimal(18,4) NULL,
	dlBaseArea decimal(18,4) NULL,
	dlPublicArea decimal(18,4) NULL,
	dlBuildArea decimal(18,4) NULL,
	sDescription nvarchar(200) NULL,
	sPlanCertNo nvarchar(200) NULL,
	sBuildCertNo nvarchar(200) NULL,
	sSaleCertType nvarchar(200) NULL,
	dtCreateDate datetime NULL,
	sBuildStyle nvarchar(200) NULL,
	sEstablishment nvarchar(200) NULL,
	sCityName nvarchar(200) NULL,
	sStatus nvarchar(200) NULL,
	sPublicLandUsingCertNo nvarchar(200) NULL,
	sDevelopUsingLandProPreNo nvarchar(200) NULL,
	sDevelopEngProPreNo nvarchar(200) NULL,
	sDevelopEngConPreNo nvarchar(200) NULL,
	sMerchandiseSellPreNo nvarchar(200) NULL,
	dtPublicLandUsingCertNoGetDate datetime NULL,
	dtDevelopUsingLandProPreNoGetDate datetime NULL,
	dtDevelopEngProPreNoGetDate datetime NULL,
	dtDevelopEngConPreNoGetDate datetime NULL,
	dtMerchandiseSellPreNoGetDate datetime NULL,
	nCarTotal int NULL,
	sLandUsingSaleContNo nvarchar(200) NULL
);
GO

CREATE TABLE ReceiptBooks (
	nReceiptBookID int IDENTITY(1,1) PRIMARY KEY,
	sPrefixCode nvarchar(200) NULL,
	sBeginCode nvarchar(200) NULL,
	sEndCode nvarchar(200) NULL,
	sGetUser nvarchar(200) NULL,
	dtPurchaseDate datetime NULL,
	sBookCode nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	dtUseDate datetime NULL,
	nUserID int NULL,
	nVerifyCancel int NULL,
	nisCheck int NULL,
	nUseEntityType int NULL,
	nUseCompanyID int NULL,
	nUseProjectID int NULL,
	nCompanyID int NULL,
	dtVerifyCancelDate datetime NULL
);
GO

CREATE TABLE ReceiptToInvoiceRecords (
	nReceiptToInvoiceRecordID int IDENTITY(1,1) PRIMARY KEY,
	nContractID int NULL,
	nProductType int NULL,
	nUserID int NULL,
	dtCreateDate datetime NULL,
	sCreator nvarchar(200) NULL,
	nProductID int NULL,
	nRecordStatus int NULL,
	nInvoiceID int NULL,
	nReceiptID int NULL
);
GO

CREATE TABLE Receipts (
	nReceiptID int IDENTITY(1,1) PRIMARY KEY,
	dtCreateDate datetime NULL,
	sRelationReceiptCode nvarchar(200) NULL,
	sUserName nvarchar(200) NULL,
	sBankName nvarchar(200) NULL,
	nBankID int NULL,
	nReceiptBookID int NULL,
	sReceiptBookCode nvarchar(200) NULL,
	sReceiptCode nvarchar(200) NULL,
	nReceiptStatus int NULL,
	sPayer nvarchar(200) NULL,
	nPayedMannerID int NULL,
	sFundUsageIDs nvarchar(200) NULL,
	sPayedCurrencySystemCode nvarchar(200) NULL,
	dlMoneyPayed decimal(18,4) NULL,
	sAccountNo nvarchar(200) NULL,
	sReceiptStatusName nvarchar(200) NULL,
	sDocket nvarchar(200) NULL,
	sReceiver nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	dtReceiptDate datetime NULL,
	dlPosFeeRate decimal(18,4) NULL,
	dlPosFee decimal(18,4) NULL,
	nProjectID int NULL,
	nProductType int NULL,
	nUserID int NULL,
	nTransferBankID int NULL,
	dtGetInDate datetime NULL,
	sFundUsageNames nvarchar(200) NULL,
	nContractID int NULL,
	nAuditStatus int NULL,
	dlConvertAmount decimal(18,4) NULL,
	dtExpireData datetime NULL,
	sFixedCurrencySystemCode nvarchar(200) NULL,
	dlInExchangeRate decimal(18,4) NULL,
	dlOutExchangeRate decimal(18,4) NULL,
	nProductID int NULL,
	sTransferBankName nvarchar(200) NULL
);
GO
CREATE PROCEDURE sp_Receipts_rGetReceiptsByContract
	@nContractID int,
	@nProductType int,
	@nReceiptStatus int
AS
	SELECT * FROM Receipts WHERE nContractID = @nContractID AND nProductType = @nProductType AND nReceiptStatus = @nReceiptStatus;
GO

CREATE TABLE ResidencePaper (
	nResidentID int IDENTITY(1,1) PRIMARY KEY,
	sCustomerName nvarchar(200) NULL,
	dtApplyDate datetime NULL,
	dtSendCheckDate datetime NULL,
	dtPassDate datetime NULL,
	dtPayFeeDate datetime NULL,
	sRemark nvarchar(200) NULL,
	nContractID int NULL
);
GO

CREATE TABLE Role2SystemOperate (
	nRole2SystemOperateID int IDENTITY(1,1) PRIMARY KEY,
	nSystemOperateID int NULL
);
GO

CREATE TABLE Role2User (
	nRole2UserID int IDENTITY(1,1) PRIMARY KEY,
	nRoleID int NULL,
	nUserID int NULL
);
GO

CREATE TABLE Roles (
	nRoleID int IDENTITY(1,1) PRIMARY KEY,
	sRoleName nvarchar(200) NULL,
	sDefaultURL nvarchar(200) NULL,
	sRoleDescription nvarchar(200) NULL,
	nCompanyID int NULL,
	nSystemRole int NULL,
	nProjectID int NULL
);
GO

CREATE TABLE RptTemplateDetail (
	nRptTemplateDetailID int IDENTITY(1,1) PRIMARY KEY,
	sFieldName nvarchar(200) NULL,
	nLeftPosition int NULL,
	nTopPosition int NULL,
	nTemplateID int NULL,
	nAreaType int NULL,
	nControlHandleID int NULL,
	nControlType int NULL,
	nControlWidth int NULL,
	nFieldFontSize int NULL,
	nGroupLevel int NULL,
	nSortOrder int NULL,
	nSortUpDown int NULL,
	nValueLen int NULL,
	nAtivityStatus int NULL,
	nGroupOrder int NULL,
	sFieldFont nvarchar(200) NULL,
	sFieldFormat nvarchar(200) NULL,
	sFieldNameCHN nvarchar(200) NULL,
	sFieldType nvarchar(200) NULL,
	sFontColor nvarchar(200) NULL,
	sGroupFieldName nvarchar(200) NULL,
	sGroupType nvarchar(200) NULL,
	sValue nvarchar(200) NULL,
	sValueType nvarchar(200) NULL,
	nTemplateDetailID int NULL
);
GO

CREATE TABLE RptTemplateMaster (
	nRptTemplateMasterID int IDENTITY(1,1) PRIMARY KEY,
	nTemplateID int NULL,
	sTemplateName nvarchar(200) NULL,
	nProjectID int NULL,
	nObjectID int NULL,
	nTopMargin int NULL,
	nBottomMargin int NULL,
	nLeftMargin int NULL,
	nRighMargin int NULL,
	nTemplateHeight int NULL,
	nTemplateWidth int NULL,
	nRowCounts int NULL,
	sDefaultCondition nvarchar(200) NULL,
	nFieldFontSize int NULL,
	sFieldFont nvarchar(200) NULL,
	sModuleCode nvarchar(200) NULL,
	sModuleName nvarchar(200) NULL,
	sTemplateCode nvarchar(200) NULL,
	sChineseCondition nvarchar(200) NULL
);
GO

CREATE TABLE RunTimeParameter (
	nRunTimeParameterID int IDENTITY(1,1) PRIMARY KEY,
	nParameterType int NULL,
	nID int NULL,
	sParameterValue nvarchar(200) NULL,
	sParameterCaption nvarchar(200) NULL,
	sModuleName nvarchar(200) NULL,
	sParameterNameCHN nvarchar(200) NULL,
	sParameterName nvarchar(200) NULL,
	sParameterValue1 nvarchar(200) NULL,
	sValueType nvarchar(200) NULL,
	sRemark nvarchar(200) NULL
);
GO

CREATE TABLE SaleDiscount (
	nSaleDiscountID int IDENTITY(1,1) PRIMARY KEY,
	dlDiscount decimal(18,4) NULL,
	dtCreateDate datetime NULL,
	dtStartTime datetime NULL,
	dtFinishTime datetime NULL,
	nInUse int NULL,
	nMarkingActivityID int NULL,
	nProjectID int NULL,
	nType int NULL,
	sDiscountName nvarchar(200) NULL,
	sReason nvarchar(200) NULL,
	sRemark nvarchar(200) NULL,
	sCreator nvarchar(200) NULL,
	nDiscountID int NULL
);
GO

CREATE TABLE SaleDiscount2Entity (
	nSaleDiscount2EntityID int IDENTITY(1,1) PRIMARY KEY,
	nDiscountEntityID int NULL,
	dtCreateDate datetime NULL,
	nDiscountEntityTypeID int NULL,
	nSaleDiscountID int NULL,
	sDiscountEntityName nvarchar(200) NULL,
	sDiscountEntityTypeName nvarchar(200) NULL,
	nUserID int NULL,
	sUserName nvarchar(200) NULL,
	nID int NULL
);
GO

CREATE TABLE SaleForecast (
	nSaleForecastID int IDENTITY(1,1) PRIMARY KEY,
	dlSaleAmount decimal(18,4) NULL,
	nYearMonth int NULL,
	nSaleCount int NULL,
	dlSaleArea decimal(18,4) NULL,
	dlForecastReturn decimal(18,4) NULL,
	dlForecastReturnTotal decimal(18,4) NULL,
	nProjectID int NULL,
	nUserID int NULL,
	nSFID int NULL
);
GO

CREATE TABLE SaleMonthBalance (
	nSaleMonthBalanceID int IDENTITY(1,1) PRIMARY KEY,
	dlAverageAmount decimal(18,4) NULL,
	dlSaleAmount decimal(18,4) NULL,
	nYearMonth int NULL
);
GO

-- A contract's working copy of its processes: a row copied from ProcessEntry keeps its nProcessID, a new row takes its
-- own key, and the pages find a row by nProcessID alone: the keys are a range of their own, apart from ProcessEntry's.
CREATE TABLE SaleProcessTemplate (
	nSaleProcessTemplateID int IDENTITY(900000001,1) PRIMARY KEY,
	dlMoneyToPay decimal(18,4) NULL,
	sCurrencySystemCode nvarchar(200) NULL,
	nPaymentTypeItem int NULL,
	nPrefixProcess int NULL,
	dlMoneyPayed decimal(18,4) NULL,
	dlMoneyPayLeft decimal(18,4) NULL,
	dtFinishTimeLimit datetime NULL,
	sProcessOrder nvarchar(200) NULL,
	sDescription nvarchar(200) NULL,
	sItemName nvarchar(200) NULL,
	nPaymentType int NULL,
	nSystemOperateID int NULL,
	nHouseStatus int NULL,
	nProductType int NULL,
	nContractID int NULL,
	nProcessID int NULL,
	nCompleteStatus int NULL,
	dtFinishTime datetime NULL
);
GO

CREATE TABLE SaleStatus (
	nSaleStatusID int IDENTITY(1,1) PRIMARY KEY,
	sSaleStatusName nvarchar(200) NULL,
	sBackGroundColor nvarchar(200) NULL,
	nUseStatus int NULL
);
GO

CREATE TABLE SucceedMessage (
	nID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	sName nvarchar(200) NULL,
	sMobile nvarchar(200) NULL,
	nNoteType int NULL,
	sNoteContent nvarchar(200) NULL,
	dtSendTime datetime NULL
);
GO

CREATE TABLE SystemOperate (
	nSystemOperateID int IDENTITY(1,1) PRIMARY KEY,
	sOperatePageCode nvarchar(200) NULL
);
GO

CREATE TABLE SystemReport (
	nSystemReportID int IDENTITY(1,1) PRIMARY KEY,
	sReportName nvarchar(200) NULL,
	nID int NULL,
	sPageURL nvarchar(200) NULL
);
GO

CREATE TABLE TakeRatioDegree (
	nTakeRatioDegreeID int IDENTITY(1,1) PRIMARY KEY,
	dlTakeRatioAmount decimal(18,4) NULL,
	nBankID int NULL,
	nProjectID int NULL,
	sCurrencySystemCode nvarchar(200) NULL
);
GO

CREATE TABLE TaskAwoke (
	nTaskAwokeID int IDENTITY(1,1) PRIMARY KEY,
	nAwoketime int NULL,
	nAwokeType int NULL,
	sRoleIDOrUserID nvarchar(200) NULL,
	nProjectIDCompanyID int NULL,
	nSystemOperateID int NULL,
	nTypeID int NULL,
	nTaskType int NULL
);
GO

CREATE TABLE UserAndRole (
	nUserAndRoleID int IDENTITY(1,1) PRIMARY KEY,
	nUserID int NULL,
	nRoleID int NULL,
	nProjectID int NULL,
	nCompanyID int NULL,
	nModuleID int NULL,
	sDefaultURL nvarchar(200) NULL,
	nSystemRole int NULL,
	sUserCode nvarchar(200) NULL,
	sUserName nvarchar(200) NULL
);
GO

CREATE TABLE Users (
	nUserID int IDENTITY(1,1) PRIMARY KEY,
	sName nvarchar(200) NULL,
	nCompanyID int NULL,
	sUserCode nvarchar(200) NULL,
	sPassword nvarchar(200) NULL,
	sEMailAddress nvarchar(200) NULL,
	sPosition nvarchar(200) NULL,
	sDuty nvarchar(200) NULL,
	sCreateDate nvarchar(200) NULL
);
GO

CREATE TABLE WaitMessage (
	nID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerID int NULL,
	sName nvarchar(200) NULL,
	sMobile nvarchar(200) NULL,
	nNoteType int NULL,
	sNoteContent nvarchar(200) NULL,
	nUserID int NULL,
	dtSendTime datetime NULL,
	nTryNumber int NULL
);
GO


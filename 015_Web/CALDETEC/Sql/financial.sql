-- CALDETEC, group financial: the stored procedures of the financial layers (settings, receipts, payments, invoices, vouchers, mortgages) and the columns and tables they add.

-- FinancialInterfaceSettingMng: account sets, their allotment to entities, accountant subjects and items, the subjects of payed manners and fund types

CREATE PROCEDURE sp_FinancialInterfaceSetting_nInsertAccountsetAllot
	@nAccountSetID int,
	@nAllotTypeID int,
	@nAllotEntityID int,
	@nAllotStatus int,
	@nAccountSetAllotID int,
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
	INSERT INTO AccountSetAllot (nAccountSetID, nAllotTypeID, nAllotEntityID, nAllotStatus)
	VALUES (@nAccountSetID, @nAllotTypeID, @nAllotEntityID, @nAllotStatus);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nUpdateAccountsetAllot
	@nAccountSetID int,
	@nAllotTypeID int,
	@nAllotEntityID int,
	@nAllotStatus int,
	@nAccountSetAllotID int,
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
	UPDATE AccountSetAllot SET
		nAccountSetID = @nAccountSetID,
		nAllotTypeID = @nAllotTypeID,
		nAllotEntityID = @nAllotEntityID,
		nAllotStatus = @nAllotStatus
	WHERE nAccountSetAllotID = @nAccountSetAllotID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nDeleteAccountsetAllot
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
	DELETE FROM AccountSetAllot WHERE nAccountSetAllotID = @nID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nModifyAccountSetStatus
	@nAccountSetAllotID int,
	@nstatus int,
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
	-- one entity has one active account set: activating a second one is refused
	IF @nstatus = 1 AND EXISTS (SELECT 1 FROM AccountSetAllot a JOIN AccountSetAllot b
			ON b.nAllotTypeID = a.nAllotTypeID AND b.nAllotEntityID = a.nAllotEntityID
			WHERE a.nAccountSetAllotID = @nAccountSetAllotID AND b.nAccountSetAllotID <> a.nAccountSetAllotID AND b.nAllotStatus = 1)
		RETURN -1;
	UPDATE AccountSetAllot SET nAllotStatus = @nstatus WHERE nAccountSetAllotID = @nAccountSetAllotID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nProductVerifyCode
	@nBuildingID int,
	@VerificationCode nvarchar(200),
	@VerificationName nvarchar(200),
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
	-- product types: 1 houses, 2 parkings, 3 fitments of the houses, 4 all three
	IF @nProductType IN (1, 4)
		UPDATE Houses SET sHouseVerificationCode = @VerificationCode, sHouseVerificationName = @VerificationName WHERE nBuildingID = @nBuildingID;
	IF @nProductType IN (2, 4)
		UPDATE Parkings SET sParkingVerificationCode = @VerificationCode, sParkingVerificationName = @VerificationName WHERE nBuildingID = @nBuildingID;
	IF @nProductType IN (3, 4)
		UPDATE Houses SET sFitmentVerificationCode = @VerificationCode, sFitmentVerificationName = @VerificationName WHERE nBuildingID = @nBuildingID;
	SELECT nHouseID AS nProductID, 1 AS nProductType, sHouseCode AS sProductCode, sHouseVerificationCode AS sVerificationCode, sHouseVerificationName AS sVerificationName
		FROM Houses WHERE nBuildingID = @nBuildingID AND @nProductType IN (1, 4)
	UNION ALL
	SELECT nParkingID, 2, sparkingCode, sParkingVerificationCode, sParkingVerificationName
		FROM Parkings WHERE nBuildingID = @nBuildingID AND @nProductType IN (2, 4)
	UNION ALL
	SELECT nHouseID, 3, sHouseCode, sFitmentVerificationCode, sFitmentVerificationName
		FROM Houses WHERE nBuildingID = @nBuildingID AND @nProductType IN (3, 4);
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nInsertPayedM2A
	@nCompanyID int,
	@nPayedMannerID int,
	@nSubjectID int,
	@sDeVoucherWord nvarchar(200),
	@sVoucherWord nvarchar(200),
	@sCurrencySystemCode nvarchar(200),
	@nUserID int,
	@nPayedManner2AccSubjectID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO PayedManner2AccSubject (nCompanyID, nPayedMannerID, nSubjectID, sDeVoucherWord, sVoucherWord, sCurrencySystemCode, nUserID)
	VALUES (@nCompanyID, @nPayedMannerID, @nSubjectID, @sDeVoucherWord, @sVoucherWord, @sCurrencySystemCode, @nUserID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nUpdatePayedM2A
	@nCompanyID int,
	@nPayedMannerID int,
	@nSubjectID int,
	@sDeVoucherWord nvarchar(200),
	@sVoucherWord nvarchar(200),
	@sCurrencySystemCode nvarchar(200),
	@nUserID int,
	@nPayedManner2AccSubjectID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE PayedManner2AccSubject SET
		nCompanyID = @nCompanyID,
		nPayedMannerID = @nPayedMannerID,
		nSubjectID = @nSubjectID,
		sDeVoucherWord = @sDeVoucherWord,
		sVoucherWord = @sVoucherWord,
		sCurrencySystemCode = @sCurrencySystemCode,
		nUserID = @nUserID
	WHERE nPayedManner2AccSubjectID = @nPayedManner2AccSubjectID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nDeletePayedM2A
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
	DELETE FROM PayedManner2AccSubject WHERE nPayedManner2AccSubjectID = @nID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nInsertFundT2A
	@nCompanyID int,
	@nFundTypeID int,
	@nSubjectID int,
	@nUserID int,
	@nisBalance int,
	@nFundType2AccSubjectID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO FundType2AccSubject (nCompanyID, nFundTypeID, nSubjectID, nUserID, nisBalance)
	VALUES (@nCompanyID, @nFundTypeID, @nSubjectID, @nUserID, @nisBalance);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nUpdateFundT2A
	@nCompanyID int,
	@nFundTypeID int,
	@nSubjectID int,
	@nUserID int,
	@nisBalance int,
	@nFundType2AccSubjectID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE FundType2AccSubject SET
		nCompanyID = @nCompanyID,
		nFundTypeID = @nFundTypeID,
		nSubjectID = @nSubjectID,
		nUserID = @nUserID,
		nisBalance = @nisBalance
	WHERE nFundType2AccSubjectID = @nFundType2AccSubjectID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nDeleteFundT2A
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
	DELETE FROM FundType2AccSubject WHERE nFundType2AccSubjectID = @nID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nInsertAccountSets
	@nCompanyID int,
	@sAccountSetName nvarchar(200),
	@nAccountSetStatus int,
	@nAccountSetID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO AccountSets (nCompanyID, sAccountSetName, nAccountSetStatus)
	VALUES (@nCompanyID, @sAccountSetName, @nAccountSetStatus);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nUpdateAccountSets
	@nCompanyID int,
	@sAccountSetName nvarchar(200),
	@nAccountSetStatus int,
	@nAccountSetID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE AccountSets SET
		nCompanyID = @nCompanyID,
		sAccountSetName = @sAccountSetName,
		nAccountSetStatus = @nAccountSetStatus
	WHERE nAccountSetID = @nAccountSetID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nDeleteAccountSets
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
	DELETE FROM AccountSets WHERE nAccountSetID = @nID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nInsertAccountantSubject
	@sSubjectCode nvarchar(200),
	@sSubjectName nvarchar(200),
	@sSubjectNameEng nvarchar(200),
	@nStatisticStatus int,
	@nAccountSetID int,
	@nAccountantSubjectID int,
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
	INSERT INTO AccountantSubjects (sSubjectCode, sSubjectName, sSubjectNameEng, nStatisticStatus, nAccountSetID)
	VALUES (@sSubjectCode, @sSubjectName, @sSubjectNameEng, @nStatisticStatus, @nAccountSetID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nUpdateAccountantSubject
	@sSubjectCode nvarchar(200),
	@sSubjectName nvarchar(200),
	@sSubjectNameEng nvarchar(200),
	@nStatisticStatus int,
	@nAccountSetID int,
	@nAccountantSubjectID int,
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
	UPDATE AccountantSubjects SET
		sSubjectCode = @sSubjectCode,
		sSubjectName = @sSubjectName,
		sSubjectNameEng = @sSubjectNameEng,
		nStatisticStatus = @nStatisticStatus,
		nAccountSetID = @nAccountSetID
	WHERE nAccountantSubjectID = @nAccountantSubjectID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nDeleteAccountantSubject
	@nInfoID int,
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
	DELETE FROM AccountantSubjects WHERE nAccountantSubjectID = @nInfoID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nInsertAccountantSubjectItems
	@sSubjectItemCode nvarchar(200),
	@sSubjectItemName nvarchar(200),
	@sSubjectItemNameEng nvarchar(200),
	@sCurrencySystemCode nvarchar(200),
	@nSubjectID int,
	@nAccountantSubjectItemID int,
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
	INSERT INTO AccountantSubjectItems (sSubjectItemCode, sSubjectItemName, sSubjectItemNameEng, sCurrencySystemCode, nSubjectID)
	VALUES (@sSubjectItemCode, @sSubjectItemName, @sSubjectItemNameEng, @sCurrencySystemCode, @nSubjectID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nUpdateAccountantSubjectItems
	@sSubjectItemCode nvarchar(200),
	@sSubjectItemName nvarchar(200),
	@sSubjectItemNameEng nvarchar(200),
	@sCurrencySystemCode nvarchar(200),
	@nSubjectID int,
	@nAccountantSubjectItemID int,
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
	UPDATE AccountantSubjectItems SET
		sSubjectItemCode = @sSubjectItemCode,
		sSubjectItemName = @sSubjectItemName,
		sSubjectItemNameEng = @sSubjectItemNameEng,
		sCurrencySystemCode = @sCurrencySystemCode,
		nSubjectID = @nSubjectID
	WHERE nAccountantSubjectItemID = @nAccountantSubjectItemID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialInterfaceSetting_nDeleteAccountantSubjectItems
	@nSubjectItemId int,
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
	DELETE FROM AccountantSubjectItems WHERE nAccountantSubjectItemID = @nSubjectItemId;
	RETURN 0;
GO

-- FinancialSettingMng: currency systems, banks, bank accounts, fund types, payed manners, bank take ratio degrees

CREATE PROCEDURE sp_FinancialSetting_nInsertCurrencySystem
	@sCurrencySystemCode nvarchar(200),
	@nCompanyID int,
	@sCurrencySystemName nvarchar(200),
	@nIsLocalSystem int,
	@dlInExchangeRate decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@dtStartDate datetime,
	@dtEndDate datetime,
	@nProjectID int,
	@nCurrencySystemID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO CurrencySystems (sCurrencySystemCode, nCompanyID, sCurrencySystemName, nIsLocalSystem, dlInExchangeRate, dlOutExchangeRate, dtStartDate, dtEndDate, nProjectID)
	VALUES (@sCurrencySystemCode, @nCompanyID, @sCurrencySystemName, @nIsLocalSystem, @dlInExchangeRate, @dlOutExchangeRate, @dtStartDate, @dtEndDate, @nProjectID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialSetting_nUpdateCurrencySystem
	@sCurrencySystemCode nvarchar(200),
	@nCompanyID int,
	@sCurrencySystemName nvarchar(200),
	@nIsLocalSystem int,
	@dlInExchangeRate decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@dtStartDate datetime,
	@dtEndDate datetime,
	@nProjectID int,
	@nCurrencySystemID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE CurrencySystems SET
		sCurrencySystemCode = @sCurrencySystemCode,
		nCompanyID = @nCompanyID,
		sCurrencySystemName = @sCurrencySystemName,
		nIsLocalSystem = @nIsLocalSystem,
		dlInExchangeRate = @dlInExchangeRate,
		dlOutExchangeRate = @dlOutExchangeRate,
		dtStartDate = @dtStartDate,
		dtEndDate = @dtEndDate,
		nProjectID = @nProjectID
	WHERE nCurrencySystemID = @nCurrencySystemID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nDeleteCurrencySystem
	@nCurrencySysIDToBeDeleted int,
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
	DELETE FROM CurrencySystems WHERE nCurrencySystemID = @nCurrencySysIDToBeDeleted;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nInsertBank
	@sBankName nvarchar(200),
	@nBankID int,
	@nCompanyID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO Banks (sBankName, nCompanyID)
	VALUES (@sBankName, @nCompanyID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialSetting_nUpdateBank
	@sBankName nvarchar(200),
	@nBankID int,
	@nCompanyID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE Banks SET
		sBankName = @sBankName,
		nCompanyID = @nCompanyID
	WHERE nBankID = @nBankID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nDeleteBank
	@nBankID int,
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
	DELETE FROM Banks WHERE nBankID = @nBankID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nInsertBankAccount
	@sBankAccountCode nvarchar(200),
	@nBankID int,
	@sCurrencySystemCode nvarchar(200),
	@dlPosRate decimal(18,4),
	@nAllotTypeID int,
	@nAllotEntityID int,
	@nBankAccountID int,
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
	INSERT INTO BankAccounts (sBankAccountCode, nBankID, sCurrencySystemCode, dlPosRate, nAllotTypeID, nAllotEntityID)
	VALUES (@sBankAccountCode, @nBankID, @sCurrencySystemCode, @dlPosRate, @nAllotTypeID, @nAllotEntityID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialSetting_nUpdateBankAccount
	@sBankAccountCode nvarchar(200),
	@nBankID int,
	@sCurrencySystemCode nvarchar(200),
	@dlPosRate decimal(18,4),
	@nAllotTypeID int,
	@nAllotEntityID int,
	@nBankAccountID int,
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
	UPDATE BankAccounts SET
		sBankAccountCode = @sBankAccountCode,
		nBankID = @nBankID,
		sCurrencySystemCode = @sCurrencySystemCode,
		dlPosRate = @dlPosRate,
		nAllotTypeID = @nAllotTypeID,
		nAllotEntityID = @nAllotEntityID
	WHERE nBankAccountID = @nBankAccountID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nDeleteBankAccount
	@nUID int,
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
	DELETE FROM BankAccounts WHERE nBankAccountID = @nUID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nInsertFundType
	@nCompanyID int,
	@sFundTypeName nvarchar(200),
	@nFundTypeStatus int,
	@dlLateFeeRate decimal(18,4),
	@nFundTypeID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO FundTypes (nCompanyID, sFundTypeName, nFundTypeStatus, dlLateFeeRate)
	VALUES (@nCompanyID, @sFundTypeName, @nFundTypeStatus, @dlLateFeeRate);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialSetting_nUpdateFundType
	@nCompanyID int,
	@sFundTypeName nvarchar(200),
	@nFundTypeStatus int,
	@dlLateFeeRate decimal(18,4),
	@nFundTypeID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE FundTypes SET
		nCompanyID = @nCompanyID,
		sFundTypeName = @sFundTypeName,
		nFundTypeStatus = @nFundTypeStatus,
		dlLateFeeRate = @dlLateFeeRate
	WHERE nFundTypeID = @nFundTypeID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nDeleteFundType
	@nID int,
	@nCompanyID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	DELETE FROM FundTypes WHERE nFundTypeID = @nID AND nCompanyID = @nCompanyID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nInsertPayedManner
	@nCompanyID int,
	@sPayedMannerName nvarchar(200),
	@nPayedMannerTypeID int,
	@nPayedMannerStatus int,
	@nPayedMannerID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO PayedManners (nCompanyID, sPayedMannerName, nPayedMannerTypeID, nPayedMannerStatus)
	VALUES (@nCompanyID, @sPayedMannerName, @nPayedMannerTypeID, @nPayedMannerStatus);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialSetting_nInsertTakeRatioDegree
	@dlTakeRatioAmount decimal(18,4),
	@nBankID int,
	@nProjectID int,
	@sCurrencySystemCode nvarchar(200),
	@nTakeRatioDegreeID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO TakeRatioDegree (dlTakeRatioAmount, nBankID, nProjectID, sCurrencySystemCode)
	VALUES (@dlTakeRatioAmount, @nBankID, @nProjectID, @sCurrencySystemCode);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_FinancialSetting_nUpdatePayedManner
	@nCompanyID int,
	@sPayedMannerName nvarchar(200),
	@nPayedMannerTypeID int,
	@nPayedMannerStatus int,
	@nPayedMannerID int,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE PayedManners SET
		nCompanyID = @nCompanyID,
		sPayedMannerName = @sPayedMannerName,
		nPayedMannerTypeID = @nPayedMannerTypeID,
		nPayedMannerStatus = @nPayedMannerStatus
	WHERE nPayedMannerID = @nPayedMannerID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nDeletePayedManner
	@nId int,
	@nSotreId int,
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
	DELETE FROM PayedManners WHERE nPayedMannerID = @nId AND nCompanyID = @nSotreId;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nUpdateTakeRatioDegree
	@dlTakeRatioAmount decimal(18,4),
	@nBankID int,
	@nProjectID int,
	@sCurrencySystemCode nvarchar(200),
	@nTakeRatioDegreeID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE TakeRatioDegree SET
		dlTakeRatioAmount = @dlTakeRatioAmount,
		nBankID = @nBankID,
		nProjectID = @nProjectID,
		sCurrencySystemCode = @sCurrencySystemCode
	WHERE nTakeRatioDegreeID = @nTakeRatioDegreeID;
	RETURN 0;
GO

CREATE PROCEDURE sp_FinancialSetting_nDeleteTakeRatioDegree
	@nTakeRatioDegreeID int,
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
	DELETE FROM TakeRatioDegree WHERE nTakeRatioDegreeID = @nTakeRatioDegreeID;
	RETURN 0;
GO

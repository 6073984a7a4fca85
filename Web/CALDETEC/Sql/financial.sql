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
	-- the accounting codes of the products of a building, by the formula the verification page saves for the product type
	-- (RunTimeParameter VerifyCode: 'HVC' + '-' + convert(nvarchar, <column>) ...): the code takes VerificationCode for 'HVC',
	-- the name VerificationName; product types 1 houses, 2 parkings, 3 fitments of the houses, 4 all three
	DECLARE @nType int, @sFormula nvarchar(4000), @sSql nvarchar(4000);
	SET @nType = 1;
	WHILE @nType <= 3
	BEGIN
		IF @nProductType = @nType OR @nProductType = 4
		BEGIN
			SET @sFormula = NULL;
			SELECT TOP 1 @sFormula = sParameterValue FROM RunTimeParameter WHERE sParameterName = 'VerifyCode' AND nID = @nType ORDER BY nRunTimeParameterID DESC;
			IF ISNULL(@sFormula, '') = ''
				SET @sFormula = N'''HVC''';
			SET @sSql = CASE @nType
				WHEN 1 THEN N'UPDATE Houses SET sHouseVerificationCode = ' + REPLACE(@sFormula, N'''HVC''', N'@sCode')
					+ N', sHouseVerificationName = ' + REPLACE(@sFormula, N'''HVC''', N'@sName') + N' WHERE nBuildingID = @nBuildingID'
				WHEN 2 THEN N'UPDATE Parkings SET sParkingVerificationCode = ' + REPLACE(@sFormula, N'''HVC''', N'@sCode')
					+ N', sParkingVerificationName = ' + REPLACE(@sFormula, N'''HVC''', N'@sName') + N' WHERE nBuildingID = @nBuildingID'
				ELSE N'UPDATE Houses SET sFitmentVerificationCode = ' + REPLACE(@sFormula, N'''HVC''', N'@sCode')
					+ N', sFitmentVerificationName = ' + REPLACE(@sFormula, N'''HVC''', N'@sName') + N' WHERE nBuildingID = @nBuildingID'
				END;
			EXEC sp_executesql @sSql, N'@sCode nvarchar(200), @sName nvarchar(200), @nBuildingID int', @VerificationCode, @VerificationName, @nBuildingID;
		END
		SET @nType = @nType + 1;
	END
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
	@nSubjectID int,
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
	@nSubjectID int,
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
	WHERE nSubjectID = @nSubjectID;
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
	DELETE FROM AccountantSubjects WHERE nSubjectID = @nInfoID;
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
	@nID int,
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
	@nID int,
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
	WHERE nID = @nID;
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
	DELETE FROM CurrencySystems WHERE nID = @nCurrencySysIDToBeDeleted;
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

-- FinancialMng: receipts, the payments that give their money to the payment processes of a contract, and what is done to them

-- Receipt status: 0 void, 1 valid, 2 turned into an invoice, 4 refunded, 16 held. A Payments row gives a part of a receipt (dlConvertAmount, in the contract currency) to a process (nProcessID; 0: money beyond the processes); nHistoryStatus 1: the row counts.

CREATE PROCEDURE sp_Financial_nPayment
	@dtCreateDate datetime,
	@sRelationReceiptCode nvarchar(200),
	@sUserName nvarchar(200),
	@sBankName nvarchar(200),
	@nBankID int,
	@nReceiptBookID int,
	@sReceiptBookCode nvarchar(200),
	@sReceiptCode nvarchar(200),
	@nReceiptStatus int,
	@sPayer nvarchar(200),
	@nPayedMannerID int,
	@sFundUsageIDs nvarchar(200),
	@sPayedCurrencySystemCode nvarchar(200),
	@dlMoneyPayed decimal(18,4),
	@sAccountNo nvarchar(200),
	@sReceiptStatusName nvarchar(200),
	@sDocket nvarchar(200),
	@sReceiver nvarchar(200),
	@sRemark nvarchar(200),
	@dtReceiptDate datetime,
	@dlPosFeeRate decimal(18,4),
	@dlPosFee decimal(18,4),
	@nReceiptID int,
	@nProjectID int,
	@nProductType int,
	@nUserID int,
	@nTransferBankID int,
	@dtGetInDate datetime,
	@sFundUsageNames nvarchar(200),
	@nContractID int,
	@nAuditStatus int,
	@dlConvertAmount decimal(18,4),
	@dtExpireData datetime,
	@sFixedCurrencySystemCode nvarchar(200),
	@dlInExchangeRate decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@nProductID int,
	@sTransferBankName nvarchar(200),
	@ContractID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @nNewReceiptID int;
	INSERT INTO Receipts (dtCreateDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode, nReceiptStatus, sPayer, nPayedMannerID, sFundUsageIDs, sPayedCurrencySystemCode, dlMoneyPayed, sAccountNo, sReceiptStatusName, sDocket, sReceiver, sRemark, dtReceiptDate, dlPosFeeRate, dlPosFee, nProjectID, nProductType, nUserID, nTransferBankID, dtGetInDate, sFundUsageNames, nContractID, nAuditStatus, dlConvertAmount, dtExpireData, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, nProductID, sTransferBankName)
	VALUES (@dtCreateDate, @sRelationReceiptCode, @sUserName, @sBankName, @nBankID, @nReceiptBookID, @sReceiptBookCode, @sReceiptCode, @nReceiptStatus, @sPayer, @nPayedMannerID, @sFundUsageIDs, @sPayedCurrencySystemCode, @dlMoneyPayed, @sAccountNo, @sReceiptStatusName, @sDocket, @sReceiver, @sRemark, @dtReceiptDate, @dlPosFeeRate, @dlPosFee, @nProjectID, @nProductType, @nUserID, @nTransferBankID, @dtGetInDate, @sFundUsageNames, @ContractID, @nAuditStatus, @dlConvertAmount, @dtExpireData, @sFixedCurrencySystemCode, @dlInExchangeRate, @dlOutExchangeRate, @nProductID, @sTransferBankName);
	SET @nNewReceiptID = CAST(SCOPE_IDENTITY() AS int);
	INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
		SELECT r.nReceiptID, 0, r.nContractID, ISNULL(NULLIF(r.dlConvertAmount, 0), r.dlMoneyPayed), GETDATE(), r.sUserName, r.nProductID, r.nProductType, r.nProjectID, r.sReceiptCode, r.dtReceiptDate, r.nPayedMannerID, r.sPayedCurrencySystemCode, r.sFixedCurrencySystemCode, r.dlInExchangeRate, r.dlOutExchangeRate, r.dlPosFee, r.sDocket, r.nUserID, r.sUserName, NULL, 0, 0, 1, GETDATE()
		FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	RETURN @nNewReceiptID;
GO

CREATE PROCEDURE sp_Financial_nPaymentForProcess
	@dtCreateDate datetime,
	@sRelationReceiptCode nvarchar(200),
	@sUserName nvarchar(200),
	@sBankName nvarchar(200),
	@nBankID int,
	@nReceiptBookID int,
	@sReceiptBookCode nvarchar(200),
	@sReceiptCode nvarchar(200),
	@nReceiptStatus int,
	@sPayer nvarchar(200),
	@nPayedMannerID int,
	@sFundUsageIDs nvarchar(200),
	@sPayedCurrencySystemCode nvarchar(200),
	@dlMoneyPayed decimal(18,4),
	@sAccountNo nvarchar(200),
	@sReceiptStatusName nvarchar(200),
	@sDocket nvarchar(200),
	@sReceiver nvarchar(200),
	@sRemark nvarchar(200),
	@dtReceiptDate datetime,
	@dlPosFeeRate decimal(18,4),
	@dlPosFee decimal(18,4),
	@nReceiptID int,
	@nProjectID int,
	@nProductType int,
	@nUserID int,
	@nTransferBankID int,
	@dtGetInDate datetime,
	@sFundUsageNames nvarchar(200),
	@nContractID int,
	@nAuditStatus int,
	@dlConvertAmount decimal(18,4),
	@dtExpireData datetime,
	@sFixedCurrencySystemCode nvarchar(200),
	@dlInExchangeRate decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@nProductID int,
	@sTransferBankName nvarchar(200),
	@ContractID int,
	@ProcessID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @nNewReceiptID int, @dlAmount decimal(18,4), @dlLeft decimal(18,4), @dlToProcess decimal(18,4), @sItemName nvarchar(200);
	-- the process is looked up first: an unknown one is refused before any receipt is written
	SELECT @dlLeft = ISNULL(dlMoneyToPay, 0) - ISNULL(dlMoneyPayed, 0), @sItemName = sItemName
		FROM ProcessEntry WHERE nProcessID = @ProcessID AND nContractID = @ContractID;
	IF @dlLeft IS NULL
		RETURN -1;
	INSERT INTO Receipts (dtCreateDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode, nReceiptStatus, sPayer, nPayedMannerID, sFundUsageIDs, sPayedCurrencySystemCode, dlMoneyPayed, sAccountNo, sReceiptStatusName, sDocket, sReceiver, sRemark, dtReceiptDate, dlPosFeeRate, dlPosFee, nProjectID, nProductType, nUserID, nTransferBankID, dtGetInDate, sFundUsageNames, nContractID, nAuditStatus, dlConvertAmount, dtExpireData, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, nProductID, sTransferBankName)
	VALUES (@dtCreateDate, @sRelationReceiptCode, @sUserName, @sBankName, @nBankID, @nReceiptBookID, @sReceiptBookCode, @sReceiptCode, @nReceiptStatus, @sPayer, @nPayedMannerID, @sFundUsageIDs, @sPayedCurrencySystemCode, @dlMoneyPayed, @sAccountNo, @sReceiptStatusName, @sDocket, @sReceiver, @sRemark, @dtReceiptDate, @dlPosFeeRate, @dlPosFee, @nProjectID, @nProductType, @nUserID, @nTransferBankID, @dtGetInDate, @sFundUsageNames, @ContractID, @nAuditStatus, @dlConvertAmount, @dtExpireData, @sFixedCurrencySystemCode, @dlInExchangeRate, @dlOutExchangeRate, @nProductID, @sTransferBankName);
	SET @nNewReceiptID = CAST(SCOPE_IDENTITY() AS int);
	SELECT @dlAmount = CASE WHEN ISNULL(r.dlConvertAmount, 0) <> 0 THEN r.dlConvertAmount ELSE ISNULL(r.dlMoneyPayed, 0) END FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	-- the process takes what it lacks; the rest stays beyond the processes
	SET @dlToProcess = CASE WHEN @dlAmount <= 0 OR @dlAmount <= @dlLeft THEN @dlAmount WHEN @dlLeft > 0 THEN @dlLeft ELSE 0 END;
	IF @dlToProcess <> 0
		INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
			SELECT r.nReceiptID, @ProcessID, r.nContractID, @dlToProcess, GETDATE(), r.sUserName, r.nProductID, r.nProductType, r.nProjectID, r.sReceiptCode, r.dtReceiptDate, r.nPayedMannerID, r.sPayedCurrencySystemCode, r.sFixedCurrencySystemCode, r.dlInExchangeRate, r.dlOutExchangeRate, r.dlPosFee, r.sDocket, r.nUserID, r.sUserName, @sItemName, 0, 0, 1, GETDATE()
			FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	IF @dlAmount - @dlToProcess <> 0
		INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
			SELECT r.nReceiptID, 0, r.nContractID, @dlAmount - @dlToProcess, GETDATE(), r.sUserName, r.nProductID, r.nProductType, r.nProjectID, r.sReceiptCode, r.dtReceiptDate, r.nPayedMannerID, r.sPayedCurrencySystemCode, r.sFixedCurrencySystemCode, r.dlInExchangeRate, r.dlOutExchangeRate, r.dlPosFee, r.sDocket, r.nUserID, r.sUserName, NULL, 0, 0, 1, GETDATE()
			FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @ContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @ContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dtFinishTime = @dtReceiptDate WHERE nProcessID = @ProcessID AND nContractID = @ContractID AND nCompleteStatus = 1;
	RETURN @nNewReceiptID;
GO

CREATE PROCEDURE sp_Financial_nRentPaymentForProcess
	@dtCreateDate datetime,
	@sRelationReceiptCode nvarchar(200),
	@sUserName nvarchar(200),
	@sBankName nvarchar(200),
	@nBankID int,
	@nReceiptBookID int,
	@sReceiptBookCode nvarchar(200),
	@sReceiptCode nvarchar(200),
	@nReceiptStatus int,
	@sPayer nvarchar(200),
	@nPayedMannerID int,
	@sFundUsageIDs nvarchar(200),
	@sPayedCurrencySystemCode nvarchar(200),
	@dlMoneyPayed decimal(18,4),
	@sAccountNo nvarchar(200),
	@sReceiptStatusName nvarchar(200),
	@sDocket nvarchar(200),
	@sReceiver nvarchar(200),
	@sRemark nvarchar(200),
	@dtReceiptDate datetime,
	@dlPosFeeRate decimal(18,4),
	@dlPosFee decimal(18,4),
	@nReceiptID int,
	@nProjectID int,
	@nProductType int,
	@nUserID int,
	@nTransferBankID int,
	@dtGetInDate datetime,
	@sFundUsageNames nvarchar(200),
	@nContractID int,
	@nAuditStatus int,
	@dlConvertAmount decimal(18,4),
	@dtExpireData datetime,
	@sFixedCurrencySystemCode nvarchar(200),
	@dlInExchangeRate decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@nProductID int,
	@sTransferBankName nvarchar(200),
	@ContractID int,
	@ProcessID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @nNewReceiptID int, @dlAmount decimal(18,4), @dlLeft decimal(18,4), @dlToProcess decimal(18,4), @sItemName nvarchar(200);
	-- the process is looked up first: an unknown one is refused before any receipt is written
	SELECT @dlLeft = ISNULL(dlMoneyToPay, 0) - ISNULL(dlPrincipalDeratePay, 0) - ISNULL(dlMoneyPayed, 0), @sItemName = sItemName
		FROM HouseRentProcess WHERE nRentProcessID = @ProcessID AND nContractID = @ContractID;
	IF @dlLeft IS NULL
		RETURN -1;
	INSERT INTO Receipts (dtCreateDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode, nReceiptStatus, sPayer, nPayedMannerID, sFundUsageIDs, sPayedCurrencySystemCode, dlMoneyPayed, sAccountNo, sReceiptStatusName, sDocket, sReceiver, sRemark, dtReceiptDate, dlPosFeeRate, dlPosFee, nProjectID, nProductType, nUserID, nTransferBankID, dtGetInDate, sFundUsageNames, nContractID, nAuditStatus, dlConvertAmount, dtExpireData, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, nProductID, sTransferBankName)
	VALUES (@dtCreateDate, @sRelationReceiptCode, @sUserName, @sBankName, @nBankID, @nReceiptBookID, @sReceiptBookCode, @sReceiptCode, @nReceiptStatus, @sPayer, @nPayedMannerID, @sFundUsageIDs, @sPayedCurrencySystemCode, @dlMoneyPayed, @sAccountNo, @sReceiptStatusName, @sDocket, @sReceiver, @sRemark, @dtReceiptDate, @dlPosFeeRate, @dlPosFee, @nProjectID, @nProductType, @nUserID, @nTransferBankID, @dtGetInDate, @sFundUsageNames, @ContractID, @nAuditStatus, @dlConvertAmount, @dtExpireData, @sFixedCurrencySystemCode, @dlInExchangeRate, @dlOutExchangeRate, @nProductID, @sTransferBankName);
	SET @nNewReceiptID = CAST(SCOPE_IDENTITY() AS int);
	SELECT @dlAmount = CASE WHEN ISNULL(r.dlConvertAmount, 0) <> 0 THEN r.dlConvertAmount ELSE ISNULL(r.dlMoneyPayed, 0) END FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	SET @dlToProcess = CASE WHEN @dlAmount <= 0 OR @dlAmount <= @dlLeft THEN @dlAmount WHEN @dlLeft > 0 THEN @dlLeft ELSE 0 END;
	IF @dlToProcess <> 0
		INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
			SELECT r.nReceiptID, @ProcessID, r.nContractID, @dlToProcess, GETDATE(), r.sUserName, r.nProductID, r.nProductType, r.nProjectID, r.sReceiptCode, r.dtReceiptDate, r.nPayedMannerID, r.sPayedCurrencySystemCode, r.sFixedCurrencySystemCode, r.dlInExchangeRate, r.dlOutExchangeRate, r.dlPosFee, r.sDocket, r.nUserID, r.sUserName, @sItemName, 0, 0, 1, GETDATE()
			FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	IF @dlAmount - @dlToProcess <> 0
		INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
			SELECT r.nReceiptID, 0, r.nContractID, @dlAmount - @dlToProcess, GETDATE(), r.sUserName, r.nProductID, r.nProductType, r.nProjectID, r.sReceiptCode, r.dtReceiptDate, r.nPayedMannerID, r.sPayedCurrencySystemCode, r.sFixedCurrencySystemCode, r.dlInExchangeRate, r.dlOutExchangeRate, r.dlPosFee, r.sDocket, r.nUserID, r.sUserName, NULL, 0, 0, 1, GETDATE()
			FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	-- the rent processes of the contract take what the valid payments give them
	UPDATE HouseRentProcess SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = HouseRentProcess.nContractID AND p.nProcessID = HouseRentProcess.nRentProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @ContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE HouseRentProcess SET dlMoneyPayLeft = dlMoneyToPay - ISNULL(dlPrincipalDeratePay, 0) - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - ISNULL(dlPrincipalDeratePay, 0) - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @ContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE HouseRentProcess SET dtFinishTime = @dtReceiptDate WHERE nRentProcessID = @ProcessID AND nContractID = @ContractID AND nCompleteStatus = 1;
	RETURN @nNewReceiptID;
GO

CREATE PROCEDURE sp_Financial_nReceiptCancel
	@ReceiptID int,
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
	DECLARE @nContractID int;
	SELECT @nContractID = nContractID FROM Receipts WHERE nReceiptID = @ReceiptID;
	IF @nContractID IS NULL
		RETURN -1;
	UPDATE Receipts SET nReceiptStatus = 0 WHERE nReceiptID = @ReceiptID;
	UPDATE Payments SET nHistoryStatus = 0, dtStatusUpdateDate = GETDATE() WHERE nReceiptID = @ReceiptID;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_nRentReceiptCancel
	@ReceiptID int,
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
	DECLARE @nContractID int;
	SELECT @nContractID = nContractID FROM Receipts WHERE nReceiptID = @ReceiptID;
	IF @nContractID IS NULL
		RETURN -1;
	UPDATE Receipts SET nReceiptStatus = 0 WHERE nReceiptID = @ReceiptID;
	UPDATE Payments SET nHistoryStatus = 0, dtStatusUpdateDate = GETDATE() WHERE nReceiptID = @ReceiptID;
	-- the rent processes of the contract take what the valid payments give them
	UPDATE HouseRentProcess SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = HouseRentProcess.nContractID AND p.nProcessID = HouseRentProcess.nRentProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE HouseRentProcess SET dlMoneyPayLeft = dlMoneyToPay - ISNULL(dlPrincipalDeratePay, 0) - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - ISNULL(dlPrincipalDeratePay, 0) - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_nBackMoney
	@nReceiptID int,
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
	DECLARE @nContractID int;
	SELECT @nContractID = nContractID FROM Receipts WHERE nReceiptID = @nReceiptID;
	IF @nContractID IS NULL
		RETURN -1;
	UPDATE Receipts SET nReceiptStatus = 4 WHERE nReceiptID = @nReceiptID;
	UPDATE Payments SET nHistoryStatus = 0, dtStatusUpdateDate = GETDATE() WHERE nReceiptID = @nReceiptID;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_nRentBackMoney
	@nReceiptID int,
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
	DECLARE @nContractID int;
	SELECT @nContractID = nContractID FROM Receipts WHERE nReceiptID = @nReceiptID;
	IF @nContractID IS NULL
		RETURN -1;
	UPDATE Receipts SET nReceiptStatus = 4 WHERE nReceiptID = @nReceiptID;
	UPDATE Payments SET nHistoryStatus = 0, dtStatusUpdateDate = GETDATE() WHERE nReceiptID = @nReceiptID;
	-- the rent processes of the contract take what the valid payments give them
	UPDATE HouseRentProcess SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = HouseRentProcess.nContractID AND p.nProcessID = HouseRentProcess.nRentProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE HouseRentProcess SET dlMoneyPayLeft = dlMoneyToPay - ISNULL(dlPrincipalDeratePay, 0) - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - ISNULL(dlPrincipalDeratePay, 0) - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_nModifyRecepitStatus
	@nReceiptID int,
	@nReceiptStatus int,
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
	DECLARE @nContractID int;
	SELECT @nContractID = nContractID FROM Receipts WHERE nReceiptID = @nReceiptID;
	IF @nContractID IS NULL
		RETURN -1;
	UPDATE Receipts SET nReceiptStatus = @nReceiptStatus WHERE nReceiptID = @nReceiptID;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_nAdjustProcessPaymentByReceipt
	@ReceiptID int,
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
	DECLARE @nContractID int;
	SELECT @nContractID = nContractID FROM Receipts WHERE nReceiptID = @ReceiptID;
	IF @nContractID IS NULL
		RETURN -1;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	-- the rent processes of the contract take what the valid payments give them
	UPDATE HouseRentProcess SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = HouseRentProcess.nContractID AND p.nProcessID = HouseRentProcess.nRentProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE HouseRentProcess SET dlMoneyPayLeft = dlMoneyToPay - ISNULL(dlPrincipalDeratePay, 0) - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - ISNULL(dlPrincipalDeratePay, 0) - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_nBackMoneyForLeft
	@contractid int,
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
	-- the money beyond the processes of the contract is paid back: its payments stop counting,
	-- and a receipt left with no counting payment is refunded
	UPDATE Payments SET nHistoryStatus = 0, dtStatusUpdateDate = GETDATE()
		WHERE nContractID = @contractid AND nProcessID = 0 AND nHistoryStatus = 1;
	UPDATE Receipts SET nReceiptStatus = 4
		WHERE nContractID = @contractid AND nReceiptStatus = 1
			AND EXISTS (SELECT 1 FROM Payments p WHERE p.nReceiptID = Receipts.nReceiptID)
			AND NOT EXISTS (SELECT 1 FROM Payments p WHERE p.nReceiptID = Receipts.nReceiptID AND p.nHistoryStatus = 1);
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_nTransferPayment
	@nEventType int,
	@nNewContractID int,
	@nOldContractID int,
	@nSourceMode int,
	@nTargetMode int,
	@nTransferMode int,
	@sRemark nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@dtCreateDate datetime,
	@sRelationReceiptCode nvarchar(200),
	@sBankName nvarchar(200),
	@nBankID int,
	@nReceiptBookID int,
	@sReceiptBookCode nvarchar(200),
	@sReceiptCode nvarchar(200),
	@nReceiptStatus int,
	@sPayer nvarchar(200),
	@nPayedMannerID int,
	@sFundUsageIDs nvarchar(200),
	@sPayedCurrencySystemCode nvarchar(200),
	@dlMoneyPayed decimal(18,4),
	@sAccountNo nvarchar(200),
	@sReceiptStatusName nvarchar(200),
	@sDocket nvarchar(200),
	@sReceiver nvarchar(200),
	@dtReceiptDate datetime,
	@dlPosFeeRate decimal(18,4),
	@dlPosFee decimal(18,4),
	@nReceiptID int,
	@nProductType int,
	@nUserID int,
	@nTransferBankID int,
	@dtGetInDate datetime,
	@sFundUsageNames nvarchar(200),
	@nContractID int,
	@nAuditStatus int,
	@dlConvertAmount decimal(18,4),
	@dtExpireData datetime,
	@sFixedCurrencySystemCode nvarchar(200),
	@dlInExchangeRate decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@nProductID int,
	@sTransferBankName nvarchar(200)
AS
	DECLARE @nTargetProcessID int, @sItemName nvarchar(200), @nFromContractID int, @dlAmount decimal(18,4), @nFundType int;
	SELECT @nFromContractID = nContractID FROM Receipts WHERE nReceiptID = @nReceiptID;
	IF @nFromContractID IS NULL
		RETURN -1;
	-- the money goes to the first unfinished process of the target fund type in the new contract,
	-- or stays beyond its processes; target 0 ("original use") is the fund type of the step the receipt paid, -1 ("general") none
	SET @nFundType = @nTargetMode;
	IF @nTargetMode = 0
		SELECT TOP 1 @nFundType = pe.nPaymentType FROM Payments p JOIN ProcessEntry pe ON pe.nProcessID = p.nProcessID AND pe.nContractID = p.nContractID
			WHERE p.nReceiptID = @nReceiptID AND p.nHistoryStatus = 1 AND p.nProcessID <> 0 ORDER BY p.nPaymentID;
	-- a change of the contract took its open steps away: the receipt's own fund usage (its first)
	IF @nTargetMode = 0 AND @nFundType = 0
		SELECT @nFundType = CAST(CASE WHEN CHARINDEX(',', sFundUsageIDs) > 0 THEN LEFT(sFundUsageIDs, CHARINDEX(',', sFundUsageIDs) - 1) ELSE sFundUsageIDs END AS int)
			FROM Receipts WHERE nReceiptID = @nReceiptID AND ISNULL(sFundUsageIDs, '') <> '';
	SELECT TOP 1 @nTargetProcessID = nProcessID, @sItemName = sItemName FROM ProcessEntry
		WHERE nContractID = @nNewContractID AND nPaymentType = @nFundType AND ISNULL(nCompleteStatus, 0) = 0 AND ISNULL(dlMoneyToPay, 0) <> 0
		ORDER BY dtFinishTimeLimit, nProcessID;
	SET @nTargetProcessID = ISNULL(@nTargetProcessID, 0);
	-- what the receipt gives its contract: its counting payments, or the receipt itself when it has none
	SELECT @dlAmount = SUM(dlConvertAmount) FROM Payments WHERE nReceiptID = @nReceiptID AND nHistoryStatus = 1;
	IF @dlAmount IS NULL
		SELECT @dlAmount = CASE WHEN ISNULL(r.dlConvertAmount, 0) <> 0 THEN r.dlConvertAmount ELSE ISNULL(r.dlMoneyPayed, 0) END FROM Receipts r WHERE r.nReceiptID = @nReceiptID;
	UPDATE Payments SET nHistoryStatus = 0, dtStatusUpdateDate = GETDATE() WHERE nReceiptID = @nReceiptID AND nHistoryStatus = 1;
	UPDATE Receipts SET nContractID = @nNewContractID, sRemark = ISNULL(@sRemark, sRemark) WHERE nReceiptID = @nReceiptID;
	INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
		SELECT r.nReceiptID, @nTargetProcessID, r.nContractID, @dlAmount, GETDATE(), r.sUserName, r.nProductID, r.nProductType, r.nProjectID, r.sReceiptCode, r.dtReceiptDate, r.nPayedMannerID, r.sPayedCurrencySystemCode, r.sFixedCurrencySystemCode, r.dlInExchangeRate, r.dlOutExchangeRate, r.dlPosFee, r.sDocket, r.nUserID, r.sUserName, @sItemName, 0, 0, 1, GETDATE()
		FROM Receipts r WHERE r.nReceiptID = @nReceiptID;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nFromContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nFromContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nNewContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nNewContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_nTransferPaymentByPayments
	@nEventType int,
	@nNewContractID int,
	@nOldContractID int,
	@nSourceMode int,
	@nTargetMode int,
	@nTransferMode int,
	@sRemark nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@nReceiptID int,
	@nOutputStatus int,
	@nProcessID int,
	@sDebitSubjectCode1 nvarchar(200),
	@sDebitSubjectName1 nvarchar(200),
	@dlDebitAmount1 decimal(18,4),
	@sCreditSubjectCode1 nvarchar(200),
	@sCreditSubjectName1 nvarchar(200),
	@dlCreditAmount1 decimal(18,4),
	@dlDebitAmount2 decimal(18,4),
	@dtAuditDate datetime,
	@sAuditMan nvarchar(200),
	@nAuditStatus int,
	@sAuditRemark nvarchar(200),
	@nContractID int,
	@dlConvertAmount decimal(18,4),
	@dtCreateDate datetime,
	@sCreator nvarchar(200),
	@dlCreditAmount2 decimal(18,4),
	@sCreditProductCode1 nvarchar(200),
	@sCreditProductCode12 nvarchar(200),
	@sCreditProductCode2 nvarchar(200),
	@sCreditProductCode22 nvarchar(200),
	@sCreditProductName1 nvarchar(200),
	@sCreditProductName12 nvarchar(200),
	@sCreditProductName2 nvarchar(200),
	@sCreditProductName22 nvarchar(200),
	@sCreditProductTypeName1 nvarchar(200),
	@sCreditProductTypeName12 nvarchar(200),
	@sCreditProductTypeName2 nvarchar(200),
	@sCreditProductTypeName22 nvarchar(200),
	@sCreditSubjectCode2 nvarchar(200),
	@sCreditSubjectName2 nvarchar(200),
	@sDebitProductCode1 nvarchar(200),
	@sDebitProductCode12 nvarchar(200),
	@sDebitProductCode2 nvarchar(200),
	@sDebitProductCode22 nvarchar(200),
	@sDebitProductName1 nvarchar(200),
	@sDebitProductName12 nvarchar(200),
	@sDebitProductName2 nvarchar(200),
	@sDebitProductName22 nvarchar(200),
	@sDebitProductTypeName1 nvarchar(200),
	@sDebitProductTypeName12 nvarchar(200),
	@sDebitProductTypeName2 nvarchar(200),
	@sDebitProductTypeName22 nvarchar(200),
	@sDebitSubjectCode2 nvarchar(200),
	@sDebitSubjectName2 nvarchar(200),
	@sDocket nvarchar(200),
	@nExchangeProductID int,
	@sFixedCurrencySystemCode nvarchar(200),
	@nHistoryStatus int,
	@dlInExchangeRate decimal(18,4),
	@dlLateFee decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@sPayedCurrencySystemCode nvarchar(200),
	@nPayedMannerID int,
	@sPayedMannerName nvarchar(200),
	@nPaymentID int,
	@dlPosFee decimal(18,4),
	@sProcessName nvarchar(200),
	@nProductID int,
	@sProductName nvarchar(200),
	@nProductType int,
	@sProjectName nvarchar(200),
	@sReceiptCode nvarchar(200),
	@dtReceiptDate datetime,
	@dtStatusUpdateDate datetime,
	@nUserID int,
	@sVoucherWord nvarchar(200)
AS
	DECLARE @nTargetProcessID int, @sItemName nvarchar(200), @nFromContractID int, @nFundType int;
	SELECT @nFromContractID = nContractID FROM Payments WHERE nPaymentID = @nPaymentID AND nHistoryStatus = 1;
	IF @nFromContractID IS NULL
		RETURN -1;
	-- the money goes to the first unfinished process of the target fund type in the new contract,
	-- or stays beyond its processes; target 0 ("original use") is the fund type of the step the payment paid, -1 ("general") none
	SET @nFundType = @nTargetMode;
	IF @nTargetMode = 0
		SELECT @nFundType = pe.nPaymentType FROM Payments p JOIN ProcessEntry pe ON pe.nProcessID = p.nProcessID AND pe.nContractID = p.nContractID
			WHERE p.nPaymentID = @nPaymentID;
	-- a change of the contract took its open steps away: the fund usage of the payment's receipt (its first)
	IF @nTargetMode = 0 AND @nFundType = 0
		SELECT @nFundType = CAST(CASE WHEN CHARINDEX(',', r.sFundUsageIDs) > 0 THEN LEFT(r.sFundUsageIDs, CHARINDEX(',', r.sFundUsageIDs) - 1) ELSE r.sFundUsageIDs END AS int)
			FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID WHERE p.nPaymentID = @nPaymentID AND ISNULL(r.sFundUsageIDs, '') <> '';
	SELECT TOP 1 @nTargetProcessID = nProcessID, @sItemName = sItemName FROM ProcessEntry
		WHERE nContractID = @nNewContractID AND nPaymentType = @nFundType AND ISNULL(nCompleteStatus, 0) = 0 AND ISNULL(dlMoneyToPay, 0) <> 0
		ORDER BY dtFinishTimeLimit, nProcessID;
	SET @nTargetProcessID = ISNULL(@nTargetProcessID, 0);
	INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
		SELECT p.nReceiptID, @nTargetProcessID, @nNewContractID, p.dlConvertAmount, GETDATE(), p.sCreator, p.nProductID, p.nProductType, p.nProjectID, p.sReceiptCode, p.dtReceiptDate, p.nPayedMannerID, p.sPayedCurrencySystemCode, p.sFixedCurrencySystemCode, p.dlInExchangeRate, p.dlOutExchangeRate, p.dlPosFee, p.sDocket, p.nUserID, p.sUserName, @sItemName, 0, 0, 1, GETDATE()
		FROM Payments p WHERE p.nPaymentID = @nPaymentID;
	UPDATE Payments SET nHistoryStatus = 0, dtStatusUpdateDate = GETDATE() WHERE nPaymentID = @nPaymentID;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nFromContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nFromContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nNewContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nNewContractID AND ISNULL(dlMoneyToPay, 0) <> 0;
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_nSplitPayment
	@nReceiptID int,
	@dlSplitAmount decimal(18,4),
	@sReceiptCode nvarchar(200),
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
	-- a new receipt takes dlSplitAmount of the receipt, with the part of its last payment
	DECLARE @nNewReceiptID int, @dlMoney decimal(18,4), @dlRatio decimal(18,8), @nPaymentID int;
	SELECT @dlMoney = dlMoneyPayed FROM Receipts WHERE nReceiptID = @nReceiptID AND nReceiptStatus = 1;
	IF @dlMoney IS NULL OR @dlSplitAmount <= 0 OR @dlSplitAmount >= @dlMoney
		RETURN -1;
	SET @dlRatio = @dlSplitAmount / @dlMoney;
	INSERT INTO Receipts (dtCreateDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode, nReceiptStatus, sPayer, nPayedMannerID, sFundUsageIDs, sPayedCurrencySystemCode, dlMoneyPayed, sAccountNo, sReceiptStatusName, sDocket, sReceiver, sRemark, dtReceiptDate, dlPosFeeRate, dlPosFee, nProjectID, nProductType, nUserID, nTransferBankID, dtGetInDate, sFundUsageNames, nContractID, nAuditStatus, dlConvertAmount, dtExpireData, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, nProductID, sTransferBankName)
		SELECT dtCreateDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode, nReceiptStatus, sPayer, nPayedMannerID, sFundUsageIDs, sPayedCurrencySystemCode, dlMoneyPayed, sAccountNo, sReceiptStatusName, sDocket, sReceiver, sRemark, dtReceiptDate, dlPosFeeRate, dlPosFee, nProjectID, nProductType, nUserID, nTransferBankID, dtGetInDate, sFundUsageNames, nContractID, nAuditStatus, dlConvertAmount, dtExpireData, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, nProductID, sTransferBankName FROM Receipts WHERE nReceiptID = @nReceiptID;
	SET @nNewReceiptID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE Receipts SET dlMoneyPayed = @dlSplitAmount, dlConvertAmount = ISNULL(NULLIF(dlConvertAmount, 0), dlMoneyPayed) * @dlRatio, dlPosFee = dlPosFee * @dlRatio,
			sReceiptCode = CASE WHEN ISNULL(@sReceiptCode, '') = '' THEN sReceiptCode ELSE @sReceiptCode END, sRelationReceiptCode = (SELECT sReceiptCode FROM Receipts WHERE nReceiptID = @nReceiptID)
		WHERE nReceiptID = @nNewReceiptID;
	UPDATE Receipts SET dlMoneyPayed = dlMoneyPayed - @dlSplitAmount, dlConvertAmount = ISNULL(NULLIF(dlConvertAmount, 0), dlMoneyPayed) * (1 - @dlRatio), dlPosFee = dlPosFee * (1 - @dlRatio)
		WHERE nReceiptID = @nReceiptID;
	SELECT TOP 1 @nPaymentID = nPaymentID FROM Payments WHERE nReceiptID = @nReceiptID AND nHistoryStatus = 1 ORDER BY nPaymentID DESC;
	IF @nPaymentID IS NOT NULL
	BEGIN
		INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
			SELECT p.nReceiptID, p.nProcessID, p.nContractID, (SELECT dlConvertAmount FROM Receipts WHERE nReceiptID = @nNewReceiptID), GETDATE(), p.sCreator, p.nProductID, p.nProductType, p.nProjectID, p.sReceiptCode, p.dtReceiptDate, p.nPayedMannerID, p.sPayedCurrencySystemCode, p.sFixedCurrencySystemCode, p.dlInExchangeRate, p.dlOutExchangeRate, p.dlPosFee, p.sDocket, p.nUserID, p.sUserName, p.sProcessName, 0, 0, 1, GETDATE()
			FROM Payments p WHERE p.nPaymentID = @nPaymentID;
		UPDATE Payments SET nReceiptID = @nNewReceiptID WHERE nPaymentID = CAST(SCOPE_IDENTITY() AS int);
		UPDATE Payments SET dlConvertAmount = dlConvertAmount - (SELECT dlConvertAmount FROM Receipts WHERE nReceiptID = @nNewReceiptID)
			WHERE nPaymentID = @nPaymentID;
	END
	RETURN 0;
GO

CREATE PROCEDURE sp_Financial_rSplitReceiptByPayment
	@nReceiptID int,
	@nOutputStatus int,
	@nProcessID int,
	@sDebitSubjectCode1 nvarchar(200),
	@sDebitSubjectName1 nvarchar(200),
	@dlDebitAmount1 decimal(18,4),
	@sCreditSubjectCode1 nvarchar(200),
	@sCreditSubjectName1 nvarchar(200),
	@dlCreditAmount1 decimal(18,4),
	@dlDebitAmount2 decimal(18,4),
	@dtAuditDate datetime,
	@sAuditMan nvarchar(200),
	@nAuditStatus int,
	@sAuditRemark nvarchar(200),
	@nContractID int,
	@dlConvertAmount decimal(18,4),
	@dtCreateDate datetime,
	@sCreator nvarchar(200),
	@dlCreditAmount2 decimal(18,4),
	@sCreditProductCode1 nvarchar(200),
	@sCreditProductCode12 nvarchar(200),
	@sCreditProductCode2 nvarchar(200),
	@sCreditProductCode22 nvarchar(200),
	@sCreditProductName1 nvarchar(200),
	@sCreditProductName12 nvarchar(200),
	@sCreditProductName2 nvarchar(200),
	@sCreditProductName22 nvarchar(200),
	@sCreditProductTypeName1 nvarchar(200),
	@sCreditProductTypeName12 nvarchar(200),
	@sCreditProductTypeName2 nvarchar(200),
	@sCreditProductTypeName22 nvarchar(200),
	@sCreditSubjectCode2 nvarchar(200),
	@sCreditSubjectName2 nvarchar(200),
	@sDebitProductCode1 nvarchar(200),
	@sDebitProductCode12 nvarchar(200),
	@sDebitProductCode2 nvarchar(200),
	@sDebitProductCode22 nvarchar(200),
	@sDebitProductName1 nvarchar(200),
	@sDebitProductName12 nvarchar(200),
	@sDebitProductName2 nvarchar(200),
	@sDebitProductName22 nvarchar(200),
	@sDebitProductTypeName1 nvarchar(200),
	@sDebitProductTypeName12 nvarchar(200),
	@sDebitProductTypeName2 nvarchar(200),
	@sDebitProductTypeName22 nvarchar(200),
	@sDebitSubjectCode2 nvarchar(200),
	@sDebitSubjectName2 nvarchar(200),
	@sDocket nvarchar(200),
	@nExchangeProductID int,
	@sFixedCurrencySystemCode nvarchar(200),
	@nHistoryStatus int,
	@dlInExchangeRate decimal(18,4),
	@dlLateFee decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@sPayedCurrencySystemCode nvarchar(200),
	@nPayedMannerID int,
	@sPayedMannerName nvarchar(200),
	@nPaymentID int,
	@dlPosFee decimal(18,4),
	@sProcessName nvarchar(200),
	@nProductID int,
	@sProductName nvarchar(200),
	@nProductType int,
	@nProjectID int,
	@sProjectName nvarchar(200),
	@sReceiptCode nvarchar(200),
	@dtReceiptDate datetime,
	@dtStatusUpdateDate datetime,
	@nUserID int,
	@sUserName nvarchar(200),
	@sVoucherWord nvarchar(200)
AS
	-- each counting payment of the receipt but the first gets a receipt of its own, for its amount
	DECLARE @nPayID int, @dlPart decimal(18,4), @dlTotal decimal(18,4), @nNewReceiptID int, @nCount int;
	SELECT @nReceiptID = nReceiptID FROM Payments WHERE nPaymentID = @nPaymentID;
	SELECT @dlTotal = CASE WHEN ISNULL(r.dlConvertAmount, 0) <> 0 THEN r.dlConvertAmount ELSE ISNULL(r.dlMoneyPayed, 0) END FROM Receipts r WHERE r.nReceiptID = @nReceiptID;
	IF @nReceiptID IS NULL OR ISNULL(@dlTotal, 0) = 0
		RETURN -1;
	SET @nCount = 0;
	DECLARE curPay CURSOR LOCAL FAST_FORWARD FOR
		SELECT nPaymentID, dlConvertAmount FROM Payments
			WHERE nReceiptID = @nReceiptID AND nHistoryStatus = 1 AND nPaymentID <> (SELECT MIN(nPaymentID) FROM Payments WHERE nReceiptID = @nReceiptID AND nHistoryStatus = 1);
	OPEN curPay;
	FETCH NEXT FROM curPay INTO @nPayID, @dlPart;
	WHILE @@FETCH_STATUS = 0
	BEGIN
		INSERT INTO Receipts (dtCreateDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode, nReceiptStatus, sPayer, nPayedMannerID, sFundUsageIDs, sPayedCurrencySystemCode, dlMoneyPayed, sAccountNo, sReceiptStatusName, sDocket, sReceiver, sRemark, dtReceiptDate, dlPosFeeRate, dlPosFee, nProjectID, nProductType, nUserID, nTransferBankID, dtGetInDate, sFundUsageNames, nContractID, nAuditStatus, dlConvertAmount, dtExpireData, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, nProductID, sTransferBankName)
			SELECT dtCreateDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode, nReceiptStatus, sPayer, nPayedMannerID, sFundUsageIDs, sPayedCurrencySystemCode, dlMoneyPayed, sAccountNo, sReceiptStatusName, sDocket, sReceiver, sRemark, dtReceiptDate, dlPosFeeRate, dlPosFee, nProjectID, nProductType, nUserID, nTransferBankID, dtGetInDate, sFundUsageNames, nContractID, nAuditStatus, dlConvertAmount, dtExpireData, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, nProductID, sTransferBankName FROM Receipts WHERE nReceiptID = @nReceiptID;
		SET @nNewReceiptID = CAST(SCOPE_IDENTITY() AS int);
		UPDATE Receipts SET dlMoneyPayed = dlMoneyPayed * @dlPart / @dlTotal, dlConvertAmount = @dlPart, dlPosFee = dlPosFee * @dlPart / @dlTotal,
				sRelationReceiptCode = (SELECT sReceiptCode FROM Receipts WHERE nReceiptID = @nReceiptID)
			WHERE nReceiptID = @nNewReceiptID;
		UPDATE Receipts SET dlMoneyPayed = dlMoneyPayed - dlMoneyPayed * @dlPart / @dlTotal, dlConvertAmount = ISNULL(dlConvertAmount, 0) - @dlPart,
				dlPosFee = dlPosFee - dlPosFee * @dlPart / @dlTotal
			WHERE nReceiptID = @nReceiptID;
		SET @dlTotal = @dlTotal - @dlPart;
		UPDATE Payments SET nReceiptID = @nNewReceiptID WHERE nPaymentID = @nPayID;
		SET @nCount = @nCount + 1;
		FETCH NEXT FROM curPay INTO @nPayID, @dlPart;
	END
	CLOSE curPay;
	DEALLOCATE curPay;
	RETURN @nCount;
GO

-- Mortgages: the mortgage step of a house contract (system operation 9, as the mortgage page records it) is paid by the bank

CREATE PROCEDURE sp_Financial_rGetMortgageOver
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nFinishFlag int
AS
	SELECT pe.nProcessID, pe.nContractID, ISNULL(pe.nCompleteStatus, 0) AS nFinishFlag, h.nHouseID AS nProductID, h.sHouseName AS sProductName,
			c.sTakeBank AS sBankName, c.nTakeBankID AS nBankID, pr.sUserName AS sOperatorName,
			CASE WHEN ISNULL(pe.nCompleteStatus, 0) = 0 THEN pe.dlMoneyPayLeft ELSE pe.dlMoneyToPay END AS dlMortgageAmount,
			1 AS nProductType, pe.dtFinishTime, c.sCustomerName, pr.sRelationReceiptCode AS sMortgageCode
		FROM ProcessEntry pe
		JOIN Contracts c ON c.nContractID = pe.nContractID
		JOIN Houses h ON h.nHouseID = c.nHouseID
		OUTER APPLY (SELECT TOP 1 r.sUserName, r.sRelationReceiptCode FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nProcessID = pe.nProcessID AND p.nContractID = pe.nContractID AND p.nHistoryStatus = 1 ORDER BY p.nPaymentID DESC) pr
		WHERE pe.nSystemOperateID = 9 AND ISNULL(pe.nCompleteStatus, 0) = @nFinishFlag
			AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
			AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
			AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
			AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
			AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
			AND (ISNULL(@nFloorNo, 0) <= 0 OR h.nFloorNo = @nFloorNo)
			AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		ORDER BY h.sHouseName;
GO

CREATE PROCEDURE sp_Financial_rGetMortgageOverByProcessIDs
	@sProcessIDs nvarchar(4000)
AS
	SELECT pe.nProcessID, pe.nContractID, ISNULL(pe.nCompleteStatus, 0) AS nFinishFlag, h.nHouseID AS nProductID, h.sHouseName AS sProductName,
			c.sTakeBank AS sBankName, c.nTakeBankID AS nBankID, pr.sUserName AS sOperatorName,
			CASE WHEN ISNULL(pe.nCompleteStatus, 0) = 0 THEN pe.dlMoneyPayLeft ELSE pe.dlMoneyToPay END AS dlMortgageAmount,
			1 AS nProductType, pe.dtFinishTime, c.sCustomerName, pr.sRelationReceiptCode AS sMortgageCode
		FROM ProcessEntry pe
		JOIN Contracts c ON c.nContractID = pe.nContractID
		JOIN Houses h ON h.nHouseID = c.nHouseID
		OUTER APPLY (SELECT TOP 1 r.sUserName, r.sRelationReceiptCode FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nProcessID = pe.nProcessID AND p.nContractID = pe.nContractID AND p.nHistoryStatus = 1 ORDER BY p.nPaymentID DESC) pr
		WHERE pe.nSystemOperateID = 9
			AND ',' + @sProcessIDs + ',' LIKE '%,' + CAST(pe.nProcessID AS varchar(20)) + ',%';
GO

CREATE PROCEDURE sp_Financial_nMortgageOver
	@ProcessID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@nContractID int,
	@nFinishFlag int,
	@nProductID int,
	@sProductName nvarchar(200),
	@sBankName nvarchar(200),
	@nBankID int,
	@sOperatorName nvarchar(200),
	@dlMortgageAmount decimal(18,4),
	@nProductType int,
	@dtFinishTime datetime,
	@sCustomerName nvarchar(200),
	@sMortgageCode nvarchar(200),
	@nProcessID int,
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nEventType int,
	@nHouseID int,
	@sExecutor nvarchar(200),
	@sFinanceChecker nvarchar(200),
	@sRemark nvarchar(200),
	@sDescription nvarchar(200),
	@nCustomerID int,
	@nFinishSatus int,
	@nCompleteStatus int,
	@dtFinishTimeLimit datetime,
	@sItemName nvarchar(200),
	@sProcessOrder nvarchar(200),
	@nHouseStatus int,
	@dlMoneyToPay decimal(18,4),
	@nPaymentType int,
	@nPaymentTypeItem int,
	@sCurrencySystemCode nvarchar(200),
	@nUserID int,
	@dlMoneyPayLeft decimal(18,4),
	@dlMoneyPayed decimal(18,4),
	@nPrefixProcess int,
	@sPaymentTypeName nvarchar(200),
	@dlLateFeePayLeft decimal(18,4),
	@dlLateFeeToPay decimal(18,4),
	@dlLateFeePayed decimal(18,4),
	@nReceiptBookID int,
	@sReceiptBookCode nvarchar(200),
	@CredenceNo nvarchar(200),
	@sStatus nvarchar(200),
	@nHouseEventID int = NULL
AS
	DECLARE @nNewReceiptID int, @nContractIDOf int, @sCurrency nvarchar(200);
	SELECT @nContractIDOf = nContractID, @sItemName = sItemName, @sCurrency = sCurrencySystemCode FROM ProcessEntry WHERE nProcessID = @ProcessID;
	IF @nContractIDOf IS NULL
		RETURN -1;
	INSERT INTO Receipts (dtCreateDate, dtReceiptDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode,
			nReceiptStatus, sPayer, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlMoneyPayed, dlConvertAmount, dlInExchangeRate, dlOutExchangeRate,
			sDocket, nProjectID, nProductType, nProductID, nUserID, nContractID)
		VALUES (ISNULL(@dtFinishTime, GETDATE()), ISNULL(@dtFinishTime, GETDATE()), @sMortgageCode, @sOperatorName, @sBankName, @nBankID, @nReceiptBookID, @sReceiptBookCode, @CredenceNo,
			1, @sBankName, @sCurrency, @sCurrency, @dlMoneyPayed, @dlMoneyPayed, 1, 1,
			@sItemName, @nProjectID, @nProductType, @nProductID, @nOperatorID, @nContractIDOf);
	SET @nNewReceiptID = CAST(SCOPE_IDENTITY() AS int);
	INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
		SELECT r.nReceiptID, @ProcessID, r.nContractID, r.dlMoneyPayed, GETDATE(), r.sUserName, r.nProductID, r.nProductType, r.nProjectID, r.sReceiptCode, r.dtReceiptDate, r.nPayedMannerID, r.sPayedCurrencySystemCode, r.sFixedCurrencySystemCode, r.dlInExchangeRate, r.dlOutExchangeRate, r.dlPosFee, r.sDocket, r.nUserID, r.sUserName, @sItemName, 0, 0, 1, GETDATE()
		FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractIDOf AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractIDOf AND ISNULL(dlMoneyToPay, 0) <> 0;
	-- "Complete": the mortgage has come in in full and the step is finished
	IF @sStatus = 'Complete'
		UPDATE ProcessEntry SET nCompleteStatus = 1, dtFinishTime = ISNULL(@dtFinishTime, GETDATE()) WHERE nProcessID = @ProcessID;
	INSERT INTO HouseEvents (dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nContractID, nSystemOperateID, nEventType, nHouseID,
			sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID, nProcessID, nFinishSatus)
		SELECT @dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, ISNULL(@dtHappenDateTime, GETDATE()), @nContractIDOf, pe.nSystemOperateID, @nEventType, @nHouseID,
			ISNULL(@sExecutor, @sOperatorName), @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID, @ProcessID, @nFinishSatus
		FROM ProcessEntry pe WHERE pe.nProcessID = @ProcessID;
	SELECT CAST(@nNewReceiptID AS bigint);
GO

CREATE PROCEDURE sp_Financial_nParkingMortgageOver
	@ProcessID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@nContractID int,
	@nFinishFlag int,
	@nProductID int,
	@sProductName nvarchar(200),
	@sBankName nvarchar(200),
	@nBankID int,
	@sOperatorName nvarchar(200),
	@dlMortgageAmount decimal(18,4),
	@nProductType int,
	@dtFinishTime datetime,
	@sCustomerName nvarchar(200),
	@sMortgageCode nvarchar(200),
	@nProcessID int
AS
	DECLARE @nNewReceiptID int, @nContractIDOf int, @sItemName nvarchar(200), @sCurrency nvarchar(200);
	SELECT @nContractIDOf = nContractID, @sItemName = sItemName, @sCurrency = sCurrencySystemCode FROM ProcessEntry WHERE nProcessID = @ProcessID;
	IF @nContractIDOf IS NULL
		RETURN -1;
	INSERT INTO Receipts (dtCreateDate, dtReceiptDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode,
			nReceiptStatus, sPayer, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlMoneyPayed, dlConvertAmount, dlInExchangeRate, dlOutExchangeRate,
			sDocket, nProjectID, nProductType, nProductID, nUserID, nContractID)
		VALUES (ISNULL(@dtFinishTime, GETDATE()), ISNULL(@dtFinishTime, GETDATE()), @sMortgageCode, @sOperatorName, @sBankName, @nBankID, NULL, NULL, NULL,
			1, @sBankName, @sCurrency, @sCurrency, @dlMortgageAmount, @dlMortgageAmount, 1, 1,
			@sItemName, @nProjectID, @nProductType, @nProductID, @nOperatorID, @nContractIDOf);
	SET @nNewReceiptID = CAST(SCOPE_IDENTITY() AS int);
	INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
		SELECT r.nReceiptID, @ProcessID, r.nContractID, r.dlMoneyPayed, GETDATE(), r.sUserName, r.nProductID, r.nProductType, r.nProjectID, r.sReceiptCode, r.dtReceiptDate, r.nPayedMannerID, r.sPayedCurrencySystemCode, r.sFixedCurrencySystemCode, r.dlInExchangeRate, r.dlOutExchangeRate, r.dlPosFee, r.sDocket, r.nUserID, r.sUserName, @sItemName, 0, 0, 1, GETDATE()
		FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractIDOf AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractIDOf AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET nCompleteStatus = 1, dtFinishTime = ISNULL(@dtFinishTime, GETDATE()) WHERE nProcessID = @ProcessID;
	SELECT CAST(@nNewReceiptID AS bigint);
GO

CREATE PROCEDURE sp_Financial_nBatchMortgageOver
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@nContractID int,
	@nFinishFlag int,
	@nProductID int,
	@sProductName nvarchar(200),
	@sBankName nvarchar(200),
	@nBankID int,
	@sOperatorName nvarchar(200),
	@dlMortgageAmount decimal(18,4),
	@nProductType int,
	@dtFinishTime datetime,
	@sCustomerName nvarchar(200),
	@sMortgageCode nvarchar(200),
	@nProcessID int
AS
	-- one mortgage of the batch: done once, while its step is unfinished
	IF NOT EXISTS (SELECT 1 FROM ProcessEntry WHERE nProcessID = @nProcessID AND ISNULL(nCompleteStatus, 0) = 0)
	BEGIN
		SELECT CAST(0 AS bigint);
		RETURN 0;
	END
	DECLARE @nNewReceiptID int, @nContractIDOf int, @sItemName nvarchar(200), @sCurrency nvarchar(200);
	SELECT @nContractIDOf = nContractID, @sItemName = sItemName, @sCurrency = sCurrencySystemCode FROM ProcessEntry WHERE nProcessID = @nProcessID;
	IF @nContractIDOf IS NULL
		RETURN -1;
	INSERT INTO Receipts (dtCreateDate, dtReceiptDate, sRelationReceiptCode, sUserName, sBankName, nBankID, nReceiptBookID, sReceiptBookCode, sReceiptCode,
			nReceiptStatus, sPayer, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlMoneyPayed, dlConvertAmount, dlInExchangeRate, dlOutExchangeRate,
			sDocket, nProjectID, nProductType, nProductID, nUserID, nContractID)
		VALUES (ISNULL(@dtFinishTime, GETDATE()), ISNULL(@dtFinishTime, GETDATE()), @sMortgageCode, @sOperatorName, @sBankName, @nBankID, NULL, NULL, @sMortgageCode,
			1, @sBankName, @sCurrency, @sCurrency, @dlMortgageAmount, @dlMortgageAmount, 1, 1,
			@sItemName, @nProjectID, @nProductType, @nProductID, @nOperatorID, @nContractIDOf);
	SET @nNewReceiptID = CAST(SCOPE_IDENTITY() AS int);
	INSERT INTO Payments (nReceiptID, nProcessID, nContractID, dlConvertAmount, dtCreateDate, sCreator, nProductID, nProductType, nProjectID, sReceiptCode, dtReceiptDate, nPayedMannerID, sPayedCurrencySystemCode, sFixedCurrencySystemCode, dlInExchangeRate, dlOutExchangeRate, dlPosFee, sDocket, nUserID, sUserName, sProcessName, nAuditStatus, nOutputStatus, nHistoryStatus, dtStatusUpdateDate)
		SELECT r.nReceiptID, @nProcessID, r.nContractID, r.dlMoneyPayed, GETDATE(), r.sUserName, r.nProductID, r.nProductType, r.nProjectID, r.sReceiptCode, r.dtReceiptDate, r.nPayedMannerID, r.sPayedCurrencySystemCode, r.sFixedCurrencySystemCode, r.dlInExchangeRate, r.dlOutExchangeRate, r.dlPosFee, r.sDocket, r.nUserID, r.sUserName, @sItemName, 0, 0, 1, GETDATE()
		FROM Receipts r WHERE r.nReceiptID = @nNewReceiptID;
	-- the processes of the contract take what the valid payments give them
	UPDATE ProcessEntry SET dlMoneyPayed = ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = ProcessEntry.nContractID AND p.nProcessID = ProcessEntry.nProcessID AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
		WHERE nContractID = @nContractIDOf AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = dlMoneyToPay - dlMoneyPayed,
			nCompleteStatus = CASE WHEN dlMoneyToPay - dlMoneyPayed <= 0 THEN 1 ELSE 0 END
		WHERE nContractID = @nContractIDOf AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET nCompleteStatus = 1, dtFinishTime = ISNULL(@dtFinishTime, GETDATE()) WHERE nProcessID = @nProcessID;
	SELECT CAST(1 AS bigint);
GO

-- FinancialDB: what a contract has paid and owes, the contracts of the products, the money beyond the processes

CREATE PROCEDURE sp_Financial_rStatContractPayment
	@nContractID int,
	@nProductType int
AS
	-- the steps of agency fees (system operation 102, as the agency fee control saves them) are the "other" amounts;
	-- late fees are those of all steps; the handling charge is the POS fee, taken when the money is received
	SELECT
		ISNULL(SUM(CASE WHEN pe.nSystemOperateID <> 102 THEN pe.dlMoneyToPay END), 0) AS dlTotalAmount,
		ISNULL(SUM(CASE WHEN pe.nSystemOperateID <> 102 THEN pe.dlMoneyPayed END), 0) AS dlPaidAmount,
		ISNULL(SUM(CASE WHEN pe.nSystemOperateID = 102 THEN pe.dlMoneyPayLeft END), 0) AS dlOtherAmount,
		ISNULL(SUM(CASE WHEN pe.nSystemOperateID = 102 THEN pe.dlMoneyPayed END), 0) AS dlPaidOtherAmount,
		ISNULL(SUM(pe.dlLateFeePayLeft), 0) AS dlLastFee,
		ISNULL(SUM(pe.dlLateFeePayed), 0) AS dlPaidLastFee,
		CAST(0 AS decimal(18,4)) AS dlHandlingCharge,
		ISNULL((SELECT SUM(r.dlPosFee) FROM Receipts r WHERE r.nContractID = @nContractID AND ISNULL(r.nProductType, @nProductType) = @nProductType AND r.nReceiptStatus IN (1, 2)), 0) AS dlPaidHandlingCharge,
		ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = @nContractID AND ISNULL(r.nProductType, @nProductType) = @nProductType AND p.nProcessID = 0 AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0) AS dlOutOfPayment,
		ISNULL((SELECT SUM(CASE WHEN ISNULL(r.dlConvertAmount, 0) <> 0 THEN r.dlConvertAmount ELSE ISNULL(r.dlMoneyPayed, 0) END) FROM Receipts r WHERE r.nContractID = @nContractID AND ISNULL(r.nProductType, @nProductType) = @nProductType AND r.nReceiptStatus IN (1, 2)), 0)
			- ISNULL((SELECT SUM(p.dlConvertAmount) FROM Payments p JOIN Receipts r ON r.nReceiptID = p.nReceiptID
			WHERE p.nContractID = @nContractID AND ISNULL(r.nProductType, @nProductType) = @nProductType AND p.nProcessID <> 0 AND p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0) AS dlLeftCashAmount
	FROM ProcessEntry pe
	WHERE pe.nContractID = @nContractID AND ISNULL(pe.nProductType, @nProductType) = @nProductType;
GO

CREATE PROCEDURE sp_Financial_rStatAllContractOfProduct
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nActivityStatus int
AS
	-- product types: 1 houses, 2 parkings
	SELECT c.nContractID, c.sContractNo, c.sCustomerName, h.sHouseName AS sProductName, c.dlTotalPrices, c.dtContractTime
		FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID
		WHERE @nProductType = 1 AND c.nActivityStatus = @nActivityStatus
			AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
			AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
			AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
			AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
			AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
			AND (ISNULL(@nFloorNo, 0) <= 0 OR h.nFloorNo = @nFloorNo)
			AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
	UNION ALL
	SELECT pc.nContractID, NULL, pc.sCustomerName, pk.sparkingCode, pc.dlParkingTotalPrice, pc.dtContractTime
		FROM ParkingContracts pc JOIN Parkings pk ON pk.nParkingID = pc.nParkingID
		WHERE @nProductType = 2 AND pc.nActivityStatus = @nActivityStatus
			AND (ISNULL(@nProjectID, 0) <= 0 OR pk.nProjectID = @nProjectID)
			AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR pk.nRegionID = @nBuildingRegionID)
			AND (ISNULL(@nBuildingID, 0) <= 0 OR pk.nBuildingID = @nBuildingID)
			AND (ISNULL(@nProductID, 0) <= 0 OR pk.nParkingID = @nProductID)
	ORDER BY 4;
GO

CREATE PROCEDURE sp_Financial_rGetOutPaymentOfContract
	@nContractID int,
	@nProductType int
AS
	SELECT r.* FROM Receipts r
		WHERE r.nContractID = @nContractID AND ISNULL(r.nProductType, @nProductType) = @nProductType AND r.nReceiptStatus IN (1, 2)
			AND EXISTS (SELECT 1 FROM Payments p WHERE p.nReceiptID = r.nReceiptID AND p.nProcessID = 0 AND p.nHistoryStatus = 1)
		ORDER BY r.dtReceiptDate, r.nReceiptID;
GO

-- PaymentTemplateMng: payment templates (key nTemplateID) and their items (key nTemplateItemID); an insert returns the new key

CREATE PROCEDURE sp_PaymentTemplate_nInsertPaymentTemplate
	@sTemplateName nvarchar(200),
	@nTemplateID int,
	@dlBankTakeRatio decimal(18,4),
	@nTemplateTypeID int,
	@dlDiscount decimal(18,4),
	@nProjectID int,
	@sTemplateCode nvarchar(200),
	@dtEstablishTime datetime,
	@nProductType int,
	@sTemplateType nvarchar(200),
	@sBankName nvarchar(200),
	@nFirstPeriodType int,
	@dlFirstPeriodRatio decimal(18,4),
	@dlFirstPeriodMoney decimal(18,4),
	@sYearOrPeriod nvarchar(200),
	@nBankTakePeriod int,
	@dlInnerTakeRatio decimal(18,4),
	@dlInnerTakePeriod decimal(18,4),
	@nMonthsOfYear int,
	@dlBankTakeMonthInterestRate decimal(18,4),
	@dlInnerTakeMonthInterestRate decimal(18,4),
	@sCountMethod nvarchar(200),
	@nMoneyPrecision int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO PaymentTemplate (sTemplateName, dlBankTakeRatio, nTemplateTypeID, dlDiscount, nProjectID, sTemplateCode, dtEstablishTime, nProductType, sTemplateType, sBankName, nFirstPeriodType, dlFirstPeriodRatio, dlFirstPeriodMoney, sYearOrPeriod, nBankTakePeriod, dlInnerTakeRatio, dlInnerTakePeriod, nMonthsOfYear, dlBankTakeMonthInterestRate, dlInnerTakeMonthInterestRate, sCountMethod, nMoneyPrecision)
	VALUES (@sTemplateName, @dlBankTakeRatio, @nTemplateTypeID, @dlDiscount, @nProjectID, @sTemplateCode, @dtEstablishTime, @nProductType, @sTemplateType, @sBankName, @nFirstPeriodType, @dlFirstPeriodRatio, @dlFirstPeriodMoney, @sYearOrPeriod, @nBankTakePeriod, @dlInnerTakeRatio, @dlInnerTakePeriod, @nMonthsOfYear, @dlBankTakeMonthInterestRate, @dlInnerTakeMonthInterestRate, @sCountMethod, @nMoneyPrecision);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE PaymentTemplate SET nTemplateID = @nNewID WHERE nPaymentTemplateID = @nNewID;
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_PaymentTemplate_nUpdatePaymentTemplate
	@sTemplateName nvarchar(200),
	@nTemplateID int,
	@dlBankTakeRatio decimal(18,4),
	@nTemplateTypeID int,
	@dlDiscount decimal(18,4),
	@nProjectID int,
	@sTemplateCode nvarchar(200),
	@dtEstablishTime datetime,
	@nProductType int,
	@sTemplateType nvarchar(200),
	@sBankName nvarchar(200),
	@nFirstPeriodType int,
	@dlFirstPeriodRatio decimal(18,4),
	@dlFirstPeriodMoney decimal(18,4),
	@sYearOrPeriod nvarchar(200),
	@nBankTakePeriod int,
	@dlInnerTakeRatio decimal(18,4),
	@dlInnerTakePeriod decimal(18,4),
	@nMonthsOfYear int,
	@dlBankTakeMonthInterestRate decimal(18,4),
	@dlInnerTakeMonthInterestRate decimal(18,4),
	@sCountMethod nvarchar(200),
	@nMoneyPrecision int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE PaymentTemplate SET
		sTemplateName = @sTemplateName,
		dlBankTakeRatio = @dlBankTakeRatio,
		nTemplateTypeID = @nTemplateTypeID,
		dlDiscount = @dlDiscount,
		nProjectID = @nProjectID,
		sTemplateCode = @sTemplateCode,
		dtEstablishTime = @dtEstablishTime,
		nProductType = @nProductType,
		sTemplateType = @sTemplateType,
		sBankName = @sBankName,
		nFirstPeriodType = @nFirstPeriodType,
		dlFirstPeriodRatio = @dlFirstPeriodRatio,
		dlFirstPeriodMoney = @dlFirstPeriodMoney,
		sYearOrPeriod = @sYearOrPeriod,
		nBankTakePeriod = @nBankTakePeriod,
		dlInnerTakeRatio = @dlInnerTakeRatio,
		dlInnerTakePeriod = @dlInnerTakePeriod,
		nMonthsOfYear = @nMonthsOfYear,
		dlBankTakeMonthInterestRate = @dlBankTakeMonthInterestRate,
		dlInnerTakeMonthInterestRate = @dlInnerTakeMonthInterestRate,
		sCountMethod = @sCountMethod,
		nMoneyPrecision = @nMoneyPrecision
	WHERE nTemplateID = @nTemplateID;
	RETURN 0;
GO

CREATE PROCEDURE sp_PaymentTemplate_nDeletePaymentTemplate
	@nTemplateID int,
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
	DELETE FROM PaymentListTemplate WHERE nTemplateID = @nTemplateID;
	DELETE FROM PaymentTemplate WHERE nTemplateID = @nTemplateID;
	RETURN 0;
GO

CREATE PROCEDURE sp_PaymentTemplate_nInsertPaymentListTemplate
	@nTemplateID int,
	@nStartID int,
	@nTemplateItemID int,
	@sItemName nvarchar(200),
	@nStartType int,
	@nTimeIntervalUnit int,
	@dtStartTime datetime,
	@nTimeInterval int,
	@dlAdjustSpecially decimal(18,4),
	@dlPaymentMoney decimal(18,4),
	@dlPaymentRatio decimal(18,4),
	@sAdjustReason nvarchar(200),
	@sDescription nvarchar(200),
	@nSystemOperateID int,
	@nPaymentType int,
	@nPaymentSetType int,
	@nPaymentHouseType int,
	@nHouseStatus int,
	@nMoneyPrecision int,
	@nMoneyInElse int,
	@nItemOrder int,
	@nBeforeItemID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int
AS
	-- an item that starts when another is finished starts after the item of order nBeforeItemID
	IF @nBeforeItemID > 0
		SET @nStartID = @nBeforeItemID;
	INSERT INTO PaymentListTemplate (nTemplateID, nStartID, sItemName, nStartType, nTimeIntervalUnit, dtStartTime, nTimeInterval, dlAdjustSpecially, dlPaymentMoney, dlPaymentRatio, sAdjustReason, sDescription, nSystemOperateID, nPaymentType, nPaymentSetType, nPaymentHouseType, nHouseStatus, nMoneyPrecision, nMoneyInElse, nItemOrder)
	VALUES (@nTemplateID, @nStartID, @sItemName, @nStartType, @nTimeIntervalUnit, @dtStartTime, @nTimeInterval, @dlAdjustSpecially, @dlPaymentMoney, @dlPaymentRatio, @sAdjustReason, @sDescription, @nSystemOperateID, @nPaymentType, @nPaymentSetType, @nPaymentHouseType, @nHouseStatus, @nMoneyPrecision, @nMoneyInElse, @nItemOrder);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE PaymentListTemplate SET nTemplateItemID = @nNewID WHERE nPaymentListTemplateID = @nNewID;
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_PaymentTemplate_nUpdatePaymentListTemplate
	@nTemplateID int,
	@nStartID int,
	@nTemplateItemID int,
	@sItemName nvarchar(200),
	@nStartType int,
	@nTimeIntervalUnit int,
	@dtStartTime datetime,
	@nTimeInterval int,
	@dlAdjustSpecially decimal(18,4),
	@dlPaymentMoney decimal(18,4),
	@dlPaymentRatio decimal(18,4),
	@sAdjustReason nvarchar(200),
	@sDescription nvarchar(200),
	@nSystemOperateID int,
	@nPaymentType int,
	@nPaymentSetType int,
	@nPaymentHouseType int,
	@nHouseStatus int,
	@nMoneyPrecision int,
	@nMoneyInElse int,
	@nItemOrder int,
	@nBeforeItemID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int
AS
	IF @nBeforeItemID > 0
		SET @nStartID = @nBeforeItemID;
	UPDATE PaymentListTemplate SET
		nTemplateID = @nTemplateID,
		nStartID = @nStartID,
		sItemName = @sItemName,
		nStartType = @nStartType,
		nTimeIntervalUnit = @nTimeIntervalUnit,
		dtStartTime = @dtStartTime,
		nTimeInterval = @nTimeInterval,
		dlAdjustSpecially = @dlAdjustSpecially,
		dlPaymentMoney = @dlPaymentMoney,
		dlPaymentRatio = @dlPaymentRatio,
		sAdjustReason = @sAdjustReason,
		sDescription = @sDescription,
		nSystemOperateID = @nSystemOperateID,
		nPaymentType = @nPaymentType,
		nPaymentSetType = @nPaymentSetType,
		nPaymentHouseType = @nPaymentHouseType,
		nHouseStatus = @nHouseStatus,
		nMoneyPrecision = @nMoneyPrecision,
		nMoneyInElse = @nMoneyInElse,
		nItemOrder = @nItemOrder
	WHERE nTemplateItemID = @nTemplateItemID;
	RETURN 0;
GO

CREATE PROCEDURE sp_PaymentTemplate_nDeletePaymentListTemplate
	@nTemplateItemID int,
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
	DELETE FROM PaymentListTemplate WHERE nTemplateItemID = @nTemplateItemID;
	RETURN 0;
GO

-- ReceiptMng: receipt books

CREATE PROCEDURE sp_Receipt_nInsertReceiptBook
	@sPrefixCode nvarchar(200),
	@sBeginCode nvarchar(200),
	@sEndCode nvarchar(200),
	@sGetUser nvarchar(200),
	@dtPurchaseDate datetime,
	@nReceiptBookID int,
	@sBookCode nvarchar(200),
	@sRemark nvarchar(200),
	@dtUseDate datetime,
	@nUserID int,
	@nVerifyCancel int,
	@nisCheck int,
	@nUseEntityType int,
	@nUseCompanyID int,
	@nUseProjectID int,
	@nCompanyID int,
	@dtVerifyCancelDate datetime,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO ReceiptBooks (sPrefixCode, sBeginCode, sEndCode, sGetUser, dtPurchaseDate, sBookCode, sRemark, dtUseDate, nUserID, nVerifyCancel, nisCheck, nUseEntityType, nUseCompanyID, nUseProjectID, nCompanyID, dtVerifyCancelDate)
	VALUES (@sPrefixCode, @sBeginCode, @sEndCode, @sGetUser, @dtPurchaseDate, @sBookCode, @sRemark, @dtUseDate, @nUserID, @nVerifyCancel, @nisCheck, @nUseEntityType, @nUseCompanyID, @nUseProjectID, @nCompanyID, @dtVerifyCancelDate);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Receipt_nUpdateReceiptBook
	@sPrefixCode nvarchar(200),
	@sBeginCode nvarchar(200),
	@sEndCode nvarchar(200),
	@sGetUser nvarchar(200),
	@dtPurchaseDate datetime,
	@nReceiptBookID int,
	@sBookCode nvarchar(200),
	@sRemark nvarchar(200),
	@dtUseDate datetime,
	@nUserID int,
	@nVerifyCancel int,
	@nisCheck int,
	@nUseEntityType int,
	@nUseCompanyID int,
	@nUseProjectID int,
	@nCompanyID int,
	@dtVerifyCancelDate datetime,
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE ReceiptBooks SET
		sPrefixCode = @sPrefixCode,
		sBeginCode = @sBeginCode,
		sEndCode = @sEndCode,
		sGetUser = @sGetUser,
		dtPurchaseDate = @dtPurchaseDate,
		sBookCode = @sBookCode,
		sRemark = @sRemark,
		dtUseDate = @dtUseDate,
		nUserID = @nUserID,
		nVerifyCancel = @nVerifyCancel,
		nisCheck = @nisCheck,
		nUseEntityType = @nUseEntityType,
		nUseCompanyID = @nUseCompanyID,
		nUseProjectID = @nUseProjectID,
		nCompanyID = @nCompanyID,
		dtVerifyCancelDate = @dtVerifyCancelDate
	WHERE nReceiptBookID = @nReceiptBookID;
	RETURN 0;
GO

CREATE PROCEDURE sp_Receipt_nDeleteReceiptBook
	@nReceiptBookID int,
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
	DELETE FROM ReceiptBooks WHERE nReceiptBookID = @nReceiptBookID;
	RETURN 0;
GO

-- PaymentMng: the audit and voucher data of a payment

CREATE PROCEDURE sp_Payment_nUpdatePayments
	@nReceiptID int,
	@nOutputStatus int,
	@nProcessID int,
	@sDebitSubjectCode1 nvarchar(200),
	@sDebitSubjectName1 nvarchar(200),
	@dlDebitAmount1 decimal(18,4),
	@sCreditSubjectCode1 nvarchar(200),
	@sCreditSubjectName1 nvarchar(200),
	@dlCreditAmount1 decimal(18,4),
	@dlDebitAmount2 decimal(18,4),
	@dtAuditDate datetime,
	@sAuditMan nvarchar(200),
	@nAuditStatus int,
	@sAuditRemark nvarchar(200),
	@nContractID int,
	@dlConvertAmount decimal(18,4),
	@dtCreateDate datetime,
	@sCreator nvarchar(200),
	@dlCreditAmount2 decimal(18,4),
	@sCreditProductCode1 nvarchar(200),
	@sCreditProductCode12 nvarchar(200),
	@sCreditProductCode2 nvarchar(200),
	@sCreditProductCode22 nvarchar(200),
	@sCreditProductName1 nvarchar(200),
	@sCreditProductName12 nvarchar(200),
	@sCreditProductName2 nvarchar(200),
	@sCreditProductName22 nvarchar(200),
	@sCreditProductTypeName1 nvarchar(200),
	@sCreditProductTypeName12 nvarchar(200),
	@sCreditProductTypeName2 nvarchar(200),
	@sCreditProductTypeName22 nvarchar(200),
	@sCreditSubjectCode2 nvarchar(200),
	@sCreditSubjectName2 nvarchar(200),
	@sDebitProductCode1 nvarchar(200),
	@sDebitProductCode12 nvarchar(200),
	@sDebitProductCode2 nvarchar(200),
	@sDebitProductCode22 nvarchar(200),
	@sDebitProductName1 nvarchar(200),
	@sDebitProductName12 nvarchar(200),
	@sDebitProductName2 nvarchar(200),
	@sDebitProductName22 nvarchar(200),
	@sDebitProductTypeName1 nvarchar(200),
	@sDebitProductTypeName12 nvarchar(200),
	@sDebitProductTypeName2 nvarchar(200),
	@sDebitProductTypeName22 nvarchar(200),
	@sDebitSubjectCode2 nvarchar(200),
	@sDebitSubjectName2 nvarchar(200),
	@sDocket nvarchar(200),
	@nExchangeProductID int,
	@sFixedCurrencySystemCode nvarchar(200),
	@nHistoryStatus int,
	@dlInExchangeRate decimal(18,4),
	@dlLateFee decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@sPayedCurrencySystemCode nvarchar(200),
	@nPayedMannerID int,
	@sPayedMannerName nvarchar(200),
	@nPaymentID int,
	@dlPosFee decimal(18,4),
	@sProcessName nvarchar(200),
	@nProductID int,
	@sProductName nvarchar(200),
	@nProductType int,
	@nProjectID int,
	@sProjectName nvarchar(200),
	@sReceiptCode nvarchar(200),
	@dtReceiptDate datetime,
	@dtStatusUpdateDate datetime,
	@nUserID int,
	@sUserName nvarchar(200),
	@sVoucherWord nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE Payments SET
		nReceiptID = @nReceiptID,
		nOutputStatus = @nOutputStatus,
		nProcessID = @nProcessID,
		sDebitSubjectCode1 = @sDebitSubjectCode1,
		sDebitSubjectName1 = @sDebitSubjectName1,
		dlDebitAmount1 = @dlDebitAmount1,
		sCreditSubjectCode1 = @sCreditSubjectCode1,
		sCreditSubjectName1 = @sCreditSubjectName1,
		dlCreditAmount1 = @dlCreditAmount1,
		dlDebitAmount2 = @dlDebitAmount2,
		dtAuditDate = @dtAuditDate,
		sAuditMan = @sAuditMan,
		nAuditStatus = @nAuditStatus,
		sAuditRemark = @sAuditRemark,
		nContractID = @nContractID,
		dlConvertAmount = @dlConvertAmount,
		dtCreateDate = @dtCreateDate,
		sCreator = @sCreator,
		dlCreditAmount2 = @dlCreditAmount2,
		sCreditProductCode1 = @sCreditProductCode1,
		sCreditProductCode12 = @sCreditProductCode12,
		sCreditProductCode2 = @sCreditProductCode2,
		sCreditProductCode22 = @sCreditProductCode22,
		sCreditProductName1 = @sCreditProductName1,
		sCreditProductName12 = @sCreditProductName12,
		sCreditProductName2 = @sCreditProductName2,
		sCreditProductName22 = @sCreditProductName22,
		sCreditProductTypeName1 = @sCreditProductTypeName1,
		sCreditProductTypeName12 = @sCreditProductTypeName12,
		sCreditProductTypeName2 = @sCreditProductTypeName2,
		sCreditProductTypeName22 = @sCreditProductTypeName22,
		sCreditSubjectCode2 = @sCreditSubjectCode2,
		sCreditSubjectName2 = @sCreditSubjectName2,
		sDebitProductCode1 = @sDebitProductCode1,
		sDebitProductCode12 = @sDebitProductCode12,
		sDebitProductCode2 = @sDebitProductCode2,
		sDebitProductCode22 = @sDebitProductCode22,
		sDebitProductName1 = @sDebitProductName1,
		sDebitProductName12 = @sDebitProductName12,
		sDebitProductName2 = @sDebitProductName2,
		sDebitProductName22 = @sDebitProductName22,
		sDebitProductTypeName1 = @sDebitProductTypeName1,
		sDebitProductTypeName12 = @sDebitProductTypeName12,
		sDebitProductTypeName2 = @sDebitProductTypeName2,
		sDebitProductTypeName22 = @sDebitProductTypeName22,
		sDebitSubjectCode2 = @sDebitSubjectCode2,
		sDebitSubjectName2 = @sDebitSubjectName2,
		sDocket = @sDocket,
		nExchangeProductID = @nExchangeProductID,
		sFixedCurrencySystemCode = @sFixedCurrencySystemCode,
		nHistoryStatus = @nHistoryStatus,
		dlInExchangeRate = @dlInExchangeRate,
		dlLateFee = @dlLateFee,
		dlOutExchangeRate = @dlOutExchangeRate,
		sPayedCurrencySystemCode = @sPayedCurrencySystemCode,
		nPayedMannerID = @nPayedMannerID,
		sPayedMannerName = @sPayedMannerName,
		dlPosFee = @dlPosFee,
		sProcessName = @sProcessName,
		nProductID = @nProductID,
		sProductName = @sProductName,
		nProductType = @nProductType,
		nProjectID = @nProjectID,
		sProjectName = @sProjectName,
		sReceiptCode = @sReceiptCode,
		dtReceiptDate = @dtReceiptDate,
		dtStatusUpdateDate = @dtStatusUpdateDate,
		nUserID = @nUserID,
		sUserName = @sUserName,
		sVoucherWord = @sVoucherWord
	WHERE nPaymentID = @nPaymentID;
	RETURN 0;
GO

-- ReceiptsDB, InvoicesDB: the next code of a book, the receipts of a contract, the status of a receipt, invoices

CREATE PROCEDURE sp_Receipts_GetReceiptCode
	@nBookID int,
	@sEndReceiptCode nvarchar(4000) OUTPUT,
	@sPrefix nvarchar(200)
AS
	DECLARE @sBegin nvarchar(200), @nMax bigint, @nLen int;
	-- the pages compare the end code as a string: never NULL
	SET @sEndReceiptCode = '';
	SELECT @sBegin = sBeginCode, @sEndReceiptCode = ISNULL(sEndCode, '') FROM ReceiptBooks WHERE nReceiptBookID = @nBookID;
	IF @sBegin IS NULL
	BEGIN
		SELECT CAST('' AS nvarchar(200));
		RETURN 0;
	END
	-- the codes written in the book, without the book's prefix, taken as numbers
	SELECT @nMax = MAX(CASE WHEN c <> '' AND c NOT LIKE '%[^0-9]%' AND LEN(c) <= 18 THEN CAST(c AS bigint) END) FROM (
		SELECT CASE WHEN ISNULL(@sPrefix, '') <> '' AND LEFT(sReceiptCode, LEN(ISNULL(@sPrefix, ''))) = ISNULL(@sPrefix, '') THEN SUBSTRING(sReceiptCode, LEN(ISNULL(@sPrefix, '')) + 1, 200) ELSE sReceiptCode END AS c
			FROM Receipts WHERE nReceiptBookID = @nBookID) t;
	SET @nLen = LEN(@sBegin);
	IF @nMax IS NULL
		SELECT @sBegin;
	ELSE
		SELECT RIGHT(REPLICATE('0', @nLen) + CAST(@nMax + 1 AS varchar(20)), CASE WHEN LEN(CAST(@nMax + 1 AS varchar(20))) > @nLen THEN LEN(CAST(@nMax + 1 AS varchar(20))) ELSE @nLen END);
	RETURN 0;
GO

CREATE PROCEDURE sp_Invoices_GetInvoiceCode
	@nBookID int,
	@strMaxInvoiceCode nvarchar(4000) OUTPUT
AS
	DECLARE @sBegin nvarchar(200), @nMax bigint, @nLen int;
	-- the page compares the end code as a string: never NULL
	SET @strMaxInvoiceCode = '';
	SELECT @sBegin = sBeginCode, @strMaxInvoiceCode = ISNULL(sEndCode, '') FROM InvoiceBooks WHERE nInvoiceBookID = @nBookID;
	IF @sBegin IS NULL
	BEGIN
		SELECT CAST('' AS nvarchar(200));
		RETURN 0;
	END
	-- the codes written in the book, without the book's prefix, taken as numbers
	SELECT @nMax = MAX(CASE WHEN c <> '' AND c NOT LIKE '%[^0-9]%' AND LEN(c) <= 18 THEN CAST(c AS bigint) END) FROM (
		SELECT CASE WHEN '' <> '' AND LEFT(sInvoiceCode, LEN('')) = '' THEN SUBSTRING(sInvoiceCode, LEN('') + 1, 200) ELSE sInvoiceCode END AS c
			FROM Invoices WHERE nInvoiceBookID = @nBookID) t;
	SET @nLen = LEN(@sBegin);
	IF @nMax IS NULL
		SELECT @sBegin;
	ELSE
		SELECT RIGHT(REPLICATE('0', @nLen) + CAST(@nMax + 1 AS varchar(20)), CASE WHEN LEN(CAST(@nMax + 1 AS varchar(20))) > @nLen THEN LEN(CAST(@nMax + 1 AS varchar(20))) ELSE @nLen END);
	RETURN 0;
GO

CREATE PROCEDURE sp_Receipts_rGetIncomeReceiptsByContract
	@nContractID int,
	@nProductType int,
	@nReceiptStatus int,
	@nIncomeOnly int
AS
	-- nIncomeOnly 1: only receipts of money received (not the refunds)
	SELECT * FROM Receipts
		WHERE nContractID = @nContractID AND ISNULL(nProductType, @nProductType) = @nProductType AND nReceiptStatus = @nReceiptStatus
			AND (@nIncomeOnly <> 1 OR dlMoneyPayed > 0)
		ORDER BY dtReceiptDate, nReceiptID;
GO

CREATE PROCEDURE sp_Receipts_nModifyStatus
	@nReceiptID int,
	@nReceiptStatus int
AS
	UPDATE Receipts SET nReceiptStatus = @nReceiptStatus WHERE nReceiptID = @nReceiptID;
	RETURN 0;
GO

CREATE PROCEDURE sp_Invoices_rGetInvoicesInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@sPayerName nvarchar(200),
	@nInvoicesStatus int,
	@sInvoiceCode nvarchar(200),
	@dtBegin datetime,
	@dtEnd datetime
AS
	-- a date of 1900 or before leaves that end of the range open
	SELECT i.* FROM Invoices i
		LEFT JOIN Houses h ON h.nHouseID = i.nProductID AND i.nProductType = 1
		WHERE i.nInvoiceStatus = @nInvoicesStatus
			AND (ISNULL(@nProductType, 0) <= 0 OR i.nProductType = @nProductType)
			AND (ISNULL(@nProjectID, 0) <= 0 OR i.nProjectID = @nProjectID)
			AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
			AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
			AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
			AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
			AND (ISNULL(@nFloorNo, 0) <= 0 OR h.nFloorNo = @nFloorNo)
			AND (ISNULL(@nProductID, 0) <= 0 OR i.nProductID = @nProductID)
			AND (ISNULL(@sPayerName, '') = '' OR i.sPayer LIKE '%' + @sPayerName + '%' OR i.sPayerCompany LIKE '%' + @sPayerName + '%')
			AND (ISNULL(@sInvoiceCode, '') = '' OR i.sInvoiceCode LIKE '%' + @sInvoiceCode + '%')
			AND (@dtBegin IS NULL OR @dtBegin <= '19000101' OR i.dtCreatDate >= @dtBegin)
			AND (@dtEnd IS NULL OR @dtEnd <= '19000101' OR i.dtCreatDate < DATEADD(day, 1, @dtEnd))
		ORDER BY i.sInvoiceCode;
GO

-- PaymentsDB: the payments to audit or to turn into invoices

CREATE PROCEDURE sp_Payments_rGetPaymentsInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nPayedMannerID int,
	@sRecApproveStatus nvarchar(4000),
	@sOperateType nvarchar(4000),
	@nAuditStatus int,
	@sCustomerName nvarchar(200),
	@dtBegin datetime,
	@dtEnd datetime
AS
	-- sRecApproveStatus: the approval states of the receipts ("0,2,3"); sOperateType: the condition the page puts on the
	-- system operation of the payment's step ("not in (0,9)"; 0 for money beyond the steps)
	DECLARE @sSql nvarchar(4000);
	SET @sSql = N'SELECT p.* FROM Payments p
		JOIN Receipts r ON r.nReceiptID = p.nReceiptID
		LEFT JOIN ProcessEntry pe ON pe.nProcessID = p.nProcessID AND pe.nContractID = p.nContractID
		LEFT JOIN Houses h ON h.nHouseID = p.nProductID AND p.nProductType = 1
		WHERE p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2) AND ISNULL(p.nAuditStatus, 0) = @nAuditStatus
			AND '','' + @sRecApproveStatus + '','' LIKE ''%,'' + CAST(ISNULL(r.nAuditStatus, 0) AS varchar(20)) + '',%''
			AND (ISNULL(@nPayedMannerID, 0) <= 0 OR p.nPayedMannerID = @nPayedMannerID)
			AND (ISNULL(@nProductType, 0) <= 0 OR p.nProductType = @nProductType)
			AND (ISNULL(@nProjectID, 0) <= 0 OR p.nProjectID = @nProjectID)
			AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
			AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
			AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
			AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
			AND (ISNULL(@nFloorNo, 0) <= 0 OR h.nFloorNo = @nFloorNo)
			AND (ISNULL(@nProductID, 0) <= 0 OR p.nProductID = @nProductID)
			AND (ISNULL(@sCustomerName, '''') = '''' OR r.sPayer LIKE ''%'' + @sCustomerName + ''%'')
			AND (@dtBegin IS NULL OR @dtBegin <= ''19000101'' OR p.dtReceiptDate >= @dtBegin)
			AND (@dtEnd IS NULL OR @dtEnd <= ''19000101'' OR p.dtReceiptDate < DATEADD(day, 1, @dtEnd))';
	IF ISNULL(@sOperateType, '') <> ''
		SET @sSql = @sSql + N' AND ISNULL(pe.nSystemOperateID, 0) ' + @sOperateType;
	SET @sSql = @sSql + N' ORDER BY p.dtReceiptDate, p.nPaymentID';
	EXEC sp_executesql @sSql,
		N'@nPayedMannerID int, @sRecApproveStatus nvarchar(4000), @nAuditStatus int, @sCustomerName nvarchar(200), @dtBegin datetime, @dtEnd datetime,
			@nProductType int, @nProjectID int, @nProjectPeriodID int, @nBuildingRegionID int, @nBuildingID int, @nBuildingUnitID int, @nFloorNo int, @nProductID int',
		@nPayedMannerID, @sRecApproveStatus, @nAuditStatus, @sCustomerName, @dtBegin, @dtEnd,
		@nProductType, @nProjectID, @nProjectPeriodID, @nBuildingRegionID, @nBuildingID, @nBuildingUnitID, @nFloorNo, @nProductID;
GO

-- CurrencySystemsDB: the local currency of a company and the rate between two currencies (each currency: its rows of the company, the one in force today first)

CREATE PROCEDURE sp_CurrencySystems_dlExchangeRateTransfer
	@sCurrencySystemCode nvarchar(200),
	@sSaleCurrencySystemCode nvarchar(200),
	@nCompanyID int
AS
	-- an amount in sCurrencySystemCode times the answer is the amount in sSaleCurrencySystemCode:
	-- into the local currency at the in rate of the first, out of it at the out rate of the second
	DECLARE @dlIn decimal(18,8), @dlOut decimal(18,8);
	IF @sCurrencySystemCode = @sSaleCurrencySystemCode
	BEGIN
		SELECT CAST(1 AS decimal(18,8));
		RETURN 0;
	END
	SELECT TOP 1 @dlIn = CASE WHEN ISNULL(nIsLocalSystem, 0) = 1 OR ISNULL(dlInExchangeRate, 0) = 0 THEN 1 ELSE dlInExchangeRate END
		FROM CurrencySystems WHERE nCompanyID = @nCompanyID AND sCurrencySystemCode = @sCurrencySystemCode
		ORDER BY CASE WHEN GETDATE() >= ISNULL(dtStartDate, GETDATE()) AND DATEDIFF(day, GETDATE(), ISNULL(dtEndDate, GETDATE())) >= 0 THEN 0 ELSE 1 END, dtStartDate DESC;
	SELECT TOP 1 @dlOut = CASE WHEN ISNULL(nIsLocalSystem, 0) = 1 OR ISNULL(dlOutExchangeRate, 0) = 0 THEN 1 ELSE dlOutExchangeRate END
		FROM CurrencySystems WHERE nCompanyID = @nCompanyID AND sCurrencySystemCode = @sSaleCurrencySystemCode
		ORDER BY CASE WHEN GETDATE() >= ISNULL(dtStartDate, GETDATE()) AND DATEDIFF(day, GETDATE(), ISNULL(dtEndDate, GETDATE())) >= 0 THEN 0 ELSE 1 END, dtStartDate DESC;
	SELECT CAST(ISNULL(@dlIn, 1) / ISNULL(@dlOut, 1) AS decimal(18,8));
GO

CREATE PROCEDURE sp_CurrencySystems_sGetLocalCurrencyCode
	@nCompanyID int
AS
	SELECT TOP 1 sCurrencySystemCode FROM CurrencySystems WHERE nCompanyID = @nCompanyID AND nIsLocalSystem = 1 ORDER BY nID;
GO

-- FundTypesMng: the items of a fund type, the agency fees of a contract

CREATE TABLE FundTypeItem (
	nFundTypeItemID int IDENTITY(1,1) PRIMARY KEY,
	sFundTypeItemCaption nvarchar(200) NULL,
	nFundTypeID int NULL,
	nCompanyID int NULL
);
GO

CREATE PROCEDURE sp_FundTypes_rGetFundTypeItemInfo
	@nFundTypeID int,
	@nCompanyID int
AS
	SELECT * FROM FundTypeItem WHERE nFundTypeID = @nFundTypeID AND nCompanyID = @nCompanyID ORDER BY nFundTypeItemID;
GO

CREATE PROCEDURE sp_FundTypes_rGetAgencyPaymentList
	@nContractID int,
	@nSystemOperateID int,
	@nCompanyID int
AS
	-- the agency fee steps of the contract (system operation 102, as the agency fee control saves them) whose fund type
	-- is collected at the operation nSystemOperateID; the grid reads the columns by these names
	SELECT pe.nProcessID AS ProcessID, ft.sFundTypeName AS FundTypeName, pe.dlMoneyToPay AS MoneyToPay, pe.dlMoneyPayed AS MoneyPayed,
			pe.sCurrencySystemCode AS CurrencySystemCode,
			CAST(YEAR(ISNULL(pe.dtFinishTimeLimit, '19000101')) AS varchar(4)) + '-' + CAST(MONTH(ISNULL(pe.dtFinishTimeLimit, '19000101')) AS varchar(2)) + '-'
				+ CAST(DAY(ISNULL(pe.dtFinishTimeLimit, '19000101')) AS varchar(2)) AS FinishTimeLimit,
			pe.nPaymentType AS FundTypeID,
			CASE WHEN ISNULL(pe.nCompleteStatus, 0) = 1 THEN N'已收' ELSE N'未收' END AS CompleteStatus,
			pe.nUserID AS userid, pe.nProductType AS ProductType
		FROM ProcessEntry pe
		JOIN FundTypes ft ON ft.nFundTypeID = pe.nPaymentType
		WHERE pe.nContractID = @nContractID AND pe.nSystemOperateID = 102 AND ft.nCompanyID = @nCompanyID
			AND EXISTS (SELECT 1 FROM FundType2SystemOperate fs
				WHERE fs.nFundTypeID = pe.nPaymentType AND fs.nCompanyID = @nCompanyID AND fs.nSystemOperateID = @nSystemOperateID)
		ORDER BY pe.dtFinishTimeLimit, pe.nProcessID;
GO

-- BalancesMng and the balance page: the settlement of products

CREATE PROCEDURE sp_Financial_rGetProductBargainInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nBalanceType int,
	@dlRadio decimal(18,4),
	@sCustomerName nvarchar(200)
AS
	-- the houses of the active contracts with their settlement state nBalanceType, paid at least the ratio dlRadio
	SELECT * FROM (
		SELECT h.nHouseID AS nProductID, h.sHouseName AS sProductName, c.sCustomerName, c.nContractID, c.dlTotalPrices,
				ISNULL((SELECT SUM(pe.dlMoneyPayed) FROM ProcessEntry pe WHERE pe.nContractID = c.nContractID AND ISNULL(pe.nSystemOperateID, 0) <> 102), 0) AS dlPaidAmount,
				ISNULL(h.nIsBalanced, 0) AS nIsBalanced, h.sHouseCode
			FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE c.nActivityStatus = 1 AND ISNULL(h.nIsBalanced, 0) = @nBalanceType
				AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
			AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
			AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
			AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
			AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
			AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
			AND (ISNULL(@nFloorNo, 0) <= 0 OR h.nFloorNo = @nFloorNo)
			AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)) t
		CROSS APPLY (SELECT CASE WHEN ISNULL(t.dlTotalPrices, 0) = 0 THEN 0 ELSE t.dlPaidAmount / t.dlTotalPrices END AS dlPaidRadio) k
		WHERE k.dlPaidRadio >= ISNULL(@dlRadio, 0)
		ORDER BY t.sHouseCode;
GO

CREATE PROCEDURE sp_Balances_nProductBalance
	@naProductID nvarchar(4000),
	@nProductType int,
	@sUserName nvarchar(200),
	@nDirectory int
AS
	-- nDirectory 1 settles the houses, 0 takes the settlement back
	UPDATE Houses SET nIsBalanced = @nDirectory
		WHERE ',' + @naProductID + ',' LIKE '%,' + CAST(nHouseID AS varchar(20)) + ',%';
	RETURN 0;
GO

-- Voucher: the voucher lines of the payments (FinanceInterfaceTemp), and the subjects a payment takes from the financial settings

ALTER TABLE FinanceInterfaceTemp ADD nPaymentID int NULL, dtVoucherDate datetime NULL, sVoucherWord nvarchar(200) NULL, sDocket nvarchar(200) NULL,
	sDebitSubjectCode nvarchar(200) NULL, sDebitSubjectName nvarchar(200) NULL, dlDebitAmount decimal(18,4) NULL,
	sCreditSubjectCode nvarchar(200) NULL, sCreditSubjectName nvarchar(200) NULL, dlCreditAmount decimal(18,4) NULL,
	sCurrencySystemCode nvarchar(200) NULL, nAccountSetID int NULL, nCompanyID int NULL;
GO

CREATE PROCEDURE sp_Voucher_nCreateVoucher
	@BgnDate datetime,
	@EndDate datetime,
	@nAuditStatus int,
	@nAccountSetsID int
AS
	-- the payments of [BgnDate, EndDate] with the audit state nAuditStatus, of the account set nAccountSetsID (-1: all)
	-- that its allotment to the project, or to the company, names, not output yet
	DELETE FROM FinanceInterfaceTemp;
	INSERT INTO FinanceInterfaceTemp (nPaymentID, dtVoucherDate, sVoucherWord, sDocket, sDebitSubjectCode, sDebitSubjectName, dlDebitAmount,
			sCreditSubjectCode, sCreditSubjectName, dlCreditAmount, sCurrencySystemCode, nAccountSetID, nCompanyID)
		SELECT p.nPaymentID, p.dtReceiptDate, ISNULL(NULLIF(p.sVoucherWord, ''), pm.sVoucherWord), p.sDocket,
			ISNULL(NULLIF(p.sDebitSubjectCode1, ''), ds.sSubjectCode), ISNULL(NULLIF(p.sDebitSubjectName1, ''), ds.sSubjectName), ISNULL(NULLIF(p.dlDebitAmount1, 0), p.dlConvertAmount),
			ISNULL(NULLIF(p.sCreditSubjectCode1, ''), cs.sSubjectCode), ISNULL(NULLIF(p.sCreditSubjectName1, ''), cs.sSubjectName), ISNULL(NULLIF(p.dlCreditAmount1, 0), p.dlConvertAmount),
			p.sFixedCurrencySystemCode, a.nAccountSetID, rp.nCompanyID
		FROM Payments p
		JOIN Receipts r ON r.nReceiptID = p.nReceiptID
		LEFT JOIN RealtyProjects rp ON rp.nProjectID = p.nProjectID
		LEFT JOIN ProcessEntry pe ON pe.nProcessID = p.nProcessID AND pe.nContractID = p.nContractID
		OUTER APPLY (SELECT TOP 1 nSubjectID, sVoucherWord FROM PayedManner2AccSubject
			WHERE nPayedMannerID = p.nPayedMannerID AND nCompanyID = rp.nCompanyID ORDER BY nPayedManner2AccSubjectID) pm
		LEFT JOIN AccountantSubjects ds ON ds.nSubjectID = pm.nSubjectID
		OUTER APPLY (SELECT TOP 1 nSubjectID FROM FundType2AccSubject
			WHERE nFundTypeID = pe.nPaymentType AND nCompanyID = rp.nCompanyID ORDER BY nFundType2AccSubjectID) ft
		LEFT JOIN AccountantSubjects cs ON cs.nSubjectID = ft.nSubjectID
		OUTER APPLY (SELECT TOP 1 nAccountSetID FROM AccountSetAllot
			WHERE nAllotStatus = 1 AND ((nAllotTypeID = 2 AND nAllotEntityID = p.nProjectID) OR (nAllotTypeID = 1 AND nAllotEntityID = rp.nCompanyID))
			ORDER BY nAllotTypeID DESC) a
		WHERE p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2) AND ISNULL(p.nAuditStatus, 0) = @nAuditStatus
			AND p.dtReceiptDate >= @BgnDate AND p.dtReceiptDate < DATEADD(day, 1, @EndDate)
			AND (@nAccountSetsID = -1 OR a.nAccountSetID = @nAccountSetsID)
			AND ISNULL(p.nOutputStatus, 0) = 0;
	RETURN @@ROWCOUNT;
GO

CREATE PROCEDURE sp_Voucher_nCreateAllVoucher
	@BgnDate datetime,
	@EndDate datetime,
	@nAuditStatus int,
	@nAccountSetsID int
AS
	-- the payments of [BgnDate, EndDate] with the audit state nAuditStatus, of the account set nAccountSetsID (-1: all)
	-- that its allotment to the project, or to the company, names
	DELETE FROM FinanceInterfaceTemp;
	INSERT INTO FinanceInterfaceTemp (nPaymentID, dtVoucherDate, sVoucherWord, sDocket, sDebitSubjectCode, sDebitSubjectName, dlDebitAmount,
			sCreditSubjectCode, sCreditSubjectName, dlCreditAmount, sCurrencySystemCode, nAccountSetID, nCompanyID)
		SELECT p.nPaymentID, p.dtReceiptDate, ISNULL(NULLIF(p.sVoucherWord, ''), pm.sVoucherWord), p.sDocket,
			ISNULL(NULLIF(p.sDebitSubjectCode1, ''), ds.sSubjectCode), ISNULL(NULLIF(p.sDebitSubjectName1, ''), ds.sSubjectName), ISNULL(NULLIF(p.dlDebitAmount1, 0), p.dlConvertAmount),
			ISNULL(NULLIF(p.sCreditSubjectCode1, ''), cs.sSubjectCode), ISNULL(NULLIF(p.sCreditSubjectName1, ''), cs.sSubjectName), ISNULL(NULLIF(p.dlCreditAmount1, 0), p.dlConvertAmount),
			p.sFixedCurrencySystemCode, a.nAccountSetID, rp.nCompanyID
		FROM Payments p
		JOIN Receipts r ON r.nReceiptID = p.nReceiptID
		LEFT JOIN RealtyProjects rp ON rp.nProjectID = p.nProjectID
		LEFT JOIN ProcessEntry pe ON pe.nProcessID = p.nProcessID AND pe.nContractID = p.nContractID
		OUTER APPLY (SELECT TOP 1 nSubjectID, sVoucherWord FROM PayedManner2AccSubject
			WHERE nPayedMannerID = p.nPayedMannerID AND nCompanyID = rp.nCompanyID ORDER BY nPayedManner2AccSubjectID) pm
		LEFT JOIN AccountantSubjects ds ON ds.nSubjectID = pm.nSubjectID
		OUTER APPLY (SELECT TOP 1 nSubjectID FROM FundType2AccSubject
			WHERE nFundTypeID = pe.nPaymentType AND nCompanyID = rp.nCompanyID ORDER BY nFundType2AccSubjectID) ft
		LEFT JOIN AccountantSubjects cs ON cs.nSubjectID = ft.nSubjectID
		OUTER APPLY (SELECT TOP 1 nAccountSetID FROM AccountSetAllot
			WHERE nAllotStatus = 1 AND ((nAllotTypeID = 2 AND nAllotEntityID = p.nProjectID) OR (nAllotTypeID = 1 AND nAllotEntityID = rp.nCompanyID))
			ORDER BY nAllotTypeID DESC) a
		WHERE p.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2) AND ISNULL(p.nAuditStatus, 0) = @nAuditStatus
			AND p.dtReceiptDate >= @BgnDate AND p.dtReceiptDate < DATEADD(day, 1, @EndDate)
			AND (@nAccountSetsID = -1 OR a.nAccountSetID = @nAccountSetsID);
	RETURN @@ROWCOUNT;
GO

CREATE PROCEDURE sp_Voucher_AssignPaymentFinancialData
	@nReceiptID int,
	@nOutputStatus int,
	@nProcessID int,
	@sDebitSubjectCode1 nvarchar(200),
	@sDebitSubjectName1 nvarchar(200),
	@dlDebitAmount1 decimal(18,4),
	@sCreditSubjectCode1 nvarchar(200),
	@sCreditSubjectName1 nvarchar(200),
	@dlCreditAmount1 decimal(18,4),
	@dlDebitAmount2 decimal(18,4),
	@dtAuditDate datetime,
	@sAuditMan nvarchar(200),
	@nAuditStatus int,
	@sAuditRemark nvarchar(200),
	@nContractID int,
	@dlConvertAmount decimal(18,4),
	@dtCreateDate datetime,
	@sCreator nvarchar(200),
	@dlCreditAmount2 decimal(18,4),
	@sCreditProductCode1 nvarchar(200),
	@sCreditProductCode12 nvarchar(200),
	@sCreditProductCode2 nvarchar(200),
	@sCreditProductCode22 nvarchar(200),
	@sCreditProductName1 nvarchar(200),
	@sCreditProductName12 nvarchar(200),
	@sCreditProductName2 nvarchar(200),
	@sCreditProductName22 nvarchar(200),
	@sCreditProductTypeName1 nvarchar(200),
	@sCreditProductTypeName12 nvarchar(200),
	@sCreditProductTypeName2 nvarchar(200),
	@sCreditProductTypeName22 nvarchar(200),
	@sCreditSubjectCode2 nvarchar(200),
	@sCreditSubjectName2 nvarchar(200),
	@sDebitProductCode1 nvarchar(200),
	@sDebitProductCode12 nvarchar(200),
	@sDebitProductCode2 nvarchar(200),
	@sDebitProductCode22 nvarchar(200),
	@sDebitProductName1 nvarchar(200),
	@sDebitProductName12 nvarchar(200),
	@sDebitProductName2 nvarchar(200),
	@sDebitProductName22 nvarchar(200),
	@sDebitProductTypeName1 nvarchar(200),
	@sDebitProductTypeName12 nvarchar(200),
	@sDebitProductTypeName2 nvarchar(200),
	@sDebitProductTypeName22 nvarchar(200),
	@sDebitSubjectCode2 nvarchar(200),
	@sDebitSubjectName2 nvarchar(200),
	@sDocket nvarchar(200),
	@nExchangeProductID int,
	@sFixedCurrencySystemCode nvarchar(200),
	@nHistoryStatus int,
	@dlInExchangeRate decimal(18,4),
	@dlLateFee decimal(18,4),
	@dlOutExchangeRate decimal(18,4),
	@sPayedCurrencySystemCode nvarchar(200),
	@nPayedMannerID int,
	@sPayedMannerName nvarchar(200),
	@nPaymentID int,
	@dlPosFee decimal(18,4),
	@sProcessName nvarchar(200),
	@nProductID int,
	@sProductName nvarchar(200),
	@nProductType int,
	@nProjectID int,
	@sProjectName nvarchar(200),
	@sReceiptCode nvarchar(200),
	@dtReceiptDate datetime,
	@dtStatusUpdateDate datetime,
	@nUserID int,
	@sUserName nvarchar(200),
	@sVoucherWord nvarchar(200)
AS
	-- the payment as given, with the subjects, voucher word and names it lacks taken from the settings of its company
	SELECT @nReceiptID AS nReceiptID,
		@nOutputStatus AS nOutputStatus,
		@nProcessID AS nProcessID,
		ISNULL(NULLIF(@sDebitSubjectCode1, ''), ds.sSubjectCode) AS sDebitSubjectCode1,
		ISNULL(NULLIF(@sDebitSubjectName1, ''), ds.sSubjectName) AS sDebitSubjectName1,
		ISNULL(NULLIF(@dlDebitAmount1, 0), @dlConvertAmount) AS dlDebitAmount1,
		ISNULL(NULLIF(@sCreditSubjectCode1, ''), cs.sSubjectCode) AS sCreditSubjectCode1,
		ISNULL(NULLIF(@sCreditSubjectName1, ''), cs.sSubjectName) AS sCreditSubjectName1,
		ISNULL(NULLIF(@dlCreditAmount1, 0), @dlConvertAmount) AS dlCreditAmount1,
		@dlDebitAmount2 AS dlDebitAmount2,
		@dtAuditDate AS dtAuditDate,
		@sAuditMan AS sAuditMan,
		@nAuditStatus AS nAuditStatus,
		@sAuditRemark AS sAuditRemark,
		@nContractID AS nContractID,
		@dlConvertAmount AS dlConvertAmount,
		@dtCreateDate AS dtCreateDate,
		@sCreator AS sCreator,
		@dlCreditAmount2 AS dlCreditAmount2,
		@sCreditProductCode1 AS sCreditProductCode1,
		@sCreditProductCode12 AS sCreditProductCode12,
		@sCreditProductCode2 AS sCreditProductCode2,
		@sCreditProductCode22 AS sCreditProductCode22,
		@sCreditProductName1 AS sCreditProductName1,
		@sCreditProductName12 AS sCreditProductName12,
		@sCreditProductName2 AS sCreditProductName2,
		@sCreditProductName22 AS sCreditProductName22,
		@sCreditProductTypeName1 AS sCreditProductTypeName1,
		@sCreditProductTypeName12 AS sCreditProductTypeName12,
		@sCreditProductTypeName2 AS sCreditProductTypeName2,
		@sCreditProductTypeName22 AS sCreditProductTypeName22,
		@sCreditSubjectCode2 AS sCreditSubjectCode2,
		@sCreditSubjectName2 AS sCreditSubjectName2,
		@sDebitProductCode1 AS sDebitProductCode1,
		@sDebitProductCode12 AS sDebitProductCode12,
		@sDebitProductCode2 AS sDebitProductCode2,
		@sDebitProductCode22 AS sDebitProductCode22,
		@sDebitProductName1 AS sDebitProductName1,
		@sDebitProductName12 AS sDebitProductName12,
		@sDebitProductName2 AS sDebitProductName2,
		@sDebitProductName22 AS sDebitProductName22,
		@sDebitProductTypeName1 AS sDebitProductTypeName1,
		@sDebitProductTypeName12 AS sDebitProductTypeName12,
		@sDebitProductTypeName2 AS sDebitProductTypeName2,
		@sDebitProductTypeName22 AS sDebitProductTypeName22,
		@sDebitSubjectCode2 AS sDebitSubjectCode2,
		@sDebitSubjectName2 AS sDebitSubjectName2,
		@sDocket AS sDocket,
		@nExchangeProductID AS nExchangeProductID,
		@sFixedCurrencySystemCode AS sFixedCurrencySystemCode,
		@nHistoryStatus AS nHistoryStatus,
		@dlInExchangeRate AS dlInExchangeRate,
		@dlLateFee AS dlLateFee,
		@dlOutExchangeRate AS dlOutExchangeRate,
		@sPayedCurrencySystemCode AS sPayedCurrencySystemCode,
		@nPayedMannerID AS nPayedMannerID,
		ISNULL(NULLIF(@sPayedMannerName, ''), (SELECT sPayedMannerName FROM PayedManners WHERE nPayedMannerID = @nPayedMannerID)) AS sPayedMannerName,
		@nPaymentID AS nPaymentID,
		@dlPosFee AS dlPosFee,
		ISNULL(NULLIF(@sProcessName, ''), pe.sItemName) AS sProcessName,
		@nProductID AS nProductID,
		@sProductName AS sProductName,
		@nProductType AS nProductType,
		@nProjectID AS nProjectID,
		ISNULL(NULLIF(@sProjectName, ''), rp.sProjectName) AS sProjectName,
		@sReceiptCode AS sReceiptCode,
		@dtReceiptDate AS dtReceiptDate,
		@dtStatusUpdateDate AS dtStatusUpdateDate,
		@nUserID AS nUserID,
		@sUserName AS sUserName,
		ISNULL(NULLIF(@sVoucherWord, ''), pm.sVoucherWord) AS sVoucherWord
	FROM (SELECT 1 AS x) one
		LEFT JOIN RealtyProjects rp ON rp.nProjectID = @nProjectID
		LEFT JOIN ProcessEntry pe ON pe.nProcessID = @nProcessID AND pe.nContractID = @nContractID
		OUTER APPLY (SELECT TOP 1 nSubjectID, sVoucherWord FROM PayedManner2AccSubject
			WHERE nPayedMannerID = @nPayedMannerID AND nCompanyID = rp.nCompanyID ORDER BY nPayedManner2AccSubjectID) pm
		LEFT JOIN AccountantSubjects ds ON ds.nSubjectID = pm.nSubjectID
		OUTER APPLY (SELECT TOP 1 nSubjectID FROM FundType2AccSubject
			WHERE nFundTypeID = pe.nPaymentType AND nCompanyID = rp.nCompanyID ORDER BY nFundType2AccSubjectID) ft
		LEFT JOIN AccountantSubjects cs ON cs.nSubjectID = ft.nSubjectID
;
GO

-- ContractHouseExtendsDB.GetContractHouseExtendsInfo (the payment page's house name of a contract): nothing writes it,
-- it is the contract's house under its full name.
CREATE VIEW ContractHouseExtends AS
	SELECT c.nContractID, h.sHouseName
	FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID;
GO

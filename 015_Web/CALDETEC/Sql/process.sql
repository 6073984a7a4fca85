-- CALDETEC: the stored procedures of the sale, parking and rent processes (ProcessDB, ProcessMng, ParkingProcessMng, RentProcessMng, HouseRentProcessDB and the rent save controls). SQL Server (T-SQL).

-- ---------- ProcessDB ----------

-- nStatType: 1 the days dtBegin..dtEnd, 2 the month of dtEnd, 3 its year; nStatObjectType: 2 the whole
-- project, else the user's own contracts. Subscriptions count by dtSalesTime, signed contracts by dtContractTime.
CREATE PROCEDURE sp_Process_rStatMySale
	@nProjectID int,
	@nUserID int,
	@dtBegin datetime,
	@dtEnd datetime,
	@nStatType int,
	@nStatObjectType int
AS
	DECLARE @dtFrom datetime, @dtTo datetime;
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @dtEnd) + 1, 0);
	IF @nStatType = 2
		SELECT @dtFrom = DATEADD(month, DATEDIFF(month, 0, @dtEnd), 0), @dtTo = DATEADD(month, DATEDIFF(month, 0, @dtEnd) + 1, 0);
	ELSE IF @nStatType = 3
		SELECT @dtFrom = DATEADD(year, DATEDIFF(year, 0, @dtEnd), 0), @dtTo = DATEADD(year, DATEDIFF(year, 0, @dtEnd) + 1, 0);
	ELSE
		SET @dtFrom = DATEADD(day, DATEDIFF(day, 0, @dtBegin), 0);
	SELECT
		(SELECT COUNT(*) FROM Contracts c WHERE c.nProjectID = @nProjectID AND (@nStatObjectType = 2 OR c.nUserID = @nUserID)
			AND ISNULL(c.nCancelSign, 0) = 0 AND c.dtSalesTime >= @dtFrom AND c.dtSalesTime < @dtTo) AS nSubscribeNumber,
		(SELECT COUNT(*) FROM Contracts c WHERE c.nProjectID = @nProjectID AND (@nStatObjectType = 2 OR c.nUserID = @nUserID)
			AND ISNULL(c.nCancelSign, 0) = 0 AND c.dtContractTime >= @dtFrom AND c.dtContractTime < @dtTo) AS nSignContractNumber,
		(SELECT ISNULL(SUM(c.dlSaleTotalPrices), 0) FROM Contracts c WHERE c.nProjectID = @nProjectID AND (@nStatObjectType = 2 OR c.nUserID = @nUserID)
			AND ISNULL(c.nCancelSign, 0) = 0 AND c.dtContractTime >= @dtFrom AND c.dtContractTime < @dtTo) AS dlSaleTotalAmount;
GO

CREATE PROCEDURE sp_Process_GetSaleProcessesInfo
	@ProcessID int
AS
	SELECT * FROM ProcessEntry WHERE nProcessID = @ProcessID;
GO

-- The open processes of the house contracts due by dtEnd: nTaskType 1 those of contracts not signed yet
-- (deals to promote), 2 the payments left to chase, 3 the procedures (no money) to see through. The user's
-- own contracts; with a role (the manager's page) those of the whole project.
CREATE PROCEDURE sp_Process_rGetProcessTask
	@nUserID int,
	@nProjectID int,
	@nTaskType int,
	@dtBegin datetime,
	@dtEnd datetime,
	@nRoleID int = NULL
AS
	SELECT p.nProcessID, p.nContractID, c.nHouseID, p.nSystemOperateID, p.sItemName, c.sHouseName,
		c.sCustomerName AS sAllCustomerName, p.dtFinishTimeLimit, p.dtFinishTime, p.nCompleteStatus
	FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID
	WHERE p.nProductType = 1 AND ISNULL(p.nCompleteStatus, 0) = 0 AND c.nProjectID = @nProjectID
		AND (@nRoleID IS NOT NULL OR c.nUserID = @nUserID)
		AND ISNULL(c.nCancelSign, 0) = 0 AND ISNULL(c.nHistoryStatus, 0) = 0
		AND p.dtFinishTimeLimit < DATEADD(day, DATEDIFF(day, 0, @dtEnd) + 1, 0)
		AND ((@nTaskType = 1 AND c.dtContractTime IS NULL)
			OR (@nTaskType = 2 AND c.dtContractTime IS NOT NULL AND p.dlMoneyPayLeft > 0)
			OR (@nTaskType = 3 AND c.dtContractTime IS NOT NULL AND ISNULL(p.dlMoneyToPay, 0) = 0))
	ORDER BY p.dtFinishTimeLimit;
GO

-- Signed contracts of the project per sales user.
CREATE PROCEDURE sp_Process_dtGetSignContractToUserCount
	@nProjectID int
AS
	SELECT u.nUserID AS UserID, u.sName AS UserName, COUNT(*) AS Counts
	FROM Contracts c JOIN Users u ON u.nUserID = c.nUserID
	WHERE c.nProjectID = @nProjectID AND c.dtContractTime IS NOT NULL
		AND ISNULL(c.nCancelSign, 0) = 0 AND ISNULL(c.nHistoryStatus, 0) = 0
	GROUP BY u.nUserID, u.sName
	ORDER BY u.sName;
GO

-- Returns the new process's nProcessID (the page shows it).
CREATE PROCEDURE sp_Process_nInsertSaleProcesses
	@nCompleteStatus int,
	@dtFinishTime datetime,
	@sDescription nvarchar(200),
	@sRemark nvarchar(200),
	@dtFinishTimeLimit datetime,
	@sItemName nvarchar(200),
	@sProcessOrder nvarchar(200),
	@nProductType int,
	@nHouseStatus int,
	@dlMoneyToPay decimal(18,4),
	@nPaymentType int,
	@nPaymentTypeItem int,
	@sCurrencySystemCode nvarchar(200),
	@nSystemOperateID int,
	@nContractID int,
	@nProcessID int,
	@nUserID int,
	@nProjectID int,
	@dlMoneyPayLeft decimal(18,4),
	@dlMoneyPayed decimal(18,4),
	@nPrefixProcess int,
	@sPaymentTypeName nvarchar(200),
	@dlLateFeePayLeft decimal(18,4),
	@dlLateFeeToPay decimal(18,4),
	@dlLateFeePayed decimal(18,4)
AS
	DECLARE @nID int;
	INSERT INTO ProcessEntry (nCompleteStatus, dtFinishTime, sDescription, sRemark, dtFinishTimeLimit, sItemName, sProcessOrder,
		nProductType, nHouseStatus, dlMoneyToPay, nPaymentType, nPaymentTypeItem, sCurrencySystemCode, nSystemOperateID, nContractID,
		nUserID, nProjectID, dlMoneyPayLeft, dlMoneyPayed, nPrefixProcess, sPaymentTypeName, dlLateFeePayLeft, dlLateFeeToPay, dlLateFeePayed)
	VALUES (@nCompleteStatus, @dtFinishTime, @sDescription, @sRemark, @dtFinishTimeLimit, @sItemName, @sProcessOrder,
		@nProductType, @nHouseStatus, @dlMoneyToPay, @nPaymentType, @nPaymentTypeItem, @sCurrencySystemCode, @nSystemOperateID, @nContractID,
		@nUserID, @nProjectID, @dlMoneyPayLeft, @dlMoneyPayed, @nPrefixProcess, @sPaymentTypeName, @dlLateFeePayLeft, @dlLateFeeToPay, @dlLateFeePayed);
	SET @nID = SCOPE_IDENTITY();
	UPDATE ProcessEntry SET nProcessID = @nID WHERE nProcessEntryID = @nID;
	RETURN @nID;
GO

CREATE PROCEDURE sp_Process_nUpdateSaleProcesses
	@nCompleteStatus int,
	@dtFinishTime datetime,
	@sDescription nvarchar(200),
	@sRemark nvarchar(200),
	@dtFinishTimeLimit datetime,
	@sItemName nvarchar(200),
	@sProcessOrder nvarchar(200),
	@nProductType int,
	@nHouseStatus int,
	@dlMoneyToPay decimal(18,4),
	@nPaymentType int,
	@nPaymentTypeItem int,
	@sCurrencySystemCode nvarchar(200),
	@nSystemOperateID int,
	@nContractID int,
	@nProcessID int,
	@nUserID int,
	@nProjectID int,
	@dlMoneyPayLeft decimal(18,4),
	@dlMoneyPayed decimal(18,4),
	@nPrefixProcess int,
	@sPaymentTypeName nvarchar(200),
	@dlLateFeePayLeft decimal(18,4),
	@dlLateFeeToPay decimal(18,4),
	@dlLateFeePayed decimal(18,4)
AS
	UPDATE ProcessEntry SET nCompleteStatus = @nCompleteStatus, dtFinishTime = @dtFinishTime, sDescription = @sDescription,
		sRemark = @sRemark, dtFinishTimeLimit = @dtFinishTimeLimit, sItemName = @sItemName, sProcessOrder = @sProcessOrder,
		nProductType = @nProductType, nHouseStatus = @nHouseStatus, dlMoneyToPay = @dlMoneyToPay, nPaymentType = @nPaymentType,
		nPaymentTypeItem = @nPaymentTypeItem, sCurrencySystemCode = @sCurrencySystemCode, nSystemOperateID = @nSystemOperateID,
		nContractID = @nContractID, nUserID = @nUserID, nProjectID = @nProjectID, dlMoneyPayLeft = @dlMoneyPayLeft,
		dlMoneyPayed = @dlMoneyPayed, nPrefixProcess = @nPrefixProcess, sPaymentTypeName = @sPaymentTypeName,
		dlLateFeePayLeft = @dlLateFeePayLeft, dlLateFeeToPay = @dlLateFeeToPay, dlLateFeePayed = @dlLateFeePayed
	WHERE nProcessID = @nProcessID;
	RETURN @@ROWCOUNT;
GO

CREATE PROCEDURE sp_Process_nDeleteSaleProcesses
	@nSaleProcessID int
AS
	DELETE FROM ProcessEntry WHERE nProcessID = @nSaleProcessID;
	RETURN @@ROWCOUNT;
GO

CREATE PROCEDURE sp_Process_dtGetProcessByContractID
	@nContractID int
AS
	SELECT * FROM ProcessEntry WHERE nContractID = @nContractID AND nProductType = 1 ORDER BY dtFinishTimeLimit, nProcessID;
GO

-- The open (nQueryType 0) or done (1) processes due by dtDeadline of the houses the filter selects;
-- sSystemOperateID: one kind of process ('' all); sUserID: one user's contracts ('' all).
CREATE PROCEDURE sp_Process_rGetTodayTask
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@sSystemOperateID nvarchar(20),
	@sCustomerName nvarchar(200),
	@dtDeadline datetime,
	@nQueryType int,
	@sUserID nvarchar(20)
AS
	SELECT p.nProcessID, p.nContractID, h.nHouseID, h.sHouseName, c.sCustomerName, p.sItemName, p.dtFinishTimeLimit,
		p.sDescription, p.nCompleteStatus, p.dtFinishTime
	FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE p.nProductType = 1 AND ISNULL(c.nCancelSign, 0) = 0 AND ISNULL(c.nHistoryStatus, 0) = 0
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) = -1 OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND (ISNULL(@sSystemOperateID, '') = '' OR CAST(p.nSystemOperateID AS nvarchar(20)) = @sSystemOperateID)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (ISNULL(@sUserID, '') = '' OR CAST(c.nUserID AS nvarchar(20)) = @sUserID)
		AND p.dtFinishTimeLimit < DATEADD(day, DATEDIFF(day, 0, @dtDeadline) + 1, 0)
		AND ((@nQueryType = 1 AND p.nCompleteStatus = 1) OR (@nQueryType <> 1 AND ISNULL(p.nCompleteStatus, 0) = 0))
	ORDER BY p.dtFinishTimeLimit;
GO

-- Copies the processes of a contract into SaleProcessTemplate, the working copy that the adjust pages edit
-- and nSaveSaleProcesses writes back. Returns the number of processes copied.
CREATE PROCEDURE sp_Process_nOutputSaleProcess
	@nContractID int
AS
	DELETE FROM SaleProcessTemplate WHERE nContractID = @nContractID;
	INSERT INTO SaleProcessTemplate (dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
		dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
		nContractID, nProcessID, nCompleteStatus)
	SELECT dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
		dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
		nContractID, nProcessID, nCompleteStatus
	FROM ProcessEntry WHERE nContractID = @nContractID;
	RETURN @@ROWCOUNT;
GO

-- Drops a contract still being made (nActivityStatus 0) with its processes and buyers, before the page
-- saves the contract anew. nProductType 1 a house contract, 2 a parking contract.
CREATE PROCEDURE sp_Process_nBackProcess
	@ContractID int,
	@nProductType int
AS
	IF @nProductType = 2
	BEGIN
		IF NOT EXISTS (SELECT * FROM ParkingContracts WHERE nParkingContractID = @ContractID AND ISNULL(nActivityStatus, 0) = 0)
			RETURN 0;
		DELETE FROM Parking2Customer WHERE nParkingContractID = @ContractID;
	END
	ELSE
	BEGIN
		IF NOT EXISTS (SELECT * FROM Contracts WHERE nContractID = @ContractID AND ISNULL(nActivityStatus, 0) = 0)
			RETURN 0;
		DELETE FROM House2Customer WHERE nContractID = @ContractID;
	END
	DELETE FROM ProcessEntry WHERE nContractID = @ContractID AND nProductType = @nProductType;
	DELETE FROM SaleProcessTemplate WHERE nContractID = @ContractID AND nProductType = @nProductType;
	IF @nProductType = 2
		DELETE FROM ParkingContracts WHERE nParkingContractID = @ContractID;
	ELSE
		DELETE FROM Contracts WHERE nContractID = @ContractID;
	RETURN @@ROWCOUNT;
GO

-- The houses whose contract has the presale registration process (20): nFinishFlag 0 open, 1 done,
-- else all; nHouseType, dlSaleArea: -1 any.
CREATE PROCEDURE sp_Process_GetPrepareSellRegisterHouseInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nFinishFlag int,
	@nHouseType int,
	@sCustomerName nvarchar(200),
	@dlSaleArea decimal(18,4)
AS
	SELECT h.nHouseID, c.nContractID, p.nProcessID, p.nCompleteStatus AS CompleteStatus, h.sHouseName, c.sCustomerName,
		h.sHouseTypeName, c.dlBargainArea AS dlSaleArea, p.sItemName, p.dtFinishTimeLimit, p.dtFinishTime
	FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 20 AND ISNULL(c.nHistoryStatus, 0) = 0
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) = -1 OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND (@nFinishFlag NOT IN (0, 1) OR ISNULL(p.nCompleteStatus, 0) = @nFinishFlag)
		AND (ISNULL(@nHouseType, -1) <= 0 OR h.nHouseTypeID = @nHouseType)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (ISNULL(@dlSaleArea, -1) < 0 OR c.dlBargainArea = @dlSaleArea)
	ORDER BY h.sHouseName;
GO

CREATE PROCEDURE sp_Process_GetParkingProcessInfo
	@nContractID int
AS
	SELECT * FROM ProcessEntry WHERE nContractID = @nContractID AND nProductType = 2 ORDER BY dtFinishTimeLimit, nProcessID;
GO

-- The sold houses with (nFinishFlag 1) or without (0) an agency payment process of the payment type
-- nPaymentType; its money and process when there is one.
CREATE PROCEDURE sp_Process_GetCreateAgencyPaymentHouseInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nFinishFlag int,
	@nHouseTypeID int,
	@sCustomerName nvarchar(200),
	@dlSaleArea decimal(18,4),
	@nPaymentType int
AS
	SELECT h.nHouseID, c.nContractID, h.sHouseName, c.sCustomerName, h.sHouseTypeName, c.dlBargainArea AS dlSaleArea,
		f.sFundTypeName AS PaymentTypeName, ISNULL(p.dlMoneyToPay, 0) AS MoneyToPay, p.nProcessID, p.dtFinishTimeLimit
	FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID
		LEFT JOIN FundTypes f ON f.nFundTypeID = @nPaymentType
		LEFT JOIN ProcessEntry p ON p.nContractID = c.nContractID AND p.nProductType = 1 AND p.nSystemOperateID = 102 AND p.nPaymentType = @nPaymentType
	WHERE c.nActivityStatus = 1 AND ISNULL(c.nHistoryStatus, 0) = 0
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) = -1 OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND ((@nFinishFlag = 1 AND p.nProcessID IS NOT NULL) OR (@nFinishFlag <> 1 AND p.nProcessID IS NULL))
		AND (ISNULL(@nHouseTypeID, -1) <= 0 OR h.nHouseTypeID = @nHouseTypeID)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (ISNULL(@dlSaleArea, -1) < 0 OR c.dlBargainArea = @dlSaleArea)
	ORDER BY h.sHouseName;
GO

-- The contracts with the move-in notice process (10), open (nCondition 0) or done (1), of the houses the
-- filter selects; strName: part of the buyers' names.
CREATE PROCEDURE sp_Process_rGetJoinInform
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nCondition int,
	@strName nvarchar(200)
AS
	SELECT p.nProcessID, c.nContractID, h.nHouseID, p.nSystemOperateID, p.sItemName, h.sHouseName,
		c.sCustomerName AS sAllCustomerName, p.dtFinishTimeLimit, p.dtFinishTime, p.nCompleteStatus
	FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 10 AND ISNULL(c.nHistoryStatus, 0) = 0
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) = -1 OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND ISNULL(p.nCompleteStatus, 0) = CASE WHEN @nCondition = 1 THEN 1 ELSE 0 END
		AND (ISNULL(@strName, '') = '' OR c.sCustomerName LIKE '%' + @strName + '%')
	ORDER BY h.sHouseName;
GO

-- As rGetJoinInform, for the move-in process (11).
CREATE PROCEDURE sp_Process_rGetJoin
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nCondition int,
	@strName nvarchar(200)
AS
	SELECT p.nProcessID, c.nContractID, h.nHouseID, p.nSystemOperateID, p.sItemName, h.sHouseName,
		c.sCustomerName AS sAllCustomerName, p.dtFinishTimeLimit, p.dtFinishTime, p.nCompleteStatus
	FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 11 AND ISNULL(c.nHistoryStatus, 0) = 0
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) = -1 OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND ISNULL(p.nCompleteStatus, 0) = CASE WHEN @nCondition = 1 THEN 1 ELSE 0 END
		AND (ISNULL(@strName, '') = '' OR c.sCustomerName LIKE '%' + @strName + '%')
	ORDER BY h.sHouseName;
GO

-- The houses with the area compensation process (12): the sold area, the measured area, their
-- difference and its money at the sale unit price.
CREATE PROCEDURE sp_Process_rGetAreaCompensateInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nFinishFlag int,
	@nHouseTypeID int,
	@sCustomerName nvarchar(200),
	@dlSaleArea decimal(18,4)
AS
	SELECT h.nHouseID, c.nContractID, p.nProcessID, ISNULL(p.nCompleteStatus, 0) AS nFinishFlag, h.sHouseName, c.sCustomerName,
		c.dlBargainArea AS dlSaleArea, h.dlFinishBuildArea, ISNULL(h.dlFinishBuildArea, 0) - ISNULL(c.dlBargainArea, 0) AS dlMarginArea,
		c.dlSaleUnitPrice, (ISNULL(h.dlFinishBuildArea, 0) - ISNULL(c.dlBargainArea, 0)) * ISNULL(c.dlSaleUnitPrice, 0) AS dlMarginAmount
	FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 12 AND ISNULL(c.nHistoryStatus, 0) = 0
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) = -1 OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND (@nFinishFlag NOT IN (0, 1) OR ISNULL(p.nCompleteStatus, 0) = @nFinishFlag)
		AND (ISNULL(@nHouseTypeID, -1) <= 0 OR h.nHouseTypeID = @nHouseTypeID)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (ISNULL(@dlSaleArea, -1) < 0 OR c.dlBargainArea = @dlSaleArea)
	ORDER BY h.sHouseName;
GO

-- The contracts whose process of the kind optCurrent (0 any) is open (intCondt 0) or done (1), for the
-- batch printing of their documents; Name: part of the buyers' names.
CREATE PROCEDURE sp_Process_rGetBatchPrint
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@optCurrent int,
	@intCondt int,
	@Name nvarchar(200)
AS
	SELECT p.nProcessID, c.nContractID, h.nHouseID, p.nSystemOperateID, p.sItemName, h.sHouseName,
		c.sCustomerName AS sAllCustomerName, p.dtFinishTimeLimit, p.dtFinishTime, p.nCompleteStatus
	FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE p.nProductType = 1 AND ISNULL(c.nHistoryStatus, 0) = 0
		AND (ISNULL(@optCurrent, 0) = 0 OR p.nSystemOperateID = @optCurrent)
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) = -1 OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND ISNULL(p.nCompleteStatus, 0) = CASE WHEN @intCondt = 1 THEN 1 ELSE 0 END
		AND (ISNULL(@Name, '') = '' OR c.sCustomerName LIKE '%' + @Name + '%')
	ORDER BY h.sHouseName;
GO

-- The payments received for the agency payment processes of the fund type nPaymentType, not yet
-- (iFinishFlag 0) or already (1) handed on to the agency (AgencyPayment).
CREATE PROCEDURE sp_Process_GetAgencyPaymentHouseInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@iFinishFlag int,
	@iHouseTypeID int,
	@sCustomerName nvarchar(200),
	@decBuildArea decimal(18,4),
	@nPaymentType int
AS
	SELECT h.nHouseID, c.nContractID, pay.nPaymentID, h.sHouseName, c.sCustomerName, p.sItemName,
		pay.dlCreditAmount1 AS dlMoneyPayed, pay.dtReceiptDate, pay.sReceiptCode, p.nProcessID
	FROM Payments pay JOIN ProcessEntry p ON p.nProcessID = pay.nProcessID
		JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 102 AND p.nPaymentType = @nPaymentType
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) = -1 OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND ((@iFinishFlag = 1 AND EXISTS (SELECT * FROM AgencyPayment a WHERE a.nPaymentID = pay.nPaymentID))
			OR (@iFinishFlag <> 1 AND NOT EXISTS (SELECT * FROM AgencyPayment a WHERE a.nPaymentID = pay.nPaymentID)))
		AND (ISNULL(@iHouseTypeID, -1) <= 0 OR h.nHouseTypeID = @iHouseTypeID)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (ISNULL(@decBuildArea, -1) < 0 OR c.dlBargainArea = @decBuildArea)
	ORDER BY h.sHouseName;
GO

-- The late fee still to pay on a contract: for each open process past its deadline, what is left times
-- the fund type's daily late fee rate times the days overdue (for a closed one the fee recorded), less
-- the late fee paid.
CREATE PROCEDURE sp_Process_GetLateFeeToPayToContractID
	@nContractID int,
	@nProductType int
AS
	DECLARE @dtToday datetime;
	SET @dtToday = DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0);
	SELECT ISNULL(SUM(CASE WHEN fee.dlFee > ISNULL(p.dlLateFeePayed, 0) THEN fee.dlFee - ISNULL(p.dlLateFeePayed, 0) ELSE 0 END), 0)
	FROM ProcessEntry p LEFT JOIN FundTypes f ON f.nFundTypeID = p.nPaymentType
		CROSS APPLY (SELECT CASE WHEN ISNULL(p.nCompleteStatus, 0) = 0 AND p.dtFinishTimeLimit < @dtToday AND p.dlMoneyPayLeft > 0
			THEN ROUND(p.dlMoneyPayLeft * ISNULL(f.dlLateFeeRate, 0) * DATEDIFF(day, p.dtFinishTimeLimit, @dtToday), 2)
			ELSE ISNULL(p.dlLateFeeToPay, 0) END AS dlFee) fee
	WHERE p.nContractID = @nContractID AND p.nProductType = @nProductType;
GO

-- After a receipt: each process of the contract takes the money and late fee of its payments, what is
-- left, its late fee (as GetLateFeeToPayToContractID counts it) and, once paid in full, its completion.
CREATE PROCEDURE sp_Process_nAdjustProcessPayment
	@nContractID int,
	@nProductType int
AS
	DECLARE @dtToday datetime;
	SET @dtToday = DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0);
	UPDATE p SET
		dlMoneyPayed = ISNULL(pay.dlMoney, 0),
		dlMoneyPayLeft = ISNULL(p.dlMoneyToPay, 0) - ISNULL(pay.dlMoney, 0),
		dlLateFeePayed = ISNULL(pay.dlLateFee, 0)
	FROM ProcessEntry p
		LEFT JOIN (SELECT nProcessID, SUM(COALESCE(NULLIF(dlConvertAmount, 0), dlCreditAmount1, 0)) AS dlMoney,
				SUM(ISNULL(dlLateFee, 0)) AS dlLateFee, MAX(dtReceiptDate) AS dtLast
			FROM Payments WHERE ISNULL(nHistoryStatus, 0) = 0 GROUP BY nProcessID) pay ON pay.nProcessID = p.nProcessID
	WHERE p.nContractID = @nContractID AND p.nProductType = @nProductType AND ISNULL(p.dlMoneyToPay, 0) <> 0;
	UPDATE p SET
		dlLateFeeToPay = CASE WHEN ISNULL(p.nCompleteStatus, 0) = 0 AND p.dtFinishTimeLimit < @dtToday AND p.dlMoneyPayLeft > 0
			THEN ROUND(p.dlMoneyPayLeft * ISNULL(f.dlLateFeeRate, 0) * DATEDIFF(day, p.dtFinishTimeLimit, @dtToday), 2)
			ELSE ISNULL(p.dlLateFeeToPay, 0) END
	FROM ProcessEntry p LEFT JOIN FundTypes f ON f.nFundTypeID = p.nPaymentType
	WHERE p.nContractID = @nContractID AND p.nProductType = @nProductType AND ISNULL(p.dlMoneyToPay, 0) <> 0;
	UPDATE p SET
		dlLateFeePayLeft = CASE WHEN ISNULL(p.dlLateFeeToPay, 0) > ISNULL(p.dlLateFeePayed, 0) THEN p.dlLateFeeToPay - ISNULL(p.dlLateFeePayed, 0) ELSE 0 END,
		nCompleteStatus = CASE WHEN p.dlMoneyPayLeft <= 0 THEN 1 ELSE 0 END,
		dtFinishTime = CASE WHEN p.dlMoneyPayLeft <= 0 THEN ISNULL(p.dtFinishTime, @dtToday) ELSE NULL END
	FROM ProcessEntry p
	WHERE p.nContractID = @nContractID AND p.nProductType = @nProductType AND ISNULL(p.dlMoneyToPay, 0) <> 0;
	RETURN @@ROWCOUNT;
GO

-- The processes of a contract that carry money; nCompleteStatus 0 open, 1 done, else all.
CREATE PROCEDURE sp_Process_rGetAmountProcessEntryInfo
	@nContractID int,
	@nCompleteStatus int
AS
	SELECT * FROM ProcessEntry
	WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0
		AND (@nCompleteStatus NOT IN (0, 1) OR ISNULL(nCompleteStatus, 0) = @nCompleteStatus)
	ORDER BY dtFinishTimeLimit, nProcessID;
GO

-- The handling charges (the processes the special sales jobs add, named N'手续费') of a contract;
-- nCompleteStatus 0 open, 1 done, else all.
CREATE PROCEDURE sp_Process_rGetSpecialHandlingCharge
	@nContractID int,
	@nCompleteStatus int
AS
	SELECT * FROM ProcessEntry
	WHERE nContractID = @nContractID AND sItemName = N'手续费'
		AND (@nCompleteStatus NOT IN (0, 1) OR ISNULL(nCompleteStatus, 0) = @nCompleteStatus)
	ORDER BY dtFinishTimeLimit, nProcessID;
GO

-- The houses with the mortgage guaranty process (24) of the mortgage bank and payment template chosen
-- (0 or less: any).
CREATE PROCEDURE sp_Process_GetGuarantyHouseInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nFinishFlag int,
	@nHouseTypeID int,
	@sCustomerName nvarchar(200),
	@dlSaleArea decimal(18,4),
	@nMortagageBankID int,
	@nPaymentTypeID int
AS
	SELECT h.nHouseID, c.nContractID, p.nProcessID, p.nCompleteStatus AS CompleteStatus, h.sHouseName, c.sCustomerName,
		h.sHouseTypeName, c.dlBargainArea AS dlSaleArea, c.sTakeBank, c.dlTakeMoney, p.sItemName, p.dtFinishTimeLimit, p.dtFinishTime
	FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 24 AND ISNULL(c.nHistoryStatus, 0) = 0
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) = -1 OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND (@nFinishFlag NOT IN (0, 1) OR ISNULL(p.nCompleteStatus, 0) = @nFinishFlag)
		AND (ISNULL(@nHouseTypeID, -1) <= 0 OR h.nHouseTypeID = @nHouseTypeID)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (ISNULL(@dlSaleArea, -1) < 0 OR c.dlBargainArea = @dlSaleArea)
		AND (ISNULL(@nMortagageBankID, 0) <= 0 OR c.nTakeBankID = @nMortagageBankID)
		AND (ISNULL(@nPaymentTypeID, 0) <= 0 OR c.nPaymentTemplateID = @nPaymentTypeID)
	ORDER BY h.sHouseName;
GO

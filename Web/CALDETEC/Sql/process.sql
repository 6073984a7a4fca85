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
		AND ISNULL(c.nCancelSign, 0) = 0 AND ISNULL(c.nActivityStatus, 0) <> 2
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
		AND ISNULL(c.nCancelSign, 0) = 0 AND ISNULL(c.nActivityStatus, 0) <> 2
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

-- The house filter (ProductBaseDetail) here and below: 0 or -1 = any (the batch pages leave nFloorNo 0,
-- the today's tasks page sends -1).
-- The open (nQueryType 0) or done (1) processes due by dtDeadline of the houses the filter selects;
-- sSystemOperateID: one kind of process ('' all); sUserID: one user's contracts ('' all). dtDeadline is
-- 9999-12-31 when the page has no date, so the day's end is not computed by adding a day.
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
	WHERE p.nProductType = 1 AND ISNULL(c.nCancelSign, 0) = 0 AND ISNULL(c.nActivityStatus, 0) <> 2
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) IN (-1, 0) OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND (ISNULL(@sSystemOperateID, '') = '' OR CAST(p.nSystemOperateID AS nvarchar(20)) = @sSystemOperateID)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (ISNULL(@sUserID, '') = '' OR CAST(c.nUserID AS nvarchar(20)) = @sUserID)
		AND DATEDIFF(day, p.dtFinishTimeLimit, @dtDeadline) >= 0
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
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 20 AND ISNULL(c.nActivityStatus, 0) <> 2
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) IN (-1, 0) OR h.nFloorNo = @nFloorNo)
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
	WHERE c.nActivityStatus = 1 AND ISNULL(c.nActivityStatus, 0) <> 2
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) IN (-1, 0) OR h.nFloorNo = @nFloorNo)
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
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 10 AND ISNULL(c.nActivityStatus, 0) <> 2
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) IN (-1, 0) OR h.nFloorNo = @nFloorNo)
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
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 11 AND ISNULL(c.nActivityStatus, 0) <> 2
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) IN (-1, 0) OR h.nFloorNo = @nFloorNo)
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
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 12 AND ISNULL(c.nActivityStatus, 0) <> 2
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) IN (-1, 0) OR h.nFloorNo = @nFloorNo)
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
	WHERE p.nProductType = 1 AND ISNULL(c.nActivityStatus, 0) <> 2
		AND (ISNULL(@optCurrent, 0) = 0 OR p.nSystemOperateID = @optCurrent)
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) IN (-1, 0) OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND ISNULL(p.nCompleteStatus, 0) = CASE WHEN @intCondt = 1 THEN 1 ELSE 0 END
		AND (ISNULL(@Name, '') = '' OR c.sCustomerName LIKE '%' + @Name + '%')
	ORDER BY h.sHouseName;
GO

-- The payments received (those that count: nHistoryStatus 1 on a valid receipt) for the agency payment
-- processes of the fund type nPaymentType, not yet (iFinishFlag 0) or already (1) handed on to the agency
-- (AgencyPayment).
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
		pay.dlConvertAmount AS dlMoneyPayed, pay.dtReceiptDate, pay.sReceiptCode, p.nProcessID
	FROM Payments pay JOIN ProcessEntry p ON p.nProcessID = pay.nProcessID
		JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
		JOIN Receipts r ON r.nReceiptID = pay.nReceiptID
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 102 AND p.nPaymentType = @nPaymentType
		AND pay.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) IN (-1, 0) OR h.nFloorNo = @nFloorNo)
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

-- After a receipt: each process of the contract takes the money and late fee of its payments that count
-- (as the financial procedures count them: nHistoryStatus 1 on a valid receipt, status 1 or 2), what is
-- left, its late fee (as GetLateFeeToPayToContractID counts it) and, once paid in full, its completion.
CREATE PROCEDURE sp_Process_nAdjustProcessPayment
	@nContractID int,
	@nProductType int
AS
	DECLARE @dtToday datetime;
	SET @dtToday = DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0);
	UPDATE ProcessEntry SET
		dlMoneyPayed = ISNULL((SELECT SUM(ISNULL(pay.dlConvertAmount, 0)) FROM Payments pay JOIN Receipts r ON r.nReceiptID = pay.nReceiptID
			WHERE pay.nProcessID = ProcessEntry.nProcessID AND pay.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0),
		dlLateFeePayed = ISNULL((SELECT SUM(ISNULL(pay.dlLateFee, 0)) FROM Payments pay JOIN Receipts r ON r.nReceiptID = pay.nReceiptID
			WHERE pay.nProcessID = ProcessEntry.nProcessID AND pay.nHistoryStatus = 1 AND r.nReceiptStatus IN (1, 2)), 0)
	WHERE nContractID = @nContractID AND nProductType = @nProductType AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET dlMoneyPayLeft = ISNULL(dlMoneyToPay, 0) - ISNULL(dlMoneyPayed, 0)
	WHERE nContractID = @nContractID AND nProductType = @nProductType AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET
		dlLateFeeToPay = CASE WHEN ISNULL(nCompleteStatus, 0) = 0 AND dtFinishTimeLimit < @dtToday AND dlMoneyPayLeft > 0
			THEN ROUND(dlMoneyPayLeft * ISNULL((SELECT f.dlLateFeeRate FROM FundTypes f WHERE f.nFundTypeID = ProcessEntry.nPaymentType), 0)
				* DATEDIFF(day, dtFinishTimeLimit, @dtToday), 2)
			ELSE ISNULL(dlLateFeeToPay, 0) END
	WHERE nContractID = @nContractID AND nProductType = @nProductType AND ISNULL(dlMoneyToPay, 0) <> 0;
	UPDATE ProcessEntry SET
		dlLateFeePayLeft = CASE WHEN ISNULL(dlLateFeeToPay, 0) > ISNULL(dlLateFeePayed, 0) THEN dlLateFeeToPay - ISNULL(dlLateFeePayed, 0) ELSE 0 END,
		nCompleteStatus = CASE WHEN dlMoneyPayLeft <= 0 THEN 1 ELSE 0 END,
		dtFinishTime = CASE WHEN dlMoneyPayLeft <= 0 THEN ISNULL(dtFinishTime, @dtToday) ELSE NULL END
	WHERE nContractID = @nContractID AND nProductType = @nProductType AND ISNULL(dlMoneyToPay, 0) <> 0;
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
	WHERE p.nProductType = 1 AND p.nSystemOperateID = 24 AND ISNULL(c.nActivityStatus, 0) <> 2
		AND (ISNULL(@nProjectID, 0) <= 0 OR h.nProjectID = @nProjectID)
		AND (ISNULL(@nBuildingRegionID, 0) <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (ISNULL(@nProjectPeriodID, 0) <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (ISNULL(@nBuildingID, 0) <= 0 OR h.nBuildingID = @nBuildingID)
		AND (ISNULL(@nBuildingUnitID, 0) <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (ISNULL(@nFloorNo, -1) IN (-1, 0) OR h.nFloorNo = @nFloorNo)
		AND (ISNULL(@nProductID, 0) <= 0 OR h.nHouseID = @nProductID)
		AND (@nFinishFlag NOT IN (0, 1) OR ISNULL(p.nCompleteStatus, 0) = @nFinishFlag)
		AND (ISNULL(@nHouseTypeID, -1) <= 0 OR h.nHouseTypeID = @nHouseTypeID)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (ISNULL(@dlSaleArea, -1) < 0 OR c.dlBargainArea = @dlSaleArea)
		AND (ISNULL(@nMortagageBankID, 0) <= 0 OR c.nTakeBankID = @nMortagageBankID)
		AND (ISNULL(@nPaymentTypeID, 0) <= 0 OR c.nPaymentTemplateID = @nPaymentTypeID)
	ORDER BY h.sHouseName;
GO

-- ---------- ProcessMng ----------

-- Locks a house (nProductType 1) or parking place (2) for the user's job; -1 when another user holds it.
CREATE PROCEDURE sp_Process_nLockProduct
	@nLockStatus int,
	@nLockUserID int,
	@nProductID int,
	@nProductType int,
	@sLockReason nvarchar(4000),
	@sUserName nvarchar(4000),
	@dtLockDatetime datetime
AS
	IF EXISTS (SELECT * FROM ProductLock WHERE nProductID = @nProductID AND nProductType = @nProductType
			AND nLockStatus = 0 AND nLockUserID <> @nLockUserID)
		RETURN -1;
	UPDATE ProductLock SET nLockStatus = 0, nLockUserID = @nLockUserID, sLockReason = @sLockReason,
		sUserName = ISNULL(@sUserName, (SELECT sName FROM Users WHERE nUserID = @nLockUserID)), dtLockDatetime = ISNULL(@dtLockDatetime, GETDATE())
	WHERE nProductID = @nProductID AND nProductType = @nProductType;
	IF @@ROWCOUNT = 0
		INSERT INTO ProductLock (nLockStatus, nLockUserID, nProductID, nProductType, sLockReason, sUserName, dtLockDatetime)
		VALUES (0, @nLockUserID, @nProductID, @nProductType, @sLockReason,
			ISNULL(@sUserName, (SELECT sName FROM Users WHERE nUserID = @nLockUserID)), ISNULL(@dtLockDatetime, GETDATE()));
	RETURN 1;
GO

-- Releases the user's lock on a product (nLockStatus 1).
CREATE PROCEDURE sp_Process_nUnLockProduct
	@nLockStatus int,
	@nLockUserID int,
	@nProductID int,
	@nProductType int,
	@sLockReason nvarchar(4000),
	@sUserName nvarchar(4000),
	@dtLockDatetime datetime
AS
	-- a caller without its user (0) releases the product's lock
	UPDATE ProductLock SET nLockStatus = 1, dtLockDatetime = ISNULL(@dtLockDatetime, GETDATE())
	WHERE nProductID = @nProductID AND nProductType = @nProductType AND nLockStatus = 0
		AND (ISNULL(@nLockUserID, 0) = 0 OR nLockUserID = @nLockUserID);
	RETURN @@ROWCOUNT;
GO

-- Saves a process (its deadline, completion, description, money) and logs the operator's change.
CREATE PROCEDURE sp_Process_nUpdateSalesProcess
	@nCompleteStatus int,
	@dtFinishTime datetime,
	@sDescription nvarchar(4000),
	@sRemark nvarchar(4000),
	@dtFinishTimeLimit datetime,
	@sItemName nvarchar(4000),
	@sProcessOrder nvarchar(4000),
	@nProductType int,
	@nHouseStatus int,
	@dlMoneyToPay decimal(18,4),
	@nPaymentType int,
	@nPaymentTypeItem int,
	@sCurrencySystemCode nvarchar(4000),
	@nSystemOperateID int,
	@nContractID int,
	@nProcessID int,
	@nUserID int,
	@nProjectID int,
	@dlMoneyPayLeft decimal(18,4),
	@dlMoneyPayed decimal(18,4),
	@nPrefixProcess int,
	@sPaymentTypeName nvarchar(4000),
	@dlLateFeePayLeft decimal(18,4),
	@dlLateFeeToPay decimal(18,4),
	@dlLateFeePayed decimal(18,4),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int
AS
	DECLARE @n int;
	UPDATE ProcessEntry SET nCompleteStatus = @nCompleteStatus, dtFinishTime = @dtFinishTime, sDescription = @sDescription,
		sRemark = @sRemark, dtFinishTimeLimit = @dtFinishTimeLimit, sItemName = @sItemName, sProcessOrder = @sProcessOrder,
		nHouseStatus = @nHouseStatus, dlMoneyToPay = @dlMoneyToPay, nPaymentType = @nPaymentType, nPaymentTypeItem = @nPaymentTypeItem,
		sCurrencySystemCode = @sCurrencySystemCode, dlMoneyPayLeft = @dlMoneyPayLeft, dlMoneyPayed = @dlMoneyPayed,
		nPrefixProcess = @nPrefixProcess, sPaymentTypeName = @sPaymentTypeName, dlLateFeePayLeft = @dlLateFeePayLeft,
		dlLateFeeToPay = @dlLateFeeToPay, dlLateFeePayed = @dlLateFeePayed
	WHERE nProcessID = @nProcessID;
	SET @n = @@ROWCOUNT;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID,
		N'进程' + ISNULL(@sItemName, N'') + CASE WHEN @nCompleteStatus = 1 THEN N'完成' ELSE N'修改' END, @nSystemOperateID);
	RETURN @n;
GO

-- Cancels a sale: the contract is marked cancelled and put out of force, its open processes and buyers
-- dropped, and the house is for sale again (status 1).
CREATE PROCEDURE sp_Process_nSpecialCancel
	@nHouseID int,
	@nContractID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @n int;
	UPDATE Contracts SET nCancelSign = 1, nActivityStatus = 2 WHERE nContractID = @nContractID;
	SET @n = @@ROWCOUNT;
	IF @n = 0
		RETURN 0;
	DELETE FROM ProcessEntry WHERE nContractID = @nContractID AND nProductType = 1 AND ISNULL(nCompleteStatus, 0) = 0;
	UPDATE House2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nContractID = @nContractID;
	UPDATE Houses SET nSaleStatusID = 1, sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 1)
	WHERE nHouseID = @nHouseID;
	INSERT INTO HouseEvents (dtApplyDate, dtHappenDateTime, nContractID, nHouseID, nProjectID, sExecutor, sDescription)
	VALUES (GETDATE(), GETDATE(), @nContractID, @nHouseID, @nProjectID, @sUserName, N'特殊撤销');
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, N'特殊撤销合同 ' + CAST(@nContractID AS nvarchar(20)), @nSystemOperateID);
	RETURN @n;
GO

-- Breaks off the signing of a contract: its signing process is open again and the contract has no
-- signing date or number.
CREATE PROCEDURE sp_Process_nLogoutSignContract
	@ProcessID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @nContractID int;
	SELECT @nContractID = nContractID FROM ProcessEntry WHERE nProcessID = @ProcessID;
	IF @nContractID IS NULL
		RETURN 0;
	UPDATE ProcessEntry SET nCompleteStatus = 0, dtFinishTime = NULL WHERE nProcessID = @ProcessID;
	UPDATE Contracts SET dtContractTime = NULL, sContractNo = NULL WHERE nContractID = @nContractID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, N'中断合同 ' + CAST(@nContractID AS nvarchar(20)), @nSystemOperateID);
	RETURN 1;
GO

-- Records the area compensation of a house's process and puts its money on the contract.
CREATE PROCEDURE sp_Process_nAreaMargins
	@dlPrice decimal(18,4),
	@dlMarginArea decimal(18,4),
	@dlMarginAmount decimal(18,4),
	@dlMarginRatio decimal(18,4),
	@dtOperationDate datetime,
	@nUserID int,
	@nHouseID int,
	@nProcessID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int,
	@nAreaMarginID int = NULL
AS
	DECLARE @nID int;
	INSERT INTO AreaMargins (dlPrice, dlMarginArea, dlMarginAmount, dlMarginRatio, dtOperationDate, nUserID, nHouseID, nProcessID)
	VALUES (@dlPrice, @dlMarginArea, @dlMarginAmount, @dlMarginRatio, @dtOperationDate, @nUserID, @nHouseID, @nProcessID);
	SET @nID = SCOPE_IDENTITY();
	UPDATE Contracts SET dlAreaCompensateMoney = @dlMarginAmount
	WHERE nContractID = (SELECT nContractID FROM ProcessEntry WHERE nProcessID = @nProcessID);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, N'面积补差 ' + CAST(@nHouseID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nID;
GO

-- Puts the working copy of a contract's processes (SaleProcessTemplate) into force: the processes it
-- still holds are updated, those it dropped deleted, the new ones added (the copy takes their nProcessID).
-- Returns the number of processes of the contract.
CREATE PROCEDURE sp_Process_nSaveSaleProcesses
	@ContractID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	IF NOT EXISTS (SELECT * FROM SaleProcessTemplate WHERE nContractID = @ContractID)
		RETURN (SELECT COUNT(*) FROM ProcessEntry WHERE nContractID = @ContractID);
	DELETE FROM ProcessEntry WHERE nContractID = @ContractID
		AND nProductType IN (SELECT nProductType FROM SaleProcessTemplate WHERE nContractID = @ContractID)
		AND nProcessID NOT IN (SELECT nProcessID FROM SaleProcessTemplate WHERE nContractID = @ContractID AND nProcessID IS NOT NULL);
	UPDATE ProcessEntry SET dlMoneyToPay = t.dlMoneyToPay, sCurrencySystemCode = t.sCurrencySystemCode, nPaymentTypeItem = t.nPaymentTypeItem,
		nPrefixProcess = t.nPrefixProcess, dlMoneyPayed = t.dlMoneyPayed, dlMoneyPayLeft = t.dlMoneyPayLeft,
		dtFinishTimeLimit = t.dtFinishTimeLimit, sProcessOrder = t.sProcessOrder, sDescription = t.sDescription, sItemName = t.sItemName,
		nPaymentType = t.nPaymentType, nSystemOperateID = t.nSystemOperateID, nHouseStatus = t.nHouseStatus, nProductType = t.nProductType,
		nCompleteStatus = t.nCompleteStatus
	FROM SaleProcessTemplate t
	WHERE ProcessEntry.nContractID = @ContractID AND t.nContractID = ProcessEntry.nContractID AND t.nProcessID = ProcessEntry.nProcessID;
	DECLARE @nTemplateID int, @nID int;
	-- the rows still to put in force are fixed first: a process made below may take the number a later row still holds
	DECLARE @todo TABLE (nID int);
	INSERT INTO @todo (nID) SELECT t.nSaleProcessTemplateID FROM SaleProcessTemplate t
	WHERE t.nContractID = @ContractID AND NOT EXISTS (SELECT * FROM ProcessEntry p WHERE p.nContractID = t.nContractID AND p.nProcessID = t.nProcessID);
	SELECT @nTemplateID = MIN(nID) FROM @todo;
	WHILE @nTemplateID IS NOT NULL
	BEGIN
		INSERT INTO ProcessEntry (dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
			dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
			nContractID, nCompleteStatus, nUserID, nProjectID)
		SELECT dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
			dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
			nContractID, nCompleteStatus, @nOperatorID, @nProjectID
		FROM SaleProcessTemplate WHERE nSaleProcessTemplateID = @nTemplateID;
		SET @nID = SCOPE_IDENTITY();
		UPDATE ProcessEntry SET nProcessID = @nID WHERE nProcessEntryID = @nID;
		UPDATE SaleProcessTemplate SET nProcessID = @nID WHERE nSaleProcessTemplateID = @nTemplateID;
		SELECT @nTemplateID = MIN(nID) FROM @todo WHERE nID > @nTemplateID;
	END
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, N'进程表生效 ' + CAST(@ContractID AS nvarchar(20)), @nSystemOperateID);
	RETURN (SELECT COUNT(*) FROM ProcessEntry WHERE nContractID = @ContractID);
GO

-- Puts a contract in force (nActivityStatus 1) with its buyers; the contract it replaces (nOldContractID,
-- 0 none) goes out of force (2).
CREATE PROCEDURE sp_Process_nAdjustContractValid
	@ContractID int,
	@nOldContractID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @n int;
	UPDATE Contracts SET nActivityStatus = 1 WHERE nContractID = @ContractID;
	SET @n = @@ROWCOUNT;
	UPDATE House2Customer SET nActivityStatus = 1, dtUpdateTime = GETDATE() WHERE nContractID = @ContractID;
	IF @nOldContractID > 0
	BEGIN
		UPDATE Contracts SET nActivityStatus = 2 WHERE nContractID = @nOldContractID;
		UPDATE House2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nContractID = @nOldContractID;
	END
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, N'合同生效 ' + CAST(@ContractID AS nvarchar(20)), @nSystemOperateID);
	RETURN @n;
GO

-- Records a house event of a sale (nEventType 1 the subscription, whose process it completes).
-- Returns the event's id.
CREATE PROCEDURE sp_Process_nHouseSale
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nContractID int,
	@nSystemOperateID int,
	@nEventType int,
	@nHouseID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nProjectID int,
	@nCustomerID int,
	@nProcessID int,
	@nFinishSatus int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nHouseEventID int = NULL
AS
	DECLARE @nID int, @nStep int;
	INSERT INTO HouseEvents (dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nContractID, nSystemOperateID,
		nEventType, nHouseID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID, nProcessID, nFinishSatus)
	VALUES (@dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nContractID, @nSystemOperateID,
		@nEventType, @nHouseID, ISNULL(@sExecutor, @sUserName), @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID, @nProcessID, @nFinishSatus);
	SET @nID = SCOPE_IDENTITY();
	IF @nEventType = 1
	BEGIN
		-- the subscription page names the step by the id its list showed before the processes were put in force: the
		-- working copy's row, whose process is now the one nSaveSaleProcesses made
		SELECT @nStep = nProcessID FROM SaleProcessTemplate WHERE nContractID = @nContractID AND nSaleProcessTemplateID = @nProcessID;
		UPDATE ProcessEntry SET nCompleteStatus = 1, dtFinishTime = ISNULL(@dtHappenDateTime, GETDATE())
		WHERE nProcessID = ISNULL(@nStep, @nProcessID) AND ISNULL(nCompleteStatus, 0) = 0;
		-- the house takes the status of the step done (the subscription locks it first)
		EXEC sp_Houses_nModifyStatusByContract @nContractID;
	END
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, @sDescription, @nSystemOperateID);
	RETURN @nID;
GO

-- After the deadline of one process of a working copy moved by nDays, the open processes that follow it
-- (a greater order) move by as many days.
CREATE PROCEDURE sp_Process_nAdjustTemplateProcessFinishTime
	@ProcessID int,
	@nDays int
AS
	DECLARE @nContractID int, @sOrder nvarchar(200);
	SELECT @nContractID = nContractID, @sOrder = sProcessOrder FROM SaleProcessTemplate WHERE nProcessID = @ProcessID;
	IF @nContractID IS NULL OR @sOrder IS NULL OR @sOrder = '' OR @sOrder LIKE '%[^0-9]%'
		RETURN 0;
	UPDATE SaleProcessTemplate SET dtFinishTimeLimit = DATEADD(day, @nDays, dtFinishTimeLimit)
	WHERE nContractID = @nContractID AND nProcessID <> @ProcessID AND ISNULL(nCompleteStatus, 0) = 0
		AND CASE WHEN sProcessOrder <> '' AND sProcessOrder NOT LIKE '%[^0-9]%' THEN CAST(sProcessOrder AS int) END > CAST(@sOrder AS int);
	RETURN @@ROWCOUNT;
GO

-- Makes the working copy of a new contract's processes from its payment template: each item's money is
-- its fixed sum or its ratio of the price, the mortgage item (system operation 9) takes the mortgage
-- (price less paid, times nPercent), each due nTimeInterval days (months: unit 2) after Today; its fund type
-- item (nPaymentTypeItem) is the item's nPaymentHouseType, and it waits for the item nStartID only when it
-- starts after another (nStartType 1). Returns the
-- mortgage money. A house and a parking contract can bear the same number: only the working copy of the
-- payment template's product type is replaced, and the house procedures below copy only house rows.
CREATE PROCEDURE sp_Process_nCreateProcessTemplate
	@dlHavePaidMoney int,
	@dlPayMoney decimal(18,4),
	@nPaymentTemplateID int,
	@sCurrencySystem nvarchar(4000),
	@nContractID int,
	@Today datetime,
	@nPercent decimal(18,4)
AS
	DECLARE @dlMortgage decimal(18,4), @nPrecision int, @nProductType int;
	SELECT @nPrecision = ISNULL(MAX(nMoneyPrecision), 2), @nProductType = ISNULL(MAX(nProductType), 1) FROM PaymentTemplate WHERE nTemplateID = @nPaymentTemplateID;
	SET @dlMortgage = ROUND((ISNULL(@dlPayMoney, 0) - ISNULL(@dlHavePaidMoney, 0)) * ISNULL(@nPercent, 0), @nPrecision, 1);
	DELETE FROM SaleProcessTemplate WHERE nContractID = @nContractID AND ISNULL(nProductType, 1) = @nProductType;
	INSERT INTO SaleProcessTemplate (dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
		dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
		nContractID, nCompleteStatus)
	SELECT m.dlMoney, @sCurrencySystem, t.nPaymentHouseType, CASE WHEN t.nStartType = 1 THEN t.nStartID ELSE 0 END, 0, m.dlMoney,
		CASE WHEN t.nTimeIntervalUnit = 2 THEN DATEADD(month, ISNULL(t.nTimeInterval, 0), ISNULL(t.dtStartTime, @Today))
			ELSE DATEADD(day, ISNULL(t.nTimeInterval, 0), ISNULL(t.dtStartTime, @Today)) END,
		CAST(ISNULL(t.nItemOrder, 0) AS nvarchar(20)), t.sDescription, t.sItemName, t.nPaymentType, t.nSystemOperateID, t.nHouseStatus,
		@nProductType, @nContractID, 0
	FROM PaymentListTemplate t
		CROSS APPLY (SELECT CASE WHEN t.nSystemOperateID = 9 THEN @dlMortgage
			WHEN ISNULL(t.dlPaymentMoney, 0) <> 0 THEN t.dlPaymentMoney
			ELSE ROUND(ISNULL(@dlPayMoney, 0) * ISNULL(t.dlPaymentRatio, 0), @nPrecision) END
			+ ISNULL(t.dlAdjustSpecially, 0) AS dlMoney) m
	WHERE t.nTemplateID = @nPaymentTemplateID
	ORDER BY t.nItemOrder;
	UPDATE SaleProcessTemplate SET nProcessID = nSaleProcessTemplateID WHERE nContractID = @nContractID AND nProductType = @nProductType;
	SELECT @dlMortgage;
GO

-- The mortgage of a price (less what is paid) at the ratio nPercent, cut to the payment template's
-- money precision.
CREATE PROCEDURE sp_Process_dlGetMortgageMony
	@dlHavePaidMoney int,
	@dlPayMoney decimal(18,4),
	@nPaymentTemplateID int,
	@sCurrencySystem nvarchar(4000),
	@nPercent decimal(18,4)
AS
	DECLARE @nPrecision int;
	SELECT @nPrecision = ISNULL(MAX(nMoneyPrecision), 2) FROM PaymentTemplate WHERE nTemplateID = @nPaymentTemplateID;
	SELECT ROUND((ISNULL(@dlPayMoney, 0) - ISNULL(@dlHavePaidMoney, 0)) * ISNULL(@nPercent, 0), @nPrecision, 1);
GO

-- A house given back: the event and the give-back record are kept, the contract goes out of force with
-- its open processes and buyers, its handling charge (if any) becomes a process, the house is for sale
-- again (status 1). Returns the event's id.
CREATE PROCEDURE sp_Process_nHouseBack
	@nContractID int,
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nSystemOperateID int,
	@nEventType int,
	@nHouseID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nProjectID int,
	@nCustomerID int,
	@nProcessID int,
	@nFinishSatus int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@sReason nvarchar(4000),
	@sConfirmByCharge nvarchar(4000),
	@dtChargeConfirmDate datetime,
	@sChargeProcessMind nvarchar(4000),
	@sConfirmByManager nvarchar(4000),
	@dtManagerConfirmDate datetime,
	@sManagerProcessMind nvarchar(4000),
	@sEngineer nvarchar(4000),
	@dtEngineerAuditDate datetime,
	@sEngineerOpinion nvarchar(4000),
	@sConfirmByLawDepartmentPrincipal nvarchar(4000),
	@dtLawDepartmentConfirmDate datetime,
	@sLawDepartmentConfirmProcessMind nvarchar(4000),
	@sConfirmByFinancialPrincipal nvarchar(4000),
	@dtFinancialPrincipalConfirmDate datetime,
	@sFinancialParincipalProcessMind nvarchar(4000),
	@sConfirmByProjectPrincipal nvarchar(4000),
	@dtProjectPrincipalConfirmDate datetime,
	@sProjectPrincipalProcessMind nvarchar(4000),
	@dlDiscountAmount decimal(18,4),
	@dlBackHouseAmount decimal(18,4),
	@dlHandlingCharge decimal(18,4),
	@sHouseBackMode nvarchar(4000),
	@dtHandlingChargeDate datetime,
	@dtMoneyBackDate datetime,
	@dtSaleControlAuditDate datetime,
	@sSaleControl nvarchar(4000),
	@dlMoneyBackConfirm decimal(18,4),
	@nHouseEventID int = NULL
AS
	DECLARE @nID int;
	INSERT INTO HouseEvents (dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nContractID, nSystemOperateID,
		nEventType, nHouseID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID, nProcessID, nFinishSatus)
	VALUES (@dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nContractID, @nSystemOperateID,
		@nEventType, @nHouseID, @sExecutor, @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID, @nProcessID, @nFinishSatus);
	SET @nID = SCOPE_IDENTITY();
	INSERT INTO HouseBacks (nContractID, dtApplyDate, sReason, sConfirmByCharge, dtChargeConfirmDate, sChargeProcessMind, sConfirmByManager,
		dtManagerConfirmDate, sManagerProcessMind, sEngineer, dtEngineerAuditDate, sEngineerOpinion, sConfirmByLawDepartmentPrincipal,
		dtLawDepartmentConfirmDate, sLawDepartmentConfirmProcessMind, sConfirmByFinancialPrincipal, dtFinancialPrincipalConfirmDate,
		sFinancialParincipalProcessMind, sConfirmByProjectPrincipal, dtProjectPrincipalConfirmDate, sProjectPrincipalProcessMind,
		dlDiscountAmount, dlBackHouseAmount, dlHandlingCharge, sHouseBackMode, dtHandlingChargeDate, dtMoneyBackDate, dtSaleControlAuditDate,
		sSaleControl, nProjectID, dlMoneyBackConfirm, nHouseEventID)
	VALUES (@nContractID, @dtApplyDate, @sReason, @sConfirmByCharge, @dtChargeConfirmDate, @sChargeProcessMind, @sConfirmByManager,
		@dtManagerConfirmDate, @sManagerProcessMind, @sEngineer, @dtEngineerAuditDate, @sEngineerOpinion, @sConfirmByLawDepartmentPrincipal,
		@dtLawDepartmentConfirmDate, @sLawDepartmentConfirmProcessMind, @sConfirmByFinancialPrincipal, @dtFinancialPrincipalConfirmDate,
		@sFinancialParincipalProcessMind, @sConfirmByProjectPrincipal, @dtProjectPrincipalConfirmDate, @sProjectPrincipalProcessMind,
		@dlDiscountAmount, @dlBackHouseAmount, @dlHandlingCharge, @sHouseBackMode, @dtHandlingChargeDate, @dtMoneyBackDate, @dtSaleControlAuditDate,
		@sSaleControl, @nProjectID, @dlMoneyBackConfirm, @nID);
	UPDATE Contracts SET nActivityStatus = 2, nCancelSign = 1 WHERE nContractID = @nContractID;
	DELETE FROM ProcessEntry WHERE nContractID = @nContractID AND nProductType = 1 AND ISNULL(nCompleteStatus, 0) = 0;
	UPDATE House2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nContractID = @nContractID;
	IF ISNULL(@dlHandlingCharge, 0) > 0
		INSERT INTO ProcessEntry (nContractID, nProductType, sItemName, sDescription, dlMoneyToPay, dlMoneyPayed, dlMoneyPayLeft,
			sCurrencySystemCode, dtFinishTimeLimit, nCompleteStatus, nProjectID, nUserID, nSystemOperateID)
		SELECT @nContractID, 1, N'手续费', @sReason, @dlHandlingCharge, 0, @dlHandlingCharge, c.sCurrencySystemCode,
			ISNULL(@dtHandlingChargeDate, GETDATE()), 0, @nProjectID, @nOperatorID, 0
		FROM Contracts c WHERE c.nContractID = @nContractID;
	UPDATE ProcessEntry SET nProcessID = nProcessEntryID WHERE nContractID = @nContractID AND nProcessID IS NULL;
	UPDATE Houses SET nSaleStatusID = 1, sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 1)
	WHERE nHouseID = @nHouseID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, @sDescription, @nSystemOperateID);
	RETURN @nID;
GO

-- A house's buyer renamed: the event and the rename record are kept, the new contract comes in force
-- with its buyers and takes over the processes of the old one, which goes out of force with the history
-- code nHistoryStatus; the handling charge becomes a process of the new contract. Returns the event's id.
CREATE PROCEDURE sp_Process_nChangeHouseRename
	@sReason nvarchar(4000),
	@dtHandlingChargeDate datetime,
	@dlHandlingCharge decimal(18,4),
	@nNewContractID int,
	@nOldContractID int,
	@sOldCustomerName nvarchar(4000),
	@sNewCustomerName nvarchar(4000),
	@sCurrencySystemCode nvarchar(4000),
	@nNewCustomerID int,
	@nOldCustomerID int,
	@nProjectID int,
	@nHouseEventID int,
	@nHistoryStatus int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int,
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nContractID int,
	@nEventType int,
	@nHouseID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nCustomerID int,
	@nProcessID int,
	@nFinishSatus int
AS
	DECLARE @nID int;
	INSERT INTO HouseEvents (dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nContractID, nSystemOperateID,
		nEventType, nHouseID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID, nProcessID, nFinishSatus)
	VALUES (@dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nContractID, @nSystemOperateID,
		@nEventType, @nHouseID, @sExecutor, @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID, @nProcessID, @nFinishSatus);
	SET @nID = SCOPE_IDENTITY();
	INSERT INTO HouseRenames (sReason, dtHandlingChargeDate, dlHandlingCharge, nNewContractID, nOldContractID, sOldCustomerName,
		sNewCustomerName, sCurrencySystemCode, nNewCustomerID, nOldCustomerID, nProjectID, nHouseEventID)
	VALUES (@sReason, @dtHandlingChargeDate, @dlHandlingCharge, @nNewContractID, @nOldContractID, @sOldCustomerName,
		@sNewCustomerName, @sCurrencySystemCode, @nNewCustomerID, @nOldCustomerID, @nProjectID, @nID);
	UPDATE Contracts SET nActivityStatus = 1 WHERE nContractID = @nNewContractID;
	UPDATE Contracts SET nActivityStatus = 2, nHistoryStatus = @nHistoryStatus WHERE nContractID = @nOldContractID;
	UPDATE House2Customer SET nActivityStatus = 1, dtUpdateTime = GETDATE() WHERE nContractID = @nNewContractID;
	UPDATE House2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nContractID = @nOldContractID;
	IF NOT EXISTS (SELECT * FROM ProcessEntry WHERE nContractID = @nNewContractID AND nProductType = 1)
		UPDATE ProcessEntry SET nContractID = @nNewContractID WHERE nContractID = @nOldContractID AND nProductType = 1;
	IF ISNULL(@dlHandlingCharge, 0) > 0
		INSERT INTO ProcessEntry (nContractID, nProductType, sItemName, sDescription, dlMoneyToPay, dlMoneyPayed, dlMoneyPayLeft,
			sCurrencySystemCode, dtFinishTimeLimit, nCompleteStatus, nProjectID, nUserID, nSystemOperateID)
		VALUES (@nNewContractID, 1, N'手续费', @sReason, @dlHandlingCharge, 0, @dlHandlingCharge, @sCurrencySystemCode,
			ISNULL(@dtHandlingChargeDate, GETDATE()), 0, @nProjectID, @nOperatorID, 0);
	UPDATE ProcessEntry SET nProcessID = nProcessEntryID WHERE nContractID = @nNewContractID AND nProcessID IS NULL;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, @sDescription, @nSystemOperateID);
	RETURN @nID;
GO

-- A contract's price or discount changed: the event and the discount record are kept, the new contract
-- comes in force with its buyers and the processes of its working copy, the old one goes out of force
-- with its open processes; the handling charge becomes a process of the new contract. Returns the event's id.
CREATE PROCEDURE sp_Process_nChangeHouseDiscount
	@nNewContractID int,
	@nHouseEventID int,
	@nOldContractID int,
	@sReason nvarchar(4000),
	@dtHandlingChargeDate datetime,
	@sConfirmByCharge nvarchar(4000),
	@sChargeProcessMind nvarchar(4000),
	@dtChargeConfirmDate datetime,
	@sConfirmByManager nvarchar(4000),
	@sManagerProcessMind nvarchar(4000),
	@dtManagerConfirmDate datetime,
	@sConfirmByFinancialPrincipal nvarchar(4000),
	@sFinancialParincipalProcessMind nvarchar(4000),
	@dtFinancialPrincipalConfirmDate datetime,
	@sConfirmByCompanyLeader nvarchar(4000),
	@sCompanyLeaderProcessMind nvarchar(4000),
	@dtCompanyLeaderConfirmDate datetime,
	@dlMoneyBackConfirm decimal(18,4),
	@dlHandlingCharge decimal(18,4),
	@sProcessMemo nvarchar(4000),
	@nProjectID int,
	@dlOldDiscount decimal(18,4),
	@dlNewDiscount decimal(18,4),
	@dlOldPrices decimal(18,4),
	@dlNewPrices decimal(18,4),
	@sMoneyBackExecutor nvarchar(4000),
	@sCurrencySystemCode nvarchar(4000),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int,
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nContractID int,
	@nEventType int,
	@nHouseID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nCustomerID int,
	@nProcessID int,
	@nFinishSatus int
AS
	DECLARE @nID int;
	INSERT INTO HouseEvents (dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nContractID, nSystemOperateID,
		nEventType, nHouseID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID, nProcessID, nFinishSatus)
	VALUES (@dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nContractID, @nSystemOperateID,
		@nEventType, @nHouseID, @sExecutor, @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID, @nProcessID, @nFinishSatus);
	SET @nID = SCOPE_IDENTITY();
	INSERT INTO HouseDiscounts (nNewContractID, nHouseEventID, nOldContractID, sReason, dtHandlingChargeDate, sConfirmByCharge, sChargeProcessMind,
		dtChargeConfirmDate, sConfirmByManager, sManagerProcessMind, dtManagerConfirmDate, sConfirmByFinancialPrincipal,
		sFinancialParincipalProcessMind, dtFinancialPrincipalConfirmDate, sConfirmByCompanyLeader, sCompanyLeaderProcessMind,
		dtCompanyLeaderConfirmDate, dlMoneyBackConfirm, dlHandlingCharge, sProcessMemo, nProjectID, dlOldDiscount, dlNewDiscount,
		dlOldPrices, dlNewPrices, sMoneyBackExecutor, sCurrencySystemCode)
	VALUES (@nNewContractID, @nID, @nOldContractID, @sReason, @dtHandlingChargeDate, @sConfirmByCharge, @sChargeProcessMind,
		@dtChargeConfirmDate, @sConfirmByManager, @sManagerProcessMind, @dtManagerConfirmDate, @sConfirmByFinancialPrincipal,
		@sFinancialParincipalProcessMind, @dtFinancialPrincipalConfirmDate, @sConfirmByCompanyLeader, @sCompanyLeaderProcessMind,
		@dtCompanyLeaderConfirmDate, @dlMoneyBackConfirm, @dlHandlingCharge, @sProcessMemo, @nProjectID, @dlOldDiscount, @dlNewDiscount,
		@dlOldPrices, @dlNewPrices, @sMoneyBackExecutor, @sCurrencySystemCode);
	UPDATE Contracts SET nActivityStatus = 1 WHERE nContractID = @nNewContractID;
	UPDATE Contracts SET nActivityStatus = 2 WHERE nContractID = @nOldContractID;
	-- the pages make the new contract alone: its buyers are the old contract's
	IF NOT EXISTS (SELECT * FROM House2Customer WHERE nContractID = @nNewContractID)
		INSERT INTO House2Customer (nCustomerID, dtCreateTime, dtUpdateTime, nActivityStatus, nContractID, nHouseID, nProjectID)
		SELECT h.nCustomerID, GETDATE(), GETDATE(), 1, @nNewContractID, c.nHouseID, h.nProjectID
		FROM House2Customer h, Contracts c WHERE h.nContractID = @nOldContractID AND c.nContractID = @nNewContractID;
	UPDATE House2Customer SET nActivityStatus = 1, dtUpdateTime = GETDATE() WHERE nContractID = @nNewContractID;
	UPDATE House2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nContractID = @nOldContractID;
	DELETE FROM ProcessEntry WHERE nContractID = @nOldContractID AND nProductType = 1 AND ISNULL(nCompleteStatus, 0) = 0;
	IF NOT EXISTS (SELECT * FROM ProcessEntry WHERE nContractID = @nNewContractID AND nProductType = 1)
		INSERT INTO ProcessEntry (dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
			dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
			nContractID, nCompleteStatus, nUserID, nProjectID)
		SELECT dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
			dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
			nContractID, nCompleteStatus, @nOperatorID, @nProjectID
		FROM SaleProcessTemplate WHERE nContractID = @nNewContractID AND ISNULL(nProductType, 1) = 1;
	IF ISNULL(@dlHandlingCharge, 0) > 0
		INSERT INTO ProcessEntry (nContractID, nProductType, sItemName, sDescription, dlMoneyToPay, dlMoneyPayed, dlMoneyPayLeft,
			sCurrencySystemCode, dtFinishTimeLimit, nCompleteStatus, nProjectID, nUserID, nSystemOperateID)
		VALUES (@nNewContractID, 1, N'手续费', @sReason, @dlHandlingCharge, 0, @dlHandlingCharge, @sCurrencySystemCode,
			ISNULL(@dtHandlingChargeDate, GETDATE()), 0, @nProjectID, @nOperatorID, 0);
	UPDATE ProcessEntry SET nProcessID = nProcessEntryID WHERE nContractID = @nNewContractID AND nProcessID IS NULL;
	-- a step without money that the old contract finished (the subscription, the contract) stays finished, and the
	-- house takes the status of the furthest one
	UPDATE ProcessEntry SET nCompleteStatus = 1, dtFinishTime = (SELECT MAX(o.dtFinishTime) FROM ProcessEntry o
		WHERE o.nContractID = @nOldContractID AND o.nSystemOperateID = ProcessEntry.nSystemOperateID AND o.nCompleteStatus = 1)
	WHERE nContractID = @nNewContractID AND ISNULL(nCompleteStatus, 0) = 0 AND ISNULL(dlMoneyToPay, 0) = 0 AND EXISTS (SELECT * FROM ProcessEntry o
		WHERE o.nContractID = @nOldContractID AND o.nSystemOperateID = ProcessEntry.nSystemOperateID AND o.nCompleteStatus = 1);
	EXEC sp_Houses_nModifyStatusByContract @nNewContractID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, @sDescription, @nSystemOperateID);
	RETURN @nID;
GO

-- A buyer changes to another house: as nChangeHouseDiscount with the change record; the old house is
-- for sale again (status 1).
CREATE PROCEDURE sp_Process_nHouseChange
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nContractID int,
	@nSystemOperateID int,
	@nEventType int,
	@nHouseID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nProjectID int,
	@nCustomerID int,
	@nProcessID int,
	@nFinishSatus int,
	@nOldContractID int,
	@nHouseEventID int,
	@nNewContractID int,
	@nNewHouseID int,
	@sReason nvarchar(4000),
	@sConfirmByCharge nvarchar(4000),
	@sChargeProcessMind nvarchar(4000),
	@dtChargeConfirmDate datetime,
	@sConfirmByManager nvarchar(4000),
	@sManagerProcessMind nvarchar(4000),
	@dtManagerConfirmDate datetime,
	@sConfirmByFinancialPrincipal nvarchar(4000),
	@sFinancialParincipalProcessMind nvarchar(4000),
	@dtFinancialPrincipalConfirmDate datetime,
	@sConfirmByProjectPrincipal nvarchar(4000),
	@sProjectPrincipalProcessMind nvarchar(4000),
	@dtProjectPrincipalConfirmDate datetime,
	@sConfirmByLawDepartmentPrincipal nvarchar(4000),
	@sLawDepartmentConfirmProcessMind nvarchar(4000),
	@dtLawDepartmentConfirmDate datetime,
	@sConfirmByCompanyLeader nvarchar(4000),
	@sCompanyLeaderProcessMind nvarchar(4000),
	@dtCompanyLeaderConfirmDate datetime,
	@dlMoneyBackConfirm decimal(18,4),
	@dlHandlingCharge decimal(18,4),
	@dlOldDiscount decimal(18,4),
	@dlNewDiscount decimal(18,4),
	@dlOldPrices decimal(18,4),
	@dlNewPrices decimal(18,4),
	@sMoneyBackExecutor nvarchar(4000),
	@sCurrencySystemCode nvarchar(4000),
	@dtHandlingChargeDate datetime,
	@nOldHouseID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int
AS
	DECLARE @nID int;
	INSERT INTO HouseEvents (dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nContractID, nSystemOperateID,
		nEventType, nHouseID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID, nProcessID, nFinishSatus)
	VALUES (@dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nContractID, @nSystemOperateID,
		@nEventType, @nHouseID, @sExecutor, @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID, @nProcessID, @nFinishSatus);
	SET @nID = SCOPE_IDENTITY();
	INSERT INTO HouseChanges (nOldContractID, nHouseEventID, nNewContractID, nNewHouseID, sReason, dtApplyDate, sConfirmByCharge,
		sChargeProcessMind, dtChargeConfirmDate, sConfirmByManager, sManagerProcessMind, dtManagerConfirmDate, sConfirmByFinancialPrincipal,
		sFinancialParincipalProcessMind, dtFinancialPrincipalConfirmDate, sConfirmByProjectPrincipal, sProjectPrincipalProcessMind,
		dtProjectPrincipalConfirmDate, sConfirmByLawDepartmentPrincipal, sLawDepartmentConfirmProcessMind, dtLawDepartmentConfirmDate,
		sConfirmByCompanyLeader, sCompanyLeaderProcessMind, dtCompanyLeaderConfirmDate, dlMoneyBackConfirm, dlHandlingCharge, nProjectID,
		dlOldDiscount, dlNewDiscount, dlOldPrices, dlNewPrices, sMoneyBackExecutor, sCurrencySystemCode, dtHandlingChargeDate, nOldHouseID)
	VALUES (@nOldContractID, @nID, @nNewContractID, @nNewHouseID, @sReason, @dtApplyDate, @sConfirmByCharge,
		@sChargeProcessMind, @dtChargeConfirmDate, @sConfirmByManager, @sManagerProcessMind, @dtManagerConfirmDate, @sConfirmByFinancialPrincipal,
		@sFinancialParincipalProcessMind, @dtFinancialPrincipalConfirmDate, @sConfirmByProjectPrincipal, @sProjectPrincipalProcessMind,
		@dtProjectPrincipalConfirmDate, @sConfirmByLawDepartmentPrincipal, @sLawDepartmentConfirmProcessMind, @dtLawDepartmentConfirmDate,
		@sConfirmByCompanyLeader, @sCompanyLeaderProcessMind, @dtCompanyLeaderConfirmDate, @dlMoneyBackConfirm, @dlHandlingCharge, @nProjectID,
		@dlOldDiscount, @dlNewDiscount, @dlOldPrices, @dlNewPrices, @sMoneyBackExecutor, @sCurrencySystemCode, @dtHandlingChargeDate, @nOldHouseID);
	UPDATE Contracts SET nActivityStatus = 1 WHERE nContractID = @nNewContractID;
	UPDATE Contracts SET nActivityStatus = 2 WHERE nContractID = @nOldContractID;
	-- the pages make the new contract alone: its buyers are the old contract's
	IF NOT EXISTS (SELECT * FROM House2Customer WHERE nContractID = @nNewContractID)
		INSERT INTO House2Customer (nCustomerID, dtCreateTime, dtUpdateTime, nActivityStatus, nContractID, nHouseID, nProjectID)
		SELECT h.nCustomerID, GETDATE(), GETDATE(), 1, @nNewContractID, c.nHouseID, h.nProjectID
		FROM House2Customer h, Contracts c WHERE h.nContractID = @nOldContractID AND c.nContractID = @nNewContractID;
	UPDATE House2Customer SET nActivityStatus = 1, dtUpdateTime = GETDATE() WHERE nContractID = @nNewContractID;
	UPDATE House2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nContractID = @nOldContractID;
	DELETE FROM ProcessEntry WHERE nContractID = @nOldContractID AND nProductType = 1 AND ISNULL(nCompleteStatus, 0) = 0;
	IF NOT EXISTS (SELECT * FROM ProcessEntry WHERE nContractID = @nNewContractID AND nProductType = 1)
		INSERT INTO ProcessEntry (dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
			dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
			nContractID, nCompleteStatus, nUserID, nProjectID)
		SELECT dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
			dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
			nContractID, nCompleteStatus, @nOperatorID, @nProjectID
		FROM SaleProcessTemplate WHERE nContractID = @nNewContractID AND ISNULL(nProductType, 1) = 1;
	IF ISNULL(@dlHandlingCharge, 0) > 0
		INSERT INTO ProcessEntry (nContractID, nProductType, sItemName, sDescription, dlMoneyToPay, dlMoneyPayed, dlMoneyPayLeft,
			sCurrencySystemCode, dtFinishTimeLimit, nCompleteStatus, nProjectID, nUserID, nSystemOperateID)
		VALUES (@nNewContractID, 1, N'手续费', @sReason, @dlHandlingCharge, 0, @dlHandlingCharge, @sCurrencySystemCode,
			ISNULL(@dtHandlingChargeDate, GETDATE()), 0, @nProjectID, @nOperatorID, 0);
	UPDATE ProcessEntry SET nProcessID = nProcessEntryID WHERE nContractID = @nNewContractID AND nProcessID IS NULL;
	-- a step without money that the old contract finished (the subscription, the contract) stays finished, and the
	-- house takes the status of the furthest one
	UPDATE ProcessEntry SET nCompleteStatus = 1, dtFinishTime = (SELECT MAX(o.dtFinishTime) FROM ProcessEntry o
		WHERE o.nContractID = @nOldContractID AND o.nSystemOperateID = ProcessEntry.nSystemOperateID AND o.nCompleteStatus = 1)
	WHERE nContractID = @nNewContractID AND ISNULL(nCompleteStatus, 0) = 0 AND ISNULL(dlMoneyToPay, 0) = 0 AND EXISTS (SELECT * FROM ProcessEntry o
		WHERE o.nContractID = @nOldContractID AND o.nSystemOperateID = ProcessEntry.nSystemOperateID AND o.nCompleteStatus = 1);
	EXEC sp_Houses_nModifyStatusByContract @nNewContractID;
	IF @nOldHouseID <> @nNewHouseID
		UPDATE Houses SET nSaleStatusID = 1, sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 1)
		WHERE nHouseID = @nOldHouseID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, @sDescription, @nSystemOperateID);
	RETURN @nID;
GO

-- ---------- ParkingProcessMng ----------

-- Cancels the sale of a parking place: the parking contract is out of force with its open processes and
-- buyers, the place is for sale again (status 1).
CREATE PROCEDURE sp_ParkingProcess_nSpecialParkingCancel
	@nParkingID int,
	@nParkingContractID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @n int;
	UPDATE ParkingContracts SET nActivityStatus = 2 WHERE nParkingContractID = @nParkingContractID;
	SET @n = @@ROWCOUNT;
	IF @n = 0
		RETURN 0;
	DELETE FROM ProcessEntry WHERE nContractID = @nParkingContractID AND nProductType = 2 AND ISNULL(nCompleteStatus, 0) = 0;
	UPDATE Parking2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nParkingContractID = @nParkingContractID;
	UPDATE Parkings SET nSaleStatusID = 1, sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 1)
	WHERE nParkingID = @nParkingID;
	INSERT INTO ParkingEvents (nParkingContractID, dtApplyDate, dtHappenDateTime, nParkingID, sExecutor, sDescription, nProjectID)
	VALUES (@nParkingContractID, GETDATE(), GETDATE(), @nParkingID, @sUserName, N'特殊撤销', @nProjectID);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, N'特殊撤销车位合同 ' + CAST(@nParkingContractID AS nvarchar(20)), @nSystemOperateID);
	RETURN @n;
GO

-- A parking place given back: the give-back record and the event are kept, the contract goes out of
-- force with its open processes and buyers, its handling charge (if any) becomes a process, the place is
-- for sale again (status 1). Returns the event's id.
CREATE PROCEDURE sp_ParkingProcess_nParkingBack
	@nParkingContractID int,
	@dtHandlingChargeDate datetime,
	@sReason nvarchar(4000),
	@sSaleControl nvarchar(4000),
	@dtSaleControlCheckDate datetime,
	@sSaleControlOpinion nvarchar(4000),
	@sSaleManage nvarchar(4000),
	@dtSaleManageCheckDate datetime,
	@sSaleManageOpinion nvarchar(4000),
	@sMoneyBackConfirmBy nvarchar(4000),
	@dtMoneyBackConfirmDate datetime,
	@sMoneyBackOpinion nvarchar(4000),
	@sLeader nvarchar(4000),
	@dtLeaderCheckDate datetime,
	@sLeaderOpinion nvarchar(4000),
	@dlDiscountMoney decimal(18,4),
	@dlTotalMoneyBack decimal(18,4),
	@dlHandlingCharge decimal(18,4),
	@sBackParkingType nvarchar(4000),
	@sCurrencySystemCode nvarchar(4000),
	@dlMoneyBackConfirm decimal(18,4),
	@dlMoneyPayed decimal(18,4),
	@nProjectID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int,
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nEventType int,
	@nParkingID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nCustomerID int,
	@nParkingEventID int
AS
	DECLARE @nID int;
	INSERT INTO ParkingBacks (nParkingContractID, dtHandlingChargeDate, sReason, sSaleControl, dtSaleControlCheckDate, sSaleControlOpinion,
		sSaleManage, dtSaleManageCheckDate, sSaleManageOpinion, sMoneyBackConfirmBy, dtMoneyBackConfirmDate, sMoneyBackOpinion, sLeader,
		dtLeaderCheckDate, sLeaderOpinion, dlDiscountMoney, dlTotalMoneyBack, dlHandlingCharge, sBackParkingType, sCurrencySystemCode,
		dlMoneyBackConfirm, dlMoneyPayed, nProjectID)
	VALUES (@nParkingContractID, @dtHandlingChargeDate, @sReason, @sSaleControl, @dtSaleControlCheckDate, @sSaleControlOpinion,
		@sSaleManage, @dtSaleManageCheckDate, @sSaleManageOpinion, @sMoneyBackConfirmBy, @dtMoneyBackConfirmDate, @sMoneyBackOpinion, @sLeader,
		@dtLeaderCheckDate, @sLeaderOpinion, @dlDiscountMoney, @dlTotalMoneyBack, @dlHandlingCharge, @sBackParkingType, @sCurrencySystemCode,
		@dlMoneyBackConfirm, @dlMoneyPayed, @nProjectID);
	INSERT INTO ParkingEvents (nParkingContractID, dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nEventType,
		nParkingID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID)
	VALUES (@nParkingContractID, @dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nEventType,
		@nParkingID, @sExecutor, @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID);
	SET @nID = SCOPE_IDENTITY();
	UPDATE ParkingBacks SET nParkingEventID = @nID WHERE nParkingBackID = (SELECT MAX(nParkingBackID) FROM ParkingBacks WHERE nParkingContractID = @nParkingContractID);
	UPDATE ParkingContracts SET nActivityStatus = 2 WHERE nParkingContractID = @nParkingContractID;
	DELETE FROM ProcessEntry WHERE nContractID = @nParkingContractID AND nProductType = 2 AND ISNULL(nCompleteStatus, 0) = 0;
	UPDATE Parking2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nParkingContractID = @nParkingContractID;
	IF ISNULL(@dlHandlingCharge, 0) > 0
		INSERT INTO ProcessEntry (nContractID, nProductType, sItemName, sDescription, dlMoneyToPay, dlMoneyPayed, dlMoneyPayLeft,
			sCurrencySystemCode, dtFinishTimeLimit, nCompleteStatus, nProjectID, nUserID, nSystemOperateID)
		VALUES (@nParkingContractID, 2, N'手续费', @sReason, @dlHandlingCharge, 0, @dlHandlingCharge, @sCurrencySystemCode,
			ISNULL(@dtHandlingChargeDate, GETDATE()), 0, @nProjectID, @nOperatorID, 0);
	UPDATE ProcessEntry SET nProcessID = nProcessEntryID WHERE nContractID = @nParkingContractID AND nProcessID IS NULL;
	UPDATE Parkings SET nSaleStatusID = 1, sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 1)
	WHERE nParkingID = (SELECT nParkingID FROM ParkingContracts WHERE nParkingContractID = @nParkingContractID);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, @sDescription, @nSystemOperateID);
	RETURN @nID;
GO

-- A parking place's buyer renamed: the rename record and the event are kept, the new parking contract
-- comes in force with its buyers and takes over the processes of the old one, which goes out of force;
-- the handling charge becomes a process of the new contract. Returns the event's id.
CREATE PROCEDURE sp_ParkingProcess_nParkingChangeHolder
	@nOldParkingContractID int,
	@nParkingEventID int,
	@nNewParkingContractID int,
	@sReason nvarchar(4000),
	@dtHandlingChargeDate datetime,
	@dlHandlingCharge decimal(18,4),
	@sOldCustomerName nvarchar(4000),
	@sNewCustomerName nvarchar(4000),
	@sCurrencySystemCode nvarchar(4000),
	@nNewCustomerID int,
	@nOldCustomerID int,
	@nProjectID int,
	@nParkingContractID int,
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nEventType int,
	@nParkingID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nCustomerID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @nID int;
	INSERT INTO ParkingEvents (nParkingContractID, dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nEventType,
		nParkingID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID)
	VALUES (@nParkingContractID, @dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nEventType,
		@nParkingID, @sExecutor, @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID);
	SET @nID = SCOPE_IDENTITY();
	INSERT INTO ParkingRenames (nOldParkingContractID, nParkingEventID, nNewParkingContractID, sReason, dtHandlingChargeDate, dlHandlingCharge,
		sOldCustomerName, sNewCustomerName, sCurrencySystemCode, nNewCustomerID, nOldCustomerID, nProjectID)
	VALUES (@nOldParkingContractID, @nID, @nNewParkingContractID, @sReason, @dtHandlingChargeDate, @dlHandlingCharge,
		@sOldCustomerName, @sNewCustomerName, @sCurrencySystemCode, @nNewCustomerID, @nOldCustomerID, @nProjectID);
	UPDATE ParkingContracts SET nActivityStatus = 1 WHERE nParkingContractID = @nNewParkingContractID;
	UPDATE ParkingContracts SET nActivityStatus = 2 WHERE nParkingContractID = @nOldParkingContractID;
	UPDATE Parking2Customer SET nActivityStatus = 1, dtUpdateTime = GETDATE() WHERE nParkingContractID = @nNewParkingContractID;
	UPDATE Parking2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nParkingContractID = @nOldParkingContractID;
	IF NOT EXISTS (SELECT * FROM ProcessEntry WHERE nContractID = @nNewParkingContractID AND nProductType = 2)
		UPDATE ProcessEntry SET nContractID = @nNewParkingContractID WHERE nContractID = @nOldParkingContractID AND nProductType = 2;
	IF ISNULL(@dlHandlingCharge, 0) > 0
		INSERT INTO ProcessEntry (nContractID, nProductType, sItemName, sDescription, dlMoneyToPay, dlMoneyPayed, dlMoneyPayLeft,
			sCurrencySystemCode, dtFinishTimeLimit, nCompleteStatus, nProjectID, nUserID, nSystemOperateID)
		VALUES (@nNewParkingContractID, 2, N'手续费', @sReason, @dlHandlingCharge, 0, @dlHandlingCharge, @sCurrencySystemCode,
			ISNULL(@dtHandlingChargeDate, GETDATE()), 0, @nProjectID, @nOperatorID, 0);
	UPDATE ProcessEntry SET nProcessID = nProcessEntryID WHERE nContractID = @nNewParkingContractID AND nProcessID IS NULL;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, @sDescription, @nSystemOperateID);
	RETURN @nID;
GO

-- A parking's discount or place change puts the new contract in force in the old one's stead: the new contract
-- valid with the old one's buyers, the old one out of force with its open processes, the processes of the new one's
-- working copy, the handling charge as its process 手续费 and the finished steps without money; the parking takes
-- the new contract's status.
CREATE PROCEDURE sp_ParkingProcess_nPutNewContractInForce
	@nOldParkingContractID int,
	@nNewParkingContractID int,
	@nProjectID int,
	@nOperatorID int,
	@dlHandlingCharge decimal(18,4),
	@sReason nvarchar(4000),
	@sCurrencySystemCode nvarchar(4000),
	@dtHandlingChargeDate datetime
AS
	UPDATE ParkingContracts SET nActivityStatus = 1 WHERE nParkingContractID = @nNewParkingContractID;
	UPDATE ParkingContracts SET nActivityStatus = 2 WHERE nParkingContractID = @nOldParkingContractID;
	-- the pages make the new contract alone: its buyers are the old contract's
	IF NOT EXISTS (SELECT * FROM Parking2Customer WHERE nParkingContractID = @nNewParkingContractID)
		INSERT INTO Parking2Customer (nCustomerID, dtCreateTime, dtUpdateTime, nActivityStatus, nParkingContractID, nParkingID, nProjectID)
		SELECT p.nCustomerID, GETDATE(), GETDATE(), 1, @nNewParkingContractID, c.nParkingID, p.nProjectID
		FROM Parking2Customer p, ParkingContracts c WHERE p.nParkingContractID = @nOldParkingContractID AND c.nParkingContractID = @nNewParkingContractID;
	UPDATE Parking2Customer SET nActivityStatus = 1, dtUpdateTime = GETDATE() WHERE nParkingContractID = @nNewParkingContractID;
	UPDATE Parking2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nParkingContractID = @nOldParkingContractID;
	DELETE FROM ProcessEntry WHERE nContractID = @nOldParkingContractID AND nProductType = 2 AND ISNULL(nCompleteStatus, 0) = 0;
	IF NOT EXISTS (SELECT * FROM ProcessEntry WHERE nContractID = @nNewParkingContractID AND nProductType = 2)
		INSERT INTO ProcessEntry (dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
			dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
			nContractID, nCompleteStatus, nUserID, nProjectID)
		SELECT dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
			dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, 2,
			nContractID, nCompleteStatus, @nOperatorID, @nProjectID
		FROM SaleProcessTemplate WHERE nContractID = @nNewParkingContractID AND nProductType = 2;
	IF ISNULL(@dlHandlingCharge, 0) > 0
		INSERT INTO ProcessEntry (nContractID, nProductType, sItemName, sDescription, dlMoneyToPay, dlMoneyPayed, dlMoneyPayLeft,
			sCurrencySystemCode, dtFinishTimeLimit, nCompleteStatus, nProjectID, nUserID, nSystemOperateID)
		VALUES (@nNewParkingContractID, 2, N'手续费', @sReason, @dlHandlingCharge, 0, @dlHandlingCharge, @sCurrencySystemCode,
			ISNULL(@dtHandlingChargeDate, GETDATE()), 0, @nProjectID, @nOperatorID, 0);
	UPDATE ProcessEntry SET nProcessID = nProcessEntryID WHERE nContractID = @nNewParkingContractID AND nProcessID IS NULL;
	-- a step without money that the old contract finished stays finished, and the parking takes the status of the furthest one
	UPDATE ProcessEntry SET nCompleteStatus = 1, dtFinishTime = (SELECT MAX(o.dtFinishTime) FROM ProcessEntry o
		WHERE o.nContractID = @nOldParkingContractID AND o.nSystemOperateID = ProcessEntry.nSystemOperateID AND o.nCompleteStatus = 1)
	WHERE nContractID = @nNewParkingContractID AND nProductType = 2 AND ISNULL(nCompleteStatus, 0) = 0 AND ISNULL(dlMoneyToPay, 0) = 0
		AND EXISTS (SELECT * FROM ProcessEntry o WHERE o.nContractID = @nOldParkingContractID AND o.nSystemOperateID = ProcessEntry.nSystemOperateID
		AND o.nCompleteStatus = 1);
	EXEC sp_Parkings_nModifyParkingStatusbyContract @nNewParkingContractID;
GO

-- A parking contract's price or discount changed: the discount record and the event are kept, the new
-- contract comes in force with the old one's buyers (the page makes it alone), the processes of its working
-- copy and the finished steps without money, the old one goes out of force with its open processes; the
-- handling charge becomes a process of the new contract, the parking takes its status. Returns the event's id.
CREATE PROCEDURE sp_ParkingProcess_nParkingChangeDiscount
	@nOldParkingContractID int,
	@sReason nvarchar(4000),
	@dtHandlingChargeDate datetime,
	@sConfirmByCharge nvarchar(4000),
	@sChargeProcessMind nvarchar(4000),
	@dtChargeConfirmDate datetime,
	@sConfirmByManager nvarchar(4000),
	@sManagerProcessMind nvarchar(4000),
	@dtManagerConfirmDate datetime,
	@sConfirmByFinancialPrincipal nvarchar(4000),
	@sFinancialParincipalProcessMind nvarchar(4000),
	@dtFinancialPrincipalConfirmDate datetime,
	@sConfirmByCompanyLeader nvarchar(4000),
	@sCompanyLeaderProcessMind nvarchar(4000),
	@dtCompanyLeaderConfirmDate datetime,
	@dlMoneyBackConfirm decimal(18,4),
	@dlHandlingCharge decimal(18,4),
	@nNewParkingContractID int,
	@nProjectID int,
	@dlOldDiscount decimal(18,4),
	@dlNewDiscount decimal(18,4),
	@dlOldPrices decimal(18,4),
	@dlNewPrices decimal(18,4),
	@sMoneyBackExecutor nvarchar(4000),
	@sCurrencySystemCode nvarchar(4000),
	@nParkingContractID int,
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nEventType int,
	@nParkingID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nCustomerID int,
	@nParkingEventID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @nID int;
	INSERT INTO ParkingEvents (nParkingContractID, dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nEventType,
		nParkingID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID)
	VALUES (@nParkingContractID, @dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nEventType,
		@nParkingID, @sExecutor, @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID);
	SET @nID = SCOPE_IDENTITY();
	INSERT INTO ParkingDiscounts (nOldParkingContractID, sReason, dtHandlingChargeDate, sConfirmByCharge, sChargeProcessMind, dtChargeConfirmDate,
		sConfirmByManager, sManagerProcessMind, dtManagerConfirmDate, sConfirmByFinancialPrincipal, sFinancialParincipalProcessMind,
		dtFinancialPrincipalConfirmDate, sConfirmByCompanyLeader, sCompanyLeaderProcessMind, dtCompanyLeaderConfirmDate, dlMoneyBackConfirm,
		dlHandlingCharge, nNewParkingContractID, nProjectID, dlOldDiscount, dlNewDiscount, dlOldPrices, dlNewPrices, sMoneyBackExecutor,
		sCurrencySystemCode)
	VALUES (@nOldParkingContractID, @sReason, @dtHandlingChargeDate, @sConfirmByCharge, @sChargeProcessMind, @dtChargeConfirmDate,
		@sConfirmByManager, @sManagerProcessMind, @dtManagerConfirmDate, @sConfirmByFinancialPrincipal, @sFinancialParincipalProcessMind,
		@dtFinancialPrincipalConfirmDate, @sConfirmByCompanyLeader, @sCompanyLeaderProcessMind, @dtCompanyLeaderConfirmDate, @dlMoneyBackConfirm,
		@dlHandlingCharge, @nNewParkingContractID, @nProjectID, @dlOldDiscount, @dlNewDiscount, @dlOldPrices, @dlNewPrices, @sMoneyBackExecutor,
		@sCurrencySystemCode);
	EXEC sp_ParkingProcess_nPutNewContractInForce @nOldParkingContractID, @nNewParkingContractID, @nProjectID, @nOperatorID,
		@dlHandlingCharge, @sReason, @sCurrencySystemCode, @dtHandlingChargeDate;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, @sDescription, @nSystemOperateID);
	RETURN @nID;
GO

-- Makes the working copy of a new parking contract's processes from its payment template, as
-- nCreateProcessTemplate does for a house (nJoinHouseContract: whether, or with which house contract,
-- the place is sold; its processes are the parking contract's either way). Returns the mortgage money.
CREATE PROCEDURE sp_ParkingProcess_nCreateParkingProcessTemplate
	@dlHavePaidMoney int,
	@dlPayMoney decimal(18,4),
	@nPaymentTemplateID int,
	@sCurrencySystem nvarchar(4000),
	@nParkingContractID int,
	@nJoinHouseContract int,
	@Today datetime,
	@nPercent decimal(18,4)
AS
	DECLARE @dlMortgage decimal(18,4), @nPrecision int;
	SELECT @nPrecision = ISNULL(MAX(nMoneyPrecision), 2) FROM PaymentTemplate WHERE nTemplateID = @nPaymentTemplateID;
	SET @dlMortgage = ROUND((ISNULL(@dlPayMoney, 0) - ISNULL(@dlHavePaidMoney, 0)) * ISNULL(@nPercent, 0), @nPrecision, 1);
	DELETE FROM SaleProcessTemplate WHERE nContractID = @nParkingContractID AND nProductType = 2;
	INSERT INTO SaleProcessTemplate (dlMoneyToPay, sCurrencySystemCode, nPaymentTypeItem, nPrefixProcess, dlMoneyPayed, dlMoneyPayLeft,
		dtFinishTimeLimit, sProcessOrder, sDescription, sItemName, nPaymentType, nSystemOperateID, nHouseStatus, nProductType,
		nContractID, nCompleteStatus)
	SELECT m.dlMoney, @sCurrencySystem, t.nPaymentHouseType, CASE WHEN t.nStartType = 1 THEN t.nStartID ELSE 0 END, 0, m.dlMoney,
		CASE WHEN t.nTimeIntervalUnit = 2 THEN DATEADD(month, ISNULL(t.nTimeInterval, 0), ISNULL(t.dtStartTime, @Today))
			ELSE DATEADD(day, ISNULL(t.nTimeInterval, 0), ISNULL(t.dtStartTime, @Today)) END,
		CAST(ISNULL(t.nItemOrder, 0) AS nvarchar(20)), t.sDescription, t.sItemName, t.nPaymentType, t.nSystemOperateID, t.nHouseStatus,
		2, @nParkingContractID, 0
	FROM PaymentListTemplate t
		CROSS APPLY (SELECT CASE WHEN t.nSystemOperateID = 9 THEN @dlMortgage
			WHEN ISNULL(t.dlPaymentMoney, 0) <> 0 THEN t.dlPaymentMoney
			ELSE ROUND(ISNULL(@dlPayMoney, 0) * ISNULL(t.dlPaymentRatio, 0), @nPrecision) END
			+ ISNULL(t.dlAdjustSpecially, 0) AS dlMoney) m
	WHERE t.nTemplateID = @nPaymentTemplateID
	ORDER BY t.nItemOrder;
	UPDATE SaleProcessTemplate SET nProcessID = nSaleProcessTemplateID WHERE nContractID = @nParkingContractID AND nProductType = 2;
	SELECT @dlMortgage;
GO

-- Puts a parking contract in force (nActivityStatus 1) with its buyers; the one it replaces
-- (nOldParkingContractID, 0 none) goes out of force (2).
CREATE PROCEDURE sp_ParkingProcess_nAdjustParkingContractValid
	@ParkingContractID int,
	@nOldParkingContractID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @n int;
	UPDATE ParkingContracts SET nActivityStatus = 1 WHERE nParkingContractID = @ParkingContractID;
	SET @n = @@ROWCOUNT;
	UPDATE Parking2Customer SET nActivityStatus = 1, dtUpdateTime = GETDATE() WHERE nParkingContractID = @ParkingContractID;
	IF @nOldParkingContractID > 0
	BEGIN
		UPDATE ParkingContracts SET nActivityStatus = 2 WHERE nParkingContractID = @nOldParkingContractID;
		UPDATE Parking2Customer SET nActivityStatus = 0, dtUpdateTime = GETDATE() WHERE nParkingContractID = @nOldParkingContractID;
	END
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, N'车位合同生效 ' + CAST(@ParkingContractID AS nvarchar(20)), @nSystemOperateID);
	RETURN @n;
GO

-- Records the event of a parking subscription. Returns the event's id.
CREATE PROCEDURE sp_ParkingProcess_nParkingSubscribe
	@nParkingContractID int,
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nEventType int,
	@nParkingID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nProjectID int,
	@nCustomerID int,
	@nParkingEventID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @nID int;
	INSERT INTO ParkingEvents (nParkingContractID, dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nEventType,
		nParkingID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID)
	VALUES (@nParkingContractID, @dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nEventType,
		@nParkingID, ISNULL(@sExecutor, @sUserName), @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID);
	SET @nID = SCOPE_IDENTITY();
	-- the subscription (event 1) finishes the contract's subscription step (operation 3), as a house's does, and the
	-- parking takes its status
	IF @nEventType = 1
	BEGIN
		UPDATE ProcessEntry SET nCompleteStatus = 1, dtFinishTime = ISNULL(@dtHappenDateTime, GETDATE())
		WHERE nContractID = @nParkingContractID AND nProductType = 2 AND nSystemOperateID = 3 AND ISNULL(nCompleteStatus, 0) = 0;
		EXEC sp_Parkings_nModifyParkingStatusbyContract @nParkingContractID;
	END
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, ISNULL(@sDescription, N'认购车位'), @nSystemOperateID);
	RETURN @nID;
GO

-- A buyer changes to another parking place: as nParkingChangeDiscount with the change record; the old
-- place is for sale again (status 1).
CREATE PROCEDURE sp_ParkingProcess_nParkingChange
	@nOldParkingContractID int,
	@nParkingEventID int,
	@nNewParkingID int,
	@nNewParkingContractID int,
	@sReason nvarchar(4000),
	@dtHandlingChargeDate datetime,
	@sSaleControl nvarchar(4000),
	@sSaleControlOpinion nvarchar(4000),
	@dtSaleControlCheckDate datetime,
	@sSaleManage nvarchar(4000),
	@sSaleManageOpinion nvarchar(4000),
	@dtSaleManageCheckDate datetime,
	@sMoneyBackConfirmBy nvarchar(4000),
	@sMoneyBackConfirmMind nvarchar(4000),
	@dtMoneyBackConfirmDate datetime,
	@sLeader nvarchar(4000),
	@sLeaderOpinion nvarchar(4000),
	@dtLeaderCheckDate datetime,
	@dlMoneyBackConfirm decimal(18,4),
	@dlHandlingCharge decimal(18,4),
	@nProjectID int,
	@dlOldDiscount decimal(18,4),
	@dlNewDiscount decimal(18,4),
	@dlOldPrices decimal(18,4),
	@dlNewPrices decimal(18,4),
	@sMoneyBackExecutor nvarchar(4000),
	@sCurrencySystemCode nvarchar(4000),
	@nParkingContractID int,
	@dtApplyDate datetime,
	@dtCheckDate datetime,
	@dtConfirmDate datetime,
	@dtFinanceCheckDate datetime,
	@dtHappenDateTime datetime,
	@nEventType int,
	@nParkingID int,
	@sExecutor nvarchar(4000),
	@sFinanceChecker nvarchar(4000),
	@sRemark nvarchar(4000),
	@sDescription nvarchar(4000),
	@nCustomerID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	DECLARE @nID int, @nOldParkingID int;
	INSERT INTO ParkingEvents (nParkingContractID, dtApplyDate, dtCheckDate, dtConfirmDate, dtFinanceCheckDate, dtHappenDateTime, nEventType,
		nParkingID, sExecutor, sFinanceChecker, sRemark, sDescription, nProjectID, nCustomerID)
	VALUES (@nParkingContractID, @dtApplyDate, @dtCheckDate, @dtConfirmDate, @dtFinanceCheckDate, @dtHappenDateTime, @nEventType,
		@nParkingID, @sExecutor, @sFinanceChecker, @sRemark, @sDescription, @nProjectID, @nCustomerID);
	SET @nID = SCOPE_IDENTITY();
	INSERT INTO ParkingChanges (nOldParkingContractID, nParkingEventID, nNewParkingID, nNewParkingContractID, sReason, dtHandlingChargeDate,
		sSaleControl, sSaleControlOpinion, dtSaleControlCheckDate, sSaleManage, sSaleManageOpinion, dtSaleManageCheckDate, sMoneyBackConfirmBy,
		sMoneyBackConfirmMind, dtMoneyBackConfirmDate, sLeader, sLeaderOpinion, dtLeaderCheckDate, dlMoneyBackConfirm, dlHandlingCharge,
		nProjectID, dlOldDiscount, dlNewDiscount, dlOldPrices, dlNewPrices, sMoneyBackExecutor, sCurrencySystemCode)
	VALUES (@nOldParkingContractID, @nID, @nNewParkingID, @nNewParkingContractID, @sReason, @dtHandlingChargeDate,
		@sSaleControl, @sSaleControlOpinion, @dtSaleControlCheckDate, @sSaleManage, @sSaleManageOpinion, @dtSaleManageCheckDate, @sMoneyBackConfirmBy,
		@sMoneyBackConfirmMind, @dtMoneyBackConfirmDate, @sLeader, @sLeaderOpinion, @dtLeaderCheckDate, @dlMoneyBackConfirm, @dlHandlingCharge,
		@nProjectID, @dlOldDiscount, @dlNewDiscount, @dlOldPrices, @dlNewPrices, @sMoneyBackExecutor, @sCurrencySystemCode);
	SELECT @nOldParkingID = nParkingID FROM ParkingContracts WHERE nParkingContractID = @nOldParkingContractID;
	EXEC sp_ParkingProcess_nPutNewContractInForce @nOldParkingContractID, @nNewParkingContractID, @nProjectID, @nOperatorID,
		@dlHandlingCharge, @sReason, @sCurrencySystemCode, @dtHandlingChargeDate;
	IF @nOldParkingID <> @nNewParkingID
		UPDATE Parkings SET nSaleStatusID = 1, sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 1)
		WHERE nParkingID = @nOldParkingID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, @sDescription, @nSystemOperateID);
	RETURN @nID;
GO

-- ---------- RentProcessMng, HouseRentProcessDB, ChangeHouseRentStatus ----------

-- The system operation of a rent expense (fund type) nExpenseProjectID.
CREATE PROCEDURE sp_RentProcess_nGetRentPaymentSystemOperate
	@nExpenseProjectID int
AS
	SELECT TOP 1 nSystemOperateID FROM FundType2SystemOperate WHERE nFundTypeID = @nExpenseProjectID ORDER BY nID;
GO

-- A rent given back: the contract is no longer in force (state 0), its open processes are dropped, each
-- of its houses (arrHouseID "1,2,...") is empty again (rent status 205) with a give-back event.
CREATE PROCEDURE sp_RentProcess_nRentBackHouse
	@arrHouseID nvarchar(4000),
	@arrCustomerID nvarchar(4000),
	@sCustomerName nvarchar(4000),
	@nContractID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE HouseRentContract SET nContractState = 0, sCustomerName = ISNULL(@sCustomerName, sCustomerName) WHERE nContractID = @nContractID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	DELETE FROM HouseRentProcess WHERE nContractID = @nContractID AND ISNULL(nCompleteStatus, 0) = 0;
	UPDATE Houses SET nSaleStatusID = 205, sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 205)
	WHERE ',' + @arrHouseID + ',' LIKE '%,' + CAST(nHouseID AS varchar(20)) + ',%';
	INSERT INTO HouseRentEvent (nContractID, nEventType, nHouseID, nProjectID, nUserID, nOperaterID, dtOccorDate, sEventDec)
	SELECT @nContractID, 7, h.nHouseID, @nProjectID, @nOperatorID, @nOperatorID, ISNULL(@dtOperatorDate, GETDATE()),
		N'退租 ' + ISNULL(@sCustomerName, N'')
	FROM Houses h WHERE ',' + @arrHouseID + ',' LIKE '%,' + CAST(h.nHouseID AS varchar(20)) + ',%';
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID,
		N'退租 ' + CAST(@nContractID AS nvarchar(20)) + N' ' + ISNULL(@sCustomerName, N''), @nSystemOperateID);
	RETURN 1;
GO

-- Waives part of a rent process's money or late fee: its sums as the page computed them; paid in full it
-- is complete.
CREATE PROCEDURE sp_RentProcess_nRentDerateExpense
	@nSystemOperateID int,
	@nCompleteStatus int,
	@sItemName nvarchar(4000),
	@nRentProcessID int,
	@nPrefixProcess int,
	@dtFinishTimeLimit datetime,
	@dtFinishTime datetime,
	@nContractID int,
	@dlMoneyPayLeft decimal(18,4),
	@sCurrencySystemCode nvarchar(4000),
	@dlMoneyToPay decimal(18,4),
	@dlMoneyPayed decimal(18,4),
	@dlPrincipalDeratePay decimal(18,4),
	@sDescription nvarchar(4000),
	@dlLateFeeToPay decimal(18,4),
	@dlLateFeePayed decimal(18,4),
	@dlLateFeePayLeft decimal(18,4),
	@dlLateDeratePay decimal(18,4),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(4000),
	@sOperatorCode nvarchar(4000),
	@nModuleID int,
	@nProcessOrder int = NULL,
	@nExpenseProjectID int = NULL,
	@sExpenseProjectName nvarchar(4000) = NULL,
	@nFundTypeID int = NULL,
	@sPaymentTypeName nvarchar(4000) = NULL,
	@nProductType int = NULL,
	@sRemark nvarchar(4000) = NULL
AS
	UPDATE HouseRentProcess SET dlMoneyToPay = @dlMoneyToPay, dlMoneyPayLeft = @dlMoneyPayLeft, dlPrincipalDeratePay = @dlPrincipalDeratePay,
		dlLateFeePayLeft = @dlLateFeePayLeft, dlLateFeeToPay = @dlLateFeeToPay, dlLateDeratePay = @dlLateDeratePay, sDescription = @sDescription,
		nCompleteStatus = CASE WHEN ISNULL(@dlMoneyPayLeft, 0) <= 0 AND ISNULL(@dlLateFeePayLeft, 0) <= 0 THEN 1 ELSE nCompleteStatus END,
		dtFinishTime = CASE WHEN ISNULL(@dlMoneyPayLeft, 0) <= 0 AND ISNULL(@dlLateFeePayLeft, 0) <= 0 THEN ISNULL(dtFinishTime, GETDATE()) ELSE dtFinishTime END
	WHERE nRentProcessID = @nRentProcessID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID, N'费用减免 ' + ISNULL(@sDescription, N''), @nSystemOperateID);
	RETURN 1;
GO

-- Completes (or reopens) a rent process: the one nRentProcessID, or else the contract's process of the
-- system operation nSystemOperateID.
CREATE PROCEDURE sp_HouseRentProcess_nrUpdateHouseRentProcess
	@nSystemOperateID int,
	@nCompleteStatus int,
	@sItemName nvarchar(4000),
	@nRentProcessID int,
	@nPrefixProcess int,
	@dtFinishTimeLimit datetime,
	@dtFinishTime datetime,
	@nContractID int,
	@dlMoneyPayLeft decimal(18,4),
	@sCurrencySystemCode nvarchar(4000),
	@dlMoneyToPay decimal(18,4),
	@dlMoneyPayed decimal(18,4),
	@dlPrincipalDeratePay decimal(18,4),
	@sDescription nvarchar(4000),
	@dlLateFeeToPay decimal(18,4),
	@dlLateFeePayed decimal(18,4),
	@dlLateFeePayLeft decimal(18,4),
	@dlLateDeratePay decimal(18,4),
	@nProcessOrder int = NULL,
	@nExpenseProjectID int = NULL,
	@sExpenseProjectName nvarchar(4000) = NULL,
	@nFundTypeID int = NULL,
	@sPaymentTypeName nvarchar(4000) = NULL,
	@nProductType int = NULL,
	@sRemark nvarchar(4000) = NULL
AS
	UPDATE HouseRentProcess SET nCompleteStatus = @nCompleteStatus, dtFinishTime = @dtFinishTime, sDescription = ISNULL(@sDescription, sDescription)
	WHERE (ISNULL(@nRentProcessID, 0) > 0 AND nRentProcessID = @nRentProcessID)
		OR (ISNULL(@nRentProcessID, 0) <= 0 AND nContractID = @nContractID AND nSystemOperateID = @nSystemOperateID);
	RETURN @@ROWCOUNT;
GO

-- The rent processes of a contract that carry money; nCompleteStatus 0 open, 1 done, else all.
CREATE PROCEDURE sp_HouseRentProcess_rGetAmountProcessInfo
	@nContractID int,
	@nCompleteStatus int
AS
	SELECT * FROM HouseRentProcess
	WHERE nContractID = @nContractID AND ISNULL(dlMoneyToPay, 0) <> 0
		AND (@nCompleteStatus NOT IN (0, 1) OR ISNULL(nCompleteStatus, 0) = @nCompleteStatus)
	ORDER BY dtFinishTimeLimit, nRentProcessID;
GO

-- Sets a house's rent status (201-205, e.g. 205 empty).
CREATE PROCEDURE sp_ChangeHouseRentStatus_BuildTractChangeHouseRentStatue
	@nHouseID int,
	@nSaleStatusID int
AS
	UPDATE Houses SET nSaleStatusID = @nSaleStatusID, sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = @nSaleStatusID)
	WHERE nHouseID = @nHouseID;
	RETURN @@ROWCOUNT - 1;
GO

-- ---------- the rent save controls ----------

-- The rent log the save controls write (HouseRentLogDetail).
CREATE TABLE HouseRentLog (
	nHouseRentLogID int IDENTITY(1,1) PRIMARY KEY,
	dtEventDatetime datetime NULL,
	nUserID int NULL,
	nProjectID int NULL,
	sLogContent nvarchar(200) NULL,
	nLogLevel int NULL,
	nMainModeID int NULL,
	nSubModeID int NULL,
	nRentLogID int NULL
);
GO

-- Houses handed back from a rent contract: an event (the page's, type 7) for each house of sHouseID
-- ("1,2,..."), the contract no longer in force (state 0) without its open processes, the houses empty
-- again (rent status 205), a rent log line. Returns the number of houses, -1 without the contract.
CREATE PROCEDURE sp_SaveHandBackRent_HandBackSaveControl
	@nContractID int,
	@nHouseRentEventID int,
	@nEventType int,
	@nHouseID int,
	@nProjectID int,
	@nUserID int,
	@nOperaterID int,
	@dtOccorDate datetime,
	@dtRatifyDate datetime,
	@sEventRatifier nvarchar(4000),
	@sRatifyContain nvarchar(4000),
	@sEventDec nvarchar(4000),
	@userId int,
	@sHouseID nvarchar(4000),
	@dtEventDatetime datetime,
	@sLogContent nvarchar(4000),
	@nLogLevel int,
	@nMainModeID int,
	@nSubModeID int,
	@nRentLogID int
AS
	DECLARE @n int;
	IF NOT EXISTS (SELECT * FROM HouseRentContract WHERE nContractID = @nContractID)
		RETURN -1;
	INSERT INTO HouseRentEvent (nContractID, nEventType, nHouseID, nProjectID, nUserID, nOperaterID, dtOccorDate, dtRatifyDate,
		sEventRatifier, sRatifyContain, sEventDec)
	SELECT @nContractID, @nEventType, h.nHouseID, @nProjectID, ISNULL(@userId, @nUserID), @nOperaterID, @dtOccorDate, @dtRatifyDate,
		@sEventRatifier, @sRatifyContain, @sEventDec
	FROM Houses h WHERE ',' + @sHouseID + ',' LIKE '%,' + CAST(h.nHouseID AS varchar(20)) + ',%';
	SET @n = @@ROWCOUNT;
	UPDATE HouseRentContract SET nContractState = 0 WHERE nContractID = @nContractID;
	DELETE FROM HouseRentProcess WHERE nContractID = @nContractID AND ISNULL(nCompleteStatus, 0) = 0;
	UPDATE Houses SET nSaleStatusID = 205, sSaleStatusDesc = (SELECT sSaleStatusName FROM SaleStatus WHERE nSaleStatusID = 205)
	WHERE ',' + @sHouseID + ',' LIKE '%,' + CAST(nHouseID AS varchar(20)) + ',%';
	INSERT INTO HouseRentLog (dtEventDatetime, nUserID, nProjectID, sLogContent, nLogLevel, nMainModeID, nSubModeID, nRentLogID)
	VALUES (ISNULL(@dtEventDatetime, GETDATE()), ISNULL(@userId, @nUserID), @nProjectID, @sLogContent, @nLogLevel, @nMainModeID, @nSubModeID, @nRentLogID);
	RETURN @n;
GO

-- A rent changed: an event for each house of strHouseID, the change record (its nHouseRentEventID the
-- events' ids "1,2,..."), the contract's new rent and total, a rent log line. Returns the number of
-- houses, -1 without the contract.
CREATE PROCEDURE sp_SaveChangeRent_ChangeRentSaveControl
	@nContractID int,
	@nHouseRentEventID int,
	@nEventType int,
	@nHouseID int,
	@nProjectID int,
	@nUserID int,
	@nOperaterID int,
	@dtOccorDate datetime,
	@dtRatifyDate datetime,
	@sEventRatifier nvarchar(4000),
	@sRatifyContain nvarchar(4000),
	@sEventDec nvarchar(4000),
	@dlTotalPrice decimal(18,4),
	@dlRentPrice decimal(18,4),
	@dtChangeRentDate datetime,
	@dtChangeRentRatifyDate datetime,
	@sChangeRentRatifyMes nvarchar(4000),
	@sRemark nvarchar(4000),
	@sChangeRentRatifier nvarchar(4000),
	@nChangeRentEventID int,
	@sCurrencyType nvarchar(4000),
	@dlOldRentPrice decimal(18,4),
	@dlOldTotalPrice decimal(18,4),
	@ncid int,
	@strHouseID nvarchar(4000),
	@dtEventDatetime datetime,
	@sLogContent nvarchar(4000),
	@nLogLevel int,
	@nMainModeID int,
	@nSubModeID int,
	@nRentLogID int
AS
	DECLARE @n int, @sEventIDs nvarchar(200), @nLastEventID int;
	IF NOT EXISTS (SELECT * FROM HouseRentContract WHERE nContractID = @ncid)
		RETURN -1;
	SELECT @nLastEventID = ISNULL(MAX(nHouseRentEventID), 0) FROM HouseRentEvent;
	INSERT INTO HouseRentEvent (nContractID, nEventType, nHouseID, nProjectID, nUserID, nOperaterID, dtOccorDate, dtRatifyDate,
		sEventRatifier, sRatifyContain, sEventDec)
	SELECT @ncid, @nEventType, h.nHouseID, @nProjectID, @nUserID, @nOperaterID, @dtOccorDate, @dtRatifyDate,
		@sEventRatifier, @sRatifyContain, @sEventDec
	FROM Houses h WHERE ',' + @strHouseID + ',' LIKE '%,' + CAST(h.nHouseID AS varchar(20)) + ',%';
	SET @n = @@ROWCOUNT;
	SET @sEventIDs = STUFF((SELECT ',' + CAST(nHouseRentEventID AS varchar(20)) FROM HouseRentEvent
		WHERE nHouseRentEventID > @nLastEventID AND nContractID = @ncid ORDER BY nHouseRentEventID FOR XML PATH('')), 1, 1, '');
	INSERT INTO HouseRentChangeRentEvent (dlTotalPrice, dlRentPrice, dtChangeRentDate, dtChangeRentRatifyDate, sChangeRentRatifyMes, sRemark,
		sChangeRentRatifier, nContractID, nHouseRentEventID, nChangeRentEventID, sCurrencyType, dlOldRentPrice, dlOldTotalPrice)
	VALUES (@dlTotalPrice, @dlRentPrice, @dtChangeRentDate, @dtChangeRentRatifyDate, @sChangeRentRatifyMes, @sRemark,
		@sChangeRentRatifier, @ncid, @sEventIDs, @nChangeRentEventID, @sCurrencyType, @dlOldRentPrice, @dlOldTotalPrice);
	UPDATE HouseRentContract SET dlRentPrice = @dlRentPrice, dlTotalPrice = @dlTotalPrice WHERE nContractID = @ncid;
	INSERT INTO HouseRentLog (dtEventDatetime, nUserID, nProjectID, sLogContent, nLogLevel, nMainModeID, nSubModeID, nRentLogID)
	VALUES (ISNULL(@dtEventDatetime, GETDATE()), @nUserID, @nProjectID, @sLogContent, @nLogLevel, @nMainModeID, @nSubModeID, @nRentLogID);
	RETURN @n;
GO

-- The houses and tenants of a rent (or consignment) contract, which the save controls write and the
-- pages read by nContractID.
ALTER TABLE HouseRentContractHouseExtends ADD nContractID int NULL;
GO
ALTER TABLE HouseRentContractCustomerExtends ADD nContractID int NULL;
GO

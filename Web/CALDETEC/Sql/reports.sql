-- CALDETEC reports: the stored procedures that the report, sales-analysis and template layers call (SQL Server, T-SQL).
--
-- Conventions shared by these procedures (from the pages that call them):
--  * an id of 0 or -1 means "all"; a blank text means "no filter";
--  * a sale is a valid contract (Contracts.nActivityStatus = 1) of a house; its steps are the ProcessEntry rows of
--    the contract, each done (nCompleteStatus = 1) at dtFinishTime; a statistic point (RunTimeParameter
--    'StatisticPoint', e.g. 3 temporary order, 4 full order, 7 signing) is the nSystemOperateID of the step that counts;
--  * unsold stock is a house with nSaleStatusID = 1; customer events 2 and 3 (CustomerEvents.nEventTypeID)
--    are telephone calls and visits.

ALTER TABLE SystemReport ADD nCompanyID int NULL;
ALTER TABLE SystemReport ADD nProjectID int NULL;
ALTER TABLE SystemReport ADD sGroupName nvarchar(200) NULL;
GO

-- The reports of one group (e.g. sales, finance) listed on a report menu page; a report with no company or
-- project is shown to all.
CREATE PROCEDURE sp_SystemReport_GetSystemReportInfo
	@nCompanyID int,
	@nProjectID int,
	@sGroupName nvarchar(200)
AS
	SELECT nID, sReportName, sPageURL
	FROM SystemReport
	WHERE sGroupName = @sGroupName
		AND (nCompanyID IS NULL OR @nCompanyID <= 0 OR nCompanyID = @nCompanyID)
		AND (nProjectID IS NULL OR @nProjectID <= 0 OR nProjectID = @nProjectID)
	ORDER BY nID;
GO

-- The field rows of a report template, removed before the designer writes them again.
CREATE PROCEDURE sp_RptTemplateMaster_nDeleteRptTemplateDetailByTemplateID
	@nTemplateID int
AS
	SET NOCOUNT OFF;
	DELETE FROM RptTemplateDetail WHERE nTemplateID = @nTemplateID;
GO

-- The forecast of each month from dtStartDate to dtEndDate for a project (a month with no forecast yet gives an
-- empty row that the page fills in); nSFID is the forecast's key, 0 for a new one.
CREATE PROCEDURE sp_SaleForecast_rGetSaleForecastInfo
	@nProjectID int,
	@nOperatorID int,
	@dtStartDate datetime,
	@dtEndDate datetime,
	@nStatPoint int
AS
	WITH m AS (
		SELECT DATEADD(month, DATEDIFF(month, 0, @dtStartDate), 0) AS dtMonth
		UNION ALL
		SELECT DATEADD(month, 1, dtMonth) FROM m WHERE DATEADD(month, 1, dtMonth) <= @dtEndDate
	)
	SELECT YEAR(m.dtMonth) * 100 + MONTH(m.dtMonth) AS nYearMonth,
		ISNULL(f.nSaleCount, 0) AS nSaleCount, ISNULL(f.dlSaleArea, 0) AS dlSaleArea,
		ISNULL(f.dlSaleAmount, 0) AS dlSaleAmount, ISNULL(f.dlForecastReturn, 0) AS dlForecastReturn,
		ISNULL(f.dlForecastReturnTotal, 0) AS dlForecastReturnTotal, @nProjectID AS nProjectID,
		ISNULL(f.nUserID, @nOperatorID) AS nUserID, ISNULL(f.nSaleForecastID, 0) AS nSFID
	FROM m
	LEFT JOIN SaleForecast f ON f.nProjectID = @nProjectID AND f.nYearMonth = YEAR(m.dtMonth) * 100 + MONTH(m.dtMonth)
	ORDER BY m.dtMonth
	OPTION (MAXRECURSION 0);
GO

-- Saves one month's forecast of a project: updates the forecast nSFID (or the project's row of that month),
-- else adds it.
CREATE PROCEDURE sp_SaleForecast_nUpdateSaleForecast
	@dlSaleAmount decimal(18,4),
	@nYearMonth int,
	@nSaleCount int,
	@dlSaleArea decimal(18,4),
	@dlForecastReturn decimal(18,4),
	@dlForecastReturnTotal decimal(18,4),
	@nProjectID int,
	@nUserID int,
	@nSFID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT OFF;
	IF ISNULL(@nSFID, 0) <= 0
		SELECT @nSFID = nSaleForecastID FROM SaleForecast WHERE nProjectID = @nProjectID AND nYearMonth = @nYearMonth;
	IF EXISTS (SELECT 1 FROM SaleForecast WHERE nSaleForecastID = @nSFID)
		UPDATE SaleForecast SET dlSaleAmount = @dlSaleAmount, nYearMonth = @nYearMonth, nSaleCount = @nSaleCount,
			dlSaleArea = @dlSaleArea, dlForecastReturn = @dlForecastReturn, dlForecastReturnTotal = @dlForecastReturnTotal,
			nProjectID = @nProjectID, nUserID = ISNULL(NULLIF(@nUserID, 0), @nOperatorID)
		WHERE nSaleForecastID = @nSFID;
	ELSE
		INSERT INTO SaleForecast (dlSaleAmount, nYearMonth, nSaleCount, dlSaleArea, dlForecastReturn, dlForecastReturnTotal, nProjectID, nUserID)
		VALUES (@dlSaleAmount, @nYearMonth, @nSaleCount, @dlSaleArea, @dlForecastReturn, @dlForecastReturnTotal, @nProjectID, ISNULL(NULLIF(@nUserID, 0), @nOperatorID));
GO

-- The sales amount of each month from dtStartDate to dtEndDate (contracts of the project whose statistic-point
-- step was done that month) and the average month of the range.
CREATE PROCEDURE sp_SaleMonthBalance_rGetSaleMonthBalanceInfo
	@nProjectID int,
	@nOperatorID int,
	@dtStartDate datetime,
	@dtEndDate datetime,
	@nStatPoint int
AS
	WITH m AS (
		SELECT DATEADD(month, DATEDIFF(month, 0, @dtStartDate), 0) AS dtMonth
		UNION ALL
		SELECT DATEADD(month, 1, dtMonth) FROM m WHERE DATEADD(month, 1, dtMonth) <= @dtEndDate
	), s AS (
		SELECT m.dtMonth, ISNULL((SELECT SUM(c.dlSaleTotalPrices) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID
			WHERE p.nSystemOperateID = @nStatPoint AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1
				AND (@nProjectID <= 0 OR c.nProjectID = @nProjectID)
				AND p.dtFinishTime >= m.dtMonth AND p.dtFinishTime < DATEADD(month, 1, m.dtMonth)), 0) AS dlSaleAmount
		FROM m
	)
	SELECT YEAR(dtMonth) * 100 + MONTH(dtMonth) AS nYearMonth, dlSaleAmount,
		(SELECT AVG(dlSaleAmount) FROM s) AS dlAverageAmount
	FROM s
	ORDER BY dtMonth
	OPTION (MAXRECURSION 0);
GO

-- The figures of each salesman of a project since dtStatDate (nType 1: only the user nUserID): opportunities
-- held before, held now and lost since, new customers, planned and real sales and money back.
CREATE PROCEDURE sp_OutstandingAchievementAsses_rGetCustomerOutstandingAchievement
	@nUserID int,
	@nType int,
	@nRoleID int,
	@nProjectID int,
	@dtStatDate datetime
AS
	SELECT u.nUserID, u.sName AS sOperatorName,
		(SELECT COUNT(*) FROM CustomerOpportunityPhase o WHERE o.nOperatorID = u.nUserID AND o.dtUpdateDate < @dtStatDate) AS nOrigialOpportunity,
		(SELECT COUNT(*) FROM CustomerOpportunityPhase o WHERE o.nOperatorID = u.nUserID AND ISNULL(o.dlSubjectiveRate, 0) > 0) AS nCurrentOpportunity,
		(SELECT COUNT(*) FROM CustomerOpportunityPhase o WHERE o.nOperatorID = u.nUserID AND ISNULL(o.dlSubjectiveRate, 0) = 0 AND o.dtUpdateDate >= @dtStatDate) AS nFailedOpportunity,
		(SELECT COUNT(*) FROM Customers cu WHERE cu.nOperatorID = u.nUserID AND cu.nProjectID = @nProjectID AND cu.dtRegisterSystemTime >= @dtStatDate) AS nNewCustomer,
		ISNULL((SELECT SUM(f.dlSaleAmount) FROM SaleForecast f WHERE f.nUserID = u.nUserID AND f.nProjectID = @nProjectID AND f.nYearMonth >= YEAR(@dtStatDate) * 100 + MONTH(@dtStatDate)), 0) AS dlPlanSaleAmount,
		ISNULL((SELECT SUM(c.dlSaleTotalPrices) FROM Contracts c WHERE c.nUserID = u.nUserID AND c.nProjectID = @nProjectID AND c.nActivityStatus = 1 AND c.dtContractTime >= @dtStatDate), 0) AS dlFactSaleAmount,
		ISNULL((SELECT SUM(f.dlForecastReturn) FROM SaleForecast f WHERE f.nUserID = u.nUserID AND f.nProjectID = @nProjectID AND f.nYearMonth >= YEAR(@dtStatDate) * 100 + MONTH(@dtStatDate)), 0) AS dlPlanBackAmount,
		ISNULL((SELECT SUM(r.dlMoneyPayed) FROM Receipts r WHERE r.nUserID = u.nUserID AND r.nProjectID = @nProjectID AND r.dtReceiptDate >= @dtStatDate), 0) AS dlFactBackAmount
	FROM Users u
	WHERE (@nType = 1 AND u.nUserID = @nUserID)
		OR (@nType <> 1 AND u.nUserID IN (SELECT ur.nUserID FROM UserAndRole ur WHERE ur.nProjectID = @nProjectID))
	ORDER BY u.nUserID;
GO

-- The events sent to a user (SaleMain lists them by nToOperatorID).
ALTER TABLE CollaborationEvents ADD nToOperatorID int NULL;
GO

-- The counts on a salesman's home page: events sent to the user, contracts still to be signed, overdue payments,
-- overdue procedures, open opportunity groups, and marketing activities running in the user's projects.
CREATE PROCEDURE sp_SaleReport_rStatMyTaskNumber
	@nUserID int,
	@nRoleID int
AS
	DECLARE @dtToday datetime;
	SET @dtToday = DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0);
	SELECT
		(SELECT COUNT(*) FROM CollaborationEvents e WHERE e.nToOperatorID = @nUserID) AS nCollaborationTask,
		(SELECT COUNT(*) FROM Contracts c WHERE c.nUserID = @nUserID AND c.nActivityStatus = 1 AND c.dtContractTime IS NULL) AS nAccelerateBaragin,
		(SELECT COUNT(*) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID
			WHERE c.nUserID = @nUserID AND c.nActivityStatus = 1 AND ISNULL(p.nCompleteStatus, 0) = 0
				AND ISNULL(p.dlMoneyToPay, 0) = 0 AND p.dtFinishTimeLimit < @dtToday) AS nPressTask,
		(SELECT COUNT(*) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID
			WHERE c.nUserID = @nUserID AND c.nActivityStatus = 1 AND ISNULL(p.dlMoneyPayLeft, 0) > 0
				AND p.dtFinishTimeLimit < @dtToday) AS nPressPayment,
		(SELECT COUNT(*) FROM ActionGroups g WHERE g.nUserID = @nUserID AND ISNULL(g.nFinishStatus, 0) < 100) AS nOpportunityTask,
		(SELECT COUNT(*) FROM MarketingActivity a
			WHERE a.nEntityID IN (SELECT ur.nProjectID FROM UserAndRole ur WHERE ur.nUserID = @nUserID)
				AND a.dtBeginDate <= GETDATE() AND (a.dtEndDate IS NULL OR a.dtEndDate >= @dtToday)) AS nMarketingActivity;
GO

-- Mortgage steps of the contracts falling due from dtBegingDate to dtEndDate (the condition's dates): due, paid and
-- still owed; dtBeginSaleDate/dtEndSaleDate (1900-01-01: not set) limit the houses by the day their sale began.
CREATE PROCEDURE sp_SaleReport_rGetprocessMortagageDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int,
	@dtBeginSaleDate datetime,
	@dtEndSaleDate datetime
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		p.sItemName,
		p.dtFinishTimeLimit,
		p.dlMoneyToPay,
		p.dlMoneyPayed,
		p.dlMoneyPayLeft,
		p.dtFinishTime
	FROM ProcessEntry p
	JOIN Contracts c ON c.nContractID = p.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND p.sItemName LIKE N'%按揭%'
		AND (@dtBegingDate IS NULL OR p.dtFinishTimeLimit >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR p.dtFinishTimeLimit < DATEADD(day, 1, @dtEndDate))
		AND (ISNULL(@dtBeginSaleDate, '19000101') <= '19000101' OR h.dtBeginSaleDate >= @dtBeginSaleDate)
		AND (ISNULL(@dtEndSaleDate, '19000101') <= '19000101' OR h.dtBeginSaleDate < DATEADD(day, 1, @dtEndSaleDate))
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
	ORDER BY h.sHouseName, p.dtFinishTimeLimit;
GO

-- Payment steps of the contracts falling due from dtBegingDate to dtEndDate (the condition's dates): due, paid and
-- still owed; dtBeginSaleDate/dtEndSaleDate (1900-01-01: not set) limit the houses by the day their sale began.
CREATE PROCEDURE sp_SaleReport_rGetRptProcessesPaymentDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int,
	@dtBeginSaleDate datetime,
	@dtEndSaleDate datetime
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		p.sItemName,
		p.dtFinishTimeLimit,
		p.dlMoneyToPay,
		p.dlMoneyPayed,
		p.dlMoneyPayLeft,
		p.dtFinishTime
	FROM ProcessEntry p
	JOIN Contracts c ON c.nContractID = p.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND ISNULL(p.dlMoneyToPay, 0) > 0
		AND (@dtBegingDate IS NULL OR p.dtFinishTimeLimit >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR p.dtFinishTimeLimit < DATEADD(day, 1, @dtEndDate))
		AND (ISNULL(@dtBeginSaleDate, '19000101') <= '19000101' OR h.dtBeginSaleDate >= @dtBeginSaleDate)
		AND (ISNULL(@dtEndSaleDate, '19000101') <= '19000101' OR h.dtBeginSaleDate < DATEADD(day, 1, @dtEndSaleDate))
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
	ORDER BY h.sHouseName, p.dtFinishTimeLimit;
GO

-- Residence papers applied for in the period, with their steps.
CREATE PROCEDURE sp_SaleReport_rGetRptResidencePaperDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		ISNULL(r.sCustomerName, c.sCustomerName) AS sCustomerName,
		r.dtApplyDate,
		r.dtSendCheckDate,
		r.dtPassDate,
		r.dtPayFeeDate,
		r.sRemark
	FROM ResidencePaper r
	JOIN Contracts c ON c.nContractID = r.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR r.dtApplyDate >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR r.dtApplyDate < DATEADD(day, 1, @dtEndDate))
	ORDER BY r.dtApplyDate, h.sHouseName;
GO

-- The receipts of house contracts written in the period.
CREATE PROCEDURE sp_SaleReport_rGetReceiptsItemDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT r.nReceiptID,
		r.sReceiptCode,
		r.dtReceiptDate,
		h.sHouseName,
		r.sPayer,
		pm.sPayedMannerName,
		r.sFundUsageNames,
		r.dlMoneyPayed,
		r.sUserName
	FROM Receipts r
	JOIN Contracts c ON c.nContractID = r.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	LEFT JOIN PayedManners pm ON pm.nPayedMannerID = r.nPayedMannerID
	WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR r.dtReceiptDate >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR r.dtReceiptDate < DATEADD(day, 1, @dtEndDate))
	ORDER BY r.dtReceiptDate, r.sReceiptCode;
GO

-- Contracts with a bank loan whose mortgage step is not done yet, due (the step's time limit) in the period the
-- page names "办理按揭应完成日期".
CREATE PROCEDURE sp_SaleReport_rGetWaitMortagageDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.dtContractTime,
		c.dlSaleTotalPrices,
		c.dlTakeMoney,
		c.sTakeBank,
		c.sTransactionMortagage
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND ISNULL(c.dlTakeMoney, 0) > 0
		AND NOT EXISTS (SELECT 1 FROM ProcessEntry q WHERE q.nContractID = c.nContractID AND q.nCompleteStatus = 1 AND q.sItemName LIKE N'%按揭%')
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL AND @dtEndDate IS NULL
			OR EXISTS (SELECT 1 FROM ProcessEntry w WHERE w.nContractID = c.nContractID AND w.sItemName LIKE N'%按揭%'
				AND (@dtBegingDate IS NULL OR w.dtFinishTimeLimit >= @dtBegingDate)
				AND (@dtEndDate IS NULL OR w.dtFinishTimeLimit < DATEADD(day, 1, @dtEndDate))))
	ORDER BY c.dtContractTime, h.sHouseName;
GO

-- Contracts with a bank loan whose mortgage step was done in the period ("办理按揭日期" on the page).
CREATE PROCEDURE sp_SaleReport_rGetRptMortagageDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.sTakeBank,
		c.dlTakeMoney,
		c.dlTakeRatio,
		c.nTakePeriodNo,
		c.dtContractTime
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND ISNULL(c.dlTakeMoney, 0) > 0
		AND EXISTS (SELECT 1 FROM ProcessEntry q WHERE q.nContractID = c.nContractID AND q.nCompleteStatus = 1 AND q.sItemName LIKE N'%按揭%'
			AND (@dtBegingDate IS NULL OR q.dtFinishTime >= @dtBegingDate)
			AND (@dtEndDate IS NULL OR q.dtFinishTime < DATEADD(day, 1, @dtEndDate)))
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
	ORDER BY c.dtContractTime, h.sHouseName;
GO

-- Mortgage money arrived in the period (mortgage steps done).
CREATE PROCEDURE sp_SaleReport_rGetArrivalMortagageDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.sTakeBank,
		c.dlTakeMoney,
		p.dtFinishTime,
		p.dlMoneyPayed
	FROM ProcessEntry p
	JOIN Contracts c ON c.nContractID = p.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND p.nCompleteStatus = 1
		AND p.sItemName LIKE N'%按揭%'
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR p.dtFinishTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR p.dtFinishTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY p.dtFinishTime, h.sHouseName;
GO

-- Area differences measured in the period: contract and measured area, the margin and its amount.
CREATE PROCEDURE sp_SaleReport_rGetAreaMarginsItemDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.dlBargainArea,
		c.dlSaleUnitPrice,
		c.dlSaleTotalPrices,
		h.dlFinishBuildArea,
		a.dlMarginArea,
		a.dlMarginAmount,
		ISNULL(c.dlSaleTotalPrices, 0) + ISNULL(a.dlMarginAmount, 0) AS dlFinishBuildTotalPrices
	FROM AreaMargins a
	JOIN Houses h ON h.nHouseID = a.nHouseID
	JOIN Contracts c ON c.nHouseID = a.nHouseID AND c.nActivityStatus = 1
	WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR a.dtOperationDate >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR a.dtOperationDate < DATEADD(day, 1, @dtEndDate))
	ORDER BY a.dtOperationDate, h.sHouseName;
GO

-- Contracts signed in the period.
CREATE PROCEDURE sp_SaleReport_rGetSignedItemDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.sContractNo,
		c.dtContractTime,
		c.dlBargainArea,
		c.dlSaleUnitPrice,
		c.dlSaleTotalPrices,
		c.sPaymentMethod,
		c.sSales
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND c.dtContractTime IS NOT NULL
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR c.dtContractTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR c.dtContractTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY c.dtContractTime, h.sHouseName;
GO

-- Payments due in the period, overdue and not fully paid (for the dunning notes).
CREATE PROCEDURE sp_SaleReport_rGetRptProcessesOweDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		p.sItemName,
		p.dtFinishTimeLimit,
		p.dlMoneyToPay,
		p.dlMoneyPayed,
		p.dlMoneyPayLeft,
		p.dlLateFeePayLeft
	FROM ProcessEntry p
	JOIN Contracts c ON c.nContractID = p.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND ISNULL(p.dlMoneyPayLeft, 0) > 0
		AND p.dtFinishTimeLimit < GETDATE()
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR p.dtFinishTimeLimit >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR p.dtFinishTimeLimit < DATEADD(day, 1, @dtEndDate))
	ORDER BY h.sHouseName, p.dtFinishTimeLimit;
GO

-- The down payment of the contracts made in the period: due, paid (steps other than the mortgage) and left.
CREATE PROCEDURE sp_SaleReport_rGetFirstPeriodDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.dlBuildArea,
		c.dlSaleUnitPrice,
		c.dlTotalPrices,
		CONVERT(varchar(20), CAST(c.dlDiscount AS decimal(18,2))) AS dlDiscount,
		c.dlSaleTotalPrices,
		c.dlFirstMoney,
		ISNULL((SELECT SUM(q.dlMoneyPayed) FROM ProcessEntry q WHERE q.nContractID = c.nContractID AND ISNULL(q.sItemName, '') NOT LIKE N'%按揭%'), 0) AS dlMoneyPayed,
		ISNULL(c.dlFirstMoney, 0) - ISNULL((SELECT SUM(q.dlMoneyPayed) FROM ProcessEntry q WHERE q.nContractID = c.nContractID AND ISNULL(q.sItemName, '') NOT LIKE N'%按揭%'), 0) AS dlMoneyPayLeft,
		c.dtContractTime,
		c.sPaymentMethod
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR c.dtSalesTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR c.dtSalesTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY c.dtSalesTime, h.sHouseName;
GO

-- Contracts of the period whose house is not handed over yet.
CREATE PROCEDURE sp_SaleReport_rGetWaitJoinItemDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.dlTotalPrices,
		c.dlSaleTotalPrices,
		CONVERT(varchar(20), CAST(c.dlDiscount AS decimal(18,2))) AS dlDiscount,
		c.dlFirstMoney,
		c.dlTakeMoney,
		ISNULL((SELECT SUM(q.dlMoneyPayed) FROM ProcessEntry q WHERE q.nContractID = c.nContractID), 0) AS dlMoneyPayed,
		c.dlAreaCompensateMoney,
		c.dtGiveHouseTime
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND c.dtContractTime IS NOT NULL
		AND (c.dtGiveHouseTime IS NULL OR c.dtGiveHouseTime >= DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0))
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR c.dtContractTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR c.dtContractTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY c.dtContractTime, h.sHouseName;
GO

-- Houses handed over in the period, with their area margin and payments.
CREATE PROCEDURE sp_SaleReport_rGetRptJoinItemDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.dlSaleTotalPrices,
		c.dlBargainArea,
		ISNULL((SELECT SUM(a.dlMarginArea) FROM AreaMargins a WHERE a.nHouseID = c.nHouseID), 0) AS dlMarginArea,
		ISNULL((SELECT SUM(a.dlMarginAmount) FROM AreaMargins a WHERE a.nHouseID = c.nHouseID), 0) AS dlMarginAmount,
		c.dlFirstMoney,
		ISNULL((SELECT SUM(q.dlMoneyPayed) FROM ProcessEntry q WHERE q.nContractID = c.nContractID), 0) AS dlMoneyPayed,
		c.dlTakeMoney,
		c.dtGiveHouseTime
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND c.dtGiveHouseTime IS NOT NULL
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR c.dtGiveHouseTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR c.dtGiveHouseTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY c.dtGiveHouseTime, h.sHouseName;
GO

-- Orders taken in the period and not signed yet: price, down payment, paid and left.
CREATE PROCEDURE sp_SaleReport_rGetWaitSignItemDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.dlBuildArea,
		c.dlSaleUnitPrice,
		CONVERT(varchar(20), CAST(c.dlDiscount AS decimal(18,2))) AS dlDiscount,
		c.dlSaleTotalPrices,
		c.dlFirstMoney,
		ISNULL((SELECT SUM(q.dlMoneyPayed) FROM ProcessEntry q WHERE q.nContractID = c.nContractID), 0) AS dlMoneyPayed,
		ISNULL(c.dlSaleTotalPrices, 0) - ISNULL((SELECT SUM(q.dlMoneyPayed) FROM ProcessEntry q WHERE q.nContractID = c.nContractID), 0) AS dlMoneyPayLeft,
		c.dtSalesTime
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND c.dtContractTime IS NULL
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR c.dtSalesTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR c.dtSalesTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY c.dtSalesTime, h.sHouseName;
GO

-- Contracts registered for pre-sale (put on record) in the period.
CREATE PROCEDURE sp_SaleReport_rGetRptPutOnRecordDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.sContractNo,
		c.dtContractTime,
		c.dtPreSaleTime,
		c.nPreSaleRegisteCount
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND c.dtPreSaleTime IS NOT NULL
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR c.dtPreSaleTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR c.dtPreSaleTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY c.dtPreSaleTime, h.sHouseName;
GO

-- Contracts signed in the period that have a notarization state.
CREATE PROCEDURE sp_SaleReport_rGetNotarizationDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.sContractNo,
		c.sNotarialState,
		c.dtContractTime,
		c.dlSaleTotalPrices
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND ISNULL(c.sNotarialState, '') <> ''
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR c.dtContractTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR c.dtContractTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY c.dtContractTime, h.sHouseName;
GO

-- House certificates transacted in the period, with the area margin and the loan of the contract.
CREATE PROCEDURE sp_SaleReport_rGetRptHousePapersDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		c.dlBargainArea,
		c.dlSaleTotalPrices,
		h.dlFinishBuildArea,
		ISNULL((SELECT SUM(a.dlMarginArea) FROM AreaMargins a WHERE a.nHouseID = c.nHouseID), 0) AS dlMarginArea,
		ISNULL((SELECT SUM(a.dlMarginAmount) FROM AreaMargins a WHERE a.nHouseID = c.nHouseID), 0) AS dlMarginAmount,
		ISNULL(c.dlSaleTotalPrices, 0) + ISNULL((SELECT SUM(a.dlMarginAmount) FROM AreaMargins a WHERE a.nHouseID = c.nHouseID), 0) AS dlFinishBuildTotalPrices,
		c.dlTakeMoney,
		hp.sHousePaperCode,
		hp.dtTakePaperDate
	FROM HousePapers hp
	JOIN Houses h ON h.nHouseID = hp.nHouseID
	JOIN Contracts c ON c.nHouseID = hp.nHouseID AND c.nActivityStatus = 1
	WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR hp.dtTransactDate >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR hp.dtTransactDate < DATEADD(day, 1, @dtEndDate))
	ORDER BY hp.dtTransactDate, h.sHouseName;
GO

-- Houses locked from PutStart to PutEnd (and up to the condition's end date).
CREATE PROCEDURE sp_SaleReport_rGetRptLockHouseDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int,
	@PutStart datetime,
	@PutEnd datetime
AS
	SELECT l.nProductID,
		h.sHouseName,
		l.sUserName,
		l.dtLockDatetime,
		l.sLockReason,
		h.sSaleStatusDesc
	FROM ProductLock l
	JOIN Houses h ON h.nHouseID = l.nProductID
	WHERE ISNULL(l.nProductType, 1) = 1
		AND l.dtLockDatetime >= @PutStart
		AND l.dtLockDatetime < DATEADD(day, 1, @PutEnd)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (@dtBegingDate IS NULL OR l.dtLockDatetime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR l.dtLockDatetime < DATEADD(day, 1, @dtEndDate))
	ORDER BY l.dtLockDatetime, h.sHouseName;
GO

-- Sales ordered in the condition's period whose step nSaleState (all: the signing) was done from PutStart to PutEnd.
CREATE PROCEDURE sp_SaleReport_rGetRptContractsSaleItemDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int,
	@PutStart datetime,
	@PutEnd datetime,
	@nSaleState int
AS
	SELECT c.nContractID,
		h.sHouseName,
		c.sCustomerName,
		h.sSaleStatusDesc,
		c.dtSalesTime,
		c.dtContractTime,
		c.dlBargainArea,
		c.dlSaleUnitPrice,
		c.dlSaleTotalPrices,
		c.sSales
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND ((@nSaleState <= 0 AND c.dtContractTime >= @PutStart AND c.dtContractTime < DATEADD(day, 1, @PutEnd))
			OR EXISTS (SELECT 1 FROM ProcessEntry q WHERE q.nContractID = c.nContractID AND q.nSystemOperateID = @nSaleState AND q.nCompleteStatus = 1
				AND q.dtFinishTime >= @PutStart AND q.dtFinishTime < DATEADD(day, 1, @PutEnd)))
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR c.dtSalesTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR c.dtSalesTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY c.dtSalesTime, h.sHouseName;
GO

-- Priority (sincerity) orders taken in the condition's period that expire from PutStart to PutEnd.
CREATE PROCEDURE sp_SaleReport_rGetPrecedencyCRptDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int,
	@PutStart datetime,
	@PutEnd datetime
AS
	SELECT pc.nPrecedencyContractID,
		pc.sPriorityNo,
		h.sHouseName,
		pc.sCustomerName,
		pc.sContactPhone,
		pc.dtSalesTime,
		pc.dtExpireDate,
		pc.dlSincerityAmount,
		pc.sSales
	FROM PrecedencyContracts pc
	JOIN Houses h ON h.nHouseID = pc.nHouseID
	WHERE pc.dtExpireDate >= @PutStart
		AND pc.dtExpireDate < DATEADD(day, 1, @PutEnd)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR pc.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR pc.dtSalesTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR pc.dtSalesTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY pc.dtSalesTime, h.sHouseName;
GO

-- Calls, visits, new customers, orders and signings of each day of the month of @dtMonth in a project.
CREATE PROCEDURE sp_SaleReport_GetCustomerVisitRpt
	@nProjectID int,
	@dtMonth datetime
AS
	DECLARE @dtFirst datetime;
	SET @dtFirst = DATEADD(month, DATEDIFF(month, 0, @dtMonth), 0);
	WITH d AS (
		SELECT @dtFirst AS dtDate
		UNION ALL
		SELECT DATEADD(day, 1, dtDate) FROM d WHERE DATEADD(day, 1, dtDate) < DATEADD(month, 1, @dtFirst)
	)
	SELECT CONVERT(varchar(10), d.dtDate, 120) AS sDate,
		(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 2
			AND f.dtEventTime >= d.dtDate AND f.dtEventTime < DATEADD(day, 1, d.dtDate)) AS nTelCount,
		(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 3
			AND f.dtEventTime >= d.dtDate AND f.dtEventTime < DATEADD(day, 1, d.dtDate)) AS nVisitCount,
		(SELECT COUNT(*) FROM Customers cu WHERE cu.nProjectID = @nProjectID
			AND cu.dtRegisterSystemTime >= d.dtDate AND cu.dtRegisterSystemTime < DATEADD(day, 1, d.dtDate)) AS nNewCustomer,
		(SELECT COUNT(*) FROM Contracts c WHERE c.nProjectID = @nProjectID AND c.nActivityStatus = 1
			AND c.dtSalesTime >= d.dtDate AND c.dtSalesTime < DATEADD(day, 1, d.dtDate)) AS nSubscribeCount,
		(SELECT COUNT(*) FROM Contracts c WHERE c.nProjectID = @nProjectID AND c.nActivityStatus = 1
			AND c.dtContractTime >= d.dtDate AND c.dtContractTime < DATEADD(day, 1, d.dtDate)) AS nSignCount
	FROM d
	ORDER BY d.dtDate
	OPTION (MAXRECURSION 0);
GO

-- The contracts of a project signed in month @nMonth of this year.
CREATE PROCEDURE sp_SaleReport_GetContractDetail
	@iCompanyID int,
	@nMonth int
AS
	SELECT h.sBuildingName, h.sHouseName, c.sCustomerName, c.sContractNo, c.dtContractTime,
		c.dlBargainArea, c.dlSaleUnitPrice, c.dlSaleTotalPrices, c.sPaymentMethod, c.sSales
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1 AND h.nProjectID = @iCompanyID
		AND YEAR(c.dtContractTime) = YEAR(GETDATE()) AND MONTH(c.dtContractTime) = @nMonth
	ORDER BY c.dtContractTime, h.sHouseName;
GO

-- Signings of each day of the month of @staticsDate in a project, and the month's total: the first columns are
-- the row name, its date and order, then three per building of the project (Cn units, An area, Mn amount; n the
-- building id, buildings in id order).
CREATE PROCEDURE sp_SaleReport_GetDailyDetailRpt
	@nProjectID int,
	@staticsDate datetime
AS
	DECLARE @dtFirst datetime, @cols nvarchar(max), @sql nvarchar(max);
	SET @dtFirst = DATEADD(month, DATEDIFF(month, 0, @staticsDate), 0);
	SET @cols = N'';
	SELECT @cols = @cols
		+ N', ISNULL(SUM(CASE WHEN h.nBuildingID = ' + CAST(nBuildingID AS nvarchar(20)) + N' THEN 1 ELSE 0 END), 0) AS C' + CAST(nBuildingID AS nvarchar(20))
		+ N', ISNULL(SUM(CASE WHEN h.nBuildingID = ' + CAST(nBuildingID AS nvarchar(20)) + N' THEN c.dlBargainArea ELSE 0 END), 0) AS A' + CAST(nBuildingID AS nvarchar(20))
		+ N', ISNULL(SUM(CASE WHEN h.nBuildingID = ' + CAST(nBuildingID AS nvarchar(20)) + N' THEN c.dlSaleTotalPrices ELSE 0 END), 0) AS M' + CAST(nBuildingID AS nvarchar(20))
	FROM Buildings WHERE nProjectID = @nProjectID ORDER BY nBuildingID;
	SET @sql = N'WITH d AS (SELECT @dtFirst AS dtDate UNION ALL SELECT DATEADD(day, 1, dtDate) FROM d WHERE DATEADD(day, 1, dtDate) < DATEADD(month, 1, @dtFirst))
		SELECT CONVERT(varchar(10), d.dtDate, 120) AS RowName, d.dtDate, 0 AS nRowOrder' + @cols + N'
		FROM d LEFT JOIN (Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID)
			ON c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND c.dtContractTime >= d.dtDate AND c.dtContractTime < DATEADD(day, 1, d.dtDate)
		GROUP BY d.dtDate
		UNION ALL
		SELECT N''合计'', NULL, 1' + @cols + N'
		FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID
		WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND c.dtContractTime >= @dtFirst AND c.dtContractTime < DATEADD(month, 1, @dtFirst)
		ORDER BY nRowOrder, dtDate
		OPTION (MAXRECURSION 0)';
	EXEC sp_executesql @sql, N'@nProjectID int, @dtFirst datetime', @nProjectID, @dtFirst;
GO

-- The month of @dtMonth in a project at a glance: one row per figure (units, area and amount signed this month,
-- units signed so far, units unsold), columns RowName, nRowOrder, dlTotal, then Bn for each building n.
CREATE PROCEDURE sp_SaleReport_GetDailySimpleRpt
	@nProjectID int,
	@dtMonth datetime
AS
	DECLARE @dtFirst datetime, @cols nvarchar(max), @sql nvarchar(max);
	SET @dtFirst = DATEADD(month, DATEDIFF(month, 0, @dtMonth), 0);
	SET @cols = N'';
	SELECT @cols = @cols + N', ISNULL(SUM(CASE WHEN h.nBuildingID = ' + CAST(nBuildingID AS nvarchar(20)) + N' THEN {E} END), 0) AS B' + CAST(nBuildingID AS nvarchar(20))
	FROM Buildings WHERE nProjectID = @nProjectID ORDER BY nBuildingID;
	SET @sql = N'SELECT N''本月签约套数'' AS RowName, 1 AS nRowOrder, ISNULL(SUM(1), 0) AS dlTotal' + REPLACE(@cols, N'{E}', N'1') + N'
		FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID
		WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND c.dtContractTime >= @dtFirst AND c.dtContractTime < DATEADD(month, 1, @dtFirst)
		UNION ALL
		SELECT N''本月签约面积'', 2, ISNULL(SUM(c.dlBargainArea), 0)' + REPLACE(@cols, N'{E}', N'c.dlBargainArea') + N'
		FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID
		WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND c.dtContractTime >= @dtFirst AND c.dtContractTime < DATEADD(month, 1, @dtFirst)
		UNION ALL
		SELECT N''本月签约金额'', 3, ISNULL(SUM(c.dlSaleTotalPrices), 0)' + REPLACE(@cols, N'{E}', N'c.dlSaleTotalPrices') + N'
		FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID
		WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND c.dtContractTime >= @dtFirst AND c.dtContractTime < DATEADD(month, 1, @dtFirst)
		UNION ALL
		SELECT N''累计签约套数'', 4, ISNULL(SUM(1), 0)' + REPLACE(@cols, N'{E}', N'1') + N'
		FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID
		WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND c.dtContractTime < DATEADD(month, 1, @dtFirst)
		UNION ALL
		SELECT N''未售套数'', 5, ISNULL(SUM(1), 0)' + REPLACE(@cols, N'{E}', N'1') + N'
		FROM Houses h
		WHERE h.nProjectID = @nProjectID AND h.nSaleStatusID = 1
		ORDER BY nRowOrder';
	EXEC sp_executesql @sql, N'@nProjectID int, @dtFirst datetime', @nProjectID, @dtFirst;
GO

-- The number of houses of each building of a project (one row: id, then Bn per building n in id order).
CREATE PROCEDURE sp_SaleReport_dtGetRPTBuildingSaleTotalAmount
	@nProjectID int
AS
	DECLARE @cols nvarchar(max), @sql nvarchar(max);
	SET @cols = N'';
	SELECT @cols = @cols + N', (SELECT COUNT(*) FROM Houses h WHERE h.nBuildingID = ' + CAST(nBuildingID AS nvarchar(20)) + N') AS B' + CAST(nBuildingID AS nvarchar(20))
	FROM Buildings WHERE nProjectID = @nProjectID ORDER BY nBuildingID;
	SET @sql = N'SELECT @nProjectID AS id' + @cols;
	EXEC sp_executesql @sql, N'@nProjectID int', @nProjectID;
GO

-- Signings per building of a project: the start row (all signed up to @dtStartDate), one row per day of the
-- @nInterval days after it, and the total row (all signed up to the last day); columns createdate, sDate, then
-- units, area and amount per building in id order.
CREATE PROCEDURE sp_SaleReport_dtGetRPTBuildingSaleStat
	@dtStartDate datetime,
	@nInterval int,
	@nProjectID int
AS
	DECLARE @dtFirst datetime, @cols nvarchar(max), @sql nvarchar(max);
	SET @dtFirst = DATEADD(day, DATEDIFF(day, 0, @dtStartDate) + 1, 0);
	SET @cols = N'';
	SELECT @cols = @cols
		+ N', (SELECT COUNT(*) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nBuildingID = ' + CAST(nBuildingID AS nvarchar(20)) + N' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo) AS C' + CAST(nBuildingID AS nvarchar(20))
		+ N', ISNULL((SELECT SUM(c.dlBargainArea) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nBuildingID = ' + CAST(nBuildingID AS nvarchar(20)) + N' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS A' + CAST(nBuildingID AS nvarchar(20))
		+ N', ISNULL((SELECT SUM(c.dlSaleTotalPrices) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nBuildingID = ' + CAST(nBuildingID AS nvarchar(20)) + N' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS M' + CAST(nBuildingID AS nvarchar(20))
	FROM Buildings WHERE nProjectID = @nProjectID ORDER BY nBuildingID;
	SET @sql = N'WITH d AS (SELECT 0 AS n UNION ALL SELECT n + 1 FROM d WHERE n + 1 < @nInterval),
		r AS (
			SELECT DATEADD(day, -1, @dtFirst) AS createdate, N''本月起始数据'' AS sDate, CAST(''19000101'' AS datetime) AS dtFrom, @dtFirst AS dtTo
			UNION ALL
			SELECT DATEADD(day, n, @dtFirst), CONVERT(varchar(10), DATEADD(day, n, @dtFirst), 120), DATEADD(day, n, @dtFirst), DATEADD(day, n + 1, @dtFirst) FROM d WHERE @nInterval > 0
			UNION ALL
			SELECT DATEADD(day, @nInterval, @dtFirst), N''总计'', CAST(''19000101'' AS datetime), DATEADD(day, @nInterval, @dtFirst))
		SELECT r.createdate, r.sDate' + @cols + N' FROM r ORDER BY r.createdate OPTION (MAXRECURSION 0)';
	EXEC sp_executesql @sql, N'@dtFirst datetime, @nInterval int', @dtFirst, @nInterval;
GO

-- Calls, visits and temporary orders (step 3) per building of a project for each of @dayCount days from
-- @firstDate, and a last row of zeros that the page adds the days into; columns createdate, sDate, nTelCount,
-- nVisitCount, then Tn per building n in id order.
CREATE PROCEDURE sp_SaleReport_dtGetRPTTeleAndVisit
	@firstDate datetime,
	@dayCount int,
	@nProjectID int
AS
	DECLARE @dtFirst datetime, @cols nvarchar(max), @zeros nvarchar(max), @sql nvarchar(max);
	SET @dtFirst = DATEADD(day, DATEDIFF(day, 0, @firstDate), 0);
	SET @cols = N'';
	SET @zeros = N'';
	SELECT @cols = @cols + N', (SELECT COUNT(*) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = 3 AND p.nCompleteStatus = 1 AND h.nBuildingID = ' + CAST(nBuildingID AS nvarchar(20)) + N'
				AND p.dtFinishTime >= DATEADD(day, n, @dtFirst) AND p.dtFinishTime < DATEADD(day, n + 1, @dtFirst)) AS T' + CAST(nBuildingID AS nvarchar(20)),
		@zeros = @zeros + N', 0'
	FROM Buildings WHERE nProjectID = @nProjectID ORDER BY nBuildingID;
	SET @sql = N'WITH d AS (SELECT 0 AS n UNION ALL SELECT n + 1 FROM d WHERE n + 1 < @dayCount)
		SELECT DATEADD(day, n, @dtFirst) AS createdate, CONVERT(varchar(10), DATEADD(day, n, @dtFirst), 120) AS sDate,
			(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 2
				AND f.dtEventTime >= DATEADD(day, n, @dtFirst) AND f.dtEventTime < DATEADD(day, n + 1, @dtFirst)) AS nTelCount,
			(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 3
				AND f.dtEventTime >= DATEADD(day, n, @dtFirst) AND f.dtEventTime < DATEADD(day, n + 1, @dtFirst)) AS nVisitCount' + @cols + N'
		FROM d WHERE @dayCount > 0
		UNION ALL
		SELECT DATEADD(day, @dayCount, @dtFirst), N''总计'', 0, 0' + @zeros + N'
		ORDER BY createdate OPTION (MAXRECURSION 0)';
	EXEC sp_executesql @sql, N'@dtFirst datetime, @dayCount int, @nProjectID int', @dtFirst, @dayCount, @nProjectID;
GO

-- Contracts signed from StatStart to StatEnd (SaleReportDB reads it as a table and as ContractsItemDetail rows).
CREATE PROCEDURE sp_SaleReport_dtGetContractsItem
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int,
	@StatStart datetime,
	@StatEnd datetime
AS
	SELECT c.nContractID,
		h.sBuildingName,
		h.sHouseName,
		c.sCustomerName,
		c.sContractNo,
		c.dtContractTime,
		c.dlBargainArea,
		c.dlSaleUnitPrice,
		c.dlSaleTotalPrices,
		CONVERT(varchar(20), CAST(c.dlDiscount AS decimal(18,2))) AS dlDiscount,
		c.sPaymentMethod,
		c.sSales
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND c.dtContractTime >= @StatStart
		AND c.dtContractTime < DATEADD(day, 1, @StatEnd)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
	ORDER BY c.dtContractTime, h.sHouseName;
GO

-- Formal deals (contracts signed) from StatStart to StatEnd, with the money paid on them.
CREATE PROCEDURE sp_SaleReport_dtGetRPTFormalDealItem
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int,
	@StatStart datetime,
	@StatEnd datetime
AS
	SELECT c.nContractID,
		h.sBuildingName,
		h.sHouseName,
		c.sCustomerName,
		c.sContractNo,
		c.dtSalesTime,
		c.dtContractTime,
		c.dlBargainArea,
		c.dlSaleUnitPrice,
		c.dlSaleTotalPrices,
		ISNULL((SELECT SUM(q.dlMoneyPayed) FROM ProcessEntry q WHERE q.nContractID = c.nContractID), 0) AS dlMoneyPayed,
		c.sSales
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND c.dtContractTime >= @StatStart
		AND c.dtContractTime < DATEADD(day, 1, @StatEnd)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
	ORDER BY c.dtContractTime, h.sHouseName;
GO

-- Houses given back from StatStart to StatEnd whose contract had been signed.
CREATE PROCEDURE sp_SaleReport_dtGetRPTFormalDealBack
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int,
	@StatStart datetime,
	@StatEnd datetime
AS
	SELECT c.nContractID,
		h.sBuildingName,
		h.sHouseName,
		c.sCustomerName,
		c.sContractNo,
		c.dtContractTime,
		c.dlSaleTotalPrices,
		b.dtApplyDate,
		b.sReason,
		b.dlBackHouseAmount,
		b.dlHandlingCharge
	FROM HouseBacks b
	JOIN Contracts c ON c.nContractID = b.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.dtContractTime IS NOT NULL
		AND b.dtApplyDate >= @StatStart
		AND b.dtApplyDate < DATEADD(day, 1, @StatEnd)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
	ORDER BY b.dtApplyDate, h.sHouseName;
GO

-- Houses given back and houses changed from StatStart to StatEnd.
CREATE PROCEDURE sp_SaleReport_dtGetBackAndChangeHouseItem
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int,
	@StatStart datetime,
	@StatEnd datetime
AS
	SELECT N'退房' AS sType,
		c.nContractID,
		h.sHouseName,
		CAST(NULL AS nvarchar(200)) AS sNewHouseName,
		c.sCustomerName,
		b.dtApplyDate,
		c.dlSaleTotalPrices AS dlOldPrices,
		CAST(NULL AS decimal(18,4)) AS dlNewPrices,
		b.dlHandlingCharge,
		b.sReason
	FROM HouseBacks b
	JOIN Contracts c ON c.nContractID = b.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE b.dtApplyDate >= @StatStart
		AND b.dtApplyDate < DATEADD(day, 1, @StatEnd)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
	UNION ALL
	SELECT N'换房', c.nContractID, h.sHouseName, nh.sHouseName, c.sCustomerName, x.dtApplyDate, x.dlOldPrices, x.dlNewPrices, x.dlHandlingCharge, x.sReason
	FROM HouseChanges x
	JOIN Contracts c ON c.nContractID = x.nOldContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	LEFT JOIN Houses nh ON nh.nHouseID = x.nNewHouseID
	WHERE x.dtApplyDate >= @StatStart
		AND x.dtApplyDate < DATEADD(day, 1, @StatEnd)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nUnitSN <= 0 OR h.nUnitSN = @nUnitSN)
		AND (@nFloorNO <= 0 OR h.nFloorNo = @nFloorNO)
		AND (@nHouseUseID <= 0 OR h.nHouseUseID = @nHouseUseID)
		AND (ISNULL(@sHouseName, '') IN ('', '0', '-1') OR h.sHouseName LIKE '%' + @sHouseName + '%' OR h.sHouseCode = @sHouseName OR CAST(h.nHouseID AS varchar(20)) = @sHouseName)
		AND (ISNULL(@sCustomerName, '') = '' OR c.sCustomerName LIKE '%' + @sCustomerName + '%')
	ORDER BY 6, 3;
GO

-- Customers of the project registered in the period.
CREATE PROCEDURE sp_SaleReport_rGetCustomersItemDetail
	@nProjectID int,
	@nRegionID int,
	@nBuildingID int,
	@nUnitSN int,
	@nFloorNO int,
	@sHouseName nvarchar(200),
	@sCustomerName nvarchar(200),
	@dtBegingDate datetime,
	@dtEndDate datetime,
	@nHouseUseID int
AS
	SELECT cu.nCustomerID,
		cu.sName,
		cu.sSex,
		cu.sMobile,
		cu.sTelephone,
		cu.sAddress,
		cu.sOperatorName,
		cu.dtRegisterSystemTime
	FROM Customers cu
	WHERE (@nProjectID <= 0 OR cu.nProjectID = @nProjectID)
		AND (ISNULL(@sCustomerName, '') = '' OR cu.sName LIKE '%' + @sCustomerName + '%')
		AND (@dtBegingDate IS NULL OR cu.dtRegisterSystemTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR cu.dtRegisterSystemTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY cu.dtRegisterSystemTime, cu.sName;
GO

-- Payments of the project's house contracts due from dtBeginDate to dtEndDate and still owed (the unreasonable
-- arrears list), with the late fee left; filters by period, region, building and product type (0/-1: all).
CREATE PROCEDURE sp_SaleReport_rGetRptOweStatisticDetail
	@nProjectID int,
	@nPeriodID int,
	@nRegionID int,
	@nBuildingID int,
	@nProductTypeID int,
	@dtBeginDate datetime,
	@dtEndDate datetime
AS
	SELECT c.nContractID, h.sBuildingName, h.sHouseName, c.sCustomerName, c.dtContractTime, c.dlBargainArea, c.dlSaleTotalPrices,
		SUM(ISNULL(p.dlMoneyPayed, 0)) AS dlMoneyPayed, SUM(ISNULL(p.dlMoneyPayLeft, 0)) AS dlMoneyPayLeft,
		CONVERT(varchar(30), SUM(ISNULL(p.dlLateFeePayLeft, 0))) AS sLateFeePayLeft
	FROM ProcessEntry p
	JOIN Contracts c ON c.nContractID = p.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1
		AND ISNULL(p.dlMoneyPayLeft, 0) > 0
		AND p.dtFinishTimeLimit >= @dtBeginDate AND p.dtFinishTimeLimit < DATEADD(day, 1, @dtEndDate)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nPeriodID <= 0 OR h.nPeriodID = @nPeriodID)
		AND (@nRegionID <= 0 OR h.nRegionID = @nRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nProductTypeID <= 0 OR p.nProductType = @nProductTypeID)
	GROUP BY c.nContractID, h.sBuildingName, h.sHouseName, c.sCustomerName, c.dtContractTime, c.dlBargainArea, c.dlSaleTotalPrices
	ORDER BY h.sBuildingName, h.sHouseName;
GO

-- Sales of a project per statistic point (one row each: temporary order, full order, signing, ...) in the period
-- of @dtStatDatetime (nStatDatetimeType 1 day, 2 week, 3 month, 4 quarter, 5 year) and from @dtStartDatetime on.
CREATE PROCEDURE sp_SaleReport_rStatSaleData
	@nProjectID int,
	@nStatDatetimeType int,
	@dtStatDatetime datetime,
	@dtStartDatetime datetime,
	@nProductType int
AS
	DECLARE @dtFrom datetime, @dtTo datetime;
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @dtStatDatetime) + 1, 0);
	SET @dtFrom = CASE @nStatDatetimeType
		WHEN 2 THEN DATEADD(day, -7, @dtTo)
		WHEN 3 THEN DATEADD(month, DATEDIFF(month, 0, @dtStatDatetime), 0)
		WHEN 4 THEN DATEADD(quarter, DATEDIFF(quarter, 0, @dtStatDatetime), 0)
		WHEN 5 THEN DATEADD(year, DATEDIFF(year, 0, @dtStatDatetime), 0)
		ELSE DATEADD(day, -1, @dtTo) END;
	SELECT rt.sParameterValue AS sStatName,
		(SELECT COUNT(*) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType)
				AND p.dtFinishTime >= @dtFrom AND p.dtFinishTime < @dtTo) AS nCurrentNumber,
		(SELECT ISNULL(SUM(c.dlBargainArea), 0) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType)
				AND p.dtFinishTime >= @dtFrom AND p.dtFinishTime < @dtTo) AS dlCurrentArea,
		(SELECT ISNULL(SUM(c.dlSaleTotalPrices), 0) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType)
				AND p.dtFinishTime >= @dtFrom AND p.dtFinishTime < @dtTo) AS dlCurrentAmount,
		(SELECT COUNT(*) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType)
				AND p.dtFinishTime >= @dtStartDatetime AND p.dtFinishTime < @dtTo) AS nAccumulativeNumber,
		(SELECT ISNULL(SUM(c.dlBargainArea), 0) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType)
				AND p.dtFinishTime >= @dtStartDatetime AND p.dtFinishTime < @dtTo) AS dlAccumulativeArea,
		(SELECT ISNULL(SUM(c.dlSaleTotalPrices), 0) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType)
				AND p.dtFinishTime >= @dtStartDatetime AND p.dtFinishTime < @dtTo) AS dlAccumulativeAmount
	FROM RunTimeParameter rt
	WHERE rt.sParameterName = 'StatisticPoint'
	ORDER BY rt.nID;
GO

-- A salesman's sales (nUserID 0 or -1: the whole project's) per statistic point from dtStartDate to dtEndDate and
-- in all up to dtEndDate.
CREATE PROCEDURE sp_SaleReport_rStatMySaleData
	@nProjectID int,
	@nUserID int,
	@dtStartDate datetime,
	@dtEndDate datetime,
	@nProductType int
AS
	DECLARE @dtTo datetime;
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @dtEndDate) + 1, 0);
	SELECT rt.sParameterValue AS sStatName,
		(SELECT COUNT(*) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType) AND (@nUserID <= 0 OR c.nUserID = @nUserID)
				AND p.dtFinishTime >= @dtStartDate AND p.dtFinishTime < @dtTo) AS nCurrentNumber,
		(SELECT ISNULL(SUM(c.dlBargainArea), 0) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType) AND (@nUserID <= 0 OR c.nUserID = @nUserID)
				AND p.dtFinishTime >= @dtStartDate AND p.dtFinishTime < @dtTo) AS dlCurrentArea,
		(SELECT ISNULL(SUM(c.dlSaleTotalPrices), 0) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType) AND (@nUserID <= 0 OR c.nUserID = @nUserID)
				AND p.dtFinishTime >= @dtStartDate AND p.dtFinishTime < @dtTo) AS dlCurrentAmount,
		(SELECT COUNT(*) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType) AND (@nUserID <= 0 OR c.nUserID = @nUserID)
				AND p.dtFinishTime < @dtTo) AS nAccumulativeNumber,
		(SELECT ISNULL(SUM(c.dlBargainArea), 0) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType) AND (@nUserID <= 0 OR c.nUserID = @nUserID)
				AND p.dtFinishTime < @dtTo) AS dlAccumulativeArea,
		(SELECT ISNULL(SUM(c.dlSaleTotalPrices), 0) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE p.nSystemOperateID = rt.nID AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
				AND (@nProductType <= 0 OR ISNULL(p.nProductType, 1) = @nProductType) AND (@nUserID <= 0 OR c.nUserID = @nUserID)
				AND p.dtFinishTime < @dtTo) AS dlAccumulativeAmount
	FROM RunTimeParameter rt
	WHERE rt.sParameterName = 'StatisticPoint'
	ORDER BY rt.nID;
GO

-- The orders a salesman took in a project from StartDay to EndDay.
CREATE PROCEDURE sp_SaleReport_rStatMySaleList
	@nProjectID int,
	@nOperatorID int,
	@StartDay datetime,
	@EndDay datetime
AS
	SELECT c.nContractID, h.sHouseName, c.sCustomerName, c.dtSalesTime, c.dtContractTime, c.dlBargainArea, c.dlSaleUnitPrice, c.dlSaleTotalPrices
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND c.nUserID = @nOperatorID
		AND c.dtSalesTime >= @StartDay AND c.dtSalesTime < DATEADD(day, DATEDIFF(day, 0, @EndDay) + 1, 0)
	ORDER BY c.dtSalesTime;
GO

-- Calls and visits of a project in the period of @dtStatDatetime (nStatDatetimeType 1 day, 2 week, 3 month,
-- 4 quarter, 5 year) and in all up to its end.
CREATE PROCEDURE sp_SaleReport_rStatContactData
	@nProjectID int,
	@nStatDatetimeType int,
	@dtStatDatetime datetime
AS
	DECLARE @dtFrom datetime, @dtTo datetime;
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @dtStatDatetime) + 1, 0);
	SET @dtFrom = CASE @nStatDatetimeType
		WHEN 2 THEN DATEADD(day, -7, @dtTo)
		WHEN 3 THEN DATEADD(month, DATEDIFF(month, 0, @dtStatDatetime), 0)
		WHEN 4 THEN DATEADD(quarter, DATEDIFF(quarter, 0, @dtStatDatetime), 0)
		WHEN 5 THEN DATEADD(year, DATEDIFF(year, 0, @dtStatDatetime), 0)
		ELSE DATEADD(day, -1, @dtTo) END;
	SELECT
		(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 2 AND f.dtEventTime >= @dtFrom AND f.dtEventTime < @dtTo) AS nCurrentTelNumber,
		(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 2 AND f.dtEventTime < @dtTo) AS nAccumulativeTelNumber,
		(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 3 AND f.dtEventTime >= @dtFrom AND f.dtEventTime < @dtTo) AS nCurrentVisitNumber,
		(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 3 AND f.dtEventTime < @dtTo) AS nAccumulativeVisitNumber;
GO

-- The stock of a project at the end of the period of @dtStatDatetime: unsold houses without and with a temporary
-- (priority) order, houses ordered and not signed, and the customers registered and signing in the period.
CREATE PROCEDURE sp_SaleReport_rStatStorageData
	@nProjectID int,
	@nStatDatetimeType int,
	@dtStatDatetime datetime,
	@nProductType int
AS
	DECLARE @dtFrom datetime, @dtTo datetime;
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @dtStatDatetime) + 1, 0);
	SET @dtFrom = CASE @nStatDatetimeType
		WHEN 2 THEN DATEADD(day, -7, @dtTo)
		WHEN 3 THEN DATEADD(month, DATEDIFF(month, 0, @dtStatDatetime), 0)
		WHEN 4 THEN DATEADD(quarter, DATEDIFF(quarter, 0, @dtStatDatetime), 0)
		WHEN 5 THEN DATEADD(year, DATEDIFF(year, 0, @dtStatDatetime), 0)
		ELSE DATEADD(day, -1, @dtTo) END;
	SELECT
		(SELECT COUNT(*) FROM Houses h WHERE h.nProjectID = @nProjectID AND h.nSaleStatusID = 1
			AND NOT EXISTS (SELECT 1 FROM PrecedencyContracts pc WHERE pc.nHouseID = h.nHouseID AND pc.nActivityStatus = 1)) AS nNotTempOrderStorageNumber,
		(SELECT COUNT(*) FROM Houses h WHERE h.nProjectID = @nProjectID AND h.nSaleStatusID = 1
			AND EXISTS (SELECT 1 FROM PrecedencyContracts pc WHERE pc.nHouseID = h.nHouseID AND pc.nActivityStatus = 1)) AS nInTempOrderStorageNumber,
		(SELECT COUNT(*) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE h.nProjectID = @nProjectID AND c.nActivityStatus = 1
			AND c.dtSalesTime < @dtTo AND (c.dtContractTime IS NULL OR c.dtContractTime >= @dtTo)) AS nInOrderStorageNumber,
		(SELECT COUNT(*) FROM Customers cu WHERE cu.nProjectID = @nProjectID AND cu.dtRegisterSystemTime >= @dtFrom AND cu.dtRegisterSystemTime < @dtTo) AS nRegisterCustomerNumber,
		ISNULL((SELECT SUM(h.dlBuildArea) FROM Houses h WHERE h.nProjectID = @nProjectID AND h.nSaleStatusID = 1
			AND NOT EXISTS (SELECT 1 FROM PrecedencyContracts pc WHERE pc.nHouseID = h.nHouseID AND pc.nActivityStatus = 1)), 0) AS dlNotTempOrderStorageArea,
		ISNULL((SELECT SUM(h.dlBuildArea) FROM Houses h WHERE h.nProjectID = @nProjectID AND h.nSaleStatusID = 1
			AND EXISTS (SELECT 1 FROM PrecedencyContracts pc WHERE pc.nHouseID = h.nHouseID AND pc.nActivityStatus = 1)), 0) AS dlInTempOrderStorageArea,
		ISNULL((SELECT SUM(h.dlBuildArea) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE h.nProjectID = @nProjectID AND c.nActivityStatus = 1
			AND c.dtSalesTime < @dtTo AND (c.dtContractTime IS NULL OR c.dtContractTime >= @dtTo)), 0) AS dlInOrderStorageArea,
		(SELECT COUNT(*) FROM Contracts c WHERE c.nProjectID = @nProjectID AND c.nActivityStatus = 1 AND c.dtContractTime >= @dtFrom AND c.dtContractTime < @dtTo) AS nSignCustomerNumber;
GO

-- The sales lines of the period: nStatType 0 gives the houses whose statistic-point step nTypeID was done,
-- another nStatType the houses whose step of that code was done (7 signing, 503 giving back, 550 money back; for
-- 550 the amount is the money paid).
CREATE PROCEDURE sp_SaleReport_rStatSalesReport
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@dtBeginDate datetime,
	@dtEndDate datetime,
	@nTypeID int,
	@nStatType int
AS
	SELECT c.nContractID, h.sBuildingName, h.sHouseName, c.sCustomerName, p.dtFinishTime AS dtDate, c.dlBargainArea AS dlArea,
		CASE WHEN @nStatType = 550 THEN p.dlMoneyPayed ELSE c.dlSaleTotalPrices END AS dlAmount, c.sSales
	FROM ProcessEntry p
	JOIN Contracts c ON c.nContractID = p.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE p.nCompleteStatus = 1
		AND ((@nStatType = 0 AND p.nSystemOperateID = @nTypeID AND c.nActivityStatus = 1) OR (@nStatType <> 0 AND p.nSystemOperateID = @nStatType))
		AND p.dtFinishTime >= @dtBeginDate AND p.dtFinishTime < DATEADD(day, 1, @dtEndDate)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
	ORDER BY p.dtFinishTime, h.sHouseName;
GO

-- Houses changed in the period: old and new house, customer, old and new price, reason.
CREATE PROCEDURE sp_SaleReport_rStatSalesChangeHouseReport
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@dtBeginDate datetime,
	@dtEndDate datetime,
	@nTypeID int
AS
	SELECT x.nHouseChangeID, h.sHouseName AS sOldHouseName, nh.sHouseName AS sNewHouseName, c.sCustomerName, x.dtApplyDate, x.dlOldPrices, x.dlNewPrices, x.sReason
	FROM HouseChanges x
	JOIN Contracts c ON c.nContractID = x.nOldContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	LEFT JOIN Houses nh ON nh.nHouseID = x.nNewHouseID
	WHERE x.dtApplyDate >= @dtBeginDate AND x.dtApplyDate < DATEADD(day, 1, @dtEndDate)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
	ORDER BY x.dtApplyDate;
GO

-- The daily report by house type (nstatDatetimeType 5) or by building (8): all houses, those ordered and not
-- signed, those whose statistic-point step was done, and the unsold ones (units, area, amount, price, share).
CREATE PROCEDURE sp_SaleReport_RptByStatisticPoint
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@dtBeginDate datetime,
	@dtEndDate datetime,
	@nStatPoint int,
	@nstatDatetimeType int
AS
	SELECT s.sName,
		s.nTotalCount, s.dlTotalArea, s.dlTotalAmount,
		s.nSubscribeCount, s.dlSubscribeArea, s.dlSubscribeAmount,
		CASE WHEN s.dlSubscribeArea > 0 THEN s.dlSubscribeAmount / s.dlSubscribeArea ELSE 0 END AS dlSubscribeUnitPrice,
		CASE WHEN s.nTotalCount > 0 THEN s.nSubscribeCount * 100.0 / s.nTotalCount ELSE 0 END AS dlSubscribeRate,
		s.nSoldCount, s.dlSoldArea, s.dlSoldAmount,
		CASE WHEN s.dlSoldArea > 0 THEN s.dlSoldAmount / s.dlSoldArea ELSE 0 END AS dlSoldUnitPrice,
		CASE WHEN s.nTotalCount > 0 THEN s.nSoldCount * 100.0 / s.nTotalCount ELSE 0 END AS dlSoldRate,
		s.nUnsoldCount, s.dlUnsoldArea, s.dlUnsoldAmount,
		CASE WHEN s.dlUnsoldArea > 0 THEN s.dlUnsoldAmount / s.dlUnsoldArea ELSE 0 END AS dlUnsoldUnitPrice,
		CASE WHEN s.nTotalCount > 0 THEN s.nUnsoldCount * 100.0 / s.nTotalCount ELSE 0 END AS dlUnsoldRate
	FROM (
		SELECT k.sName, COUNT(*) AS nTotalCount, ISNULL(SUM(k.dlBuildArea), 0) AS dlTotalArea, ISNULL(SUM(k.dlTotalPrices), 0) AS dlTotalAmount,
			SUM(k.bSubscribed) AS nSubscribeCount, ISNULL(SUM(k.bSubscribed * k.dlBuildArea), 0) AS dlSubscribeArea, ISNULL(SUM(k.bSubscribed * k.dlSaleTotalPrices), 0) AS dlSubscribeAmount,
			SUM(k.bSold) AS nSoldCount, ISNULL(SUM(k.bSold * k.dlBuildArea), 0) AS dlSoldArea, ISNULL(SUM(k.bSold * k.dlSaleTotalPrices), 0) AS dlSoldAmount,
			SUM(k.bUnsold) AS nUnsoldCount, ISNULL(SUM(k.bUnsold * k.dlBuildArea), 0) AS dlUnsoldArea, ISNULL(SUM(k.bUnsold * k.dlTotalPrices), 0) AS dlUnsoldAmount
		FROM (
			SELECT CASE WHEN @nstatDatetimeType = 5 THEN h.sHouseTypeName ELSE h.sBuildingName END AS sName,
				h.dlBuildArea, h.dlTotalPrices, c.dlSaleTotalPrices,
				CASE WHEN c.nContractID IS NOT NULL AND t.dtFinishTime IS NULL AND c.dtSalesTime >= @dtBeginDate AND c.dtSalesTime < DATEADD(day, 1, @dtEndDate) THEN 1 ELSE 0 END AS bSubscribed,
				CASE WHEN t.dtFinishTime >= @dtBeginDate AND t.dtFinishTime < DATEADD(day, 1, @dtEndDate) THEN 1 ELSE 0 END AS bSold,
				CASE WHEN c.nContractID IS NULL THEN 1 ELSE 0 END AS bUnsold
			FROM Houses h
			LEFT JOIN Contracts c ON c.nHouseID = h.nHouseID AND c.nActivityStatus = 1
			OUTER APPLY (SELECT MAX(p.dtFinishTime) AS dtFinishTime FROM ProcessEntry p
				WHERE p.nContractID = c.nContractID AND p.nSystemOperateID = @nStatPoint AND p.nCompleteStatus = 1) t
			WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
				AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
				AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
				AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
				AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
				AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
				AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
		) k
		GROUP BY k.sName
	) s
	ORDER BY s.sName;
GO

-- Mortgages of the contracts signed from sTimeFm to sTimeTo per bank, in four groups named "n:..." (1 loan paid,
-- with the average days from signing; 2 in hand; 3 not started; 4 overdue, with the longest and average delay).
CREATE PROCEDURE sp_SaleReport_rMortagageStatRpt
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@sTimeFm datetime,
	@sTimeTo datetime
AS
	SELECT m.nTID, CAST(m.nTID AS varchar(2)) + ':' + CASE m.nTID WHEN 1 THEN N'已放款' WHEN 2 THEN N'办理中' WHEN 3 THEN N'未办理' ELSE N'逾期' END AS sStatName,
		m.sTakeBank, COUNT(*) AS nHouseCount, ISNULL(SUM(m.dlTakeMoney), 0) AS dlAmount,
		ISNULL(AVG(CASE WHEN m.nTID = 1 THEN DATEDIFF(day, m.dtContractTime, m.dtDone) END), 0) AS nAverageReturnDays,
		ISNULL(MAX(CASE WHEN m.nTID = 4 THEN DATEDIFF(day, m.dtLimit, GETDATE()) END), 0) AS nOverMaxDays,
		ISNULL(AVG(CASE WHEN m.nTID = 4 THEN DATEDIFF(day, m.dtLimit, GETDATE()) END), 0) AS nAverageOverDays
	FROM (
		SELECT c.sTakeBank, c.dlTakeMoney, c.dtContractTime, t.dtDone, t.dtLimit,
			CASE WHEN t.dtDone IS NOT NULL THEN 1 WHEN t.dtLimit IS NULL THEN 3 WHEN t.dtLimit >= GETDATE() THEN 2 ELSE 4 END AS nTID
		FROM Contracts c
		JOIN Houses h ON h.nHouseID = c.nHouseID
		OUTER APPLY (SELECT MAX(CASE WHEN p.nCompleteStatus = 1 THEN p.dtFinishTime END) AS dtDone, MIN(p.dtFinishTimeLimit) AS dtLimit
			FROM ProcessEntry p WHERE p.nContractID = c.nContractID AND p.sItemName LIKE N'%按揭%') t
		WHERE c.nActivityStatus = 1 AND ISNULL(c.dlTakeMoney, 0) > 0
			AND c.dtContractTime >= @sTimeFm AND c.dtContractTime < DATEADD(day, 1, @sTimeTo)
			AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
			AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
			AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
			AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
			AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
			AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
			AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
	) m
	GROUP BY m.nTID, m.sTakeBank
	ORDER BY m.nTID, m.sTakeBank;
GO

-- The unsold houses (not sold at the statistic point; all points: sale status 1) in the area ranges (an end of
-- 0: no limit), summed by house type (nByHouseType 1) or by house use.
CREATE PROCEDURE sp_SaleReport_rGetStorageByHouseTypeUse
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nStatPoint int,
	@BeginUseArea decimal(18,4),
	@EndUseArea decimal(18,4),
	@BeginBuildArea decimal(18,4),
	@EndBuildArea decimal(18,4),
	@nByHouseType int
AS
	SELECT CASE WHEN @nByHouseType = 1 THEN h.sHouseTypeName ELSE h.sHouseUseName END AS sName,
		COUNT(*) AS nHouseCount, ISNULL(SUM(h.dlBuildArea), 0) AS dlBuildArea, ISNULL(SUM(h.dlUseArea), 0) AS dlUseArea, ISNULL(SUM(h.dlTotalPrices), 0) AS dlTotalPrices
	FROM Houses h
	WHERE ((@nStatPoint <= 0 AND h.nSaleStatusID = 1)
			OR (@nStatPoint > 0 AND NOT EXISTS (SELECT 1 FROM Contracts c JOIN ProcessEntry p ON p.nContractID = c.nContractID
				WHERE c.nHouseID = h.nHouseID AND c.nActivityStatus = 1 AND p.nSystemOperateID = @nStatPoint AND p.nCompleteStatus = 1)))
		AND (ISNULL(@EndUseArea, 0) <= 0 OR h.dlUseArea BETWEEN @BeginUseArea AND @EndUseArea)
		AND (ISNULL(@EndBuildArea, 0) <= 0 OR h.dlBuildArea BETWEEN @BeginBuildArea AND @EndBuildArea)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (@nFloorNo <= 0 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
	GROUP BY CASE WHEN @nByHouseType = 1 THEN h.sHouseTypeName ELSE h.sHouseUseName END
	ORDER BY 1;
GO

-- Houses sold from startTime to endTime (their statistic-point step done then) and the rest, summed by
-- region (nTotalType 1), building (2), house type (3) or project.
CREATE PROCEDURE sp_SaleReport_rGetSaleAnalysisByRegion
	@CompanyID int,
	@nProjectID int,
	@nStatPoint int,
	@nHouseTypeID int,
	@nPeriodID int,
	@nTotalType int,
	@startTime datetime,
	@endTime datetime
AS
	SELECT k.sRegionName, COUNT(*) AS nHouseCount, ISNULL(SUM(k.dlBuildArea), 0) AS dlBuildArea, ISNULL(SUM(k.dlTotalPrices), 0) AS dlTotalPrices,
		SUM(k.bSold) AS nSaleCount, ISNULL(SUM(k.bSold * k.dlBuildArea), 0) AS dlSaleArea, ISNULL(SUM(k.bSold * k.dlSaleTotalPrices), 0) AS dlSaleAmount,
		SUM(1 - k.bSold) AS nStorageCount, ISNULL(SUM((1 - k.bSold) * k.dlBuildArea), 0) AS dlStorageArea, ISNULL(SUM((1 - k.bSold) * k.dlTotalPrices), 0) AS dlStorageAmount
	FROM (
		SELECT CASE @nTotalType WHEN 1 THEN h.sRegionName WHEN 2 THEN h.sBuildingName WHEN 3 THEN h.sHouseTypeName ELSE h.sProjectName END AS sRegionName,
			h.dlBuildArea, h.dlTotalPrices, ISNULL(t.dlSaleTotalPrices, 0) AS dlSaleTotalPrices, CASE WHEN t.nContractID IS NULL THEN 0 ELSE 1 END AS bSold
		FROM Houses h
		OUTER APPLY (SELECT TOP 1 c.nContractID, c.dlSaleTotalPrices FROM Contracts c JOIN ProcessEntry p ON p.nContractID = c.nContractID
			WHERE c.nHouseID = h.nHouseID AND c.nActivityStatus = 1 AND p.nSystemOperateID = @nStatPoint AND p.nCompleteStatus = 1
				AND p.dtFinishTime >= @startTime AND p.dtFinishTime < DATEADD(day, 1, @endTime)) t
		WHERE (@CompanyID <= 0 OR h.nProjectID IN (SELECT rp.nProjectID FROM RealtyProjects rp WHERE rp.nCompanyID = @CompanyID))
			AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
			AND (@nHouseTypeID <= 0 OR h.nHouseTypeID = @nHouseTypeID)
			AND (@nPeriodID <= 0 OR h.nPeriodID = @nPeriodID)
	) k
	GROUP BY k.sRegionName
	ORDER BY k.sRegionName;
GO

-- Houses sold so far (their statistic-point step done) and the stock left, summed by region (nTotalType 1),
-- building (2), house type (3) or project.
CREATE PROCEDURE sp_SaleReport_rGetStorageAnalysisByRegion
	@CompanyID int,
	@nProjectID int,
	@nStatPoint int,
	@nHouseTypeID int,
	@nPeriodID int,
	@nTotalType int
AS
	SELECT k.sRegionName, COUNT(*) AS nHouseCount, ISNULL(SUM(k.dlBuildArea), 0) AS dlBuildArea, ISNULL(SUM(k.dlTotalPrices), 0) AS dlTotalPrices,
		SUM(k.bSold) AS nSaleCount, ISNULL(SUM(k.bSold * k.dlBuildArea), 0) AS dlSaleArea, ISNULL(SUM(k.bSold * k.dlSaleTotalPrices), 0) AS dlSaleAmount,
		SUM(1 - k.bSold) AS nStorageCount, ISNULL(SUM((1 - k.bSold) * k.dlBuildArea), 0) AS dlStorageArea, ISNULL(SUM((1 - k.bSold) * k.dlTotalPrices), 0) AS dlStorageAmount
	FROM (
		SELECT CASE @nTotalType WHEN 1 THEN h.sRegionName WHEN 2 THEN h.sBuildingName WHEN 3 THEN h.sHouseTypeName ELSE h.sProjectName END AS sRegionName,
			h.dlBuildArea, h.dlTotalPrices, ISNULL(t.dlSaleTotalPrices, 0) AS dlSaleTotalPrices, CASE WHEN t.nContractID IS NULL THEN 0 ELSE 1 END AS bSold
		FROM Houses h
		OUTER APPLY (SELECT TOP 1 c.nContractID, c.dlSaleTotalPrices FROM Contracts c JOIN ProcessEntry p ON p.nContractID = c.nContractID
			WHERE c.nHouseID = h.nHouseID AND c.nActivityStatus = 1 AND p.nSystemOperateID = @nStatPoint AND p.nCompleteStatus = 1) t
		WHERE (@CompanyID <= 0 OR h.nProjectID IN (SELECT rp.nProjectID FROM RealtyProjects rp WHERE rp.nCompanyID = @CompanyID))
			AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
			AND (@nHouseTypeID <= 0 OR h.nHouseTypeID = @nHouseTypeID)
			AND (@nPeriodID <= 0 OR h.nPeriodID = @nPeriodID)
	) k
	GROUP BY k.sRegionName
	ORDER BY k.sRegionName;
GO

-- Per project (of company nCompanyID; 0/-1 all) from dtBeginTime to dtEndTime: the share of houses sold, the
-- houses whose statistic-point step was done then (units, area, amount) and the money received, the same summed
-- up to dtEndTime, and the stock at dtBeginTime.
CREATE PROCEDURE sp_SaleReport_GetSaleDaysRpt
	@dtBeginTime datetime,
	@dtEndTime datetime,
	@nCompanyID int,
	@nStatPoint int,
	@nTarget int
AS
	DECLARE @dtTo datetime;
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @dtEndTime) + 1, 0);
	SELECT rp.sProjectName,
		CAST(CASE WHEN ISNULL(hc.nHouseCount, 0) > 0 THEN ISNULL(s.nAccCount, 0) * 100.0 / hc.nHouseCount ELSE 0 END AS decimal(18,2)) AS dlRatio,
		ISNULL(s.nSaleCount, 0) AS nSaleCount, ISNULL(s.dlSaleArea, 0) AS dlSaleArea, ISNULL(s.dlSaleAmount, 0) AS dlSaleAmount,
		ISNULL(r.dlReturnAmount, 0) AS dlReturnAmount,
		ISNULL(s.nAccCount, 0) AS dlAccSaleCount, ISNULL(s.dlAccSaleArea, 0) AS dlAccSaleArea, ISNULL(s.dlAccSaleAmount, 0) AS dlAccSaleAmount,
		ISNULL(r.dlAccReturnAmount, 0) AS dlAccReturnAmount,
		ISNULL(hc.nHouseCount, 0) - ISNULL(s.nBeforeCount, 0) AS nBeginCount,
		ISNULL(hc.dlHouseArea, 0) - ISNULL(s.dlBeforeArea, 0) AS dlBeginArea
	FROM RealtyProjects rp
	LEFT JOIN (
		SELECT h.nProjectID,
			SUM(CASE WHEN p.dtFinishTime >= @dtBeginTime AND p.dtFinishTime < @dtTo THEN 1 ELSE 0 END) AS nSaleCount,
			SUM(CASE WHEN p.dtFinishTime >= @dtBeginTime AND p.dtFinishTime < @dtTo THEN c.dlBargainArea ELSE 0 END) AS dlSaleArea,
			SUM(CASE WHEN p.dtFinishTime >= @dtBeginTime AND p.dtFinishTime < @dtTo THEN c.dlSaleTotalPrices ELSE 0 END) AS dlSaleAmount,
			SUM(CASE WHEN p.dtFinishTime < @dtTo THEN 1 ELSE 0 END) AS nAccCount,
			SUM(CASE WHEN p.dtFinishTime < @dtTo THEN c.dlBargainArea ELSE 0 END) AS dlAccSaleArea,
			SUM(CASE WHEN p.dtFinishTime < @dtTo THEN c.dlSaleTotalPrices ELSE 0 END) AS dlAccSaleAmount,
			SUM(CASE WHEN p.dtFinishTime < @dtBeginTime THEN 1 ELSE 0 END) AS nBeforeCount,
			SUM(CASE WHEN p.dtFinishTime < @dtBeginTime THEN h.dlBuildArea ELSE 0 END) AS dlBeforeArea
		FROM ProcessEntry p
		JOIN Contracts c ON c.nContractID = p.nContractID
		JOIN Houses h ON h.nHouseID = c.nHouseID
		WHERE p.nSystemOperateID = @nStatPoint AND p.nCompleteStatus = 1 AND c.nActivityStatus = 1
		GROUP BY h.nProjectID
	) s ON s.nProjectID = rp.nProjectID
	LEFT JOIN (
		SELECT nProjectID,
			SUM(CASE WHEN dtReceiptDate >= @dtBeginTime AND dtReceiptDate < @dtTo THEN dlMoneyPayed ELSE 0 END) AS dlReturnAmount,
			SUM(CASE WHEN dtReceiptDate < @dtTo THEN dlMoneyPayed ELSE 0 END) AS dlAccReturnAmount
		FROM Receipts
		GROUP BY nProjectID
	) r ON r.nProjectID = rp.nProjectID
	LEFT JOIN (SELECT nProjectID, COUNT(*) AS nHouseCount, SUM(dlBuildArea) AS dlHouseArea FROM Houses GROUP BY nProjectID) hc ON hc.nProjectID = rp.nProjectID
	WHERE @nCompanyID <= 0 OR rp.nCompanyID = @nCompanyID
	ORDER BY rp.nProjectID;
GO

-- The day and week form of the same report (GetSaleDaysRpt).
CREATE PROCEDURE sp_SaleReport_rGetStatDailyRpt
	@sBeginTm datetime,
	@sEndTm datetime,
	@nCompanyID int,
	@nStatPoint int,
	@nTarget int
AS
	EXEC sp_SaleReport_GetSaleDaysRpt @sBeginTm, @sEndTm, @nCompanyID, @nStatPoint, @nTarget;
GO

-- Signings of a project per day of the month of @dt, residences and shops apart (amount, area, down payment,
-- loan), and the money of the day (receipts, mortgage money, late fees, their sum).
CREATE PROCEDURE sp_SaleReport_GetSignReturn
	@nProjectID int,
	@dt datetime
AS
	DECLARE @r TABLE (nOrder int, sDate nvarchar(20), dtFrom datetime, dtTo datetime);
	DECLARE @dtDay datetime, @dtEnd datetime;
	SET @dtDay = DATEADD(month, DATEDIFF(month, 0, @dt), 0);
	SET @dtEnd = DATEADD(month, 1, @dtDay);
	WHILE @dtDay < @dtEnd
	BEGIN
		INSERT INTO @r VALUES (1, CONVERT(varchar(10), @dtDay, 120), @dtDay, DATEADD(day, 1, @dtDay));
		SET @dtDay = DATEADD(day, 1, @dtDay);
	END
	SELECT r.sDate,
		ISNULL((SELECT SUM(c.dlSaleTotalPrices) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlHouseSignAmount,
		ISNULL((SELECT SUM(c.dlBargainArea) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlHouseSignArea,
		ISNULL((SELECT SUM(c.dlFirstMoney) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlHouseFirstMoney,
		ISNULL((SELECT SUM(c.dlTakeMoney) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlHouseLoanAmount,
		ISNULL((SELECT SUM(c.dlSaleTotalPrices) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND h.sHouseUseName LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlShopSignAmount,
		ISNULL((SELECT SUM(c.dlBargainArea) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND h.sHouseUseName LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlShopSignArea,
		ISNULL((SELECT SUM(c.dlFirstMoney) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND h.sHouseUseName LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlShopFirstMoney,
		ISNULL((SELECT SUM(c.dlTakeMoney) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND h.sHouseUseName LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlShopLoanAmount,
		ISNULL((SELECT SUM(x.dlMoneyPayed) FROM Receipts x WHERE x.nProjectID = @nProjectID AND x.dtReceiptDate >= r.dtFrom AND x.dtReceiptDate < r.dtTo), 0) AS dlPayAmount,
		ISNULL((SELECT SUM(p.dlMoneyPayed) FROM ProcessEntry p WHERE p.nProjectID = @nProjectID AND p.nCompleteStatus = 1 AND p.sItemName LIKE N'%按揭%' AND p.dtFinishTime >= r.dtFrom AND p.dtFinishTime < r.dtTo), 0) AS dlMortgageAmount,
		ISNULL((SELECT SUM(p.dlLateFeePayed) FROM ProcessEntry p WHERE p.nProjectID = @nProjectID AND p.dtFinishTime >= r.dtFrom AND p.dtFinishTime < r.dtTo), 0) AS dlDelayAmount,
		ISNULL((SELECT SUM(x.dlMoneyPayed) FROM Receipts x WHERE x.nProjectID = @nProjectID AND x.dtReceiptDate >= r.dtFrom AND x.dtReceiptDate < r.dtTo), 0) + ISNULL((SELECT SUM(p.dlMoneyPayed) FROM ProcessEntry p WHERE p.nProjectID = @nProjectID AND p.nCompleteStatus = 1 AND p.sItemName LIKE N'%按揭%' AND p.dtFinishTime >= r.dtFrom AND p.dtFinishTime < r.dtTo), 0) + ISNULL((SELECT SUM(p.dlLateFeePayed) FROM ProcessEntry p WHERE p.nProjectID = @nProjectID AND p.dtFinishTime >= r.dtFrom AND p.dtFinishTime < r.dtTo), 0) AS dlDayTotal
	FROM @r r
	ORDER BY r.nOrder, r.dtFrom;
GO

-- The same figures for a start row (all up to @dtStartDate) and each of the @dayValue days after it.
CREATE PROCEDURE sp_SaleReport_dtGetRPTContractstat
	@dtStartDate datetime,
	@dayValue int,
	@nProjectID int
AS
	DECLARE @r TABLE (nOrder int, sDate nvarchar(20), dtFrom datetime, dtTo datetime);
	DECLARE @dtDay datetime, @n int;
	SET @dtDay = DATEADD(day, DATEDIFF(day, 0, @dtStartDate) + 1, 0);
	INSERT INTO @r VALUES (0, N'本月起始数据', '19000101', @dtDay);
	SET @n = 0;
	WHILE @n < @dayValue
	BEGIN
		INSERT INTO @r VALUES (1, CONVERT(varchar(10), DATEADD(day, @n, @dtDay), 120), DATEADD(day, @n, @dtDay), DATEADD(day, @n + 1, @dtDay));
		SET @n = @n + 1;
	END
	SELECT r.sDate,
		ISNULL((SELECT SUM(c.dlSaleTotalPrices) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlHouseSignAmount,
		ISNULL((SELECT SUM(c.dlBargainArea) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlHouseSignArea,
		ISNULL((SELECT SUM(c.dlFirstMoney) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlHouseFirstMoney,
		ISNULL((SELECT SUM(c.dlTakeMoney) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlHouseLoanAmount,
		ISNULL((SELECT SUM(c.dlSaleTotalPrices) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND h.sHouseUseName LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlShopSignAmount,
		ISNULL((SELECT SUM(c.dlBargainArea) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND h.sHouseUseName LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlShopSignArea,
		ISNULL((SELECT SUM(c.dlFirstMoney) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND h.sHouseUseName LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlShopFirstMoney,
		ISNULL((SELECT SUM(c.dlTakeMoney) FROM Contracts c JOIN Houses h ON h.nHouseID = c.nHouseID WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID AND h.sHouseUseName LIKE N'%商%' AND c.dtContractTime >= r.dtFrom AND c.dtContractTime < r.dtTo), 0) AS dlShopLoanAmount,
		ISNULL((SELECT SUM(x.dlMoneyPayed) FROM Receipts x WHERE x.nProjectID = @nProjectID AND x.dtReceiptDate >= r.dtFrom AND x.dtReceiptDate < r.dtTo), 0) AS dlPayAmount,
		ISNULL((SELECT SUM(p.dlMoneyPayed) FROM ProcessEntry p WHERE p.nProjectID = @nProjectID AND p.nCompleteStatus = 1 AND p.sItemName LIKE N'%按揭%' AND p.dtFinishTime >= r.dtFrom AND p.dtFinishTime < r.dtTo), 0) AS dlMortgageAmount,
		ISNULL((SELECT SUM(p.dlLateFeePayed) FROM ProcessEntry p WHERE p.nProjectID = @nProjectID AND p.dtFinishTime >= r.dtFrom AND p.dtFinishTime < r.dtTo), 0) AS dlDelayAmount,
		ISNULL((SELECT SUM(x.dlMoneyPayed) FROM Receipts x WHERE x.nProjectID = @nProjectID AND x.dtReceiptDate >= r.dtFrom AND x.dtReceiptDate < r.dtTo), 0) + ISNULL((SELECT SUM(p.dlMoneyPayed) FROM ProcessEntry p WHERE p.nProjectID = @nProjectID AND p.nCompleteStatus = 1 AND p.sItemName LIKE N'%按揭%' AND p.dtFinishTime >= r.dtFrom AND p.dtFinishTime < r.dtTo), 0) + ISNULL((SELECT SUM(p.dlLateFeePayed) FROM ProcessEntry p WHERE p.nProjectID = @nProjectID AND p.dtFinishTime >= r.dtFrom AND p.dtFinishTime < r.dtTo), 0) AS dlDayTotal
	FROM @r r
	ORDER BY r.nOrder, r.dtFrom;
GO

-- Customers of a project per month from dateBegin to dateEnd: all registered so far, new ones, customers who
-- signed, new ones who signed, calls, visits, and the share of new customers who signed.
CREATE PROCEDURE sp_SaleReport_dtGetRPTCustomersStat
	@dateBegin datetime,
	@dateEnd datetime,
	@nProjectID int
AS
	WITH m AS (
		SELECT DATEADD(month, DATEDIFF(month, 0, @dateBegin), 0) AS dtMonth
		UNION ALL
		SELECT DATEADD(month, 1, dtMonth) FROM m WHERE DATEADD(month, 1, dtMonth) <= @dateEnd
	)
	SELECT CONVERT(varchar(7), k.dtMonth, 120) AS sMonth, k.nTotalCustomer, k.nNewCustomer, k.nDealCustomer, k.nNewDealCustomer, k.nTelCustomer, k.nVisitCustomer,
		CAST(CASE WHEN k.nNewCustomer > 0 THEN k.nNewDealCustomer * 100.0 / k.nNewCustomer ELSE 0 END AS decimal(18,2)) AS dlDealRate
	FROM (
		SELECT m.dtMonth,
			(SELECT COUNT(*) FROM Customers cu WHERE cu.nProjectID = @nProjectID AND cu.dtRegisterSystemTime < DATEADD(month, 1, m.dtMonth)) AS nTotalCustomer,
			(SELECT COUNT(*) FROM Customers cu WHERE cu.nProjectID = @nProjectID AND cu.dtRegisterSystemTime >= m.dtMonth AND cu.dtRegisterSystemTime < DATEADD(month, 1, m.dtMonth)) AS nNewCustomer,
			(SELECT COUNT(DISTINCT hc.nCustomerID) FROM House2Customer hc JOIN Contracts c ON c.nContractID = hc.nContractID
				WHERE c.nProjectID = @nProjectID AND c.nActivityStatus = 1 AND c.dtContractTime >= m.dtMonth AND c.dtContractTime < DATEADD(month, 1, m.dtMonth)) AS nDealCustomer,
			(SELECT COUNT(DISTINCT hc.nCustomerID) FROM House2Customer hc JOIN Contracts c ON c.nContractID = hc.nContractID JOIN Customers cu ON cu.nCustomerID = hc.nCustomerID
				WHERE c.nProjectID = @nProjectID AND c.nActivityStatus = 1 AND c.dtContractTime >= m.dtMonth AND c.dtContractTime < DATEADD(month, 1, m.dtMonth)
					AND cu.dtRegisterSystemTime >= m.dtMonth AND cu.dtRegisterSystemTime < DATEADD(month, 1, m.dtMonth)) AS nNewDealCustomer,
			(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 2 AND f.dtEventTime >= m.dtMonth AND f.dtEventTime < DATEADD(month, 1, m.dtMonth)) AS nTelCustomer,
			(SELECT COUNT(*) FROM CustomerEvents f WHERE f.nProjectID = @nProjectID AND f.nEventTypeID = 3 AND f.dtEventTime >= m.dtMonth AND f.dtEventTime < DATEADD(month, 1, m.dtMonth)) AS nVisitCustomer
		FROM m
	) k
	ORDER BY k.dtMonth
	OPTION (MAXRECURSION 0);
GO

-- A project per month from StartDate to EndDate: new customers, houses sold at the statistic point, priority
-- orders, customers who signed, area and amount sold, and the share of the project's houses sold that month.
CREATE PROCEDURE sp_SaleReport_dtGetRPTProjectStat
	@StartDate datetime,
	@EndDate datetime,
	@nProjectID int,
	@nStatPoint int
AS
	WITH m AS (
		SELECT DATEADD(month, DATEDIFF(month, 0, @StartDate), 0) AS dtMonth
		UNION ALL
		SELECT DATEADD(month, 1, dtMonth) FROM m WHERE DATEADD(month, 1, dtMonth) <= @EndDate
	)
	SELECT CONVERT(varchar(7), k.dtMonth, 120) AS sMonth, k.nCustomerCount, k.nSaleCount, k.nSincerityCount, k.nDealCount, k.dlSaleArea, k.dlSaleAmount,
		CAST(CASE WHEN k.nHouseCount > 0 THEN k.nSaleCount * 100.0 / k.nHouseCount ELSE 0 END AS decimal(18,2)) AS dlSaleRate
	FROM (
		SELECT m.dtMonth,
			(SELECT COUNT(*) FROM Customers cu WHERE cu.nProjectID = @nProjectID AND cu.dtRegisterSystemTime >= m.dtMonth AND cu.dtRegisterSystemTime < DATEADD(month, 1, m.dtMonth)) AS nCustomerCount,
			(SELECT COUNT(*) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID
				WHERE c.nProjectID = @nProjectID AND c.nActivityStatus = 1 AND p.nSystemOperateID = @nStatPoint AND p.nCompleteStatus = 1
					AND p.dtFinishTime >= m.dtMonth AND p.dtFinishTime < DATEADD(month, 1, m.dtMonth)) AS nSaleCount,
			(SELECT COUNT(*) FROM PrecedencyContracts pc WHERE pc.nProjectID = @nProjectID AND pc.dtSalesTime >= m.dtMonth AND pc.dtSalesTime < DATEADD(month, 1, m.dtMonth)) AS nSincerityCount,
			(SELECT COUNT(DISTINCT hc.nCustomerID) FROM House2Customer hc JOIN Contracts c ON c.nContractID = hc.nContractID
				WHERE c.nProjectID = @nProjectID AND c.nActivityStatus = 1 AND c.dtContractTime >= m.dtMonth AND c.dtContractTime < DATEADD(month, 1, m.dtMonth)) AS nDealCount,
			ISNULL((SELECT SUM(c.dlBargainArea) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID
				WHERE c.nProjectID = @nProjectID AND c.nActivityStatus = 1 AND p.nSystemOperateID = @nStatPoint AND p.nCompleteStatus = 1
					AND p.dtFinishTime >= m.dtMonth AND p.dtFinishTime < DATEADD(month, 1, m.dtMonth)), 0) AS dlSaleArea,
			ISNULL((SELECT SUM(c.dlSaleTotalPrices) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID
				WHERE c.nProjectID = @nProjectID AND c.nActivityStatus = 1 AND p.nSystemOperateID = @nStatPoint AND p.nCompleteStatus = 1
					AND p.dtFinishTime >= m.dtMonth AND p.dtFinishTime < DATEADD(month, 1, m.dtMonth)), 0) AS dlSaleAmount,
			(SELECT COUNT(*) FROM Houses h WHERE h.nProjectID = @nProjectID) AS nHouseCount
		FROM m
	) k
	ORDER BY k.dtMonth
	OPTION (MAXRECURSION 0);
GO

-- Temporary deals (orders not signed) of a project given back from StartTime to EndTime.
CREATE PROCEDURE sp_SaleReport_dtGetRPTTemporaryDealBack
	@StartTime datetime,
	@EndTime datetime,
	@nProjectID int
AS
	SELECT c.nContractID, h.sBuildingName, h.sHouseName, c.sCustomerName, c.dtSalesTime, c.dlSaleTotalPrices, b.dtApplyDate, b.sReason, b.dlBackHouseAmount, b.dlHandlingCharge
	FROM HouseBacks b
	JOIN Contracts c ON c.nContractID = b.nContractID
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE h.nProjectID = @nProjectID AND c.dtContractTime IS NULL
		AND b.dtApplyDate >= @StartTime AND b.dtApplyDate < DATEADD(day, 1, @EndTime)
	ORDER BY b.dtApplyDate, h.sHouseName;
GO

-- Temporary deals (orders) of a project taken from dtStartdate to dtEnddate, with their signing date if signed since.
CREATE PROCEDURE sp_SaleReport_dtGetRPTTemporaryDealItem
	@dtStartdate datetime,
	@dtEnddate datetime,
	@nProjectID int
AS
	SELECT c.nContractID, h.sBuildingName, h.sHouseName, c.sCustomerName, c.dtSalesTime, c.dlBargainArea, c.dlSaleUnitPrice, c.dlSaleTotalPrices, c.dlFirstMoney, c.dtContractTime, c.sSales
	FROM Contracts c
	JOIN Houses h ON h.nHouseID = c.nHouseID
	WHERE c.nActivityStatus = 1 AND h.nProjectID = @nProjectID
		AND c.dtSalesTime >= @dtStartdate AND c.dtSalesTime < DATEADD(day, 1, @dtEnddate)
	ORDER BY c.dtSalesTime, h.sHouseName;
GO

-- Mortgage money per bank of a project's contracts, by building region (the regions of the project, or the one
-- region given; Project and Region are ids as text, -1 all regions): money arrived from sStartDate to sEndDate,
-- money arrived up to sEndDate, loans paid out in the period and houses given back in the period, each with the
-- regions' subtotal; columns BankID, sBankName, then Gg_Rn per group g and region n and Gg_Total.
CREATE PROCEDURE sp_Report_rGetMortagageStat_SolbeVio
	@sStartDate datetime,
	@sEndDate datetime,
	@Project nvarchar(20),
	@Region nvarchar(20)
AS
	DECLARE @nProjectID int, @nRegionID int, @dtFrom datetime, @dtTo datetime, @g int, @tpl nvarchar(max), @cols nvarchar(max), @sql nvarchar(max);
	SET @nProjectID = CAST(@Project AS int);
	SET @nRegionID = CAST(@Region AS int);
	SET @dtFrom = DATEADD(day, DATEDIFF(day, 0, @sStartDate), 0);
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @sEndDate) + 1, 0);
	SET @cols = N'';
	SET @g = 1;
	WHILE @g <= 4
	BEGIN
		SET @tpl = CASE @g
			WHEN 1 THEN N'ISNULL((SELECT SUM(p.dlMoneyPayed) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
				WHERE c.nTakeBankID = b.nBankID AND h.nProjectID = @nProjectID AND {R} AND p.nCompleteStatus = 1 AND p.sItemName LIKE @sMortgage
					AND p.dtFinishTime >= @dtFrom AND p.dtFinishTime < @dtTo), 0)'
			WHEN 2 THEN N'ISNULL((SELECT SUM(p.dlMoneyPayed) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
				WHERE c.nTakeBankID = b.nBankID AND h.nProjectID = @nProjectID AND {R} AND p.nCompleteStatus = 1 AND p.sItemName LIKE @sMortgage
					AND p.dtFinishTime < @dtTo), 0)'
			WHEN 3 THEN N'(SELECT COUNT(*) FROM ProcessEntry p JOIN Contracts c ON c.nContractID = p.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
				WHERE c.nTakeBankID = b.nBankID AND h.nProjectID = @nProjectID AND {R} AND p.nCompleteStatus = 1 AND p.sItemName LIKE @sMortgage
					AND p.dtFinishTime >= @dtFrom AND p.dtFinishTime < @dtTo)'
			ELSE N'(SELECT COUNT(*) FROM HouseBacks hb JOIN Contracts c ON c.nContractID = hb.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
				WHERE c.nTakeBankID = b.nBankID AND h.nProjectID = @nProjectID AND {R} AND hb.dtApplyDate >= @dtFrom AND hb.dtApplyDate < @dtTo)' END;
		SELECT @cols = @cols + N', ' + REPLACE(@tpl, N'{R}', N'h.nRegionID = ' + CAST(nRegionID AS nvarchar(20)))
			+ N' AS G' + CAST(@g AS nvarchar(2)) + N'_R' + CAST(nRegionID AS nvarchar(20))
		FROM BuildingRegions
		WHERE nProjectID = @nProjectID AND (@nRegionID = -1 OR nRegionID = @nRegionID)
		ORDER BY nBuildingRegionID;
		SET @cols = @cols + N', ' + REPLACE(@tpl, N'{R}', N'(@nRegionID = -1 OR h.nRegionID = @nRegionID)') + N' AS G' + CAST(@g AS nvarchar(2)) + N'_Total';
		SET @g = @g + 1;
	END
	SET @sql = N'SELECT b.nBankID AS BankID, b.sBankName' + @cols + N'
		FROM Banks b
		WHERE b.nBankID IN (SELECT c.nTakeBankID FROM Contracts c WHERE c.nProjectID = @nProjectID)
		ORDER BY b.nBankID';
	EXEC sp_executesql @sql, N'@nProjectID int, @nRegionID int, @dtFrom datetime, @dtTo datetime, @sMortgage nvarchar(20)',
		@nProjectID, @nRegionID, @dtFrom, @dtTo, N'%按揭%';
GO

-- A project's sales statement (ids as text, -1 all) as six result sets, which the data layer names LastSale,
-- Sale, CancelSale, TotalSale, Storage and Detail: signings up to the day before dStartDate, from dStartDate to
-- dEndDate and up to dEndDate (rows residence, business, parking, total: units, area, amount, average price,
-- money back, share sold, share of the amount received); houses given back in the period; the unsold stock; the
-- project's particulars.
CREATE PROCEDURE sp_Report_GetSaleStat_ixsaFen
	@dStartDate datetime,
	@dEndDate datetime,
	@ProjectID nvarchar(20),
	@RegionID nvarchar(20),
	@PeriodID nvarchar(20),
	@BuildingID nvarchar(20)
AS
	DECLARE @nProjectID int, @nRegionID int, @nPeriodID int, @nBuildingID int, @dtFrom datetime, @dtTo datetime;
	SET @nProjectID = CAST(@ProjectID AS int);
	SET @nRegionID = CAST(@RegionID AS int);
	SET @nPeriodID = CAST(@PeriodID AS int);
	SET @nBuildingID = CAST(@BuildingID AS int);
	SET @dtFrom = DATEADD(day, DATEDIFF(day, 0, @dStartDate), 0);
	SET @dtTo = DATEADD(day, DATEDIFF(day, 0, @dEndDate) + 1, 0);

	-- every unit in scope: category (1 residence, 2 business, 3 parking), area, amount and date of its signed
	-- contract, and whether it is unsold
	DECLARE @u TABLE (nCat int, nContractID int, nProductID int, dlArea decimal(18,4), dlAmount decimal(18,4), dtSign datetime, bUnsold int);
	INSERT INTO @u
	SELECT CASE WHEN h.sHouseUseName LIKE N'%商%' THEN 2 ELSE 1 END, c.nContractID, h.nHouseID,
		ISNULL(c.dlBargainArea, h.dlBuildArea), ISNULL(c.dlSaleTotalPrices, 0), c.dtContractTime, CASE WHEN h.nSaleStatusID = 1 THEN 1 ELSE 0 END
	FROM Houses h
	LEFT JOIN Contracts c ON c.nHouseID = h.nHouseID AND c.nActivityStatus = 1
	WHERE (@nProjectID = -1 OR h.nProjectID = @nProjectID) AND (@nRegionID = -1 OR h.nRegionID = @nRegionID)
		AND (@nPeriodID = -1 OR h.nPeriodID = @nPeriodID) AND (@nBuildingID = -1 OR h.nBuildingID = @nBuildingID);
	INSERT INTO @u
	SELECT 3, pc.nParkingContractID, pk.nParkingID, ISNULL(pc.dlParkingArea, pk.dlArea), ISNULL(pc.dlParkingTotalPrice, 0), pc.dtContractTime, CASE WHEN pk.nSaleStatusID = 1 THEN 1 ELSE 0 END
	FROM Parkings pk
	LEFT JOIN ParkingContracts pc ON pc.nParkingID = pk.nParkingID AND pc.nActivityStatus = 1
	WHERE (@nProjectID = -1 OR pk.nProjectID = @nProjectID) AND (@nRegionID = -1 OR pk.nRegionID = @nRegionID)
		AND (@nBuildingID = -1 OR pk.nBuildingID = @nBuildingID);

	DECLARE @cat TABLE (nCat int);
	INSERT INTO @cat VALUES (1);
	INSERT INTO @cat VALUES (2);
	INSERT INTO @cat VALUES (3);
	INSERT INTO @cat VALUES (4);

	-- signings and money back in a range, per category (4: all)
	DECLARE @s TABLE (nSet int, nCat int, SaleNum int, SaleArea decimal(18,4), SaleAmount decimal(18,4), BackMoney decimal(18,4));
	INSERT INTO @s
	SELECT w.nSet, k.nCat,
		(SELECT COUNT(*) FROM @u u WHERE (k.nCat = 4 OR u.nCat = k.nCat) AND u.dtSign >= w.dtFrom AND u.dtSign < w.dtTo),
		ISNULL((SELECT SUM(u.dlArea) FROM @u u WHERE (k.nCat = 4 OR u.nCat = k.nCat) AND u.dtSign >= w.dtFrom AND u.dtSign < w.dtTo), 0),
		ISNULL((SELECT SUM(u.dlAmount) FROM @u u WHERE (k.nCat = 4 OR u.nCat = k.nCat) AND u.dtSign >= w.dtFrom AND u.dtSign < w.dtTo), 0),
		ISNULL((SELECT SUM(r.dlMoneyPayed) FROM Receipts r JOIN @u u ON u.nContractID IS NOT NULL
				AND ((u.nCat < 3 AND r.nProductType = 1 AND r.nContractID = u.nContractID) OR (u.nCat = 3 AND r.nProductType = 2 AND r.nProductID = u.nProductID))
			WHERE (k.nCat = 4 OR u.nCat = k.nCat) AND r.dtReceiptDate >= w.dtFrom AND r.dtReceiptDate < w.dtTo), 0)
	FROM @cat k
	CROSS JOIN (SELECT 1 AS nSet, CAST('19000101' AS datetime) AS dtFrom, @dtFrom AS dtTo
		UNION ALL SELECT 2, @dtFrom, @dtTo
		UNION ALL SELECT 3, CAST('19000101' AS datetime), @dtTo) w;

	SELECT s.SaleNum, s.SaleArea, s.SaleAmount,
		CASE WHEN s.SaleArea > 0 THEN s.SaleAmount / s.SaleArea ELSE 0 END AS AveragePrice,
		s.BackMoney,
		CASE WHEN t.nUnits > 0 THEN s.SaleNum * 100.0 / t.nUnits ELSE 0 END AS SaleRate,
		CASE WHEN s.SaleAmount > 0 THEN s.BackMoney * 100 / s.SaleAmount ELSE 0 END AS Rate
	FROM @s s
	CROSS APPLY (SELECT COUNT(*) AS nUnits FROM @u u WHERE s.nCat = 4 OR u.nCat = s.nCat) t
	WHERE s.nSet = 1 ORDER BY s.nCat;

	SELECT s.SaleNum, s.SaleArea, s.SaleAmount,
		CASE WHEN s.SaleArea > 0 THEN s.SaleAmount / s.SaleArea ELSE 0 END AS AveragePrice,
		s.BackMoney,
		CASE WHEN t.nUnits > 0 THEN s.SaleNum * 100.0 / t.nUnits ELSE 0 END AS SaleRate,
		CASE WHEN s.SaleAmount > 0 THEN s.BackMoney * 100 / s.SaleAmount ELSE 0 END AS Rate
	FROM @s s
	CROSS APPLY (SELECT COUNT(*) AS nUnits FROM @u u WHERE s.nCat = 4 OR u.nCat = s.nCat) t
	WHERE s.nSet = 2 ORDER BY s.nCat;

	SELECT
		(SELECT COUNT(*) FROM HouseBacks b JOIN Contracts c ON c.nContractID = b.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE (k.nCat = 4 OR CASE WHEN h.sHouseUseName LIKE N'%商%' THEN 2 ELSE 1 END = k.nCat)
				AND (@nProjectID = -1 OR h.nProjectID = @nProjectID) AND (@nRegionID = -1 OR h.nRegionID = @nRegionID)
				AND (@nPeriodID = -1 OR h.nPeriodID = @nPeriodID) AND (@nBuildingID = -1 OR h.nBuildingID = @nBuildingID)
				AND b.dtApplyDate >= @dtFrom AND b.dtApplyDate < @dtTo) AS CancelSaleNum,
		ISNULL((SELECT SUM(c.dlBargainArea) FROM HouseBacks b JOIN Contracts c ON c.nContractID = b.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE (k.nCat = 4 OR CASE WHEN h.sHouseUseName LIKE N'%商%' THEN 2 ELSE 1 END = k.nCat)
				AND (@nProjectID = -1 OR h.nProjectID = @nProjectID) AND (@nRegionID = -1 OR h.nRegionID = @nRegionID)
				AND (@nPeriodID = -1 OR h.nPeriodID = @nPeriodID) AND (@nBuildingID = -1 OR h.nBuildingID = @nBuildingID)
				AND b.dtApplyDate >= @dtFrom AND b.dtApplyDate < @dtTo), 0) AS CancelSaleArea,
		ISNULL((SELECT SUM(c.dlSaleTotalPrices) FROM HouseBacks b JOIN Contracts c ON c.nContractID = b.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE (k.nCat = 4 OR CASE WHEN h.sHouseUseName LIKE N'%商%' THEN 2 ELSE 1 END = k.nCat)
				AND (@nProjectID = -1 OR h.nProjectID = @nProjectID) AND (@nRegionID = -1 OR h.nRegionID = @nRegionID)
				AND (@nPeriodID = -1 OR h.nPeriodID = @nPeriodID) AND (@nBuildingID = -1 OR h.nBuildingID = @nBuildingID)
				AND b.dtApplyDate >= @dtFrom AND b.dtApplyDate < @dtTo), 0) AS CancelSaleAmount,
		ISNULL((SELECT SUM(b.dlBackHouseAmount) FROM HouseBacks b JOIN Contracts c ON c.nContractID = b.nContractID JOIN Houses h ON h.nHouseID = c.nHouseID
			WHERE (k.nCat = 4 OR CASE WHEN h.sHouseUseName LIKE N'%商%' THEN 2 ELSE 1 END = k.nCat)
				AND (@nProjectID = -1 OR h.nProjectID = @nProjectID) AND (@nRegionID = -1 OR h.nRegionID = @nRegionID)
				AND (@nPeriodID = -1 OR h.nPeriodID = @nPeriodID) AND (@nBuildingID = -1 OR h.nBuildingID = @nBuildingID)
				AND b.dtApplyDate >= @dtFrom AND b.dtApplyDate < @dtTo), 0) AS CancelBackMoney
	FROM @cat k
	ORDER BY k.nCat;

	SELECT s.SaleNum, s.SaleArea, s.SaleAmount,
		CASE WHEN s.SaleArea > 0 THEN s.SaleAmount / s.SaleArea ELSE 0 END AS AveragePrice,
		s.BackMoney,
		CASE WHEN t.nUnits > 0 THEN s.SaleNum * 100.0 / t.nUnits ELSE 0 END AS SaleRate,
		CASE WHEN s.SaleAmount > 0 THEN s.BackMoney * 100 / s.SaleAmount ELSE 0 END AS Rate
	FROM @s s
	CROSS APPLY (SELECT COUNT(*) AS nUnits FROM @u u WHERE s.nCat = 4 OR u.nCat = s.nCat) t
	WHERE s.nSet = 3 ORDER BY s.nCat;

	SELECT
		(SELECT COUNT(*) FROM @u u WHERE u.bUnsold = 1 AND (k.nCat = 4 OR u.nCat = k.nCat)) AS StorageNum,
		ISNULL((SELECT SUM(u.dlArea) FROM @u u WHERE u.bUnsold = 1 AND (k.nCat = 4 OR u.nCat = k.nCat)), 0) AS StorageArea
	FROM @cat k
	ORDER BY k.nCat;

	SELECT rp.sProjectName AS ProjectName, rp.dtMerchandiseSellPreNoGetDate AS GetSaleDate, rp.dtBeginSale AS BeginSaleDate,
		(SELECT MIN(bd.dtLiveInTime) FROM Buildings bd WHERE bd.nProjectID = rp.nProjectID) AS LiveInTime,
		rp.dlBuildArea AS TotalArea, rp.dlLandArea AS LandArea,
		ISNULL((SELECT SUM(h.dlBuildArea) FROM Houses h WHERE h.nProjectID = rp.nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%'), 0) AS HouseArea,
		ISNULL((SELECT SUM(h.dlBuildArea) FROM Houses h WHERE h.nProjectID = rp.nProjectID AND h.sHouseUseName LIKE N'%商%'), 0) AS BusinessArea,
		(SELECT COUNT(*) FROM Houses h WHERE h.nProjectID = rp.nProjectID AND ISNULL(h.sHouseUseName, '') NOT LIKE N'%商%') AS HouseNum,
		rp.dlPublicArea AS OtherArea,
		(SELECT COUNT(*) FROM Parkings pk WHERE pk.nProjectID = rp.nProjectID) AS ParkingNum
	FROM RealtyProjects rp
	WHERE rp.nProjectID = @nProjectID;
GO

-- CALDETEC reports: the stored procedures that the report, sales-analysis and template layers call (SQL Server, T-SQL).
--
-- Conventions shared by these procedures (from the pages that call them):
--  * an id of 0 or -1 means "all"; a blank text means "no filter";
--  * a sale is a valid contract (Contracts.nActivityStatus = 1) of a house; its steps are the ProcessEntry rows of
--    the contract, each done (nCompleteStatus = 1) at dtFinishTime; a statistic point (RunTimeParameter
--    'StatisticPoint', e.g. 3 temporary order, 4 full order, 7 signing) is the nSystemOperateID of the step that counts;
--  * unsold stock is a house with nSaleStatusID = 1; customer sources 2 and 3 (CustomerInfoComeFrom.nInfoComeType)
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

-- The counts on a salesman's home page: contracts still to be signed, overdue payments, overdue procedures,
-- open opportunity groups, tasks addressed to the user or the role, and marketing activities running in the
-- user's projects.
CREATE PROCEDURE sp_SaleReport_rStatMyTaskNumber
	@nUserID int,
	@nRoleID int
AS
	DECLARE @dtToday datetime;
	SET @dtToday = DATEADD(day, DATEDIFF(day, 0, GETDATE()), 0);
	SELECT
		(SELECT COUNT(*) FROM TaskAwoke t
			WHERE ',' + REPLACE(ISNULL(t.sRoleIDOrUserID, ''), ' ', '') + ',' LIKE '%,' + CAST(@nUserID AS varchar(20)) + ',%'
				OR ',' + REPLACE(ISNULL(t.sRoleIDOrUserID, ''), ' ', '') + ',' LIKE '%,' + CAST(@nRoleID AS varchar(20)) + ',%') AS nCollaborationTask,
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

-- Mortgage steps of the contracts falling due from dtBeginDate to dtEndDate: due, paid and still owed.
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
	@dtBeginDate datetime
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
		AND p.dtFinishTimeLimit >= @dtBeginDate
		AND p.dtFinishTimeLimit < DATEADD(day, 1, @dtEndDate)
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

-- Payment steps of the contracts falling due from dtBeginDate to dtEndDate: due, paid and still owed.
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
	@dtBeginDate datetime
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
		AND p.dtFinishTimeLimit >= @dtBeginDate
		AND p.dtFinishTimeLimit < DATEADD(day, 1, @dtEndDate)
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

-- Contracts signed in the period with a bank loan whose mortgage step is not done yet.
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
		AND (@dtBegingDate IS NULL OR c.dtContractTime >= @dtBegingDate)
		AND (@dtEndDate IS NULL OR c.dtContractTime < DATEADD(day, 1, @dtEndDate))
	ORDER BY c.dtContractTime, h.sHouseName;
GO

-- Contracts signed in the period whose mortgage step is done.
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
		AND EXISTS (SELECT 1 FROM ProcessEntry q WHERE q.nContractID = c.nContractID AND q.nCompleteStatus = 1 AND q.sItemName LIKE N'%按揭%')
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

-- Contracts signed from StatStart to StatEnd.
CREATE PROCEDURE sp_SaleReport_rGetContractsItemDetail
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
		(SELECT COUNT(*) FROM CustomerInfoComeFrom f WHERE f.nProjectID = @nProjectID AND f.nInfoComeType = 2
			AND f.dtSignDate >= d.dtDate AND f.dtSignDate < DATEADD(day, 1, d.dtDate)) AS nTelCount,
		(SELECT COUNT(*) FROM CustomerInfoComeFrom f WHERE f.nProjectID = @nProjectID AND f.nInfoComeType = 3
			AND f.dtSignDate >= d.dtDate AND f.dtSignDate < DATEADD(day, 1, d.dtDate)) AS nVisitCount,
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
			(SELECT COUNT(*) FROM CustomerInfoComeFrom f WHERE f.nProjectID = @nProjectID AND f.nInfoComeType = 2
				AND f.dtSignDate >= DATEADD(day, n, @dtFirst) AND f.dtSignDate < DATEADD(day, n + 1, @dtFirst)) AS nTelCount,
			(SELECT COUNT(*) FROM CustomerInfoComeFrom f WHERE f.nProjectID = @nProjectID AND f.nInfoComeType = 3
				AND f.dtSignDate >= DATEADD(day, n, @dtFirst) AND f.dtSignDate < DATEADD(day, n + 1, @dtFirst)) AS nVisitCount' + @cols + N'
		FROM d WHERE @dayCount > 0
		UNION ALL
		SELECT DATEADD(day, @dayCount, @dtFirst), N''总计'', 0, 0' + @zeros + N'
		ORDER BY createdate OPTION (MAXRECURSION 0)';
	EXEC sp_executesql @sql, N'@dtFirst datetime, @dayCount int, @nProjectID int', @dtFirst, @dayCount, @nProjectID;
GO

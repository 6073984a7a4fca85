-- CALDETEC group "designer" (run after reports.sql): the procedures that the first commit's code calls and no script
-- defined, written from their callers (SQL Server 2008).

-- RPTMortagageStat (StatisticReport/SalesReport and FinaancesReport), GetTest: the mortgage statistics of all
-- valid contracts, as sp_SaleReport_rMortagageStatRpt counts them without a place or period, under the names the
-- page reads (StatName "n:...", TakeBank, HouseCount, Amount, AverageReturnDays, AverageOverDays, TID, OverMaxDays).
CREATE PROCEDURE sp_Contracts_MortagageStatRpt
AS
	CREATE TABLE #m (nTID int, sStatName nvarchar(100), sTakeBank nvarchar(4000), nHouseCount int, dlAmount decimal(38,4),
		nAverageReturnDays int, nOverMaxDays int, nAverageOverDays int);
	INSERT INTO #m EXEC sp_SaleReport_rMortagageStatRpt -1, -1, -1, -1, -1, -1, -1, -1, '1753-01-01', '9999-12-30';
	SELECT nTID AS TID, sStatName AS StatName, ISNULL(sTakeBank, N'') AS TakeBank, nHouseCount AS HouseCount, dlAmount AS Amount,
		nAverageReturnDays AS AverageReturnDays, nAverageOverDays AS AverageOverDays, nOverMaxDays AS OverMaxDays
	FROM #m ORDER BY nTID, sTakeBank;
GO

-- CustomDesignReportDB.nInsertRecord: a new report template; its nTemplateID is its key, handed back in @TemplateID.
-- The page's fixed-length text parameters come padded: they are kept trimmed.
CREATE PROCEDURE sp_RptTemplateMaster_insert
	@TemplateID int OUTPUT,
	@ObjectID int,
	@DefaultCondition nchar(500),
	@ModuleCode nvarchar(50),
	@ModuleName nvarchar(100),
	@LeftMargin int,
	@TopMargin int,
	@RighMargin int,
	@BottomMargin int,
	@FieldFont nchar(50),
	@FieldFontSize int,
	@TemplateCode nchar(50),
	@TemplateName nchar(100),
	@ProjectID int,
	@RowCounts int,
	@TemplateWidth int,
	@TemplateHeight int
AS
	SET NOCOUNT ON;
	INSERT INTO RptTemplateMaster (nObjectID, sDefaultCondition, sModuleCode, sModuleName, nLeftMargin, nTopMargin, nRighMargin,
		nBottomMargin, sFieldFont, nFieldFontSize, sTemplateCode, sTemplateName, nProjectID, nRowCounts, nTemplateWidth, nTemplateHeight)
	VALUES (@ObjectID, RTRIM(@DefaultCondition), @ModuleCode, @ModuleName, @LeftMargin, @TopMargin, @RighMargin,
		@BottomMargin, RTRIM(@FieldFont), @FieldFontSize, RTRIM(@TemplateCode), RTRIM(@TemplateName), @ProjectID, @RowCounts, @TemplateWidth, @TemplateHeight);
	SET @TemplateID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE RptTemplateMaster SET nTemplateID = @TemplateID WHERE nRptTemplateMasterID = @TemplateID;
GO

-- CustomDesignReportDB.nUpdateRecord: a field (object) of a report template; its key comes back in @TemplateDetailID
-- and is kept as nTemplateDetailID too. Fixed-length text parameters are kept trimmed.
CREATE PROCEDURE sp_RptTemplateDetail_insert
	@TemplateDetailID int OUTPUT,
	@TemplateID int,
	@FieldName nchar(50),
	@FieldFormat nvarchar(20),
	@Value nvarchar(500),
	@ValueLen int,
	@ValueType nchar(20),
	@TopPosition int,
	@LeftPosition int,
	@FieldType nchar(20),
	@GroupType nchar(20),
	@GroupLevel int,
	@FieldFont nchar(50),
	@FieldFontSize int,
	@GroupFieldName nchar(50),
	@AreaType int,
	@FieldNameCHN nchar(100),
	@SortOrder int,
	@ControlType int,
	@ControlHandleID int,
	@FontColor nchar(20),
	@ControlWidth int,
	@SortUpDown int
AS
	SET NOCOUNT ON;
	INSERT INTO RptTemplateDetail (nTemplateID, sFieldName, sFieldFormat, sValue, nValueLen, sValueType, nTopPosition, nLeftPosition,
		sFieldType, sGroupType, nGroupLevel, sFieldFont, nFieldFontSize, sGroupFieldName, nAreaType, sFieldNameCHN, nSortOrder,
		nControlType, nControlHandleID, sFontColor, nControlWidth, nSortUpDown, nAtivityStatus)
	VALUES (@TemplateID, RTRIM(@FieldName), @FieldFormat, @Value, @ValueLen, RTRIM(@ValueType), @TopPosition, @LeftPosition,
		RTRIM(@FieldType), RTRIM(@GroupType), @GroupLevel, RTRIM(@FieldFont), @FieldFontSize, RTRIM(@GroupFieldName), @AreaType,
		RTRIM(@FieldNameCHN), @SortOrder, @ControlType, @ControlHandleID, RTRIM(@FontColor), @ControlWidth, @SortUpDown, 1);
	SET @TemplateDetailID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE RptTemplateDetail SET nTemplateDetailID = @TemplateDetailID WHERE nRptTemplateDetailID = @TemplateDetailID;
GO

-- CALDETEC, group "queries": the stored procedures of the query templates, the customer analysis groups, the task reminders, the menus and navigation, the messages, the run-time parameters and the print documents, with the tables and columns they need beyond caldetec.sql. SQL Server (T-SQL).

-- ---------- tables and columns ----------

CREATE TABLE QueryTemplateItem (
	nQueryTemplateItemID int IDENTITY(1,1) PRIMARY KEY,
	nTemplateID int NULL,
	sViewName nvarchar(200) NULL,
	sFieldName nvarchar(200) NULL,
	sFieldValue nvarchar(200) NULL,
	sOperator nvarchar(200) NULL,
	nFlag int NULL
);
GO

CREATE TABLE CustomerAnalysisKind (
	nCustomerAnalysisKindID int IDENTITY(1,1) PRIMARY KEY,
	sKindName nvarchar(200) NULL
);
GO

CREATE TABLE SystemAnalysisItem (
	nSystemAnalysisItemID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerAnalysisKindID int NULL,
	sFieldName nvarchar(200) NULL,
	sFieldCHNName nvarchar(200) NULL,
	nControlType int NULL,
	sParameterName nvarchar(200) NULL
);
GO

CREATE TABLE CustomerAnalysisItem (
	nCustomerAnalysisItemID int IDENTITY(1,1) PRIMARY KEY,
	nCustomerAnalysisGroupID int NULL,
	nSystemAnalysisItemID int NULL,
	sMatchingCondition nvarchar(200) NULL
);
GO

ALTER TABLE SystemOperate ADD sSystemOperateName nvarchar(200) NULL;
GO
ALTER TABLE SystemOperate ADD sPageURL nvarchar(200) NULL;
GO
ALTER TABLE Role2SystemOperate ADD nRoleID int NULL;
GO
ALTER TABLE Navigation ADD sPageName nvarchar(200) NULL;
GO
ALTER TABLE RunTimeParameter ADD nProjectID int NULL;
GO

-- ---------- query templates (PublicPage/CustomerQuery, CustomerQueryTemplate) ----------

-- Saves a query template: its row, and its conditions from TempList, the items
-- "view^field^value^operator^flag^view^field^..." that CustomerQuery builds. A template saved again
-- replaces its old conditions.
CREATE PROCEDURE sp_QueryTemplate_nInsertQueryTemplate
	@nQueryCount int,
	@nActivityStatus int,
	@dtCreateDate datetime,
	@nProjectID int,
	@nUserID int,
	@nTemplateID int,
	@sTemplateName nvarchar(200),
	@TempList nvarchar(4000)
AS
	SET NOCOUNT ON;
	DELETE FROM QueryTemplateItem WHERE nTemplateID = @nTemplateID;
	DELETE FROM QueryTemplate WHERE nTemplateID = @nTemplateID;
	INSERT INTO QueryTemplate (nQueryCount, nActivityStatus, dtCreateDate, nProjectID, nUserID, nTemplateID, sTemplateName)
	VALUES (@nQueryCount, @nActivityStatus, @dtCreateDate, @nProjectID, @nUserID, @nTemplateID, @sTemplateName);

	DECLARE @sRest nvarchar(4000), @sPart nvarchar(4000), @nPos int, @nIndex int;
	DECLARE @sView nvarchar(200), @sField nvarchar(200), @sValue nvarchar(200), @sOperator nvarchar(200);
	DECLARE @nItems int;
	SET @nItems = 0;
	SET @sRest = ISNULL(@TempList, '');
	SET @nIndex = 0;
	WHILE LEN(@sRest) > 0
	BEGIN
		SET @nPos = CHARINDEX('^', @sRest);
		IF @nPos = 0
		BEGIN
			SET @sPart = @sRest;
			SET @sRest = '';
		END
		ELSE
		BEGIN
			SET @sPart = LEFT(@sRest, @nPos - 1);
			SET @sRest = SUBSTRING(@sRest, @nPos + 1, 4000);
		END
		IF @nIndex = 0 SET @sView = @sPart;
		ELSE IF @nIndex = 1 SET @sField = @sPart;
		ELSE IF @nIndex = 2 SET @sValue = @sPart;
		ELSE IF @nIndex = 3 SET @sOperator = @sPart;
		ELSE
		BEGIN
			INSERT INTO QueryTemplateItem (nTemplateID, sViewName, sFieldName, sFieldValue, sOperator, nFlag)
			VALUES (@nTemplateID, @sView, @sField, @sValue, @sOperator, CASE WHEN ISNUMERIC(@sPart) = 1 THEN CAST(@sPart AS int) ELSE 0 END);
			SET @nItems = @nItems + 1;
		END
		SET @nIndex = (@nIndex + 1) % 5;
	END
	RETURN @nItems;
GO

-- The ids a template checks for a view (the values of its "view^field^id^=" conditions).
CREATE PROCEDURE sp_QueryTemplateItem_GetTemplateValueIDArray
	@nTemplateID int,
	@sViewName nvarchar(200)
AS
	SELECT CAST(sFieldValue AS int) AS nID
	FROM QueryTemplateItem
	WHERE nTemplateID = @nTemplateID AND sViewName = @sViewName AND ISNUMERIC(sFieldValue) = 1
	ORDER BY nQueryTemplateItemID;
GO

-- The purchase wishes of a template: its CustomerLikes conditions, one column per field, dated by the
-- template's creation (the page shows it as the sign date); no row when the template has none.
CREATE PROCEDURE sp_QueryTemplateItem_GetTemplateStructure
	@nTemplateID int
AS
	SELECT MIN(nQueryTemplateItemID) AS nLikeID,
		(SELECT MAX(t.dtCreateDate) FROM QueryTemplate t WHERE t.nTemplateID = @nTemplateID) AS dtSignDate,
		MAX(CASE WHEN sFieldName = 'sRemark' THEN sFieldValue END) AS sRemark,
		MAX(CASE WHEN sFieldName = 'sHouseTypeIDs' THEN sFieldValue END) AS sHouseTypeIDs,
		MAX(CASE WHEN sFieldName = 'sStructureIDs' THEN sFieldValue END) AS sStructureIDs,
		MAX(CASE WHEN sFieldName = 'sFaceToIDs' THEN sFieldValue END) AS sFaceToIDs,
		MAX(CASE WHEN sFieldName = 'sBuildAreaIDs' THEN sFieldValue END) AS sBuildAreaIDs,
		MAX(CASE WHEN sFieldName = 'sEquipmentIDs' THEN sFieldValue END) AS sEquipmentIDs,
		MAX(CASE WHEN sFieldName = 'sLikeFloorIDs' THEN sFieldValue END) AS sLikeFloorIDs,
		MAX(CASE WHEN sFieldName = 'sPurposeID' THEN sFieldValue END) AS sPurposeID,
		MAX(CASE WHEN sFieldName = 'sPaymentTempleteID' THEN sFieldValue END) AS sPaymentTempleteID,
		MAX(CASE WHEN sFieldName = 'sPriceIDs' THEN sFieldValue END) AS sPriceIDs,
		MAX(CASE WHEN sFieldName = 'sTotalPriceIDs' THEN sFieldValue END) AS sTotalPriceIDs
	FROM QueryTemplateItem
	WHERE nTemplateID = @nTemplateID AND sViewName = 'CustomerLikes'
	HAVING COUNT(*) > 0;
GO

-- All conditions of a template, in the order they were saved.
CREATE PROCEDURE sp_QueryTemplateItem_GetTemplateItems
	@nTemplateID int
AS
	SELECT nTemplateID, sViewName, sFieldName, sFieldValue, sOperator
	FROM QueryTemplateItem
	WHERE nTemplateID = @nTemplateID
	ORDER BY nQueryTemplateItemID;
GO

-- ---------- customer analysis groups (CustomerInfo/CustomerAnalysisQuerySetting, Toolkit/CheckData) ----------

-- The choices of an analysis item shown as radio buttons or check boxes: the run-time parameters
-- the item draws on (sKind is the item's id).
CREATE PROCEDURE sp_CustomerAnalysisItem_rGetCustomerAnalysisSourceTable
	@sKind nvarchar(200)
AS
	SELECT rp.nID AS ID, rp.sParameterCaption AS ParameterCaption
	FROM RunTimeParameter rp
		INNER JOIN SystemAnalysisItem si ON si.sParameterName = rp.sParameterName
	WHERE CAST(si.nSystemAnalysisItemID AS nvarchar(20)) = @sKind
	ORDER BY rp.nID;
GO

-- The items of an analysis group with their matching conditions.
CREATE PROCEDURE sp_CustomerAnalysisItem_rGetCustomerAnalysisItemInfo
	@nID int
AS
	SELECT ci.nSystemAnalysisItemID AS SystemAnalysisItemID, si.sFieldCHNName AS FieldCHNName,
		ISNULL(ci.sMatchingCondition, '=') AS MatchingCondition
	FROM CustomerAnalysisItem ci
		INNER JOIN SystemAnalysisItem si ON si.nSystemAnalysisItemID = ci.nSystemAnalysisItemID
	WHERE ci.nCustomerAnalysisGroupID = @nID
	ORDER BY ci.nCustomerAnalysisItemID;
GO

-- The kinds the system's analysis items are grouped in (the list of system groups).
CREATE PROCEDURE sp_CustomerAnalysisItem_rGetCustomerAnalysisKind
AS
	SELECT nCustomerAnalysisKindID, sKindName
	FROM CustomerAnalysisKind
	ORDER BY nCustomerAnalysisKindID;
GO

-- The system's analysis items of a kind.
CREATE PROCEDURE sp_CustomerAnalysisItem_rGetCustomerSystemAnalysisItemInfo
	@nID int
AS
	SELECT nSystemAnalysisItemID AS SystemAnalysisItemID, sFieldCHNName AS FieldCHNName
	FROM SystemAnalysisItem
	WHERE nCustomerAnalysisKindID = @nID
	ORDER BY nSystemAnalysisItemID;
GO

-- 1 when the user already has an analysis group with this order number.
CREATE PROCEDURE sp_CustomerAnalysisGroup_bCheckOrder
	@nUserID int,
	@nOrder int
AS
	SELECT CASE WHEN EXISTS (SELECT 1 FROM CustomerAnalysisGroup WHERE nUserID = @nUserID AND nOrder = @nOrder)
		THEN 1 ELSE 0 END AS bExist;
GO

-- Saves the items of an analysis group: the ids "3,7" and their matching conditions "=,>" in the
-- same order (a missing condition is "=").
CREATE PROCEDURE sp_CustomerAnalysisGroup_SaveItems
	@nCustomerAnalysisGroupID int,
	@sAnalysisItemIDSerial nvarchar(4000),
	@sMatchingSerial nvarchar(4000)
AS
	SET NOCOUNT ON;
	DELETE FROM CustomerAnalysisItem WHERE nCustomerAnalysisGroupID = @nCustomerAnalysisGroupID;
	DECLARE @sIDs nvarchar(4000), @sConds nvarchar(4000), @sID nvarchar(4000), @sCond nvarchar(4000), @nPos int;
	SET @sIDs = ISNULL(@sAnalysisItemIDSerial, '');
	SET @sConds = ISNULL(@sMatchingSerial, '');
	WHILE LEN(@sIDs) > 0
	BEGIN
		SET @nPos = CHARINDEX(',', @sIDs);
		IF @nPos = 0
		BEGIN
			SET @sID = @sIDs;
			SET @sIDs = '';
		END
		ELSE
		BEGIN
			SET @sID = LEFT(@sIDs, @nPos - 1);
			SET @sIDs = SUBSTRING(@sIDs, @nPos + 1, 4000);
		END
		SET @nPos = CHARINDEX(',', @sConds);
		IF @nPos = 0
		BEGIN
			SET @sCond = @sConds;
			SET @sConds = '';
		END
		ELSE
		BEGIN
			SET @sCond = LEFT(@sConds, @nPos - 1);
			SET @sConds = SUBSTRING(@sConds, @nPos + 1, 4000);
		END
		IF ISNUMERIC(LTRIM(RTRIM(@sID))) = 1
			INSERT INTO CustomerAnalysisItem (nCustomerAnalysisGroupID, nSystemAnalysisItemID, sMatchingCondition)
			VALUES (@nCustomerAnalysisGroupID, CAST(LTRIM(RTRIM(@sID)) AS int), CASE WHEN LTRIM(RTRIM(@sCond)) = '' THEN '=' ELSE LTRIM(RTRIM(@sCond)) END);
	END
GO

-- Creates an analysis group with its items and logs it; returns the new group's id.
CREATE PROCEDURE sp_CustomerAnalysisQuery_nInsertCustomerAnalysisGroup
	@sAnalysisGroupName nvarchar(200),
	@dtCreateDate datetime,
	@sDescription nvarchar(200),
	@nOrder int,
	@nType int,
	@nProjectID int,
	@nUserID int,
	@nCustomerAnalysisGroupID int,
	@sAnalysisItemIDSerial nvarchar(4000),
	@sMatchingSerial nvarchar(4000),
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
	INSERT INTO CustomerAnalysisGroup (sAnalysisGroupName, dtCreateDate, sDescription, nOrder, nType, nProjectID, nUserID)
	VALUES (@sAnalysisGroupName, @dtCreateDate, @sDescription, @nOrder, @nType, @nProjectID, @nUserID);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	EXEC sp_CustomerAnalysisGroup_SaveItems @nNewID, @sAnalysisItemIDSerial, @sMatchingSerial;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID,
		'analysis group ' + CAST(@nNewID AS nvarchar(20)) + ' created', @nSystemOperateID);
	RETURN @nNewID;
GO

-- Changes an analysis group and replaces its items; returns 1, or -1 when the group is gone.
CREATE PROCEDURE sp_CustomerAnalysisQuery_nUpdateAnalysisQueryGroup
	@sAnalysisGroupName nvarchar(200),
	@dtCreateDate datetime,
	@sDescription nvarchar(200),
	@nOrder int,
	@nType int,
	@nProjectID int,
	@nUserID int,
	@nCustomerAnalysisGroupID int,
	@sAnalysisItemIDSerial nvarchar(4000),
	@sMatchingSerial nvarchar(4000),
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
	UPDATE CustomerAnalysisGroup
	SET sAnalysisGroupName = @sAnalysisGroupName, dtCreateDate = @dtCreateDate, sDescription = @sDescription,
		nOrder = @nOrder, nType = @nType, nProjectID = @nProjectID, nUserID = @nUserID
	WHERE nCustomerAnalysisGroupID = @nCustomerAnalysisGroupID;
	IF @@ROWCOUNT = 0
		RETURN -1;
	EXEC sp_CustomerAnalysisGroup_SaveItems @nCustomerAnalysisGroupID, @sAnalysisItemIDSerial, @sMatchingSerial;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID,
		'analysis group ' + CAST(@nCustomerAnalysisGroupID AS nvarchar(20)) + ' changed', @nSystemOperateID);
	RETURN 1;
GO

-- ---------- task reminders (MyHomePage/MyTask, MyInstance, MacketActive, AwokeSetting) ----------

-- The open sale-process steps a reminder of this task type is set for, due within its days, in the
-- project, for the role or the user the reminder names (nAwokeType 1: roles, 2: users).
CREATE PROCEDURE sp_TaskAwoke_dtGetTaskAwoke
	@TaskType nvarchar(20),
	@nProjectID nvarchar(20),
	@nRoleID nvarchar(20),
	@nTypeID nvarchar(20),
	@nUserID nvarchar(20)
AS
	SELECT pe.nContractID, pe.nProcessID, c.nHouseID, pe.nSystemOperateID, c.sHouseName, c.sCustomerName,
		pe.sItemName, pe.dtFinishTimeLimit
	FROM ProcessEntry pe
		INNER JOIN Contracts c ON c.nContractID = pe.nContractID
		INNER JOIN TaskAwoke ta ON ta.nSystemOperateID = pe.nSystemOperateID
	WHERE CAST(ta.nTaskType AS nvarchar(20)) = @TaskType
		AND CAST(ta.nTypeID AS nvarchar(20)) = @nTypeID
		AND CAST(c.nProjectID AS nvarchar(20)) = @nProjectID
		AND ISNULL(pe.nCompleteStatus, 0) = 0
		AND pe.dtFinishTimeLimit IS NOT NULL
		AND DATEDIFF(day, GETDATE(), pe.dtFinishTimeLimit) <= ISNULL(ta.nAwoketime, 0)
		-- a reminder for roles names system roles (AwokeSetting lists the SystemRole codes): the user's role's
		AND ',' + ISNULL(ta.sRoleIDOrUserID, '') + ',' LIKE '%,' + CASE ta.nAwokeType
			WHEN 1 THEN (SELECT CAST(r.nSystemRole AS nvarchar(20)) FROM Roles r WHERE CAST(r.nRoleID AS nvarchar(20)) = @nRoleID)
			ELSE @nUserID END + ',%'
	ORDER BY pe.dtFinishTimeLimit;
GO

-- The system operations that are steps of a sale process.
CREATE PROCEDURE sp_TaskAwoke_dtGetSaleProcessToSystemOperate
AS
	SELECT so.nSystemOperateID, so.sSystemOperateName
	FROM SystemOperate so
	WHERE so.nSystemOperateID IN (SELECT nSystemOperateID FROM SaleProcessTemplate)
	ORDER BY so.nSystemOperateID;
GO

-- The system operations that are steps of a sale process (the funds' operation list).
CREATE PROCEDURE sp_SystemOperate_rGetSaleProcessSystemOperate
AS
	SELECT so.nSystemOperateID, so.sSystemOperateName
	FROM SystemOperate so
	WHERE so.nSystemOperateID IN (SELECT nSystemOperateID FROM SaleProcessTemplate)
	ORDER BY so.nSystemOperateID;
GO

-- The reminder of a type (AwokeSetting saves every one with nTypeID 1), company, awoke type (1 roles, 2 users) and system operation.
CREATE PROCEDURE sp_TaskAwoke_GetTaskAwokeToAwokeTypeInfo
	@nTypeID nvarchar(20),
	@nCompanyID nvarchar(20),
	@nAwokeType nvarchar(20),
	@nSystemOperateID nvarchar(20)
AS
	SELECT TOP 1 nAwoketime, nAwokeType, sRoleIDOrUserID, nProjectIDCompanyID, nSystemOperateID, nTypeID, nTaskType
	FROM TaskAwoke
	WHERE CAST(nTypeID AS nvarchar(20)) = @nTypeID
		AND CAST(nProjectIDCompanyID AS nvarchar(20)) = @nCompanyID
		AND CAST(nAwokeType AS nvarchar(20)) = @nAwokeType
		AND CAST(nSystemOperateID AS nvarchar(20)) = @nSystemOperateID
	ORDER BY nTaskAwokeID DESC;
GO

-- Saves the reminder of a company's system operation and task type (one per them), and logs the
-- operation.
CREATE PROCEDURE sp_TaskAwoke_nTaskAwokeSave
	@nAwoketime int,
	@nAwokeType int,
	@sRoleIDOrUserID nvarchar(4000),
	@nProjectIDCompanyID int,
	@nSystemOperateID int,
	@nTypeID int,
	@nTaskType int,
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
	DELETE FROM TaskAwoke
	WHERE nProjectIDCompanyID = @nProjectIDCompanyID AND nSystemOperateID = @nSystemOperateID
		AND nTaskType = @nTaskType AND nTypeID = @nTypeID;
	INSERT INTO TaskAwoke (nAwoketime, nAwokeType, sRoleIDOrUserID, nProjectIDCompanyID, nSystemOperateID, nTypeID, nTaskType)
	VALUES (@nAwoketime, @nAwokeType, @sRoleIDOrUserID, @nProjectIDCompanyID, @nSystemOperateID, @nTypeID, @nTaskType);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID,
		ISNULL(@sUserName, '') + ': task reminder saved', @nSystemOperateID);
	RETURN 1;
GO

-- ---------- menus and navigation (Include/UCHead, MyHomePage/MyInstance, MessageManage/SendMessageMain) ----------

-- The first-level menus of the module that holds the current page (else of nModuleID): a menu
-- the role may use gets its page and picture, others the disabled picture; the menu holding the
-- current page is selected.
CREATE PROCEDURE sp_MenuDictionary_rGetFirstMenuStru
	@nModuleID int,
	@sPageCode nvarchar(200),
	@nUserID int,
	@nRoleID int
AS
	DECLARE @nPageModuleID int;
	SELECT TOP 1 @nPageModuleID = m.nModuleID
	FROM MenuDictionary m
		INNER JOIN SystemOperate so ON so.nSystemOperateID = m.nSystemOperateID
	WHERE so.sOperatePageCode = @sPageCode
	ORDER BY CASE WHEN m.nModuleID = @nModuleID THEN 0 ELSE 1 END, m.nMenuLevel;
	SET @nPageModuleID = ISNULL(@nPageModuleID, @nModuleID);

	SELECT m.nModuleID, m.nMenuID, m.sMenuName,
		CASE WHEN r.nSystemOperateID IS NULL THEN '' ELSE ISNULL(so.sPageURL, '') END AS sPageURL,
		CASE WHEN r.nSystemOperateID IS NULL THEN m.sDisableMenuPicture ELSE m.sMenuPicture END AS sImageURL,
		CASE WHEN EXISTS (SELECT 1 FROM MenuDictionary s INNER JOIN SystemOperate sso ON sso.nSystemOperateID = s.nSystemOperateID
			WHERE sso.sOperatePageCode = @sPageCode AND (s.nMenuID = m.nMenuID OR s.nParentMenuID = m.nMenuID OR s.nRootID = m.nMenuID))
			THEN 1 ELSE 0 END AS nIsSelect
	FROM MenuDictionary m
		LEFT JOIN SystemOperate so ON so.nSystemOperateID = m.nSystemOperateID
		LEFT JOIN (SELECT DISTINCT nSystemOperateID FROM Role2SystemOperate WHERE nRoleID = @nRoleID) r
			ON r.nSystemOperateID = m.nSystemOperateID
	WHERE m.nModuleID = @nPageModuleID AND m.nMenuLevel = 1 AND ISNULL(m.nMenuStatus, 1) <> 0
	ORDER BY m.nMenuOrder, m.nMenuID;
GO

-- The second-level menus under a first-level menu, as above; the menu of the current page is
-- selected.
CREATE PROCEDURE sp_MenuDictionary_rGetSecondMenuStru
	@nMenuID int,
	@sPageCode nvarchar(200),
	@nUserID int,
	@nRoleID int
AS
	SELECT m.nModuleID, m.nMenuID, m.sMenuName,
		CASE WHEN r.nSystemOperateID IS NULL THEN '' ELSE ISNULL(so.sPageURL, '') END AS sPageURL,
		CASE WHEN r.nSystemOperateID IS NULL THEN m.sDisableMenuPicture ELSE m.sMenuPicture END AS sImageURL,
		CASE WHEN so.sOperatePageCode = @sPageCode THEN 1 ELSE 0 END AS nIsSelect
	FROM MenuDictionary m
		LEFT JOIN SystemOperate so ON so.nSystemOperateID = m.nSystemOperateID
		LEFT JOIN (SELECT DISTINCT nSystemOperateID FROM Role2SystemOperate WHERE nRoleID = @nRoleID) r
			ON r.nSystemOperateID = m.nSystemOperateID
	WHERE m.nParentMenuID = @nMenuID AND m.nMenuLevel = 2 AND ISNULL(m.nMenuStatus, 1) <> 0
	ORDER BY m.nMenuOrder, m.nMenuID;
GO

-- The navigation of a page: level 1 its top entries, level 2 the entries under nNavigationID.
CREATE PROCEDURE sp_Navigation_GetNavigationInfo
	@sPageName nvarchar(200),
	@nLevel int,
	@nNavigationID int
AS
	SELECT nNavigationID, sNavigationName, nParentNavigationID, sNavigationPage
	FROM Navigation
	WHERE sPageName = @sPageName
		AND ((@nLevel = 1 AND ISNULL(nParentNavigationID, 0) = 0)
			OR (@nLevel <> 1 AND nParentNavigationID = @nNavigationID))
	ORDER BY nNavigationID;
GO

-- ---------- messages (MessageManage/SendMessage) ----------

-- Queues a note for a customer and logs who queued it.
CREATE PROCEDURE sp_Message_nInsertNoteMessage
	@nCustomerID int,
	@sName nvarchar(200),
	@sMobile nvarchar(200),
	@nNoteType int,
	@sNoteContent nvarchar(4000),
	@nUserID int,
	@dtSendTime datetime,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@nID int = NULL,
	@nTryNumber int = NULL
AS
	SET NOCOUNT ON;
	INSERT INTO WaitMessage (nCustomerID, sName, sMobile, nNoteType, sNoteContent, nUserID, dtSendTime, nTryNumber)
	VALUES (@nCustomerID, @sName, @sMobile, @nNoteType, @sNoteContent, @nUserID, @dtSendTime, ISNULL(@nTryNumber, 0));
	DECLARE @nWaitMessageID int;
	SET @nWaitMessageID = CAST(SCOPE_IDENTITY() AS int);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
	VALUES (ISNULL(@dtOperatorDate, GETDATE()), @nCompanyID, @nProjectID, @nOperatorID,
		'note ' + CAST(@nWaitMessageID AS nvarchar(20)) + ' queued for ' + ISNULL(@sName, ''), @nSystemOperateID);
	RETURN @nWaitMessageID;
GO

-- ---------- run-time parameters (Financial/VerificationCreate, ParameterSetting/*) ----------

-- Sets the voucher-number formula of a company and product type (the VerifyCode parameter).
CREATE PROCEDURE sp_RunTimeParameter_nProductUpdateVerifyFormula
	@nCompanyID int,
	@sVerify nvarchar(200),
	@sFormulateName nvarchar(200),
	@sFormulateValue nvarchar(4000),
	@nProductType int
AS
	SET NOCOUNT OFF;
	DECLARE @nRows int;
	UPDATE RunTimeParameter SET sParameterCaption = @sFormulateName, sParameterValue = @sFormulateValue
	WHERE sParameterName = @sVerify AND nID = @nProductType AND nProjectID = @nCompanyID;
	SET @nRows = @@ROWCOUNT;
	IF @nRows = 0
	BEGIN
		INSERT INTO RunTimeParameter (sParameterName, nID, nProjectID, sParameterCaption, sParameterValue)
		VALUES (@sVerify, @nProductType, @nCompanyID, @sFormulateName, @sFormulateValue);
		SET @nRows = @@ROWCOUNT;
	END
	RETURN @nRows;
GO

-- Deletes the parameter nID of the group sName.
CREATE PROCEDURE sp_RunTimeParameter_nDeleteRunTimeParameter
	@nID int,
	@sName nvarchar(200)
AS
	SET NOCOUNT OFF;
	DELETE FROM RunTimeParameter WHERE nID = @nID AND sParameterName = @sName;
	RETURN @@ROWCOUNT;
GO

-- ---------- print documents (PrintTemplate/*, StatisticReport/PrintTemplate/*) ----------

-- The fields of a document page with their layout and the values stored for the document.
CREATE PROCEDURE sp_DocumentValue_GetDocumentPageValue
	@nDocPrintID int,
	@nDocType int,
	@nPageNum int,
	@nProjID int
AS
	SELECT ds.sObjectName, ds.sTableFieldName, CAST(ds.nid AS nvarchar(20)) AS nid,
		ISNULL(dv.sFieldValue, ds.sDefaultValue) AS sFieldValue, ds.sDefaultValue,
		ds.nLeftSite, ds.nShowWidth, ds.nTopSite, ds.nShowHeight, ds.nShowType, ds.sFieldName
	FROM DocumentStructure ds
		LEFT JOIN DocumentValue dv ON dv.nDocumentID = @nDocPrintID AND dv.nDocumentType = @nDocType
			AND dv.nProjectID = @nProjID AND dv.sFieldName = ds.sTableFieldName
	WHERE ds.nDocumentType = @nDocType AND ISNULL(ds.nPageNum, 1) = @nPageNum
	ORDER BY ds.nTopSite, ds.nLeftSite;
GO

-- Turns a contract into the values of a document: each field of the document type takes the
-- contract's column of that name from the type's data object (labels) or its default value.
CREATE PROCEDURE sp_DocumentValue_nConvertContract2DocumentValue
	@nDocumentID int,
	@nDocType int,
	@nProjectID int
AS
	SET NOCOUNT ON;
	DECLARE @sObjectName nvarchar(200);
	SELECT TOP 1 @sObjectName = dm.sObjectName
	FROM DocumentType dt
		INNER JOIN DataDictionaryMaster dm ON dm.nObjectID = dt.nDataObjectID
	WHERE dt.nDocumentType = @nDocType;
	IF @sObjectName IS NULL
		RETURN -1;

	DELETE FROM DocumentValue WHERE nDocumentID = @nDocumentID AND nDocumentType = @nDocType AND nProjectID = @nProjectID;

	DECLARE @sTableFieldName nvarchar(200), @nShowType int, @sDefaultValue nvarchar(200), @nPageNum int;
	DECLARE @sValue nvarchar(200), @sSql nvarchar(4000), @nCount int;
	SET @nCount = 0;
	DECLARE cFields CURSOR LOCAL FAST_FORWARD FOR
		SELECT sTableFieldName, nShowType, sDefaultValue, ISNULL(nPageNum, 1)
		FROM DocumentStructure
		WHERE nDocumentType = @nDocType AND ISNULL(sTableFieldName, '') <> '';
	OPEN cFields;
	FETCH NEXT FROM cFields INTO @sTableFieldName, @nShowType, @sDefaultValue, @nPageNum;
	WHILE @@FETCH_STATUS = 0
	BEGIN
		SET @sValue = @sDefaultValue;
		IF @nShowType = 1
		BEGIN
			SET @sValue = NULL;
			SET @sSql = N'SELECT TOP 1 @sValue = CONVERT(nvarchar(200), ' + QUOTENAME(@sTableFieldName) + N') FROM '
				+ QUOTENAME(@sObjectName) + N' WHERE nContractID = @nContractID';
			EXEC sp_executesql @sSql, N'@nContractID int, @sValue nvarchar(200) OUTPUT', @nDocumentID, @sValue OUTPUT;
		END
		INSERT INTO DocumentValue (nDocumentID, nDocumentType, nPageNum, nProjectID, sFieldName, sFieldValue)
		VALUES (@nDocumentID, @nDocType, @nPageNum, @nProjectID, @sTableFieldName, @sValue);
		SET @nCount = @nCount + 1;
		FETCH NEXT FROM cFields INTO @sTableFieldName, @nShowType, @sDefaultValue, @nPageNum;
	END
	CLOSE cFields;
	DEALLOCATE cFields;
	RETURN @nCount;
GO

-- Saves the values edited on a document page: sValues is "field~value~field~value...".
CREATE PROCEDURE sp_DocumentValue_nSaveDocumentValue
	@nDocType int,
	@nDocumentID int,
	@nPageNum int,
	@sValues nvarchar(4000),
	@nProjectID int
AS
	SET NOCOUNT ON;
	DECLARE @sRest nvarchar(4000), @sPart nvarchar(4000), @sField nvarchar(200), @nPos int, @bName bit, @nCount int;
	SET @sRest = ISNULL(@sValues, '');
	SET @bName = 1;
	SET @nCount = 0;
	WHILE LEN(@sRest) > 0
	BEGIN
		SET @nPos = CHARINDEX('~', @sRest);
		IF @nPos = 0
		BEGIN
			SET @sPart = @sRest;
			SET @sRest = '';
		END
		ELSE
		BEGIN
			SET @sPart = LEFT(@sRest, @nPos - 1);
			SET @sRest = SUBSTRING(@sRest, @nPos + 1, 4000);
		END
		IF @bName = 1
			SET @sField = @sPart;
		ELSE
		BEGIN
			UPDATE DocumentValue SET sFieldValue = @sPart
			WHERE nDocumentID = @nDocumentID AND nDocumentType = @nDocType AND nProjectID = @nProjectID AND sFieldName = @sField;
			IF @@ROWCOUNT = 0
				INSERT INTO DocumentValue (nDocumentID, nDocumentType, nPageNum, nProjectID, sFieldName, sFieldValue)
				VALUES (@nDocumentID, @nDocType, @nPageNum, @nProjectID, @sField, @sPart);
			SET @nCount = @nCount + 1;
		END
		SET @bName = 1 - @bName;
	END
	RETURN @nCount;
GO

-- The row of a document's data object (a table or view named sObjectName) for a contract.
CREATE PROCEDURE sp_DocumentValue_rGetDocumentStructureInfo
	@nContractID int,
	@sObjectName nvarchar(200)
AS
	DECLARE @sSql nvarchar(4000);
	SET @sSql = N'SELECT * FROM ' + QUOTENAME(@sObjectName) + N' WHERE nContractID = @nContractID';
	EXEC sp_executesql @sSql, N'@nContractID int', @nContractID;
GO

-- CALDETEC, group "actions": the stored procedures that the questionnaire, club, opportunity action, opportunity phase and marketing activity layers call, with the columns they need. SQL Server (T-SQL).

ALTER TABLE QuestionSheetItems ADD nQuestionSheetID int NULL, nQuestionID int NULL, sQuestionText nvarchar(200) NULL, nQuestionType int NULL, nOrderNo int NULL;
GO

ALTER TABLE Operator2Customer ADD nProjectID int NULL, nCustomerID int NULL;
GO

ALTER TABLE ActionGroup2Template ADD nGroupID int NULL;
GO

ALTER TABLE ActionProcesses ADD nGroupID int NULL, nOperatorID int NULL, nOrigialPhaseID int NULL;
GO

ALTER TABLE MarketingActivityAttend ADD nMarkingActivityID int NULL;
GO

-- A customer's action processes as the action pages list them (CustomerActionDetail): the action
-- template's name and type (RunTimeParameter ActionTemplateType), the group, success and finish.
CREATE PROCEDURE sp_ActionProcesses_rGetActionProcessesByCustomerID
	@nCustomerID int
AS
	SELECT p.nActionProcessID, t.sActionName AS sActionTemplateName, g.sGroupName, r.sParameterValue AS sActionTemplateType,
		t.sActionName, p.nSuccessContact, p.nFinishStatus, p.nCustomerID, p.sCustomerName, p.nActionTemplateID, t.sActionTopic,
		p.sFeedbackMind, p.dlSubjectiveRate, p.nCustomerOpportunityID, p.nOpportunityPhaseID
	FROM ActionProcesses p
		LEFT JOIN ActionTemplates t ON t.nActionTemplateID = p.nActionTemplateID
		LEFT JOIN ActionGroups g ON g.nGroupID = p.nGroupID
		LEFT JOIN RunTimeParameter r ON r.sParameterName = 'ActionTemplateType' AND r.nID = t.nActionTemplateType
	WHERE p.nCustomerID = @nCustomerID
	ORDER BY p.nActionProcessID;
GO

-- ---------- questionnaire ----------

-- AnswerSelects (AnswerSelectsDB): each answer sheet's questions with their options, an option
-- checked (nChecked 1) when the sheet's sOptionIDs holds it, as the answer pages draw them.
CREATE VIEW AnswerSelects AS
	SELECT a.nAnswerSheetID, qi.nQuestionID AS nAnswerQuestionID, o.nQuestionID, o.nOptionID, o.sOptionText,
		CASE WHEN ',' + REPLACE(ISNULL(a.sOptionIDs, ''), ' ', '') + ',' LIKE '%,' + CAST(o.nOptionID AS varchar(20)) + ',%' THEN 1 ELSE 0 END AS nChecked
	FROM AnswerSheets a
		INNER JOIN QuestionSheetItems qi ON qi.nQuestionSheetID = a.nQuestionSheetID
		INNER JOIN AnswerOptions o ON o.nQuestionID = qi.nQuestionID;
GO

-- For each option of each question of the sheet, the share (in %) of the sheet's answers that chose it
-- (QuestionnaireQuery).
CREATE PROCEDURE sp_QuestionSheets_rStatQuestionSheet
	@nQuestionSheetID int
AS
	SET NOCOUNT ON;
	DECLARE @nTotal int;
	SELECT @nTotal = COUNT(*) FROM AnswerSheets WHERE nQuestionSheetID = @nQuestionSheetID;
	SELECT i.nQuestionID, o.sOptionText AS sSelectOptionName,
		CASE WHEN @nTotal = 0 THEN CAST(0 AS decimal(18,2)) ELSE CAST(ROUND(100.0 * (SELECT COUNT(*) FROM AnswerSheets a
			WHERE a.nQuestionSheetID = @nQuestionSheetID
				AND ',' + REPLACE(ISNULL(a.sOptionIDs, ''), ' ', '') + ',' LIKE '%,' + CAST(o.nOptionID AS varchar(20)) + ',%') / @nTotal, 2) AS decimal(18,2)) END AS dlOdds
	FROM QuestionSheetItems i JOIN AnswerOptions o ON o.nQuestionID = i.nQuestionID
	WHERE i.nQuestionSheetID = @nQuestionSheetID
	ORDER BY i.nOrderNo, o.nOptionID;
GO

CREATE PROCEDURE sp_Questionnaire_nInsertAnswerSheet
	@nQuestionSheetID int,
	@dtAnswerDate datetime,
	@sSheetSubject nvarchar(200),
	@nAnswerSheetID int,
	@sOptionIDs nvarchar(200),
	@nActivityID int,
	@nCustomerAnswerType int,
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
	DECLARE @nNewID int;
	INSERT INTO AnswerSheets (nQuestionSheetID, dtAnswerDate, sSheetSubject, sOptionIDs, nActivityID, nCustomerAnswerType, nCustomerID)
		VALUES (@nQuestionSheetID, @dtAnswerDate, @sSheetSubject, @sOptionIDs, @nActivityID, @nCustomerAnswerType, @nCustomerID);
	SET @nNewID = SCOPE_IDENTITY();
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nInsertAnswerSheet ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Questionnaire_nUpdateAnswerSheet
	@nQuestionSheetID int,
	@dtAnswerDate datetime,
	@sSheetSubject nvarchar(200),
	@nAnswerSheetID int,
	@sOptionIDs nvarchar(200),
	@nActivityID int,
	@nCustomerAnswerType int,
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
	UPDATE AnswerSheets SET nQuestionSheetID = @nQuestionSheetID, dtAnswerDate = @dtAnswerDate, sSheetSubject = @sSheetSubject,
		sOptionIDs = @sOptionIDs, nActivityID = @nActivityID, nCustomerAnswerType = @nCustomerAnswerType, nCustomerID = @nCustomerID
		WHERE nAnswerSheetID = @nAnswerSheetID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nUpdateAnswerSheet ID:' + CAST(@nAnswerSheetID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Questionnaire_nInsertQuestionSheet
	@nQuestionSheetID int,
	@sSheetSubject nvarchar(200),
	@dtDateCreated datetime,
	@sDescription nvarchar(200),
	@nDefaultUsing int,
	@nQuestionSheetType int,
	@nProjectID int,
	@strQuestionIDs nvarchar(4000),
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
	DECLARE @nNewID int;
	INSERT INTO QuestionSheets (sSheetSubject, dtDateCreated, sDescription, nDefaultUsing, nQuestionSheetType, nProjectID)
		VALUES (@sSheetSubject, @dtDateCreated, @sDescription, @nDefaultUsing, @nQuestionSheetType, @nProjectID);
	SET @nNewID = SCOPE_IDENTITY();
	INSERT INTO QuestionSheetItems (nQuestionSheetID, nQuestionID, sQuestionText, nQuestionType, nOrderNo)
		SELECT @nNewID, q.nQuestionID, q.sQuestionText, q.nQuestionType, q.nOrderNo FROM Questions q
		WHERE ',' + @strQuestionIDs + ',' LIKE '%,' + CAST(q.nQuestionID AS varchar(20)) + ',%';
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nInsertQuestionSheet ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nNewID;
GO

-- The sheet's own columns are saved; the questions listed (of the type chosen, -1 = any) are added
-- to the sheet once each.
CREATE PROCEDURE sp_Questionnaire_nUpdateQuestionSheet
	@nQuestionSheetID int,
	@sSheetSubject nvarchar(200),
	@dtDateCreated datetime,
	@sDescription nvarchar(200),
	@nDefaultUsing int,
	@nQuestionSheetType int,
	@nProjectID int,
	@strQuestionIDs nvarchar(4000),
	@nQuestionType int,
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
	UPDATE QuestionSheets SET sSheetSubject = @sSheetSubject, dtDateCreated = @dtDateCreated, sDescription = @sDescription,
		nDefaultUsing = @nDefaultUsing, nQuestionSheetType = @nQuestionSheetType, nProjectID = @nProjectID
		WHERE nQuestionSheetID = @nQuestionSheetID;
	INSERT INTO QuestionSheetItems (nQuestionSheetID, nQuestionID, sQuestionText, nQuestionType, nOrderNo)
		SELECT @nQuestionSheetID, q.nQuestionID, q.sQuestionText, q.nQuestionType, q.nOrderNo FROM Questions q
		WHERE ',' + @strQuestionIDs + ',' LIKE '%,' + CAST(q.nQuestionID AS varchar(20)) + ',%'
			AND (@nQuestionType = -1 OR q.nQuestionType = @nQuestionType)
			AND NOT EXISTS (SELECT 1 FROM QuestionSheetItems i WHERE i.nQuestionSheetID = @nQuestionSheetID AND i.nQuestionID = q.nQuestionID);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nUpdateQuestionSheet ID:' + CAST(@nQuestionSheetID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Questionnaire_nDeleteQuestionSheet
	@nQuestionSheetID int,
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
	SET XACT_ABORT ON;
	BEGIN TRAN;
	DELETE FROM QuestionSheetItems WHERE nQuestionSheetID = @nQuestionSheetID;
	DELETE FROM QuestionSheets WHERE nQuestionSheetID = @nQuestionSheetID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nDeleteQuestionSheet ID:' + CAST(@nQuestionSheetID AS nvarchar(20)), @nSystemOperateID);
	COMMIT;
	RETURN 0;
GO

CREATE PROCEDURE sp_Questionnaire_nInsertQuestion
	@nQuestionID int,
	@sQuestionText nvarchar(200),
	@dtCreateDate datetime,
	@nOrderNo int,
	@nBusinessType int,
	@nQuestionType int,
	@nQuestionTypeID int,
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
	DECLARE @nNewID int;
	INSERT INTO Questions (sQuestionText, dtCreateDate, nOrderNo, nBusinessType, nQuestionType, nQuestionTypeID)
		VALUES (@sQuestionText, @dtCreateDate, @nOrderNo, @nBusinessType, @nQuestionType, @nQuestionTypeID);
	SET @nNewID = SCOPE_IDENTITY();
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nInsertQuestion ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nNewID;
GO

-- The sheets that hold the question show it as it now reads.
CREATE PROCEDURE sp_Questionnaire_nUpdateQuestion
	@nQuestionID int,
	@sQuestionText nvarchar(200),
	@dtCreateDate datetime,
	@nOrderNo int,
	@nBusinessType int,
	@nQuestionType int,
	@nQuestionTypeID int,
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
	UPDATE Questions SET sQuestionText = @sQuestionText, dtCreateDate = @dtCreateDate, nOrderNo = @nOrderNo,
		nBusinessType = @nBusinessType, nQuestionType = @nQuestionType, nQuestionTypeID = @nQuestionTypeID
		WHERE nQuestionID = @nQuestionID;
	UPDATE QuestionSheetItems SET sQuestionText = @sQuestionText, nQuestionType = @nQuestionType, nOrderNo = @nOrderNo
		WHERE nQuestionID = @nQuestionID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nUpdateQuestion ID:' + CAST(@nQuestionID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Questionnaire_nDeleteQuestion
	@nQuestionID int,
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
	SET XACT_ABORT ON;
	BEGIN TRAN;
	DELETE FROM AnswerOptions WHERE nQuestionID = @nQuestionID;
	DELETE FROM QuestionSheetItems WHERE nQuestionID = @nQuestionID;
	DELETE FROM Questions WHERE nQuestionID = @nQuestionID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nDeleteQuestion ID:' + CAST(@nQuestionID AS nvarchar(20)), @nSystemOperateID);
	COMMIT;
	RETURN 0;
GO

-- An option is known by nOptionID, which takes the row's own identity.
CREATE PROCEDURE sp_Questionnaire_nInsertAnswerOption
	@nChecked int,
	@nOptionID int,
	@sOptionText nvarchar(200),
	@nQuestionID int,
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
	DECLARE @nNewID int;
	INSERT INTO AnswerOptions (nChecked, sOptionText, nQuestionID) VALUES (@nChecked, @sOptionText, @nQuestionID);
	SET @nNewID = SCOPE_IDENTITY();
	UPDATE AnswerOptions SET nOptionID = @nNewID WHERE nAnswerOptionID = @nNewID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nInsertAnswerOption ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Questionnaire_nUpdateAnswerOption
	@nChecked int,
	@nOptionID int,
	@sOptionText nvarchar(200),
	@nQuestionID int,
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
	UPDATE AnswerOptions SET nChecked = @nChecked, sOptionText = @sOptionText, nQuestionID = @nQuestionID WHERE nOptionID = @nOptionID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nUpdateAnswerOption ID:' + CAST(@nOptionID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Questionnaire_nDeleteAnswerOption
	@nOptionID int,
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
	DELETE FROM AnswerOptions WHERE nOptionID = @nOptionID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'QuestionnaireMng::nDeleteAnswerOption ID:' + CAST(@nOptionID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

-- ---------- club ----------

-- An event type is known by nID (ClubEventTypeDB reads it as nClubEventTypeID): both hold the identity.
CREATE PROCEDURE sp_Club_nInsertClubEventType
	@nClubPoint int,
	@nIsActive int,
	@sCreator nvarchar(200),
	@sDescription nvarchar(200),
	@sName nvarchar(200),
	@dtCreateTime datetime,
	@dtUpdateTime datetime,
	@nProjectID int,
	@nID int,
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
	DECLARE @nNewID int;
	INSERT INTO ClubEventType (nClubPoint, nIsActive, sCreator, sDescription, sName, dtCreateTime, dtUpdateTime, nProjectID)
		VALUES (@nClubPoint, @nIsActive, @sCreator, @sDescription, @sName, @dtCreateTime, @dtUpdateTime, @nProjectID);
	SET @nNewID = SCOPE_IDENTITY();
	UPDATE ClubEventType SET nID = @nNewID WHERE nClubEventTypeID = @nNewID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ClubMng::nInsertClubEventType ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Club_nUpdateClubEventType
	@nClubPoint int,
	@nIsActive int,
	@sCreator nvarchar(200),
	@sDescription nvarchar(200),
	@sName nvarchar(200),
	@dtCreateTime datetime,
	@dtUpdateTime datetime,
	@nProjectID int,
	@nID int,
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
	UPDATE ClubEventType SET nClubPoint = @nClubPoint, nIsActive = @nIsActive, sCreator = @sCreator, sDescription = @sDescription,
		sName = @sName, dtCreateTime = @dtCreateTime, dtUpdateTime = DATEADD(dd, DATEDIFF(dd, 0, GETDATE()), 0), nProjectID = @nProjectID
		WHERE nClubEventTypeID = @nID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ClubMng::nUpdateClubEventType ID:' + CAST(@nID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Club_nDeleteClubEventType
	@ID int,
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
	DELETE FROM ClubEventType WHERE nClubEventTypeID = @ID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ClubMng::nDeleteClubEventType ID:' + CAST(@ID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Club_nInsertMemberActivity
	@nMemberActivityID int,
	@sMemberActivityName nvarchar(200),
	@sTopicDescription nvarchar(200),
	@sCustomerRange nvarchar(200),
	@dlActivityCost decimal(18,4),
	@sMasterTransact nvarchar(200),
	@sAssistTransact nvarchar(200),
	@sActivityAddress nvarchar(200),
	@dtPlanEndDate datetime,
	@dtBeginDate datetime,
	@dtEndDate datetime,
	@sRemark nvarchar(200),
	@nActivityStatus int,
	@nClubEventTypeID int,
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
	DECLARE @nNewID int;
	INSERT INTO MemberActivity (sMemberActivityName, sTopicDescription, sCustomerRange, dlActivityCost, sMasterTransact, sAssistTransact,
			sActivityAddress, dtPlanEndDate, dtBeginDate, dtEndDate, sRemark, nActivityStatus, nClubEventTypeID)
		VALUES (@sMemberActivityName, @sTopicDescription, @sCustomerRange, @dlActivityCost, @sMasterTransact, @sAssistTransact,
			@sActivityAddress, @dtPlanEndDate, @dtBeginDate, @dtEndDate, @sRemark, @nActivityStatus, @nClubEventTypeID);
	SET @nNewID = SCOPE_IDENTITY();
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ClubMng::nInsertMemberActivity ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Club_nUpdateMemberActivity
	@nMemberActivityID int,
	@sMemberActivityName nvarchar(200),
	@sTopicDescription nvarchar(200),
	@sCustomerRange nvarchar(200),
	@dlActivityCost decimal(18,4),
	@sMasterTransact nvarchar(200),
	@sAssistTransact nvarchar(200),
	@sActivityAddress nvarchar(200),
	@dtPlanEndDate datetime,
	@dtBeginDate datetime,
	@dtEndDate datetime,
	@sRemark nvarchar(200),
	@nActivityStatus int,
	@nClubEventTypeID int,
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
	UPDATE MemberActivity SET sMemberActivityName = @sMemberActivityName, sTopicDescription = @sTopicDescription,
		sCustomerRange = @sCustomerRange, dlActivityCost = @dlActivityCost, sMasterTransact = @sMasterTransact,
		sAssistTransact = @sAssistTransact, sActivityAddress = @sActivityAddress, dtPlanEndDate = @dtPlanEndDate,
		dtBeginDate = @dtBeginDate, dtEndDate = @dtEndDate, sRemark = @sRemark, nActivityStatus = @nActivityStatus,
		nClubEventTypeID = @nClubEventTypeID
		WHERE nMemberActivityID = @nMemberActivityID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ClubMng::nUpdateMemberActivity ID:' + CAST(@nMemberActivityID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

-- The members who attend the activity go with it.
CREATE PROCEDURE sp_Club_nDeleteMemberActivity
	@MemberActivityID int,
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
	SET XACT_ABORT ON;
	BEGIN TRAN;
	DELETE FROM AttendMember WHERE nMemberActivityID = @MemberActivityID;
	DELETE FROM MemberActivity WHERE nMemberActivityID = @MemberActivityID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ClubMng::nDeleteMemberActivity ID:' + CAST(@MemberActivityID AS nvarchar(20)), @nSystemOperateID);
	COMMIT;
	RETURN 0;
GO

-- An attending member is known by nAMID, which takes the row's own identity.
CREATE PROCEDURE sp_Club_nInsertAttendMember
	@nMasterCustomerID int,
	@nMemberActivityID int,
	@nAddPoint int,
	@nAMID int,
	@nContact int,
	@nAttend int,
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
	DECLARE @nNewID int;
	INSERT INTO AttendMember (nMasterCustomerID, nMemberActivityID, nAddPoint, nContact, nAttend)
		VALUES (@nMasterCustomerID, @nMemberActivityID, @nAddPoint, @nContact, @nAttend);
	SET @nNewID = SCOPE_IDENTITY();
	UPDATE AttendMember SET nAMID = @nNewID WHERE nAttendMemberID = @nNewID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ClubMng::nInsertAttendMember ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Club_nUpdateAttendMember
	@nMasterCustomerID int,
	@nMemberActivityID int,
	@nAddPoint int,
	@nAMID int,
	@nContact int,
	@nAttend int,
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
	UPDATE AttendMember SET nMasterCustomerID = @nMasterCustomerID, nMemberActivityID = @nMemberActivityID, nAddPoint = @nAddPoint,
		nContact = @nContact, nAttend = @nAttend
		WHERE nAMID = @nAMID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ClubMng::nUpdateAttendMember ID:' + CAST(@nAMID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Club_nDeleteAttendMember
	@AMID int,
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
	DELETE FROM AttendMember WHERE nAMID = @AMID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ClubMng::nDeleteAttendMember ID:' + CAST(@AMID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

-- ---------- salespeople of customers ----------

-- Each customer listed gets the salespeople listed: @sOperatorID and @sOperatorRole are parallel
-- comma lists (salesperson id, hold status 1 main / 2 shares the information / 3 works with him).
-- The main salesperson is also written on the customer. 0 = done.
CREATE PROCEDURE sp_Action_nUpdateO2C
	@nProjectID int,
	@pnCustID nvarchar(4000),
	@sOperatorID nvarchar(4000),
	@sOperatorRole nvarchar(4000),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@nUserID int
AS
	SET NOCOUNT ON;
	SET XACT_ABORT ON;
	DECLARE @pairs TABLE (nOperatorID int, nHoldStatusID int);
	DECLARE @ops nvarchar(4000), @sts nvarchar(4000), @i int, @j int;
	SET @ops = ISNULL(@sOperatorID, '') + ',';
	SET @sts = ISNULL(@sOperatorRole, '') + ',';
	WHILE CHARINDEX(',', @ops) > 0
	BEGIN
		SET @i = CHARINDEX(',', @ops);
		SET @j = CHARINDEX(',', @sts);
		IF LTRIM(RTRIM(LEFT(@ops, @i - 1))) <> ''
			INSERT INTO @pairs (nOperatorID, nHoldStatusID)
				VALUES (CAST(LEFT(@ops, @i - 1) AS int), CASE WHEN @j > 1 THEN CAST(LEFT(@sts, @j - 1) AS int) ELSE 1 END);
		SET @ops = SUBSTRING(@ops, @i + 1, 4000);
		SET @sts = CASE WHEN @j > 0 THEN SUBSTRING(@sts, @j + 1, 4000) ELSE '' END;
	END
	BEGIN TRAN;
	DELETE FROM Operator2Customer
		WHERE nProjectID = @nProjectID AND ',' + @pnCustID + ',' LIKE '%,' + CAST(nCustomerID AS varchar(20)) + ',%';
	INSERT INTO Operator2Customer (nProjectID, nCustomerID, nOperatorID, sOperatorName, nHoldStatusID, sHoldStatusName)
		SELECT @nProjectID, c.nCustomerID, p.nOperatorID, u.sName, p.nHoldStatusID,
			CASE p.nHoldStatusID WHEN 1 THEN N'主管业务员' WHEN 2 THEN N'信息共享' WHEN 3 THEN N'业务协作' END
		FROM Customers c CROSS JOIN @pairs p LEFT JOIN Users u ON u.nUserID = p.nOperatorID
		WHERE ',' + @pnCustID + ',' LIKE '%,' + CAST(c.nCustomerID AS varchar(20)) + ',%';
	UPDATE Customers SET nOperatorID = p.nOperatorID, sOperatorName = u.sName
		FROM @pairs p LEFT JOIN Users u ON u.nUserID = p.nOperatorID
		WHERE p.nHoldStatusID = 1 AND ',' + @pnCustID + ',' LIKE '%,' + CAST(Customers.nCustomerID AS varchar(20)) + ',%';
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nUserID, N'ActionMng::nUpdateO2C ID:' + LEFT(@pnCustID, 150), @nSystemOperateID);
	COMMIT;
	RETURN 0;
GO

-- The salesperson no longer holds the customer in the project. 0 = done.
CREATE PROCEDURE sp_Action_nDeleteO2C
	@nCurProject int,
	@nHoldOperatorID int,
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
	DELETE FROM Operator2Customer WHERE nProjectID = @nCurProject AND nOperatorID = @nHoldOperatorID AND nCustomerID = @nCustomerID;
	UPDATE Customers SET nOperatorID = NULL, sOperatorName = NULL WHERE nCustomerID = @nCustomerID AND nOperatorID = @nHoldOperatorID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nCurProject, @nOperatorID, N'ActionMng::nDeleteO2C ID:' + CAST(@nCustomerID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

-- ---------- opportunity groups (a group = customers x action templates, one process each) ----------

-- A group is known by nGroupID, which takes the row's own identity. Returns the new group id.
CREATE PROCEDURE sp_Action_nInerstActionGroups
	@sGroupName nvarchar(200),
	@sGroupDescription nvarchar(200),
	@sOpportunitySumUp nvarchar(200),
	@sCustomerDescription nvarchar(200),
	@nFinishStatus int,
	@nMarkingActivityID int,
	@dtPlanBeginDate datetime,
	@dtPlanFinishDate datetime,
	@nOperatorID int,
	@nUserID int,
	@nProjectID int,
	@dtCreateDate datetime,
	@dtBeginDate datetime,
	@dtFinishDate datetime,
	@nGroupID int,
	@sActionDescription nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@strCustlst nvarchar(4000),
	@arrActID nvarchar(4000)
AS
	SET NOCOUNT ON;
	SET XACT_ABORT ON;
	DECLARE @nNewID int;
	BEGIN TRAN;
	INSERT INTO ActionGroups (sGroupName, sGroupDescription, sOpportunitySumUp, sCustomerDescription, nFinishStatus, nMarkingActivityID,
			dtPlanBeginDate, dtPlanFinishDate, nOperatorID, nUserID, nProjectID, dtCreateDate, dtBeginDate, dtFinishDate, sActionDescription)
		VALUES (@sGroupName, @sGroupDescription, @sOpportunitySumUp, @sCustomerDescription, @nFinishStatus, @nMarkingActivityID,
			@dtPlanBeginDate, @dtPlanFinishDate, @nOperatorID, @nUserID, @nProjectID, @dtCreateDate, @dtBeginDate, @dtFinishDate, @sActionDescription);
	SET @nNewID = SCOPE_IDENTITY();
	UPDATE ActionGroups SET nGroupID = @nNewID WHERE nActionGroupID = @nNewID;
	INSERT INTO ActionGroup2Template (nGroupID, nActionTemplateID, sActionName)
		SELECT @nNewID, t.nActionTemplateID, t.sActionName FROM ActionTemplates t
		WHERE ',' + @arrActID + ',' LIKE '%,' + CAST(t.nActionTemplateID AS varchar(20)) + ',%';
	INSERT INTO ActionProcesses (nGroupID, nCustomerID, sCustomerName, nActionTemplateID, nFinishStatus, nOperatorID,
			nOpportunityPhaseID, nOrigialPhaseID, nCustomerOpportunityID, dlSubjectiveRate)
		SELECT @nNewID, c.nCustomerID, c.sName, g.nActionTemplateID, 0, @nOperatorID,
			o.nOpportunityPhaseID, o.nOpportunityPhaseID, o.nOpportunityPhaseID, o.dlSubjectiveRate
		FROM Customers c CROSS JOIN ActionGroup2Template g LEFT JOIN CustomerOpportunityPhase o ON o.nCustomerID = c.nCustomerID
		WHERE g.nGroupID = @nNewID AND ',' + @strCustlst + ',' LIKE '%,' + CAST(c.nCustomerID AS varchar(20)) + ',%';
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ActionMng::nInerstActionGroups ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	COMMIT;
	RETURN @nNewID;
GO

-- The group's columns are saved. When lists are given, the group's action templates become
-- @arrActID and its customers @strCustlst: processes of what left the lists go, the missing
-- (customer, template) processes are added. 0 = done.
CREATE PROCEDURE sp_Action_nUpdateActionGroups
	@sGroupName nvarchar(200),
	@sGroupDescription nvarchar(200),
	@sOpportunitySumUp nvarchar(200),
	@sCustomerDescription nvarchar(200),
	@nFinishStatus int,
	@nMarkingActivityID int,
	@dtPlanBeginDate datetime,
	@dtPlanFinishDate datetime,
	@nOperatorID int,
	@nUserID int,
	@nProjectID int,
	@dtCreateDate datetime,
	@dtBeginDate datetime,
	@dtFinishDate datetime,
	@nGroupID int,
	@sActionDescription nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@strCustlst nvarchar(4000),
	@arrActID nvarchar(4000)
AS
	SET NOCOUNT ON;
	SET XACT_ABORT ON;
	DECLARE @cust TABLE (nCustomerID int, sName nvarchar(200));
	BEGIN TRAN;
	UPDATE ActionGroups SET sGroupName = @sGroupName, sGroupDescription = @sGroupDescription, sOpportunitySumUp = @sOpportunitySumUp,
		sCustomerDescription = @sCustomerDescription, nFinishStatus = @nFinishStatus, nMarkingActivityID = @nMarkingActivityID,
		dtPlanBeginDate = @dtPlanBeginDate, dtPlanFinishDate = @dtPlanFinishDate, nOperatorID = @nOperatorID, nUserID = @nUserID,
		nProjectID = @nProjectID, dtCreateDate = @dtCreateDate, dtBeginDate = @dtBeginDate, dtFinishDate = @dtFinishDate,
		sActionDescription = @sActionDescription
		WHERE nGroupID = @nGroupID;
	IF @arrActID IS NOT NULL
	BEGIN
		DELETE FROM ActionGroup2Template
			WHERE nGroupID = @nGroupID AND ',' + @arrActID + ',' NOT LIKE '%,' + CAST(nActionTemplateID AS varchar(20)) + ',%';
		INSERT INTO ActionGroup2Template (nGroupID, nActionTemplateID, sActionName)
			SELECT @nGroupID, t.nActionTemplateID, t.sActionName FROM ActionTemplates t
			WHERE ',' + @arrActID + ',' LIKE '%,' + CAST(t.nActionTemplateID AS varchar(20)) + ',%'
				AND NOT EXISTS (SELECT 1 FROM ActionGroup2Template g WHERE g.nGroupID = @nGroupID AND g.nActionTemplateID = t.nActionTemplateID);
		DELETE FROM ActionProcesses
			WHERE nGroupID = @nGroupID AND ',' + @arrActID + ',' NOT LIKE '%,' + CAST(nActionTemplateID AS varchar(20)) + ',%';
	END
	IF @strCustlst IS NOT NULL
	BEGIN
		INSERT INTO @cust (nCustomerID, sName)
			SELECT nCustomerID, sName FROM Customers
			WHERE ',' + @strCustlst + ',' LIKE '%,' + CAST(nCustomerID AS varchar(20)) + ',%';
		DELETE FROM ActionProcesses
			WHERE nGroupID = @nGroupID AND ',' + @strCustlst + ',' NOT LIKE '%,' + CAST(nCustomerID AS varchar(20)) + ',%';
	END
	ELSE
		INSERT INTO @cust (nCustomerID, sName)
			SELECT DISTINCT c.nCustomerID, c.sName FROM ActionProcesses p JOIN Customers c ON c.nCustomerID = p.nCustomerID
			WHERE p.nGroupID = @nGroupID;
	INSERT INTO ActionProcesses (nGroupID, nCustomerID, sCustomerName, nActionTemplateID, nFinishStatus, nOperatorID,
			nOpportunityPhaseID, nOrigialPhaseID, nCustomerOpportunityID, dlSubjectiveRate)
		SELECT @nGroupID, c.nCustomerID, c.sName, g.nActionTemplateID, 0, @nOperatorID,
			o.nOpportunityPhaseID, o.nOpportunityPhaseID, o.nOpportunityPhaseID, o.dlSubjectiveRate
		FROM @cust c CROSS JOIN ActionGroup2Template g LEFT JOIN CustomerOpportunityPhase o ON o.nCustomerID = c.nCustomerID
		WHERE g.nGroupID = @nGroupID
			AND NOT EXISTS (SELECT 1 FROM ActionProcesses p WHERE p.nGroupID = @nGroupID AND p.nCustomerID = c.nCustomerID AND p.nActionTemplateID = g.nActionTemplateID);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ActionMng::nUpdateActionGroups ID:' + CAST(@nGroupID AS nvarchar(20)), @nSystemOperateID);
	COMMIT;
	RETURN 0;
GO

-- The summing up of a group; a group finished (10) finishes the processes of its customers. 0 = done.
CREATE PROCEDURE sp_ActionGroups_nUpdateActionGroups
	@sGroupName nvarchar(200),
	@sGroupDescription nvarchar(200),
	@sOpportunitySumUp nvarchar(200),
	@sCustomerDescription nvarchar(200),
	@nFinishStatus int,
	@nMarkingActivityID int,
	@dtPlanBeginDate datetime,
	@dtPlanFinishDate datetime,
	@nOperatorID int,
	@nUserID int,
	@nProjectID int,
	@dtCreateDate datetime,
	@dtBeginDate datetime,
	@dtFinishDate datetime,
	@nGroupID int,
	@sActionDescription nvarchar(200),
	@CustomerIDs nvarchar(4000)
AS
	SET NOCOUNT ON;
	UPDATE ActionGroups SET sGroupName = @sGroupName, sGroupDescription = @sGroupDescription, sOpportunitySumUp = @sOpportunitySumUp,
		sCustomerDescription = @sCustomerDescription, nFinishStatus = @nFinishStatus, nMarkingActivityID = @nMarkingActivityID,
		dtPlanBeginDate = @dtPlanBeginDate, dtPlanFinishDate = @dtPlanFinishDate, nOperatorID = @nOperatorID, nUserID = @nUserID,
		nProjectID = @nProjectID, dtCreateDate = @dtCreateDate, dtBeginDate = @dtBeginDate, dtFinishDate = @dtFinishDate,
		sActionDescription = @sActionDescription
		WHERE nGroupID = @nGroupID;
	IF @nFinishStatus = 10
		UPDATE ActionProcesses SET nFinishStatus = 1
			WHERE nGroupID = @nGroupID AND ',' + @CustomerIDs + ',' LIKE '%,' + CAST(nCustomerID AS varchar(20)) + ',%';
	RETURN 0;
GO

-- The groups of a project the user sees: @nType 2 = all of them, else those he made, runs or has a
-- process in.
CREATE PROCEDURE sp_ActionGroups_rGetActionGroupByRole
	@nProjectID int,
	@nUserID int,
	@nRoleID int,
	@nType int
AS
	SET NOCOUNT ON;
	SELECT g.* FROM ActionGroups g
	WHERE g.nProjectID = @nProjectID
		AND (@nType = 2 OR g.nUserID = @nUserID OR g.nOperatorID = @nUserID
			OR EXISTS (SELECT 1 FROM ActionProcesses p WHERE p.nGroupID = g.nGroupID AND p.nOperatorID = @nUserID))
	ORDER BY g.dtCreateDate DESC;
GO

-- The follow-up of one process; the phase it reached becomes the customer's opportunity phase. 0 = done.
CREATE PROCEDURE sp_Action_nUpdateActionProcesses
	@sCustomerName nvarchar(200),
	@nCustomerID int,
	@nActionProcessID int,
	@sFeedbackMind nvarchar(200),
	@dlSubjectiveRate decimal(18,4),
	@nSuccessContact int,
	@nCustomerOpportunityID int,
	@nActionTemplateID int,
	@nFinishStatus int,
	@nOpportunityPhaseID int,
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
	SET XACT_ABORT ON;
	BEGIN TRAN;
	UPDATE ActionProcesses SET sCustomerName = @sCustomerName, nCustomerID = @nCustomerID, sFeedbackMind = @sFeedbackMind,
		dlSubjectiveRate = @dlSubjectiveRate, nSuccessContact = @nSuccessContact, nCustomerOpportunityID = @nCustomerOpportunityID,
		nActionTemplateID = @nActionTemplateID, nFinishStatus = @nFinishStatus, nOpportunityPhaseID = @nOpportunityPhaseID
		WHERE nActionProcessID = @nActionProcessID;
	IF @nOpportunityPhaseID > 0
	BEGIN
		UPDATE CustomerOpportunityPhase SET nOpportunityPhaseID = @nOpportunityPhaseID, dlSubjectiveRate = @dlSubjectiveRate,
			sFeedbackMind = @sFeedbackMind, nOperatorID = @nOperatorID, dtUpdateDate = GETDATE(),
			sOpportunityPhaseName = (SELECT sPhaseName FROM OpportunityPhases WHERE nOpportunityPhaseID = @nOpportunityPhaseID)
			WHERE nCustomerID = @nCustomerID;
		IF @@ROWCOUNT = 0
			INSERT INTO CustomerOpportunityPhase (nCustomerID, nOpportunityPhaseID, sOpportunityPhaseName, dlSubjectiveRate, sFeedbackMind, nOperatorID, dtUpdateDate)
				SELECT @nCustomerID, @nOpportunityPhaseID, sPhaseName, @dlSubjectiveRate, @sFeedbackMind, @nOperatorID, GETDATE()
				FROM OpportunityPhases WHERE nOpportunityPhaseID = @nOpportunityPhaseID;
	END
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ActionMng::nUpdateActionProcesses ID:' + CAST(@nActionProcessID AS nvarchar(20)), @nSystemOperateID);
	COMMIT;
	RETURN 0;
GO

-- ---------- action templates ----------

CREATE PROCEDURE sp_Action_nInerstActionTemplates
	@sActionScript nvarchar(200),
	@nActionTemplateID int,
	@sActionName nvarchar(200),
	@sActionTopic nvarchar(200),
	@sActionDescription nvarchar(200),
	@sHistoryCase nvarchar(200),
	@nUserID int,
	@nActivitySatus int,
	@nDependenceTypeID int,
	@dtCreateDate datetime,
	@nDependenceID int,
	@nActionTemplateType int,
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
	DECLARE @nNewID int;
	INSERT INTO ActionTemplates (sActionScript, sActionName, sActionTopic, sActionDescription, sHistoryCase, nUserID, nActivitySatus,
			nDependenceTypeID, dtCreateDate, nDependenceID, nActionTemplateType)
		VALUES (@sActionScript, @sActionName, @sActionTopic, @sActionDescription, @sHistoryCase, @nUserID, @nActivitySatus,
			@nDependenceTypeID, @dtCreateDate, @nDependenceID, @nActionTemplateType);
	SET @nNewID = SCOPE_IDENTITY();
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ActionMng::nInerstActionTemplates ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_Action_nUpdateActionTemplates
	@sActionScript nvarchar(200),
	@nActionTemplateID int,
	@sActionName nvarchar(200),
	@sActionTopic nvarchar(200),
	@sActionDescription nvarchar(200),
	@sHistoryCase nvarchar(200),
	@nUserID int,
	@nActivitySatus int,
	@nDependenceTypeID int,
	@dtCreateDate datetime,
	@nDependenceID int,
	@nActionTemplateType int,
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
	UPDATE ActionTemplates SET sActionScript = @sActionScript, sActionName = @sActionName, sActionTopic = @sActionTopic,
		sActionDescription = @sActionDescription, sHistoryCase = @sHistoryCase, nUserID = @nUserID, nActivitySatus = @nActivitySatus,
		nDependenceTypeID = @nDependenceTypeID, dtCreateDate = @dtCreateDate, nDependenceID = @nDependenceID,
		nActionTemplateType = @nActionTemplateType
		WHERE nActionTemplateID = @nActionTemplateID;
	UPDATE ActionGroup2Template SET sActionName = @sActionName WHERE nActionTemplateID = @nActionTemplateID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ActionMng::nUpdateActionTemplates ID:' + CAST(@nActionTemplateID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_Action_nDeleteActionTemplates
	@nDelRecordID int,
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
	DELETE FROM ActionTemplates WHERE nActionTemplateID = @nDelRecordID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'ActionMng::nDeleteActionTemplates ID:' + CAST(@nDelRecordID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

-- ---------- opportunity phases ----------

CREATE PROCEDURE sp_OpportunityPhases_nInerstOpportunityPhase
	@sPhaseName nvarchar(200),
	@nOpportunityPhaseID int,
	@dlPhaseRate decimal(18,4),
	@nPhaseOrder int,
	@nActivityStatus int,
	@sPhaseDescription nvarchar(200),
	@nProjectID int,
	@nUserID int,
	@dtCreateDate datetime,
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
	DECLARE @nNewID int;
	INSERT INTO OpportunityPhases (sPhaseName, dlPhaseRate, nPhaseOrder, nActivityStatus, sPhaseDescription, nProjectID, nUserID, dtCreateDate)
		VALUES (@sPhaseName, @dlPhaseRate, @nPhaseOrder, @nActivityStatus, @sPhaseDescription, @nProjectID, @nUserID, @dtCreateDate);
	SET @nNewID = SCOPE_IDENTITY();
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'OpportunityPhasesMng::nInerstOpportunityPhase ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_OpportunityPhases_nUpdateOpportunityPhase
	@sPhaseName nvarchar(200),
	@nOpportunityPhaseID int,
	@dlPhaseRate decimal(18,4),
	@nPhaseOrder int,
	@nActivityStatus int,
	@sPhaseDescription nvarchar(200),
	@nProjectID int,
	@nUserID int,
	@dtCreateDate datetime,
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
	UPDATE OpportunityPhases SET sPhaseName = @sPhaseName, dlPhaseRate = @dlPhaseRate, nPhaseOrder = @nPhaseOrder,
		nActivityStatus = @nActivityStatus, sPhaseDescription = @sPhaseDescription, nProjectID = @nProjectID, nUserID = @nUserID,
		dtCreateDate = @dtCreateDate
		WHERE nOpportunityPhaseID = @nOpportunityPhaseID;
	UPDATE CustomerOpportunityPhase SET sOpportunityPhaseName = @sPhaseName WHERE nOpportunityPhaseID = @nOpportunityPhaseID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'OpportunityPhasesMng::nUpdateOpportunityPhase ID:' + CAST(@nOpportunityPhaseID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

CREATE PROCEDURE sp_OpportunityPhases_nDeleteOpportunityPhase
	@nOpportunityPhaseID int,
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
	DELETE FROM OpportunityPhases WHERE nOpportunityPhaseID = @nOpportunityPhaseID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'OpportunityPhasesMng::nDeleteOpportunityPhase ID:' + CAST(@nOpportunityPhaseID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

-- The customer's one opportunity row, made on its first save. 0 = done.
CREATE PROCEDURE sp_OpportunityPhases_nUpdateCustomerOpportunityPhase
	@dlSubjectiveRate decimal(18,4),
	@nOpportunityPhaseID int,
	@nCustomerID int,
	@nOperatorID int,
	@dtUpdateDate datetime,
	@sOpportunityPhaseName nvarchar(200),
	@sFeedbackMind nvarchar(200),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nProjectID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	SET NOCOUNT ON;
	UPDATE CustomerOpportunityPhase SET dlSubjectiveRate = @dlSubjectiveRate, nOpportunityPhaseID = @nOpportunityPhaseID,
		nOperatorID = @nOperatorID, dtUpdateDate = @dtUpdateDate, sOpportunityPhaseName = @sOpportunityPhaseName, sFeedbackMind = @sFeedbackMind
		WHERE nCustomerID = @nCustomerID;
	IF @@ROWCOUNT = 0
		INSERT INTO CustomerOpportunityPhase (dlSubjectiveRate, nOpportunityPhaseID, nCustomerID, nOperatorID, dtUpdateDate, sOpportunityPhaseName, sFeedbackMind)
			VALUES (@dlSubjectiveRate, @nOpportunityPhaseID, @nCustomerID, @nOperatorID, @dtUpdateDate, @sOpportunityPhaseName, @sFeedbackMind);
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'OpportunityPhasesMng::nUpdateCustomerOpportunityPhase ID:' + CAST(@nCustomerID AS nvarchar(20)), @nSystemOperateID);
	RETURN 0;
GO

-- ---------- marketing activities ----------

-- The customers whose join status (parallel comma list) is 1 attend the activity.
CREATE PROCEDURE sp_MarketingActivity_nInsertMarketingActivity
	@nMarkingActivityID int,
	@dlBudgetCost decimal(18,4),
	@dtBeginDate datetime,
	@dtEndDate datetime,
	@nEffectDays int,
	@sAttendDepartment nvarchar(200),
	@sAttendDescription nvarchar(200),
	@sDescription nvarchar(200),
	@sMarkingActivityTopic nvarchar(200),
	@dlActivityCost decimal(18,4),
	@sCharacterDescript nvarchar(200),
	@nMarkingActivityTypeID int,
	@nEntityID int,
	@nAllotTypeID int,
	@sCustomerIDSerial nvarchar(4000),
	@sCustomerJoinStatus nvarchar(4000),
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
	SET XACT_ABORT ON;
	DECLARE @nNewID int;
	DECLARE @ids nvarchar(4000), @sts nvarchar(4000), @i int, @j int;
	BEGIN TRAN;
	INSERT INTO MarketingActivity (dlBudgetCost, dtBeginDate, dtEndDate, nEffectDays, sAttendDepartment, sAttendDescription, sDescription,
			sMarkingActivityTopic, dlActivityCost, sCharacterDescript, nMarkingActivityTypeID, nEntityID, nAllotTypeID)
		VALUES (@dlBudgetCost, @dtBeginDate, @dtEndDate, @nEffectDays, @sAttendDepartment, @sAttendDescription, @sDescription,
			@sMarkingActivityTopic, @dlActivityCost, @sCharacterDescript, @nMarkingActivityTypeID, @nEntityID, @nAllotTypeID);
	SET @nNewID = SCOPE_IDENTITY();
	UPDATE MarketingActivity SET nMarkingActivityID = @nNewID WHERE nMarketingActivityID = @nNewID;
	SET @ids = ISNULL(@sCustomerIDSerial, '') + ',';
	SET @sts = ISNULL(@sCustomerJoinStatus, '') + ',';
	WHILE CHARINDEX(',', @ids) > 0
	BEGIN
		SET @i = CHARINDEX(',', @ids);
		SET @j = CHARINDEX(',', @sts);
		IF LTRIM(RTRIM(LEFT(@ids, @i - 1))) <> '' AND @j > 1 AND LTRIM(RTRIM(LEFT(@sts, @j - 1))) = '1'
			INSERT INTO MarketingActivityAttend (nMarkingActivityID, nCustomerID, sCustomerName)
				SELECT @nNewID, nCustomerID, sName FROM Customers WHERE nCustomerID = CAST(LEFT(@ids, @i - 1) AS int);
		SET @ids = SUBSTRING(@ids, @i + 1, 4000);
		SET @sts = CASE WHEN @j > 0 THEN SUBSTRING(@sts, @j + 1, 4000) ELSE '' END;
	END
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'MarketingActivityMng::nInsertMarketingActivity ID:' + CAST(@nNewID AS nvarchar(20)), @nSystemOperateID);
	COMMIT;
	RETURN @nNewID;
GO

CREATE PROCEDURE sp_MarketingActivity_nUpdateMarketingActivity
	@nMarkingActivityID int,
	@dlBudgetCost decimal(18,4),
	@dtBeginDate datetime,
	@dtEndDate datetime,
	@nEffectDays int,
	@sAttendDepartment nvarchar(200),
	@sAttendDescription nvarchar(200),
	@sDescription nvarchar(200),
	@sMarkingActivityTopic nvarchar(200),
	@dlActivityCost decimal(18,4),
	@sCharacterDescript nvarchar(200),
	@nMarkingActivityTypeID int,
	@nEntityID int,
	@nAllotTypeID int,
	@sCustomerIDSerial nvarchar(4000),
	@sCustomerJoinStatus nvarchar(4000),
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
	SET XACT_ABORT ON;
	DECLARE @ids nvarchar(4000), @sts nvarchar(4000), @i int, @j int;
	BEGIN TRAN;
	UPDATE MarketingActivity SET dlBudgetCost = @dlBudgetCost, dtBeginDate = @dtBeginDate, dtEndDate = @dtEndDate, nEffectDays = @nEffectDays,
		sAttendDepartment = @sAttendDepartment, sAttendDescription = @sAttendDescription, sDescription = @sDescription,
		sMarkingActivityTopic = @sMarkingActivityTopic, dlActivityCost = @dlActivityCost, sCharacterDescript = @sCharacterDescript,
		nMarkingActivityTypeID = @nMarkingActivityTypeID, nEntityID = @nEntityID, nAllotTypeID = @nAllotTypeID
		WHERE nMarkingActivityID = @nMarkingActivityID;
	DELETE FROM MarketingActivityAttend WHERE nMarkingActivityID = @nMarkingActivityID;
	SET @ids = ISNULL(@sCustomerIDSerial, '') + ',';
	SET @sts = ISNULL(@sCustomerJoinStatus, '') + ',';
	WHILE CHARINDEX(',', @ids) > 0
	BEGIN
		SET @i = CHARINDEX(',', @ids);
		SET @j = CHARINDEX(',', @sts);
		IF LTRIM(RTRIM(LEFT(@ids, @i - 1))) <> '' AND @j > 1 AND LTRIM(RTRIM(LEFT(@sts, @j - 1))) = '1'
			INSERT INTO MarketingActivityAttend (nMarkingActivityID, nCustomerID, sCustomerName)
				SELECT @nMarkingActivityID, nCustomerID, sName FROM Customers WHERE nCustomerID = CAST(LEFT(@ids, @i - 1) AS int);
		SET @ids = SUBSTRING(@ids, @i + 1, 4000);
		SET @sts = CASE WHEN @j > 0 THEN SUBSTRING(@sts, @j + 1, 4000) ELSE '' END;
	END
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'MarketingActivityMng::nUpdateMarketingActivity ID:' + CAST(@nMarkingActivityID AS nvarchar(20)), @nSystemOperateID);
	COMMIT;
	RETURN 0;
GO

CREATE PROCEDURE sp_MarketingActivity_nDeleteMarketingActivity
	@nMarkingActivityID int,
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
	SET XACT_ABORT ON;
	BEGIN TRAN;
	DELETE FROM MarketingActivityAttend WHERE nMarkingActivityID = @nMarkingActivityID;
	DELETE FROM MarketingActivity WHERE nMarkingActivityID = @nMarkingActivityID;
	INSERT INTO EventLogs (dtEventTime, nCompanyID, nProjectID, nUserID, sDescription, nSystemOperateID)
		VALUES (GETDATE(), @nCompanyID, @nProjectID, @nOperatorID, N'MarketingActivityMng::nDeleteMarketingActivity ID:' + CAST(@nMarkingActivityID AS nvarchar(20)), @nSystemOperateID);
	COMMIT;
	RETURN 0;
GO

-- The activities of the company (nAllotTypeID 1) and of the project (nAllotTypeID 2).
CREATE PROCEDURE sp_MarketingActivity_rGetMarketingActivityInfo
	@nCompanyID int,
	@nProjectID int
AS
	SET NOCOUNT ON;
	SELECT * FROM MarketingActivity
	WHERE (nAllotTypeID = 1 AND nEntityID = @nCompanyID) OR (nAllotTypeID = 2 AND nEntityID = @nProjectID)
	ORDER BY dtBeginDate DESC;
GO

-- ---------- opportunity statistics ----------
-- A customer's opportunity rises, stays or falls as the success rate (dlPhaseRate) of his phase now
-- (CustomerOpportunityPhase) stands to that of the phase he had when his process began (nOrigialPhaseID).

-- The customers of the project in each of its phases: @nType 2 = all of them, else only those
-- still available (nAvailableStatus 1).
CREATE PROCEDURE sp_CustomerOpportunityPhase_rStatCustomerDistributing
	@nProjectID int,
	@nType int
AS
	SET NOCOUNT ON;
	SELECT f.sPhaseName AS sOpportunityPhaseName, COUNT(c.nCustomerID) AS nCustomerNumber
	FROM OpportunityPhases f
		LEFT JOIN CustomerOpportunityPhase o ON o.nOpportunityPhaseID = f.nOpportunityPhaseID
		LEFT JOIN Customers c ON c.nCustomerID = o.nCustomerID AND c.nProjectID = @nProjectID
			AND (@nType = 2 OR c.nAvailableStatus = 1)
	WHERE f.nProjectID = @nProjectID
	GROUP BY f.nOpportunityPhaseID, f.sPhaseName, f.nPhaseOrder
	ORDER BY f.nPhaseOrder, f.nOpportunityPhaseID;
GO

-- How the customers of a group moved since it began.
CREATE PROCEDURE sp_CustomerOpportunityPhase_rStatCustomerChange
	@nGroupID int
AS
	SET NOCOUNT ON;
	SELECT COUNT(*) AS nOrigialCustomer,
		ISNULL(SUM(CASE WHEN x.dlNow > x.dlThen THEN 1 ELSE 0 END), 0) AS nAscendCustomer,
		ISNULL(SUM(CASE WHEN x.dlNow = x.dlThen THEN 1 ELSE 0 END), 0) AS nFixednessCustomer,
		ISNULL(SUM(CASE WHEN x.dlNow < x.dlThen THEN 1 ELSE 0 END), 0) AS nDescendCustomer
	FROM (SELECT p.nCustomerID, MAX(ISNULL(f0.dlPhaseRate, 0)) AS dlThen, MAX(ISNULL(f1.dlPhaseRate, 0)) AS dlNow
		FROM ActionProcesses p
			LEFT JOIN OpportunityPhases f0 ON f0.nOpportunityPhaseID = p.nOrigialPhaseID
			LEFT JOIN CustomerOpportunityPhase o ON o.nCustomerID = p.nCustomerID
			LEFT JOIN OpportunityPhases f1 ON f1.nOpportunityPhaseID = o.nOpportunityPhaseID
		WHERE p.nGroupID = @nGroupID
		GROUP BY p.nCustomerID) x;
GO

-- The customers of a group by the value of one of their columns (@sParameterValue, a
-- 'customercommon' run time parameter; its value list, if any, names the values): the share of the
-- project's customers of that value in the group, and how they moved. @sActionTypeIDs: the action
-- types (comma list) whose processes count, empty = all.
CREATE PROCEDURE sp_CustomerOpportunityPhase_rStatCustomerAttribute
	@nGroupID int,
	@sParameterValue nvarchar(200),
	@sActionTypeIDs nvarchar(4000)
AS
	SET NOCOUNT ON;
	DECLARE @sCol nvarchar(300), @sSql nvarchar(4000);
	SET @sCol = 'c.' + QUOTENAME(@sParameterValue);
	SET @sSql = N'SELECT x.nAttributeID, ISNULL(r.sParameterValue, CAST(x.nAttributeID AS nvarchar(200))) AS sAttributeName,
		CAST(COUNT(*) * 100.0 / NULLIF((SELECT COUNT(*) FROM Customers c WHERE c.nProjectID = x.nProjectID AND ' + @sCol + N' = x.nAttributeID), 0) AS decimal(18,2)) AS dlJoinOdds,
		SUM(CASE WHEN x.dlNow > x.dlThen THEN 1 ELSE 0 END) AS nAscendCustomer,
		SUM(CASE WHEN x.dlNow = x.dlThen THEN 1 ELSE 0 END) AS nFixednessCustomer,
		SUM(CASE WHEN x.dlNow < x.dlThen THEN 1 ELSE 0 END) AS nDescendCustomer
	FROM (SELECT c.nCustomerID, c.nProjectID, ' + @sCol + N' AS nAttributeID,
			MAX(ISNULL(f0.dlPhaseRate, 0)) AS dlThen, MAX(ISNULL(f1.dlPhaseRate, 0)) AS dlNow
		FROM ActionProcesses p
			JOIN Customers c ON c.nCustomerID = p.nCustomerID
			LEFT JOIN ActionTemplates t ON t.nActionTemplateID = p.nActionTemplateID
			LEFT JOIN OpportunityPhases f0 ON f0.nOpportunityPhaseID = p.nOrigialPhaseID
			LEFT JOIN CustomerOpportunityPhase o ON o.nCustomerID = p.nCustomerID
			LEFT JOIN OpportunityPhases f1 ON f1.nOpportunityPhaseID = o.nOpportunityPhaseID
		WHERE p.nGroupID = @nGroupID AND (ISNULL(@sActionTypeIDs, '''') = ''''
			OR '','' + @sActionTypeIDs + '','' LIKE ''%,'' + CAST(t.nActionTemplateType AS varchar(20)) + '',%'')
		GROUP BY c.nCustomerID, c.nProjectID, ' + @sCol + N') x
		LEFT JOIN RunTimeParameter r ON r.sParameterName = @sParameterValue AND r.nID = x.nAttributeID
	GROUP BY x.nAttributeID, x.nProjectID, r.sParameterValue
	ORDER BY x.nAttributeID';
	EXEC sp_executesql @sSql, N'@nGroupID int, @sParameterValue nvarchar(200), @sActionTypeIDs nvarchar(4000)',
		@nGroupID = @nGroupID, @sParameterValue = @sParameterValue, @sActionTypeIDs = @sActionTypeIDs;
GO

-- The same over all groups of the project, by attribute value and action type, drilling down a
-- path: @sParameterValue lists the columns chosen so far and, last, the one to break down;
-- @sActionTypeIDs the values chosen for them, in the same order ('ActionTypeID' stands for the
-- action type of the process).
CREATE PROCEDURE sp_CustomerOpportunityPhase_rStatAllCustomerAttribute
	@nProjectID int,
	@sParameterValue nvarchar(4000),
	@sActionTypeIDs nvarchar(4000)
AS
	SET NOCOUNT ON;
	DECLARE @sCols nvarchar(4000), @sVals nvarchar(4000), @sName nvarchar(200), @sWhere nvarchar(4000);
	DECLARE @sCol nvarchar(300), @sSql nvarchar(4000), @i int, @j int, @nValue int;
	SET @sCols = ISNULL(@sParameterValue, '');
	SET @sVals = ISNULL(@sActionTypeIDs, '') + ',';
	SET @sWhere = N'';
	SET @i = CHARINDEX(',', @sCols);
	WHILE @i > 0
	BEGIN
		SET @sName = LTRIM(RTRIM(LEFT(@sCols, @i - 1)));
		SET @sCols = SUBSTRING(@sCols, @i + 1, 4000);
		SET @j = CHARINDEX(',', @sVals);
		SET @nValue = CASE WHEN @j > 1 THEN CAST(LEFT(@sVals, @j - 1) AS int) END;
		SET @sVals = CASE WHEN @j > 0 THEN SUBSTRING(@sVals, @j + 1, 4000) ELSE '' END;
		IF @nValue IS NOT NULL
			SET @sWhere = @sWhere + N' AND ' + CASE WHEN @sName = 'ActionTypeID' THEN N't.nActionTemplateType' ELSE N'c.' + QUOTENAME(@sName) END
				+ N' = ' + CAST(@nValue AS nvarchar(20));
		SET @i = CHARINDEX(',', @sCols);
	END
	SET @sName = LTRIM(RTRIM(@sCols));
	SET @sCol = 'c.' + QUOTENAME(@sName);
	SET @sSql = N'SELECT x.nAttributeID, ISNULL(r.sParameterValue, CAST(x.nAttributeID AS nvarchar(200))) AS sAttributeName,
		x.nActionTypeID, a.sParameterValue AS sActionTypeName,
		CAST(COUNT(*) * 100.0 / NULLIF((SELECT COUNT(*) FROM Customers c WHERE c.nProjectID = @nProjectID AND ' + @sCol + N' = x.nAttributeID), 0) AS decimal(18,2)) AS dlJoinOdds,
		SUM(CASE WHEN x.dlNow > x.dlThen THEN 1 ELSE 0 END) AS nAscendCustomer,
		SUM(CASE WHEN x.dlNow = x.dlThen THEN 1 ELSE 0 END) AS nFixednessCustomer,
		SUM(CASE WHEN x.dlNow < x.dlThen THEN 1 ELSE 0 END) AS nDescendCustomer
	FROM (SELECT c.nCustomerID, ' + @sCol + N' AS nAttributeID, t.nActionTemplateType AS nActionTypeID,
			MAX(ISNULL(f0.dlPhaseRate, 0)) AS dlThen, MAX(ISNULL(f1.dlPhaseRate, 0)) AS dlNow
		FROM ActionProcesses p
			JOIN ActionGroups g ON g.nGroupID = p.nGroupID
			JOIN Customers c ON c.nCustomerID = p.nCustomerID
			JOIN ActionTemplates t ON t.nActionTemplateID = p.nActionTemplateID
			LEFT JOIN OpportunityPhases f0 ON f0.nOpportunityPhaseID = p.nOrigialPhaseID
			LEFT JOIN CustomerOpportunityPhase o ON o.nCustomerID = p.nCustomerID
			LEFT JOIN OpportunityPhases f1 ON f1.nOpportunityPhaseID = o.nOpportunityPhaseID
		WHERE g.nProjectID = @nProjectID' + @sWhere + N'
		GROUP BY c.nCustomerID, ' + @sCol + N', t.nActionTemplateType) x
		LEFT JOIN RunTimeParameter r ON r.sParameterName = @sName AND r.nID = x.nAttributeID
		LEFT JOIN RunTimeParameter a ON a.sParameterName = ''ActionTemplateType'' AND a.nID = x.nActionTypeID
	GROUP BY x.nAttributeID, r.sParameterValue, x.nActionTypeID, a.sParameterValue
	ORDER BY x.nAttributeID, x.nActionTypeID';
	EXEC sp_executesql @sSql, N'@nProjectID int, @sName nvarchar(200)', @nProjectID = @nProjectID, @sName = @sName;
GO

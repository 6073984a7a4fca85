-- CALDETEC group "projects" (run after caldetec.sql and queries.sql): the stored procedures that RealtyProjectsDB, ProjectMng, UsersDB, Role2UserDB, LoginMng, Precedency*, Certificates* and ContractsMng call, with the table and columns they need (SQL Server 2008).

-- Who is below whom in a sales team (UsersDB.nUpdateUser2User / rGetAllLowerLevelUser).
CREATE TABLE User2User (
	nUser2UserID int IDENTITY(1,1) PRIMARY KEY,
	nUserID int NULL,
	nLowerUserID int NULL
);
GO

-- The code of each operation (LoginMng, PageBase); the role of a right (Role2SystemOperate.nRoleID) comes with queries.sql.
ALTER TABLE SystemOperate ADD sSystemOperateCode nvarchar(200) NULL;
GO

-- The product a batch-input field belongs to (BatchDataInputMain lists the fields of sParameterGroup Buildings/Houses/Parkings).
ALTER TABLE RunTimeParameter ADD sParameterGroup nvarchar(200) NULL;
GO

-- The projects of a company that a role sees (all of them unless the role belongs to one project): ProjectID, ProjectName.
CREATE PROCEDURE sp_RealtyProjects_GetProjects
	@nCompanyID int,
	@nRoleID int
AS
	SELECT p.nProjectID AS ProjectID, p.sProjectName AS ProjectName
	FROM RealtyProjects p
	WHERE p.nCompanyID = @nCompanyID
		AND NOT EXISTS (SELECT 1 FROM Roles r WHERE r.nRoleID = @nRoleID AND r.nProjectID > 0 AND r.nProjectID <> p.nProjectID)
	ORDER BY p.nProjectID;
GO

-- The building regions of a project as one text, "nRegionID,sRegionName" joined by ";".
CREATE PROCEDURE sp_RealtyProjects_sGetRegionOfProject
	@nProjectID int
AS
	SELECT ISNULL(STUFF((SELECT ';' + CAST(nRegionID AS varchar(20)) + ',' + ISNULL(sRegionName, '')
		FROM BuildingRegions
		WHERE nProjectID = @nProjectID
		ORDER BY nRegionID
		FOR XML PATH(''), TYPE).value('.', 'nvarchar(4000)'), 1, 1, ''), '');
GO

-- Every project.
CREATE PROCEDURE sp_RealtyProjects_rGetAllProjectInfo
AS
	SELECT * FROM RealtyProjects ORDER BY nProjectID;
GO

-- The choices of a batch-input field (RunTimeParameter BatchInputFieldNameID row nID = @nParameterID): the
-- RunTimeParameter rows named by its sParameterValue1 (those of all projects or of this one), value sParameterValue, text sParameterCaption.
CREATE PROCEDURE sp_RealtyProjects_GetBatchDropDownList
	@nProjectID int,
	@nParameterID int
AS
	SELECT o.sParameterValue AS sValue, o.sParameterCaption AS sValueName
	FROM RunTimeParameter f
		JOIN RunTimeParameter o ON o.sParameterName = f.sParameterValue1
	WHERE f.sParameterName = 'BatchInputFieldNameID' AND f.nID = @nParameterID
		AND (o.nProjectID IS NULL OR o.nProjectID = @nProjectID)
	ORDER BY o.nID;
GO

-- How many houses (nProductType 2: parkings) the project/period/region/building/unit/floor selection holds; 0 or -1 selects all.
CREATE PROCEDURE sp_RealtyProjects_nGetProductCount
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int
AS
	IF @nProductType = 2
		SELECT COUNT(*) FROM Parkings k
		WHERE (@nProjectID <= 0 OR k.nProjectID = @nProjectID)
			AND (@nBuildingRegionID <= 0 OR k.nRegionID = @nBuildingRegionID)
			AND (@nBuildingID <= 0 OR k.nBuildingID = @nBuildingID)
			AND (@nProductID <= 0 OR k.nParkingID = @nProductID);
	ELSE
		SELECT COUNT(*) FROM Houses h
		WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
			AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
			AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
			AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
			AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
			AND (@nFloorNo = 0 OR @nFloorNo = -1 OR h.nFloorNo = @nFloorNo)
			AND (@nProductID <= 0 OR h.nHouseID = @nProductID);
GO

-- The built area of that selection (parkings: their area).
CREATE PROCEDURE sp_RealtyProjects_dlGetProductArea
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int
AS
	IF @nProductType = 2
		SELECT ISNULL(SUM(k.dlArea), 0) FROM Parkings k
		WHERE (@nProjectID <= 0 OR k.nProjectID = @nProjectID)
			AND (@nBuildingRegionID <= 0 OR k.nRegionID = @nBuildingRegionID)
			AND (@nBuildingID <= 0 OR k.nBuildingID = @nBuildingID)
			AND (@nProductID <= 0 OR k.nParkingID = @nProductID);
	ELSE
		SELECT ISNULL(SUM(h.dlBuildArea), 0) FROM Houses h
		WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
			AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
			AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
			AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
			AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
			AND (@nFloorNo = 0 OR @nFloorNo = -1 OR h.nFloorNo = @nFloorNo)
			AND (@nProductID <= 0 OR h.nHouseID = @nProductID);
GO

-- The company of a project.
CREATE PROCEDURE sp_RealtyProjects_nGetCompanyID
	@nProjectID int
AS
	SELECT nCompanyID FROM RealtyProjects WHERE nProjectID = @nProjectID;
GO

-- Keeps the number of projects the licence grants (RunTimeParameter AuthorizationProjectNum).
CREATE PROCEDURE sp_Project_vUpdateAuthorizationProjectNum
	@nLianceseProject int
AS
	UPDATE RunTimeParameter SET sParameterValue = CAST(@nLianceseProject AS nvarchar(20))
	WHERE sParameterName = 'AuthorizationProjectNum';
	IF @@ROWCOUNT = 0
		INSERT INTO RunTimeParameter (sParameterName, sParameterValue) VALUES ('AuthorizationProjectNum', CAST(@nLianceseProject AS nvarchar(20)));
GO

-- Sets one field of many buildings (11), houses (1) or parkings (2) at once: the column is the sParameterValue of the
-- RunTimeParameter BatchInputFieldNameID row nID = @nFieldNameID. 0 when done, -1 for an unknown field or type.
CREATE PROCEDURE sp_Project_nBatchDataInput
	@sProductIDSerial nvarchar(4000),
	@nProductType int,
	@nFieldNameID int,
	@sInputData nvarchar(4000),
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
	DECLARE @sTable sysname, @sKey sysname, @sColumn sysname, @sSql nvarchar(4000);
	IF @nProductType = 11
		SELECT @sTable = 'Buildings', @sKey = 'nBuildingID';
	ELSE IF @nProductType = 1
		SELECT @sTable = 'Houses', @sKey = 'nHouseID';
	ELSE IF @nProductType = 2
		SELECT @sTable = 'Parkings', @sKey = 'nParkingID';
	SELECT @sColumn = LTRIM(RTRIM(sParameterValue)) FROM RunTimeParameter
	WHERE sParameterName = 'BatchInputFieldNameID' AND nID = @nFieldNameID;
	IF @sTable IS NULL OR @sColumn IS NULL OR COL_LENGTH(@sTable, @sColumn) IS NULL
		RETURN -1;
	SET @sSql = N'UPDATE ' + QUOTENAME(@sTable) + N' SET ' + QUOTENAME(@sColumn) + N' = @sInputData'
		+ N' WHERE '','' + @sIDs + '','' LIKE ''%,'' + CAST(' + QUOTENAME(@sKey) + N' AS varchar(20)) + '',%''';
	EXEC sp_executesql @sSql, N'@sInputData nvarchar(4000), @sIDs nvarchar(4000)', @sInputData, @sProductIDSerial;
	RETURN 0;
GO

-- Deletes the listed buildings (11, those without houses), houses (1) or parkings (2) that no contract holds;
-- @nReturnResult: how many were deleted. Returns 0.
CREATE PROCEDURE sp_Project_nBatchDeleteProduct
	@sHouseIDSerial nvarchar(4000),
	@nProductType int,
	@nPreType int,
	@nReturnResult int OUTPUT,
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
	SET @nReturnResult = 0;
	IF @nProductType = 11
	BEGIN
		DELETE FROM Buildings
		WHERE ',' + @sHouseIDSerial + ',' LIKE '%,' + CAST(nBuildingID AS varchar(20)) + ',%'
			AND NOT EXISTS (SELECT 1 FROM Houses h WHERE h.nBuildingID = Buildings.nBuildingID);
		SET @nReturnResult = @@ROWCOUNT;
	END
	ELSE IF @nProductType = 1
	BEGIN
		DELETE FROM Houses
		WHERE ',' + @sHouseIDSerial + ',' LIKE '%,' + CAST(nHouseID AS varchar(20)) + ',%'
			AND NOT EXISTS (SELECT 1 FROM Contracts c WHERE c.nHouseID = Houses.nHouseID AND c.nActivityStatus <> 0);
		SET @nReturnResult = @@ROWCOUNT;
	END
	ELSE IF @nProductType = 2
	BEGIN
		DELETE FROM Parkings
		WHERE ',' + @sHouseIDSerial + ',' LIKE '%,' + CAST(nParkingID AS varchar(20)) + ',%'
			AND NOT EXISTS (SELECT 1 FROM ParkingContracts c WHERE c.nParkingID = Parkings.nParkingID AND c.nActivityStatus <> 0);
		SET @nReturnResult = @@ROWCOUNT;
	END
	RETURN 0;
GO

-- Adds a project; its nProjectID is its new row id, which it returns.
CREATE PROCEDURE sp_Project_nInsertProject
	@sCompanyName nvarchar(200),
	@sProjectName nvarchar(200),
	@nRoundDigit int,
	@nRoundTypeID int,
	@nUnitRoundDigit int,
	@nUnitRoundTypeID int,
	@nProjectID int,
	@nCompanyID int,
	@nCityID int,
	@sLogoPicture nvarchar(200),
	@dlSubscription decimal(18,4),
	@dlSincerityAmount decimal(18,4),
	@sSaleCertNo nvarchar(200),
	@sExportSaleCertNo nvarchar(200),
	@dtBeginSale datetime,
	@sPlace nvarchar(200),
	@sLandNo nvarchar(200),
	@sLandObtainMetod nvarchar(200),
	@sLandUsingCertType nvarchar(200),
	@sLandUsingCertNo nvarchar(200),
	@sDesignUsage nvarchar(200),
	@dtBeginUsingTime datetime,
	@dtEndUsingTime datetime,
	@dlLandArea decimal(18,4),
	@dlBaseArea decimal(18,4),
	@dlPublicArea decimal(18,4),
	@dlBuildArea decimal(18,4),
	@sDescription nvarchar(200),
	@sPlanCertNo nvarchar(200),
	@sBuildCertNo nvarchar(200),
	@sSaleCertType nvarchar(200),
	@dtCreateDate datetime,
	@sBuildStyle nvarchar(200),
	@sEstablishment nvarchar(200),
	@sCityName nvarchar(200),
	@sStatus nvarchar(200),
	@sPublicLandUsingCertNo nvarchar(200),
	@sDevelopUsingLandProPreNo nvarchar(200),
	@sDevelopEngProPreNo nvarchar(200),
	@sDevelopEngConPreNo nvarchar(200),
	@sMerchandiseSellPreNo nvarchar(200),
	@dtPublicLandUsingCertNoGetDate datetime,
	@dtDevelopUsingLandProPreNoGetDate datetime,
	@dtDevelopEngProPreNoGetDate datetime,
	@dtDevelopEngConPreNoGetDate datetime,
	@dtMerchandiseSellPreNoGetDate datetime,
	@nCarTotal int,
	@sLandUsingSaleContNo nvarchar(200),
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO RealtyProjects (
		sCompanyName, sProjectName, nRoundDigit, nRoundTypeID, nUnitRoundDigit, nUnitRoundTypeID, nCompanyID, nCityID,
		sLogoPicture, dlSubscription, dlSincerityAmount, sSaleCertNo, sExportSaleCertNo, dtBeginSale, sPlace, sLandNo,
		sLandObtainMetod, sLandUsingCertType, sLandUsingCertNo, sDesignUsage, dtBeginUsingTime, dtEndUsingTime,
		dlLandArea, dlBaseArea, dlPublicArea, dlBuildArea, sDescription, sPlanCertNo, sBuildCertNo, sSaleCertType,
		dtCreateDate, sBuildStyle, sEstablishment, sCityName, sStatus, sPublicLandUsingCertNo,
		sDevelopUsingLandProPreNo, sDevelopEngProPreNo, sDevelopEngConPreNo, sMerchandiseSellPreNo,
		dtPublicLandUsingCertNoGetDate, dtDevelopUsingLandProPreNoGetDate, dtDevelopEngProPreNoGetDate,
		dtDevelopEngConPreNoGetDate, dtMerchandiseSellPreNoGetDate, nCarTotal, sLandUsingSaleContNo)
	VALUES (
		@sCompanyName, @sProjectName, @nRoundDigit, @nRoundTypeID, @nUnitRoundDigit, @nUnitRoundTypeID, @nCompanyID,
		@nCityID, @sLogoPicture, @dlSubscription, @dlSincerityAmount, @sSaleCertNo, @sExportSaleCertNo, @dtBeginSale,
		@sPlace, @sLandNo, @sLandObtainMetod, @sLandUsingCertType, @sLandUsingCertNo, @sDesignUsage, @dtBeginUsingTime,
		@dtEndUsingTime, @dlLandArea, @dlBaseArea, @dlPublicArea, @dlBuildArea, @sDescription, @sPlanCertNo,
		@sBuildCertNo, @sSaleCertType, @dtCreateDate, @sBuildStyle, @sEstablishment, @sCityName, @sStatus,
		@sPublicLandUsingCertNo, @sDevelopUsingLandProPreNo, @sDevelopEngProPreNo, @sDevelopEngConPreNo,
		@sMerchandiseSellPreNo, @dtPublicLandUsingCertNoGetDate, @dtDevelopUsingLandProPreNoGetDate,
		@dtDevelopEngProPreNoGetDate, @dtDevelopEngConPreNoGetDate, @dtMerchandiseSellPreNoGetDate, @nCarTotal,
		@sLandUsingSaleContNo);
	DECLARE @nNewID int;
	SET @nNewID = CAST(SCOPE_IDENTITY() AS int);
	UPDATE RealtyProjects SET nProjectID = @nNewID WHERE nRealtyProjectID = @nNewID;
	RETURN @nNewID;
GO

-- Saves a project. Returns 0.
CREATE PROCEDURE sp_Project_nUpdateProject
	@sCompanyName nvarchar(200),
	@sProjectName nvarchar(200),
	@nRoundDigit int,
	@nRoundTypeID int,
	@nUnitRoundDigit int,
	@nUnitRoundTypeID int,
	@nProjectID int,
	@nCompanyID int,
	@nCityID int,
	@sLogoPicture nvarchar(200),
	@dlSubscription decimal(18,4),
	@dlSincerityAmount decimal(18,4),
	@sSaleCertNo nvarchar(200),
	@sExportSaleCertNo nvarchar(200),
	@dtBeginSale datetime,
	@sPlace nvarchar(200),
	@sLandNo nvarchar(200),
	@sLandObtainMetod nvarchar(200),
	@sLandUsingCertType nvarchar(200),
	@sLandUsingCertNo nvarchar(200),
	@sDesignUsage nvarchar(200),
	@dtBeginUsingTime datetime,
	@dtEndUsingTime datetime,
	@dlLandArea decimal(18,4),
	@dlBaseArea decimal(18,4),
	@dlPublicArea decimal(18,4),
	@dlBuildArea decimal(18,4),
	@sDescription nvarchar(200),
	@sPlanCertNo nvarchar(200),
	@sBuildCertNo nvarchar(200),
	@sSaleCertType nvarchar(200),
	@dtCreateDate datetime,
	@sBuildStyle nvarchar(200),
	@sEstablishment nvarchar(200),
	@sCityName nvarchar(200),
	@sStatus nvarchar(200),
	@sPublicLandUsingCertNo nvarchar(200),
	@sDevelopUsingLandProPreNo nvarchar(200),
	@sDevelopEngProPreNo nvarchar(200),
	@sDevelopEngConPreNo nvarchar(200),
	@sMerchandiseSellPreNo nvarchar(200),
	@dtPublicLandUsingCertNoGetDate datetime,
	@dtDevelopUsingLandProPreNoGetDate datetime,
	@dtDevelopEngProPreNoGetDate datetime,
	@dtDevelopEngConPreNoGetDate datetime,
	@dtMerchandiseSellPreNoGetDate datetime,
	@nCarTotal int,
	@sLandUsingSaleContNo nvarchar(200),
	@dtOperatorDate datetime,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE RealtyProjects SET
		sCompanyName = @sCompanyName, sProjectName = @sProjectName, nRoundDigit = @nRoundDigit,
		nRoundTypeID = @nRoundTypeID, nUnitRoundDigit = @nUnitRoundDigit, nUnitRoundTypeID = @nUnitRoundTypeID,
		nCompanyID = @nCompanyID, nCityID = @nCityID, sLogoPicture = @sLogoPicture, dlSubscription = @dlSubscription,
		dlSincerityAmount = @dlSincerityAmount, sSaleCertNo = @sSaleCertNo, sExportSaleCertNo = @sExportSaleCertNo,
		dtBeginSale = @dtBeginSale, sPlace = @sPlace, sLandNo = @sLandNo, sLandObtainMetod = @sLandObtainMetod,
		sLandUsingCertType = @sLandUsingCertType, sLandUsingCertNo = @sLandUsingCertNo, sDesignUsage = @sDesignUsage,
		dtBeginUsingTime = @dtBeginUsingTime, dtEndUsingTime = @dtEndUsingTime, dlLandArea = @dlLandArea,
		dlBaseArea = @dlBaseArea, dlPublicArea = @dlPublicArea, dlBuildArea = @dlBuildArea,
		sDescription = @sDescription, sPlanCertNo = @sPlanCertNo, sBuildCertNo = @sBuildCertNo,
		sSaleCertType = @sSaleCertType, dtCreateDate = @dtCreateDate, sBuildStyle = @sBuildStyle,
		sEstablishment = @sEstablishment, sCityName = @sCityName, sStatus = @sStatus,
		sPublicLandUsingCertNo = @sPublicLandUsingCertNo, sDevelopUsingLandProPreNo = @sDevelopUsingLandProPreNo,
		sDevelopEngProPreNo = @sDevelopEngProPreNo, sDevelopEngConPreNo = @sDevelopEngConPreNo,
		sMerchandiseSellPreNo = @sMerchandiseSellPreNo,
		dtPublicLandUsingCertNoGetDate = @dtPublicLandUsingCertNoGetDate,
		dtDevelopUsingLandProPreNoGetDate = @dtDevelopUsingLandProPreNoGetDate,
		dtDevelopEngProPreNoGetDate = @dtDevelopEngProPreNoGetDate,
		dtDevelopEngConPreNoGetDate = @dtDevelopEngConPreNoGetDate,
		dtMerchandiseSellPreNoGetDate = @dtMerchandiseSellPreNoGetDate, nCarTotal = @nCarTotal,
		sLandUsingSaleContNo = @sLandUsingSaleContNo
	WHERE nProjectID = @nProjectID;
	RETURN 0;
GO

-- Deletes a project. Returns 0.
CREATE PROCEDURE sp_Project_nDeletProject
	@nProjectID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	DELETE FROM RealtyProjects WHERE nProjectID = @nProjectID;
	RETURN 0;
GO

-- Changes a password when the old one matches: 0, else -1.
CREATE PROCEDURE sp_Users_nUpdateUserPassword
	@nUserID int,
	@NewPass nvarchar(4000),
	@OldPass nvarchar(4000)
AS
	UPDATE Users SET sPassword = @NewPass
	WHERE nUserID = @nUserID AND ISNULL(sPassword, '') = ISNULL(@OldPass, '');
	IF @@ROWCOUNT = 0
		RETURN -1;
	RETURN 0;
GO

-- The ids of the projects a user has a role in, as "1,2,3" (0 when none, so that "in (...)" stays valid).
CREATE PROCEDURE sp_Users_sGetUserProjects
	@nUserID int
AS
	SELECT ISNULL(STUFF((SELECT ',' + CAST(t.nProjectID AS varchar(20))
		FROM (SELECT DISTINCT nProjectID FROM UserAndRole WHERE nUserID = @nUserID AND nProjectID IS NOT NULL) t
		ORDER BY t.nProjectID
		FOR XML PATH('')), 1, 1, ''), '0');
GO

-- The users (sales) who hold the customers of a list "1,2,3".
CREATE PROCEDURE sp_Users_GetUsersByCustomerIDs
	@customerIDs nvarchar(4000)
AS
	SELECT u.* FROM Users u
	WHERE u.nUserID IN (SELECT c.nOperatorID FROM Customers c WHERE ',' + @customerIDs + ',' LIKE '%,' + CAST(c.nCustomerID AS varchar(20)) + ',%');
GO

-- All users below a user (User2User, every level down; an administrator's role: everyone) who have a role in the project.
CREATE PROCEDURE sp_Users_rGetAllLowerLevelUser
	@nUserID int,
	@nRoleID int,
	@nProjectID int
AS
	WITH LowerUsers (nUserID, nLevel) AS (
		SELECT nLowerUserID, 1 FROM User2User WHERE nUserID = @nUserID
		UNION ALL
		SELECT uu.nLowerUserID, l.nLevel + 1 FROM User2User uu JOIN LowerUsers l ON uu.nUserID = l.nUserID WHERE l.nLevel < 32
	)
	SELECT u.* FROM Users u
	WHERE (u.nUserID IN (SELECT nUserID FROM LowerUsers)
			-- a role of system role 4 (the administrator's) has the whole project below it
			OR EXISTS (SELECT 1 FROM Roles r WHERE r.nRoleID = @nRoleID AND r.nSystemRole = 4))
		AND u.nUserID <> @nUserID
		AND EXISTS (SELECT 1 FROM UserAndRole ur WHERE ur.nUserID = u.nUserID AND ur.nProjectID = @nProjectID)
	ORDER BY u.nUserID;
GO

-- The users with a role of the project whose nSystemRole is in a list "1,2,11" (1: sales).
CREATE PROCEDURE sp_Users_GetInfoByProjectRole
	@nProjectID int,
	@sSystemRoles nvarchar(4000)
AS
	SELECT u.* FROM Users u
	WHERE EXISTS (SELECT 1 FROM UserAndRole ur
		WHERE ur.nUserID = u.nUserID AND ur.nProjectID = @nProjectID AND ',' + @sSystemRoles + ',' LIKE '%,' + CAST(ur.nSystemRole AS varchar(20)) + ',%')
	ORDER BY u.nUserID;
GO

-- Makes the users of a list "5,9" the ones directly below a user. Returns 0.
CREATE PROCEDURE sp_Users_nUpdateUser2User
	@nUserID int,
	@nOperatorID int,
	@sLowerUserIDs nvarchar(4000)
AS
	DELETE FROM User2User WHERE nUserID = @nUserID;
	INSERT INTO User2User (nUserID, nLowerUserID)
		SELECT @nUserID, u.nUserID FROM Users u
		WHERE ',' + @sLowerUserIDs + ',' LIKE '%,' + CAST(u.nUserID AS varchar(20)) + ',%' AND u.nUserID <> @nUserID;
	RETURN 0;
GO

-- The sales of a project (nSystemRole 1) with their number of customers and the share of those with a valid contract.
CREATE PROCEDURE sp_Users_rGetUserAdditionalInfo
	@nProjectID int,
	@nUserID int,
	@nRoleID int
AS
	SELECT u.nUserID, u.sName,
		(SELECT COUNT(*) FROM Customers c WHERE c.nOperatorID = u.nUserID AND c.nProjectID = @nProjectID) AS nCustomerNumber,
		CASE WHEN (SELECT COUNT(*) FROM Customers c WHERE c.nOperatorID = u.nUserID AND c.nProjectID = @nProjectID) = 0 THEN 0
			ELSE CAST((SELECT COUNT(DISTINCT hc.nCustomerID) FROM House2Customer hc JOIN Contracts k ON k.nContractID = hc.nContractID
					JOIN Customers c ON c.nCustomerID = hc.nCustomerID
				WHERE c.nOperatorID = u.nUserID AND c.nProjectID = @nProjectID AND k.nActivityStatus = 1) AS decimal(18,4))
				/ (SELECT COUNT(*) FROM Customers c WHERE c.nOperatorID = u.nUserID AND c.nProjectID = @nProjectID)
		END AS dlSuccessRatio
	FROM Users u
	WHERE EXISTS (SELECT 1 FROM UserAndRole ur WHERE ur.nUserID = u.nUserID AND ur.nProjectID = @nProjectID AND ur.nSystemRole = 1)
	ORDER BY u.nUserID;
GO

-- The first role of a login (UserAndRole).
CREATE PROCEDURE sp_Role2User_rGetUserDefaultRole
	@sLogin nvarchar(4000)
AS
	SELECT TOP 1 * FROM UserAndRole WHERE sUserCode = @sLogin ORDER BY nUserAndRoleID;
GO

-- Makes the users of a list "5,9" the holders of a role (Role2User); the others lose it. UserAndRole, the users'
-- roles as the login and the user lists read them, follows: a new holder gets the role's project, company, system
-- role and default page, and the module whose menu holds that page (else the first module). Returns 0.
CREATE PROCEDURE sp_Role2User_nUpdateBatch
	@nRoleID int,
	@sUserIDsList nvarchar(4000)
AS
	DELETE FROM Role2User WHERE nRoleID = @nRoleID AND NOT (',' + @sUserIDsList + ',' LIKE '%,' + CAST(nUserID AS varchar(20)) + ',%');
	DELETE FROM UserAndRole WHERE nRoleID = @nRoleID AND NOT (',' + @sUserIDsList + ',' LIKE '%,' + CAST(nUserID AS varchar(20)) + ',%');
	INSERT INTO Role2User (nRoleID, nUserID)
		SELECT @nRoleID, u.nUserID FROM Users u
		WHERE ',' + @sUserIDsList + ',' LIKE '%,' + CAST(u.nUserID AS varchar(20)) + ',%'
			AND NOT EXISTS (SELECT 1 FROM Role2User r WHERE r.nRoleID = @nRoleID AND r.nUserID = u.nUserID);
	INSERT INTO UserAndRole (nUserID, nRoleID, nProjectID, nCompanyID, nModuleID, sDefaultURL, nSystemRole, sUserCode, sUserName)
		SELECT u.nUserID, r.nRoleID, r.nProjectID, ISNULL(r.nCompanyID, u.nCompanyID),
			ISNULL((SELECT TOP 1 m.nModuleID FROM MenuDictionary m JOIN SystemOperate so ON so.nSystemOperateID = m.nSystemOperateID
				WHERE so.sPageURL = r.sDefaultURL), (SELECT MIN(nModuleID) FROM Modules)),
			r.sDefaultURL, r.nSystemRole, u.sUserCode, u.sName
		FROM Users u JOIN Role2User ru ON ru.nUserID = u.nUserID JOIN Roles r ON r.nRoleID = ru.nRoleID
		WHERE ru.nRoleID = @nRoleID
			AND NOT EXISTS (SELECT 1 FROM UserAndRole ur WHERE ur.nRoleID = @nRoleID AND ur.nUserID = u.nUserID);
	RETURN 0;
GO

-- The columns "nUserID,sUserName" (the caller's list) of the users with a role of nSystemRole in the project.
CREATE PROCEDURE sp_Role2User_rGetUser
	@sQueryContent nvarchar(4000),
	@nProjectID int,
	@nSystemRole int,
	@nRoleID int,
	@nUserID int
AS
	DECLARE @sSql nvarchar(4000);
	SET @sSql = N'SELECT DISTINCT ' + @sQueryContent + N' FROM UserAndRole WHERE nProjectID = @nProjectID AND nSystemRole = @nSystemRole';
	EXEC sp_executesql @sSql, N'@nProjectID int, @nSystemRole int', @nProjectID, @nSystemRole;
GO

-- A user's role of nSystemRole in a project.
CREATE PROCEDURE sp_Role2User_rGetUserRoleInProject
	@nOperatorID int,
	@nSystemRole int,
	@nProjectID int
AS
	SELECT TOP 1 * FROM UserAndRole
	WHERE nUserID = @nOperatorID AND nProjectID = @nProjectID AND nSystemRole = @nSystemRole
	ORDER BY nUserAndRoleID;
GO

-- A login with one of its roles (Users, Role2User, Roles); the module is that of the role in UserAndRole.
CREATE PROCEDURE sp_Role2User_rGetUserRole
	@sLoginName nvarchar(4000),
	@nRole int
AS
	SELECT TOP 1 u.nUserID, r.nRoleID, r.nProjectID, ISNULL(r.nCompanyID, u.nCompanyID) AS nCompanyID,
		(SELECT TOP 1 ur.nModuleID FROM UserAndRole ur WHERE ur.nRoleID = r.nRoleID ORDER BY ur.nUserAndRoleID) AS nModuleID,
		r.sDefaultURL, r.nSystemRole, u.sUserCode, u.sName AS sUserName
	FROM Users u
		JOIN Role2User ru ON ru.nUserID = u.nUserID
		JOIN Roles r ON r.nRoleID = ru.nRoleID
	WHERE u.sUserCode = @sLoginName AND r.nRoleID = @nRole;
GO

-- 0 when the login and password match, -1 for an unknown login, -2 for a wrong password.
CREATE PROCEDURE sp_Login_nCheckLoginUser
	@sLogin nvarchar(4000),
	@sPassword nvarchar(4000)
AS
	IF NOT EXISTS (SELECT 1 FROM Users WHERE sUserCode = @sLogin)
		SELECT -1;
	ELSE IF EXISTS (SELECT 1 FROM Users WHERE sUserCode = @sLogin AND ISNULL(sPassword, '') = ISNULL(@sPassword, ''))
		SELECT 0;
	ELSE
		SELECT -2;
GO

-- 1 when the role holds the operation @sSystemOperateCode of the page @sCurrentPageCode (a page is the operation
-- whose code is the page code), else 0; 1 for a page that is no operation.
CREATE PROCEDURE sp_Login_nHaveFunctionRight
	@nOperatorID int,
	@nRoleID int,
	@sCurrentPageCode nvarchar(4000),
	@sSystemOperateCode nvarchar(4000)
AS
	-- a page that is no operation (the main frame) is given to no role and refused to none
	IF NOT EXISTS (SELECT 1 FROM SystemOperate WHERE sSystemOperateCode = @sSystemOperateCode)
		RETURN 1;
	IF EXISTS (SELECT 1 FROM Role2SystemOperate rs JOIN SystemOperate so ON so.nSystemOperateID = rs.nSystemOperateID
		WHERE rs.nRoleID = @nRoleID AND so.sSystemOperateCode = @sSystemOperateCode
			AND (so.sOperatePageCode = @sCurrentPageCode OR so.sSystemOperateCode = @sCurrentPageCode))
		RETURN 1;
	RETURN 0;
GO

-- The operations of a page, each with nHaveRight 1 when the role holds it, else 0.
CREATE PROCEDURE sp_Login_nHavePageRight
	@nOperatorID int,
	@nRoleID int,
	@sCurrentPageCode nvarchar(4000)
AS
	SELECT so.sSystemOperateCode,
		CASE WHEN EXISTS (SELECT 1 FROM Role2SystemOperate rs WHERE rs.nRoleID = @nRoleID AND rs.nSystemOperateID = so.nSystemOperateID)
			THEN 1 ELSE 0 END AS nHaveRight
	FROM SystemOperate so
	WHERE so.sOperatePageCode = @sCurrentPageCode;
GO

-- Makes the operations of a list "3,7" the rights of a role. Returns 0.
CREATE PROCEDURE sp_Login_nRoleSaveRight
	@nRoleID int,
	@ScreenList nvarchar(4000),
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nProjectID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	DELETE FROM Role2SystemOperate WHERE nRoleID = @nRoleID;
	INSERT INTO Role2SystemOperate (nRoleID, nSystemOperateID)
		SELECT @nRoleID, so.nSystemOperateID FROM SystemOperate so
		WHERE ',' + @ScreenList + ',' LIKE '%,' + CAST(so.nSystemOperateID AS varchar(20)) + ',%';
	RETURN 0;
GO

-- Ends a precedency right (nActivityStatus 0). Returns 0.
CREATE PROCEDURE sp_Precedency_nDisablePrecedency
	@nPrecedencyID int,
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
	UPDATE PrecedencyContracts SET nActivityStatus = 0 WHERE nPrecedencyContractID = @nPrecedencyID;
	RETURN 0;
GO

-- The sale process of a new precedency right: one step (product type 4, precedency, as UCProcessDetail numbers it) that asks for its
-- sincerity amount by the sales time. Returns the step's id.
CREATE PROCEDURE sp_Precedency_nCreatePrecedencySaleProcess
	@nPaymentTemplateID int,
	@dlDiscount decimal(18,4),
	@dlSincerityAmount decimal(18,4),
	@sRemark nvarchar(200),
	@sCurrencySystem nvarchar(200),
	@sPaymentMethod nvarchar(200),
	@dlMortgageRatio decimal(18,4),
	@dlSaleUnitPrice decimal(18,4),
	@dlSaleTotalPrices decimal(18,4),
	@dlUnitPrice decimal(18,4),
	@sPriorityNo nvarchar(200),
	@dtSalesTime datetime,
	@dtExpireDate datetime,
	@sSales nvarchar(200),
	@nCustomerID int,
	@nActivityStatus int,
	@nContractID int,
	@sContractType nvarchar(200),
	@sCustomerName nvarchar(200),
	@nHouseID int,
	@nProjectID int,
	@dtContractTime datetime,
	@nUserID int,
	@sContactPhone nvarchar(200),
	@nPrecedencyContractID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int,
	@SalesTime datetime
AS
	INSERT INTO ProcessEntry (nContractID, nProductType, nHouseStatus, sItemName, sDescription, dtFinishTimeLimit, dlMoneyToPay,
			dlMoneyPayed, dlMoneyPayLeft, sCurrencySystemCode, nCompleteStatus, nUserID, nProjectID, nSystemOperateID)
		VALUES (@nPrecedencyContractID, 4, 20, N'诚意金', @sPriorityNo, @SalesTime, @dlSincerityAmount,
			0, @dlSincerityAmount, @sCurrencySystem, 0, @nOperatorID, @nProjectID, @nSystemOperateID);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

-- The payments (product type 4, as the payment pages keep a precedency right's) of the precedency right that became a contract.
CREATE PROCEDURE sp_Precedency_GetPrecedencyPayments
	@nContractID int
AS
	SELECT p.* FROM Payments p
		JOIN PrecedencyContracts pc ON pc.nPrecedencyContractID = p.nContractID
	WHERE p.nProductType = 4 AND pc.nContractID = @nContractID
	ORDER BY p.nPaymentID;
GO

-- A precedency right became the contract @ContractID (nActivityStatus 2). Returns 0.
CREATE PROCEDURE sp_PrecedncyContract_nFinishedPrecedencyContract
	@PrecedencyID int,
	@ContractID int,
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
	UPDATE PrecedencyContracts SET nContractID = @ContractID, nActivityStatus = 2 WHERE nPrecedencyContractID = @PrecedencyID;
	RETURN 0;
GO

-- Adds a precedency right; returns its id.
CREATE PROCEDURE sp_PrecedncyContract_nInsertPrecedencyContract
	@nPaymentTemplateID int,
	@dlDiscount decimal(18,4),
	@dlSincerityAmount decimal(18,4),
	@sRemark nvarchar(200),
	@sCurrencySystem nvarchar(200),
	@sPaymentMethod nvarchar(200),
	@dlMortgageRatio decimal(18,4),
	@dlSaleUnitPrice decimal(18,4),
	@dlSaleTotalPrices decimal(18,4),
	@dlUnitPrice decimal(18,4),
	@sPriorityNo nvarchar(200),
	@dtSalesTime datetime,
	@dtExpireDate datetime,
	@sSales nvarchar(200),
	@nCustomerID int,
	@nActivityStatus int,
	@nContractID int,
	@sContractType nvarchar(200),
	@sCustomerName nvarchar(200),
	@nHouseID int,
	@nProjectID int,
	@dtContractTime datetime,
	@nUserID int,
	@sContactPhone nvarchar(200),
	@nPrecedencyContractID int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO PrecedencyContracts (
		nPaymentTemplateID, dlDiscount, dlSincerityAmount, sRemark, sCurrencySystem, sPaymentMethod, dlMortgageRatio,
		dlSaleUnitPrice, dlSaleTotalPrices, dlUnitPrice, sPriorityNo, dtSalesTime, dtExpireDate, sSales, nCustomerID,
		nActivityStatus, nContractID, sContractType, sCustomerName, nHouseID, nProjectID, dtContractTime, nUserID,
		sContactPhone)
	VALUES (
		@nPaymentTemplateID, @dlDiscount, @dlSincerityAmount, @sRemark, @sCurrencySystem, @sPaymentMethod,
		@dlMortgageRatio, @dlSaleUnitPrice, @dlSaleTotalPrices, @dlUnitPrice, @sPriorityNo, @dtSalesTime,
		@dtExpireDate, @sSales, @nCustomerID, @nActivityStatus, @nContractID, @sContractType, @sCustomerName,
		@nHouseID, @nProjectID, @dtContractTime, @nUserID, @sContactPhone);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

-- Adds the customer's wishes of a precedency right; returns its id.
CREATE PROCEDURE sp_PrecedncyContract_nInsertPrecedencyCustomerLikeEx
	@sHouseTypeIDs nvarchar(200),
	@sBuildAreaIDs nvarchar(200),
	@sFirstPeriodID nvarchar(200),
	@sMonthPayID nvarchar(200),
	@sTotalPriceIDs nvarchar(200),
	@nPrecedencyContractID int,
	@nProjectID int,
	@nUserID int,
	@dtSignDate datetime,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO PrecedencyCustomerLikeEx (
		sHouseTypeIDs, sBuildAreaIDs, sFirstPeriodID, sMonthPayID, sTotalPriceIDs, nPrecedencyContractID, nProjectID,
		nUserID, dtSignDate)
	VALUES (
		@sHouseTypeIDs, @sBuildAreaIDs, @sFirstPeriodID, @sMonthPayID, @sTotalPriceIDs, @nPrecedencyContractID,
		@nProjectID, @nUserID, @dtSignDate);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

-- The precedency rights of a search: status (-1 all), house (-1 all), contract type (0 all), project, customer,
-- phone and number (parts), sign dates (dtContractTime) and sincerity dates (dtSalesTime); an empty value selects all.
CREATE PROCEDURE sp_PrecedencyContracts_rGetPrecedencyContractInfo
	@nActivityStatus int,
	@nHouseID int,
	@nContractType int,
	@nProjectID int,
	@sCustomerName nvarchar(200),
	@sContact nvarchar(200),
	@sPriorityNo nvarchar(200),
	@dtSignDateStart datetime,
	@dtSignDateEnd datetime,
	@dtSincerityDateStart datetime,
	@dtSincerityDateEnd datetime
AS
	SELECT pc.* FROM PrecedencyContracts pc
	WHERE (@nActivityStatus < 0 OR pc.nActivityStatus = @nActivityStatus)
		AND (@nHouseID = -1 OR pc.nHouseID = @nHouseID)
		AND (@nContractType = 0 OR pc.sContractType = CAST(@nContractType AS nvarchar(20)))
		AND (@nProjectID <= 0 OR pc.nProjectID = @nProjectID)
		AND (ISNULL(@sCustomerName, '') = '' OR pc.sCustomerName LIKE '%' + @sCustomerName + '%')
		AND (ISNULL(@sContact, '') = '' OR pc.sContactPhone LIKE '%' + @sContact + '%')
		AND (ISNULL(@sPriorityNo, '') = '' OR pc.sPriorityNo LIKE '%' + @sPriorityNo + '%')
		AND (@dtSignDateStart IS NULL OR pc.dtContractTime >= @dtSignDateStart)
		AND (@dtSignDateEnd IS NULL OR pc.dtContractTime < DATEADD(day, 1, @dtSignDateEnd))
		AND (@dtSincerityDateStart IS NULL OR pc.dtSalesTime >= @dtSincerityDateStart)
		AND (@dtSincerityDateEnd IS NULL OR pc.dtSalesTime < DATEADD(day, 1, @dtSincerityDateEnd))
	ORDER BY pc.nPrecedencyContractID;
GO

-- The precedency rights of a status on the houses of a project/period/region/building/house selection (0 or -1: all).
CREATE PROCEDURE sp_PrecedencyContracts_rGetPrecedencyContractInfoByProduct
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
	SELECT pc.* FROM PrecedencyContracts pc
		JOIN Houses h ON h.nHouseID = pc.nHouseID
	WHERE pc.nActivityStatus = @nActivityStatus
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (@nFloorNo = 0 OR @nFloorNo = -1 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
	ORDER BY pc.nPrecedencyContractID;
GO

-- Adds a certificate type; returns its id.
CREATE PROCEDURE sp_Certificates_nInsertCertificateType
	@nCertificateTypeID int,
	@sCertificateTypeName nvarchar(200),
	@nSaleStatusID int,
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
	INSERT INTO CertificateType (sCertificateTypeName, nSaleStatusID) VALUES (@sCertificateTypeName, @nSaleStatusID);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

-- Saves a certificate type. Returns 0.
CREATE PROCEDURE sp_Certificates_nUpdateCertificateType
	@nCertificateTypeID int,
	@sCertificateTypeName nvarchar(200),
	@nSaleStatusID int,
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
	UPDATE CertificateType SET sCertificateTypeName = @sCertificateTypeName, nSaleStatusID = @nSaleStatusID
	WHERE nCertificateTypeID = @nCertificateTypeID;
	RETURN 0;
GO

-- Deletes a certificate type. Returns 0.
CREATE PROCEDURE sp_Certificates_nDeleteCertificateType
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
	DELETE FROM CertificateType WHERE nCertificateTypeID = @nID;
	RETURN 0;
GO

-- Makes a certificate of a type for the valid contract of each house of a list "1,2,3" that has none of it yet.
-- Returns 0.
CREATE PROCEDURE sp_Certificates_nProductCertificatesInfoByHouse
	@nCertificateType int,
	@myHouseIDLst nvarchar(4000),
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
	INSERT INTO Certificates (nContractID, nDeveloperID, nBankID, sCertificateCode, sProjectName, dtCreateDate, sCurrencySystemCode,
			sDeveloperName, sCreator, sBankName, sUserName, nCertificateTypeID)
		SELECT k.nContractID, p.nCompanyID, k.nTakeBankID,
			CAST(@nCertificateType AS varchar(20)) + '-' + CAST(k.nContractID AS varchar(20)), p.sProjectName,
			ISNULL(@dtOperatorDate, GETDATE()), k.sCurrencySystemCode, p.sCompanyName, @sOperatorCode, b.sBankName, @sUserName, @nCertificateType
		FROM Houses h
			JOIN Contracts k ON k.nHouseID = h.nHouseID AND k.nActivityStatus = 1
			LEFT JOIN RealtyProjects p ON p.nProjectID = h.nProjectID
			LEFT JOIN Banks b ON b.nBankID = k.nTakeBankID
		WHERE ',' + @myHouseIDLst + ',' LIKE '%,' + CAST(h.nHouseID AS varchar(20)) + ',%'
			AND NOT EXISTS (SELECT 1 FROM Certificates c WHERE c.nContractID = k.nContractID AND c.nCertificateTypeID = @nCertificateType);
	RETURN 0;
GO

-- The houses of a selection whose valid contract can get a certificate of the type: the house is in the type's
-- sale status (any when the type names none) and the contract has no such certificate yet.
CREATE PROCEDURE sp_Certificates_rGetHouseInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nCertificateType int
AS
	SELECT h.nHouseID, h.sHouseName, k.nContractID, k.sCustomerName, k.sContractNo
	FROM Houses h
		JOIN Contracts k ON k.nHouseID = h.nHouseID AND k.nActivityStatus = 1
		LEFT JOIN CertificateType ct ON ct.nCertificateTypeID = @nCertificateType
	WHERE (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (@nFloorNo = 0 OR @nFloorNo = -1 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
		AND (ISNULL(ct.nSaleStatusID, 0) = 0 OR h.nSaleStatusID = ct.nSaleStatusID)
		AND NOT EXISTS (SELECT 1 FROM Certificates c WHERE c.nContractID = k.nContractID AND c.nCertificateTypeID = @nCertificateType)
	ORDER BY h.nHouseID;
GO

-- The certificates of a type (0: all) for the contracts of the houses of a selection.
CREATE PROCEDURE sp_Certificates_rGetCertificatesInfo
	@nBuildingID int,
	@nBuildingUnitID int,
	@nFloorNo int,
	@nBuildingRegionID int,
	@nProjectID int,
	@nProjectPeriodID int,
	@nProductType int,
	@nProductID int,
	@nCertificateTypeID int
AS
	SELECT c.* FROM Certificates c
		JOIN Contracts k ON k.nContractID = c.nContractID
		JOIN Houses h ON h.nHouseID = k.nHouseID
	WHERE (@nCertificateTypeID <= 0 OR c.nCertificateTypeID = @nCertificateTypeID)
		AND (@nProjectID <= 0 OR h.nProjectID = @nProjectID)
		AND (@nProjectPeriodID <= 0 OR h.nPeriodID = @nProjectPeriodID)
		AND (@nBuildingRegionID <= 0 OR h.nRegionID = @nBuildingRegionID)
		AND (@nBuildingID <= 0 OR h.nBuildingID = @nBuildingID)
		AND (@nBuildingUnitID <= 0 OR h.nUnitSN = @nBuildingUnitID)
		AND (@nFloorNo = 0 OR @nFloorNo = -1 OR h.nFloorNo = @nFloorNo)
		AND (@nProductID <= 0 OR h.nHouseID = @nProductID)
	ORDER BY c.nCertificateID;
GO

-- Saves a contract. Returns 0.
CREATE PROCEDURE sp_Contracts_nUpdateContracts
	@sCustomerName nvarchar(200),
	@dtSalesTime datetime,
	@sPaymentMethod nvarchar(200),
	@dlSaleUnitPrice decimal(18,4),
	@dlSaleTotalPrices decimal(18,4),
	@dlDiscount decimal(18,4),
	@sCurrencySystemCode nvarchar(200),
	@sSales nvarchar(200),
	@nAreaType int,
	@dlBargainArea decimal(18,4),
	@sSpecialReason nvarchar(200),
	@sSubscribeNo nvarchar(200),
	@nContractBookCopyCount int,
	@nContractBookCount int,
	@nPreSaleRegisteCount int,
	@dtPreSaleTime datetime,
	@sContractNo nvarchar(200),
	@nTakePeriodNo int,
	@dtContractTime datetime,
	@sDiscountExpression nvarchar(200),
	@dlTakeMoney decimal(18,4),
	@dlTakeRatio decimal(18,4),
	@dlUnitPriceOfManagement decimal(18,4),
	@sSalesCertificateNo nvarchar(200),
	@sPayBank nvarchar(200),
	@sPayBankAccount nvarchar(200),
	@sArbitrationMethod nvarchar(200),
	@sNotarialState nvarchar(200),
	@sExportCertificateNo nvarchar(200),
	@dtGiveHouseTime datetime,
	@sMortagageBankDeTail nvarchar(200),
	@sMortagageBar nvarchar(200),
	@nTakeBankID int,
	@dlFinishBuildArea decimal(18,4),
	@dlAreaCompensateMoney decimal(18,4),
	@nHouseID int,
	@sTakeBankInFact nvarchar(200),
	@nPayBankID int,
	@nIsLendPayment int,
	@nTransactionMortagageID int,
	@nCancelSign int,
	@sTakeBank nvarchar(200),
	@nContractID int,
	@nOldContractID int,
	@nActivityStatus int,
	@sTransactionMortagage nvarchar(200),
	@nPaymentTemplateID int,
	@dlBuildArea decimal(18,4),
	@dlGardenArea decimal(18,4),
	@dlHouseAmount decimal(18,4),
	@dlPublicArea decimal(18,4),
	@nFirstPayRatio int,
	@dlFirstMoney decimal(18,4),
	@dlTotalPrices decimal(18,4),
	@dlUnitPrice decimal(18,4),
	@dlUseArea decimal(18,4),
	@sHouseName nvarchar(200),
	@nProjectID int,
	@nUserID int,
	@sHouseType nvarchar(200),
	@dlPreferentialPrice decimal(18,4),
	@nBargainType int,
	@dlParkingAmount decimal(18,4),
	@dlFitmentAmount int,
	@nHistoryStatus int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	UPDATE Contracts SET
		sCustomerName = @sCustomerName, dtSalesTime = @dtSalesTime, sPaymentMethod = @sPaymentMethod,
		dlSaleUnitPrice = @dlSaleUnitPrice, dlSaleTotalPrices = @dlSaleTotalPrices, dlDiscount = @dlDiscount,
		sCurrencySystemCode = @sCurrencySystemCode, sSales = @sSales, nAreaType = @nAreaType,
		dlBargainArea = @dlBargainArea, sSpecialReason = @sSpecialReason, sSubscribeNo = @sSubscribeNo,
		nContractBookCopyCount = @nContractBookCopyCount, nContractBookCount = @nContractBookCount,
		nPreSaleRegisteCount = @nPreSaleRegisteCount, dtPreSaleTime = @dtPreSaleTime, sContractNo = @sContractNo,
		nTakePeriodNo = @nTakePeriodNo, dtContractTime = @dtContractTime, sDiscountExpression = @sDiscountExpression,
		dlTakeMoney = @dlTakeMoney, dlTakeRatio = @dlTakeRatio, dlUnitPriceOfManagement = @dlUnitPriceOfManagement,
		sSalesCertificateNo = @sSalesCertificateNo, sPayBank = @sPayBank, sPayBankAccount = @sPayBankAccount,
		sArbitrationMethod = @sArbitrationMethod, sNotarialState = @sNotarialState,
		sExportCertificateNo = @sExportCertificateNo, dtGiveHouseTime = @dtGiveHouseTime,
		sMortagageBankDeTail = @sMortagageBankDeTail, sMortagageBar = @sMortagageBar, nTakeBankID = @nTakeBankID,
		dlFinishBuildArea = @dlFinishBuildArea, dlAreaCompensateMoney = @dlAreaCompensateMoney, nHouseID = @nHouseID,
		sTakeBankInFact = @sTakeBankInFact, nPayBankID = @nPayBankID, nIsLendPayment = @nIsLendPayment,
		nTransactionMortagageID = @nTransactionMortagageID, nCancelSign = @nCancelSign, sTakeBank = @sTakeBank,
		nOldContractID = @nOldContractID, nActivityStatus = @nActivityStatus,
		sTransactionMortagage = @sTransactionMortagage, nPaymentTemplateID = @nPaymentTemplateID,
		dlBuildArea = @dlBuildArea, dlGardenArea = @dlGardenArea, dlHouseAmount = @dlHouseAmount,
		dlPublicArea = @dlPublicArea, nFirstPayRatio = @nFirstPayRatio, dlFirstMoney = @dlFirstMoney,
		dlTotalPrices = @dlTotalPrices, dlUnitPrice = @dlUnitPrice, dlUseArea = @dlUseArea, sHouseName = @sHouseName,
		nProjectID = @nProjectID, nUserID = @nUserID, sHouseType = @sHouseType,
		dlPreferentialPrice = @dlPreferentialPrice, nBargainType = @nBargainType, dlParkingAmount = @dlParkingAmount,
		dlFitmentAmount = @dlFitmentAmount, nHistoryStatus = @nHistoryStatus
	WHERE nContractID = @nContractID;
	RETURN 0;
GO

-- Adds a contract; returns its id.
CREATE PROCEDURE sp_Contracts_nInsertContracts
	@sCustomerName nvarchar(200),
	@dtSalesTime datetime,
	@sPaymentMethod nvarchar(200),
	@dlSaleUnitPrice decimal(18,4),
	@dlSaleTotalPrices decimal(18,4),
	@dlDiscount decimal(18,4),
	@sCurrencySystemCode nvarchar(200),
	@sSales nvarchar(200),
	@nAreaType int,
	@dlBargainArea decimal(18,4),
	@sSpecialReason nvarchar(200),
	@sSubscribeNo nvarchar(200),
	@nContractBookCopyCount int,
	@nContractBookCount int,
	@nPreSaleRegisteCount int,
	@dtPreSaleTime datetime,
	@sContractNo nvarchar(200),
	@nTakePeriodNo int,
	@dtContractTime datetime,
	@sDiscountExpression nvarchar(200),
	@dlTakeMoney decimal(18,4),
	@dlTakeRatio decimal(18,4),
	@dlUnitPriceOfManagement decimal(18,4),
	@sSalesCertificateNo nvarchar(200),
	@sPayBank nvarchar(200),
	@sPayBankAccount nvarchar(200),
	@sArbitrationMethod nvarchar(200),
	@sNotarialState nvarchar(200),
	@sExportCertificateNo nvarchar(200),
	@dtGiveHouseTime datetime,
	@sMortagageBankDeTail nvarchar(200),
	@sMortagageBar nvarchar(200),
	@nTakeBankID int,
	@dlFinishBuildArea decimal(18,4),
	@dlAreaCompensateMoney decimal(18,4),
	@nHouseID int,
	@sTakeBankInFact nvarchar(200),
	@nPayBankID int,
	@nIsLendPayment int,
	@nTransactionMortagageID int,
	@nCancelSign int,
	@sTakeBank nvarchar(200),
	@nContractID int,
	@nOldContractID int,
	@nActivityStatus int,
	@sTransactionMortagage nvarchar(200),
	@nPaymentTemplateID int,
	@dlBuildArea decimal(18,4),
	@dlGardenArea decimal(18,4),
	@dlHouseAmount decimal(18,4),
	@dlPublicArea decimal(18,4),
	@nFirstPayRatio int,
	@dlFirstMoney decimal(18,4),
	@dlTotalPrices decimal(18,4),
	@dlUnitPrice decimal(18,4),
	@dlUseArea decimal(18,4),
	@sHouseName nvarchar(200),
	@nProjectID int,
	@nUserID int,
	@sHouseType nvarchar(200),
	@dlPreferentialPrice decimal(18,4),
	@nBargainType int,
	@dlParkingAmount decimal(18,4),
	@dlFitmentAmount int,
	@nHistoryStatus int,
	@dtOperatorDate datetime,
	@nCompanyID int,
	@nOperatorID int,
	@nRoleID int,
	@sUserName nvarchar(200),
	@sOperatorCode nvarchar(200),
	@nModuleID int,
	@nSystemOperateID int
AS
	INSERT INTO Contracts (
		sCustomerName, dtSalesTime, sPaymentMethod, dlSaleUnitPrice, dlSaleTotalPrices, dlDiscount,
		sCurrencySystemCode, sSales, nAreaType, dlBargainArea, sSpecialReason, sSubscribeNo, nContractBookCopyCount,
		nContractBookCount, nPreSaleRegisteCount, dtPreSaleTime, sContractNo, nTakePeriodNo, dtContractTime,
		sDiscountExpression, dlTakeMoney, dlTakeRatio, dlUnitPriceOfManagement, sSalesCertificateNo, sPayBank,
		sPayBankAccount, sArbitrationMethod, sNotarialState, sExportCertificateNo, dtGiveHouseTime,
		sMortagageBankDeTail, sMortagageBar, nTakeBankID, dlFinishBuildArea, dlAreaCompensateMoney, nHouseID,
		sTakeBankInFact, nPayBankID, nIsLendPayment, nTransactionMortagageID, nCancelSign, sTakeBank, nOldContractID,
		nActivityStatus, sTransactionMortagage, nPaymentTemplateID, dlBuildArea, dlGardenArea, dlHouseAmount,
		dlPublicArea, nFirstPayRatio, dlFirstMoney, dlTotalPrices, dlUnitPrice, dlUseArea, sHouseName, nProjectID,
		nUserID, sHouseType, dlPreferentialPrice, nBargainType, dlParkingAmount, dlFitmentAmount, nHistoryStatus)
	VALUES (
		@sCustomerName, @dtSalesTime, @sPaymentMethod, @dlSaleUnitPrice, @dlSaleTotalPrices, @dlDiscount,
		@sCurrencySystemCode, @sSales, @nAreaType, @dlBargainArea, @sSpecialReason, @sSubscribeNo,
		@nContractBookCopyCount, @nContractBookCount, @nPreSaleRegisteCount, @dtPreSaleTime, @sContractNo,
		@nTakePeriodNo, @dtContractTime, @sDiscountExpression, @dlTakeMoney, @dlTakeRatio, @dlUnitPriceOfManagement,
		@sSalesCertificateNo, @sPayBank, @sPayBankAccount, @sArbitrationMethod, @sNotarialState, @sExportCertificateNo,
		@dtGiveHouseTime, @sMortagageBankDeTail, @sMortagageBar, @nTakeBankID, @dlFinishBuildArea,
		@dlAreaCompensateMoney, @nHouseID, @sTakeBankInFact, @nPayBankID, @nIsLendPayment, @nTransactionMortagageID,
		@nCancelSign, @sTakeBank, @nOldContractID, @nActivityStatus, @sTransactionMortagage, @nPaymentTemplateID,
		@dlBuildArea, @dlGardenArea, @dlHouseAmount, @dlPublicArea, @nFirstPayRatio, @dlFirstMoney, @dlTotalPrices,
		@dlUnitPrice, @dlUseArea, @sHouseName, @nProjectID, @nUserID, @sHouseType, @dlPreferentialPrice, @nBargainType,
		@dlParkingAmount, @dlFitmentAmount, @nHistoryStatus);
	RETURN CAST(SCOPE_IDENTITY() AS int);
GO

-- Before a payment: a contract (product type 2 parking, 3 fitment, 4 precedency, 5 rent, else house, as the payment
-- pages pass it) in the special status 3 goes back to valid (nActivityStatus 1). 0 when the contract is valid then,
-- -1 when it is missing, void (0) or history.
CREATE PROCEDURE sp_Contracts_nCancelSpecialStatusContract
	@nContractID int,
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
	DECLARE @nStatus int;
	IF @nProductType = 2
	BEGIN
		SELECT @nStatus = nActivityStatus FROM ParkingContracts WHERE nParkingContractID = @nContractID;
		IF @nStatus = 3
			UPDATE ParkingContracts SET nActivityStatus = 1 WHERE nParkingContractID = @nContractID;
	END
	ELSE IF @nProductType = 3
	BEGIN
		SELECT @nStatus = nActivityStatus FROM FitmentContracts WHERE nFitmentContractID = @nContractID;
		IF @nStatus = 3
			UPDATE FitmentContracts SET nActivityStatus = 1 WHERE nFitmentContractID = @nContractID;
	END
	ELSE IF @nProductType = 4
		SELECT @nStatus = nActivityStatus FROM PrecedencyContracts WHERE nPrecedencyContractID = @nContractID;
	ELSE IF @nProductType = 5
		SELECT @nStatus = 1 FROM HouseRentContract WHERE nContractID = @nContractID;
	ELSE
	BEGIN
		SELECT @nStatus = nActivityStatus FROM Contracts WHERE nContractID = @nContractID;
		IF @nStatus = 3
			UPDATE Contracts SET nActivityStatus = 1 WHERE nContractID = @nContractID;
	END
	IF @nStatus = 1 OR @nStatus = 3
		RETURN 0;
	RETURN -1;
GO

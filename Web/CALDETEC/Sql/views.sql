-- CALDETEC, views (run last): a table's own columns plus the columns of other tables that the pages name in the field lists and conditions they hand its *DB field-list select. SQL Server (T-SQL).

-- AccountSetAllotDB.GetAccountSetAllotInfo: the allotted account set's name.
CREATE VIEW vw_AccountSetAllot_AccountSets AS
	SELECT t.*, a.sAccountSetName
	FROM AccountSetAllot t LEFT JOIN AccountSets a ON a.nAccountSetID = t.nAccountSetID;
GO

-- ActionProcessesDB.GetActionProcessesInfo: the customer's telephone and last contact, the row of the
-- customer's link to the process's operator (nO2CID) and the name of the process's opportunity phase.
CREATE VIEW vw_ActionProcesses_Customers AS
	SELECT t.*, c.sTelephone, c.dtContactDate,
		(SELECT MAX(o.nOperator2CustomerID) FROM Operator2Customer o
			WHERE o.nCustomerID = t.nCustomerID AND o.nOperatorID = t.nOperatorID) AS nO2CID,
		p.sPhaseName AS sCustomerOpportynityName
	FROM ActionProcesses t
		LEFT JOIN Customers c ON c.nCustomerID = t.nCustomerID
		LEFT JOIN OpportunityPhases p ON p.nOpportunityPhaseID = t.nOpportunityPhaseID;
GO

-- CustomerExtendsDB.GetCustomerExtendsInfo (CustomerConnection's 移动电话): the customer's mobile, which the customer
-- pages (NewPersonCustomer, CustomerConnection's 保存) keep in Customers.sMobile.
CREATE VIEW CustomerExtends AS
	SELECT nCustomerID, sMobile FROM Customers;
GO

-- CustomersDB.GetCustomersInfo: the row of the customer's link to his operator (nO2CID) and the phase
-- of his latest opportunity phase row (the one whose name Customers.sOpportunityPhaseName keeps), 0 for none;
-- and the columns the pages' conditions name without their type prefix, as the query templates name them.
CREATE VIEW vw_Customers_GetInfo AS
	SELECT t.*, t.nCustomerID AS CustomerID, t.sName AS Name, t.sIDCard AS IDCard, t.sFirstTelephone AS FirstTelephone,
		t.sPostalNo AS PostalNo, t.sAddress AS Address,
		(SELECT MAX(o.nOperator2CustomerID) FROM Operator2Customer o
			WHERE o.nCustomerID = t.nCustomerID AND o.nOperatorID = t.nOperatorID) AS nO2CID,
		ISNULL((SELECT TOP 1 p.nOpportunityPhaseID FROM CustomerOpportunityPhase p
			WHERE p.nCustomerID = t.nCustomerID ORDER BY p.nCustomerOpportunityPhaseID DESC), 0) AS nOpportunityPhaseID
	FROM Customers t;
GO

-- CustomerEventsDB.GetCustomerEventsInfo: the event type's name, the run-time parameter "EventTypeID"
-- whose nID the event holds (the list the customer pages choose the type from).
CREATE VIEW vw_CustomerEvents_EventType AS
	SELECT t.*,
		(SELECT MAX(r.sParameterValue) FROM RunTimeParameter r
			WHERE r.sParameterName = N'EventTypeID' AND r.nID = t.nEventTypeID) AS sEventTypeName
	FROM CustomerEvents t;
GO

-- CustomerIntentDB.GetCustomerIntentInfo: the name of the sale status the intent keeps (sSaleStatus holds
-- the house's nSaleStatusID as text).
CREATE VIEW vw_CustomerIntent_SaleStatus AS
	SELECT t.*, s.sSaleStatusName
	FROM CustomerIntent t LEFT JOIN SaleStatus s ON CAST(s.nSaleStatusID AS nvarchar(20)) = t.sSaleStatus;
GO

-- CustomerRelationDB.GetCustomerRelationInfo: the name of the relation person's leader, another relation
-- person of the same customer.
CREATE VIEW vw_CustomerRelation_Leader AS
	SELECT t.*, l.sRelationName AS sRelationLeaderName,
		-- the kind's name, as the relation page offers the kinds (nRelationTypeID)
		CASE t.nRelationTypeID WHEN 1 THEN N'家人' WHEN 2 THEN N'朋友' WHEN 3 THEN N'同事' WHEN 4 THEN N'其他' END AS sRelationTypeName
	FROM CustomerRelation t LEFT JOIN CustomerRelation l ON l.nRelationID = t.nRelationLeaderID;
GO

-- HouseRentContractDB.GetHouseRentContractInfo (when a condition names nHouseID): one row per rented house
-- of the contract.
CREATE VIEW vw_HouseRentContract_Houses AS
	SELECT t.*, h.nHouseID
	FROM HouseRentContract t JOIN HouseRentContractHouseExtends h ON h.nContractID = t.nContractID;
GO

-- Parking2CustomerDB.GetParking2CustomerInfo: the pages ask a parking, the house of product type 2, by
-- nHouseID (the product id the financial pages hold).
CREATE VIEW vw_Parking2Customer_House AS
	SELECT t.*, t.nParkingID AS nHouseID
	FROM Parking2Customer t;
GO

-- UsersDB.GetUsersInfo (when a condition names nProjectID): one row per project the user has a role in.
CREATE VIEW vw_Users_Projects AS
	SELECT DISTINCT t.*, r.nProjectID
	FROM Users t JOIN UserAndRole r ON r.nUserID = t.nUserID;
GO

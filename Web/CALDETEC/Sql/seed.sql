-- CALDETEC group "seed" (run last): the rows without which nobody can log in or see a menu. The first company and
-- project, the administrator (login admin, password admin) with his role and its rights, the system roles the role
-- page offers (RunTimeParameter SystemRole: nID the role's nSystemRole, nParameterType 0 system / 1 company / 2 project
-- role, sParameterValue1 its default page; the administrator's 4 sees the whole project's customers, a salesperson's 1
-- his own), the module and its menus, and an operation per page: a page is the
-- operation whose code is its view's name (PageBase.CALDETEC_PageInit), a menu entry opens it in Include/OperatorMain.aspx.
-- Customers, buildings, houses and all else are made through the screens.

SET IDENTITY_INSERT Companies ON;
INSERT INTO Companies (nCompanyID, sCompanyName, nUpCompanyID, nLevel) VALUES (1, N'公司', 0, 1);
SET IDENTITY_INSERT Companies OFF;
INSERT INTO RealtyProjects (nProjectID, nCompanyID, sCompanyName, sProjectName) VALUES (1, 1, N'公司', N'项目');
GO

SET IDENTITY_INSERT Users ON;
INSERT INTO Users (nUserID, sName, nCompanyID, sUserCode, sPassword, sCreateDate) VALUES (1, N'系统管理员', 1, N'admin', N'admin', CONVERT(nvarchar(10), GETDATE(), 120));
SET IDENTITY_INSERT Users OFF;
INSERT INTO RunTimeParameter (sParameterName, nID, sParameterCaption, nParameterType, sParameterValue1) VALUES
	(N'SystemRole', 4, N'系统管理员', 0, N'/Include/OperatorMain.aspx?sPageCode=MyInstance&ShowUrl=../MyHomePage/MyInstance.aspx'),
	(N'SystemRole', 1, N'营销员', 2, N'/Include/OperatorMain.aspx?sPageCode=SaleMain&ShowUrl=../MyHomePage/SaleMain.aspx');
SET IDENTITY_INSERT Roles ON;
INSERT INTO Roles (nRoleID, sRoleName, sDefaultURL, nCompanyID, nSystemRole, nProjectID)
	VALUES (1, N'系统管理员', N'/Include/OperatorMain.aspx?sPageCode=MyInstance&ShowUrl=../MyHomePage/MyInstance.aspx', 1, 4, 1);
SET IDENTITY_INSERT Roles OFF;
INSERT INTO Role2User (nRoleID, nUserID) VALUES (1, 1);
INSERT INTO UserAndRole (nUserID, nRoleID, nProjectID, nCompanyID, nModuleID, sDefaultURL, nSystemRole, sUserCode, sUserName)
	VALUES (1, 1, 1, 1, 1, N'/Include/OperatorMain.aspx?sPageCode=MyInstance&ShowUrl=../MyHomePage/MyInstance.aspx', 4, N'admin', N'系统管理员');
SET IDENTITY_INSERT Modules ON;
INSERT INTO Modules (nModuleID, sModuleName, sHeadImage1, sHeadImage2, sHeadImage3, sHeadImage4, sFootImage, sHeadBackColor, sForeColor, sSelectedForeColor)
	VALUES (1, N'销售管理系统', N'', N'', N'', N'', N'', N'White', N'Black', N'Red');
SET IDENTITY_INSERT Modules OFF;
GO

-- The sale statuses of houses and parkings, as the pages name and compare them (1 for sale, as a new house is; 2 locked
-- by a user; 5 and 23 held back by the sale control; 6 certified; 20 let; 22 waiting for the finance; 201-205 the
-- rent statuses of HouseRentExplorer), and 3 and 4 for the subscription and contract steps of the payment templates.
-- sBackGroundColor is a colour name (the sale pages draw with Color.FromName).
SET IDENTITY_INSERT SaleStatus ON;
INSERT INTO SaleStatus (nSaleStatusID, sSaleStatusName, sBackGroundColor, nUseStatus) VALUES
	(1, N'可售', N'White', 1),
	(2, N'锁定', N'Gray', 1),
	(3, N'认购', N'Yellow', 1),
	(4, N'签约', N'Red', 1),
	(5, N'保留', N'LightBlue', 1),
	(6, N'认证', N'Orange', 1),
	(20, N'租出', N'LightGreen', 1),
	(22, N'等待财务处理', N'Pink', 1),
	(23, N'内部保留', N'SkyBlue', 1),
	(201, N'已签约', N'Green', 1),
	(202, N'认租', N'YellowGreen', 1),
	(203, N'预定', N'Khaki', 1),
	(204, N'自用', N'Silver', 1),
	(205, N'空房', N'White', 1);
SET IDENTITY_INSERT SaleStatus OFF;
GO

-- The operations of the sale and rent processes, by the numbers the process pages dispatch on (ProcessOperate,
-- ParkingProcess, the batch pages, the flow controls); a payment template's step names one.
SET IDENTITY_INSERT SystemOperate ON;
INSERT INTO SystemOperate (nSystemOperateID, sSystemOperateCode, sSystemOperateName) VALUES
	(3, N'3', N'认购'),
	(5, N'5', N'合同生成'),
	(6, N'6', N'合同签署'),
	(7, N'7', N'合同草签'),
	(8, N'8', N'办理收楼'),
	(9, N'9', N'办理按揭'),
	(10, N'10', N'公安通知'),
	(11, N'11', N'入伙手续'),
	(12, N'12', N'面积补差'),
	(13, N'13', N'户口迁移'),
	(14, N'14', N'完税及房产证'),
	(20, N'20', N'合同备案'),
	(24, N'24', N'公证'),
	(64, N'64', N'过户'),
	(66, N'66', N'付款'),
	(67, N'67', N'办理'),
	(97, N'97', N'入住通知'),
	(102, N'102', N'代收费');
SET IDENTITY_INSERT SystemOperate OFF;
GO

-- The fund types and items the sale pages add up by number: the price of a house is paid as fund types 110 and 260
-- (the subscription checks that they make up the price), its first payment as items 410 and 420 and its mortgage as
-- item 430. Other fund types are added on Financial/FundTypeSetting.
SET IDENTITY_INSERT FundTypes ON;
INSERT INTO FundTypes (nFundTypeID, nCompanyID, sFundTypeName, nFundTypeStatus, dlLateFeeRate) VALUES
	(110, 1, N'房款', 1, 0),
	(260, 1, N'车位款', 1, 0);
SET IDENTITY_INSERT FundTypes OFF;
SET IDENTITY_INSERT FundTypeItem ON;
INSERT INTO FundTypeItem (nFundTypeItemID, nFundTypeID, nCompanyID, sFundTypeItemCaption) VALUES
	(410, 110, 1, N'首期款'),
	(420, 110, 1, N'定金'),
	(430, 110, 1, N'按揭款');
SET IDENTITY_INSERT FundTypeItem OFF;
GO

-- The customer event types the code counts by number (1 subscription, as the subscribe pages write it; 2 calls and
-- 3 visits, as the home pages and reports count them); other codes of the set are added on ParameterSetting.
INSERT INTO RunTimeParameter (sParameterName, sParameterNameCHN, nID, sParameterValue, sParameterCaption) VALUES
	(N'EventTypeID', N'客户事件类型', 1, N'认购', N'认购'),
	(N'EventTypeID', N'客户事件类型', 2, N'来电', N'来电'),
	(N'EventTypeID', N'客户事件类型', 3, N'来访', N'来访');
GO

-- The customer kinds and the nationality the customer pages select by number once a customer is saved
-- (SetValue(…,'ddlEntityType','EntityTypeID'), SetValue(…,'ddlNational','CountryID')): 1 a person and 2 a company, as
-- NewCompanyCustomer offers them; 100 China, the nationality a new customer starts with.
INSERT INTO RunTimeParameter (sParameterName, sParameterNameCHN, nID, sParameterValue, sParameterCaption) VALUES
	(N'EntityTypeID', N'客户类型', 1, N'个人客户', N'个人客户'),
	(N'EntityTypeID', N'客户类型', 2, N'公司客户', N'公司客户'),
	(N'CountryID', N'国籍', 100, N'中国', N'中国');
GO

-- The fields the batch input (ProjectSetting/HouseMaintenance/BatchDataInputMain) offers, a set no screen maintains:
-- sParameterGroup the table (Buildings, Houses, Parkings), sParameterValue the column it sets, sValueType the kind of
-- value the page checks (datetime, money, numeric); nParameterType 1: a choice among the codes of the set named by
-- sParameterValue1.
INSERT INTO RunTimeParameter (sParameterName, sParameterNameCHN, nID, sParameterValue, sParameterCaption, sParameterGroup, sValueType, nParameterType, sParameterValue1) VALUES
	(N'BatchInputFieldNameID', N'批量录入字段', 1, N'dtLiveInTime', N'入伙时间', N'Buildings', N'datetime', 0, NULL),
	(N'BatchInputFieldNameID', N'批量录入字段', 2, N'dlUnitPrice', N'单价', N'Houses', N'money', 0, NULL),
	(N'BatchInputFieldNameID', N'批量录入字段', 3, N'dlBuildArea', N'建筑面积', N'Houses', N'numeric', 0, NULL),
	(N'BatchInputFieldNameID', N'批量录入字段', 4, N'sFaceTo', N'朝向', N'Houses', N'', 1, N'FaceTo'),
	(N'BatchInputFieldNameID', N'批量录入字段', 5, N'dlUnitPrice', N'单价', N'Parkings', N'money', 0, NULL),
	(N'BatchInputFieldNameID', N'批量录入字段', 6, N'dlArea', N'面积', N'Parkings', N'numeric', 0, NULL);
GO

-- The rent contract's lookups (HouseRent/PreConcert), sets no screen maintains but the first: its rent expense item
-- 1302 (RentPayment, the code the contract's rent is read from; other items are added on SaleFlowParameter), the payment
-- cycles of an expense (HouseRentPaymentMode), and the rent process template 22000001 the page makes a contract's
-- processes from: the temporary agreement (93), the formal contract (94), the move-in notice (97) and the rent (99, of
-- the expense item 1302: the contract's rent of that item is what it asks), the operations the rent flow controls
-- dispatch on, each nTimeInterval days after the one before.
INSERT INTO RunTimeParameter (sParameterName, sParameterNameCHN, nID, sParameterValue, sParameterCaption) VALUES
	(N'RentPayment', N'租赁费用项目', 1302, N'房租', N'房租');
INSERT INTO HouseRentPaymentMode (sPaymentCycle, sPaymentModeName, sPaymentModeType) VALUES
	(N'一次性', N'一次性', N'一次性'),
	(N'月', N'每月', N'周期');
INSERT INTO HouseRentProcessTemplate (nTemplateID, nRentProcessID, nSystemOperateID, sItemName, nProcessOrder, nPrefixProcess, nTimeInterval,
	nCompleteStatus, nProductType, dlMoneyToPay, dlMoneyPayed, dlMoneyPayLeft) VALUES
	(22000001, 1, 93, N'签定临时协议', 1, 0, 0, 0, 1, 0, 0, 0),
	(22000001, 2, 94, N'签定正式合同', 2, 0, 7, 0, 1, 0, 0, 0),
	(22000001, 3, 97, N'通知入住', 3, 0, 30, 0, 1, 0, 0, 0);
INSERT INTO HouseRentProcessTemplate (nTemplateID, nRentProcessID, nSystemOperateID, sItemName, nProcessOrder, nPrefixProcess, nTimeInterval,
	nCompleteStatus, nProductType, nExpenseProjectID, sExpenseProjectName, dlMoneyToPay, dlMoneyPayed, dlMoneyPayLeft) VALUES
	(22000001, 4, 99, N'收租金', 4, 0, 0, 0, 1, 1302, N'房租', 0, 0, 0);
GO

-- The pages (ids from 2001: a payment template's steps are the operations below 2000).
SET IDENTITY_INSERT SystemOperate ON;
INSERT INTO SystemOperate (nSystemOperateID, sOperatePageCode, sSystemOperateCode, sSystemOperateName, sPageURL) VALUES
	(2001, N'RptPlaneChart', N'RptPlaneChart', N'ChartReport/RptPlaneChart.aspx', NULL),
	(2002, N'ClubActivity', N'ClubActivity', N'Club/ClubActivity.aspx', N'/Include/OperatorMain.aspx?sPageCode=ClubActivity&ShowUrl=../Club/ClubActivity.aspx'),
	(2003, N'ClubFund', N'ClubFund', N'Club/ClubFund.aspx', N'/Include/OperatorMain.aspx?sPageCode=ClubFund&ShowUrl=../Club/ClubFund.aspx'),
	(2004, N'ClubSeekClubMember', N'ClubSeekClubMember', N'Club/ClubSeekClubMember.aspx', N'/Include/OperatorMain.aspx?sPageCode=ClubSeekClubMember&ShowUrl=../Club/ClubSeekClubMember.aspx'),
	(2005, N'CompanyIncorporator', N'CompanyIncorporator', N'CustomerInfo/CompanyIncorporator.aspx', NULL),
	(2006, N'CompanyStructure', N'CompanyStructure', N'CustomerInfo/CompanyStructure.aspx', NULL),
	(2007, N'CustomerAction', N'CustomerAction', N'CustomerInfo/CustomerAction.aspx', NULL),
	(2008, N'CustomerAnalysisQuery', N'CustomerAnalysisQuery', N'CustomerInfo/CustomerAnalysisQuery.aspx', NULL),
	(2009, N'CustomerAnalysisQuerySetting', N'CustomerAnalysisQuerySetting', N'CustomerInfo/CustomerAnalysisQuerySetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=CustomerAnalysisQuerySetting&ShowUrl=../CustomerInfo/CustomerAnalysisQuerySetting.aspx'),
	(2010, N'customerCognition', N'customerCognition', N'CustomerInfo/customerCognition.aspx', NULL),
	(2011, N'CustomerCompanyData', N'CustomerCompanyData', N'CustomerInfo/CustomerCompanyData.aspx', NULL),
	(2012, N'CustomerConnection', N'CustomerConnection', N'CustomerInfo/CustomerConnection.aspx', NULL),
	(2013, N'CustomerEvent', N'CustomerEvent', N'CustomerInfo/CustomerEvent.aspx', NULL),
	(2014, N'CustomerFamily', N'CustomerFamily', N'CustomerInfo/CustomerFamily.aspx', NULL),
	(2015, N'CustomerHistory', N'CustomerHistory', N'CustomerInfo/CustomerHistory.aspx', NULL),
	(2016, N'CustomerInfo', N'CustomerInfo', N'CustomerInfo/CustomerInfo.aspx', N'/Include/OperatorMain.aspx?sPageCode=CustomerInfo&ShowUrl=../CustomerInfo/CustomerInfo.aspx'),
	(2017, N'CustomerIntentHouse', N'CustomerIntentHouse', N'CustomerInfo/CustomerIntentHouse.aspx', NULL),
	(2018, N'CustomerOpportunityInfo', N'CustomerOpportunityInfo', N'CustomerInfo/CustomerOpportunityInfo.aspx', NULL),
	(2019, N'CustomerPersonData', N'CustomerPersonData', N'CustomerInfo/CustomerPersonData.aspx', NULL),
	(2020, N'CustomerProfession', N'CustomerProfession', N'CustomerInfo/CustomerProfession.aspx', NULL),
	(2021, N'CustomerPurchase', N'CustomerPurchase', N'CustomerInfo/CustomerPurchase.aspx', NULL),
	(2022, N'CustomerPurchaseQuestion', N'CustomerPurchaseQuestion', N'CustomerInfo/CustomerPurchaseQuestion.aspx', NULL),
	(2023, N'CustomerPurchaseQuestionForUpdate', N'CustomerPurchaseQuestionForUpdate', N'CustomerInfo/CustomerPurchaseQuestionForUpdate.aspx', NULL),
	(2024, N'CustomerQuestionnaireList', N'CustomerQuestionnaireList', N'CustomerInfo/CustomerQuestionnaireList.aspx', NULL),
	(2025, N'CustomerRelation', N'CustomerRelation', N'CustomerInfo/CustomerRelation.aspx', NULL),
	(2026, N'frmCustomerData', N'frmCustomerData', N'CustomerInfo/frmCustomerData.aspx', NULL),
	(2027, N'NewCompanyCustomer', N'NewCompanyCustomer', N'CustomerInfo/NewCompanyCustomer.aspx', NULL),
	(2028, N'NewCompanyCustomerIntent', N'NewCompanyCustomerIntent', N'CustomerInfo/NewCompanyCustomerIntent.aspx', NULL),
	(2029, N'NewCompanyCustomerRelation', N'NewCompanyCustomerRelation', N'CustomerInfo/NewCompanyCustomerRelation.aspx', NULL),
	(2030, N'NewPersonCustomer', N'NewPersonCustomer', N'CustomerInfo/NewPersonCustomer.aspx', NULL),
	(2031, N'NewPersonCustomerRelation', N'NewPersonCustomerRelation', N'CustomerInfo/NewPersonCustomerRelation.aspx', NULL),
	(2032, N'PublicCustomerinfo', N'PublicCustomerinfo', N'CustomerInfo/PublicCustomerinfo.aspx', NULL),
	(2033, N'QuestionnaireQuery', N'QuestionnaireQuery', N'CustomerInfo/QuestionnaireQuery.aspx', NULL),
	(2034, N'SelectIntentHouse', N'SelectIntentHouse', N'CustomerInfo/SelectIntentHouse.aspx', NULL),
	(2035, N'UCIntentHouseInfo', N'UCIntentHouseInfo', N'CustomerInfo/UCIntentHouseInfo.aspx', NULL),
	(2036, N'Update_Person_Data', N'Update_Person_Data', N'CustomerInfo/Update_Person_Data.aspx', NULL),
	(2037, N'UpdatePersonCustomer', N'UpdatePersonCustomer', N'CustomerInfo/UpdatePersonCustomer.aspx', NULL),
	(2038, N'Default', N'Default', N'Default.aspx', NULL),
	(2039, N'BalanceManage', N'BalanceManage', N'Financial/FinancialOperate/BalanceManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=BalanceManage&ShowUrl=../Financial/FinancialOperate/BalanceManage.aspx'),
	(2040, N'CertificateManage', N'CertificateManage', N'Financial/FinancialOperate/CertificateManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=CertificateManage&ShowUrl=../Financial/FinancialOperate/CertificateManage.aspx'),
	(2041, N'ChangeManage', N'ChangeManage', N'Financial/FinancialOperate/ChangeManage.aspx', NULL),
	(2042, N'FinanceInterface', N'FinanceInterface', N'Financial/FinancialOperate/FinanceInterface.aspx', N'/Include/OperatorMain.aspx?sPageCode=FinanceInterface&ShowUrl=../Financial/FinancialOperate/FinanceInterface.aspx'),
	(2043, N'HouseRentPaymentOperate', N'HouseRentPaymentOperate', N'Financial/FinancialOperate/HouseRentPaymentOperate.aspx', NULL),
	(2044, N'HouseRentReceipt', N'HouseRentReceipt', N'Financial/FinancialOperate/HouseRentReceipt.aspx', NULL),
	(2045, N'InvoiceBooks', N'InvoiceBooks', N'Financial/FinancialOperate/InvoiceBooks.aspx', N'/Include/OperatorMain.aspx?sPageCode=InvoiceBooks&ShowUrl=../Financial/FinancialOperate/InvoiceBooks.aspx'),
	(2046, N'InvoicesManage', N'InvoicesManage', N'Financial/FinancialOperate/InvoicesManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=InvoicesManage&ShowUrl=../Financial/FinancialOperate/InvoicesManage.aspx'),
	(2047, N'MortgageBatch', N'MortgageBatch', N'Financial/FinancialOperate/MortgageBatch.aspx', N'/Include/OperatorMain.aspx?sPageCode=MortgageBatch&ShowUrl=../Financial/FinancialOperate/MortgageBatch.aspx'),
	(2048, N'NewVoucher', N'NewVoucher', N'Financial/FinancialOperate/NewVoucher.aspx', NULL),
	(2049, N'OutOfPayment', N'OutOfPayment', N'Financial/FinancialOperate/OutOfPayment.aspx', NULL),
	(2050, N'PaymentManage', N'PaymentManage', N'Financial/FinancialOperate/PaymentManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=PaymentManage&ShowUrl=../Financial/FinancialOperate/PaymentManage.aspx'),
	(2051, N'PaymentOperate', N'PaymentOperate', N'Financial/FinancialOperate/PaymentOperate.aspx', NULL),
	(2052, N'PaymentView', N'PaymentView', N'Financial/FinancialOperate/PaymentView.aspx', NULL),
	(2053, N'Receipt', N'Receipt', N'Financial/FinancialOperate/Receipt.aspx', NULL),
	(2054, N'ReceiptBooks', N'ReceiptBooks', N'Financial/FinancialOperate/ReceiptBooks.aspx', N'/Include/OperatorMain.aspx?sPageCode=ReceiptBooks&ShowUrl=../Financial/FinancialOperate/ReceiptBooks.aspx'),
	(2055, N'ReceiptCheck', N'ReceiptCheck', N'Financial/FinancialOperate/ReceiptCheck.aspx', N'/Include/OperatorMain.aspx?sPageCode=ReceiptCheck&ShowUrl=../Financial/FinancialOperate/ReceiptCheck.aspx'),
	(2056, N'ReceiptPrint', N'ReceiptPrint', N'Financial/FinancialOperate/ReceiptPrint.aspx', NULL),
	(2057, N'ReceiptSplit', N'ReceiptSplit', N'Financial/FinancialOperate/ReceiptSplit.aspx', NULL),
	(2058, N'ReceiptToInvoiceRecords', N'ReceiptToInvoiceRecords', N'Financial/FinancialOperate/ReceiptToInvoiceRecords.aspx', N'/Include/OperatorMain.aspx?sPageCode=ReceiptToInvoiceRecords&ShowUrl=../Financial/FinancialOperate/ReceiptToInvoiceRecords.aspx'),
	(2059, N'ReceiptView', N'ReceiptView', N'Financial/FinancialOperate/ReceiptView.aspx', N'/Include/OperatorMain.aspx?sPageCode=ReceiptView&ShowUrl=../Financial/FinancialOperate/ReceiptView.aspx'),
	(2060, N'RefundmentReceipt', N'RefundmentReceipt', N'Financial/FinancialOperate/RefundmentReceipt.aspx', NULL),
	(2061, N'TakeRatioManage', N'TakeRatioManage', N'Financial/FinancialOperate/TakeRatioManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=TakeRatioManage&ShowUrl=../Financial/FinancialOperate/TakeRatioManage.aspx'),
	(2062, N'accountantSubjectSetting', N'accountantSubjectSetting', N'Financial/FinancialSetting/accountantSubjectSetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=accountantSubjectSetting&ShowUrl=../Financial/FinancialSetting/accountantSubjectSetting.aspx'),
	(2063, N'AccountSetAllot', N'AccountSetAllot', N'Financial/FinancialSetting/AccountSetAllot.aspx', N'/Include/OperatorMain.aspx?sPageCode=AccountSetAllot&ShowUrl=../Financial/FinancialSetting/AccountSetAllot.aspx'),
	(2064, N'AccountSetting', N'AccountSetting', N'Financial/FinancialSetting/AccountSetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=AccountSetting&ShowUrl=../Financial/FinancialSetting/AccountSetting.aspx'),
	(2065, N'AccountSubjectItemSetting', N'AccountSubjectItemSetting', N'Financial/FinancialSetting/AccountSubjectItemSetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=AccountSubjectItemSetting&ShowUrl=../Financial/FinancialSetting/AccountSubjectItemSetting.aspx'),
	(2066, N'BankAccount', N'BankAccount', N'Financial/FinancialSetting/BankAccount.aspx', N'/Include/OperatorMain.aspx?sPageCode=BankAccount&ShowUrl=../Financial/FinancialSetting/BankAccount.aspx'),
	(2067, N'BanksSetting', N'BanksSetting', N'Financial/FinancialSetting/BanksSetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=BanksSetting&ShowUrl=../Financial/FinancialSetting/BanksSetting.aspx'),
	(2068, N'CertificateTypeSetting', N'CertificateTypeSetting', N'Financial/FinancialSetting/CertificateTypeSetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=CertificateTypeSetting&ShowUrl=../Financial/FinancialSetting/CertificateTypeSetting.aspx'),
	(2069, N'CurrencySetting', N'CurrencySetting', N'Financial/FinancialSetting/CurrencySetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=CurrencySetting&ShowUrl=../Financial/FinancialSetting/CurrencySetting.aspx'),
	(2070, N'FinancialSetting', N'FinancialSetting', N'Financial/FinancialSetting/FinancialSetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=FinancialSetting&ShowUrl=../Financial/FinancialSetting/FinancialSetting.aspx'),
	(2071, N'FundType2A', N'FundType2A', N'Financial/FinancialSetting/FundType2A.aspx', N'/Include/OperatorMain.aspx?sPageCode=FundType2A&ShowUrl=../Financial/FinancialSetting/FundType2A.aspx'),
	(2072, N'FundType2SystemOperate', N'FundType2SystemOperate', N'Financial/FinancialSetting/FundType2SystemOperate.aspx', NULL),
	(2073, N'FundTypeSetting', N'FundTypeSetting', N'Financial/FinancialSetting/FundTypeSetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=FundTypeSetting&ShowUrl=../Financial/FinancialSetting/FundTypeSetting.aspx'),
	(2074, N'Payed2AccSubjected2AccSubject', N'Payed2AccSubjected2AccSubject', N'Financial/FinancialSetting/Payed2AccSubjected2AccSubject.aspx', N'/Include/OperatorMain.aspx?sPageCode=Payed2AccSubjected2AccSubject&ShowUrl=../Financial/FinancialSetting/Payed2AccSubjected2AccSubject.aspx'),
	(2075, N'PaySetting', N'PaySetting', N'Financial/FinancialSetting/PaySetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=PaySetting&ShowUrl=../Financial/FinancialSetting/PaySetting.aspx'),
	(2076, N'TakeRatioSetting', N'TakeRatioSetting', N'Financial/FinancialSetting/TakeRatioSetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=TakeRatioSetting&ShowUrl=../Financial/FinancialSetting/TakeRatioSetting.aspx'),
	(2077, N'VerificationCreate', N'VerificationCreate', N'Financial/FinancialSetting/VerificationCreate.aspx', NULL),
	(2078, N'VerificationSetting', N'VerificationSetting', N'Financial/FinancialSetting/VerificationSetting.aspx', NULL),
	(2079, N'HouseAutoCreate', N'HouseAutoCreate', N'HouseAutoCreate.aspx', N'/Include/OperatorMain.aspx?sPageCode=HouseAutoCreate&ShowUrl=../HouseAutoCreate.aspx'),
	(2080, N'ChangeRent', N'ChangeRent', N'HouseRent/ChangeRent.aspx', NULL),
	(2081, N'EntrustManage', N'EntrustManage', N'HouseRent/EntrustManage.aspx', NULL),
	(2082, N'HandBackRent', N'HandBackRent', N'HouseRent/HandBackRent.aspx', NULL),
	(2083, N'HouseRentEventHistory', N'HouseRentEventHistory', N'HouseRent/HouseRentEventHistory.aspx', NULL),
	(2084, N'HouseRentExplorer', N'HouseRentExplorer', N'HouseRent/HouseRentExplorer.aspx', N'/Include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../HouseRent/HouseRentExplorer.aspx'),
	(2085, N'HouseRentFlowControl', N'HouseRentFlowControl', N'HouseRent/HouseRentFlowControl.aspx', NULL),
	(2086, N'HouseRentFlowControlRelationCustomer', N'HouseRentFlowControlRelationCustomer', N'HouseRent/HouseRentFlowControlRelationCustomer.aspx', NULL),
	(2087, N'InformOccupy', N'InformOccupy', N'HouseRent/InformOccupy.aspx', NULL),
	(2088, N'PreConcert', N'PreConcert', N'HouseRent/PreConcert.aspx', NULL),
	(2089, N'RentAdjustExpense', N'RentAdjustExpense', N'HouseRent/RentAdjustExpense.aspx', NULL),
	(2090, N'RentBackHouse', N'RentBackHouse', N'HouseRent/RentBackHouse.aspx', NULL),
	(2091, N'RentHouseInfo', N'RentHouseInfo', N'HouseRent/RentHouseInfo.aspx', NULL),
	(2092, N'RentSubscribe', N'RentSubscribe', N'HouseRent/RentSubscribe.aspx', NULL),
	(2094, N'WaitAndRedirect', N'WaitAndRedirect', N'Include/WaitAndRedirect.aspx', NULL),
	(2095, N'WebSample', N'WebSample', N'Include/WebSample.aspx', NULL),
	(2096, N'LoginPage1', N'LoginPage1', N'LoginPage1.aspx', NULL),
	(2097, N'BuildingFrame', N'BuildingFrame', N'MarketingManage/BuildingFrame.aspx', NULL),
	(2098, N'Competitor_Around', N'Competitor_Around', N'MarketingManage/Competitor_Around.aspx', NULL),
	(2099, N'Competitor_Equipment', N'Competitor_Equipment', N'MarketingManage/Competitor_Equipment.aspx', NULL),
	(2100, N'Competitor_Extend', N'Competitor_Extend', N'MarketingManage/Competitor_Extend.aspx', NULL),
	(2101, N'Competitor_Fitment', N'Competitor_Fitment', N'MarketingManage/Competitor_Fitment.aspx', NULL),
	(2102, N'Competitor_HouseTypeAnalysys', N'Competitor_HouseTypeAnalysys', N'MarketingManage/Competitor_HouseTypeAnalysys.aspx', NULL),
	(2103, N'Competitor_New', N'Competitor_New', N'MarketingManage/Competitor_New.aspx', NULL),
	(2104, N'Competitor_ProjectBase', N'Competitor_ProjectBase', N'MarketingManage/Competitor_ProjectBase.aspx', NULL),
	(2105, N'Competitor_ProjectWhole', N'Competitor_ProjectWhole', N'MarketingManage/Competitor_ProjectWhole.aspx', NULL),
	(2106, N'Competitor_Sale', N'Competitor_Sale', N'MarketingManage/Competitor_Sale.aspx', NULL),
	(2107, N'CompetitorBuildingMain', N'CompetitorBuildingMain', N'MarketingManage/CompetitorBuildingMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=CompetitorBuildingMain&ShowUrl=../MarketingManage/CompetitorBuildingMain.aspx'),
	(2108, N'FrameViewHouse', N'FrameViewHouse', N'MarketingManage/FrameViewHouse.aspx', NULL),
	(2109, N'HousePricePlan', N'HousePricePlan', N'MarketingManage/HousePricePlan.aspx', NULL),
	(2110, N'HousePricePlanMain', N'HousePricePlanMain', N'MarketingManage/HousePricePlanMain.aspx', NULL),
	(2111, N'HousePricePreview', N'HousePricePreview', N'MarketingManage/HousePricePreview.aspx', NULL),
	(2112, N'MarketingActivity', N'MarketingActivity', N'MarketingManage/MarketingActivity.aspx', N'/Include/OperatorMain.aspx?sPageCode=MarketingActivity&ShowUrl=../MarketingManage/MarketingActivity.aspx'),
	(2113, N'MarketingGeneralDiscount', N'MarketingGeneralDiscount', N'MarketingManage/MarketingGeneralDiscount.aspx', N'/Include/OperatorMain.aspx?sPageCode=MarketingGeneralDiscount&ShowUrl=../MarketingManage/MarketingGeneralDiscount.aspx'),
	(2114, N'MarketingIdentityDiscount', N'MarketingIdentityDiscount', N'MarketingManage/MarketingIdentityDiscount.aspx', NULL),
	(2115, N'MarketingRoomDiscount', N'MarketingRoomDiscount', N'MarketingManage/MarketingRoomDiscount.aspx', NULL),
	(2116, N'MarketingSalesActDiscount', N'MarketingSalesActDiscount', N'MarketingManage/MarketingSalesActDiscount.aspx', NULL),
	(2117, N'MarketingSaveRoomEntity', N'MarketingSaveRoomEntity', N'MarketingManage/MarketingSaveRoomEntity.aspx', NULL),
	(2118, N'PriceAdjust', N'PriceAdjust', N'MarketingManage/PriceAdjust.aspx', N'/Include/OperatorMain.aspx?sPageCode=PriceAdjust&ShowUrl=../MarketingManage/PriceAdjust.aspx'),
	(2119, N'PriceBuildingStat', N'PriceBuildingStat', N'MarketingManage/PriceBuildingStat.aspx', NULL),
	(2120, N'PriceCalculation', N'PriceCalculation', N'MarketingManage/PriceCalculation.aspx', NULL),
	(2121, N'PriceChange', N'PriceChange', N'MarketingManage/PriceChange.aspx', N'/Include/OperatorMain.aspx?sPageCode=PriceChange&ShowUrl=../MarketingManage/PriceChange.aspx'),
	(2122, N'PriceChangeRecord', N'PriceChangeRecord', N'MarketingManage/PriceChangeRecord.aspx', NULL),
	(2123, N'PriceManage', N'PriceManage', N'MarketingManage/PriceManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=PriceManage&ShowUrl=../MarketingManage/PriceManage.aspx'),
	(2124, N'PriceManangeBottom', N'PriceManangeBottom', N'MarketingManage/PriceManangeBottom.aspx', NULL),
	(2125, N'PriceManangeMain', N'PriceManangeMain', N'MarketingManage/PriceManangeMain.aspx', NULL),
	(2126, N'PriceProjectStat', N'PriceProjectStat', N'MarketingManage/PriceProjectStat.aspx', NULL),
	(2127, N'QuestionnaireCreate', N'QuestionnaireCreate', N'MarketingManage/QuestionnaireCreate.aspx', NULL),
	(2128, N'QuestionnaireManage', N'QuestionnaireManage', N'MarketingManage/QuestionnaireManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=QuestionnaireManage&ShowUrl=../MarketingManage/QuestionnaireManage.aspx'),
	(2129, N'SendMessage', N'SendMessage', N'MessageManage/SendMessage.aspx', NULL),
	(2130, N'SendMessageMain', N'SendMessageMain', N'MessageManage/SendMessageMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=SendMessageMain&ShowUrl=../MessageManage/SendMessageMain.aspx'),
	(2131, N'SendMessageS2C', N'SendMessageS2C', N'MessageManage/SendMessageS2C.aspx', NULL),
	(2132, N'SucceedMessage', N'SucceedMessage', N'MessageManage/SucceedMessage.aspx', N'/Include/OperatorMain.aspx?sPageCode=SucceedMessage&ShowUrl=../MessageManage/SucceedMessage.aspx'),
	(2133, N'WaitMessage', N'WaitMessage', N'MessageManage/WaitMessage.aspx', N'/Include/OperatorMain.aspx?sPageCode=WaitMessage&ShowUrl=../MessageManage/WaitMessage.aspx'),
	(2134, N'AwokeSetting', N'AwokeSetting', N'MyHomePage/AwokeSetting.aspx', NULL),
	(2135, N'ComanySaleSummarize', N'ComanySaleSummarize', N'MyHomePage/ComanySaleSummarize.aspx', NULL),
	(2136, N'MacketActive', N'MacketActive', N'MyHomePage/MacketActive.aspx', NULL),
	(2137, N'MyInstance', N'MyInstance', N'MyHomePage/MyInstance.aspx', N'/Include/OperatorMain.aspx?sPageCode=MyInstance&ShowUrl=../MyHomePage/MyInstance.aspx'),
	(2138, N'MySaleDetailCount', N'MySaleDetailCount', N'MyHomePage/MySaleDetailCount.aspx', NULL),
	(2139, N'MyTask', N'MyTask', N'MyHomePage/MyTask.aspx', NULL),
	(2140, N'PersonSaleSummarize', N'PersonSaleSummarize', N'MyHomePage/PersonSaleSummarize.aspx', NULL),
	(2141, N'ReceiveCustomer', N'ReceiveCustomer', N'MyHomePage/ReceiveCustomer.aspx', NULL),
	(2142, N'SaleFromCharge', N'SaleFromCharge', N'MyHomePage/SaleFromCharge.aspx', N'/Include/OperatorMain.aspx?sPageCode=SaleFromCharge&ShowUrl=../MyHomePage/SaleFromCharge.aspx'),
	(2143, N'SaleFromControl', N'SaleFromControl', N'MyHomePage/SaleFromControl.aspx', N'/Include/OperatorMain.aspx?sPageCode=SaleFromControl&ShowUrl=../MyHomePage/SaleFromControl.aspx'),
	(2144, N'SaleMain', N'SaleMain', N'MyHomePage/SaleMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=SaleMain&ShowUrl=../MyHomePage/SaleMain.aspx'),
	(2145, N'SaleManage', N'SaleManage', N'MyHomePage/SaleManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=SaleManage&ShowUrl=../MyHomePage/SaleManage.aspx'),
	(2146, N'SaleManageHomePage', N'SaleManageHomePage', N'MyHomePage/SaleManageHomePage.aspx', NULL),
	(2147, N'ActionEvaluate', N'ActionEvaluate', N'OpportunityManage/ActionEvaluate.aspx', NULL),
	(2148, N'ActionProcessesManage', N'ActionProcessesManage', N'OpportunityManage/ActionProcessesManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=ActionProcessesManage&ShowUrl=../OpportunityManage/ActionProcessesManage.aspx'),
	(2149, N'BarImage', N'BarImage', N'OpportunityManage/BarImage.aspx', NULL),
	(2150, N'CustomerEvaluate', N'CustomerEvaluate', N'OpportunityManage/CustomerEvaluate.aspx', N'/Include/OperatorMain.aspx?sPageCode=CustomerEvaluate&ShowUrl=../OpportunityManage/CustomerEvaluate.aspx'),
	(2151, N'GroupBar', N'GroupBar', N'OpportunityManage/GroupBar.aspx', NULL),
	(2152, N'OpportunityActionManage', N'OpportunityActionManage', N'OpportunityManage/OpportunityActionManage.aspx', NULL),
	(2153, N'OpportunityGroup', N'OpportunityGroup', N'OpportunityManage/OpportunityGroup.aspx', N'/Include/OperatorMain.aspx?sPageCode=OpportunityGroup&ShowUrl=../OpportunityManage/OpportunityGroup.aspx'),
	(2154, N'OpportunityGroupManage', N'OpportunityGroupManage', N'OpportunityManage/OpportunityGroupManage.aspx', NULL),
	(2155, N'OpportunityGroupPress', N'OpportunityGroupPress', N'OpportunityManage/OpportunityGroupPress.aspx', NULL),
	(2156, N'OpportunityManage', N'OpportunityManage', N'OpportunityManage/OpportunityManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=OpportunityManage&ShowUrl=../OpportunityManage/OpportunityManage.aspx'),
	(2157, N'OpportunityO2C', N'OpportunityO2C', N'OpportunityManage/OpportunityO2C.aspx', NULL),
	(2158, N'OpportunityPhasesManage', N'OpportunityPhasesManage', N'OpportunityManage/OpportunityPhasesManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=OpportunityPhasesManage&ShowUrl=../OpportunityManage/OpportunityPhasesManage.aspx'),
	(2159, N'RadarImage', N'RadarImage', N'OpportunityManage/RadarImage.aspx', NULL),
	(2160, N'ClubManageParameter', N'ClubManageParameter', N'ParameterSetting/ClubManageParameter.aspx', NULL),
	(2161, N'CustomerInfoParameter', N'CustomerInfoParameter', N'ParameterSetting/CustomerInfoParameter.aspx', NULL),
	(2162, N'FinanceManageParameter', N'FinanceManageParameter', N'ParameterSetting/FinanceManageParameter.aspx', NULL),
	(2163, N'FitmentManageParameter', N'FitmentManageParameter', N'ParameterSetting/FitmentManageParameter.aspx', NULL),
	(2164, N'HouseResourceParameter', N'HouseResourceParameter', N'ParameterSetting/HouseResourceParameter.aspx', NULL),
	(2165, N'MarketingManageParameter', N'MarketingManageParameter', N'ParameterSetting/MarketingManageParameter.aspx', NULL),
	(2166, N'ParameterVindicate', N'ParameterVindicate', N'ParameterSetting/ParameterVindicate.aspx', N'/Include/OperatorMain.aspx?sPageCode=ParameterVindicate&ShowUrl=../ParameterSetting/ParameterVindicate.aspx'),
	(2167, N'saleFlowParameter', N'saleFlowParameter', N'ParameterSetting/saleFlowParameter.aspx', NULL),
	(2168, N'DocumentBatchPrint', N'DocumentBatchPrint', N'PrintTemplate/DocumentBatchPrint.aspx', NULL),
	(2169, N'DocumentDesign', N'DocumentDesign', N'PrintTemplate/DocumentDesign.aspx', NULL),
	(2170, N'DocumentList', N'DocumentList', N'PrintTemplate/DocumentList.aspx', N'/Include/OperatorMain.aspx?sPageCode=DocumentList&ShowUrl=../PrintTemplate/DocumentList.aspx'),
	(2171, N'DocumentPrint', N'DocumentPrint', N'PrintTemplate/DocumentPrint.aspx', NULL),
	(2172, N'DocumentSet', N'DocumentSet', N'PrintTemplate/DocumentSet.aspx', NULL),
	(2173, N'FitmentManage', N'FitmentManage', N'ProjectSetting/FitmentTemplateManage/FitmentManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=FitmentManage&ShowUrl=../ProjectSetting/FitmentTemplateManage/FitmentManage.aspx'),
	(2174, N'BatchDataDelete', N'BatchDataDelete', N'ProjectSetting/HouseMaintenance/BatchDataDelete.aspx', N'/Include/OperatorMain.aspx?sPageCode=BatchDataDelete&ShowUrl=../ProjectSetting/HouseMaintenance/BatchDataDelete.aspx'),
	(2175, N'BatchDataDeleteMain', N'BatchDataDeleteMain', N'ProjectSetting/HouseMaintenance/BatchDataDeleteMain.aspx', NULL),
	(2176, N'BatchDataInput', N'BatchDataInput', N'ProjectSetting/HouseMaintenance/BatchDataInput.aspx', N'/Include/OperatorMain.aspx?sPageCode=BatchDataInput&ShowUrl=../ProjectSetting/HouseMaintenance/BatchDataInput.aspx'),
	(2177, N'BatchDataInputMain', N'BatchDataInputMain', N'ProjectSetting/HouseMaintenance/BatchDataInputMain.aspx', NULL),
	(2178, N'BuildingManage', N'BuildingManage', N'ProjectSetting/HouseMaintenance/BuildingManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=BuildingManage&ShowUrl=../ProjectSetting/HouseMaintenance/BuildingManage.aspx'),
	(2179, N'HouseManage', N'HouseManage', N'ProjectSetting/HouseMaintenance/HouseManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=HouseManage&ShowUrl=../ProjectSetting/HouseMaintenance/HouseManage.aspx'),
	(2180, N'ParkingAutoCreate', N'ParkingAutoCreate', N'ProjectSetting/HouseMaintenance/ParkingAutoCreate.aspx', N'/Include/OperatorMain.aspx?sPageCode=ParkingAutoCreate&ShowUrl=../ProjectSetting/HouseMaintenance/ParkingAutoCreate.aspx'),
	(2181, N'ParkingManage', N'ParkingManage', N'ProjectSetting/HouseMaintenance/ParkingManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=ParkingManage&ShowUrl=../ProjectSetting/HouseMaintenance/ParkingManage.aspx'),
	(2182, N'PeriNoManage', N'PeriNoManage', N'ProjectSetting/HouseMaintenance/PeriNoManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=PeriNoManage&ShowUrl=../ProjectSetting/HouseMaintenance/PeriNoManage.aspx'),
	(2183, N'ProjectManage', N'ProjectManage', N'ProjectSetting/HouseMaintenance/ProjectManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=ProjectManage&ShowUrl=../ProjectSetting/HouseMaintenance/ProjectManage.aspx'),
	(2184, N'RegionManage', N'RegionManage', N'ProjectSetting/HouseMaintenance/RegionManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=RegionManage&ShowUrl=../ProjectSetting/HouseMaintenance/RegionManage.aspx'),
	(2185, N'PaymentListTemplate', N'PaymentListTemplate', N'ProjectSetting/PaymentTemplate/PaymentListTemplate.aspx', NULL),
	(2186, N'PaymentTemplate', N'PaymentTemplate', N'ProjectSetting/PaymentTemplate/PaymentTemplate.aspx', N'/Include/OperatorMain.aspx?sPageCode=PaymentTemplate&ShowUrl=../ProjectSetting/PaymentTemplate/PaymentTemplate.aspx'),
	(2187, N'SetingWizard', N'SetingWizard', N'ProjectSetting/SetingWizard.aspx', NULL),
	(2188, N'ChangePassword', N'ChangePassword', N'PublicPage/ChangePassword.aspx', NULL),
	(2189, N'ChangeRole', N'ChangeRole', N'PublicPage/ChangeRole.aspx', NULL),
	(2190, N'CustomerQuery', N'CustomerQuery', N'PublicPage/CustomerQuery.aspx', NULL),
	(2191, N'CustomerQueryTemplate', N'CustomerQueryTemplate', N'PublicPage/CustomerQueryTemplate.aspx', NULL),
	(2192, N'ErrorPage', N'ErrorPage', N'PublicPage/ErrorPage.aspx', NULL),
	(2193, N'ErrorPublicPage', N'ErrorPublicPage', N'PublicPage/ErrorPublicPage.aspx', NULL),
	(2194, N'LoginPage', N'LoginPage', N'PublicPage/LoginPage.aspx', NULL),
	(2195, N'PopWindow', N'PopWindow', N'PublicPage/PopWindow.aspx', NULL),
	(2196, N'DrawCurve2', N'DrawCurve2', N'SaleAnalysis/DrawCurve2.aspx', NULL),
	(2197, N'DrawSalseCurve', N'DrawSalseCurve', N'SaleAnalysis/DrawSalseCurve.aspx', NULL),
	(2198, N'DrawSalseCurve3', N'DrawSalseCurve3', N'SaleAnalysis/DrawSalseCurve3.aspx', NULL),
	(2199, N'SaleAnalyze', N'SaleAnalyze', N'SaleAnalysis/SaleAnalyze.aspx', N'/Include/OperatorMain.aspx?sPageCode=SaleAnalyze&ShowUrl=../SaleAnalysis/SaleAnalyze.aspx'),
	(2200, N'ActiveX', N'ActiveX', N'Sales/ActiveX.aspx', NULL),
	(2201, N'AgencyPaymentList', N'AgencyPaymentList', N'Sales/AgencyPaymentList.aspx', NULL),
	(2202, N'AreaCompensate', N'AreaCompensate', N'Sales/AreaCompensate.aspx', NULL),
	(2203, N'AreaMargins', N'AreaMargins', N'Sales/BatchTransaction/AreaMargins.aspx', N'/Include/OperatorMain.aspx?sPageCode=AreaMargins&ShowUrl=../Sales/BatchTransaction/AreaMargins.aspx'),
	(2204, N'BatchAgencyPayment', N'BatchAgencyPayment', N'Sales/BatchTransaction/BatchAgencyPayment.aspx', N'/Include/OperatorMain.aspx?sPageCode=BatchAgencyPayment&ShowUrl=../Sales/BatchTransaction/BatchAgencyPayment.aspx'),
	(2205, N'BatchCreateAgencyPayment', N'BatchCreateAgencyPayment', N'Sales/BatchTransaction/BatchCreateAgencyPayment.aspx', N'/Include/OperatorMain.aspx?sPageCode=BatchCreateAgencyPayment&ShowUrl=../Sales/BatchTransaction/BatchCreateAgencyPayment.aspx'),
	(2206, N'BatchGuaranty', N'BatchGuaranty', N'Sales/BatchTransaction/BatchGuaranty.aspx', N'/Include/OperatorMain.aspx?sPageCode=BatchGuaranty&ShowUrl=../Sales/BatchTransaction/BatchGuaranty.aspx'),
	(2207, N'BatchReside', N'BatchReside', N'Sales/BatchTransaction/BatchReside.aspx', N'/Include/OperatorMain.aspx?sPageCode=BatchReside&ShowUrl=../Sales/BatchTransaction/BatchReside.aspx'),
	(2208, N'BatchWordDocPrint', N'BatchWordDocPrint', N'Sales/BatchTransaction/BatchWordDocPrint.aspx', N'/Include/OperatorMain.aspx?sPageCode=BatchWordDocPrint&ShowUrl=../Sales/BatchTransaction/BatchWordDocPrint.aspx'),
	(2209, N'ColorDetail', N'ColorDetail', N'Sales/ColorDetail.aspx', NULL),
	(2210, N'ContractPutOnRecords', N'ContractPutOnRecords', N'Sales/ContractPutOnRecords.aspx', NULL),
	(2211, N'ContractSubScribe', N'ContractSubScribe', N'Sales/ContractSubScribe.aspx', NULL),
	(2212, N'DepartSubcribe', N'DepartSubcribe', N'Sales/DepartSubcribe.aspx', NULL),
	(2213, N'flowcontrol', N'flowcontrol', N'Sales/flowcontrol.aspx', NULL),
	(2214, N'AdjuestSaleProcess', N'AdjuestSaleProcess', N'Sales/FlowControl/AdjuestSaleProcess.aspx', NULL),
	(2215, N'BigSubscribe', N'BigSubscribe', N'Sales/FlowControl/BigSubscribe.aspx', NULL),
	(2216, N'Contractscribe', N'Contractscribe', N'Sales/FlowControl/Contractscribe.aspx', NULL),
	(2217, N'HouseInfo', N'HouseInfo', N'Sales/FlowControl/HouseInfo.aspx', NULL),
	(2218, N'HouseParkingActiveX', N'HouseParkingActiveX', N'Sales/FlowControl/HouseParkingActiveX.aspx', NULL),
	(2219, N'MonTakeDetail', N'MonTakeDetail', N'Sales/FlowControl/MonTakeDetail.aspx', NULL),
	(2220, N'MonthTakeMoney', N'MonthTakeMoney', N'Sales/FlowControl/MonthTakeMoney.aspx', NULL),
	(2221, N'PrecedencyControl', N'PrecedencyControl', N'Sales/FlowControl/PrecedencyControl.aspx', NULL),
	(2222, N'PrecedencyExpire', N'PrecedencyExpire', N'Sales/FlowControl/PrecedencyExpire.aspx', N'/Include/OperatorMain.aspx?sPageCode=PrecedencyExpire&ShowUrl=../Sales/FlowControl/PrecedencyExpire.aspx'),
	(2223, N'PrecedencyMain', N'PrecedencyMain', N'Sales/FlowControl/PrecedencyMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=PrecedencyMain&ShowUrl=../Sales/FlowControl/PrecedencyMain.aspx'),
	(2224, N'PrecedencyQuery', N'PrecedencyQuery', N'Sales/FlowControl/PrecedencyQuery.aspx', NULL),
	(2225, N'PrecedencySales', N'PrecedencySales', N'Sales/FlowControl/PrecedencySales.aspx', NULL),
	(2226, N'PrecedencySearch', N'PrecedencySearch', N'Sales/FlowControl/PrecedencySearch.aspx', NULL),
	(2227, N'PrecendencyMainNoHouse', N'PrecendencyMainNoHouse', N'Sales/FlowControl/PrecendencyMainNoHouse.aspx', NULL),
	(2228, N'SelectHouseParking', N'SelectHouseParking', N'Sales/FlowControl/SelectHouseParking.aspx', NULL),
	(2229, N'SelectHouseParkingDetail', N'SelectHouseParkingDetail', N'Sales/FlowControl/SelectHouseParkingDetail.aspx', NULL),
	(2230, N'SelectHouseParkingMain', N'SelectHouseParkingMain', N'Sales/FlowControl/SelectHouseParkingMain.aspx', NULL),
	(2231, N'UpdateDiscountExpression', N'UpdateDiscountExpression', N'Sales/FlowControl/UpdateDiscountExpression.aspx', NULL),
	(2232, N'GetBuildingInformation', N'GetBuildingInformation', N'Sales/GetBuildingInformation.aspx', NULL),
	(2233, N'GetHouseInformation', N'GetHouseInformation', N'Sales/GetHouseInformation.aspx', NULL),
	(2234, N'GetParkingInformation', N'GetParkingInformation', N'Sales/GetParkingInformation.aspx', NULL),
	(2235, N'HouseGuaranty', N'HouseGuaranty', N'Sales/HouseGuaranty.aspx', NULL),
	(2236, N'HousePaper', N'HousePaper', N'Sales/HousePaper.aspx', NULL),
	(2237, N'InformResident', N'InformResident', N'Sales/InformResident.aspx', NULL),
	(2238, N'MoveInTransact', N'MoveInTransact', N'Sales/MoveInTransact.aspx', NULL),
	(2239, N'ParkingCancel', N'ParkingCancel', N'Sales/Parking/ParkingCancel.aspx', NULL),
	(2240, N'ParkingChange', N'ParkingChange', N'Sales/Parking/ParkingChange.aspx', NULL),
	(2241, N'ParkingDiscount', N'ParkingDiscount', N'Sales/Parking/ParkingDiscount.aspx', NULL),
	(2242, N'ParkingDrawProof', N'ParkingDrawProof', N'Sales/Parking/ParkingDrawProof.aspx', NULL),
	(2243, N'ParkingEventHistory', N'ParkingEventHistory', N'Sales/Parking/ParkingEventHistory.aspx', NULL),
	(2244, N'ParkingFlowControl', N'ParkingFlowControl', N'Sales/Parking/ParkingFlowControl.aspx', NULL),
	(2245, N'ParkingProcess', N'ParkingProcess', N'Sales/Parking/ParkingProcess.aspx', NULL),
	(2246, N'ParkingRename', N'ParkingRename', N'Sales/Parking/ParkingRename.aspx', NULL),
	(2247, N'ParkingSalesMortgage', N'ParkingSalesMortgage', N'Sales/Parking/ParkingSalesMortgage.aspx', NULL),
	(2248, N'ParkingSignSubscribe', N'ParkingSignSubscribe', N'Sales/Parking/ParkingSignSubscribe.aspx', NULL),
	(2249, N'Parkingspot', N'Parkingspot', N'Sales/Parking/Parkingspot.aspx', N'/Include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../Sales/Parking/Parkingspot.aspx'),
	(2250, N'ParkingSubscribe', N'ParkingSubscribe', N'Sales/Parking/ParkingSubscribe.aspx', NULL),
	(2251, N'ParkingTakeDeal', N'ParkingTakeDeal', N'Sales/Parking/ParkingTakeDeal.aspx', NULL),
	(2252, N'ParkingWithDraw', N'ParkingWithDraw', N'Sales/Parking/ParkingWithDraw.aspx', NULL),
	(2253, N'ProcessDeal', N'ProcessDeal', N'Sales/Parking/ProcessDeal.aspx', NULL),
	(2254, N'ParkingActiveX', N'ParkingActiveX', N'Sales/ParkingActiveX.aspx', NULL),
	(2255, N'PrepareSellRegister', N'PrepareSellRegister', N'Sales/PrepareSellRegister/PrepareSellRegister.aspx', N'/Include/OperatorMain.aspx?sPageCode=PrepareSellRegister&ShowUrl=../Sales/PrepareSellRegister/PrepareSellRegister.aspx'),
	(2256, N'ProcessContractOperate', N'ProcessContractOperate', N'Sales/ProcessContractOperate.aspx', NULL),
	(2257, N'ProcessOperate', N'ProcessOperate', N'Sales/ProcessOperate.aspx', NULL),
	(2258, N'RelieveAgreement', N'RelieveAgreement', N'Sales/RelieveAgreement.aspx', NULL),
	(2259, N'ResideDeal', N'ResideDeal', N'Sales/ResideDeal.aspx', NULL),
	(2260, N'ResidencePaper', N'ResidencePaper', N'Sales/ResidencePaper.aspx', NULL),
	(2261, N'SalesMortgage', N'SalesMortgage', N'Sales/SalesMortgage.aspx', NULL),
	(2262, N'ChangeDiscount', N'ChangeDiscount', N'Sales/SalesSpecial/ChangeDiscount.aspx', NULL),
	(2263, N'HouseCancel', N'HouseCancel', N'Sales/SalesSpecial/HouseCancel.aspx', NULL),
	(2264, N'HouseChange', N'HouseChange', N'Sales/SalesSpecial/HouseChange.aspx', NULL),
	(2265, N'HouseEventHistory', N'HouseEventHistory', N'Sales/SalesSpecial/HouseEventHistory.aspx', NULL),
	(2266, N'HouseEventMain', N'HouseEventMain', N'Sales/SalesSpecial/HouseEventMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=HouseEventMain&ShowUrl=../Sales/SalesSpecial/HouseEventMain.aspx'),
	(2267, N'HouseProcessAdjuest', N'HouseProcessAdjuest', N'Sales/SalesSpecial/HouseProcessAdjuest.aspx', NULL),
	(2268, N'HouseRename', N'HouseRename', N'Sales/SalesSpecial/HouseRename.aspx', NULL),
	(2269, N'HouseWithdraw', N'HouseWithdraw', N'Sales/SalesSpecial/HouseWithdraw.aspx', NULL),
	(2270, N'ParkingEspecial', N'ParkingEspecial', N'Sales/SalesSpecial/ParkingEspecial.aspx', NULL),
	(2271, N'Template', N'Template', N'Sales/SalesSpecial/Template.aspx', NULL),
	(2272, N'SelectHouse', N'SelectHouse', N'Sales/SelectHouse.aspx', NULL),
	(2273, N'SelectParking', N'SelectParking', N'Sales/SelectParking.aspx', NULL),
	(2274, N'SelectparkingMain', N'SelectparkingMain', N'Sales/SelectparkingMain.aspx', NULL),
	(2275, N'SeleCustomer', N'SeleCustomer', N'Sales/SeleCustomer.aspx', NULL),
	(2276, N'SubScribe', N'SubScribe', N'Sales/SubScribe.aspx', NULL),
	(2277, N'TakeDeal', N'TakeDeal', N'Sales/TakeDeal.aspx', NULL),
	(2278, N'TodayTask', N'TodayTask', N'Sales/TodayTask.aspx', N'/Include/OperatorMain.aspx?sPageCode=TodayTask&ShowUrl=../Sales/TodayTask.aspx'),
	(2279, N'UCHouseInfo', N'UCHouseInfo', N'Sales/UCHouseInfo.aspx', NULL),
	(2280, N'VelvaRia', N'VelvaRia', N'Sales/VelvaRia.aspx', N'/Include/OperatorMain.aspx?sPageCode=VelvaRia&ShowUrl=../Sales/VelvaRia.aspx'),
	(2281, N'ControlSelect', N'ControlSelect', N'SalesControl/ControlSelect.aspx', NULL),
	(2282, N'SaleControl', N'SaleControl', N'SalesControl/SaleControl.aspx', N'/Include/OperatorMain.aspx?sPageCode=SaleControl&ShowUrl=../SalesControl/SaleControl.aspx'),
	(2283, N'SaleControlActiveX', N'SaleControlActiveX', N'SalesControl/SaleControlActiveX.aspx', NULL),
	(2284, N'STCustomerAttemper', N'STCustomerAttemper', N'SaleTeam/STCustomerAttemper.aspx', N'/Include/OperatorMain.aspx?sPageCode=STCustomerAttemper&ShowUrl=../SaleTeam/STCustomerAttemper.aspx'),
	(2285, N'STProjectAttemper', N'STProjectAttemper', N'SaleTeam/STProjectAttemper.aspx', N'/Include/OperatorMain.aspx?sPageCode=STProjectAttemper&ShowUrl=../SaleTeam/STProjectAttemper.aspx'),
	(2286, N'STProjectCooperation', N'STProjectCooperation', N'SaleTeam/STProjectCooperation.aspx', N'/Include/OperatorMain.aspx?sPageCode=STProjectCooperation&ShowUrl=../SaleTeam/STProjectCooperation.aspx'),
	(2287, N'STRoleManege', N'STRoleManege', N'SaleTeam/STRoleManege.aspx', N'/Include/OperatorMain.aspx?sPageCode=STRoleManege&ShowUrl=../SaleTeam/STRoleManege.aspx'),
	(2288, N'STScoreBar', N'STScoreBar', N'SaleTeam/STScoreBar.aspx', NULL),
	(2289, N'STScoreManage1', N'STScoreManage1', N'SaleTeam/STScoreManage1.aspx', N'/Include/OperatorMain.aspx?sPageCode=STScoreManage1&ShowUrl=../SaleTeam/STScoreManage1.aspx'),
	(2290, N'CompanyMain', N'CompanyMain', N'StatisticReport/CompanyReport/CompanyMain.aspx', NULL),
	(2291, N'CompanyMonthReport', N'CompanyMonthReport', N'StatisticReport/CompanyReport/CompanyMonthReport.aspx', NULL),
	(2292, N'CompanyReportMain', N'CompanyReportMain', N'StatisticReport/CompanyReport/CompanyReportMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=CompanyReportMain&ShowUrl=../StatisticReport/CompanyReport/CompanyReportMain.aspx'),
	(2293, N'ReportNavigatorMain', N'ReportNavigatorMain', N'StatisticReport/CompanyReport/ReportNavigatorMain.aspx', NULL),
	(2294, N'CustomDesignPerview', N'CustomDesignPerview', N'StatisticReport/CustomerDefineReport/CustomDesignPerview.aspx', NULL),
	(2295, N'CustomDesignReport', N'CustomDesignReport', N'StatisticReport/CustomerDefineReport/CustomDesignReport.aspx', NULL),
	(2296, N'CustomDesignReportOpenModal', N'CustomDesignReportOpenModal', N'StatisticReport/CustomerDefineReport/CustomDesignReportOpenModal.aspx', NULL),
	(2297, N'CustomDesignReportStep1', N'CustomDesignReportStep1', N'StatisticReport/CustomerDefineReport/CustomDesignReportStep1.aspx', NULL),
	(2298, N'CustomDesignReportStep2', N'CustomDesignReportStep2', N'StatisticReport/CustomerDefineReport/CustomDesignReportStep2.aspx', NULL),
	(2299, N'CustomDesignReportStep3', N'CustomDesignReportStep3', N'StatisticReport/CustomerDefineReport/CustomDesignReportStep3.aspx', NULL),
	(2300, N'ReportModuleList', N'ReportModuleList', N'StatisticReport/CustomerDefineReport/ReportModuleList.aspx', N'/Include/OperatorMain.aspx?sPageCode=ReportModuleList&ShowUrl=../StatisticReport/CustomerDefineReport/ReportModuleList.aspx'),
	(2301, N'ReportStep1', N'ReportStep1', N'StatisticReport/CustomerDefineReport/ReportStep1.aspx', NULL),
	(2302, N'ReportStep2', N'ReportStep2', N'StatisticReport/CustomerDefineReport/ReportStep2.aspx', NULL),
	(2303, N'ReportStep3', N'ReportStep3', N'StatisticReport/CustomerDefineReport/ReportStep3.aspx', NULL),
	(2304, N'AreaMarginsItemReport', N'AreaMarginsItemReport', N'StatisticReport/CustomerReport/AreaMarginsItemReport.aspx', NULL),
	(2305, N'ArrivalMortagage', N'ArrivalMortagage', N'StatisticReport/CustomerReport/ArrivalMortagage.aspx', NULL),
	(2306, N'CustomerReportMain', N'CustomerReportMain', N'StatisticReport/CustomerReport/CustomerReportMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=CustomerReportMain&ShowUrl=../StatisticReport/CustomerReport/CustomerReportMain.aspx'),
	(2307, N'FirstPeriodReport', N'FirstPeriodReport', N'StatisticReport/CustomerReport/FirstPeriodReport.aspx', NULL),
	(2308, N'HousePapersReport', N'HousePapersReport', N'StatisticReport/CustomerReport/HousePapersReport.aspx', NULL),
	(2309, N'JoinItemReport', N'JoinItemReport', N'StatisticReport/CustomerReport/JoinItemReport.aspx', NULL),
	(2310, N'MortagageReport', N'MortagageReport', N'StatisticReport/CustomerReport/MortagageReport.aspx', NULL),
	(2311, N'NotarizationReport', N'NotarizationReport', N'StatisticReport/CustomerReport/NotarizationReport.aspx', NULL),
	(2312, N'processMortagageReport', N'processMortagageReport', N'StatisticReport/CustomerReport/processMortagageReport.aspx', NULL),
	(2313, N'PutOneRecordReport', N'PutOneRecordReport', N'StatisticReport/CustomerReport/PutOneRecordReport.aspx', NULL),
	(2314, N'ReportCustomer_Select', N'ReportCustomer_Select', N'StatisticReport/CustomerReport/ReportCustomer_Select.aspx', NULL),
	(2315, N'ReportCustomerAnalyse', N'ReportCustomerAnalyse', N'StatisticReport/CustomerReport/ReportCustomerAnalyse.aspx', NULL),
	(2316, N'ReportCustomerAnalyse_Data', N'ReportCustomerAnalyse_Data', N'StatisticReport/CustomerReport/ReportCustomerAnalyse_Data.aspx', NULL),
	(2317, N'ReportCustomerVisitDetail_Data', N'ReportCustomerVisitDetail_Data', N'StatisticReport/CustomerReport/ReportCustomerVisitDetail_Data.aspx', NULL),
	(2318, N'ReportCustomerVisitDetail_Select', N'ReportCustomerVisitDetail_Select', N'StatisticReport/CustomerReport/ReportCustomerVisitDetail_Select.aspx', NULL),
	(2319, N'ReportFirstPeriodDetail_Data', N'ReportFirstPeriodDetail_Data', N'StatisticReport/CustomerReport/ReportFirstPeriodDetail_Data.aspx', NULL),
	(2320, N'ReportFirstPeriodDetail_Select', N'ReportFirstPeriodDetail_Select', N'StatisticReport/CustomerReport/ReportFirstPeriodDetail_Select.aspx', NULL),
	(2321, N'ReportHouseOwnerDetail_Data', N'ReportHouseOwnerDetail_Data', N'StatisticReport/CustomerReport/ReportHouseOwnerDetail_Data.aspx', NULL),
	(2322, N'ReportHouseOwnerDetail_Select', N'ReportHouseOwnerDetail_Select', N'StatisticReport/CustomerReport/ReportHouseOwnerDetail_Select.aspx', NULL),
	(2323, N'ReportProcessMortagage_Data', N'ReportProcessMortagage_Data', N'StatisticReport/CustomerReport/ReportProcessMortagage_Data.aspx', NULL),
	(2324, N'ReportProcessMortagage_Select', N'ReportProcessMortagage_Select', N'StatisticReport/CustomerReport/ReportProcessMortagage_Select.aspx', NULL),
	(2325, N'RPTCustAddr', N'RPTCustAddr', N'StatisticReport/CustomerReport/RPTCustAddr.aspx', NULL),
	(2326, N'RPTCustomers', N'RPTCustomers', N'StatisticReport/CustomerReport/RPTCustomers.aspx', NULL),
	(2327, N'SignReport', N'SignReport', N'StatisticReport/CustomerReport/SignReport.aspx', NULL),
	(2328, N'SpecialAction', N'SpecialAction', N'StatisticReport/CustomerReport/SpecialAction.aspx', NULL),
	(2329, N'WaitJoinItemReport', N'WaitJoinItemReport', N'StatisticReport/CustomerReport/WaitJoinItemReport.aspx', NULL),
	(2330, N'WaitMortagageReport', N'WaitMortagageReport', N'StatisticReport/CustomerReport/WaitMortagageReport.aspx', NULL),
	(2331, N'WaitSignReport', N'WaitSignReport', N'StatisticReport/CustomerReport/WaitSignReport.aspx', NULL),
	(2332, N'FinanceDailyReport', N'FinanceDailyReport', N'StatisticReport/FinaancesReport/FinanceDailyReport.aspx', NULL),
	(2333, N'FinanceReportMain', N'FinanceReportMain', N'StatisticReport/FinaancesReport/FinanceReportMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=FinanceReportMain&ShowUrl=../StatisticReport/FinaancesReport/FinanceReportMain.aspx'),
	(2334, N'ReportMortagageStat_Data', N'ReportMortagageStat_Data', N'StatisticReport/FinaancesReport/ReportMortagageStat_Data.aspx', NULL),
	(2335, N'ReportMortagageStat_Select', N'ReportMortagageStat_Select', N'StatisticReport/FinaancesReport/ReportMortagageStat_Select.aspx', NULL),
	(2336, N'ReportMortagageStat_SolbeVio_Data', N'ReportMortagageStat_SolbeVio_Data', N'StatisticReport/FinaancesReport/ReportMortagageStat_SolbeVio_Data.aspx', NULL),
	(2337, N'ReportMortagageStat_SolbeVio_Select', N'ReportMortagageStat_SolbeVio_Select', N'StatisticReport/FinaancesReport/ReportMortagageStat_SolbeVio_Select.aspx', NULL),
	(2338, N'ReportMortageDetail_Data', N'ReportMortageDetail_Data', N'StatisticReport/FinaancesReport/ReportMortageDetail_Data.aspx', NULL),
	(2339, N'ReportMortageDetail_Select', N'ReportMortageDetail_Select', N'StatisticReport/FinaancesReport/ReportMortageDetail_Select.aspx', NULL),
	(2340, N'RptMortageDetail', N'RptMortageDetail', N'StatisticReport/FinaancesReport/RptMortageDetail.aspx', NULL),
	(2341, N'RptOweStatistic', N'RptOweStatistic', N'StatisticReport/FinaancesReport/RptOweStatistic.aspx', NULL),
	(2342, N'RptPaymentItem', N'RptPaymentItem', N'StatisticReport/FinaancesReport/RptPaymentItem.aspx', NULL),
	(2343, N'RptReceiptItem', N'RptReceiptItem', N'StatisticReport/FinaancesReport/RptReceiptItem.aspx', NULL),
	(2344, N'RptResidentPaper', N'RptResidentPaper', N'StatisticReport/FinaancesReport/RptResidentPaper.aspx', NULL),
	(2345, N'ReportGroupMain', N'ReportGroupMain', N'StatisticReport/GroupReport/ReportGroupMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=ReportGroupMain&ShowUrl=../StatisticReport/GroupReport/ReportGroupMain.aspx'),
	(2346, N'DocBatchPrint', N'DocBatchPrint', N'StatisticReport/PrintTemplate/DocBatchPrint.aspx', NULL),
	(2347, N'DocPreview', N'DocPreview', N'StatisticReport/PrintTemplate/DocPreview.aspx', NULL),
	(2348, N'DocPrint', N'DocPrint', N'StatisticReport/PrintTemplate/DocPrint.aspx', NULL),
	(2349, N'DocPrintOne', N'DocPrintOne', N'StatisticReport/PrintTemplate/DocPrintOne.aspx', NULL),
	(2350, N'ProjectReportMain', N'ProjectReportMain', N'StatisticReport/ProjectReport/ProjectReportMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=ProjectReportMain&ShowUrl=../StatisticReport/ProjectReport/ProjectReportMain.aspx'),
	(2351, N'ReportNavigatorProjectMain', N'ReportNavigatorProjectMain', N'StatisticReport/ProjectReport/ReportNavigatorProjectMain.aspx', NULL),
	(2352, N'SaleFlowReportMain', N'SaleFlowReportMain', N'StatisticReport/SaleFlowReport/SaleFlowReportMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=SaleFlowReportMain&ShowUrl=../StatisticReport/SaleFlowReport/SaleFlowReportMain.aspx'),
	(2353, N'BankStatistic_Data', N'BankStatistic_Data', N'StatisticReport/SalesReport/BankStatistic_Data.aspx', NULL),
	(2354, N'BankStatistic_Select', N'BankStatistic_Select', N'StatisticReport/SalesReport/BankStatistic_Select.aspx', NULL),
	(2355, N'ContractDetail', N'ContractDetail', N'StatisticReport/SalesReport/ContractDetail.aspx', NULL),
	(2356, N'CustomerpPiorityStat', N'CustomerpPiorityStat', N'StatisticReport/SalesReport/CustomerpPiorityStat.aspx', NULL),
	(2357, N'CustomerVisit', N'CustomerVisit', N'StatisticReport/SalesReport/CustomerVisit.aspx', NULL),
	(2358, N'DailyDetailReport', N'DailyDetailReport', N'StatisticReport/SalesReport/DailyDetailReport.aspx', NULL),
	(2359, N'DailySimpleReport', N'DailySimpleReport', N'StatisticReport/SalesReport/DailySimpleReport.aspx', NULL),
	(2360, N'EmptyHouseDetail_Data', N'EmptyHouseDetail_Data', N'StatisticReport/SalesReport/EmptyHouseDetail_Data.aspx', NULL),
	(2361, N'EmptyHouseDetail_Select', N'EmptyHouseDetail_Select', N'StatisticReport/SalesReport/EmptyHouseDetail_Select.aspx', NULL),
	(2362, N'EnabeldSaleClassStat', N'EnabeldSaleClassStat', N'StatisticReport/SalesReport/EnabeldSaleClassStat.aspx', NULL),
	(2363, N'GroupReport', N'GroupReport', N'StatisticReport/SalesReport/GroupReport.aspx', NULL),
	(2364, N'GroupRPTStatic', N'GroupRPTStatic', N'StatisticReport/SalesReport/GroupRPTStatic.aspx', NULL),
	(2365, N'ReportBalance', N'ReportBalance', N'StatisticReport/SalesReport/ReportBalance.aspx', NULL),
	(2366, N'ReportBigSubscribe_Data', N'ReportBigSubscribe_Data', N'StatisticReport/SalesReport/ReportBigSubscribe_Data.aspx', NULL),
	(2367, N'ReportChartChildrenFrame', N'ReportChartChildrenFrame', N'StatisticReport/SalesReport/ReportChartChildrenFrame.aspx', NULL),
	(2368, N'ReportCustomerAnalyse_ixsafen', N'ReportCustomerAnalyse_ixsafen', N'StatisticReport/SalesReport/ReportCustomerAnalyse_ixsafen.aspx', NULL),
	(2369, N'ReportGroupSale_Data', N'ReportGroupSale_Data', N'StatisticReport/SalesReport/ReportGroupSale_Data.aspx', NULL),
	(2370, N'ReportGroupSale_Select', N'ReportGroupSale_Select', N'StatisticReport/SalesReport/ReportGroupSale_Select.aspx', NULL),
	(2371, N'ReportHouseBackDetail_Data', N'ReportHouseBackDetail_Data', N'StatisticReport/SalesReport/ReportHouseBackDetail_Data.aspx', NULL),
	(2372, N'ReportHouseChanges_Data', N'ReportHouseChanges_Data', N'StatisticReport/SalesReport/ReportHouseChanges_Data.aspx', NULL),
	(2373, N'ReportHouseChanges_Select', N'ReportHouseChanges_Select', N'StatisticReport/SalesReport/ReportHouseChanges_Select.aspx', NULL),
	(2374, N'ReportHousesSaleAnalyse_Data', N'ReportHousesSaleAnalyse_Data', N'StatisticReport/SalesReport/ReportHousesSaleAnalyse_Data.aspx', NULL),
	(2375, N'ReportHousesSaleAnalyse_Select', N'ReportHousesSaleAnalyse_Select', N'StatisticReport/SalesReport/ReportHousesSaleAnalyse_Select.aspx', NULL),
	(2376, N'ReportMoneyToReceive', N'ReportMoneyToReceive', N'StatisticReport/SalesReport/ReportMoneyToReceive.aspx', NULL),
	(2377, N'ReportPaymentDetail_Data', N'ReportPaymentDetail_Data', N'StatisticReport/SalesReport/ReportPaymentDetail_Data.aspx', NULL),
	(2378, N'ReportPaymentDetail_Select', N'ReportPaymentDetail_Select', N'StatisticReport/SalesReport/ReportPaymentDetail_Select.aspx', NULL),
	(2379, N'ReportProjectSaleInstance_Data', N'ReportProjectSaleInstance_Data', N'StatisticReport/SalesReport/ReportProjectSaleInstance_Data.aspx', NULL),
	(2380, N'ReportProjectSaleInstance_Select', N'ReportProjectSaleInstance_Select', N'StatisticReport/SalesReport/ReportProjectSaleInstance_Select.aspx', NULL),
	(2381, N'ReportSale', N'ReportSale', N'StatisticReport/SalesReport/ReportSale.aspx', NULL),
	(2382, N'ReportSale_Data', N'ReportSale_Data', N'StatisticReport/SalesReport/ReportSale_Data.aspx', NULL),
	(2383, N'ReportSale_Select', N'ReportSale_Select', N'StatisticReport/SalesReport/ReportSale_Select.aspx', NULL),
	(2384, N'ReportSaleAnalyse_Select', N'ReportSaleAnalyse_Select', N'StatisticReport/SalesReport/ReportSaleAnalyse_Select.aspx', NULL),
	(2385, N'ReportSaleDirectionForCompany_Data', N'ReportSaleDirectionForCompany_Data', N'StatisticReport/SalesReport/ReportSaleDirectionForCompany_Data.aspx', NULL),
	(2386, N'ReportSaleDirectionForCompany_Select', N'ReportSaleDirectionForCompany_Select', N'StatisticReport/SalesReport/ReportSaleDirectionForCompany_Select.aspx', NULL),
	(2387, N'ReportSaleForCompany_Data', N'ReportSaleForCompany_Data', N'StatisticReport/SalesReport/ReportSaleForCompany_Data.aspx', NULL),
	(2388, N'ReportSaleForCompany_Select', N'ReportSaleForCompany_Select', N'StatisticReport/SalesReport/ReportSaleForCompany_Select.aspx', NULL),
	(2390, N'ReportSaleInstanceForDay_Data', N'ReportSaleInstanceForDay_Data', N'StatisticReport/SalesReport/ReportSaleInstanceForDay_Data.aspx', NULL),
	(2391, N'ReportSaleInstanceForDay_Select', N'ReportSaleInstanceForDay_Select', N'StatisticReport/SalesReport/ReportSaleInstanceForDay_Select.aspx', NULL),
	(2392, N'ReportSaleJob_Data', N'ReportSaleJob_Data', N'StatisticReport/SalesReport/ReportSaleJob_Data.aspx', NULL),
	(2393, N'ReportSaleJob_Select', N'ReportSaleJob_Select', N'StatisticReport/SalesReport/ReportSaleJob_Select.aspx', NULL),
	(2394, N'ReportSaleStat_ixsaFen_Data', N'ReportSaleStat_ixsaFen_Data', N'StatisticReport/SalesReport/ReportSaleStat_ixsaFen_Data.aspx', NULL),
	(2395, N'ReportSaleStat_ixsaFen_Select', N'ReportSaleStat_ixsaFen_Select', N'StatisticReport/SalesReport/ReportSaleStat_ixsaFen_Select.aspx', NULL),
	(2396, N'ReportSaleTotalForCompany_Data', N'ReportSaleTotalForCompany_Data', N'StatisticReport/SalesReport/ReportSaleTotalForCompany_Data.aspx', NULL),
	(2397, N'ReportSaleTotalForCompany_Select', N'ReportSaleTotalForCompany_Select', N'StatisticReport/SalesReport/ReportSaleTotalForCompany_Select.aspx', NULL),
	(2398, N'ReportSignContract_Data', N'ReportSignContract_Data', N'StatisticReport/SalesReport/ReportSignContract_Data.aspx', NULL),
	(2399, N'ReportSubscribe_Data', N'ReportSubscribe_Data', N'StatisticReport/SalesReport/ReportSubscribe_Data.aspx', NULL),
	(2400, N'ReportSubscribe_Select', N'ReportSubscribe_Select', N'StatisticReport/SalesReport/ReportSubscribe_Select.aspx', NULL),
	(2401, N'RPT_contractstat', N'RPT_contractstat', N'StatisticReport/SalesReport/RPT_contractstat.aspx', NULL),
	(2402, N'RPT_CustAddr', N'RPT_CustAddr', N'StatisticReport/SalesReport/RPT_CustAddr.aspx', NULL),
	(2403, N'RPTBackAndChangeHouseItem', N'RPTBackAndChangeHouseItem', N'StatisticReport/SalesReport/RPTBackAndChangeHouseItem.aspx', NULL),
	(2404, N'RPTBuildingSaleStat', N'RPTBuildingSaleStat', N'StatisticReport/SalesReport/RPTBuildingSaleStat.aspx', NULL),
	(2405, N'RPTContracts', N'RPTContracts', N'StatisticReport/SalesReport/RPTContracts.aspx', NULL),
	(2406, N'RPTContractsItem', N'RPTContractsItem', N'StatisticReport/SalesReport/RPTContractsItem.aspx', NULL),
	(2407, N'RPTCustAddrSelCust', N'RPTCustAddrSelCust', N'StatisticReport/SalesReport/RPTCustAddrSelCust.aspx', NULL),
	(2408, N'RPTCustomersStat', N'RPTCustomersStat', N'StatisticReport/SalesReport/RPTCustomersStat.aspx', NULL),
	(2409, N'RPTFormalDealBack', N'RPTFormalDealBack', N'StatisticReport/SalesReport/RPTFormalDealBack.aspx', NULL),
	(2410, N'RPTFormalDealItem', N'RPTFormalDealItem', N'StatisticReport/SalesReport/RPTFormalDealItem.aspx', NULL),
	(2411, N'RPTHouseLock', N'RPTHouseLock', N'StatisticReport/SalesReport/RPTHouseLock.aspx', NULL),
	(2412, N'RPTMortagageStat', N'RPTMortagageStat', N'StatisticReport/SalesReport/RPTMortagageStat.aspx', NULL),
	(2413, N'RPTMortagageStatSet', N'RPTMortagageStatSet', N'StatisticReport/SalesReport/RPTMortagageStatSet.aspx', NULL),
	(2414, N'RPTProjectStat', N'RPTProjectStat', N'StatisticReport/SalesReport/RPTProjectStat.aspx', NULL),
	(2415, N'RPTSalePrivilege', N'RPTSalePrivilege', N'StatisticReport/SalesReport/RPTSalePrivilege.aspx', NULL),
	(2416, N'RPTSalesDetail', N'RPTSalesDetail', N'StatisticReport/SalesReport/RPTSalesDetail.aspx', NULL),
	(2417, N'RPTTeleAndVisit', N'RPTTeleAndVisit', N'StatisticReport/SalesReport/RPTTeleAndVisit.aspx', NULL),
	(2418, N'RPTTemporaryDealBack', N'RPTTemporaryDealBack', N'StatisticReport/SalesReport/RPTTemporaryDealBack.aspx', NULL),
	(2419, N'RPTTemporaryDealItem', N'RPTTemporaryDealItem', N'StatisticReport/SalesReport/RPTTemporaryDealItem.aspx', NULL),
	(2420, N'SaledClassStat', N'SaledClassStat', N'StatisticReport/SalesReport/SaledClassStat.aspx', NULL),
	(2421, N'SalesDailyReport', N'SalesDailyReport', N'StatisticReport/SalesReport/SalesDailyReport.aspx', NULL),
	(2422, N'SalesReportMain', N'SalesReportMain', N'StatisticReport/SalesReport/SalesReportMain.aspx', N'/Include/OperatorMain.aspx?sPageCode=SalesReportMain&ShowUrl=../StatisticReport/SalesReport/SalesReportMain.aspx'),
	(2423, N'SalesStaticDailyReport', N'SalesStaticDailyReport', N'StatisticReport/SalesReport/SalesStaticDailyReport.aspx', NULL),
	(2424, N'SalesTotalReport', N'SalesTotalReport', N'StatisticReport/SalesReport/SalesTotalReport.aspx', NULL),
	(2425, N'SignReturnReport', N'SignReturnReport', N'StatisticReport/SalesReport/SignReturnReport.aspx', NULL),
	(2426, N'StockTotal', N'StockTotal', N'StatisticReport/SalesReport/StockTotal.aspx', NULL),
	(2427, N'StockTotal2', N'StockTotal2', N'StatisticReport/SalesReport/StockTotal2.aspx', NULL),
	(2428, N'MenuModify', N'MenuModify', N'SystemAdministrate/MenuModify.aspx', NULL),
	(2429, N'MenuSetting', N'MenuSetting', N'SystemAdministrate/MenuSetting.aspx', N'/Include/OperatorMain.aspx?sPageCode=MenuSetting&ShowUrl=../SystemAdministrate/MenuSetting.aspx'),
	(2430, N'RightManage', N'RightManage', N'SystemAdministrate/RightManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=RightManage&ShowUrl=../SystemAdministrate/RightManage.aspx'),
	(2431, N'RightModify', N'RightModify', N'SystemAdministrate/RightModify.aspx', NULL),
	(2432, N'Role2User', N'Role2User', N'SystemAdministrate/Role2User.aspx', N'/Include/OperatorMain.aspx?sPageCode=Role2User&ShowUrl=../SystemAdministrate/Role2User.aspx'),
	(2433, N'RoleManage', N'RoleManage', N'SystemAdministrate/RoleManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=RoleManage&ShowUrl=../SystemAdministrate/RoleManage.aspx'),
	(2434, N'UserManage', N'UserManage', N'SystemAdministrate/UserManage.aspx', N'/Include/OperatorMain.aspx?sPageCode=UserManage&ShowUrl=../SystemAdministrate/UserManage.aspx');
SET IDENTITY_INSERT SystemOperate OFF;
GO

-- A first-level menu has parent 0 (the menu and right settings build their trees from parent 0).
INSERT INTO MenuDictionary (nMenuID, sMenuName, nSystemOperateID, nModuleID, nMenuOrder, nMenuLevel, nParentMenuID, nRootID, nMenuStatus) VALUES
	(1, N'我的主页', 2137, 1, 1, 1, 0, 1, 1),
	(2, N'项目设置', 2183, 1, 2, 1, 0, 2, 1),
	(3, N'客户管理', 2016, 1, 3, 1, 0, 3, 1),
	(4, N'销售管理', 2280, 1, 4, 1, 0, 4, 1),
	(5, N'销售团队', 2287, 1, 5, 1, 0, 5, 1),
	(6, N'租赁管理', 2084, 1, 6, 1, 0, 6, 1),
	(7, N'会员俱乐部', 2002, 1, 7, 1, 0, 7, 1),
	(8, N'财务管理', 2050, 1, 8, 1, 0, 8, 1),
	(9, N'营销管理', 2112, 1, 9, 1, 0, 9, 1),
	(10, N'信息管理', 2130, 1, 10, 1, 0, 10, 1),
	(11, N'统计报表', 2422, 1, 11, 1, 0, 11, 1),
	(12, N'系统管理', 2434, 1, 12, 1, 0, 12, 1),
	(101, N'我的情况', 2137, 1, 1, 2, 1, 1, 1),
	(102, N'销售主页', 2144, 1, 2, 2, 1, 1, 1),
	(103, N'销售经理主页', 2145, 1, 3, 2, 1, 1, 1),
	(104, N'销控主页', 2143, 1, 4, 2, 1, 1, 1),
	(105, N'销售负责人主页', 2142, 1, 5, 2, 1, 1, 1),
	(201, N'项目', 2183, 1, 1, 2, 2, 2, 1),
	(202, N'区域', 2184, 1, 2, 2, 2, 2, 1),
	(203, N'楼栋', 2178, 1, 3, 2, 2, 2, 1),
	(204, N'房间', 2179, 1, 4, 2, 2, 2, 1),
	(205, N'房间生成', 2079, 1, 5, 2, 2, 2, 1),
	(206, N'车位', 2181, 1, 6, 2, 2, 2, 1),
	(207, N'车位生成', 2180, 1, 7, 2, 2, 2, 1),
	(208, N'期数', 2182, 1, 8, 2, 2, 2, 1),
	(209, N'批量录入', 2176, 1, 9, 2, 2, 2, 1),
	(210, N'批量删除', 2174, 1, 10, 2, 2, 2, 1),
	(211, N'装修模板', 2173, 1, 11, 2, 2, 2, 1),
	(212, N'付款方式', 2186, 1, 12, 2, 2, 2, 1),
	(213, N'参数设置', 2166, 1, 13, 2, 2, 2, 1),
	(301, N'客户资料', 2016, 1, 1, 2, 3, 3, 1),
	(302, N'客户分析', 2009, 1, 2, 2, 3, 3, 1),
	(303, N'商机组', 2153, 1, 3, 2, 3, 3, 1),
	(304, N'商机', 2156, 1, 4, 2, 3, 3, 1),
	(305, N'商机阶段', 2158, 1, 5, 2, 3, 3, 1),
	(306, N'行动过程', 2148, 1, 6, 2, 3, 3, 1),
	(307, N'客户评估', 2150, 1, 7, 2, 3, 3, 1),
	(401, N'房间销售', 2280, 1, 1, 2, 4, 4, 1),
	(402, N'车位销售', 2249, 1, 2, 2, 4, 4, 1),
	(403, N'优先权', 2223, 1, 3, 2, 4, 4, 1),
	(404, N'优先权到期', 2222, 1, 4, 2, 4, 4, 1),
	(405, N'预售登记', 2255, 1, 5, 2, 4, 4, 1),
	(406, N'今日任务', 2278, 1, 6, 2, 4, 4, 1),
	(407, N'房间事件', 2266, 1, 7, 2, 4, 4, 1),
	(408, N'面积补差', 2203, 1, 8, 2, 4, 4, 1),
	(409, N'批量入住', 2207, 1, 9, 2, 4, 4, 1),
	(410, N'批量担保', 2206, 1, 10, 2, 4, 4, 1),
	(411, N'代收款', 2204, 1, 11, 2, 4, 4, 1),
	(412, N'生成代收款', 2205, 1, 12, 2, 4, 4, 1),
	(413, N'批量打印', 2208, 1, 13, 2, 4, 4, 1),
	(414, N'销控', 2282, 1, 14, 2, 4, 4, 1),
	(501, N'团队角色', 2287, 1, 1, 2, 5, 5, 1),
	(502, N'项目调度', 2285, 1, 2, 2, 5, 5, 1),
	(503, N'项目协作', 2286, 1, 3, 2, 5, 5, 1),
	(504, N'客户调度', 2284, 1, 4, 2, 5, 5, 1),
	(505, N'积分', 2289, 1, 5, 2, 5, 5, 1),
	(601, N'房间租赁', 2084, 1, 1, 2, 6, 6, 1),
	(701, N'俱乐部活动', 2002, 1, 1, 2, 7, 7, 1),
	(702, N'会员查询', 2004, 1, 2, 2, 7, 7, 1),
	(703, N'俱乐部基金', 2003, 1, 3, 2, 7, 7, 1),
	(801, N'收款', 2050, 1, 1, 2, 8, 8, 1),
	(802, N'收据本', 2054, 1, 2, 2, 8, 8, 1),
	(803, N'收据核对', 2055, 1, 3, 2, 8, 8, 1),
	(804, N'收据查询', 2059, 1, 4, 2, 8, 8, 1),
	(805, N'收据换发票', 2058, 1, 5, 2, 8, 8, 1),
	(806, N'发票本', 2045, 1, 6, 2, 8, 8, 1),
	(807, N'发票', 2046, 1, 7, 2, 8, 8, 1),
	(808, N'按揭批量', 2047, 1, 8, 2, 8, 8, 1),
	(809, N'结算', 2039, 1, 9, 2, 8, 8, 1),
	(810, N'凭证', 2040, 1, 10, 2, 8, 8, 1),
	(811, N'提成', 2061, 1, 11, 2, 8, 8, 1),
	(812, N'财务接口', 2042, 1, 12, 2, 8, 8, 1),
	(813, N'财务设置', 2070, 1, 13, 2, 8, 8, 1),
	(814, N'帐套', 2064, 1, 14, 2, 8, 8, 1),
	(815, N'帐套分配', 2063, 1, 15, 2, 8, 8, 1),
	(816, N'会计科目', 2062, 1, 16, 2, 8, 8, 1),
	(817, N'科目项目', 2065, 1, 17, 2, 8, 8, 1),
	(818, N'银行帐号', 2066, 1, 18, 2, 8, 8, 1),
	(819, N'银行', 2067, 1, 19, 2, 8, 8, 1),
	(820, N'币种', 2069, 1, 20, 2, 8, 8, 1),
	(821, N'凭证类型', 2068, 1, 21, 2, 8, 8, 1),
	(822, N'款项类型', 2073, 1, 22, 2, 8, 8, 1),
	(823, N'款项科目', 2071, 1, 23, 2, 8, 8, 1),
	(824, N'付款设置', 2075, 1, 24, 2, 8, 8, 1),
	(825, N'收款科目', 2074, 1, 25, 2, 8, 8, 1),
	(826, N'提成设置', 2076, 1, 26, 2, 8, 8, 1),
	(901, N'营销活动', 2112, 1, 1, 2, 9, 9, 1),
	(902, N'问卷', 2128, 1, 2, 2, 9, 9, 1),
	(903, N'定价', 2123, 1, 3, 2, 9, 9, 1),
	(904, N'调价', 2118, 1, 4, 2, 9, 9, 1),
	(905, N'价格变更', 2121, 1, 5, 2, 9, 9, 1),
	(906, N'折扣', 2113, 1, 6, 2, 9, 9, 1),
	(907, N'竞争楼盘', 2107, 1, 7, 2, 9, 9, 1),
	(1001, N'发送短信', 2130, 1, 1, 2, 10, 10, 1),
	(1002, N'待发短信', 2133, 1, 2, 2, 10, 10, 1),
	(1003, N'已发短信', 2132, 1, 3, 2, 10, 10, 1),
	(1004, N'打印模板', 2170, 1, 4, 2, 10, 10, 1),
	(1101, N'销售报表', 2422, 1, 1, 2, 11, 11, 1),
	(1102, N'客户报表', 2306, 1, 2, 2, 11, 11, 1),
	(1103, N'财务报表', 2333, 1, 3, 2, 11, 11, 1),
	(1104, N'集团报表', 2345, 1, 4, 2, 11, 11, 1),
	(1105, N'公司报表', 2292, 1, 5, 2, 11, 11, 1),
	(1106, N'项目报表', 2350, 1, 6, 2, 11, 11, 1),
	(1107, N'销售流程报表', 2352, 1, 7, 2, 11, 11, 1),
	(1108, N'自定义报表', 2300, 1, 8, 2, 11, 11, 1),
	(1109, N'销售分析', 2199, 1, 9, 2, 11, 11, 1),
	(1201, N'用户', 2434, 1, 1, 2, 12, 12, 1),
	(1202, N'角色', 2433, 1, 2, 2, 12, 12, 1),
	(1203, N'角色用户', 2432, 1, 3, 2, 12, 12, 1),
	(1204, N'权限', 2430, 1, 4, 2, 12, 12, 1),
	(1205, N'菜单', 2429, 1, 5, 2, 12, 12, 1);
GO

-- The operations a page checks by name beside its own right: the sale flow's link to the subscription
-- (flowcontrol: page FlowControl, operation LnkTemp).
SET IDENTITY_INSERT SystemOperate ON;
INSERT INTO SystemOperate (nSystemOperateID, sOperatePageCode, sSystemOperateCode, sSystemOperateName)
	VALUES (3001, N'FlowControl', N'LnkTemp', N'flowcontrol: 认购');
SET IDENTITY_INSERT SystemOperate OFF;
GO

-- A page's tabs are operations of that page: the rights screen offers them with it (RightModify lists the operations
-- of its page code). The main frame (Include/OperatorMain.aspx), which opens every menu entry, is no operation.
-- So are the tabs, frames, links and redirects of each other menu page's screens (the report menus' reports of
-- SystemReport and their data pages, the house and parking pickers' frames by the mode their caller gives), where no
-- other menu page reaches them; a page that several menu pages reach (e.g. the sale flow's flowcontrol, opened from
-- VelvaRia and SaleControl, and the pages it leads to) keeps its own code.
UPDATE SystemOperate SET sOperatePageCode = N'CustomerInfo' WHERE sSystemOperateCode IN (N'frmCustomerData', N'CustomerPersonData',
	N'CustomerCompanyData', N'CustomerEvent', N'CustomerIntentHouse', N'CustomerRelation', N'CustomerFamily', N'customerCognition',
	N'CustomerProfession', N'CustomerPurchase', N'CustomerPurchaseQuestion', N'CustomerHistory', N'CustomerOpportunityInfo',
	N'CustomerConnection', N'CustomerAction', N'CustomerAnalysisQuery', N'NewPersonCustomer', N'NewPersonCustomerRelation',
	N'NewCompanyCustomer', N'NewCompanyCustomerIntent', N'UpdatePersonCustomer', N'CompanyIncorporator', N'CompanyStructure',
	N'NewCompanyCustomerRelation', N'SelectIntentHouse', N'CustomerPurchaseQuestionForUpdate');
UPDATE SystemOperate SET sOperatePageCode = N'FinanceInterface' WHERE sSystemOperateCode IN (N'NewVoucher');
UPDATE SystemOperate SET sOperatePageCode = N'HouseRentExplorer' WHERE sSystemOperateCode IN (N'ChangeRent',
	N'EntrustManage', N'HandBackRent', N'HouseRentEventHistory', N'HouseRentFlowControl',
	N'HouseRentFlowControlRelationCustomer', N'HouseRentPaymentOperate', N'HouseRentReceipt', N'InformOccupy',
	N'PreConcert', N'RentAdjustExpense', N'RentBackHouse', N'RentHouseInfo', N'RentSubscribe');
UPDATE SystemOperate SET sOperatePageCode = N'CompetitorBuildingMain' WHERE sSystemOperateCode IN (N'Competitor_Around',
	N'Competitor_Equipment', N'Competitor_Extend', N'Competitor_Fitment', N'Competitor_HouseTypeAnalysys',
	N'Competitor_New', N'Competitor_ProjectBase', N'Competitor_ProjectWhole', N'Competitor_Sale');
UPDATE SystemOperate SET sOperatePageCode = N'MarketingGeneralDiscount' WHERE sSystemOperateCode IN
	(N'MarketingIdentityDiscount', N'MarketingRoomDiscount', N'MarketingSalesActDiscount', N'MarketingSaveRoomEntity');
UPDATE SystemOperate SET sOperatePageCode = N'PriceChange' WHERE sSystemOperateCode IN (N'FrameViewHouse',
	N'PriceChangeRecord');
UPDATE SystemOperate SET sOperatePageCode = N'PriceManage' WHERE sSystemOperateCode IN (N'PriceCalculation',
	N'PriceManangeBottom', N'PriceManangeMain');
UPDATE SystemOperate SET sOperatePageCode = N'QuestionnaireManage' WHERE sSystemOperateCode IN (N'QuestionnaireCreate');
UPDATE SystemOperate SET sOperatePageCode = N'SendMessageMain' WHERE sSystemOperateCode IN (N'SendMessage',
	N'SendMessageS2C');
UPDATE SystemOperate SET sOperatePageCode = N'MyInstance' WHERE sSystemOperateCode IN (N'AwokeSetting', N'MacketActive',
	N'MyTask');
UPDATE SystemOperate SET sOperatePageCode = N'OpportunityGroup' WHERE sSystemOperateCode IN (N'GroupBar',
	N'OpportunityGroupManage', N'OpportunityGroupPress', N'OpportunityO2C');
UPDATE SystemOperate SET sOperatePageCode = N'OpportunityPhasesManage' WHERE sSystemOperateCode IN
	(N'OpportunityActionManage');
UPDATE SystemOperate SET sOperatePageCode = N'ParameterVindicate' WHERE sSystemOperateCode IN (N'ClubManageParameter',
	N'CustomerInfoParameter', N'FinanceManageParameter', N'FitmentManageParameter', N'HouseResourceParameter',
	N'MarketingManageParameter', N'saleFlowParameter');
UPDATE SystemOperate SET sOperatePageCode = N'DocumentList' WHERE sSystemOperateCode IN (N'DocumentSet');
UPDATE SystemOperate SET sOperatePageCode = N'BatchDataDelete' WHERE sSystemOperateCode IN (N'BatchDataDeleteMain');
UPDATE SystemOperate SET sOperatePageCode = N'BatchDataInput' WHERE sSystemOperateCode IN (N'BatchDataInputMain');
UPDATE SystemOperate SET sOperatePageCode = N'PaymentTemplate' WHERE sSystemOperateCode IN (N'PaymentListTemplate');
UPDATE SystemOperate SET sOperatePageCode = N'SaleAnalyze' WHERE sSystemOperateCode IN (N'DrawCurve2',
	N'DrawSalseCurve', N'DrawSalseCurve3');
UPDATE SystemOperate SET sOperatePageCode = N'BatchWordDocPrint' WHERE sSystemOperateCode IN (N'DocBatchPrint');
UPDATE SystemOperate SET sOperatePageCode = N'Parkingspot' WHERE sSystemOperateCode IN (N'ColorDetail');
UPDATE SystemOperate SET sOperatePageCode = N'VelvaRia' WHERE sSystemOperateCode IN (N'SeleCustomer');
UPDATE SystemOperate SET sOperatePageCode = N'STScoreManage1' WHERE sSystemOperateCode IN (N'STScoreBar');
UPDATE SystemOperate SET sOperatePageCode = N'CompanyReportMain' WHERE sSystemOperateCode IN (N'CompanyMonthReport',
	N'ReportSaleDirectionForCompany_Data', N'ReportSaleDirectionForCompany_Select', N'ReportSaleForCompany_Data',
	N'ReportSaleForCompany_Select', N'ReportSaleTotalForCompany_Data', N'ReportSaleTotalForCompany_Select');
UPDATE SystemOperate SET sOperatePageCode = N'ReportModuleList' WHERE sSystemOperateCode IN (N'CustomDesignReport',
	N'ReportStep1', N'ReportStep2', N'ReportStep3');
UPDATE SystemOperate SET sOperatePageCode = N'CustomerReportMain' WHERE sSystemOperateCode IN (N'AreaMarginsItemReport',
	N'ArrivalMortagage', N'FirstPeriodReport', N'HousePapersReport', N'JoinItemReport', N'MortagageReport',
	N'NotarizationReport', N'PutOneRecordReport', N'RPTCustomers', N'ReportCustomerVisitDetail_Data',
	N'ReportCustomerVisitDetail_Select', N'ReportCustomer_Select', N'ReportFirstPeriodDetail_Data',
	N'ReportFirstPeriodDetail_Select', N'ReportHouseOwnerDetail_Data', N'ReportHouseOwnerDetail_Select',
	N'ReportProcessMortagage_Data', N'ReportProcessMortagage_Select', N'SignReport', N'SpecialAction',
	N'WaitJoinItemReport', N'WaitMortagageReport', N'WaitSignReport', N'processMortagageReport');
UPDATE SystemOperate SET sOperatePageCode = N'FinanceReportMain' WHERE sSystemOperateCode IN (N'FinanceDailyReport',
	N'ReportMortagageStat_Data', N'ReportMortagageStat_Select', N'ReportMortagageStat_SolbeVio_Data',
	N'ReportMortagageStat_SolbeVio_Select', N'ReportMortageDetail_Data', N'ReportMortageDetail_Select',
	N'RptMortageDetail', N'RptOweStatistic', N'RptPaymentItem', N'RptReceiptItem', N'RptResidentPaper');
UPDATE SystemOperate SET sOperatePageCode = N'ReportGroupMain' WHERE sSystemOperateCode IN (N'ReportNavigatorMain',
	N'ReportNavigatorProjectMain');
UPDATE SystemOperate SET sOperatePageCode = N'SalesReportMain' WHERE sSystemOperateCode IN (N'BankStatistic_Data',
	N'BankStatistic_Select', N'ContractDetail', N'CustomerVisit', N'CustomerpPiorityStat', N'DailyDetailReport',
	N'DailySimpleReport', N'EmptyHouseDetail_Data', N'EmptyHouseDetail_Select', N'EnabeldSaleClassStat', N'GroupRPTStatic',
	N'RPTBackAndChangeHouseItem', N'RPTBuildingSaleStat', N'RPTContracts', N'RPTContractsItem', N'RPTCustomersStat',
	N'RPTFormalDealBack', N'RPTFormalDealItem', N'RPTHouseLock', N'RPTProjectStat', N'RPTSalePrivilege', N'RPTSalesDetail',
	N'RPTTeleAndVisit', N'RPTTemporaryDealBack', N'RPTTemporaryDealItem', N'RPT_CustAddr', N'RPT_contractstat',
	N'ReportBalance', N'ReportGroupSale_Data', N'ReportGroupSale_Select', N'ReportHouseChanges_Data',
	N'ReportHouseChanges_Select', N'ReportHousesSaleAnalyse_Data', N'ReportHousesSaleAnalyse_Select',
	N'ReportMoneyToReceive', N'ReportPaymentDetail_Data', N'ReportPaymentDetail_Select', N'ReportProjectSaleInstance_Data',
	N'ReportProjectSaleInstance_Select', N'ReportSaleAnalyse_Select', N'ReportSaleInstanceForDay_Data',
	N'ReportSaleInstanceForDay_Select', N'ReportSaleJob_Data', N'ReportSaleJob_Select', N'ReportSaleStat_ixsaFen_Data',
	N'ReportSaleStat_ixsaFen_Select', N'ReportSale_Select', N'SaledClassStat', N'SalesDailyReport',
	N'SalesStaticDailyReport', N'SalesTotalReport', N'StockTotal', N'StockTotal2');
UPDATE SystemOperate SET sOperatePageCode = N'MenuSetting' WHERE sSystemOperateCode IN (N'MenuModify');
UPDATE SystemOperate SET sOperatePageCode = N'RightManage' WHERE sSystemOperateCode IN (N'RightModify');
GO

-- The administrator's role holds every operation.
INSERT INTO Role2SystemOperate (nRoleID, nSystemOperateID) SELECT 1, nSystemOperateID FROM SystemOperate;
GO

-- The navigation of the pages that build their left menu from it (MyInstance: the children of 1 are the task
-- reminders, 11-13 opening MyTask with TaskType 1, 3, 2; SendMessageMain: 24 is the list it opens first).
SET IDENTITY_INSERT Navigation ON;
INSERT INTO Navigation (nNavigationID, sPageName, sNavigationName, nParentNavigationID, sNavigationPage) VALUES
	(1, N'MyInstance.aspx', N'任务提醒', 0, NULL),
	(11, N'MyInstance.aspx', N'临时任务', 1, N'MyTask.aspx'),
	(12, N'MyInstance.aspx', N'VIP客户回访', 1, N'MyTask.aspx'),
	(13, N'MyInstance.aspx', N'普通客户恢复', 1, N'MyTask.aspx'),
	(14, N'MyInstance.aspx', N'营销活动', 1, N'MacketActive.aspx'),
	(15, N'MyInstance.aspx', N'提醒设置', 1, N'AwokeSetting.aspx'),
	(2, N'SendMessageMain.aspx', N'短信管理', 0, NULL),
	(21, N'SendMessageMain.aspx', N'发送短信', 2, N'SendMessage.aspx'),
	(22, N'SendMessageMain.aspx', N'客户短信', 2, N'SendMessageS2C.aspx'),
	(23, N'SendMessageMain.aspx', N'已发短信', 2, N'SucceedMessage.aspx'),
	(24, N'SendMessageMain.aspx', N'待发短信', 2, N'WaitMessage.aspx');
SET IDENTITY_INSERT Navigation OFF;
GO

-- The allotment types of the account sets, by the number the financial pages switch on (1 the company, 2 a project,
-- 3 a region, 4 a period, 5 a building: the entity an account set, its subjects and items are allotted to).
INSERT INTO RunTimeParameter (sParameterName, sParameterNameCHN, nID, sParameterValue, sParameterCaption) VALUES
	(N'AllotTypeID', N'核算类型', 1, N'公司', N'公司'),
	(N'AllotTypeID', N'核算类型', 2, N'项目', N'项目'),
	(N'AllotTypeID', N'核算类型', 3, N'区域', N'区域'),
	(N'AllotTypeID', N'核算类型', 4, N'期', N'期'),
	(N'AllotTypeID', N'核算类型', 5, N'楼栋', N'楼栋');
GO

-- The product types the verification codes are set for, by the number VerificationSetting switches on (-1 all of them,
-- 1 houses, 2 parkings, 3 fitments).
INSERT INTO RunTimeParameter (sParameterName, sParameterNameCHN, nID, sParameterValue, sParameterCaption) VALUES
	(N'ProductType', N'产品类型', -1, N'集合', N'集合'),
	(N'ProductType', N'产品类型', 1, N'房屋', N'房屋'),
	(N'ProductType', N'产品类型', 2, N'车位', N'车位'),
	(N'ProductType', N'产品类型', 3, N'装修', N'装修');
GO

-- The states of a payment the receipt check names by number (nHistoryStatus: 1 the payment counts, 0 it was undone).
INSERT INTO RunTimeParameter (sParameterName, sParameterNameCHN, nID, sParameterValue, sParameterCaption) VALUES
	(N'HistoryStatus', N'交款状态', 0, N'历史', N'历史'),
	(N'HistoryStatus', N'交款状态', 1, N'有效', N'有效');
GO

-- The statistic points of the sale reports: the sale operation whose step, once done, counts a house as sold (the
-- operations above that a payment template can hold).
INSERT INTO RunTimeParameter (sParameterName, sParameterNameCHN, nID, sParameterValue, sParameterCaption) VALUES
	(N'StatisticPoint', N'统计点', 3, N'认购', N'认购'),
	(N'StatisticPoint', N'统计点', 5, N'合同生成', N'合同生成'),
	(N'StatisticPoint', N'统计点', 6, N'合同签署', N'合同签署'),
	(N'StatisticPoint', N'统计点', 7, N'合同草签', N'合同草签');
GO

-- The report menus (SystemReport): each group's page (销售报表 SalesReportMain, 客户事务报表 CustomerReportMain, 财务报表
-- FinanceReportMain, 分公司报表 CompanyReportMain) lists the reports of its group, by nID, under the title the report's code
-- gives it (its title label, the title it exports, the title of the *_Data page a *_Select page opens, or the name its code
-- comments give it), without the project, period or level the page puts in front of it or into it; a page whose code names
-- no title reads what the page shows (its columns, the figures it queries). A report is a page of the group's folder that no other page opens (the *_Select pages
-- open their *_Data pages).
INSERT INTO SystemReport (nID, sReportName, sPageURL, sGroupName) VALUES
	(1, N'回款统计表', N'SalesReport/BankStatistic_Select.aspx', N'销售报表'),
	(2, N'月度合同明细表', N'SalesReport/ContractDetail.aspx', N'销售报表'),
	(3, N'客户来访统计', N'SalesReport/CustomerVisit.aspx', N'销售报表'),
	(4, N'客户优先级统计', N'SalesReport/CustomerpPiorityStat.aspx', N'销售报表'),
	(5, N'日销售明细表', N'SalesReport/DailyDetailReport.aspx', N'销售报表'),
	(6, N'日销售简表', N'SalesReport/DailySimpleReport.aspx', N'销售报表'),
	(7, N'空置房间明细表', N'SalesReport/EmptyHouseDetail_Select.aspx', N'销售报表'),
	(8, N'可售分类统计', N'SalesReport/EnabeldSaleClassStat.aspx', N'销售报表'),
	(9, N'集团销售汇总表', N'SalesReport/GroupRPTStatic.aspx', N'销售报表'),
	(10, N'楼栋销售销控统计', N'SalesReport/RPTBuildingSaleStat.aspx', N'销售报表'),
	(11, N'已签合同明细表', N'SalesReport/RPTContracts.aspx', N'销售报表'),
	(12, N'客户信封(选择客户)', N'SalesReport/RPTCustAddrSelCust.aspx', N'销售报表'),
	(13, N'客户统计汇总表', N'SalesReport/RPTCustomersStat.aspx', N'销售报表'),
	(14, N'正式处理退房统计', N'SalesReport/RPTFormalDealBack.aspx', N'销售报表'),
	(15, N'正式处理项统计', N'SalesReport/RPTFormalDealItem.aspx', N'销售报表'),
	(16, N'房间锁定明细表', N'SalesReport/RPTHouseLock.aspx', N'销售报表'),
	(17, N'按揭统计', N'SalesReport/RPTMortagageStatSet.aspx', N'销售报表'),
	(18, N'项目销售统计表', N'SalesReport/RPTProjectStat.aspx', N'销售报表'),
	(19, N'认购优先权明细表', N'SalesReport/RPTSalePrivilege.aspx', N'销售报表'),
	(20, N'来电来访及小订统计', N'SalesReport/RPTTeleAndVisit.aspx', N'销售报表'),
	(21, N'临时处理退房统计', N'SalesReport/RPTTemporaryDealBack.aspx', N'销售报表'),
	(22, N'临时处理项统计', N'SalesReport/RPTTemporaryDealItem.aspx', N'销售报表'),
	(23, N'客户信封', N'SalesReport/RPT_CustAddr.aspx?nFirstLoad=1', N'销售报表'),
	(24, N'签约统计表', N'SalesReport/RPT_contractstat.aspx', N'销售报表'),
	(25, N'房款结算单', N'SalesReport/ReportBalance.aspx', N'销售报表'),
	(26, N'集团公司报表', N'SalesReport/ReportGroupSale_Select.aspx', N'销售报表'),
	(27, N'换房明细表', N'SalesReport/ReportHouseChanges_Select.aspx', N'销售报表'),
	(28, N'已售/未售分类汇总表', N'SalesReport/ReportHousesSaleAnalyse_Select.aspx', N'销售报表'),
	(29, N'应收款报表', N'SalesReport/ReportMoneyToReceive.aspx', N'销售报表'),
	(30, N'收款明细分析表', N'SalesReport/ReportPaymentDetail_Select.aspx', N'销售报表'),
	(31, N'项目销售情况报表', N'SalesReport/ReportProjectSaleInstance_Select.aspx', N'销售报表'),
	(32, N'项目客户分析', N'SalesReport/ReportSaleAnalyse_Select.aspx', N'销售报表'),
	(33, N'项目每月销售情况', N'SalesReport/ReportSaleInstanceForDay_Select.aspx', N'销售报表'),
	(34, N'销售作业报表', N'SalesReport/ReportSaleJob_Select.aspx', N'销售报表'),
	(35, N'项目销售情况统计表', N'SalesReport/ReportSaleStat_ixsaFen_Select.aspx', N'销售报表'),
	(36, N'销售报表', N'SalesReport/ReportSale_Select.aspx', N'销售报表'),
	(37, N'小订明细表', N'SalesReport/ReportSubscribe_Select.aspx', N'销售报表'),
	(38, N'已售分类统计', N'SalesReport/SaledClassStat.aspx', N'销售报表'),
	(39, N'销售日报表', N'SalesReport/SalesDailyReport.aspx', N'销售报表'),
	(40, N'预计当日销售情况统计', N'SalesReport/SalesStaticDailyReport.aspx', N'销售报表'),
	(41, N'每日签约/退约统计', N'SalesReport/SignReturnReport.aspx', N'销售报表'),
	(42, N'库存统计', N'SalesReport/StockTotal.aspx', N'销售报表'),
	(43, N'库存统计(按户型汇总)', N'SalesReport/StockTotal2.aspx', N'销售报表'),
	(44, N'面积补差明细表', N'CustomerReport/AreaMarginsItemReport.aspx', N'客户事务报表'),
	(45, N'按揭到账明细表', N'CustomerReport/ArrivalMortagage.aspx', N'客户事务报表'),
	(46, N'首期款明细表', N'CustomerReport/FirstPeriodReport.aspx', N'客户事务报表'),
	(47, N'房产证办理明细表', N'CustomerReport/HousePapersReport.aspx', N'客户事务报表'),
	(48, N'入伙情况明细表', N'CustomerReport/JoinItemReport.aspx', N'客户事务报表'),
	(49, N'已办按揭明细表', N'CustomerReport/MortagageReport.aspx', N'客户事务报表'),
	(50, N'办理公证合同明细表', N'CustomerReport/NotarizationReport.aspx', N'客户事务报表'),
	(51, N'合同备案明细表', N'CustomerReport/PutOneRecordReport.aspx', N'客户事务报表'),
	(52, N'客户信封(选择客户)', N'CustomerReport/RPTCustAddrSelCust.aspx', N'客户事务报表'),
	(53, N'客户登记明细报表', N'CustomerReport/RPTCustomers.aspx', N'客户事务报表'),
	(54, N'客户来电来访回访明细表', N'CustomerReport/ReportCustomerVisitDetail_Select.aspx?sShowPage=ReportCustomerVisitDetail_Data.aspx', N'客户事务报表'),
	(55, N'项目客户分析', N'CustomerReport/ReportCustomer_Select.aspx', N'客户事务报表'),
	(56, N'首期款付款明细表', N'CustomerReport/ReportFirstPeriodDetail_Select.aspx', N'客户事务报表'),
	(57, N'业主资料明表', N'CustomerReport/ReportHouseOwnerDetail_Select.aspx', N'客户事务报表'),
	(58, N'签约明细表', N'CustomerReport/SignReport.aspx', N'客户事务报表'),
	(59, N'客户事务自定义报表', N'CustomerReport/SpecialAction.aspx', N'客户事务报表'),
	(60, N'代办入伙情况明细表', N'CustomerReport/WaitJoinItemReport.aspx', N'客户事务报表'),
	(61, N'代办按揭明细表', N'CustomerReport/WaitMortagageReport.aspx', N'客户事务报表'),
	(62, N'待签合同明细表', N'CustomerReport/WaitSignReport.aspx', N'客户事务报表'),
	(63, N'催款通知表', N'CustomerReport/processMortagageReport.aspx', N'客户事务报表'),
	(64, N'房型销售日报', N'FinaancesReport/FinanceDailyReport.aspx', N'财务报表'),
	(65, N'按揭统计', N'FinaancesReport/RPTMortagageStatSet.aspx', N'财务报表'),
	(66, N'按揭银行统计表', N'FinaancesReport/ReportMortagageStat_Select.aspx', N'财务报表'),
	(67, N'按揭回款区域统计表', N'FinaancesReport/ReportMortagageStat_SolbeVio_Select.aspx', N'财务报表'),
	(68, N'按揭情况列表', N'FinaancesReport/ReportMortageDetail_Select.aspx', N'财务报表'),
	(69, N'收款明细表', N'FinaancesReport/RptMortageDetail.aspx', N'财务报表'),
	(70, N'不合理欠款列表', N'FinaancesReport/RptOweStatistic.aspx', N'财务报表'),
	(71, N'收款明细表', N'FinaancesReport/RptPaymentItem.aspx', N'财务报表'),
	(72, N'收据清单', N'FinaancesReport/RptReceiptItem.aspx', N'财务报表'),
	(73, N'收据清单', N'FinaancesReport/RptResidentPaper.aspx', N'财务报表'),
	(74, N'每日签约/回款统计', N'FinaancesReport/SignReturnReport.aspx', N'财务报表'),
	(75, N'分公司月报', N'CompanyReport/CompanyMonthReport.aspx', N'分公司报表'),
	(76, N'公司销售报表', N'SalesReport/ReportSaleForCompany_Select.aspx', N'分公司报表'),
	(77, N'公司销售累计', N'SalesReport/ReportSaleTotalForCompany_Select.aspx', N'分公司报表'),
	(78, N'公司销售分析', N'SalesReport/ReportSaleDirectionForCompany_Select.aspx', N'分公司报表');
GO

-- The data dictionary of the report designer (ReportModuleList, ReportStep1-3): the objects a report may be made of
-- (nObjectID, the table, its caption) and their fields (name, caption, SQL type the steps compare, length).
INSERT INTO DataDictionaryMaster (nObjectID, sObjectName, sObjectNameCHN, nProjectID) VALUES
	(1, N'Contracts', N'合同', 0),
	(2, N'Customers', N'客户', 0);
INSERT INTO DataDictionaryDetail (nObjectID, sFieldName, sFieldNameCHN, sType, nFieldLength) VALUES
	(1, N'sCustomerName', N'客户', N'nvarchar', 200),
	(1, N'sHouseName', N'房间', N'nvarchar', 200),
	(1, N'dtContractTime', N'签约日期', N'datetime', 8),
	(1, N'dlBargainArea', N'面积', N'decimal', 9),
	(1, N'dlSaleTotalPrices', N'总价', N'decimal', 9),
	(2, N'sName', N'姓名', N'nvarchar', 200),
	(2, N'sMobile', N'手机', N'nvarchar', 200),
	(2, N'sFirstTelephone', N'电话', N'nvarchar', 200),
	(2, N'dtContactDate', N'联系日期', N'datetime', 8);
GO

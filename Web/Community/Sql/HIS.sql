-- The HIS desktop's tables in the database HIS (web.config appSettings HISSqlConnect), loaded after
-- Admissions5's scripts: what the desktop's pages (Web/zksignin, Login, UserDesk, UserMenu, Demo,
-- PrintModel, ClassBase, PatientList, ChangeAcount) and their layers (BLL, HisControl) query. SQL Server.
create table G_B_hospital (
    HospitalID   nvarchar(20) not null primary key,
    HospitalName nvarchar(100) not null,
    versions     nvarchar(50) null
);
create table G_B_Dept (                      -- the departments; BelongToDeptID the ward a department belongs to
    DeptID         nvarchar(20) not null,
    HospitalID     nvarchar(20) not null,
    DeptName       nvarchar(100) not null,
    BelongToDeptID nvarchar(20) null,
    ClinicFlag     int not null default 0,   -- 1 a clinic (the registration's list)
    OutInFlag      int not null default 0,   -- 1 outpatient, 2 both, 3 inpatient
    StockDeptFlag  int not null default 0,   -- the stock a department keeps (the drug and query menus)
    PhoneticCode   nvarchar(50) null,        -- the input codes the lookups match (pinyin, wubi initials)
    WangCode       nvarchar(50) null,
    primary key (DeptID, HospitalID)
);
create table G_B_Worker (                    -- the staff; DeptIDServe the departments one serves, comma-separated
    WorkerID       nvarchar(20) not null,
    HospitalID     nvarchar(20) not null,
    WorkerNo       nvarchar(20) null,        -- the number the lookups show and match
    Name           nvarchar(50) not null,
    DeptIDServe    nvarchar(200) null,
    DeptIDBelongTo nvarchar(20) null,        -- the department one belongs to
    job            nvarchar(20) null,
    PhoneticCode   nvarchar(50) null,
    WangCode       nvarchar(50) null,
    primary key (WorkerID, HospitalID)
);
create table G_B_account (                   -- the sign-in accounts
    Account    nvarchar(50) not null,
    HospitalID nvarchar(20) not null,
    PassWord   nvarchar(50) not null,
    WorkerID   nvarchar(20) null,
    primary key (Account, HospitalID)
);
create table G_S_subsys (                    -- the subsystems of the desktop; module: its order and group
    SubSysID       nvarchar(20) not null primary key,
    SubSysNo       int not null,
    SubSysName     nvarchar(50) not null,
    SubSysAlias    nvarchar(50) not null,
    SubSysIconFile nvarchar(100) null,
    module         nvarchar(50) not null
);
create table G_B_User_Right (                -- an account's rights in a subsystem; AdminFlag 1/179 administrator, 2 ward, 9 department
    Account     nvarchar(50) not null,
    SubSysID    nvarchar(20) not null,
    HospitalID  nvarchar(20) not null,
    AdminFlag   nvarchar(10) not null default '0',
    UserRight   nvarchar(2000) null,
    DefaultFlag int not null default 0,      -- 1 the subsystem the desktop opens
    primary key (Account, SubSysID, HospitalID)
);
create table G_B_flow_parameter (            -- the system's parameters (BLL.Admin.Parameter)
    PName        nvarchar(100) not null,
    HospitalID   nvarchar(20) not null,
    PValue       nvarchar(200) null,
    PText        nvarchar(2000) null,
    Module       nvarchar(20) null,
    PDisableFlag char(1) not null default '0',
    primary key (PName, HospitalID)
);
create table G_S_Query (                     -- the common queries of a module (the query menu)
    Module     nvarchar(20) not null,
    StockFlag  int not null,
    HospitalID nvarchar(20) not null,
    TableName  nvarchar(100) not null,
    TableCName nvarchar(100) not null
);
create table G_S_Stat_User (                 -- the statistics items of a statistic (the desktop's report tree)
    SubSysID   nvarchar(20) not null,
    StatID     nvarchar(50) not null,
    HospitalID nvarchar(20) not null,
    SItemID    nvarchar(50) not null
);
create table G_S_InsuranceType (             -- the insurance interfaces (CheckVersion lists their services)
    InsuranceTypeID nvarchar(20) not null primary key,
    ServicePath     nvarchar(200) null
);
create table G_S_IfInvoice_Config (          -- the invoice interfaces (CheckVersion lists their services)
    ConfigID    nvarchar(20) not null primary key,
    ServicePath nvarchar(200) null
);
create table G_B_Fee_Type (                  -- the fee types (PrintModel's list)
    No               int not null,
    HospitalID       nvarchar(20) not null,
    FeeType          nvarchar(50) not null,
    PriceNumerator   int not null default 1,
    PriceDenominator int not null default 1,
    PriceFlag        int not null default 0,
    InvoicePrintFlag int not null default 0,
    ArrearageFlag    int not null default 0,
    primary key (No, HospitalID)
);
create table PrintModel (                    -- the print models (PrintModel_action adds, changes and drops them; PrtMPath its file in PrintFormat)
    PrtModelID   int identity primary key,
    PrtModelName nvarchar(100) not null,
    HospitalID   nvarchar(20) not null,
    PrtMPath     nvarchar(200) null,
    PMType       nvarchar(20) null,
    FeeType      nvarchar(50) null,
    Flag         nvarchar(10) null
);
create table PrintModel_Field (              -- the fields a print model of a kind of bill can print
    PMType     nvarchar(20) not null,
    Part       nvarchar(20) not null,
    HospitalID nvarchar(20) not null default '',
    FieldNo    int not null,
    FieldName  nvarchar(50) not null,
    FieldText  nvarchar(50) not null
);
create table cUserInfo (                     -- the users Web/CheckLogin checks by name and password (BLL.cUserInfo); no page of the program adds one
    U_Name nvarchar(50) not null primary key,
    U_Pass nvarchar(50) not null
);
create table NUR_Consumable_Item (           -- the nurses' consumable items (loaded once into Application by the desktop)
    ItemID     nvarchar(20) not null,
    HospitalID nvarchar(20) not null,
    ItemName   nvarchar(100) not null,
    primary key (ItemID, HospitalID)
);
-- What the lookups of the cyridex_AutoComplete services (Web/src/*AutoComplete*.cs) read besides the
-- tables above, with the columns their SQL names; no page of the program fills these tables.
-- Prices: an item's price row (Specification of a drug: its DrugSpec--SerialNo), its names (PriceNo 1 the
-- first), its class; View_Price_List the items in use (the pages take Price_List for all of them).
create table G_B_Price_Class (
    ClassCode    nvarchar(10) not null,
    HospitalID   nvarchar(20) not null,
    ClassName    nvarchar(50) not null,
    No           int null,
    PhoneticCode nvarchar(50) null,
    WangCode     nvarchar(50) null,
    primary key (ClassCode, HospitalID)
);
create table Price_List (
    Class         nvarchar(10) not null,
    Code          nvarchar(20) not null,
    Specification nvarchar(100) not null,
    Unit          nvarchar(20) not null,
    HospitalID    nvarchar(20) not null,
    Name          nvarchar(100) not null,
    Price         decimal(18, 4) not null default 0,
    PerformDept   nvarchar(20) null,
    OuterCode1    nvarchar(50) null,
    OutInFlag     nvarchar(1) null,        -- 1 outpatient, 2 both, 3 inpatient
    StopDate      datetime null,
    primary key (Class, Code, Specification, Unit, HospitalID)
);
create table Price_Name (
    PriceClass   nvarchar(10) not null,
    PriceCode    nvarchar(20) not null,
    PriceNo      int not null,
    HospitalID   nvarchar(20) not null,
    PriceName    nvarchar(100) not null,
    PhoneticCode nvarchar(50) null,
    WangCode     nvarchar(50) null,
    primary key (PriceClass, PriceCode, PriceNo, HospitalID)
);
create table Price_Templet_Master (          -- the price templates
    TempletID    nvarchar(20) not null,
    HospitalID   nvarchar(20) not null,
    TempletName  nvarchar(100) not null,
    PhoneticCode nvarchar(50) null,
    WangCode     nvarchar(50) null,
    primary key (TempletID, HospitalID)
);
-- The insurance's own price list and how its items match the hospital's.
create table Insurance_Price_List (
    InsuranceType  nvarchar(20) not null,
    PriceClass     nvarchar(10) not null,
    PriceCode      nvarchar(20) not null,
    PriceSpec      nvarchar(100) not null default '',
    PriceUnit      nvarchar(20) not null default '',
    HospitalID     nvarchar(20) not null,
    PriceName      nvarchar(100) null,
    InsuranceCode  nvarchar(20) null,
    InputCode      nvarchar(50) null,
    DrugInsurClass nvarchar(20) null,
    DrugSpecial    nvarchar(1) null,       -- 1 restricted
    StartDate      datetime null,
    StopDate       datetime null
);
create table Insurance_VS_Price (
    InsuranceType      nvarchar(20) not null,
    InsurancePriceType nvarchar(10) not null,
    InsuranceCode      nvarchar(20) not null,
    InsuranceSpec      nvarchar(100) null,
    InsuranceUnit      nvarchar(20) null,
    PriceClass         nvarchar(10) not null,
    PriceCode          nvarchar(20) not null,
    PriceSpec          nvarchar(100) null,
    PriceUnit          nvarchar(20) null,
    HospitalID         nvarchar(20) not null
);
-- Clinical items (orders), their classes, the laboratory's items.
create table G_B_Clinic_Class (
    ClassCode  nvarchar(10) not null,
    HospitalID nvarchar(20) not null,
    ClassName  nvarchar(50) not null,
    primary key (ClassCode, HospitalID)
);
create table Clinic_Item (
    ClinicClass nvarchar(10) not null,
    ClinicCode  nvarchar(20) not null,
    HospitalID  nvarchar(20) not null,
    ClinicName  nvarchar(100) not null,
    primary key (ClinicClass, ClinicCode, HospitalID)
);
create table Clinic_Item_Name (
    ClinicClass   nvarchar(10) not null,
    ClinicCode    nvarchar(20) not null,
    ClinicNo      int not null,
    HospitalID    nvarchar(20) not null,
    ClinicName    nvarchar(100) not null,
    Specification nvarchar(100) null,
    Unit          nvarchar(20) null,
    PhoneticCode  nvarchar(50) null,
    WangCode      nvarchar(50) null
);
create table G_B_Lis_Item (
    ITEMID       nvarchar(20) not null,
    HospitalID   nvarchar(20) not null,
    ITEMName     nvarchar(100) not null,
    PhoneticCode nvarchar(50) null,
    WangCode     nvarchar(50) null,
    primary key (ITEMID, HospitalID)
);
create table G_B_Symptom (
    SymptomID    nvarchar(20) not null,
    HospitalID   nvarchar(20) not null,
    SymptomCode  nvarchar(20) null,
    SymptomName  nvarchar(100) not null,
    PhoneticCode nvarchar(50) null,
    WangCode     nvarchar(50) null,
    primary key (SymptomID, HospitalID)
);
-- Drugs: the master (DrugFlag its price class), names, batches (DrugSpec, SerialNo), stock, the stock's supply plan,
-- forms, manufacturers; Drug_StockDept the drug classes (DrugClass, comma-separated) a stock department keeps.
create table Drug_Master_Info (
    DrugCode   nvarchar(20) not null,
    HospitalID nvarchar(20) not null,
    DrugName   nvarchar(100) not null,
    DrugFlag   nvarchar(10) not null,
    DrugForm   nvarchar(10) null,
    Toxin      nvarchar(20) null,
    primary key (DrugCode, HospitalID)
);
create table Drug_Name (
    DrugCode     nvarchar(20) not null,
    HospitalID   nvarchar(20) not null,
    DrugName     nvarchar(100) not null,
    PhoneticCode nvarchar(50) null,
    WangCode     nvarchar(50) null
);
create table Drug_Info (
    DrugCode   nvarchar(20) not null,
    DrugSpec   nvarchar(80) not null,
    SerialNo   int not null,
    HospitalID nvarchar(20) not null,
    Price      decimal(18, 4) not null default 0,
    UseFlag    int not null default 1,
    primary key (DrugCode, DrugSpec, SerialNo, HospitalID)
);
create table Drug_Stock (
    DrugCode      nvarchar(20) not null,
    DrugSpec      nvarchar(80) not null,
    SerialNo      int not null,
    HospitalID    nvarchar(20) not null,
    StockDept     nvarchar(20) not null,
    StoreHouse    nvarchar(20) null,
    Amount        decimal(18, 4) not null default 0,
    PackageAmount decimal(18, 4) not null default 1,
    ExpireDate    datetime null
);
create table Drug_Stock_Plan (
    DrugCode   nvarchar(20) not null,
    DrugSpec   nvarchar(80) not null,
    SerialNo   int not null,
    HospitalID nvarchar(20) not null,
    StockDept  nvarchar(20) not null,
    SupplyFlag int not null default 1
);
create table Drug_StockDept (
    StockDept      nvarchar(20) not null,
    HospitalID     nvarchar(20) not null,
    DrugClass      nvarchar(50) null,
    StockDeptClass int null,
    primary key (StockDept, HospitalID)
);
create table Drug_Form (
    FormCode   nvarchar(10) not null,
    HospitalID nvarchar(20) not null,
    FormName   nvarchar(50) not null,
    primary key (FormCode, HospitalID)
);
create table Drug_Manufacturer (
    ManufacturerID    nvarchar(20) not null,
    HospitalID        nvarchar(20) not null,
    ManufacturerName  nvarchar(100) not null,
    ManufacturerClass nvarchar(1) null,    -- 1 maker, 5 supplier, 3 both, 9 other
    PhoneticCode      nvarchar(50) null,
    WangCode          nvarchar(50) null,
    primary key (ManufacturerID, HospitalID)
);
-- Materials and instruments: their masters, manufacturers (LocalityFlag 0 home, 1 joint, 3 imported, 9 other), stock.
create table Materl_Master_Info (
    MaterlCode       nvarchar(20) not null,
    MaterlSpec       nvarchar(80) not null,
    HospitalID       nvarchar(20) not null,
    MaterlName       nvarchar(100) not null,
    MaterlEName      nvarchar(100) null,
    MaterlClass      nvarchar(10) null,
    ManufacturerID   nvarchar(20) null,
    Price            decimal(18, 4) null,
    MaterlUnit       nvarchar(20) null,
    MaterlUnitAmount decimal(18, 4) null,
    ImportUnit       nvarchar(20) null,
    LimitYear        int null,
    PhoneticCode     nvarchar(50) null,
    WangCode         nvarchar(50) null,
    primary key (MaterlCode, MaterlSpec, HospitalID)
);
create table Materl_Manufacturer (
    ManufacturerID    nvarchar(20) not null,
    HospitalID        nvarchar(20) not null,
    ManufacturerName  nvarchar(100) not null,
    ManufacturerClass nvarchar(1) null,
    LocalityFlag      nvarchar(1) null,
    PhoneticCode      nvarchar(50) null,
    WangCode          nvarchar(50) null,
    primary key (ManufacturerID, HospitalID)
);
create table Materl_Stock (
    MaterlCode nvarchar(20) not null,
    MaterlSpec nvarchar(80) not null,
    HospitalID nvarchar(20) not null,
    StockDept  nvarchar(20) not null
);
create table Materl_StockDept (               -- the material classes (MaterlClass, comma-separated) a department may see
    StockDept   nvarchar(20) not null,
    HospitalID  nvarchar(20) not null,
    MaterlClass nvarchar(50) null,
    primary key (StockDept, HospitalID)
);
create table Instrm_Master_Info (
    InstrumentCode  nvarchar(20) not null,
    HospitalID      nvarchar(20) not null,
    InstrumentName  nvarchar(100) not null,
    InstrumentEName nvarchar(100) null,
    InstrmClass     nvarchar(10) null,
    StatClass       nvarchar(10) null,
    InstrumentUnit  nvarchar(20) null,
    LimitYear       int null,
    ManufacturerID  nvarchar(20) null,
    PhoneticCode    nvarchar(50) null,
    WangCode        nvarchar(50) null,
    Operator        nvarchar(20) null,     -- the worker who entered it
    OperDate        datetime null,
    primary key (InstrumentCode, HospitalID)
);
create table Instrm_Manufacturer (
    ManufacturerID   nvarchar(20) not null,
    HospitalID       nvarchar(20) not null,
    ManufacturerName nvarchar(100) not null,
    LocalityFlag     nvarchar(1) null,
    primary key (ManufacturerID, HospitalID)
);
create table Instrm_Stock (
    InstrumentCode nvarchar(20) not null,
    InstrumentSpec nvarchar(80) null,
    BatchNo        nvarchar(50) null,
    ManufacturerID nvarchar(20) null,
    StockUnit      nvarchar(20) null,
    StockDept      nvarchar(20) null,
    HospitalID     nvarchar(20) not null,
    Price          decimal(18, 4) null,
    PurchaseDate   datetime null
);
create table Instrm_Archives (                -- an instrument's file; adjusted, depreciated or maintained it is no longer offered
    ArchivesNo     nvarchar(20) not null,
    HospitalID     nvarchar(20) not null,
    InstrumentCode nvarchar(20) not null,
    primary key (ArchivesNo, HospitalID)
);
create table Instrm_Archives_Adjust  (ArchivesNo nvarchar(20) not null, HospitalID nvarchar(20) not null);
create table Instrm_Depreciation_Log (ArchivesNo nvarchar(20) not null, HospitalID nvarchar(20) not null);
create table Instrm_Maintain_Log     (ArchivesNo nvarchar(20) not null, HospitalID nvarchar(20) not null);
-- Patients: the master, the extension (address, insurance), cards, outpatient visits and their insurance data,
-- admissions and the patients in hospital now; View_Pat_Info the master under the names the pages read.
create table G_S_Nation (
    NationCode nvarchar(10) not null primary key,
    NationName nvarchar(50) not null
);
create table G_S_Area (
    AreaCode     nvarchar(20) not null primary key,
    AreaName     nvarchar(100) not null,
    PhoneticCode nvarchar(50) null,
    WangCode     nvarchar(50) null
);
create table Pat_Master_Info (
    PatientID    nvarchar(20) not null primary key,
    HospitalID   nvarchar(20) not null,
    Name         nvarchar(50) not null,
    Sex          nvarchar(10) null,
    Birthday     datetime null,
    FeeType      nvarchar(50) null,
    Nation       nvarchar(10) null,
    InpNo        nvarchar(20) null,        -- inpatient number
    OutpNo       nvarchar(20) null,        -- outpatient number
    InsuranceNo  nvarchar(50) null,
    IDNo         nvarchar(50) null,        -- identity document
    Alias        nvarchar(50) null,
    PhoneticCode nvarchar(50) null,
    WangCode     nvarchar(50) null
);
create table Pat_Extension_Info (
    PatientID     nvarchar(20) not null,
    HospitalID    nvarchar(20) not null,
    Address       nvarchar(200) null,
    InsuranceType nvarchar(20) null,
    InsuranceID   nvarchar(50) null,
    primary key (PatientID, HospitalID)
);
create table Card_Master_Info (
    CardNo     nvarchar(50) not null,
    HospitalID nvarchar(20) not null,
    PatientID  nvarchar(20) not null,
    CardFlag   int not null default 0,     -- 0 in use
    primary key (CardNo, HospitalID)
);
create table Regist_Visit (                   -- the outpatient visits; RegistStatus 6 seen, 9 withdrawn
    VisitNo        nvarchar(20) not null,
    HospitalID     nvarchar(20) not null,
    RegistID       nvarchar(20) null,
    TimeSlice      nvarchar(20) null,
    PatientID      nvarchar(20) not null,
    PatientName    nvarchar(50) null,
    Sex            nvarchar(10) null,
    Age            nvarchar(20) null,
    Birthday       datetime null,
    FeeType        nvarchar(50) null,
    RegistType     nvarchar(20) null,
    FirstVisitFlag int null,               -- 0 first visit, 1 follow-up
    EmergencyFlag  int null,               -- 0 clinic, 1 emergency
    Dept           nvarchar(20) null,
    DeptSpecial    nvarchar(50) null,
    Doctor         nvarchar(20) null,
    VisitDate      datetime null,
    RegistStatus   int not null default 0,
    oBillID        nvarchar(20) null,
    primary key (VisitNo, HospitalID)
);
create table Insurance_Outp_Cost_Master (
    oBillID     nvarchar(20) not null,
    HospitalID  nvarchar(20) not null,
    VisitNo     nvarchar(20) null,
    InsuranceNo nvarchar(50) null,
    primary key (oBillID, HospitalID)
);
create table Insurance_Temp_Data (
    VisitNo    nvarchar(20) not null,
    HospitalID nvarchar(20) not null,
    TempData1  nvarchar(2000) null
);
create table Pat_Admission_Info (
    PatientID     nvarchar(20) not null,
    AdmissionID   int not null,
    HospitalID    nvarchar(20) not null,
    InpNo         nvarchar(20) null,
    AdmissionDate datetime null,
    DischargeDate datetime null,
    DischargeWard nvarchar(20) null,
    DischargeDept nvarchar(20) null,
    primary key (PatientID, AdmissionID, HospitalID)
);
create table Pat_In_Hospital (
    PatientID     nvarchar(20) not null,
    AdmissionID   int not null,
    HospitalID    nvarchar(20) not null,
    AdmissionDate datetime null,
    Ward          nvarchar(20) null,
    Dept          nvarchar(20) null,
    RoomBedNo     nvarchar(20) null,
    Prepayment    decimal(18, 2) null,
    Cost          decimal(18, 2) null,
    Fee           decimal(18, 2) null,
    DischargeFlag int not null default 0,
    primary key (PatientID, AdmissionID, HospitalID)
);
-- Staff of the accounts office (its invoice rights) and the operating departments (DeptFlag their kind).
create table econ_worker_info (
    WorkerID          nvarchar(20) not null,
    HospitalID        nvarchar(20) not null,
    PrepayFlag        nvarchar(1) null,
    RegistInvoiceFlag nvarchar(1) null,
    oInvoiceFlag      nvarchar(1) null,
    iInvoiceFlag      nvarchar(1) null,
    primary key (WorkerID, HospitalID)
);
create table Operation_Dept (
    DeptCode   nvarchar(20) not null,
    HospitalID nvarchar(20) not null,
    DeptFlag   nvarchar(10) not null,
    primary key (DeptCode, HospitalID)
);
-- Clinical pathways (a pathway's versions), their results, the knowledge base's and the elements' names.
create table CP_Dict (
    CPID       nvarchar(20) not null,
    HospitalID nvarchar(20) not null,
    CPName     nvarchar(100) not null,
    primary key (CPID, HospitalID)
);
create table CP_Version (
    CPID       nvarchar(20) not null,
    Version    int not null,
    HospitalID nvarchar(20) not null,
    primary key (CPID, Version, HospitalID)
);
create table CP_B_Result (
    ResultNo     nvarchar(20) not null primary key,
    ResultName   nvarchar(100) not null,
    PhoneticCode nvarchar(50) null,
    WangCode     nvarchar(50) null
);
create table KB_List (
    KB_Name    nvarchar(100) not null,
    HospitalID nvarchar(20) not null
);
create table ZB_Element (
    ElementName nvarchar(100) not null,
    HospitalID  nvarchar(20) not null
);
go

-- The departments an account may sign in to: those its worker serves.
create procedure Proc_GetLoginRightDept @Account nvarchar(50), @HospitalID nvarchar(20)
as
    select d.DeptID ServiceDept, d.DeptName
    from G_B_account a
    inner join G_B_Worker w on w.WorkerID = a.WorkerID and w.HospitalID = a.HospitalID
    inner join G_B_Dept d on d.HospitalID = a.HospitalID and charindex(',' + d.DeptID + ',', ',' + replace(w.DeptIDServe, ' ', '') + ',') > 0
    where a.Account = @Account and a.HospitalID = @HospitalID
    order by d.DeptID
go

create view View_Price_List as
    select Class, Code, Specification, Unit, HospitalID, Name, Price, PerformDept, OuterCode1, OutInFlag, StopDate
    from Price_List where StopDate is null or StopDate > getdate()
go
create view View_Pat_Info as
    select PatientID 病人ID, HospitalID 医院ID, Name 姓名, Sex 性别, FeeType 费别, datediff(yy, Birthday, getdate()) 年龄,
           Birthday 出生日期, Nation 民族, InsuranceNo 医疗保险号, InpNo 住院号, OutpNo 门诊号, Alias 别名, IDNo 证件号码,
           PhoneticCode 拼音码, WangCode 五笔码
    from Pat_Master_Info
go

-- The @index-th (from 1) part of @str split at @split (the whole text when it has no @split, the last part past its end).
create function dbo.Get_StrArrayStrOfIndex(@str nvarchar(1024), @split nvarchar(10), @index int) returns nvarchar(1024)
as
begin
    declare @location int, @start int, @next int, @seed int
    set @str = ltrim(rtrim(@str))
    set @start = 1
    set @next = 1
    set @seed = len(@split)
    set @location = charindex(@split, @str)
    while @location <> 0 and @index > @next
    begin
        set @start = @location + @seed
        set @location = charindex(@split, @str, @start)
        set @next = @next + 1
    end
    if @location = 0 set @location = len(@str) + 1
    return substring(@str, @start, @location - @start)
end
go

-- The pinyin initials of a text (other characters kept): a Chinese character takes the letter of the last of these
-- first characters of a letter that it does not sort before in the Chinese_PRC collation (pinyin order).
create function dbo.fGetPy(@str nvarchar(4000)) returns nvarchar(4000)
as
begin
    declare @t table (chr nchar(1) collate Chinese_PRC_CI_AS, letter nchar(1))
    declare @len int, @c nchar(1), @re nvarchar(4000)
    insert into @t(chr, letter)
        select N'吖', 'A' union all select N'八', 'B' union all select N'嚓', 'C' union all select N'咑', 'D' union all
        select N'妸', 'E' union all select N'发', 'F' union all select N'旮', 'G' union all select N'铪', 'H' union all
        select N'丌', 'J' union all select N'咔', 'K' union all select N'垃', 'L' union all select N'嘸', 'M' union all
        select N'拏', 'N' union all select N'噢', 'O' union all select N'妑', 'P' union all select N'七', 'Q' union all
        select N'呥', 'R' union all select N'仨', 'S' union all select N'他', 'T' union all select N'屲', 'W' union all
        select N'夕', 'X' union all select N'丫', 'Y' union all select N'帀', 'Z'
    select @len = len(@str), @re = ''
    while @len > 0
    begin
        set @c = substring(@str, @len, 1)
        if unicode(@c) between 19968 and 40869
            select top 1 @c = letter from @t where chr <= @c order by chr desc
        set @re = @c + @re
        set @len = @len - 1
    end
    return @re
end
go

-- Before any user can act: the hospital (the pages' default 11), its first department (and a second one the
-- administrator's desk may switch to), the first
-- administrator (account admin, password admin) serving it, the flag that one hospital uses the system
-- (ChangeAcount reads it; zksignin takes 1 when it is missing), and the subsystems the desktop opens
-- the code names (taskListFmNew's modules with their names, under the ids their menus read the rights of),
-- each with the administrator's row.
insert into G_B_hospital(HospitalID, HospitalName, versions) values ('11', N'医院', '1.0');
insert into G_B_Dept(DeptID, HospitalID, DeptName, BelongToDeptID) values ('01', '11', N'信息科', '01');
insert into G_B_Dept(DeptID, HospitalID, DeptName, BelongToDeptID, ClinicFlag, OutInFlag) values ('02', '11', N'门诊部', '02', 1, 1);
insert into G_B_Worker(WorkerID, HospitalID, Name, DeptIDServe) values ('0001', '11', N'管理员', '01');
insert into G_B_account(Account, HospitalID, PassWord, WorkerID) values ('admin', '11', 'admin', '0001');
insert into G_B_flow_parameter(PName, HospitalID, PValue, PText, Module, PDisableFlag) values (N'一家医院使用标志', '11', '1', '', '', '0');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('Maint', 1, N'系统管理', N'系统管理', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('AUTHOR', 2, N'权限', N'权限', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('Regist', 3, N'门诊挂号', N'门诊挂号', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('PRICE', 4, N'物价', N'物价', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('InsInt', 5, N'医保', N'医保', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('DRUG', 6, N'药品', N'药品', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('LAB', 7, N'检验', N'检验', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('Surgry', 8, N'手术', N'手术', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('Materl_N', 9, N'护士端材料购领', N'护士端材料购领', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('Query', 10, N'统计查询', N'统计查询', '', '1');
insert into G_S_subsys(SubSysID, SubSysNo, SubSysName, SubSysAlias, SubSysIconFile, module) values ('Reckon', 11, N'成本核算', N'成本核算', '', '1');
insert into G_B_User_Right(Account, SubSysID, HospitalID, AdminFlag, UserRight, DefaultFlag) select 'admin', SubSysID, '11', '1', '', case SubSysID when 'Maint' then 1 else 0 end from G_S_subsys;

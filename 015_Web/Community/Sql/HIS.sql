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
    primary key (DeptID, HospitalID)
);
create table G_B_Worker (                    -- the staff; DeptIDServe the departments one serves, comma-separated
    WorkerID    nvarchar(20) not null,
    HospitalID  nvarchar(20) not null,
    WorkerName  nvarchar(50) not null,
    DeptIDServe nvarchar(200) null,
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

-- Before any user can act: the hospital (the pages' default 11), its first department, the first
-- administrator (account admin, password admin) serving it, the flag that one hospital uses the system
-- (ChangeAcount reads it; zksignin takes 1 when it is missing), and the subsystems the desktop opens
-- the code names (taskListFmNew's modules with their names, under the ids their menus read the rights of),
-- each with the administrator's row.
insert into G_B_hospital(HospitalID, HospitalName, versions) values ('11', N'医院', '1.0');
insert into G_B_Dept(DeptID, HospitalID, DeptName, BelongToDeptID) values ('01', '11', N'信息科', '01');
insert into G_B_Worker(WorkerID, HospitalID, WorkerName, DeptIDServe) values ('0001', '11', N'管理员', '01');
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

-- The enterprise-information exchange database (web.config appSettings NorneliaConnection): the tables
-- Com.Nornelia.SQLHelperDAL reads and writes, one column a property of the Model class of the same row. SQL Server.
create table QYXQ_ZJ (
    MSG_ID decimal(18,0) null,
    CLRQ_ZJ datetime null,
    FDDBRSFZJH_ZJ nvarchar(200) null,
    FDDBR_ZJ nvarchar(200) null,
    HYBM_ZJ nvarchar(200) null,
    JYFW_ZJ nvarchar(200) null,
    MSG_DATE datetime null,
    MSG_OP int null,
    MSG_STATUS nvarchar(200) null,
    QYLXBM_ZJ nvarchar(200) null,
    QYMC_ZJ nvarchar(200) null,
    YYQXZZRQ_ZJ datetime null,
    YYZZFZRQ_ZJ datetime null,
    YYZZZCH_ZJ nvarchar(200) null,
    ZCDZ_ZJ nvarchar(200) null,
    ZCZBBZBM_ZJ nvarchar(200) null,
    ZCZJ_ZJ decimal(18,4) null
);
create table QYXX_GS (
    ID decimal(18,0) not null primary key,
    CLRQ_GS datetime null,
    CYRY decimal(18,0) null,                 -- the number employed
    FDDBRSFZJH_GS nvarchar(200) null,
    FDDBR_GS nvarchar(200) null,
    GJBM nvarchar(200) null,
    HYBM_GS nvarchar(200) null,
    JYFW_GS nvarchar(200) null,
    MSG_DATE datetime null,
    MSG_ID decimal(18,4) null,
    MSG_OP int null,
    MSG_STATUS nvarchar(200) null,
    QYLXBM_GS nvarchar(200) null,
    QYMC_GS nvarchar(200) null,
    QY_STATUS nvarchar(200) null,
    SSZB decimal(18,4) null,
    YYQXZZRQ_GS datetime null,
    YYZZFZRQ_GS datetime null,
    YYZZZCH_GS nvarchar(200) null,
    ZCDZ_GS nvarchar(200) null,
    ZCZBBZBM_GS nvarchar(200) null,
    ZCZB_GS decimal(18,4) null
);
create table QYXX_ZJ (
    MSG_ID decimal(18,0) null,
    DH_ZJ nvarchar(200) null,
    FMRQ_ZJ datetime null,
    GS_ID decimal(18,4) null,
    JGLXBM_ZJ nvarchar(200) null,
    MSG_DATE datetime null,
    MSG_OP int null,
    MSG_STATUS nvarchar(200) null,
    PZJGDM_ZJ nvarchar(200) null,
    PZJGMC_ZJ nvarchar(200) null,
    QYLXBM_ZJ nvarchar(200) null,
    QYMC_ZJ nvarchar(200) null,
    QY_STATUS nvarchar(200) null,
    YYZZZCH nvarchar(200) null,
    YZBM_ZJ nvarchar(200) null,
    ZZJGDM_ZJ nvarchar(200) null
);
create table GAAuditData (
    regNo nvarchar(50) not null primary key,
    MSG_OP int null,
    MSG_STATUS nvarchar(200) null,
    auditResult nvarchar(200) null,
    corpName nvarchar(200) null,
    handleEndTime datetime null,
    handleStartTime datetime null,
    operName nvarchar(200) null
);
create table GSApplys (                      -- the applications for an organisation code (Web/WebForm/ApplyEdit)
    ID int identity primary key,
    ApplyPerson_Name nvarchar(200) null,
    Apply_Copy_Num int null,
    Apply_Date datetime null,
    Apply_ID nvarchar(200) null,
    Apply_Project nvarchar(200) null,
    Apply_Unit_Address nvarchar(200) null,
    Artificial_Person_Name nvarchar(200) null,
    Certificale_ID nvarchar(200) null,
    Certificale_Type nvarchar(200) null,
    Coin_TypeID nvarchar(200) null,
    Coin_TypeName nvarchar(200) null,
    Confirm_Unit_ID nvarchar(200) null,
    Confirm_Unit_Name nvarchar(200) null,
    Confirm_Unit_SN nvarchar(200) null,
    Corporation_Scale_ID nvarchar(200) null,
    Economic_Calling_ID nvarchar(200) null,
    Economic_Calling_Name nvarchar(200) null,
    Economic_ID nvarchar(200) null,
    Economic_Name nvarchar(200) null,
    Fact_Unit_Address nvarchar(200) null,
    Foreign_Invest_ID nvarchar(200) null,
    Foreign_Invest_Name nvarchar(200) null,
    Function_Area nvarchar(200) null,
    IsLinkCNSecret nvarchar(200) null,
    Manage_Scale nvarchar(200) null,
    Organization_Name nvarchar(200) null,
    Parent_Uint_ID nvarchar(200) null,
    Parent_Uint_Name nvarchar(200) null,
    Post_ID nvarchar(200) null,
    Produce_ID1 nvarchar(200) null,
    Produce_ID2 nvarchar(200) null,
    Produce_ID3 nvarchar(200) null,
    Produce_Name1 nvarchar(200) null,
    Produce_Name2 nvarchar(200) null,
    Produce_Name3 nvarchar(200) null,
    Produce_Standard1 nvarchar(200) null,
    Produce_Standard2 nvarchar(200) null,
    Produce_Standard3 nvarchar(200) null,
    Register_Financing decimal(18,4) null,
    Rmark nvarchar(200) null,
    Succeed_BeginDate datetime null,
    Succeed_EndDate datetime null,
    Te_FaxNum nvarchar(200) null,
    Tel_GuaNum nvarchar(200) null,
    Tel_Num nvarchar(200) null,
    Tel_SendNum nvarchar(200) null,
    Unit_PersonNum int null,
    YYZZZCH_GS nvarchar(200) null
);
create table TZZXX_GS (                      -- the shareholders of a company of QYXX_GS
    TZRMC      nvarchar(200) not null,
    YYZZZCH_GS nvarchar(200) null,
    QYXX_GS_ID int not null
);
create table GGBM (                          -- the code lists the pages read (BM, BMMC by BMLX)
    BM   nvarchar(50) not null,
    BMMC nvarchar(200) not null,
    BMLX nvarchar(50) not null
);
-- The codes of the companies the registry's stand-in gives (ApplyEdit shows each code's name): the trade (GB/T 4754),
-- the economic kind (GB/T 12402), the country (GB/T 2659) and the currency (GB/T 12406).
insert into GGBM(BM, BMMC, BMLX) values ('I65', N'软件和信息技术服务业', 'HYLXBM');
insert into GGBM(BM, BMMC, BMLX) values ('150', N'有限责任公司', 'QYLXBM');
insert into GGBM(BM, BMMC, BMLX) values ('156', N'中国', 'GJBM');
insert into GGBM(BM, BMMC, BMLX) values ('156', N'人民币', 'HBBM');
go

-- ApplyPrint's columns: a text with a space after each character (the boxes of the printed form) and,
-- for each item of an application's Apply_Project (the codes of ApplyEdit's list), a tick when it is applied for.
create function dbo.addCharSapace(@s nvarchar(200)) returns nvarchar(400)
as
begin
    declare @r nvarchar(400), @i int
    set @r = ''
    set @i = 1
    while @i <= len(isnull(@s, ''))
    begin
        set @r = @r + substring(@s, @i, 1) + ' '
        set @i = @i + 1
    end
    return rtrim(@r)
end
go
create function dbo.addCharSapaceParent(@s nvarchar(200)) returns nvarchar(400)
as
begin
    return dbo.addCharSapace(@s)
end
go
create function dbo.applyProjectMark(@ID int, @item nvarchar(10)) returns nvarchar(2)
as
begin
    return (select case when charindex(@item, isnull(Apply_Project, '')) > 0 then N'√' else '' end from GSApplys where ID = @ID)
end
go
create function dbo.getBF(@ID int) returns nvarchar(2) as begin return dbo.applyProjectMark(@ID, 'BF') end
go
create function dbo.getBG(@ID int) returns nvarchar(2) as begin return dbo.applyProjectMark(@ID, 'BG') end
go
create function dbo.getHZ(@ID int) returns nvarchar(2) as begin return dbo.applyProjectMark(@ID, 'HZ') end
go
create function dbo.getIC(@ID int) returns nvarchar(2) as begin return dbo.applyProjectMark(@ID, 'IC') end
go
create function dbo.getNO(@ID int) returns nvarchar(2) as begin return dbo.applyProjectMark(@ID, 'NO') end
go
create function dbo.getQZ(@ID int) returns nvarchar(2) as begin return dbo.applyProjectMark(@ID, 'QZ') end
go
create function dbo.getXSB(@ID int) returns nvarchar(2) as begin return dbo.applyProjectMark(@ID, 'XSB') end
go
create function dbo.getYES(@ID int) returns nvarchar(2) as begin return dbo.applyProjectMark(@ID, 'YES') end
go
create function dbo.getYZ(@ID int) returns nvarchar(2) as begin return dbo.applyProjectMark(@ID, 'YZ') end
go

-- The registry's copy on the server "ip26" (appSettings NorneliaConnection_ip26, loaded from this
-- script too) holds QYXX_GS and TZZXX_GS as above, and its trades, companies and shareholders:
create table HY  (HYID nvarchar(50) primary key, HYBH nvarchar(50) not null);
create table QY  (QY_ID int identity primary key, QY_YYZZZCH nvarchar(200) not null);
create table TZZ (QY_ID int not null, TZZMC nvarchar(200) not null);

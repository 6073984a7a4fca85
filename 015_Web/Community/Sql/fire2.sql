-- The community and album site's database (web.config appSettings fire2): the tables and the F2_...
-- stored procedures that the Facade layer (015_Web/Community/Facade) calls. SQL Server 2005 or later.
-- Pages are 0-based (@PageIndex); a paged procedure gives the count of all rows in @total.
-- Columns the pages fill in themselves (caid, cfid, s: encrypted ids, small picture) come back empty.
-- ADO.NET finds a column whatever the case of its name: one column serves fireNum and firenum.

create table F2_Member (                     -- the accounts of registered members
    useridx     int identity primary key,
    userid      nvarchar(50) not null unique,   -- the sign-in name
    nickname    nvarchar(50) not null,
    useremail   nvarchar(100) null,
    userpwd     nvarchar(100) not null,         -- as the pages hand it (encrypted or hashed)
    userphoto   nvarchar(200) null,
    sex         int null, age int null, birthday nvarchar(8) null,
    province    int null, city int null, level int not null default 1,
    regip       nvarchar(50) null, regsource int null, introducer nvarchar(50) null,
    regtime     datetime not null default getdate(),
    lastlogin   datetime null, lastip nvarchar(50) null, statdate datetime null,
    active      int not null default 0, checkcode nvarchar(200) null,
    applystate  int not null default 0,
    renrenuid   int null
);
create table F2_User (                       -- the members shown by the site: registered or taken from another site
    fid         int identity primary key,
    fname       nvarchar(50) null,              -- the space's name in its address
    nickname    nvarchar(50) not null,
    type        int not null default 0,         -- 1: a registered member (memberid)
    memberid    int null references F2_Member(useridx),
    hidden      bit not null default 0,
    sitename    nvarchar(50) null, s_id int not null default 0, s_uid nvarchar(100) null,
    email       nvarchar(100) null,
    userheadpic nvarchar(200) null,
    firenums    int not null default 0, viewnums int not null default 0,
    birthday    datetime null, province nvarchar(50) null, city nvarchar(50) null, homecity nvarchar(50) null,
    bodyheight  int not null default 0, bodyweight int not null default 0,
    chestline   int not null default 0, waistline int not null default 0, hipline int not null default 0,
    job         nvarchar(50) null, star int not null default 0, chartype int not null default 0,
    tag         nvarchar(200) null,
    is5show     bit not null default 0, isvip bit not null default 0,
    addtime     datetime not null default getdate()
);
create table F2_Album (
    aid      int identity primary key,
    fid      int not null references F2_User(fid),
    aname    nvarchar(100) not null,
    acover   nvarchar(200) null,
    anum     int not null default 0,
    viewNum  int not null default 0, dingcount int not null default 0, favcount int not null default 0,
    giftcount int not null default 0, tagcount int not null default 0,
    tagsview nvarchar(1000) null,
    type     int not null default 0,
    ishot    bit not null default 0, isqq360 bit not null default 0,
    addtime  datetime not null default getdate()
);
create table F2_Pic (
    pid     int identity primary key,
    aid     int not null references F2_Album(aid),
    fid     int not null,
    purl    nvarchar(200) not null, spurl nvarchar(200) null,
    picdesc nvarchar(200) null, width int null, height int null, size int null,
    addtime datetime not null default getdate()
);
create table F2_Tag (aid int not null, userid nvarchar(50) not null, photo nvarchar(200) null, tagname nvarchar(50) not null, addtime datetime not null default getdate());
create table F2_Action (                     -- 1: new pictures, 2: a gift, 3: a notice; ding and favourites on albums
    id int identity primary key, fid int not null, aid int null, userid nvarchar(50) null, headurl nvarchar(200) null,
    action int not null, kind nvarchar(10) null, info nvarchar(500) null, addtime datetime not null default getdate()
);
create table F2_GiftType (gifttype int primary key, GiftName nvarchar(50) not null, GiftImg nvarchar(200) null, GiftMoney int not null default 0, FireNum int not null default 0);
create table F2_Gift (
    offerId int identity primary key, fid int not null, useridx int not null, userid nvarchar(50) null, userface nvarchar(200) null,
    gifttype int not null, giftname nvarchar(50) null, giftcount int not null default 1, giftmoney int not null default 0, firenum int not null default 0,
    sendTime datetime not null default getdate()
);
create table F2_Comment (
    CID int identity primary key, CType int not null, DataID int not null, OwnerIdx int not null, ObserverIdx int not null,
    ObserverId nvarchar(50) null, ObserverName nvarchar(50) null, CContent nvarchar(2000) not null,
    TParent int not null default 0, TStep int not null default 0, IsSecret int not null default 0, AddTime datetime not null default getdate()
);
create table F2_Lock (lockvalue nvarchar(100) primary key);          -- locked IPs and member ids
create table F2_Province (pid int primary key, pro nvarchar(50) not null);
create table F2_City (cid int primary key, pid int not null, city nvarchar(50) not null);
create table F2_IPTable (ipfromint bigint not null primary key, iptoint bigint not null, Pid int null, Cid int null, Type nvarchar(20) null, IsBar nvarchar(10) null, IPAddress nvarchar(100) null);
insert into F2_IPTable (ipfromint, iptoint) values (0, 4294967295);   -- one range for every address: the start's hash levels need a row
create table F2_Notice (id int identity primary key, title nvarchar(200) not null, url nvarchar(200) null, addtime datetime not null default getdate());
create table F2_ChangePic (id int identity primary key, title nvarchar(200) null, picurl nvarchar(200) not null, linkurl nvarchar(200) null, sortno int not null default 0);
create table F2_QuestionUser (id int identity primary key, qid int not null, username nvarchar(50) null, sex int null, age int null, education int null, salary int null,
    usertel nvarchar(50) null, useraddress nvarchar(200) null, remark nvarchar(1000) null, userip nvarchar(50) null, addtime datetime not null default getdate());
create table F2_QuestionItem (itemid int not null, answer int not null, qid int not null, itemname nvarchar(200) null, answername nvarchar(200) null, count int not null default 0, primary key (itemid, answer));
create table F2_Poll (id int identity primary key, fid int not null, ip nvarchar(50) not null, polldate datetime not null default getdate());
create table F2_Game (gameid nvarchar(50) primary key, email nvarchar(100) not null, ip nvarchar(50) null, sharetimes int not null default 0, addtime datetime not null default getdate());
create table F2_GameFriend (gameid nvarchar(50) not null, ip nvarchar(50) not null, addtime datetime not null default getdate());
create table F2_Invite (email nvarchar(100) not null, code nvarchar(200) not null, job nvarchar(50) null, pic nvarchar(200) null, xml ntext null, addtime datetime not null default getdate());
create table F2_HotKeyword (keyword nvarchar(50) primary key, sortno int not null default 0);
create table F2_Job (id int primary key, JobName nvarchar(50) not null);
create table F2_Type (TypeId int primary key, TypeName nvarchar(50) not null, UseIntro nvarchar(200) null);
create table F2_TypeTag (TypeId int not null, TagName nvarchar(50) not null);
create table F2_Recommend (id int identity primary key, type int not null, category nvarchar(50) null, categoryname nvarchar(50) null,
    subcategoryname nvarchar(100) null, subcategoryurl nvarchar(200) null, addtime datetime not null default getdate());
go

-- Users and members ------------------------------------------------------------------------------
create procedure F2_User_GetByID @fid int as
    select * from F2_User where fid=@fid and hidden=0;
go
create procedure F2_User_GetByIDInDB @fid int as
    select * from F2_User where fid=@fid;
go
create procedure F2_User_GetSiteUserById @fid int as
    select * from F2_User where memberid=@fid;
go
create procedure F2_User_GetSiteUserByEmail @email nvarchar(100) as
    select fid, s_uid, userheadpic, nickname from F2_User where email=@email;
go
create procedure F2_User_GetFid @fname nvarchar(50) as
    select fid from F2_User where fname=@fname;
go
create procedure F2_User_SelectNameByFid @fid int as
    select nickname from F2_User where fid=@fid;
go
create procedure F2_User_Locked as
    select lockvalue from F2_Lock;
go
create procedure F2_User_UpdateHead @fid int, @userheadpic nvarchar(200) as
    update F2_User set userheadpic=@userheadpic where memberid=@fid;
    update F2_Member set userphoto=@userheadpic where useridx=@fid;
go
create procedure F2_User_UpdateInfo @fid int, @nickname nvarchar(50), @birthday datetime, @city nvarchar(50), @homecity nvarchar(50),
    @bodyheight int, @bodyweight int, @chestline int, @waistline int, @hipline int, @job nvarchar(50) as
    update F2_User set nickname=@nickname, birthday=@birthday, city=@city, homecity=@homecity, bodyheight=@bodyheight, bodyweight=@bodyweight,
        chestline=@chestline, waistline=@waistline, hipline=@hipline, job=@job where fid=@fid;
go
create procedure F2_Select_5ShowUser as
    select top 5 * from F2_User where is5show=1 and hidden=0 order by firenums desc;
go
create procedure F2_Select_5ShowUserAll @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_User where is5show=1 and hidden=0;
    select * from (select row_number() over(order by firenums desc) rn, * from F2_User where is5show=1 and hidden=0) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Member_CheckEmailExists @email nvarchar(100) as
    select case when exists(select 1 from F2_Member where useremail=@email) then 1 else 0 end;
go
create procedure F2_Member_CheckCodeExists @code nvarchar(200) as
    select case when exists(select 1 from F2_Invite where code=@code) then 1 else 0 end;
go
create procedure F2_Member_CheckUserName @userid nvarchar(50) as
    select case when exists(select 1 from F2_Member where userid=@userid) then 1 else 0 end;
go
create procedure F2_Member_UpdateApplyState @idx int, @isthrough int as
    update F2_Member set applystate=@isthrough where useridx=@idx;
go
create procedure F2_Member_LoginWeb @email nvarchar(100), @pwd nvarchar(100), @ip nvarchar(50) as
    update F2_Member set lastlogin=getdate(), lastip=@ip where (useremail=@email or userid=@email) and userpwd=@pwd;
    select useridx, nickname, useremail, userphoto from F2_Member where (useremail=@email or userid=@email) and userpwd=@pwd;
go
-- 0: no such code, 1: activated, 2: active already.
create procedure F2_Member_ActiveOne @email nvarchar(100), @code nvarchar(200) as
    if not exists(select 1 from F2_Member where useremail=@email) select 0;
    else if exists(select 1 from F2_Member where useremail=@email and active=1) select 2;
    else begin update F2_Member set active=1, checkcode=@code where useremail=@email; select 1; end
go
create procedure F2_Member_FindPwdByEmail @email nvarchar(100) as
    select userpwd from F2_Member where useremail=@email;
go
create procedure F2_Member_InsertInviteCode @email nvarchar(100), @job nvarchar(50), @pic nvarchar(200), @xml ntext, @code nvarchar(200) as
    insert into F2_Invite(email, code, job, pic, xml) values(@email, @code, @job, @pic, @xml);
go
-- The new member's id and space; 0 when the name is taken.
create procedure F2_Member_Insert @userid nvarchar(50), @nickname nvarchar(50), @password nvarchar(100), @sex int, @age int, @birthday nvarchar(8),
    @province int, @city int, @level int, @email nvarchar(100), @ip nvarchar(50), @regsource int, @introducer nvarchar(50) as
    if exists(select 1 from F2_Member where userid=@userid) begin select 0; return; end
    insert into F2_Member(userid, nickname, useremail, userpwd, sex, age, birthday, province, city, level, regip, regsource, introducer)
        values(@userid, @nickname, @email, @password, @sex, @age, @birthday, @province, @city, @level, @ip, @regsource, @introducer);
    declare @id int; set @id = scope_identity();
    insert into F2_User(nickname, type, memberid, email) values(@nickname, 1, @id, @email);
    select @id;
go
create procedure F2_Member_UpdateStatByDate @userid nvarchar(50) as
    update F2_Member set statdate=getdate() where userid=@userid;
go
create procedure F2_Member_UpdatePassword @useridx int, @oldpwd nvarchar(100), @newpwd nvarchar(100) as
    update F2_Member set userpwd=@newpwd where useridx=@useridx and userpwd=@oldpwd;
go
create procedure F2_RenRen_MemberByUid @renrenuid int as
    select useridx, nickname, useremail, userphoto from F2_Member where renrenuid=@renrenuid;
go
create procedure F2_Reg_GameShareTimes @email nvarchar(100) as
    select isnull(sum(sharetimes), 0) from F2_Game where email=@email;
go
create procedure F2_Reg_SendInvite @email nvarchar(100), @code nvarchar(200) as
    insert into F2_Invite(email, code) values(@email, @code);
go

-- Albums and pictures ----------------------------------------------------------------------------
create procedure F2_Album_AddViewTimes @aid int as
    update F2_Album set viewNum=viewNum+1 where aid=@aid;
    update F2_User set viewnums=viewnums+1 where fid=(select fid from F2_Album where aid=@aid);
go
create procedure F2_Album_GetTagsByID @aid int, @useridx int output as
    select @useridx=fid from F2_Album where aid=@aid;
    select tagname, count(*) useNum from F2_Tag where aid=@aid group by tagname order by count(*) desc;
go
create procedure F2_Album_GetActionCount @aid int as
    select u.fid uidx, u.nickname uname, a.aname, a.dingcount ding, a.favcount fav, a.viewNum [view], a.giftcount gift, a.tagcount tag,
        u.s_id, u.s_uid, u.sitename, u.fid, u.nickname realname, datediff(year, u.birthday, getdate()) age, u.job, u.province, u.city,
        (select count(*) from F2_Album where fid=u.fid) albumcount
    from F2_Album a join F2_User u on u.fid=a.fid where a.aid=@aid;
go
create procedure F2_Album_GetByID @aid int as
    select aid, fid, aname, anum, acover from F2_Album where aid=@aid;
go
create procedure F2_Album_GetPrev @aid int as
    select top 1 aid, fid, aname, anum, acover from F2_Album where fid=(select fid from F2_Album where aid=@aid) and aid<@aid order by aid desc;
go
create procedure F2_Album_GetNext @aid int as
    select top 1 aid, fid, aname, anum, acover from F2_Album where fid=(select fid from F2_Album where aid=@aid) and aid>@aid order by aid;
go
create procedure F2_Album_GetByPage @fid int, @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_Album where fid=@fid;
    select * from (select row_number() over(order by aid desc) rn, * from F2_Album where fid=@fid) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Album_GetTagAlbumList @tagkey nvarchar(50), @PageIndex int, @PageSize int, @total int output as
    select @total=count(distinct a.aid) from F2_Album a join F2_Tag t on t.aid=a.aid where t.tagname=@tagkey;
    select * from (select row_number() over(order by a.viewNum desc) rn, a.*, u.nickname, '' caid from F2_Album a join F2_User u on u.fid=a.fid
        where a.aid in (select aid from F2_Tag where tagname=@tagkey)) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Album_IndexHot as
    select top 20 a.*, u.nickname, '' caid from F2_Album a join F2_User u on u.fid=a.fid where a.ishot=1 order by a.viewNum desc;
go
create procedure F2_Album_Novelty @fid int as
    select top 12 p.*, p.aid, '' caid, '' s from F2_Pic p where p.fid=@fid order by p.pid desc;
go
create procedure F2_Album_NoveltyByMemberId @fid int as
    select top 12 p.*, '' caid, '' s from F2_Pic p where p.fid=(select fid from F2_User where memberid=@fid) order by p.pid desc;
go
create procedure F2_Album_PhotoShow @aid int as
    select pid, purl, spurl, picdesc from F2_Pic where aid=@aid order by pid;
go
-- 1: the recommended albums, 2: the hot search keys.
create procedure F2_Album_RecommendOrSearchKey @type int as
    select top 20 * from F2_Recommend where type=@type order by addtime desc;
go
create procedure F2_Album_Someones @fid int as
    select aid, aname, acover, anum, '' caid from F2_Album where fid=@fid order by aid desc;
go
create procedure F2_Album_SomeonesByMemberId @fid int as
    select aid, aname, acover, anum, '' caid from F2_Album where fid=(select fid from F2_User where memberid=@fid) order by aid desc;
go
create procedure F2_Album_Add @fid int, @aname nvarchar(100) as
    insert into F2_Album(fid, aname) select fid, @aname from F2_User where memberid=@fid;
    select isnull(scope_identity(), 0);
go
create procedure F2_Album_Delete @fid int, @aid int as
    delete from F2_Pic where aid=@aid and aid in (select aid from F2_Album a join F2_User u on u.fid=a.fid where u.memberid=@fid);
    delete from F2_Album where aid=@aid and fid=(select fid from F2_User where memberid=@fid);
go
create procedure F2_Album_UpdateCover @fid int, @aid int, @acover nvarchar(200) as
    update F2_Album set acover=@acover where aid=@aid and fid=(select fid from F2_User where memberid=@fid);
go
create procedure F2_Album_UpdateName @fid int, @aid int, @aname nvarchar(100) as
    update F2_Album set aname=@aname where aid=@aid and fid=(select fid from F2_User where memberid=@fid);
go
create procedure F2_Pic_Add @fid int, @aid int, @picurl nvarchar(200), @smallpicurl nvarchar(200), @picdesc nvarchar(200), @width int, @height int, @size int as
    insert into F2_Pic(aid, fid, purl, spurl, picdesc, width, height, size)
        select @aid, fid, @picurl, @smallpicurl, @picdesc, @width, @height, @size from F2_Album where aid=@aid and fid=(select fid from F2_User where memberid=@fid);
    update F2_Album set anum=(select count(*) from F2_Pic where aid=@aid) where aid=@aid;
    insert into F2_Action(fid, aid, action) select fid, @aid, 1 from F2_Album where aid=@aid;
go
create procedure F2_Pic_Delete @fid int, @aid int, @pid int as
    delete from F2_Pic where pid=@pid and aid=@aid and fid=(select fid from F2_User where memberid=@fid);
    update F2_Album set anum=(select count(*) from F2_Pic where aid=@aid) where aid=@aid;
go
create procedure F2_Pic_GetByPage @aid int, @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_Pic where aid=@aid;
    select * from (select row_number() over(order by pid) rn, * from F2_Pic where aid=@aid) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Select_ProvinceAndCity as
    select p.pid id, p.pro Pro, c.city City from F2_Province p join F2_City c on c.pid=p.pid order by p.pid, c.cid;
go
create procedure F2_Select_TypeAndTag as
    select t.TypeId, t.TypeName, t.UseIntro, g.TagName from F2_Type t join F2_TypeTag g on g.TypeId=t.TypeId order by t.TypeId;
go
create procedure F2_Select_Job as
    select id, JobName from F2_Job order by id;
go
create procedure F2_Stat_UserAndTodayPic as
    select (select count(*) from F2_User) usercount, (select count(*) from F2_Pic where datediff(day, addtime, getdate())=0) todaypics;
go
-- The spaces: @filter1/@filter2 are sex and member type (mm_Space) or ranking and order (mm_show).
create procedure F2_BelleSpace @filter1 int, @filter2 int, @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_User where hidden=0 and (@filter2<>2 or isvip=1);
    select * from (select row_number() over(order by case when @filter1=1 then viewnums else firenums end desc) rn, u.*, '' cfid,
            (select top 1 acover from F2_Album where fid=u.fid order by aid desc) acover
        from F2_User u where hidden=0 and (@filter2<>2 or isvip=1)) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Fav_List @fid nvarchar(20), @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_Action where kind='fav' and userid=@fid;
    select * from (select row_number() over(order by x.addtime desc) rn, a.aid, a.aname, a.acover, u.fid, u.nickName, u.userheadpic, u.firenums fireNum, x.addtime sendTime
        from F2_Action x join F2_Album a on a.aid=x.aid join F2_User u on u.fid=a.fid where x.kind='fav' and x.userid=@fid) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Gift_UserList @fid nvarchar(20), @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_Gift where fid=@fid;
    select * from (select row_number() over(order by g.sendTime desc) rn, g.offerId, g.sendTime, t.GiftName, t.GiftImg, g.fid, m.nickname Myname,
            u.nickname nickName, g.userface userheadpic, g.firenum fireNum
        from F2_Gift g join F2_GiftType t on t.gifttype=g.gifttype join F2_User u on u.fid=g.fid left join F2_Member m on m.useridx=g.useridx where g.fid=@fid) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go

-- Albums of the QQ/360 pages ---------------------------------------------------------------------
create procedure F2_QQ360_UpAlbum @aid int as
    select top 1 aid, acover from F2_Album where isqq360=1 and aid<@aid order by aid desc;
go
create procedure F2_QQ360_DownAlbum @aid int as
    select top 1 aid, acover from F2_Album where isqq360=1 and aid>@aid order by aid;
go
create procedure F2_QQ360_MMInfo @aid int as
    select u.nickname, u.birthday, u.job, u.province, u.tag, a.viewNum, a.giftcount view_ocur, a.dingcount, a.favcount
    from F2_Album a join F2_User u on u.fid=a.fid where a.aid=@aid;
go
create procedure F2_QQ360_UpPic @aid int, @idx int as
    select purl from (select row_number() over(order by pid) rn, purl from F2_Pic where aid=@aid) t where rn=@idx;
go
create procedure F2_QQ360_DownPic @aid int, @idx int as
    select purl from (select row_number() over(order by pid) rn, purl from F2_Pic where aid=@aid) t where rn=@idx+2;
go

-- Actions: ding, favourites, tags, gifts, comments -----------------------------------------------
create procedure F2_Action_Info @fid int as
    select top 50 * from F2_Action where fid=@fid and action in (1,2,3) order by addtime desc;
go
create procedure F2_Action_InfoByMemberId @fid int as
    select top 50 * from F2_Action where fid=(select fid from F2_User where memberid=@fid) and action in (1,2,3) order by addtime desc;
go
-- 1: done, 0: done before by this member.
create procedure F2_Action_InsertDing @aid int, @userid nvarchar(50), @headurl nvarchar(200) as
    if exists(select 1 from F2_Action where aid=@aid and userid=@userid and kind='ding') begin select 0; return; end
    insert into F2_Action(fid, aid, userid, headurl, action, kind) select fid, @aid, @userid, @headurl, 0, 'ding' from F2_Album where aid=@aid;
    update F2_Album set dingcount=dingcount+1 where aid=@aid;
    update F2_User set firenums=firenums+1 where fid=(select fid from F2_Album where aid=@aid);
    select 1;
go
create procedure F2_Action_InsertFav @aid int, @userid nvarchar(50), @headurl nvarchar(200) as
    if exists(select 1 from F2_Action where aid=@aid and userid=@userid and kind='fav') begin select 0; return; end
    insert into F2_Action(fid, aid, userid, headurl, action, kind) select fid, @aid, @userid, @headurl, 0, 'fav' from F2_Album where aid=@aid;
    update F2_Album set favcount=favcount+1 where aid=@aid;
    select 1;
go
create procedure F2_Action_InsertGift @userid nvarchar(50), @useridx int, @userface nvarchar(200), @fid int, @giftname nvarchar(50),
    @gifttype int, @giftcount int, @giftmoney int, @firenum int as
    insert into F2_Gift(fid, useridx, userid, userface, gifttype, giftname, giftcount, giftmoney, firenum)
        values(@fid, @useridx, @userid, @userface, @gifttype, @giftname, @giftcount, @giftmoney, @firenum);
    update F2_User set firenums=firenums+@firenum where fid=@fid;
    insert into F2_Action(fid, userid, headurl, action, info) values(@fid, @userid, @userface, 2, @giftname);
    select 1;
go
create procedure F2_Gift_SelectType as
    select * from F2_GiftType order by gifttype;
go
create procedure F2_Gift_Someones @fid int as
    select top 20 g.*, t.GiftName, t.GiftImg from F2_Gift g join F2_GiftType t on t.gifttype=g.gifttype where g.fid=@fid order by g.sendTime desc;
go
create procedure F2_Gift_SomeonesByMemberId @fid int as
    select top 20 g.*, t.GiftName, t.GiftImg from F2_Gift g join F2_GiftType t on t.gifttype=g.gifttype
    where g.fid=(select fid from F2_User where memberid=@fid) order by g.sendTime desc;
go
create procedure F2_Tag_CountByUser @aid int, @userid nvarchar(50) as
    select count(*) from F2_Tag where aid=@aid and userid=@userid;
go
create procedure F2_Tag_Set @aid int, @userid nvarchar(50), @photo nvarchar(200), @tagname nvarchar(50) as
    insert into F2_Tag(aid, userid, photo, tagname) values(@aid, @userid, @photo, @tagname);
    update F2_Album set tagcount=tagcount+1 where aid=@aid;
go
create procedure F2_Tag_GetByAlbum @aid int as
    select tagname, count(*) useNum from F2_Tag where aid=@aid group by tagname order by count(*) desc;
go
create procedure F2_Tag_UpdateView @aid int, @tags nvarchar(1000) as
    update F2_Album set tagsview=@tags where aid=@aid;
go
create procedure F2_Comment_TodayCount @fid int, @observerid nvarchar(50) as
    select count(*) from F2_Comment where DataID=@fid and ObserverId=@observerid and datediff(day, AddTime, getdate())=0;
go
create procedure F2_Comment_InsertOne @ctype int, @dataid int, @owneridx int, @observeridx int, @observerid nvarchar(50), @observername nvarchar(50),
    @ccontent nvarchar(2000), @tparent int, @tstep int, @issecret int as
    insert into F2_Comment(CType, DataID, OwnerIdx, ObserverIdx, ObserverId, ObserverName, CContent, TParent, TStep, IsSecret)
        values(@ctype, @dataid, @owneridx, @observeridx, @observerid, @observername, @ccontent, @tparent, @tstep, @issecret);
go
create procedure F2_Comment_SelectList @fid int, @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_Comment where DataID=@fid;
    select * from (select row_number() over(order by CID desc) rn, *, ObserverIdx Secreter from F2_Comment where DataID=@fid) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Comment_DeleteOne @cid int as
    delete from F2_Comment where CID=@cid or TParent=@cid;
go

-- Polls and games --------------------------------------------------------------------------------
-- The @result'th member of the PK poll (and the one after, against), with the count of votes.
create procedure F2_Poll_GetGame @ip nvarchar(50), @result int as
    select fid, nickname, acover, countPoll from (select row_number() over(order by u.fid) rn, u.fid, u.nickname,
        (select top 1 acover from F2_Album where fid=u.fid order by aid desc) acover, (select count(*) from F2_Poll where fid=u.fid) countPoll
        from F2_User u where u.hidden=0) t where rn=@result;
go
create procedure F2_Poll_GetGameAgainst @ip nvarchar(50), @result int as
    select fid, nickname, acover, countPoll from (select row_number() over(order by u.fid) rn, u.fid, u.nickname,
        (select top 1 acover from F2_Album where fid=u.fid order by aid desc) acover, (select count(*) from F2_Poll where fid=u.fid) countPoll
        from F2_User u where u.hidden=0) t where rn=@result+1;
go
create procedure F2_Poll_ListCount as
    select count(*) from F2_Poll;
go
-- One vote a day for an IP and a member.
create procedure F2_Poll_InsertUser @fid int, @ip nvarchar(50) as
    if not exists(select 1 from F2_Poll where fid=@fid and ip=@ip and datediff(day, polldate, getdate())=0)
        insert into F2_Poll(fid, ip) values(@fid, @ip);
go
create procedure F2_Poll_InsertUserDate @fid int, @ip nvarchar(50), @date nvarchar(50) as
    update F2_User set firenums=firenums+1 where fid=@fid;
go
create procedure F2_Poll_DayMore @ip nvarchar(50), @PageIndex int, @PageSize int, @total int output as
    select @total=count(distinct fid) from F2_Poll where datediff(day, polldate, getdate())=0;
    select * from (select row_number() over(order by count(*) desc) rn, p.fid, u.nickname, count(*) countPoll
        from F2_Poll p join F2_User u on u.fid=p.fid where datediff(day, p.polldate, getdate())=0 group by p.fid, u.nickname) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Poll_More @top int, @ip nvarchar(50) as
    select top (@top) p.fid, u.nickname, count(*) countPoll from F2_Poll p join F2_User u on u.fid=p.fid group by p.fid, u.nickname order by count(*) desc;
go
create procedure F2_Game_InsertInfo @email nvarchar(100), @gameid nvarchar(50), @ip nvarchar(50) as
    if exists(select 1 from F2_Game where gameid=@gameid) begin update F2_Game set sharetimes=sharetimes+1 where gameid=@gameid; select '1'; return; end
    insert into F2_Game(gameid, email, ip) values(@gameid, @email, @ip);
    select '1';
go
create procedure F2_Game_UserCount @email nvarchar(100), @ip nvarchar(50) as
    select count(*) from F2_Game where email=@email;
go
create procedure F2_Game_FriendIps @gameid nvarchar(50) as
    select ip from F2_GameFriend where gameid=@gameid;
go
create procedure F2_Game_StarterIp @gameid nvarchar(50) as
    select ip from F2_Game where gameid=@gameid;
go
create procedure F2_Game_InsertFriend @gameid nvarchar(50), @ip nvarchar(50) as
    insert into F2_GameFriend(gameid, ip) values(@gameid, @ip);
go
create procedure F2_Game_Update @gameid nvarchar(50) as
    update F2_Game set sharetimes=sharetimes+1 where gameid=@gameid;
go

-- Ranks, popularity, notices, questionnaire, provinces, IP table, search ---------------------------
create procedure F2_Rank_mmRank @top int as
    select top (@top) fid, nickname, userheadpic, firenums fireNum, s_uid, sitename Acount, '' cfid from F2_User where hidden=0 order by firenums desc;
go
create procedure F2_Rank_Offer @top int as
    select top (@top) g.useridx offerid, m.nickname Myname, u.fid, u.nickname Nickname, u.userheadpic UserHeadPic, sum(g.firenum) FireNum
    from F2_Gift g join F2_Member m on m.useridx=g.useridx join F2_User u on u.memberid=g.useridx
    group by g.useridx, m.nickname, u.fid, u.nickname, u.userheadpic order by sum(g.firenum) desc;
go
create procedure F2_Rank_HotKeywords as
    declare @s nvarchar(1000); set @s = '';
    select @s = @s + case when @s='' then '' else ',' end + keyword from F2_HotKeyword order by sortno;
    select @s;
go
create procedure F2_Rank_SearchAlbum @PageIndex int, @PageSize int, @type int, @char int, @age int, @job int, @star int, @bust int, @waist int,
    @hips int, @height int, @weight int, @pro nvarchar(50), @city nvarchar(50), @pro2 nvarchar(50), @city2 nvarchar(50), @total int output as
    select * into #m from F2_User u where hidden=0
        and (@char=0 or chartype=@char) and (@age=0 or datediff(year, birthday, getdate())=@age)
        and (@job=0 or job=(select JobName from F2_Job where id=@job)) and (@star=0 or star=@star)
        and (@bust=0 or chestline=@bust) and (@waist=0 or waistline=@waist) and (@hips=0 or hipline=@hips)
        and (@height=0 or bodyheight=@height) and (@weight=0 or bodyweight=@weight)
        and (@pro='' or province=@pro) and (@city='' or city=@city) and (@pro2='' or province=@pro2) and (@city2='' or homecity=@city2)
        and (@type=0 or exists(select 1 from F2_Album where fid=u.fid and type=@type));
    select @total=count(*) from #m;
    select * from (select row_number() over(order by m.firenums desc) rn, m.fid, m.nickname,
            (select top 1 aid from F2_Album where fid=m.fid order by aid desc) aid,
            (select top 1 acover from F2_Album where fid=m.fid order by aid desc) acover,
            (select count(*) from F2_Pic where fid=m.fid) picNum from #m m) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Popularity_Rank @size int as
    select top (@size) fid, nickname Nickname, userheadpic UserHeadPic, firenums FireNum, row_number() over(order by firenums desc) number, sitename source
    from F2_User where hidden=0 order by firenums desc;
go
create procedure F2_Popularity_AlbumTop @size int as
    select top (@size) u.fid, u.nickname, u.job, a.acover, a.anum from F2_Album a join F2_User u on u.fid=a.fid where u.hidden=0 order by a.viewNum desc;
go
create procedure F2_Popularity_NewSpaces as
    select top 20 u.fid, u.nickname, u.job, a.acover, a.anum from F2_User u
        cross apply (select top 1 acover, anum from F2_Album where fid=u.fid order by aid desc) a
    where u.hidden=0 order by u.addtime desc;
go
create procedure F2_Info_DefaultChangePic as
    select * from F2_ChangePic order by sortno;
go
create procedure F2_Info_Notices as
    select top 10 * from F2_Notice order by addtime desc;
go
create procedure F2_Question_CheckIP @ip nvarchar(50) as
    select count(*) from F2_QuestionUser where userip=@ip;
go
create procedure F2_Question_InsertUser @qid int, @username nvarchar(50), @sex int, @age int, @education int, @salary int,
    @usertel nvarchar(50), @useraddress nvarchar(200), @remark nvarchar(1000), @userip nvarchar(50) as
    insert into F2_QuestionUser(qid, username, sex, age, education, salary, usertel, useraddress, remark, userip)
        values(@qid, @username, @sex, @age, @education, @salary, @usertel, @useraddress, @remark, @userip);
go
create procedure F2_Question_UpdateItemCount @itemid int, @answer int as
    update F2_QuestionItem set count=count+1 where itemid=@itemid and answer=@answer;
go
create procedure F2_Question_Result @qid int as
    select itemid, itemname, answer, answername, count from F2_QuestionItem where qid=@qid order by itemid, answer;
go
create procedure F2_Question_ResultB @qid int as
    select sex, age, education, salary, count(*) count from F2_QuestionUser where qid=@qid group by sex, age, education, salary;
go
create procedure F2_Province_Get as
    select pid, pro from F2_Province order by pid;
go
create procedure F2_City_Get @pid int as
    select cid, city from F2_City where pid=@pid order by cid;
go
create procedure F2_IPTable_Get as
    select ipfromint, iptoint, Pid, Cid, Type, IsBar, IPAddress from F2_IPTable order by ipfromint;
go
-- The words of every album for the search index: the album id first.
create procedure F2_Search_IndexSource as
    select a.aid, a.aname, a.tagsview, u.nickname, u.province, u.city, u.job from F2_Album a join F2_User u on u.fid=a.fid where u.hidden=0;
go

-- The photo service of the site (the first commit's WebService.asmx) ---------------------------------
create procedure F2_Select_5ShowPhoto @PageIndex int, @PageSize int as
    select * from (select row_number() over(order by firenums desc) rn, fid, nickname, userheadpic, firenums from F2_User where is5show=1 and hidden=0) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Select_5ShowPhotoByType @PageIndex int, @PageSize int, @type varchar(50) as
    select * from (select row_number() over(order by u.firenums desc) rn, u.fid, u.nickname, u.userheadpic, u.firenums from F2_User u
        where u.is5show=1 and u.hidden=0 and exists(select 1 from F2_Album a join F2_Type t on t.TypeId=a.type where a.fid=u.fid and t.TypeName=@type)) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Select_5ShowPhotoByKey @PageIndex int, @PageSize int, @key varchar(50) as
    select * from (select row_number() over(order by firenums desc) rn, fid, nickname, userheadpic, firenums from F2_User
        where is5show=1 and hidden=0 and (nickname like '%'+@key+'%' or tag like '%'+@key+'%')) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Select_5ShowPhotoTypeList as
    select TypeId, TypeName from F2_Type order by TypeId;
go
create procedure F2_Select_5ShowPhotoHotSearch as
    select keyword from F2_HotKeyword order by sortno;
go
create procedure F2_Select_5ShowPhotoPicByFID @PageIndex int, @PageSize int, @fid int as
    select * from (select row_number() over(order by pid desc) rn, pid, aid, purl, spurl, picdesc from F2_Pic where fid=@fid) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go

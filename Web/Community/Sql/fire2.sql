-- The community and album site's database (web.config appSettings fire2): the tables and the F2_...
-- stored procedures that the Facade layer (Web/Community/Facade) calls. SQL Server 2005 or later.
-- Pages are 0-based (@PageIndex); a paged procedure gives the count of all rows in @total.
-- The pages add the encrypted ids (caid, cfid) and small pictures (s) they need themselves; where a page
-- reads one it does not add, the procedure gives an empty column and the Facade fills it in.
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
    isvip       bit not null default 0,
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
create table F2_QuestionUser (id int identity primary key, qid int not null, username nvarchar(50) null, sex int null, age int null, education int null, salary int null,
    usertel nvarchar(50) null, useraddress nvarchar(200) null, remark nvarchar(1000) null, userip nvarchar(50) null, addtime datetime not null default getdate());
create table F2_QuestionItem (itemid int not null, answer int not null, qid int not null, itemname nvarchar(200) null, answername nvarchar(200) null, count int not null default 0, primary key (itemid, answer));
create table F2_Poll (id int identity primary key, fid int not null, ip nvarchar(50) not null, polldate datetime not null default getdate());
create table F2_Game (gameid nvarchar(50) primary key, email nvarchar(100) not null, ip nvarchar(50) null, sharetimes int not null default 0, addtime datetime not null default getdate());
create table F2_GameFriend (gameid nvarchar(50) not null, ip nvarchar(50) not null, addtime datetime not null default getdate());
create table F2_Invite (email nvarchar(100) not null, code nvarchar(200) not null, job nvarchar(50) null, pic nvarchar(200) null, xml ntext null, addtime datetime not null default getdate());
create table F2_Job (id int primary key, JobName nvarchar(50) not null, TypeId int not null, TypeName nvarchar(50) not null, UseIntro nvarchar(50) null);   -- jobs in their groups
create table F2_Type (TypeId int primary key, TypeName nvarchar(50) not null, UseIntro nvarchar(200) null);   -- album types: an album is of the types of its tags
create table F2_TypeTag (TypeId int not null, TagName nvarchar(50) not null);
-- Lookup rows: provinces and their cities (cid: the province's number times 100 plus the city's).
insert into F2_Province (pid, pro) values (1, N'北京'), (2, N'天津'), (3, N'河北'), (4, N'山西'), (5, N'内蒙古'), (6, N'辽宁'), (7, N'吉林'), (8, N'黑龙江'), (9, N'上海'), (10, N'江苏'), (11, N'浙江'), (12, N'安徽'), (13, N'福建'), (14, N'江西'), (15, N'山东'), (16, N'河南'), (17, N'湖北'), (18, N'湖南'), (19, N'广东'), (20, N'广西'), (21, N'海南'), (22, N'重庆'), (23, N'四川'), (24, N'贵州'), (25, N'云南'), (26, N'西藏'), (27, N'陕西'), (28, N'甘肃'), (29, N'青海'), (30, N'宁夏'), (31, N'新疆'), (32, N'香港'), (33, N'澳门'), (34, N'台湾');
insert into F2_City (cid, pid, city) values (101, 1, N'东城'), (102, 1, N'西城'), (103, 1, N'朝阳'), (104, 1, N'海淀'), (105, 1, N'丰台'), (106, 1, N'石景山'), (107, 1, N'门头沟'), (108, 1, N'房山'), (109, 1, N'通州'), (110, 1, N'顺义'), (111, 1, N'昌平'), (112, 1, N'大兴'), (113, 1, N'怀柔'), (114, 1, N'平谷'), (115, 1, N'密云'), (116, 1, N'延庆');
insert into F2_City (cid, pid, city) values (201, 2, N'和平'), (202, 2, N'河东'), (203, 2, N'河西'), (204, 2, N'南开'), (205, 2, N'河北'), (206, 2, N'红桥'), (207, 2, N'东丽'), (208, 2, N'西青'), (209, 2, N'津南'), (210, 2, N'北辰'), (211, 2, N'武清'), (212, 2, N'宝坻'), (213, 2, N'滨海新区'), (214, 2, N'宁河'), (215, 2, N'静海'), (216, 2, N'蓟州');
insert into F2_City (cid, pid, city) values (301, 3, N'石家庄'), (302, 3, N'唐山'), (303, 3, N'秦皇岛'), (304, 3, N'邯郸'), (305, 3, N'邢台'), (306, 3, N'保定'), (307, 3, N'张家口'), (308, 3, N'承德'), (309, 3, N'沧州'), (310, 3, N'廊坊'), (311, 3, N'衡水');
insert into F2_City (cid, pid, city) values (401, 4, N'太原'), (402, 4, N'大同'), (403, 4, N'阳泉'), (404, 4, N'长治'), (405, 4, N'晋城'), (406, 4, N'朔州'), (407, 4, N'晋中'), (408, 4, N'运城'), (409, 4, N'忻州'), (410, 4, N'临汾'), (411, 4, N'吕梁');
insert into F2_City (cid, pid, city) values (501, 5, N'呼和浩特'), (502, 5, N'包头'), (503, 5, N'乌海'), (504, 5, N'赤峰'), (505, 5, N'通辽'), (506, 5, N'鄂尔多斯'), (507, 5, N'呼伦贝尔'), (508, 5, N'巴彦淖尔'), (509, 5, N'乌兰察布'), (510, 5, N'兴安盟'), (511, 5, N'锡林郭勒盟'), (512, 5, N'阿拉善盟');
insert into F2_City (cid, pid, city) values (601, 6, N'沈阳'), (602, 6, N'大连'), (603, 6, N'鞍山'), (604, 6, N'抚顺'), (605, 6, N'本溪'), (606, 6, N'丹东'), (607, 6, N'锦州'), (608, 6, N'营口'), (609, 6, N'阜新'), (610, 6, N'辽阳'), (611, 6, N'盘锦'), (612, 6, N'铁岭'), (613, 6, N'朝阳'), (614, 6, N'葫芦岛');
insert into F2_City (cid, pid, city) values (701, 7, N'长春'), (702, 7, N'吉林'), (703, 7, N'四平'), (704, 7, N'辽源'), (705, 7, N'通化'), (706, 7, N'白山'), (707, 7, N'松原'), (708, 7, N'白城'), (709, 7, N'延边');
insert into F2_City (cid, pid, city) values (801, 8, N'哈尔滨'), (802, 8, N'齐齐哈尔'), (803, 8, N'鸡西'), (804, 8, N'鹤岗'), (805, 8, N'双鸭山'), (806, 8, N'大庆'), (807, 8, N'伊春'), (808, 8, N'佳木斯'), (809, 8, N'七台河'), (810, 8, N'牡丹江'), (811, 8, N'黑河'), (812, 8, N'绥化'), (813, 8, N'大兴安岭');
insert into F2_City (cid, pid, city) values (901, 9, N'黄浦'), (902, 9, N'徐汇'), (903, 9, N'长宁'), (904, 9, N'静安'), (905, 9, N'普陀'), (906, 9, N'虹口'), (907, 9, N'杨浦'), (908, 9, N'闵行'), (909, 9, N'宝山'), (910, 9, N'嘉定'), (911, 9, N'浦东新区'), (912, 9, N'金山'), (913, 9, N'松江'), (914, 9, N'青浦'), (915, 9, N'奉贤'), (916, 9, N'崇明');
insert into F2_City (cid, pid, city) values (1001, 10, N'南京'), (1002, 10, N'无锡'), (1003, 10, N'徐州'), (1004, 10, N'常州'), (1005, 10, N'苏州'), (1006, 10, N'南通'), (1007, 10, N'连云港'), (1008, 10, N'淮安'), (1009, 10, N'盐城'), (1010, 10, N'扬州'), (1011, 10, N'镇江'), (1012, 10, N'泰州'), (1013, 10, N'宿迁');
insert into F2_City (cid, pid, city) values (1101, 11, N'杭州'), (1102, 11, N'宁波'), (1103, 11, N'温州'), (1104, 11, N'嘉兴'), (1105, 11, N'湖州'), (1106, 11, N'绍兴'), (1107, 11, N'金华'), (1108, 11, N'衢州'), (1109, 11, N'舟山'), (1110, 11, N'台州'), (1111, 11, N'丽水');
insert into F2_City (cid, pid, city) values (1201, 12, N'合肥'), (1202, 12, N'芜湖'), (1203, 12, N'蚌埠'), (1204, 12, N'淮南'), (1205, 12, N'马鞍山'), (1206, 12, N'淮北'), (1207, 12, N'铜陵'), (1208, 12, N'安庆'), (1209, 12, N'黄山'), (1210, 12, N'滁州'), (1211, 12, N'阜阳'), (1212, 12, N'宿州'), (1213, 12, N'六安'), (1214, 12, N'亳州'), (1215, 12, N'池州'), (1216, 12, N'宣城');
insert into F2_City (cid, pid, city) values (1301, 13, N'福州'), (1302, 13, N'厦门'), (1303, 13, N'莆田'), (1304, 13, N'三明'), (1305, 13, N'泉州'), (1306, 13, N'漳州'), (1307, 13, N'南平'), (1308, 13, N'龙岩'), (1309, 13, N'宁德');
insert into F2_City (cid, pid, city) values (1401, 14, N'南昌'), (1402, 14, N'景德镇'), (1403, 14, N'萍乡'), (1404, 14, N'九江'), (1405, 14, N'新余'), (1406, 14, N'鹰潭'), (1407, 14, N'赣州'), (1408, 14, N'吉安'), (1409, 14, N'宜春'), (1410, 14, N'抚州'), (1411, 14, N'上饶');
insert into F2_City (cid, pid, city) values (1501, 15, N'济南'), (1502, 15, N'青岛'), (1503, 15, N'淄博'), (1504, 15, N'枣庄'), (1505, 15, N'东营'), (1506, 15, N'烟台'), (1507, 15, N'潍坊'), (1508, 15, N'济宁'), (1509, 15, N'泰安'), (1510, 15, N'威海'), (1511, 15, N'日照'), (1512, 15, N'临沂'), (1513, 15, N'德州'), (1514, 15, N'聊城'), (1515, 15, N'滨州'), (1516, 15, N'菏泽');
insert into F2_City (cid, pid, city) values (1601, 16, N'郑州'), (1602, 16, N'开封'), (1603, 16, N'洛阳'), (1604, 16, N'平顶山'), (1605, 16, N'安阳'), (1606, 16, N'鹤壁'), (1607, 16, N'新乡'), (1608, 16, N'焦作'), (1609, 16, N'濮阳'), (1610, 16, N'许昌'), (1611, 16, N'漯河'), (1612, 16, N'三门峡'), (1613, 16, N'南阳'), (1614, 16, N'商丘'), (1615, 16, N'信阳'), (1616, 16, N'周口'), (1617, 16, N'驻马店'), (1618, 16, N'济源');
insert into F2_City (cid, pid, city) values (1701, 17, N'武汉'), (1702, 17, N'黄石'), (1703, 17, N'十堰'), (1704, 17, N'宜昌'), (1705, 17, N'襄阳'), (1706, 17, N'鄂州'), (1707, 17, N'荆门'), (1708, 17, N'孝感'), (1709, 17, N'荆州'), (1710, 17, N'黄冈'), (1711, 17, N'咸宁'), (1712, 17, N'随州'), (1713, 17, N'恩施'), (1714, 17, N'仙桃'), (1715, 17, N'潜江'), (1716, 17, N'天门'), (1717, 17, N'神农架');
insert into F2_City (cid, pid, city) values (1801, 18, N'长沙'), (1802, 18, N'株洲'), (1803, 18, N'湘潭'), (1804, 18, N'衡阳'), (1805, 18, N'邵阳'), (1806, 18, N'岳阳'), (1807, 18, N'常德'), (1808, 18, N'张家界'), (1809, 18, N'益阳'), (1810, 18, N'郴州'), (1811, 18, N'永州'), (1812, 18, N'怀化'), (1813, 18, N'娄底'), (1814, 18, N'湘西');
insert into F2_City (cid, pid, city) values (1901, 19, N'广州'), (1902, 19, N'韶关'), (1903, 19, N'深圳'), (1904, 19, N'珠海'), (1905, 19, N'汕头'), (1906, 19, N'佛山'), (1907, 19, N'江门'), (1908, 19, N'湛江'), (1909, 19, N'茂名'), (1910, 19, N'肇庆'), (1911, 19, N'惠州'), (1912, 19, N'梅州'), (1913, 19, N'汕尾'), (1914, 19, N'河源'), (1915, 19, N'阳江'), (1916, 19, N'清远'), (1917, 19, N'东莞'), (1918, 19, N'中山'), (1919, 19, N'潮州'), (1920, 19, N'揭阳'), (1921, 19, N'云浮');
insert into F2_City (cid, pid, city) values (2001, 20, N'南宁'), (2002, 20, N'柳州'), (2003, 20, N'桂林'), (2004, 20, N'梧州'), (2005, 20, N'北海'), (2006, 20, N'防城港'), (2007, 20, N'钦州'), (2008, 20, N'贵港'), (2009, 20, N'玉林'), (2010, 20, N'百色'), (2011, 20, N'贺州'), (2012, 20, N'河池'), (2013, 20, N'来宾'), (2014, 20, N'崇左');
insert into F2_City (cid, pid, city) values (2101, 21, N'海口'), (2102, 21, N'三亚'), (2103, 21, N'三沙'), (2104, 21, N'儋州');
insert into F2_City (cid, pid, city) values (2201, 22, N'万州'), (2202, 22, N'涪陵'), (2203, 22, N'渝中'), (2204, 22, N'大渡口'), (2205, 22, N'江北'), (2206, 22, N'沙坪坝'), (2207, 22, N'九龙坡'), (2208, 22, N'南岸'), (2209, 22, N'北碚'), (2210, 22, N'渝北'), (2211, 22, N'巴南'), (2212, 22, N'黔江'), (2213, 22, N'长寿'), (2214, 22, N'江津'), (2215, 22, N'合川'), (2216, 22, N'永川'), (2217, 22, N'南川');
insert into F2_City (cid, pid, city) values (2301, 23, N'成都'), (2302, 23, N'自贡'), (2303, 23, N'攀枝花'), (2304, 23, N'泸州'), (2305, 23, N'德阳'), (2306, 23, N'绵阳'), (2307, 23, N'广元'), (2308, 23, N'遂宁'), (2309, 23, N'内江'), (2310, 23, N'乐山'), (2311, 23, N'南充'), (2312, 23, N'眉山'), (2313, 23, N'宜宾'), (2314, 23, N'广安'), (2315, 23, N'达州'), (2316, 23, N'雅安'), (2317, 23, N'巴中'), (2318, 23, N'资阳'), (2319, 23, N'阿坝'), (2320, 23, N'甘孜'), (2321, 23, N'凉山');
insert into F2_City (cid, pid, city) values (2401, 24, N'贵阳'), (2402, 24, N'六盘水'), (2403, 24, N'遵义'), (2404, 24, N'安顺'), (2405, 24, N'毕节'), (2406, 24, N'铜仁'), (2407, 24, N'黔西南'), (2408, 24, N'黔东南'), (2409, 24, N'黔南');
insert into F2_City (cid, pid, city) values (2501, 25, N'昆明'), (2502, 25, N'曲靖'), (2503, 25, N'玉溪'), (2504, 25, N'保山'), (2505, 25, N'昭通'), (2506, 25, N'丽江'), (2507, 25, N'普洱'), (2508, 25, N'临沧'), (2509, 25, N'楚雄'), (2510, 25, N'红河'), (2511, 25, N'文山'), (2512, 25, N'西双版纳'), (2513, 25, N'大理'), (2514, 25, N'德宏'), (2515, 25, N'怒江'), (2516, 25, N'迪庆');
insert into F2_City (cid, pid, city) values (2601, 26, N'拉萨'), (2602, 26, N'日喀则'), (2603, 26, N'昌都'), (2604, 26, N'林芝'), (2605, 26, N'山南'), (2606, 26, N'那曲'), (2607, 26, N'阿里');
insert into F2_City (cid, pid, city) values (2701, 27, N'西安'), (2702, 27, N'铜川'), (2703, 27, N'宝鸡'), (2704, 27, N'咸阳'), (2705, 27, N'渭南'), (2706, 27, N'延安'), (2707, 27, N'汉中'), (2708, 27, N'榆林'), (2709, 27, N'安康'), (2710, 27, N'商洛');
insert into F2_City (cid, pid, city) values (2801, 28, N'兰州'), (2802, 28, N'嘉峪关'), (2803, 28, N'金昌'), (2804, 28, N'白银'), (2805, 28, N'天水'), (2806, 28, N'武威'), (2807, 28, N'张掖'), (2808, 28, N'平凉'), (2809, 28, N'酒泉'), (2810, 28, N'庆阳'), (2811, 28, N'定西'), (2812, 28, N'陇南'), (2813, 28, N'临夏'), (2814, 28, N'甘南');
insert into F2_City (cid, pid, city) values (2901, 29, N'西宁'), (2902, 29, N'海东'), (2903, 29, N'海北'), (2904, 29, N'黄南'), (2905, 29, N'海南'), (2906, 29, N'果洛'), (2907, 29, N'玉树'), (2908, 29, N'海西');
insert into F2_City (cid, pid, city) values (3001, 30, N'银川'), (3002, 30, N'石嘴山'), (3003, 30, N'吴忠'), (3004, 30, N'固原'), (3005, 30, N'中卫');
insert into F2_City (cid, pid, city) values (3101, 31, N'乌鲁木齐'), (3102, 31, N'克拉玛依'), (3103, 31, N'吐鲁番'), (3104, 31, N'哈密'), (3105, 31, N'昌吉'), (3106, 31, N'博尔塔拉'), (3107, 31, N'巴音郭楞'), (3108, 31, N'阿克苏'), (3109, 31, N'克孜勒苏'), (3110, 31, N'喀什'), (3111, 31, N'和田'), (3112, 31, N'伊犁'), (3113, 31, N'塔城'), (3114, 31, N'阿勒泰'), (3115, 31, N'石河子');
insert into F2_City (cid, pid, city) values (3201, 32, N'香港');
insert into F2_City (cid, pid, city) values (3301, 33, N'澳门');
insert into F2_City (cid, pid, city) values (3401, 34, N'台北'), (3402, 34, N'新北'), (3403, 34, N'桃园'), (3404, 34, N'台中'), (3405, 34, N'台南'), (3406, 34, N'高雄'), (3407, 34, N'基隆'), (3408, 34, N'新竹'), (3409, 34, N'嘉义');
-- Lookup rows: jobs, album types and their tags, gift types, the questionnaire's questions and answers.
insert into F2_Job (id, JobName, TypeId, TypeName, UseIntro) values (1, N'大学生', 1, N'学生', N'职业'), (2, N'研究生', 1, N'学生', N'职业'),
    (3, N'白领', 2, N'职场', N'职业'), (4, N'教师', 2, N'职场', N'职业'), (5, N'护士', 2, N'职场', N'职业'), (6, N'空姐', 2, N'职场', N'职业'), (7, N'销售', 2, N'职场', N'职业'),
    (8, N'模特', 3, N'演艺', N'职业'), (9, N'演员', 3, N'演艺', N'职业'), (10, N'歌手', 3, N'演艺', N'职业'), (11, N'舞蹈', 3, N'演艺', N'职业'),
    (12, N'自由职业', 4, N'其他', N'职业'), (13, N'其他', 4, N'其他', N'职业');
insert into F2_Type (TypeId, TypeName, UseIntro) values (1, N'风格', N'类型特征'), (2, N'身材', N'类型特征'), (3, N'场景', N'类型特征');
insert into F2_TypeTag (TypeId, TagName) values (1, N'性感'), (1, N'清纯'), (1, N'可爱'), (2, N'美腿'), (2, N'美胸'), (3, N'浴室'), (3, N'内衣');
insert into F2_GiftType (gifttype, GiftName, GiftMoney, FireNum) values (1, N'鲜花', 10, 1), (2, N'巧克力', 20, 2), (3, N'香水', 50, 5), (4, N'钻戒', 100, 10);
insert into F2_QuestionItem (itemid, answer, qid, itemname, answername) values (1, 1, 1, N'您是怎样知道本站的？', N'朋友介绍'), (1, 2, 1, N'您是怎样知道本站的？', N'搜索引擎'),
    (1, 3, 1, N'您是怎样知道本站的？', N'网站链接'), (1, 4, 1, N'您是怎样知道本站的？', N'其他'),
    (2, 1, 1, N'您最喜欢本站的哪些栏目？', N'美女相册'), (2, 2, 1, N'您最喜欢本站的哪些栏目？', N'美女PK'), (2, 3, 1, N'您最喜欢本站的哪些栏目？', N'人气排行'), (2, 4, 1, N'您最喜欢本站的哪些栏目？', N'图片游戏');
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
    select top 5 * from F2_User where type=1 and hidden=0 order by firenums desc;
go
create procedure F2_Select_5ShowUserAll @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_User where type=1 and hidden=0;
    select * from (select row_number() over(order by firenums desc, fid desc) rn, * from F2_User where type=1 and hidden=0) t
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
-- The new member's id and space (birthday yyyymmdd, the names of province and city); 0 when the name is taken.
create procedure F2_Member_Insert @userid nvarchar(50), @nickname nvarchar(50), @password nvarchar(100), @sex int, @age int, @birthday nvarchar(8),
    @province int, @city int, @level int, @email nvarchar(100), @ip nvarchar(50), @regsource int, @introducer nvarchar(50) as
    if exists(select 1 from F2_Member where userid=@userid) begin select 0; return; end
    insert into F2_Member(userid, nickname, useremail, userpwd, sex, age, birthday, province, city, level, regip, regsource, introducer)
        values(@userid, @nickname, @email, @password, @sex, @age, @birthday, @province, @city, @level, @ip, @regsource, @introducer);
    declare @id int; set @id = scope_identity();
    insert into F2_User(fname, nickname, type, memberid, email, birthday, province, city)
        values(@userid, @nickname, 1, @id, @email, case when isdate(@birthday)=1 then convert(datetime, @birthday, 112) end,
            (select pro from F2_Province where pid=@province), (select city from F2_City where cid=@city));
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
    select @total=count(distinct a.aid) from F2_Album a join F2_Tag t on t.aid=a.aid where t.tagname like @tagkey;
    select * from (select row_number() over(order by a.viewNum desc, a.aid desc) rn, a.*, u.nickname, '' caid from F2_Album a join F2_User u on u.fid=a.fid
        where a.aid in (select aid from F2_Tag where tagname like @tagkey)) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Album_IndexHot as
    select top 20 a.*, u.nickname, '' caid from F2_Album a join F2_User u on u.fid=a.fid order by a.viewNum desc, a.aid desc;
go
create procedure F2_Album_Novelty @fid int as
    select top 12 p.* from F2_Pic p where p.fid=@fid order by p.pid desc;
go
create procedure F2_Album_NoveltyByMemberId @fid int as
    select top 12 p.* from F2_Pic p where p.fid=(select fid from F2_User where memberid=@fid) order by p.pid desc;
go
create procedure F2_Album_PhotoShow @aid int as
    select pid, purl, spurl, picdesc from F2_Pic where aid=@aid order by pid;
go
-- 1: the recommended albums (by their first tag), 2: the hot search keys (the tags used most).
create procedure F2_Album_RecommendOrSearchKey @type int as
    if @type = 1
        select top 20 t.tagname category, t.tagname categoryname, a.aname subcategoryname, 'SearchResult.aspx?query=' + a.aname subcategoryurl, a.addtime
        from F2_Album a join (select aid, min(tagname) tagname from F2_Tag group by aid) t on t.aid=a.aid order by t.tagname, a.viewNum desc;
    else
        select top 20 tagname category, tagname categoryname, tagname subcategoryname, 'SearchResult.aspx?query=' + tagname subcategoryurl, max(addtime) addtime
        from F2_Tag group by tagname order by count(*) desc;
go
create procedure F2_Album_Someones @fid int as
    select aid, aname, acover, anum from F2_Album where fid=@fid order by aid desc;
go
create procedure F2_Album_SomeonesByMemberId @fid int as
    select aid, aname, acover, anum from F2_Album where fid=(select fid from F2_User where memberid=@fid) order by aid desc;
go
create procedure F2_Album_Add @fid int, @aname nvarchar(100) as
    if exists(select 1 from F2_Album a join F2_User u on u.fid=a.fid where u.memberid=@fid and a.aname=@aname) begin select -1; return; end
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
    update F2_Album set anum=(select count(*) from F2_Pic where aid=@aid), acover=isnull(acover, @smallpicurl) where aid=@aid;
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
    select id, JobName, TypeId, TypeName, UseIntro from F2_Job order by TypeId, id;
go
create procedure F2_Stat_UserAndTodayPic as
    select (select count(*) from F2_User) usercount, (select count(*) from F2_Pic where datediff(day, addtime, getdate())=0) todaypics;
go
-- The spaces, newest first (@filter1 1: mm_Space, mm_show's time list), by fire points (2) or by views (3); @filter2
-- (member type, or mm_show's period) is not kept apart. vdate: the time of the member's newest picture.
create procedure F2_BelleSpace @filter1 int, @filter2 int, @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_User where hidden=0;
    select * from (select row_number() over(order by case @filter1 when 2 then u.firenums when 3 then u.viewnums else 0 end desc, u.vdate desc) rn,
            u.*, '' cfid, (select top 1 acover from F2_Album where fid=u.fid order by aid desc) acover
        from (select *, firenums fireNum, viewnums viewNum, isnull((select max(addtime) from F2_Pic p where p.fid=F2_User.fid), addtime) vdate
            from F2_User where hidden=0) u) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Fav_List @fid nvarchar(20), @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_Action where kind='fav' and userid=@fid;
    select * from (select row_number() over(order by x.addtime desc) rn, a.aid, a.aname, a.acover, u.fid, u.nickName, u.userheadpic, u.firenums fireNum, x.addtime sendTime
        from F2_Action x join F2_Album a on a.aid=x.aid join F2_User u on u.fid=a.fid where x.kind='fav' and x.userid=@fid) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
-- The gifts a member sent (my_space: "送给" whom, and send again).
create procedure F2_Gift_UserList @fid nvarchar(20), @PageIndex int, @PageSize int, @total int output as
    select @total=count(*) from F2_Gift where useridx=@fid;
    select * from (select row_number() over(order by g.sendTime desc) rn, g.offerId, g.sendTime, t.GiftName, t.GiftImg, g.fid, m.nickname Myname,
            u.nickname nickName, g.userface userheadpic, g.firenum fireNum
        from F2_Gift g join F2_GiftType t on t.gifttype=g.gifttype join F2_User u on u.fid=g.fid left join F2_Member m on m.useridx=g.useridx where g.useridx=@fid) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go

-- Albums of the QQ/360 pages ---------------------------------------------------------------------
create procedure F2_QQ360_UpAlbum @aid int as
    select top 1 aid, acover from F2_Album where anum>0 order by case when aid<@aid then 0 else 1 end, aid desc;
go
create procedure F2_QQ360_DownAlbum @aid int as
    select top 1 aid, acover from F2_Album where anum>0 order by case when aid>@aid then 0 else 1 end, aid;
go
create procedure F2_QQ360_MMInfo @aid int as
    select u.nickname, u.birthday, u.job, u.province, a.tagsview tag, a.viewNum, a.giftcount view_ocur, a.dingcount, a.favcount
    from F2_Album a join F2_User u on u.fid=a.fid where a.aid=@aid;
go
create procedure F2_QQ360_UpPic @aid int, @idx int as
    select purl from (select row_number() over(order by pid) rn, purl from F2_Pic where aid=@aid) t where rn=@idx+1;
go
create procedure F2_QQ360_DownPic @aid int, @idx int as
    select purl from (select row_number() over(order by pid) rn, purl from F2_Pic where aid=@aid) t where rn=@idx+1;
go

-- Actions: ding, favourites, tags, gifts, comments -----------------------------------------------
create procedure F2_Action_Info @fid int as
    select top 50 * from F2_Action where fid=@fid and action in (1,2,3) order by addtime desc;
go
create procedure F2_Action_InfoByMemberId @fid int as
    select top 50 * from F2_Action where fid=(select fid from F2_User where memberid=@fid) and action in (1,2,3) order by addtime desc;
go
-- 1: done, 0: done before (a ding: today) by this member or IP. A ding gives the member 1 fire point, a favourite 5.
create procedure F2_Action_InsertDing @aid int, @userid nvarchar(50), @headurl nvarchar(200) as
    if exists(select 1 from F2_Action where aid=@aid and userid=@userid and kind='ding' and datediff(day, addtime, getdate())=0) begin select 0; return; end
    insert into F2_Action(fid, aid, userid, headurl, action, kind) select fid, @aid, @userid, @headurl, 0, 'ding' from F2_Album where aid=@aid;
    update F2_Album set dingcount=dingcount+1 where aid=@aid;
    update F2_User set firenums=firenums+1 where fid=(select fid from F2_Album where aid=@aid);
    select 1;
go
create procedure F2_Action_InsertFav @aid int, @userid nvarchar(50), @headurl nvarchar(200) as
    if exists(select 1 from F2_Action where aid=@aid and userid=@userid and kind='fav') begin select 0; return; end
    insert into F2_Action(fid, aid, userid, headurl, action, kind) select fid, @aid, @userid, @headurl, 0, 'fav' from F2_Album where aid=@aid;
    update F2_Album set favcount=favcount+1 where aid=@aid;
    update F2_User set firenums=firenums+5 where fid=(select fid from F2_Album where aid=@aid);
    select 1;
go
create procedure F2_Action_InsertGift @userid nvarchar(50), @useridx int, @userface nvarchar(200), @fid int, @giftname nvarchar(50),
    @gifttype int, @giftcount int, @giftmoney int, @firenum int as
    if isnull(@giftname, '') = '' select @giftname=GiftName from F2_GiftType where gifttype=@gifttype;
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
    select top 20 g.offerId, g.fid, g.useridx, g.userid, g.userface, g.gifttype, g.giftcount, g.sendTime, t.GiftName, t.GiftImg
    from F2_Gift g join F2_GiftType t on t.gifttype=g.gifttype where g.fid=@fid order by g.sendTime desc;
go
create procedure F2_Gift_SomeonesByMemberId @fid int as
    select top 20 g.offerId, g.fid, g.useridx, g.userid, g.userface, g.gifttype, g.giftcount, g.sendTime, t.GiftName, t.GiftImg
    from F2_Gift g join F2_GiftType t on t.gifttype=g.gifttype
    where g.fid=(select fid from F2_User where memberid=@fid) order by g.sendTime desc;
go
create procedure F2_Tag_CountByUser @aid int, @userid nvarchar(50) as
    select count(*) from F2_Tag where aid=@aid and userid=@userid;
go
create procedure F2_Tag_Set @aid int, @userid nvarchar(50), @photo nvarchar(200), @tagname nvarchar(50) as
    insert into F2_Tag(aid, userid, photo, tagname) values(@aid, @userid, @photo, @tagname);
    update F2_Album set tagcount=tagcount+1 where aid=@aid;
    update F2_User set firenums=firenums+1 where fid=(select fid from F2_Album where aid=@aid);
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
create procedure F2_Comment_DeleteOne @cid int, @fid int as
    delete from F2_Comment where (CID=@cid or TParent=@cid) and DataID=@fid;
go

-- Polls and games --------------------------------------------------------------------------------
-- The members of the PK poll are those with an album, in turn: the @result'th (counted round) and, against her, the one after.
create procedure F2_Poll_GetGame @ip nvarchar(50), @result int as
    declare @n int; select @n=count(*) from F2_User u where u.hidden=0 and exists(select 1 from F2_Album where fid=u.fid);
    select fid, nickname, acover, countPoll from (select row_number() over(order by u.fid) rn, u.fid, u.nickname,
        (select top 1 acover from F2_Album where fid=u.fid order by aid desc) acover, (select count(*) from F2_Poll where fid=u.fid) countPoll
        from F2_User u where u.hidden=0 and exists(select 1 from F2_Album where fid=u.fid)) t
    where rn = case when @n=0 then 0 else (@result-1)%@n+1 end;
go
create procedure F2_Poll_GetGameAgainst @ip nvarchar(50), @result int as
    declare @n int; select @n=count(*) from F2_User u where u.hidden=0 and exists(select 1 from F2_Album where fid=u.fid);
    select fid, nickname, acover, countPoll from (select row_number() over(order by u.fid) rn, u.fid, u.nickname,
        (select top 1 acover from F2_Album where fid=u.fid order by aid desc) acover, (select count(*) from F2_Poll where fid=u.fid) countPoll
        from F2_User u where u.hidden=0 and exists(select 1 from F2_Album where fid=u.fid)) t
    where rn = case when @n=0 then 0 else @result%@n+1 end;
go
create procedure F2_Poll_ListCount as
    select count(*) from F2_User u where u.hidden=0 and exists(select 1 from F2_Album where fid=u.fid);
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
    select * from (select row_number() over(order by count(*) desc, p.fid desc) rn, p.fid, u.nickname, count(*) countPoll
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
    select top (@top) fid, nickname, userheadpic, firenums fireNum, s_uid, sitename Acount from F2_User where hidden=0 order by firenums desc;
go
create procedure F2_Rank_Offer @top int as
    select top (@top) g.useridx offerid, m.nickname Myname, u.fid, u.nickname Nickname, u.userheadpic UserHeadPic, sum(g.firenum) FireNum
    from F2_Gift g join F2_Member m on m.useridx=g.useridx join F2_User u on u.memberid=g.useridx
    group by g.useridx, m.nickname, u.fid, u.nickname, u.userheadpic order by sum(g.firenum) desc;
go
create procedure F2_Rank_HotKeywords as
    declare @s nvarchar(1000); set @s = '';
    select @s = @s + case when @s='' then '' else ',' end + tagname from (select top 10 tagname from F2_Tag group by tagname order by count(*) desc) t;
    select @s;
go
-- The members found by two of their features (_Search); an album type is found by the tags of the type.
create procedure F2_Rank_SearchAlbum @PageIndex int, @PageSize int, @type int, @char int, @age int, @job int, @star int, @bust int, @waist int,
    @hips int, @height int, @weight int, @pro nvarchar(50), @city nvarchar(50), @pro2 nvarchar(50), @city2 nvarchar(50), @total int output as
    select * into #m from F2_User u where hidden=0
        and (@char=0 or chartype=@char) and (@age=0 or datediff(year, birthday, getdate())=@age)
        and (@job=0 or job=(select JobName from F2_Job where id=@job)) and (@star=0 or star=@star)
        and (@bust=0 or chestline=@bust) and (@waist=0 or waistline=@waist) and (@hips=0 or hipline=@hips)
        and (@height=0 or bodyheight=@height) and (@weight=0 or bodyweight=@weight)
        and (@pro='' or province=@pro) and (@city='' or city=@city) and (@pro2='' or province=@pro2) and (@city2='' or homecity=@city2)
        and (@type=0 or exists(select 1 from F2_Album a join F2_Tag g on g.aid=a.aid join F2_TypeTag tt on tt.TagName=g.tagname where a.fid=u.fid and tt.TypeId=@type));
    select @total=count(*) from #m;
    select * from (select row_number() over(order by m.firenums desc, m.fid desc) rn, m.fid, m.nickname,
            (select top 1 aid from F2_Album where fid=m.fid order by aid desc) aid,
            (select top 1 acover from F2_Album where fid=m.fid order by aid desc) acover,
            (select count(*) from F2_Pic where fid=m.fid) picNum from #m m) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
-- The members by fire points (popularitytop's first list) and by views (its second); source: the site a member came from.
create procedure F2_Popularity_Rank @size int as
    select top (@size) fid, nickname Nickname, userheadpic UserHeadPic, firenums FireNum, row_number() over(order by firenums desc) number, s_id source, job
    from F2_User where hidden=0 order by firenums desc;
go
create procedure F2_Popularity_AlbumTop @size int as
    select top (@size) fid, nickname Nickname, userheadpic UserHeadPic, viewnums number, s_id source, job from F2_User where hidden=0 order by viewnums desc;
go
create procedure F2_Popularity_NewSpaces as
    select top 20 u.fid, u.nickname, u.job, a.acover, a.anum from F2_User u
        cross apply (select top 1 acover, anum from F2_Album where fid=u.fid order by aid desc) a
    where u.hidden=0 order by u.addtime desc;
go
create procedure F2_Info_DefaultChangePic as
    select top 5 aname title, acover picurl, 'my_space.aspx?uid=' + convert(varchar(10), fid) linkurl from F2_Album where acover is not null order by addtime desc;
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
    select * from (select row_number() over(order by firenums desc) rn, fid, nickname, userheadpic, firenums from F2_User where type=1 and hidden=0) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Select_5ShowPhotoByType @PageIndex int, @PageSize int, @type varchar(50) as
    select * from (select row_number() over(order by u.firenums desc) rn, u.fid, u.nickname, u.userheadpic, u.firenums from F2_User u
        where u.type=1 and u.hidden=0 and exists(select 1 from F2_Album a join F2_Tag g on g.aid=a.aid join F2_TypeTag tt on tt.TagName=g.tagname join F2_Type t on t.TypeId=tt.TypeId
            where a.fid=u.fid and t.TypeName=@type)) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Select_5ShowPhotoByKey @PageIndex int, @PageSize int, @key varchar(50) as
    select * from (select row_number() over(order by firenums desc) rn, fid, nickname, userheadpic, firenums from F2_User
        where type=1 and hidden=0 and (nickname like '%'+@key+'%' or tag like '%'+@key+'%')) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go
create procedure F2_Select_5ShowPhotoTypeList as
    select TypeId, TypeName from F2_Type order by TypeId;
go
create procedure F2_Select_5ShowPhotoHotSearch as
    select top 10 tagname keyword from F2_Tag group by tagname order by count(*) desc;
go
create procedure F2_Select_5ShowPhotoPicByFID @PageIndex int, @PageSize int, @fid int as
    select * from (select row_number() over(order by pid desc) rn, pid, aid, purl, spurl, picdesc from F2_Pic where fid=@fid) t
        where rn > @PageIndex*@PageSize and rn <= (@PageIndex+1)*@PageSize;
go

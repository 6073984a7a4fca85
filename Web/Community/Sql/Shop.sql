-- The web shop's database (web.config appSettings ShopConnection): the tables web.Code's DAOs and
-- the shop's pages (Web/Index/HandPc, ...) read and write. SQL Server.
create table Customer (
    CustomerId   int identity primary key,
    CustomerName nvarchar(50) not null unique,
    PassWord     nvarchar(50) not null,
    Email        nvarchar(100) null,
    RealName     nvarchar(50) null,
    Sex          nvarchar(10) null,
    Phone        nvarchar(50) null,
    QQ           nvarchar(20) null,
    Address      nvarchar(200) null,
    IsLogin      int not null default 0
);
create table category (
    CategoryId   int primary key,            -- 1 PC, 2 mobile, 3 camera, 4 MP3, 5 OA (IndexPageDAO)
    CategoryName nvarchar(50) not null
);
create table SubCategory (
    SubCateId    int identity primary key,
    CategoryId   int not null references category(CategoryId),
    SubCateName  nvarchar(50) not null
);
create table goods (
    GoodsId       int identity primary key,
    GoodsName     nvarchar(100) not null,
    SubCategoryId int not null references SubCategory(SubCateId),
    Price         money not null,
    Droped_Price  money null,
    Description   ntext null,
    ImgUrl        nvarchar(200) null,
    IsCommend     int not null default 0,
    AddDate       datetime not null default getdate(),
    Hit           int not null default 0
);
create table MyCar (
    Id         int identity primary key,
    CustomerId int not null references Customer(CustomerId),
    GoodsId    int not null references goods(GoodsId),
    Number     int not null default 1
);
create table Book (
    BookId     int identity primary key,
    CustomerId int not null references Customer(CustomerId),
    GoodsId    int not null references goods(GoodsId),
    Number     int not null,
    Price      money not null,
    BookDate   datetime not null default getdate(),
    IsDealed   int not null default 0
);
create table TopNews (
    TopId        int identity primary key,
    Title        nvarchar(200) not null,
    Content      ntext null,
    CategoryName nvarchar(50) null,
    AddDate      datetime not null default getdate(),
    IsAtIndex    int not null default 0,
    IsFirst      int not null default 0
);
create table information (
    InformationId int identity primary key,
    CategoryId    int not null,
    Title         nvarchar(200) not null,
    Content       ntext null,
    AddDate       datetime not null default getdate(),
    Hit           int not null default 0
);
create table Comment (
    CommentId     int identity primary key,
    UserName      nvarchar(50) null,
    Content       ntext null,
    AddTime       datetime not null default getdate(),
    GoodsId       int not null default -1,
    InformationId int not null default -1,
    TopNewsId     int not null default -1
);

-- Lookup rows: the five categories the pages name (AddTopNews, AddGoods, IndexPageDAO) and one
-- subcategory each, which AddGoods needs to file goods under (no page adds categories).
insert into category(CategoryId, CategoryName) values (1, N'电脑');
insert into category(CategoryId, CategoryName) values (2, N'手机');
insert into category(CategoryId, CategoryName) values (3, N'数码相机');
insert into category(CategoryId, CategoryName) values (4, N'MP3');
insert into category(CategoryId, CategoryName) values (5, N'办公外设');
insert into SubCategory(CategoryId, SubCateName) select CategoryId, CategoryName from category order by CategoryId;

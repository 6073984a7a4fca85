// The web shop's data access objects (web.Code): customers and their sign-in flag, goods and
// categories, the shopping car and orders (book), the admin's sales, top news, information and comments.
using System;
using System.Data;
using System.Text;
using System.Web;

namespace web.Code
{
    public class CustomerDAO
    {
        /// <summary>The count of customers with this name and password (0: no such customer).</summary>
        public int checkIsExist(string name, string pwd) { return DataOperater.Int("select count(*) from Customer where CustomerName=@n and PassWord=@p", "@n", name, "@p", pwd); }
        /// <summary>
        /// Returns true only when a row with that name has IsLogin=1; an unknown name gives false.
        /// </summary>
        public bool isLogin(string name) { return DataOperater.Int("select count(*) from Customer where CustomerName=@n and IsLogin=1", "@n", name) > 0; }
        /// <summary>
        /// Sets the flag on every row with that name; when no row matches, nothing changes.
        /// </summary>
        public void Login(string name) { DataOperater.Execute("update Customer set IsLogin=1 where CustomerName=@n", "@n", name); }
        /// <summary>Clears the sign-in flag (the session of the customer ended).</summary>
        public void LoginOut(string name) { DataOperater.Execute("update Customer set IsLogin=0 where CustomerName=@n", "@n", name); }
        /// <summary>
        /// insertCustomer treats a 0 from here as a free name.
        /// </summary>
        public int getUserId(string name) { return DataOperater.Int("select CustomerId from Customer where CustomerName=@n", "@n", name); }
        public DataSet getMyInformation(int id) { return DataOperater.Query("select * from Customer where CustomerId=@id", "@id", id); }
        /// <summary>
        /// The name overload selects the same columns as the id overload, filtered by CustomerName.
        /// </summary>
        public DataSet getMyInformation(string name) { return DataOperater.Query("select * from Customer where CustomerName=@n", "@n", name); }
        /// <summary>
        /// Returns the number of rows changed, 0 for an unknown name.
        /// </summary>
        public int updatePwd(string name, string pwd) { return DataOperater.Execute("update Customer set PassWord=@p where CustomerName=@n", "@p", pwd, "@n", name); }

        /// <summary>Adds a customer; -1 when the name is taken (Register sends her to Error.aspx).</summary>
        public int insertCustomer(CustomerVO c)
        {
            // A name already present makes getUserId non-zero, so nothing is inserted and -1 is
            // returned. Otherwise the result is the insert's row count.
            if (getUserId(c.CustomerName) != 0) return -1;
            // New customers start with IsLogin 0; the profile columns are filled later by
            // updateMyInformation.
            return DataOperater.Execute("insert into Customer(CustomerName,PassWord,Email,IsLogin) values(@n,@p,@e,0)", "@n", c.CustomerName, "@p", c.PassWord, "@e", c.Email);
        }

        public int updateMyInformation(CustomerVO c)
        {
            // Matches by CustomerId, so the VO must carry the id; the name and password columns
            // are left alone.
            return DataOperater.Execute("update Customer set RealName=@r,Sex=@s,Email=@e,Phone=@ph,QQ=@q,Address=@a where CustomerId=@id",
                "@r", c.RealName, "@s", c.Sex, "@e", c.Email, "@ph", c.Phone, "@q", c.QQ, "@a", c.Address, "@id", c.CustomerId);
        }
    }

    public class GoodsDAO
    {
        /// <summary>
        /// Joins goods to SubCategory; callers append further conditions that start with " and".
        /// </summary>
        private const string GoodsOfCategory = " from goods,SubCategory where goods.SubCategoryId = SubCategory.SubCateId";

        public DataSet getCategory() { return DataOperater.Query("select CategoryId,CategoryName from category"); }
        public DataSet getSubCategory(int cid) { return DataOperater.Query("select SubCateId,SubCateName from SubCategory where CategoryId=@c", "@c", cid); }
        /// <summary>
        /// Convert.ToInt32 throws FormatException on non-numeric text and turns null into 0.
        /// </summary>
        public DataSet getSubCategory(string cid) { return getSubCategory(Convert.ToInt32(cid)); }
        public DataSet getGoods() { return DataOperater.Query("select * from goods order by AddDate desc"); }

        /// <summary>Page pageIndex (from 1) of the goods, newest first.</summary>
        public DataSet getGoods(int pageSize, int pageIndex)
        {
            // row_number numbers the goods newest first, and the outer filter keeps one window.
            // For example, pageSize 10 and pageIndex 3 give rn 21 to 30.
            return DataOperater.Query("select * from (select row_number() over(order by AddDate desc) rn, goods.*" + " from goods) t where rn between @a and @b",
                "@a", (pageIndex - 1) * pageSize + 1, "@b", pageIndex * pageSize);
        }

        /// <summary>Page pageIndex (from 1) of the goods of a category.</summary>
        public DataSet getGoods(int pageSize, int pageIndex, int categoryId)
        {
            // Uses the same window as above, counted only over goods whose subcategory belongs to
            // categoryId.
            return DataOperater.Query("select * from (select row_number() over(order by AddDate desc) rn, goods.*" + GoodsOfCategory +
                " and SubCategory.CategoryId=@c) t where rn between @a and @b", "@c", categoryId, "@a", (pageIndex - 1) * pageSize + 1, "@b", pageIndex * pageSize);
        }

        /// <summary>Page pageIndex (from 1) of the goods of a subcategory.</summary>
        public DataSet getGoodsBySubCategory(int pageSize, int pageIndex, int subCategoryId)
        {
            // Filters on goods.SubCategoryId directly, without the join.
            return DataOperater.Query("select * from (select row_number() over(order by AddDate desc) rn, goods.* from goods where SubCategoryId=@s) t where rn between @a and @b",
                "@s", subCategoryId, "@a", (pageIndex - 1) * pageSize + 1, "@b", pageIndex * pageSize);
        }

        public int getGoodsNumber() { return DataOperater.Int("select count(*) from goods"); }
        /// <summary>
        /// Uses the same join as the paged category query, so the count matches its rows. The id
        /// arrives as text and is converted by the server.
        /// </summary>
        public int getGoodsNumberByCategory(string categoryId) { return DataOperater.Int("select count(*)" + GoodsOfCategory + " and SubCategory.CategoryId=@c", "@c", categoryId); }
        public int getGoodsNumberBySubCategory(string subCategoryId) { return DataOperater.Int("select count(*) from goods where SubCategoryId=@s", "@s", subCategoryId); }

        /// <summary>One piece of goods; counts the view.</summary>
        public GoodsVO getProductInfo(int goodsId)
        {
            // The counter is raised before the read, so the returned Hit already includes this
            // view. An unknown id changes nothing.
            DataOperater.Execute("update goods set Hit=Hit+1 where GoodsId=@g", "@g", goodsId);
            DataTable dt = DataOperater.Query("select * from goods where GoodsId=@g", "@g", goodsId).Tables[0];
            GoodsVO g = new GoodsVO();
            // An unknown id gives an empty GoodsVO whose GoodsId stays 0.
            if (dt.Rows.Count == 0) return g;
            DataRow r = dt.Rows[0];
            g.GoodsId = goodsId;
            g.GoodsName = r["GoodsName"].ToString();
            // SubCategoryId and Hit must not be NULL, because Convert.ToInt32 throws on DBNull.
            // The text fields turn NULL into empty strings instead.
            g.SubCategoryId = Convert.ToInt32(r["SubCategoryId"]);
            g.Price = r["Price"].ToString();
            g.Droped_Price = r["Droped_Price"].ToString();
            g.Description = r["Description"].ToString();
            g.ImgUrl = r["ImgUrl"].ToString();
            g.IsCommend = r["IsCommend"].ToString();
            g.AddDate = r["AddDate"].ToString();
            g.Hit = Convert.ToInt32(r["Hit"]);
            return g;
        }

        /// <summary>Adds goods; 0 when it failed.</summary>
        public int addGoods(GoodsVO g)
        {
            // Hit is not in the column list, so the new row takes the column's default.
            return DataOperater.Execute("insert into goods(GoodsName,SubCategoryId,Price,Droped_Price,Description,ImgUrl,IsCommend,AddDate) values(@n,@s,@p,@d,@de,@i,@c,@a)",
                "@n", g.GoodsName, "@s", g.SubCategoryId, "@p", g.Price, "@d", g.Droped_Price, "@de", g.Description, "@i", g.ImgUrl, "@c", g.IsCommend, "@a", g.AddDate);
        }

        /// <summary>Puts one piece of goods into the customer's car, or one more when it is there.</summary>
        public int inputCar(int goodsId, int customerId)
        {
            // Tries an increment first and inserts a new line with Number 1 only when no row
            // matched. The increment path returns 1; the insert path returns the insert's row
            // count.
            if (DataOperater.Execute("update MyCar set Number=Number+1 where GoodsId=@g and CustomerId=@c", "@g", goodsId, "@c", customerId) > 0) return 1;
            return DataOperater.Execute("insert into MyCar(CustomerId,GoodsId,Number) values(@c,@g,1)", "@c", customerId, "@g", goodsId);
        }
    }

    public class MyCarDAO
    {
        /// <summary>
        /// Resolves the customer id from the name in a subquery. The fragment starts with a space
        /// so that it can follow "where" or "and".
        /// </summary>
        private const string OfCustomer = " CustomerId=(select CustomerId from Customer where CustomerName=@n)";

        /// <summary>
        /// Returns true when the customer has at least one car line.
        /// </summary>
        public bool checkExistGoods(string name) { return DataOperater.Int("select count(*) from MyCar where" + OfCustomer, "@n", name) > 0; }

        public DataSet getMyCar(string name)
        {
            // Total is computed per car line as Price*Number.
            return DataOperater.Query("select MyCar.Id,goods.GoodsId,GoodsName,Price,Number,Price*Number as Total from MyCar,goods where MyCar.GoodsId=goods.GoodsId and" + OfCustomer, "@n", name);
        }

        public string getTotalPrice(string name)
        {
            // sum over no rows is NULL, which is mapped to "0". Two lines of 3 × 100 and 1 × 50
            // give "350".
            object o = DataOperater.Scalar("select sum(Price*Number) from MyCar,goods where MyCar.GoodsId=goods.GoodsId and" + OfCustomer, "@n", name);
            return o == null || o == DBNull.Value ? "0" : o.ToString();
        }

        /// <summary>Orders everything in the car and empties it; the count of goods ordered.</summary>
        public int Buy(string name)
        {
            // Trim() drops the leading space so that the condition reads MyCar.CustomerId=(...).
            // The current price is copied into each order line, with IsDealed 0.
            int n = DataOperater.Execute("insert into Book(CustomerId,GoodsId,Number,Price,BookDate,IsDealed) select MyCar.CustomerId,MyCar.GoodsId,Number,Price,getdate(),0 from MyCar,goods where MyCar.GoodsId=goods.GoodsId and MyCar." + OfCustomer.Trim(), "@n", name);
            // The car is cleared only after the copy. n counts the order lines inserted, one per
            // car line, not the pieces.
            clearMyCar(name);
            return n;
        }

        public void clearMyCar(string name) { DataOperater.Execute("delete from MyCar where" + OfCustomer, "@n", name); }
        public void deleteGoodsInMyCar(int id) { DataOperater.Execute("delete from MyCar where Id=@id", "@id", id); }
        /// <summary>
        /// Sets the quantity outright rather than adding to it.
        /// </summary>
        public void updateGoodsNumber(int id, int number) { DataOperater.Execute("update MyCar set Number=@m where Id=@id", "@m", number, "@id", id); }

        public DataSet getMyBook(string name)
        {
            // Book.Price is qualified because goods also has a Price column. Orders are listed
            // newest first.
            return DataOperater.Query("select BookId,GoodsName,Number,Book.Price,BookDate,IsDealed from Book,goods where Book.GoodsId=goods.GoodsId and" + OfCustomer + " order by BookDate desc", "@n", name);
        }
    }

    public class AdminDAO
    {
        /// <summary>
        /// Lists order lines joined with their goods and customer; callers append " and ..."
        /// conditions.
        /// </summary>
        private const string Books = "select BookId,CustomerName,GoodsName,Number,Book.Price,BookDate from Book,goods,Customer where Book.GoodsId=goods.GoodsId and Book.CustomerId=Customer.CustomerId";

        /// <summary>
        /// Undealt orders are listed oldest first, and dealt ones newest first in getDealedBook.
        /// </summary>
        public DataSet getUndealedBook() { return DataOperater.Query(Books + " and IsDealed=0 order by BookDate"); }
        public DataSet getDealedBook() { return DataOperater.Query(Books + " and IsDealed=1 order by BookDate desc"); }
        public void DealBook(int bookId) { DataOperater.Execute("update Book set IsDealed=1 where BookId=@b", "@b", bookId); }
        /// <summary>
        /// datediff(day, ...) = 0 keeps orders from the server's current calendar day. The month
        /// version compares calendar months, so it covers the month so far.
        /// </summary>
        public DataSet TodaySale() { return DataOperater.Query(Books + " and datediff(day,BookDate,getdate())=0"); }
        public DataSet MonthSale() { return DataOperater.Query(Books + " and datediff(month,BookDate,getdate())=0"); }
    }

    public class IndexPageDAO
    {
        /// <summary>
        /// Returns the default view of the first result table; pairs are passed through unchanged.
        /// </summary>
        private static DataView Top(string sql, params object[] pairs) { return DataOperater.Query(sql, pairs).Tables[0].DefaultView; }

        private static DataView GoodsByNews(int categoryId)
        {
            // Returns the ten newest goods of the category. GoodsByPrice uses the same join but
            // lists the ten cheapest.
            return Top("select top 10 GoodsName,AddDate,GoodsId,Price from goods,SubCategory where goods.SubCategoryId=SubCategory.SubCateId and SubCategory.CategoryId=@c order by AddDate desc", "@c", categoryId);
        }

        private static DataView GoodsByPrice(int categoryId)
        {
            return Top("select top 10 GoodsName,AddDate,GoodsId,Price from goods,SubCategory where goods.SubCategoryId=SubCategory.SubCateId and SubCategory.CategoryId=@c order by Price", "@c", categoryId);
        }

        /// <summary>The top news marked first.</summary>
        public TopNewsVO getPrimaryNews() { return TopNewsDAO.Read("select top 1 * from TopNews where IsFirst=1 order by AddDate desc"); }
        public DataView getTopNewsList() { return Top("select top 10 TopId,Title,AddDate from TopNews where IsAtIndex=1 order by AddDate desc"); }
        /// <summary>
        /// Each pair of methods passes one fixed CategoryId to the two helpers.
        /// </summary>
        public DataView getPcByNews() { return GoodsByNews(1); }
        public DataView getPcByPrice() { return GoodsByPrice(1); }
        public DataView getMobileByNews() { return GoodsByNews(2); }
        public DataView getMobileByPrice() { return GoodsByPrice(2); }
        public DataView getCameraByNews() { return GoodsByNews(3); }
        public DataView getCameraByPrice() { return GoodsByPrice(3); }
        public DataView getMP3ByNews() { return GoodsByNews(4); }
        public DataView getMP3ByPrice() { return GoodsByPrice(4); }
        public DataView getOAByNews() { return GoodsByNews(5); }
        public DataView getOAByPrice() { return GoodsByPrice(5); }
    }

    public class TopNewsDAO
    {
        internal static TopNewsVO Read(string sql, params object[] pairs)
        {
            // Maps the first row only. With no row it gives an empty VO whose TopId is 0;
            // getPrimaryNews depends on that.
            DataTable dt = DataOperater.Query(sql, pairs).Tables[0];
            TopNewsVO t = new TopNewsVO();
            if (dt.Rows.Count == 0) return t;
            DataRow r = dt.Rows[0];
            // TopId, IsAtIndex and IsFirst must not be NULL, because Convert.ToInt32 throws on
            // DBNull.
            t.TopId = Convert.ToInt32(r["TopId"]);
            t.Title = r["Title"].ToString();
            t.Content = r["Content"].ToString();
            t.CategoryName = r["CategoryName"].ToString();
            t.AddDate = r["AddDate"].ToString();
            t.IsAtIndex = Convert.ToInt32(r["IsAtIndex"]);
            t.IsFirst = Convert.ToInt32(r["IsFirst"]);
            return t;
        }

        /// <summary>
        /// Returns an empty TopNewsVO for an unknown id.
        /// </summary>
        public TopNewsVO getTopNewsArticle(int topId) { return Read("select * from TopNews where TopId=@t", "@t", topId); }

        public int AddTopNewsArticle(TopNewsVO t)
        {
            // Returns the insert's row count; every field is taken from the VO as it stands.
            return DataOperater.Execute("insert into TopNews(Title,Content,CategoryName,AddDate,IsAtIndex,IsFirst) values(@t,@c,@n,@a,@i,@f)",
                "@t", t.Title, "@c", t.Content, "@n", t.CategoryName, "@a", t.AddDate, "@i", t.IsAtIndex, "@f", t.IsFirst);
        }
    }

    public class InformationDAO
    {
        /// <summary>One information article; counts the view.</summary>
        public InformationVO getInformation(int id)
        {
            // Like getProductInfo, it counts the view before reading, so the returned Hit includes
            // it.
            DataOperater.Execute("update information set Hit=Hit+1 where InformationId=@i", "@i", id);
            DataTable dt = DataOperater.Query("select * from information where InformationId=@i", "@i", id).Tables[0];
            InformationVO v = new InformationVO();
            if (dt.Rows.Count == 0) return v;
            DataRow r = dt.Rows[0];
            v.InformationId = id;
            v.CategoryId = Convert.ToInt32(r["CategoryId"]);
            v.Title = r["Title"].ToString();
            v.Content = r["Content"].ToString();
            v.AddDate = r["AddDate"].ToString();
            v.Hit = Convert.ToInt32(r["Hit"]);
            return v;
        }

        public int addInformation(InformationVO v)
        {
            // Hit starts at 0 for every new article.
            return DataOperater.Execute("insert into information(CategoryId,Title,Content,AddDate,Hit) values(@c,@t,@co,@a,0)",
                "@c", v.CategoryId, "@t", v.Title, "@co", v.Content, "@a", v.AddDate);
        }
    }

    public class CommentDAO
    {
        public int AddComment(CommentVO c)
        {
            // All three ids are stored. getComment matches all three, so a comment is found only
            // when its two unused ids equal the values the reader passes.
            return DataOperater.Execute("insert into Comment(UserName,Content,AddTime,GoodsId,InformationId,TopNewsId) values(@u,@c,@a,@g,@i,@t)",
                "@u", c.UserName, "@c", c.Content, "@a", c.AddTime, "@g", c.GoodsId, "@i", c.InformationId, "@t", c.TopNewsId);
        }

        /// <summary>The comments of a top news, goods or information article (the others -1), as HTML.</summary>
        public string getComment(int topNewsId, int goodsId, int informationId)
        {
            // Matches all three ids at once and lists comments oldest first.
            DataTable dt = DataOperater.Query("select UserName,Content,AddTime from Comment where TopNewsId=@t and GoodsId=@g and InformationId=@i order by AddTime",
                "@t", topNewsId, "@g", goodsId, "@i", informationId).Tables[0];
            StringBuilder sb = new StringBuilder();
            foreach (DataRow r in dt.Rows)
                sb.AppendFormat("<p><b>{0}</b> {1}<br>{2}</p>", HttpUtility.HtmlEncode(r["UserName"].ToString()), r["AddTime"], r["Content"]);
            return sb.ToString();
        }
    }
}

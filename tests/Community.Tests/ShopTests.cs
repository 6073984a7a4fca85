/*
 * Drives the web shop module over HTTP against the host shared by the "modules site" collection,
 * so every test starts fresh visitors but sees what earlier tests stored. Each name a test creates
 * comes from ModulesSite.Unique, because stored data outlives a run and a repeated name would take
 * the taken-name path. The Customer helper is the common entry: it registers with the code read
 * off the sign-up picture, signs in and returns the signed-in visitor. An admin here is just a new
 * visitor sent to the Web/Admin pages, and results are judged by text found in the answered pages.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Community.Tests
{
    /// <summary>The web shop (Web/Admin, Register, Login, Index (WebForm1.2), Index/, Products, Customer, TopNews) through the host.</summary>
    [Collection("modules site")]
    public class ShopTests
    {
        /// <summary>
        /// Shared by all tests of the collection; xUnit passes the same instance to each
        /// constructor.
        /// </summary>
        readonly ModulesSite site;
        public ShopTests(ModulesSite site) { this.site = site; }

        /// <summary>Signs a new customer up (with the code of the picture) and in.</summary>
        ModuleVisitor Customer(string name)
        {
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/Register.aspx");
            // The picture is fetched by the same visitor right after the form, so the code read
            // from it belongs to the session that posts the form.
            string code = ShopCode.Read(v.GetBytes("Web/ValidateCode.ashx"));
            // Turned off so the answer to the sign-up post stays unfollowed and its Location can
            // be checked; turned back on before signing in so the sign-in lands on the page it
            // sends to.
            v.FollowRedirects = false;
            // Maps a field's shown words to the input name the page gives it, so the posts do not
            // depend on generated control names.
            string N(string words) => Visitor.Named(v.Page, words);    // the fields as the page names them
            // Checks that the confirm field is a password input by matching the whole input tag
            // that carries its name.
            Assert.Contains("type=\"password\"", Regex.Match(v.Page, "<input[^>]*name=\"" + N("确认密码") + "\"[^>]*>").Value);
            v.Post(v.Shown("注册"), (N("用户名"), name), (N("邮箱"), name + "@shop.cn"), (N("密码"), "pw"), (N("确认密码"), "pw"), (N("验证码"), code));
            Assert.EndsWith("Login.aspx", v.Location);                  // the sign-in the shop's pages send a customer to
            v.FollowRedirects = true;
            v.Get("Web/Login.aspx");
            // The greeting with her name shows the sign-in took; the password pw is what the
            // password-change test later posts as the old one.
            Assert.Contains("欢迎您，" + name, v.Post(v.Shown("登录"), (N("用户名"), name), (N("密码"), "pw")));
            Assert.Equal("/Web/Index.aspx", v.PagePath);                // signed in: the shop's front page
            return v;
        }

        [Fact]
        public void GoodsTheAdminAddsAreOrderedByACustomerAndDealt()
        {
            string goods = ModulesSite.Unique("手机"), name = ModulesSite.Unique("buyer");
            var admin = new ModuleVisitor(site.Host);
            admin.Get("Web/Admin/AddGoods.aspx");
            // A postback of the category list picks category 2 before adding, and the customer
            // later opens that category's list with CategoryId=2.
            admin.Post("$DropDownList1", ("DropDownList1", "2"));
            // Textbox2's 3200 is the figure the cart total is checked against below.
            Assert.Contains("商品已经添加", admin.Post("Button2", ("TextBox1", goods), ("Textbox2", "3200"), ("TextBox3", "3000"), ("Textbox4", "好手机")));
            Assert.Contains(goods, admin.Get("Web/Index.aspx"));

            var customer = Customer(name);
            Assert.Contains("欢迎您，" + name, customer.Get("Web/Index/ProdectShow.aspx?CategoryId=2"));
            // Buys through the 购买 link on the row holding this goods name, which answers with the
            // cart.
            customer.Post(customer.Link("购买", goods));
            Assert.Contains(goods, customer.Page);                       // the car
            string car = customer.Page;
            // Takes the grid row's name prefix, such as DataGrid1$ctl02, from the quantity box, so
            // the update can post that row's TextBox1 without knowing the row number.
            string row = System.Text.RegularExpressions.Regex.Match(car, "name=\"(DataGrid1\\$ctl\\d+)\\$TextBox1\"").Groups[1].Value;
            customer.Post(customer.Link("修改"), (row + "$TextBox1", "2"));
            // With quantity 2 the total is 2 × 3200 = 6400, shown with four decimals.
            Assert.Contains("6400.0000", customer.Page);
            // Checks out through the image button; the cart then reads empty and her bookings list
            // the goods with quantity 2.
            Assert.Contains("结帐成功", customer.Post("ImageButton5.img"));
            Assert.Contains("购物车中没有商品", customer.Page);
            Assert.Contains(goods + "</td><td>2</td>", customer.Get("Web/Customer/MyBookGoods.aspx"));

            // The admin finds the order among today's sales and the undealt orders; the 处理 link on
            // her row moves it from the undealt list to the dealt one.
            Assert.Contains(name + "</td><td>" + goods, admin.Get("Web/Admin/TodaySell.aspx?Day=Today"));     // today's sales
            Assert.Contains(name + "</td><td>" + goods, admin.Get("Web/Admin/UndealBook.aspx?Do=Undeal"));
            admin.Post(admin.Link("处理", name));
            Assert.DoesNotContain(name, admin.Page);
            Assert.Contains(name + "</td><td>" + goods, admin.Get("Web/Admin/UndealBook.aspx?Do=Deal"));
        }

        [Fact]
        public void NewsTheAdminAddsShowsOnTheFrontPageWithTheCustomersComments()
        {
            // Three unique names: a top news title, an information item and the reader.
            string title = ModulesSite.Unique("新品上市"), info = ModulesSite.Unique("电脑资讯"), name = ModulesSite.Unique("reader");
            var admin = new ModuleVisitor(site.Host);
            admin.Get("Web/Admin/AddTopNews.aspx");
            // The first item goes in with CheckBox1 on and is then looked for on the front page;
            // the second goes in without it and is reached through HandPc instead.
            Assert.Contains("新闻已经添加", admin.Post("btnAdd", ("TextBox1", title), ("TextBox2", "手机到货"), ("DropDownList1", "2"), ("CheckBox1", "on")));
            admin.Get("Web/Admin/AddOther.aspx");
            Assert.Contains("新闻已经添加", admin.Post("btnAdd", ("TextBox1", info), ("TextBox2", "新电脑"), ("DropDownList1", "1")));
            admin.Get("Web/Admin/updown1.aspx");                                  // its picture, then another of the same name
            string picture = ModulesSite.Unique("pc") + ".jpg";
            // The first upload of a name succeeds; the second, with other bytes, is refused, and
            // the stored file still holds the single byte 1.
            Assert.Contains("上传成功", admin.PostFile("Button1", "upFile", picture, new byte[] { 1 }));
            Assert.Contains("已有同名的图片", admin.PostFile("Button1", "upFile", picture, new byte[] { 2 }));
            Assert.Equal(new byte[] { 1 }, admin.GetBytes("Web/TopNews/UpDownImg/" + picture));

            var customer = Customer(name);
            Assert.Contains(title, customer.Get("Web/Index.aspx"));
            Assert.Contains("手机到货", customer.Get("Web/TopNews/TopNews.aspx"));
            // A signed-in customer's comment shows under her name in bold.
            customer.Post("submit1", ("TextBox3", "好消息"));
            Assert.Contains("<b>" + name + "</b>", customer.Page);

            // Finds the information item's id from the link whose text is its unique title.
            string id = System.Text.RegularExpressions.Regex.Match(customer.Get("Web/Index/HandPc.aspx"), "InformationId=(\\d+)\">" + info).Groups[1].Value;
            customer.Get("Web/Index/Information.aspx?InformationId=" + id);
            Assert.Contains("新电脑", customer.Page);
            // The information page takes comments through the same submit1 and TextBox3 as the
            // news page.
            customer.Post("submit1", ("TextBox3", "看看"));
            Assert.Contains("看看", customer.Page);
        }

        [Fact]
        public void AGuestsCommentOnTheNewsShowsAsTyped()
        {
            // The words hold a less-than sign, which must come back escaped as &lt; and not as
            // markup.
            string words = ModulesSite.Unique("价格<5000元");
            var guest = new ModuleVisitor(site.Host);
            guest.Get("Web/TopNews/TopNews.aspx");
            // Posted with CheckBox1 on by a visitor who never signed in, the comment shows under
            // the guest name.
            guest.Post("submit1", ("CheckBox1", "on"), ("TextBox3", words));
            Assert.Contains("<b>游客</b>", guest.Page);
            Assert.Contains(words.Replace("<", "&lt;"), guest.Page);
        }

        [Fact]
        public void CustomerChangesHisInformationAndPassword()
        {
            string name = ModulesSite.Unique("member");
            var customer = Customer(name);
            customer.Get("Web/Customer/MyInformation.aspx");
            // The 编辑 link puts her row into edit mode; its inputs carry a generated row prefix,
            // read from TextBox2's name.
            customer.Post(customer.Link("编辑"));
            string row = System.Text.RegularExpressions.Regex.Match(customer.Page, "name=\"(DataGrid1\\$ctl\\d+)\\$TextBox2\"").Groups[1].Value;
            customer.Post(customer.Link("更新"), (row + "$TextBox2", "王五"), (row + "$RadioButtonList1", "1"), (row + "$TextBox3", "上海"),
                          (row + "$TextBox4", "123"), (row + "$TextBox5", "w@shop.cn"), (row + "$TextBox6", "999"));
            // The row then shows the new values, the RadioButtonList1 value 1 appearing as 女.
            Assert.Contains("<td>" + name + "</td><td>王五</td><td>女</td><td>上海</td>", customer.Get("Web/Customer/MyInformation.aspx"));

            customer.Get("Web/Customer/update_pwd.aspx");
            // A wrong old password is refused first; the right one is pw, set by Customer.
            Assert.Contains("初始密码错误", customer.Post("submitbn", ("pwd0", "wrong"), ("pwd1", "new"), ("pwd2", "new")));
            Assert.Contains("修改密码成功", customer.Post("submitbn", ("pwd0", "pw"), ("pwd1", "new"), ("pwd2", "new")));
        }

        [Fact]
        public void TwoCustomersEachEditTheirOwnInformation()
        {
            string name = ModulesSite.Unique("first"), other = ModulesSite.Unique("second");
            var customer = Customer(name);
            var second = Customer(other);
            customer.Get("Web/Customer/MyInformation.aspx");
            // The second customer's page is opened between the first customer's view and her edit,
            // and the edit row must still hold the first customer's data and none of the second's.
            second.Get("Web/Customer/MyInformation.aspx");            // the other customer opens hers in between
            customer.Post(customer.Link("编辑"));
            Assert.Contains("<td>" + name + "</td>", customer.Page);
            Assert.DoesNotContain(other, customer.Page);
        }

        [Fact]
        public void TakenNameIsSentToTheErrorPage()
        {
            string name = ModulesSite.Unique("taken");
            // Registers the name once so the sign-up below reuses a taken name.
            Customer(name);
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/Register.aspx");
            string code = ShopCode.Read(v.GetBytes("Web/ValidateCode.ashx"));
            string N(string words) => Visitor.Named(v.Page, words);
            // Same name with another password: the post ends on Web/Error.aspx with the failure
            // words.
            Assert.Contains("注册失败", v.Post(v.Shown("注册"), (N("用户名"), name), (N("邮箱"), name + "@shop.cn"), (N("密码"), "other"), (N("确认密码"), "other"), (N("验证码"), code)));
            Assert.Equal("/Web/Error.aspx", v.PagePath);
        }

        [Fact]
        public void HeadersHomeLinkOpensTheFrontPage()
        {
            var v = new ModuleVisitor(site.Host);
            // The two pages carry different page headers, per the trailing comment; each header's
            // home link must reach the front page.
            foreach (string page in new[] { "Web/Register.aspx", "Web/Products/ProductList.aspx" })    // head.ascx, head1.ascx
            {
                string home = System.Text.RegularExpressions.Regex.Match(v.Get(page), "<a href=\"([^\"]*)\">首页</a>").Groups[1].Value;
                // The leading slash is trimmed to match the form of path the other Get calls here
                // pass.
                v.Get(home.TrimStart('/'));
                Assert.Equal("/Web/Index.aspx", v.PagePath);
                Assert.Contains("id=\"TopNewsTitle\"", v.Page);           // the front page's news
            }
        }
    }
}

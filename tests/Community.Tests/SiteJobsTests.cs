/*
 * Exercises the community site's pages over HTTP through the host of the "site" collection
 * fixture, acting as members and visitors and judging results by the text, JSON, XML or bytes the
 * pages return. Members come from site.Member, and nicknames and album names carry site.Run so
 * this run's data can be picked out of shared lists. Many tests first read a member's space id
 * from the link to her space's type=3 view, and album tests go through MemberWithAlbum, which adds
 * an album, uploads one generated JPEG and reads the album's encrypted id from her public page.
 * Mails the site sends are read back through Mailbox, and several activation and invitation codes
 * are built in the test with Common.encrypttools.Encrypt, as the site's links carry them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Community.Tests
{
    /// <summary>The community site's jobs through the host, as visitors reach them from the site's start.</summary>
    [Collection("site")]
    public class SiteJobsTests
    {
        /// <summary>
        /// Used here for its host, its run suffix, its member factory, the members' mail addresses
        /// and a client address.
        /// </summary>
        readonly SiteFixture site;

        public SiteJobsTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Builds a real JPEG of the given size filled with one colour, so the site gets a
        /// decodable picture; sizes matter where a crop or a shown height is checked, such as the
        /// 200 × 700 picture shown 560 high and the 200 × 150 cover.
        /// </summary>
        static byte[] Jpeg(int width, int height)
        {
            using (var bmp = new Bitmap(width, height))
            using (var ms = new MemoryStream())
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.SkyBlue);
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns the first capture group of the first match and fails the test, showing the
        /// pattern and the whole text, when nothing matches; every pattern passed here therefore
        /// needs a group, and a miss stops the test before an empty value flows on.
        /// </summary>
        static string Match(string text, string pattern)
        {
            var m = Regex.Match(text, pattern);
            Assert.True(m.Success, "no " + pattern + " in " + text);
            return m.Groups[1].Value;
        }

        /// <summary>A member with an album of one picture: her space id, the album's id and its encrypted id (from the space's links).</summary>
        (Visitor member, string fid, string aid, string caid) MemberWithAlbum(string name, string nick, string album)
        {
            var member = site.Member(name, nick);
            // Her space id is the uid in the link to her space's type=3 view; the same pattern
            // recurs in most tests.
            string fid = Match(member.Get("my_space.aspx"), "my_space.aspx\\?uid=(\\d+)&type=3");
            // Adding an album answers with the new album's id inside 'para':'…'.
            string aid = Match(member.Post("AjaxUser.aspx", "t", "addalbum", "aname", album), "'para':'(\\d+)'");
            // Sends the space id as mid and the album id as aid alongside the file.
            member.Upload("uploadify.aspx", "Filedata", "海边.jpg", Jpeg(320, 240), "mid", fid, "aid", aid);
            // Her public page links the album by an encoded id; it is decoded here and encoded
            // again at each use, so caid holds the raw value.
            string caid = HttpUtility.UrlDecode(Match(member.Get("GirlShow.aspx?fid=" + fid), "AlbumShow.aspx\\?aid=([A-Za-z0-9%]+)\""));
            return (member, fid, aid, caid);
        }

        [Fact]
        public void StartPagesListTheMembersAndAlbumsMadeOnTheSite()
        {
            var (member, fid, aid, caid) = MemberWithAlbum("start", "小春" + site.Run, "春天" + site.Run);
            string tagPage = member.Get("FrameTag.aspx?aid=" + HttpUtility.UrlEncode(caid));
            // The 性感 tag added here is what the index.aspx check below depends on.
            Assert.Contains("添加成功", member.PostBack("FrameTag.aspx?aid=" + HttpUtility.UrlEncode(caid), tagPage, "txtTag", "性感", "btnAdd", "添加"));

            var visitor = new Visitor(site.Host);
            // index.aspx: the albums tagged 性感 (its first list).
            Assert.Contains("春天" + site.Run, visitor.Get("index.aspx"));
            // Default.aspx: the members of the site, the hot albums and today's pictures, with the sign-in form.
            string home = visitor.Get("Default.aspx");
            Assert.Contains("id=\"divlog\"", home);
            // The hot albums list shows this album's name right after its image, and today's
            // picture count must start with a non-zero digit, the helper having just uploaded one.
            Assert.Matches("class=\"hotalbum\"><img [^>]*/>春天" + site.Run, home);
            Assert.Matches("TodayPics: [1-9]", home);
        }

        [Fact]
        public void PartnerIdInTheAddressSignsNobodyIn()
        {
            var visitor = new Visitor(site.Host);
            // A renrenid value in the address leaves both pages as for a stranger: the start page
            // keeps its sign-in form and the space list offers [登录].
            Assert.Contains("id=\"divlog\"", visitor.Get("Default.aspx?renrenid=" + site.Run));
            Assert.Contains("[登录]", visitor.Get("mm_Space.aspx?renrenid=" + site.Run));
        }

        [Fact]
        public void VisitorRegistersSignsInEditsHerSpaceAndSignsOut()
        {
            var v = site.Member("reg", "小红" + site.Run);
            // Signed in through logdone.aspx: the start page greets her.
            Assert.Contains("小红" + site.Run, Visitor.Inner(v.Get("Default.aspx"), "id=\"dstate\""));
            string space = v.Get("my_space.aspx");
            // Her space shows the city and birth date given at registration.
            Assert.Contains("<span id='city'>长宁</span>", space);
            Assert.Contains("1990-05-01", space);
            string fid = Match(space, "my_space.aspx\\?uid=(\\d+)&type=3");

            // Her profile, edited in her space (AjaxUser.aspx), then shown there and on her page for visitors.
            Assert.Contains("更新成功", v.Post("AjaxUser.aspx", "t", "upuser", "member_id", fid, "bodyheight", "168", "job", "模特"));
            // The height posted as 168 comes back with CM appended, and the job shows on her
            // public GirlShow_fid_ page to a visitor who never signed in.
            Assert.Contains("<span id='bodyheight'>168CM</span>", v.Get("my_space.aspx"));
            Assert.Contains("模特", new Visitor(site.Host).Get("GirlShow_fid_" + fid + ".html"));
            Assert.Contains("小红" + site.Run, new Visitor(site.Host).Get("mm_Space.aspx"));
            Assert.Contains("小红" + site.Run, new Visitor(site.Host).Get("mm_vip.aspx"));

            // A new password, then out and in again through the sign-in page (WebLogin).
            Assert.Contains("密码修改成功", v.Post("AjaxUser.aspx", "t", "uppwd", "opwd", "pw123", "npwd", "pw456"));
            // Signing out brings the sign-in form back; pw456 then signs her in through WebLogin1,
            // posting the image button's .x and .y as a browser's click does.
            v.Get("LoginOut.aspx");
            Assert.Contains("id=\"divlog\"", v.Get("Default.aspx"));
            string login = v.Get("LoginUser.aspx");
            string signedIn = v.PostBack("LoginUser.aspx", login, "WebLogin1$userName", site.Email("reg"), "WebLogin1$password", "pw456",
                "WebLogin1$ImageButton1.x", "1", "WebLogin1$ImageButton1.y", "1");
            // When the answer page lacks the WebLogin1_dstate element, Inner's null falls back to
            // the whole page, so the nickname is looked for anywhere in it.
            Assert.Contains("小红" + site.Run, Visitor.Inner(signedIn, "id=\"WebLogin1_dstate\"") ?? signedIn);
            Assert.Contains("小红" + site.Run, Visitor.Inner(v.Get("Default.aspx"), "id=\"dstate\""));
        }

        [Fact]
        public void OnlyTheMemberHerselfSubmitsHerApplication()
        {
            var member = site.Member("apply", "小金" + site.Run);
            string fid = Match(member.Get("my_space.aspx"), "my_space.aspx\\?uid=(\\d+)&type=3");
            // The same Check1 address with her id is refused for a visitor who never signed in and
            // accepted for her, so the id in the query alone does not pass.
            Assert.Contains("对不起.您申请条件不满足.", new Visitor(site.Host).Get("Check1.aspx?Idx=" + fid + "&IsThrough=1"));
            Assert.Contains("您的申请已经提交", member.Get("Check1.aspx?Idx=" + fid + "&IsThrough=1"));
        }

        /// <summary>The address of a link of a mail (on the site's own host name), as a path on the site served here.</summary>
        static string LinkOf(string body, string page) => Match(body, "href='http://[^/']+/(" + page + "[^']*)'");

        [Fact]
        public void RegisteredMemberActivatesFromTheMailRegEmailSends()
        {
            site.Member("act", "小青" + site.Run);
            // RegEmail.aspx takes her address, encrypted (the code of the site's activation links), and mails her the link.
            var v = new Visitor(site.Host);
            string code = Common.encrypttools.Encrypt(site.Email("act"), "fire2key");
            Assert.Contains("激活邮件已发送到 " + site.Email("act"), v.Get("RegEmail.aspx?code=" + HttpUtility.UrlEncode(code)));
            // Mailbox.To takes the mail sent to her address; its body carries the activation link
            // on the site's own host name, which LinkOf turns into a path here.
            var mail = Mailbox.To(site.Email("act"));
            Assert.Equal("netmaster@portal.example", mail.From);
            string link = LinkOf(mail.Body, "RegActive.aspx");
            // Following the link activates her and signs this visitor in; a second, fresh visitor
            // on the same link is told she is already active.
            Assert.Contains("恭喜您激活完成", v.Get(link));
            // The link signed her in: her space is hers.
            Assert.Contains("小青" + site.Run, v.Get("my_space.aspx"));
            Assert.Contains("您已经激活过", new Visitor(site.Host).Get(link));
        }

        [Fact]
        public void ActivationLinkFollowedAgainAfterTheActivationSignsNobodyIn()
        {
            site.Member("again", "小蓝" + site.Run);
            // Built directly, the link needs no mail; the first follow activates her, and the
            // second visitor gets no session from it: her nickname is absent from the space page.
            string link = "RegActive.aspx?code=" + HttpUtility.UrlEncode(Common.encrypttools.Encrypt(site.Email("again"), "fire2key"));
            Assert.Contains("恭喜您激活完成", new Visitor(site.Host).Get(link));
            // Followed again by another visitor: already active, and the link is no sign-in.
            var other = new Visitor(site.Host);
            Assert.Contains("您已经激活过", other.Get(link));
            Assert.DoesNotContain("小蓝" + site.Run, other.Get("my_space.aspx"));
        }

        [Fact]
        public void MemberInvitesAFriendByMail()
        {
            var v = new Visitor(site.Host);
            // The postback answers with the script that forwards to RegFansOk.aspx, not with a
            // redirect, so the test opens that page itself.
            string page = v.Get("RegFans.aspx");
            // Sent, the page's script sends her on to RegFansOk.aspx.
            Assert.Contains("regCodeFans.regCodeResult()", v.PostBack("RegFans.aspx", page, "txtEmail", site.Email("friend"), "btnReg", "邀请"));
            Assert.Contains("邀请已发出", v.Get("RegFansOk.aspx"));
            var mail = Mailbox.To(site.Email("friend"));
            Assert.Equal("netmaster@branora.example", mail.From);
            // The invitation code of the mail is one the site keeps.
            string code = Match(mail.Body, "<b>邀请码：</b><br /><b>([^<]+)</b>");
            // The code in the mail's text must equal the one in its RegMember link, read by
            // stripping RegMember.aspx?code= from the link's path.
            Assert.Equal(code, LinkOf(mail.Body, "RegMember.aspx").Substring("RegMember.aspx?code=".Length));
            // op 2 checks a code; an answer of 1 means the site holds it.
            Assert.Equal("1", v.Post("Ajax_MemberOp.aspx", "op", "2", "code", code));
        }

        [Fact]
        public void ActivationMailIsSentAgainOnRequest()
        {
            // Ajax_MemberOp op 4: the activation mail to the address of the code.
            string code = Common.encrypttools.Encrypt(site.Email("again"), "fire2key");
            // The code is the encrypted address of the again member; the resent mail's link must
            // carry exactly that code, URL-encoded.
            Assert.Equal("1", new Visitor(site.Host).Post("Ajax_MemberOp.aspx", "op", "4", "code", code));
            var mail = Mailbox.To(site.Email("again"));
            Assert.Equal("netmaster@portal.example", mail.From);
            Assert.Equal("RegActive.aspx?code=" + HttpUtility.UrlEncode(code), LinkOf(mail.Body, "RegActive.aspx"));
        }

        [Fact]
        public void SecondAlbumOfTheSameNameIsRefused()
        {
            var member = site.Member("twice", "小双" + site.Run);
            // The first album of a name is added; the same name again is refused by its answer
            // text, with her space still offering 新增相册 in between.
            Assert.Contains("添加新相册成功", member.Post("AjaxUser.aspx", "t", "addalbum", "aname", "秋天" + site.Run));
            Assert.Contains("onclick=\"showUpFile();\">新增相册</a>", member.Get("my_space.aspx"));     // her space with one album still adds one
            Assert.Contains("请不要重复添加相同名字的相册", member.Post("AjaxUser.aspx", "t", "addalbum", "aname", "秋天" + site.Run));
        }

        [Fact]
        public void RegistrationAsksWhetherTheAddressIsTaken()
        {
            site.Member("mail", "小邮");
            var v = new Visitor(site.Host);
            // The page's script asks before the form goes, and refuses a taken address with 邮箱已存在!.
            string page = v.Get("register.aspx");
            // The form checks the address by script before it is sent; that check, op 1 with a
            // registered address, answers 1.
            Assert.Contains("onsubmit=\"return checkEmail();\"", page);
            Assert.Contains("'Ajax_MemberOp.aspx?op=1&email='", page);
            Assert.Equal("1", v.Get("Ajax_MemberOp.aspx?op=1&email=" + HttpUtility.UrlEncode(site.Email("mail"))));
        }

        [Fact]
        public void ShopCustomerSignsInWhereTheShopsPagesSendHer()
        {
            string name = "shopper" + site.Run;
            var v = new Visitor(site.Host);
            // Signs up through the shop's register page with the code read off its picture by
            // ShopCode, posting the image button's coordinates, and must end on Web/Login.aspx.
            string signUp = v.Get("Web/Register.aspx");
            string code = ShopCode.Read(v.GetBytes("Web/ValidateCode.ashx"));
            v.PostBack("Web/Register.aspx", signUp, Visitor.Named(signUp, "用户名"), name, Visitor.Named(signUp, "邮箱"), name + "@shop.cn",
                Visitor.Named(signUp, "密码"), "pw", Visitor.Named(signUp, "确认密码"), "pw", Visitor.Named(signUp, "验证码"), code,
                "ImageButton1.x", "1", "ImageButton1.y", "1");
            Assert.Equal("/Web/Login.aspx", v.Address);
            // Her information sends her to the sign-in (Web/Login.aspx) and, signed in, back.
            string login = v.Get("Web/Customer/MyInformation.aspx");
            // A page that needs a customer sends the visitor to the sign-in with a Return
            // parameter; signing in there brings her back to that page showing her name.
            Assert.StartsWith("/Web/Login.aspx?Return=", v.Address);
            // Address starts with a slash, dropped here to match the path form the other PostBack
            // calls pass.
            Assert.Contains("<td>" + name + "</td>", v.PostBack(v.Address.Substring(1), login, Visitor.Named(login, "用户名"), name, Visitor.Named(login, "密码"), "pw", "ImageButton1.x", "1", "ImageButton1.y", "1"));
            Assert.Equal("/Web/Customer/MyInformation.aspx", v.Address);
            // The HIS desktop's check of a user answers as XML, without a name and with hers: its users (cUserInfo) are none of the shop's.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"UTF-8\"?><root><logined>0</logined></root>", v.Get("Web/CheckLogin.aspx"));
            Assert.Equal("<?xml version=\"1.0\" encoding=\"UTF-8\"?><root><logined>0</logined></root>", v.Get("Web/CheckLogin.aspx?UserName=" + name + "&PassWord=pw"));
        }

        [Fact]
        public void VisitorSentToTheFrameSignInGoesOnToTheGiftPage()
        {
            string fid = Match(site.Member("giver", "小礼" + site.Run).Get("my_space.aspx"), "my_space.aspx\\?uid=(\\d+)&type=3");
            var v = new Visitor(site.Host);
            // A visitor who is not signed in gets a script redirect to FrameLogin.aspx, whose go
            // parameter carries the way back.
            string go = Match(v.Get("frame_gift.aspx?fid=" + fid), "location.href='(FrameLogin.aspx\\?go=[^']*)'");
            string page = v.Get(go);
            // The sign-in button is an image input found by its alt text; its generated name makes
            // the .x and .y pair posted below.
            string button = Match(page, "<input type=\"image\" name=\"([^\"]*)\"[^>]*alt=\"登录\"");
            string back = Match(v.PostBack(go, page, "WebLogin1$userName", site.Email("giver"), "WebLogin1$password", "pw123", button + ".x", "1", button + ".y", "1"),
                "location.href = '([^']*)'");
            // The script's target is an absolute address; only its path and query are compared,
            // and they must be the gift page for the same fid.
            Assert.Equal("/frame_gift.aspx?fid=" + fid, new Uri(back).PathAndQuery);
            Assert.Contains("巧克力", v.Get("frame_gift.aspx?fid=" + fid));          // signed in: the gifts to send
        }

        [Fact]
        public void GiftPostedAfterTheGiverSignedOutIsNotSent()
        {
            string fid = Match(site.Member("nogift", "小空" + site.Run).Get("my_space.aspx"), "my_space.aspx\\?uid=(\\d+)&type=3");
            var giver = site.Member("gone", "小走" + site.Run);
            // The gift form is loaded while she is signed in, then her session ends before the
            // form is posted.
            string gift = giver.Get("frame_gift.aspx?fid=" + fid);
            giver.Get("LoginOut.aspx");
            // Sent after she signed out (in another window): the page sends her to the sign-in, and no gift is given.
            string sent = giver.PostBack("frame_gift.aspx?fid=" + fid, gift, "txtType", "2", "txtTotal", "1", "btnAdd", "送礼");
            Assert.DoesNotContain("送礼成功", sent);
            Assert.Contains("location.href='FrameLogin.aspx?go=", sent);
            // The receiver's public page must show no gift, none having been sent to her.
            Assert.DoesNotContain("巧克力", new Visitor(site.Host).Get("GirlShow_fid_" + fid + ".html"));
        }

        [Fact]
        public void RegistrationRefusesAWrongCaptchaAndSignInAWrongPassword()
        {
            var v = new Visitor(site.Host);
            string page = v.Get("register.aspx");
            // The code from v.Captcha is parsed as a number, raised by 1 and wrapped at 10000 with
            // four digits kept, so 0420 becomes 0421 and 9999 becomes 0000, never the shown code.
            string code = v.Captcha();
            string wrong = ((int.Parse(code) + 1) % 10000).ToString("0000");
            Assert.Contains("验证码输入错误", v.PostBack("register.aspx", page, "username", "wrong" + site.Run, "usernick", "x", "password_cnf", "pw",
                "year", "1990", "month", "05", "day", "01", "ddlProvince", "9", "ddlCity", "903", "email", site.Email("wrong"), "txtchecknum", wrong));
            site.Member("pwd", "小兰");
            // A wrong password posted to logdone.aspx is refused with 登陆失败.
            Assert.Contains("登陆失败", v.Post("logdone.aspx", "userName", site.Email("pwd"), "userPwd", "nope", "from", "LoginUser"));
        }

        [Fact]
        public void RecruitmentApplicationKeepsItsCodeAndPicture()
        {
            var v = new Visitor(site.Host);
            string page = v.Get("RegCode.aspx");
            // The picture with the code she shows on her other site (kept in her session), and its download.
            Assert.Equal(0xFF, v.GetBytes("DownPicView.aspx")[0]);
            Assert.Equal(0xFF, v.GetBytes("DownPic.aspx")[0]);
            string done = v.PostBack("RegCode.aspx", page, "txtEmail", site.Email("mm"), "ddlJob", "模特",
                "txtSWeb", "1,mm" + site.Run + ",http://www.photospace.example/mm", "btnGoTo", "提交");
            Assert.Contains("regCode.regCodeResult()", done);
            // The invitation code (her address, encrypted) is known to the site's checks.
            string code = Common.encrypttools.Encrypt(site.Email("mm"), "fire2key");
            // The invitation code is known as a code (op 2) and as this address's code (op 3),
            // while op 1 answers 0 for the address, which applied but never registered; a
            // registered address answers 1 in RegistrationAsksWhetherTheAddressIsTaken.
            Assert.Equal("1", v.Get("Ajax_MemberOp.aspx?op=2&code=" + HttpUtility.UrlEncode(code)));
            Assert.Equal("1", v.Post("Ajax_MemberOp.aspx", "op", "3", "code", code, "email", site.Email("mm")));
            Assert.Equal("0", v.Get("Ajax_MemberOp.aspx?op=1&email=" + HttpUtility.UrlEncode(site.Email("mm"))));
        }

        [Fact]
        public void AlbumsAndPicturesAreShownWhereTheSiteShowsThem()
        {
            var (member, fid, aid, caid) = MemberWithAlbum("album", "小夏" + site.Run, "夏天" + site.Run);
            member.Upload("uploadify.aspx", "Filedata", "沙滩.jpg", Jpeg(200, 700), "mid", fid, "aid", aid);
            var visitor = new Visitor(site.Host);
            string album = "AlbumShow.aspx?aid=" + HttpUtility.UrlEncode(caid);
            // The album page's data: its pictures, a view, its counters.
            string pics = visitor.Post(album, "pics", "1");
            // The album data lists picture addresses as JSON arrays opening with an http string;
            // two are expected, the helper's picture and the one just uploaded.
            var urls = Regex.Matches(pics, "\\[\"(http[^\"]+)\"");
            Assert.Equal(2, urls.Count);
            visitor.Post(album, "m", "addView");
            // After one addView the counters read no ding, no favourite and one view, in that
            // order in the JSON.
            Assert.Contains("\"aname\":\"夏天" + site.Run + "\",\"ding\":0,\"fav\":0,\"view\":1", visitor.Post(album, "m", "info"));
            // The pictures themselves, their page and their download through the picture handler.
            string url = urls[0].Groups[1].Value;
            // The first listed address is absolute; it is fetched by its path on this host.
            Assert.Equal(0xFF, visitor.GetBytes(new Uri(url).PathAndQuery)[0]);
            Assert.Contains("src=\"" + url + "\"", visitor.Get("Image.aspx?u=" + HttpUtility.UrlEncode(url)));
            Assert.Equal(0xFF, visitor.GetBytes("img.ashx?s=1&url=" + HttpUtility.UrlEncode(url))[0]);
            // The picture list: the first picture, then the next (the tall one, shown 560 high).
            string list = visitor.Get("PicList.aspx?aid=" + aid);
            Assert.Contains("小夏" + site.Run, list);
            // The list's img address is the album data's address with 1.jpg replaced by .jpg.
            Assert.Contains("<img src=" + url.Replace("1.jpg", ".jpg") + " />", list);
            Assert.Contains("height=560", visitor.PostBack("PicList.aspx?aid=" + aid, list, "btnnext", "下一张"));
            // The show lists and the owner's picture management.
            Assert.Contains("小夏" + site.Run, visitor.Get("mm_show.aspx?top=1"));
            Assert.Contains("沙滩", member.Get("my_space.aspx?type=4&uid=" + fid + "&aid=" + aid));
            // Sets the cover from the first picture with a 100 × 80 crop at 0,0; the cover's
            // address then holds a /c_ segment.
            Assert.Contains("设置封面成功", member.Post("AjaxUser.aspx", "t", "upcover", "aid", aid, "u", url, "x", "0", "y", "0", "w", "100", "h", "80"));
            Assert.Contains("/c_", Match(member.Get("my_space.aspx"), "<div class=\"album\"><a [^>]*><img src=\"([^\"]+)\""));
        }

        [Fact]
        public void MemberReachesHerThirteenthAlbumOnTheSecondPageOfHerSpace()
        {
            var member = site.Member("pages", "小页" + site.Run);
            // Each add's answer is checked in the loop, so a refused album fails the test before
            // the pager is read.
            for (int i = 1; i <= 13; i++)
                Assert.Contains("添加新相册成功", member.Post("AjaxUser.aspx", "t", "addalbum", "aname", "第" + i + "册" + site.Run));
            // Twelve albums a page, the newest first: her space's pager links the second page and no other, which holds the first album.
            string pager = Visitor.Inner(member.Get("my_space.aspx"), "class=\"pager\"");
            Assert.Contains("pageIndex=1\"", pager);
            Assert.DoesNotContain("pageIndex=2", pager);
            Assert.Contains("第1册" + site.Run, member.Get("my_space.aspx?pageIndex=1"));
        }

        [Fact]
        public void MemberMakesAPictureTheCoverAndHerHeadAndDeletesAnother()
        {
            var (member, fid, aid, caid) = MemberWithAlbum("cover", "小雪" + site.Run, "雪天" + site.Run);
            member.Upload("uploadify.aspx", "Filedata", "雪人.jpg", Jpeg(200, 150), "mid", fid, "aid", aid);
            string pics = "my_space.aspx?type=4&uid=" + fid + "&aid=" + aid;
            // The second picture's 设为封面 and 设为头像, the first's 删除, posted as the page's script posts them (the crop: the whole picture).
            var m = Regex.Matches(member.Get(pics), "setCover\\((\\d+), '([^']+)', (\\d+), (\\d+)\\);\">设为封面</a> .*?deletePic\\((\\d+), (\\d+)\\);\">删除");
            Assert.Equal(2, m.Count);
            // G(pic, n) is group n of match pic: 0 is the helper's 海边 picture and 1 the 雪人 one, as
            // the checks at the end show.
            string G(int pic, int n) => m[pic].Groups[n].Value;
            // The crop posted is the picture's own width and height from 0,0, so the cover and the
            // head are the whole 200 × 150 picture.
            Assert.Contains("设置封面成功", member.Post("AjaxUser.aspx", "t", "upcover", "aid", G(1, 1), "u", G(1, 2), "x", "0", "y", "0", "w", G(1, 3), "h", G(1, 4)));
            Assert.Contains("设置头像成功", member.Post("AjaxUser.aspx", "t", "uphead", "u", G(1, 2), "x", "0", "y", "0", "w", G(1, 3), "h", G(1, 4)));
            Assert.Contains("照片删除成功", member.Post("AjaxUser.aspx", "t", "depic", "pid", G(0, 5), "aid", G(0, 6)));
            // Her space: the album's cover is the picture whole; her page shows her head picture; the album keeps the other picture.
            string cover = Match(member.Get("my_space.aspx"), "<div class=\"album\"><a [^>]*><img src=\"([^\"]+/c_[^\"]+)\"");
            // Decoding the cover file proves the whole-picture crop: its size equals the uploaded
            // 200 × 150.
            using (var b = new Bitmap(new MemoryStream(member.GetBytes(new Uri(cover).PathAndQuery)))) Assert.Equal(new Size(200, 150), b.Size);
            Assert.Matches("<div class=\"head\"><img src=\"[^\"]+/h_", new Visitor(site.Host).Get("GirlShow.aspx?fid=" + fid));
            string left = member.Get(pics);
            Assert.Contains("雪人", left);
            Assert.DoesNotContain("海边", left);
        }

        [Fact]
        public void VisitorsActOnAnAlbumAndItsOwnerSeesIt()
        {
            var (owner, fid, aid, caid) = MemberWithAlbum("owner", "小秋" + site.Run, "秋天" + site.Run);
            var fan = site.Member("fan", "粉丝" + site.Run);
            // The album's query, its id URL-encoded once more.
            string q = "?aid=" + HttpUtility.UrlEncode(caid);
            Assert.Contains("顶成功", fan.Get("FrameDing.aspx?op=1&aid=" + HttpUtility.UrlEncode(caid)));
            // A second ding the same day is refused, so the counter below reads 1.
            Assert.Contains("今日已经顶过了", fan.Get("FrameDing.aspx?op=1&aid=" + HttpUtility.UrlEncode(caid)));
            Assert.Contains("收藏成功", fan.Get("FrameDing.aspx?op=2&aid=" + HttpUtility.UrlEncode(caid)));
            string tag = fan.Get("FrameTag.aspx" + q);
            // Two tags go in one box, split at the full-width comma; 清纯 then shows with count 1
            // among the album's tags.
            Assert.Contains("贡献了2个火点", fan.PostBack("FrameTag.aspx" + q, tag, "txtTag", "清纯，校园", "btnAdd", "添加"));
            string gift = fan.Get("frame_gift.aspx?fid=" + fid);
            Assert.Contains("巧克力", gift);
            Assert.Contains("送礼成功", fan.PostBack("frame_gift.aspx?fid=" + fid, gift, "txtType", "2", "txtTotal", "1", "btnAdd", "送礼"));
            string comment = fan.Get("FrameComment.aspx?fid=" + fid);
            Assert.Contains("发表评论成功", fan.PostBack("FrameComment.aspx?fid=" + fid, comment, "txtContent", "真漂亮", "btnSave", "发表"));
            // op 1 adds a comment directly; its answer starts with 1 when the comment is stored.
            Assert.StartsWith("1", fan.Post("Ajax_Comment.aspx", "op", "1", "fid", fid, "content", "再来一条"));
            // The share page's text is URL-encoded, so it is decoded before the nickname and album
            // name are looked for.
            Assert.Contains("美女小秋" + site.Run + "的相册：秋天" + site.Run, HttpUtility.UrlDecode(fan.Get("FrameShare.aspx" + q)));

            // The album's counters and tags, the owner's comments, the fan's favourites and sent gifts.
            var visitor = new Visitor(site.Host);
            Assert.Contains("\"ding\":1,\"fav\":1", visitor.Post("AlbumShow.aspx" + q, "m", "info"));
            Assert.Contains("清纯(1)", visitor.Post("AlbumShow.aspx" + q, "m", "tag"));
            string comments = visitor.Get("Ajax_Comment.aspx?op=2&index=0&fid=" + fid);
            Assert.Contains("真漂亮", comments);
            Assert.Contains("再来一条", comments);
            Assert.Contains("秋天" + site.Run, fan.Get("my_space.aspx?type=1"));
            // type=2 of the fan's space lists the gifts she sent, each with a link to the
            // receiver's page.
            Assert.Contains("<p>巧克力</p>   </div>   <p class=\"send\">送给<a href=\"GirlShow_fid_" + fid + ".html\">", fan.Get("my_space.aspx?type=2"));
            Assert.Contains("巧克力", visitor.Get("GirlShow_fid_" + fid + ".html"));
            Assert.Contains("秋天" + site.Run, visitor.Get("Ajax_Album.aspx?t=2&pageindex=0&fid=" + fid));
            // The owner deletes the first comment.
            string cid = Match(comments, "rptItem(\\d+)\"[^>]*>(?:(?!rptItem).)*真漂亮");
            // op 3 deletes by cid on page fid; after the owner's delete the list no longer holds
            // the text.
            Assert.Contains("删除成功", owner.Post("Ajax_Comment.aspx", "op", "3", "fid", fid, "cid", cid));
            Assert.DoesNotContain("真漂亮", visitor.Get("Ajax_Comment.aspx?op=2&index=0&fid=" + fid));
        }

        [Fact]
        public void MemberDeletesNoCommentOnAnotherMembersPage()
        {
            var owner = site.Member("cmtown", "小橙" + site.Run);
            string fid = Match(owner.Get("my_space.aspx"), "my_space.aspx\\?uid=(\\d+)&type=3");
            var fan = site.Member("cmtfan", "粉丝三" + site.Run);
            string fanFid = Match(fan.Get("my_space.aspx"), "my_space.aspx\\?uid=(\\d+)&type=3");
            Assert.StartsWith("1", fan.Post("Ajax_Comment.aspx", "op", "1", "fid", fid, "content", "你好"));
            string cid = Match(new Visitor(site.Host).Get("Ajax_Comment.aspx?op=2&index=0&fid=" + fid), "rptItem(\\d+)");
            // The fan, on her own page's id, cannot delete it; the owner can.
            fan.Post("Ajax_Comment.aspx", "op", "3", "fid", fanFid, "cid", cid);
            Assert.Contains("你好", new Visitor(site.Host).Get("Ajax_Comment.aspx?op=2&index=0&fid=" + fid));
            Assert.Contains("删除成功", owner.Post("Ajax_Comment.aspx", "op", "3", "fid", fid, "cid", cid));
        }

        [Fact]
        public void CommentWithAFaceTagNotEndingInDotGifIsSaved()
        {
            var owner = site.Member("face", "小绿" + site.Run);
            string fid = Match(owner.Get("my_space.aspx"), "my_space.aspx\\?uid=(\\d+)&type=3");
            var fan = site.Member("facefan", "粉丝二" + site.Run);
            string comment = fan.Get("FrameComment.aspx?fid=" + fid);
            // Face tags such as 12gif and 3_gif, which lack .gif, are kept as typed through both
            // the frame form and Ajax op 1.
            Assert.Contains("发表评论成功", fan.PostBack("FrameComment.aspx?fid=" + fid, comment, "txtContent", "好看[img]12gif[/img]", "btnSave", "发表"));
            Assert.StartsWith("1", fan.Post("Ajax_Comment.aspx", "op", "1", "fid", fid, "content", "再看[img]3_gif[/img]"));
            string comments = new Visitor(site.Host).Get("Ajax_Comment.aspx?op=2&index=0&fid=" + fid);
            Assert.Contains("好看[img]12gif[/img]", comments);
            Assert.Contains("再看[img]3_gif[/img]", comments);
        }

        [Fact]
        public void VotesQuestionnaireAndGamesCountWhereTheSiteShowsThem()
        {
            var (member, fid, aid, caid) = MemberWithAlbum("poll", "小冬" + site.Run, "冬天" + site.Run);
            var visitor = new Visitor(site.Host);
            // The PK game: a pair of members with albums; a vote for her, once a day from one address.
            string game = visitor.Get("pollgame.aspx");
            Assert.Contains("挑战者", game);
            // The same visitor votes twice for her; the second is refused with the once-a-day
            // words.
            Assert.Contains("投票成功", visitor.PostBack("pollgame.aspx", game, "tfid", fid, "btn_Poll", "投票"));
            Assert.Contains("一天只能给她投一次票", visitor.PostBack("pollgame.aspx", game, "tfid", fid, "btn_Poll", "投票"));
            // MorePoll lists her with one vote right after the link with her name.
            Assert.Contains("小冬" + site.Run + "</a> 1<", visitor.Get("MorePoll.aspx"));
            Assert.Contains("应战者", visitor.Get("MMpk.aspx"));
            // Her fire point from the vote on the ranks.
            Assert.Contains("小冬" + site.Run, visitor.Get("popularitytop.aspx?top=1"));
            Assert.Contains("小冬" + site.Run, visitor.Get("popularitytop.aspx?top=3"));

            // The picture game: the share link of RegFans, played by a friend from another address.
            string link = Match(member.Get("RegFans.aspx"), "PictureGame.aspx\\?gameid=([^<\\s]+)");
            Assert.Equal("1", member.Post("Ajax_Reg.aspx", "op", "2", "email", site.Email("poll"), "gameid", link));
            var friend = new Visitor(site.Host) { From = IPAddress.Parse("127.0.0.2") };
            Assert.DoesNotContain("alert", friend.Get("PictureGame.aspx?gameid=" + HttpUtility.UrlEncode(link)));
            Assert.Contains("不让朋友重复刷新游戏", friend.Get("PictureGame.aspx?gameid=" + HttpUtility.UrlEncode(link)));
            Assert.Equal("1", visitor.Post("Ajax_Reg.aspx", "op", "1", "email", site.Email("poll")));

            // The questionnaire, once from an address, and its results.
            var asked = new Visitor(site.Host) { From = site.Address };
            string before = Match(asked.Get("QuestionResult.aspx"), "共有(\\d+)人参与调查");
            string form = asked.Get("Question.aspx");
            Assert.Contains("填写完毕", asked.PostBack("Question.aspx", form, "ddlSex", "2", "ddlAge", "2", "ddlEdu", "3", "ddlSalary", "2",
                "txtChoose", "$1&2$2&1&3", "btnRun", "提交"));
            // Once answered from this address, the questionnaire page says so.
            Assert.Contains("您已经参与过该问卷", asked.Get("Question.aspx"));
            Assert.Equal((int.Parse(before) + 1).ToString(), Match(asked.Get("QuestionResult.aspx"), "共有(\\d+)人参与调查"));
        }

        [Fact]
        public void FirstVoteOnThe360PkPageGivesHerAFirePoint()
        {
            var (member, fid, aid, caid) = MemberWithAlbum("pk360", "小秋" + site.Run, "秋天" + site.Run);
            var visitor = new Visitor(site.Host);
            // Reads her fire points from her page before and after one vote on app360_MMpk,
            // expecting exactly one more.
            int before = int.Parse(Match(visitor.Get("GirlShow.aspx?fid=" + fid), "火点 (\\d+)"));
            string game = visitor.Get("app360_MMpk.aspx");
            visitor.PostBack("app360_MMpk.aspx", game, "tfid", fid, "btn_Poll", "投票");
            Assert.Equal((before + 1).ToString(), Match(visitor.Get("GirlShow.aspx?fid=" + fid), "火点 (\\d+)"));
        }

        [Fact]
        public void SearchFindsTheAlbumsMembersMade()
        {
            // The first search after the start builds the index: this album is made before it.
            var (member, fid, aid, caid) = MemberWithAlbum("search", "小雪" + site.Run, "雪景" + site.Run);
            string tag = member.Get("FrameTag.aspx?aid=" + HttpUtility.UrlEncode(caid));
            // Tags the album 美腿, the word later expected among the hot searches.
            member.PostBack("FrameTag.aspx?aid=" + HttpUtility.UrlEncode(caid), tag, "txtTag", "美腿", "btnAdd", "添加");
            var visitor = new Visitor(site.Host);
            // The query joins the album's unique name and her city 长宁; the result counts one album
            // and one picture.
            string found = visitor.Get("SearchResult.aspx?query=" + HttpUtility.UrlEncode("雪景" + site.Run + " 长宁"));
            Assert.Contains(": 1 个相册, 1 张照片", found);
            Assert.Contains("雪景" + site.Run, Visitor.Inner(found, "class=\"album\""));
            Assert.Contains("美腿", Visitor.Inner(found, "class=\"hotsearch\""));
            // This address form takes the URL-encoded query in the path and answers 没有找到 for a
            // word nothing holds.
            Assert.Contains("没有找到", visitor.Get("SearchResult/" + HttpUtility.UrlEncode("无此" + site.Run) + ".html"));
            // The search by features: album type 身材 (its tags: 美腿, 美胸) in 上海.
            string answer = visitor.Post("Ajax_Search.aspx", "page", "0", "type", "2", "char", "0", "age", "0", "job", "0", "star", "0", "bust", "0",
                "waist", "0", "hips", "0", "height", "0", "weight", "0", "pro1", "上海", "city1", "", "pro2", "", "city2", "");
            Assert.Contains("GirlShow_fid_" + fid + ".html", answer);
            Assert.Contains("0@@", visitor.Post("Ajax_Search.aspx", "page", "0", "type", "0", "char", "0", "age", "0", "job", "0", "star", "0", "bust", "0",
                "waist", "0", "hips", "0", "height", "0", "weight", "0", "pro1", "", "city1", "", "pro2", "", "city2", ""));
            Assert.Contains("长宁", visitor.Get("SearchIndex.aspx"));
            Assert.Contains("<option value=\"上海\">上海</option>", visitor.Get("_Search.aspx"));
            // HelloWorld takes no arguments, so the SOAP body passed is empty.
            Assert.Contains("Hello World", visitor.Soap("cyridex_AutoComplete.asmx", "HelloWorld", ""));
        }

        /// <summary>
        /// The prefix 1 with count 10 asks for patients whose id begins with 1; only the presence
        /// of the result element is checked, not its rows.
        /// </summary>
        [Fact]
        public void PatientLookupByTheBeginningOfAnIdAnswers()
        {
            // The HIS boxes' lookup of a hospital's patients by the id typed so far (cyridex_AutoComplete).
            Assert.Contains("<Get_PatMasterInfoByPatientIDResult", new Visitor(site.Host).Soap("cyridex_AutoComplete.asmx", "Get_PatMasterInfoByPatientID",
                "<prefixText>1</prefixText><count>10</count><AutoTextshow>patientid,name</AutoTextshow><contextKey>1|1</contextKey>"));
        }
    }
}

using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Community.Tests
{
    /// <summary>The HIS desktop through the host: the sign-in of Web/zksignin (its AjaxPro lists, then the hand-over to
    /// UserDesk/login.aspx), Web/UserDesk's pages and AjaxPro call, and Web/UserMenu's menus, as the first administrator.</summary>
    [Collection("modules site")]
    public class HisDeskTests
    {
        readonly ModulesSite site;
        public HisDeskTests(ModulesSite site) { this.site = site; }

        static string Ajax(ModuleVisitor v, string type, string method, string args)
        {
            return v.Send("ajaxpro/" + type + ",Web.ashx", "application/json; charset=utf-8", Encoding.UTF8.GetBytes(args), "X-AjaxPro-Method: " + method);
        }

        /// <summary>Signs in as the sign-in page's script does: the hospitals and departments of the account, then the form.</summary>
        internal static ModuleVisitor SignIn(ModulesSite site)
        {
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/zksignin.aspx");
            Assert.Equal("{\"value\":\"11,医院\",\"error\":null}", Ajax(v, "Web.zksignin", "GetUserAsHospital", "{\"UserName\":\"admin\"}"));
            Assert.Equal("{\"value\":\"01,信息科#01\",\"error\":null}", Ajax(v, "Web.zksignin", "GetUserAsDept", "{\"UserName\":\"admin\",\"HospitalID\":\"11\"}"));
            v.Send("Web/zksignin.aspx", "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes("drpHospitalID=11&ID=admin&pass=admin&ddl_Dept=01"));
            // The answer's script goes on to the desk: the base it writes and the page of hidUrlFilePath.
            string desk = Regex.Match(v.Page, "location.replace\\(\"([^\"]*)\" \\+ url\\)").Groups[1].Value + Regex.Match(v.Page, "name=\"hidUrlFilePath\" value=\"([^\"]*)\"").Groups[1].Value;
            Assert.Equal("/Web/UserDesk/DeskTopNew.aspx", desk);
            v.Get(desk.TrimStart('/'));
            Assert.Equal("/Web/UserDesk/DeskTopNew.aspx", v.PagePath);
            return v;
        }

        [Fact]
        public void DeskAfterSignInSetsTheDefaultSubsystemAndTheDepartment()
        {
            var v = SignIn(site);
            // The desk's frames: top (the default subsystem), DeskList (the subsystems), main (the work) and bottom (the departments).
            foreach (var (name, page) in new[] { ("topFrame", "top.aspx"), ("deskList", "DeskList.aspx"), ("main", "mainContent.aspx"), ("bottomFrame", "bottom.aspx") })
                Assert.Contains("<frame name=\"" + name + "\" src=\"" + page + "\"", v.Page);
            Assert.Contains("<td>Regist</td><td>门诊挂号</td><td>管理员</td>", v.Get("Web/UserDesk/DeskList.aspx"));
            Assert.Contains("onclick=\"setDefault('Regist')\"", v.Page);                                 // its row's 设为默认 calls SetDefaultSubSys

            foreach (var (id, name, other) in new[] { ("Regist", "门诊挂号", "<td>Maint</td><td>系统管理</td>"), ("Maint", "系统管理", "<td>Regist</td><td>门诊挂号</td>") })
            {
                Assert.Equal("{\"value\":\"1\",\"error\":null}", Ajax(v, "Web.UserDesk.DeskList", "SetDefaultSubSys", "{\"SubSysID\":\"" + id + "\"}"));
                Assert.Contains("<span id=\"defaultSubSys\">" + id + "</span>", v.Get("Web/UserDesk/top.aspx"));
                Assert.Contains("<td>" + id + "</td><td>" + name + "</td><td>管理员</td><td>1</td>", v.Get("Web/UserDesk/DeskList.aspx"));
                Assert.Contains(other + "<td>管理员</td><td>0</td>", v.Page);
            }

            // The version page: the database it runs on, and its AjaxPro call's table of the web server's figures.
            Assert.Matches("<td>数据库</td>\\s*<td>SQL SERVER 2008", v.Get("Web/UserDesk/CheckVersion.aspx"));
            Assert.Contains("tab_web_detail", Ajax(v, "Web.UserDesk.CheckVersion", "BuildWebServerInfo", "{}"));

            Assert.Equal("TRUE", v.Get("Web/UserDesk/SSOSetting.aspx?SSOUrl=" + Uri.EscapeDataString("http://127.0.0.1/sso")));
            Assert.Contains("value=\"http://127.0.0.1/sso\"", v.Get("Web/UserDesk/bottom.aspx"));
            Assert.Contains("<option selected=\"selected\" value=\"01\">信息科</option>", v.Page);
            v.Post("$ddl_Dept", ("ddl_Dept", "02"));                                                      // another department: the list posts back
            Assert.Contains("<option selected=\"selected\" value=\"02\">门诊部</option>", v.Page);
            Assert.Contains("top.main.location.href='mainContent.aspx'", v.Page);
        }

        [Fact]
        public void AccountIsSwitchedOnlyWithItsPassword()
        {
            var v = SignIn(site);
            Assert.Contains("id=\"hidHospitalCount\" type=\"hidden\" value=\"1\"", v.Get("Web/ChangeAcount.aspx"));
            Assert.Equal("{\"value\":\"11,医院\",\"error\":null}", Ajax(v, "Web.ChangeAcount", "GetUserAsHospital", "{\"UserName\":\"admin\"}"));
            Assert.Equal("1", v.Get("Web/ChangeAcountLogin.ashx?checkAdmin=admin&drpHospitalID=11"));           // an administrator
            Assert.Equal("0", v.Get("Web/ChangeAcountLogin.ashx?ID=admin&pass=wrong&drpHospitalID=11&DeptID=01"));
            Assert.Equal("1", v.Get("Web/ChangeAcountLogin.ashx?ID=admin&pass=admin&drpHospitalID=11&DeptID=01"));
        }

        [Fact]
        public void DesktopWithoutSignInSendsTheVisitorToTheSignIn()
        {
            var v = new ModuleVisitor(site.Host);
            Assert.Contains("top.location.href='/Web/zksignin.aspx'", v.Get("Web/UserDesk/DeskList.aspx"));
            Assert.DoesNotContain("subsys", v.Page);
            Assert.Contains("top.location.href='/Web/zksignin.aspx'", v.Get("Web/default.aspx"));      // the HIS's first page
            // The single sign-on address is set only by a signed-in administrator.
            Assert.Contains("top.location.href='/Web/zksignin.aspx'", v.Get("Web/UserDesk/SSOSetting.aspx?SSOUrl=" + Uri.EscapeDataString("http://127.0.0.1/sso")));
        }

        [Fact]
        public void MenusWithoutSignInAskToSignInAgain()
        {
            var v = new ModuleVisitor(site.Host);
            // Each subsystem's menu (and the query menu under every one) without the session's hospital and account.
            foreach (string fun in new[] { "REGIST", "MAINT", "DRUG", "ODOCT" })
                Assert.Contains("请重新登录", v.Get("Web/UserDesk/taskListFmNew.aspx?fun=" + fun));
            Assert.Contains("请重新登录", v.Get("Web/UserMenu/DrugMenu1.aspx"));
            Assert.Contains("<table id=\"subsys\"></table>", v.Get("Web/UserDesk/changeTool.aspx"));
        }

        [Fact]
        public void SubsystemMenusOpenWithTheAdministratorsRights()
        {
            var v = SignIn(site);
            v.Get("Web/UserDesk/taskListFmNew.aspx?fun=REGIST");
            Assert.Contains("value=\"REGIST\"", v.Page);
            Assert.Contains("name=\"ctl01$ddlDeptID\"", v.Page);            // REGISTMenu: the clinics to register in
            Assert.Contains("value=\"02\">门诊部</option>", v.Page);
            v.Get("Web/UserDesk/taskListFmNew.aspx?fun=MAINT");
            Assert.Contains("value=\"MAINT\"", v.Page);
            Assert.Contains("<span class=\"rights\">", v.Page);           // SYSTEM: the account's rights in Maint
            foreach (string fun in new[] { "DRUG", "SURGRY", "RECKON" })    // controls loaded by names of another case than their code's
                Assert.Contains("value=\"" + fun + "\"", v.Get("Web/UserDesk/taskListFmNew.aspx?fun=" + fun));
            Assert.DoesNotContain("请重新登录", v.Get("Web/UserDesk/Menu.aspx"));
        }

        [Fact]
        public void WorkerLookupFindsTheAdministratorsWorkerInHisDepartment()
        {
            var v = SignIn(site);
            // As the pages' AutoComplete boxes call the service: its script-service call with the desktop's session.
            string Lookup(string method, string context) => v.Send("cyridex_AutoComplete.asmx/" + method, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(
                "{\"prefixText\":\"管理\",\"count\":10,\"AutoTextshow\":\"WorkerID,Name,DeptNameServe\",\"contextKey\":\"" + context + "\"}"));
            Assert.Equal("{\"d\":[\"0001|管理员|信息科|\"]}", Lookup("GetWorkerList", "py|01|"));
            Assert.Equal("{\"d\":[]}", Lookup("GetWorkerList", "py|02|"));                  // another department
            Assert.Equal("{\"d\":[]}", Lookup("GetWorkerListByDeptType", "py|1|"));         // no operating department
        }

        [Fact]
        public void ParameterLookupFindsAParameterByThePinyinInitialsOfItsName()
        {
            var v = SignIn(site);
            // 一家医院使用标志: 一 and 医 under Y, 家 under J (the initials by the Chinese collation's order).
            Assert.Contains("一家医院使用标志", v.Send("cyridex_AutoComplete.asmx/GetPName", "application/json; charset=utf-8", Encoding.UTF8.GetBytes(
                "{\"prefixText\":\"YJYY\",\"count\":10,\"AutoTextshow\":\"PName,PValue\",\"contextKey\":\"11|\"}")));
        }

        [Fact]
        public void WrongPasswordIsSentBackToTheSignInRefused()
        {
            var v = new ModuleVisitor(site.Host);
            foreach (string page in new[] { "Web/zksignin.aspx", "Web/Demo/ZKEMR.aspx" })
            {
                v.Get(page);
                v.Send(page, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes("drpHospitalID=11&ID=admin&pass=wrong&ddl_Dept=01"));
                Assert.Equal("/" + page, v.PagePath);
                Assert.Contains("<p>登陆失败,用户名或密码不对！</p>", v.Page);
            }
        }
    }
}

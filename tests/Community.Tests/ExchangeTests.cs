/*
 * Exercises the enterprise-information pages and the ZJService SOAP endpoint through ModuleVisitor
 * sessions on the shared ModulesSite host. The Soap helper wraps a method and its parameter XML in
 * a SOAP 1.1 envelope and posts it with the matching SOAPAction header. Page tests use Get, Post
 * and PostFile on one visitor, so each postback follows the page that visitor last loaded. Data
 * must be stored before it is used: WebForm1.aspx or GetGSDataById stores a company before search,
 * edit, export or import reach it, and Unique gives each run fresh application numbers.
 */
using System.Text;
using Xunit;

namespace Community.Tests
{
    /// <summary>The enterprise-information exchange through the host: ZJServer/ZJService (over the registry's stand-in),
    /// the export and import of Web/WebForm, and the company search of Web/WebForm/SerchQYXX (Com's ViewData).</summary>
    [Collection("modules site")]
    public class ExchangeTests
    {
        readonly ModulesSite site;
        public ExchangeTests(ModulesSite site) { this.site = site; }

        /// <summary>
        /// Parameters are inserted as raw XML, so callers escape special characters themselves. The
        /// body's namespace and the SOAPAction header use the same namespace followed by the method
        /// name, and both must agree with the service.
        /// </summary>
        string Soap(ModuleVisitor v, string method, string parameters)
        {
            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                          "<" + method + " xmlns=\"http://tempuri.org/\">" + parameters + "</" + method + "></soap:Body></soap:Envelope>";
            return v.Send("ZJServer/ZJService.asmx", "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(body), "SOAPAction: \"http://tempuri.org/" + method + "\"");
        }

        /// <summary>
        /// The account the service accepts, appended after each call's own parameters.
        /// </summary>
        const string Account = "<userName>service_user_b</userName><password>&lt;PASSWORD_B&gt;</password>";

        [Fact]
        public void ServiceFetchesACompanyFromTheRegistryWhichTheExportThenWritesOut()
        {
            var v = new ModuleVisitor(site.Host);
            // Unknown credentials get the no-permission text in place of company data.
            Assert.Contains("您没有权限调用!", Soap(v, "GetGSDataById", "<keyValue>3100001000001</keyValue><userName>someone</userName><password>x</password>"));
            string answer = Soap(v, "GetGSDataById", "<keyValue>3100001000001</keyValue>" + Account);
            Assert.Contains("<corpName>示例科技有限公司</corpName>", answer);
            Assert.Contains("<stockName>李四</stockName>", answer);

            // The service kept the company (QYXQ_ZJ): the export page writes it out as the XML the import reads back.
            byte[] export = v.GetBytes("Web/WebForm/ExportData.aspx?yyzzzch=3100001000001");
            // The export is UTF-16 (Encoding.Unicode), unlike the UTF-8 used for the SOAP calls
            // and the hand-made import files.
            string xml = Encoding.Unicode.GetString(export);
            Assert.Contains("<jgmc mc=\"机构名称\"><value>示例科技有限公司</value></jgmc>", xml);
            Assert.Contains("<zjhm mc=\"法人身份证件号码\"><value>310000197001010000</value></zjhm>", xml);
            // An unknown registration number gives a page message instead of a file.
            Assert.Contains("没有查询到营业注册号", v.Get("Web/WebForm/ExportData.aspx?yyzzzch=0000"));

            // The import page is loaded first, so the file post is a postback of that page.
            v.Get("Web/WebForm/DumpData.aspx");
            // The exported bytes are posted back unchanged, under a file name made from the
            // registration number.
            Assert.Contains("数据导入成功", v.PostFile("btnDump", "dataFile", "3100001000001.xml", export));

            // The audit update for the company just imported returns 1.
            Assert.Contains("<UpdateGAAuditDataResult>1</UpdateGAAuditDataResult>", Soap(v, "UpdateGAAuditData",
                "<gaAuditInfo><auditResult>同意</auditResult><regNo>3100001000001</regNo><corpName>示例科技有限公司</corpName><operName>王</operName>" +
                "<handleStartTime>2020-01-02T00:00:00</handleStartTime><handleEndTime>2020-01-03T00:00:00</handleEndTime></gaAuditInfo>" + Account));
        }

        [Fact]
        public void ApplicationForAKeptCompanyIsSavedFoundEditedAndPrinted()
        {
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/WebForm/WebForm1.aspx");
            v.Get("Web/WebForm/SerchQYXX.aspx");
            // DDListTye 1 searches by registration number. The name search in the next tests uses
            // 0.
            v.Post("btnSerch", ("DDListTye", "1"), ("txtKey", "320586734332445332"));
            string edit = System.Text.RegularExpressions.Regex.Match(v.Page, "href=\"(ApplyEdit.aspx\\?yYZZZCH_GS=320586734332445332)\"").Groups[1].Value;
            Assert.Contains("value=\"张三\" name=\"txtArtificial_Person_Name\"", v.Get("Web/WebForm/" + edit));   // filled from the company

            // Unique keeps numbers and names distinct across runs. Records stay in the database,
            // and a repeated number is refused, as the next post shows.
            string no = ModulesSite.Unique("A"), org = ModulesSite.Unique("示范");
            Assert.Contains("保存成功", v.Post("btnAdd", ("txtApply_ID", no), ("txtOrganization_Name", org), ("txtApply_Copy_Num", "2"), ("txtApplyPerson_Name", "李四"),
                ("rblApply_Project$0", "on"), ("rblApply_Project$6", "on"), ("rblIsLinkCNSecret", "0")));
            Assert.Contains("编号已存在", v.Post("btnAdd", ("txtApply_ID", no), ("txtApply_Copy_Num", "2"), ("rblIsLinkCNSecret", "0")));

            v.Get("Web/WebForm/ApplySerch.aspx");
            v.Post("btnSerch", ("DDListTye", "1"), ("txtKey", no));
            // The id is taken from the result row whose link text is the organisation and whose
            // next cell is the number, so it can only match this application.
            string id = System.Text.RegularExpressions.Regex.Match(v.Page, "ApplyEdit.aspx\\?GSApplysID=(\\d+)\">" + org + "</a></td><td>" + no + "</td>").Groups[1].Value;
            v.Get("Web/WebForm/ApplyEdit.aspx?GSApplysID=" + id);
            // Project option 6, posted at save, comes back checked.
            Assert.Contains("name=\"rblApply_Project$6\" checked=\"checked\"", v.Page);
            Assert.Contains("修改成功", v.Post("btnEdit", ("txtOrganization_Name", org), ("txtRmark", "加急"), ("rblApply_Project$1", "on")));

            v.Get("Web/WebForm/PrintSerch.aspx");
            v.Post("btnSerch", ("DDListTye", "1"), ("txtKey", no));
            // The print search lists the same id with a link to ApplyPrint.
            Assert.Contains("<a href=\"ApplyPrint.aspx?GSApplysID=" + id + "\">", v.Page);
            // The print page is only checked for its report viewer element.
            Assert.Contains("id=\"CrystalReportPrint\"", v.Get("Web/WebForm/ApplyPrint.aspx?GSApplysID=" + id));
        }

        [Fact]
        public void CompanySearchShowsTheCompaniesKeptByName()
        {
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/WebForm/WebForm1.aspx");                  // keeps its company (QYXX_GS)
            v.Get("Web/WebForm/SerchQYXX.aspx");
            // Before any search the page shows a count of zero.
            Assert.Contains("共有0条记录", v.Page);
            v.Post("btnSerch", ("DDListTye", "0"), ("txtKey", "示范建材"));
            Assert.Contains(">示范建材科技有限公司</a></td><td>320586734332445332</td><td>张三</td>", v.Page);
            v.Post("btnSerch", ("DDListTye", "1"), ("txtKey", "320586734332445332"));
            Assert.Contains(">示范建材科技有限公司</a></td>", v.Page);
        }

        [Fact]
        public void SearchListsTheCompanyItFetchedFromTheRegistry()
        {
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/WebForm/SerchQYXX.aspx");
            v.Post("btnSerch", ("DDListTye", "1"), ("txtKey", "3100001000001"));          // the registry's stand-in knows it
            Assert.Contains(">示例科技有限公司</a></td><td>3100001000001</td>", v.Page);
            // A name search also finds the fetched company, which shows it was stored and not only
            // displayed.
            v.Post("btnSerch", ("DDListTye", "0"), ("txtKey", "示例科技"));
            Assert.Contains(">示例科技有限公司</a></td><td>3100001000001</td>", v.Page);
            v.Post("btnSerch", ("DDListTye", "1"), ("txtKey", "3100009999999"));          // a number it doesn't know
            Assert.Contains("共有0条记录", v.Page);
        }

        [Fact]
        public void ApplicationSavedWithNoProjectOpens()
        {
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/WebForm/WebForm1.aspx");
            // Opened with a company number instead of an application id, the form is ready to add
            // a new application.
            v.Get("Web/WebForm/ApplyEdit.aspx?yYZZZCH_GS=320586734332445332");
            string no = ModulesSite.Unique("N"), org = ModulesSite.Unique("无项目");
            Assert.Contains("保存成功", v.Post("btnAdd", ("txtApply_ID", no), ("txtOrganization_Name", org), ("txtApply_Copy_Num", "1"), ("rblIsLinkCNSecret", "0")));
            v.Get("Web/WebForm/ApplySerch.aspx");
            v.Post("btnSerch", ("DDListTye", "1"), ("txtKey", no));
            string id = System.Text.RegularExpressions.Regex.Match(v.Page, "ApplyEdit.aspx\\?GSApplysID=(\\d+)\">" + org + "<").Groups[1].Value;
            Assert.Contains("value=\"" + no + "\" name=\"txtApply_ID\"", v.Get("Web/WebForm/ApplyEdit.aspx?GSApplysID=" + id));
            // No project option is checked, because none was posted at save.
            Assert.DoesNotContain("checked=\"checked\" value=\"BF\"", v.Page);
        }

        [Fact]
        public void EditOfAnApplicationShowsWhatWasSavedNotTheCompanysData()
        {
            var v = new ModuleVisitor(site.Host);
            v.Get("Web/WebForm/WebForm1.aspx");
            v.Get("Web/WebForm/ApplyEdit.aspx?yYZZZCH_GS=320586734332445332");
            string no = ModulesSite.Unique("E"), org = ModulesSite.Unique("保留");
            Assert.Contains("保存成功", v.Post("btnAdd", ("txtApply_ID", no), ("txtOrganization_Name", org), ("txtApply_Copy_Num", "1"), ("rblIsLinkCNSecret", "0"),
                ("txtFunction_Area", "软件开发"), ("txtUnit_PersonNum", "7"), ("txtConfirm_Unit_SN", "SN7"), ("txtApply_DateN", "2020"), ("txtApply_DateY", "3"), ("txtApply_DateR", "4")));
            v.Get("Web/WebForm/ApplySerch.aspx");
            v.Post("btnSerch", ("DDListTye", "1"), ("txtKey", no));
            string id = System.Text.RegularExpressions.Regex.Match(v.Page, "ApplyEdit.aspx\\?GSApplysID=(\\d+)\">" + org + "<").Groups[1].Value;
            v.Get("Web/WebForm/ApplyEdit.aspx?GSApplysID=" + id);
            // Each field posted at save must come back with the same value, read from the
            // application and not from the company's own data.
            foreach (var (name, value) in new[] { ("txtFunction_Area", "软件开发"), ("txtUnit_PersonNum", "7"), ("txtConfirm_Unit_SN", "SN7"), ("txtApply_DateN", "2020"), ("txtApply_DateY", "3"), ("txtApply_DateR", "4") })
                Assert.Contains("value=\"" + value + "\" name=\"" + name + "\"", v.Page);
        }

        [Fact]
        public void SearchesOpenedWithTheirResultsAddressInANewSessionAnswer()
        {
            // Each search page is opened with State=1 in a new visitor, so there is no earlier
            // search in its session, and it must still answer with its record count.
            foreach (string page in new[] { "SerchQYXX", "ApplySerch", "PrintSerch" })
                Assert.Contains("条记录", new ModuleVisitor(site.Host).Get("Web/WebForm/" + page + ".aspx?State=1"));
        }

        [Fact]
        public void ImportOfAFileThatIsNoExportTellsWhy()
        {
            var v = new ModuleVisitor(site.Host);
            // The SOAP call stores the company before the two imports are tried.
            Assert.Contains("<corpName>示例科技有限公司</corpName>", Soap(v, "GetGSDataById", "<keyValue>3100001000001</keyValue>" + Account));
            v.Get("Web/WebForm/DumpData.aspx");
            // A file whose root is not data is refused, and the message says why.
            Assert.Contains("数据导入失败。xml文件格式错误，没有发现data节点。", v.PostFile("btnDump", "dataFile", "other.xml", Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><root><zch><value>3100001000001</value></zch></root>")));
            v.Get("Web/WebForm/DumpData.aspx");
            // A data root whose registration date is not a date is refused with the date-format
            // message.
            Assert.Contains("数据导入失败。注册日期格式错误", v.PostFile("btnDump", "dataFile", "3100001000001.xml", Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\"?><data><zch mc=\"营业执照注册号\"><value>3100001000001</value></zch><zcrq mc=\"注册日期\"><value>不详</value></zcrq></data>")));
        }
    }
}

/*
 * Covers the desktop's tools through the host: the sign-in pages of each product, the print models
 * and the lookup list. Form builds its own urlencoded body instead of posting back a page's form,
 * so no page has to be read first. AddModel adds a model and reads its id back from the hospital's
 * list, and the print model test uses that id to list, load and delete the model, checking that
 * its file is gone. The lookup list test writes patients straight through the HIS layer before
 * reading the view for hospital 11.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Community.Tests
{
    /// <summary>The HIS desktop's tools through the host: the products' sign-in pages of Web/Demo, the print models of
    /// Web/PrintModel and the lookup list of Web/ClassBase, as the first administrator.</summary>
    [Collection("modules site")]
    public class HisToolsTests
    {
        readonly ModulesSite site;
        public HisToolsTests(ModulesSite site) { this.site = site; }

        /// <summary>Posts a form as the desktop's scripts do.</summary>
        static string Form(ModuleVisitor v, string path, params (string Name, string Value)[] fields)
        {
            // Escapes each name and value, and keeps the fields in the order given; Send makes the
            // request a POST because the body is not null.
            string body = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Name) + "=" + Uri.EscapeDataString(f.Value)));
            return v.Send(path, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body));
        }

        /// <summary>Adds a print model as the model designer does; its id from the hospital's list.</summary>
        static string AddModel(ModuleVisitor v, string name)
        {
            // PrtMPath ties the model to the file name that SavePrintFormat is later given.
            Form(v, "Web/PrintModel/PrintModel_action.aspx", ("Act", "add"), ("PrintName", name), ("PrtMPath", name + ".xml"),
                 ("select_ModelType", "oBillInvoice"), ("FeeType", ""), ("Flag", "0"));
            // Matches the option by its Mpath and its name; if the model is not listed, the id is
            // an empty string, which the test then rejects.
            return Regex.Match(v.Get("Web/PrintModel/GetPrintList.aspx?HospitalID=11"), "<option value=\"(\\d+)\" Mpath=\"" + name + ".xml\">" + name + "\\(").Groups[1].Value;
        }

        [Fact]
        public void EachProductsSignInHandsOverToTheDesktop()
        {
            foreach (string page in new[] { "ZKBAGL", "ZKBLZLGL", "ZKCMPDY", "ZKEMR", "ZKHLYY", "ZKLCXXGL", "ZKSBGL", "ZKSSMZ", "ZKWZGL", "ZKYWTJ" })
            {
                // A fresh visitor for each product, so no session cookie carries from one product
                // to the next.
                var v = new ModuleVisitor(site.Host);
                Assert.Contains("<span id=\"HospitalIDName\">医院</span>", v.Get("Web/Demo/" + page + ".aspx"));
                Form(v, "Web/Demo/" + page + ".aspx", ("drpHospitalID", "11"), ("ID", "admin"), ("pass", "admin"), ("ddl_Dept", "01"));
                // The answer names the desk page; top.aspx shows defaultSubSys only once the
                // session is set.
                Assert.Contains("value=\"UserDesk/DeskTopNew.aspx\"", v.Page);
                Assert.Contains("<span id=\"defaultSubSys\">", v.Get("Web/UserDesk/top.aspx"));
            }
        }

        [Fact]
        public void PrintModelIsSavedWithItsFileListedAndDropped()
        {
            var v = HisDeskTests.SignIn(site);
            Assert.Contains("<option value=\"\" selected>==全部==</option>", v.Get("Web/PrintModel/PrintModel.aspx"));
            string name = ModulesSite.Unique("发票"), id = AddModel(v, name);
            Assert.NotEqual("", id);
            Assert.Contains("<option value=\"" + id + "\" Mpath=\"" + name + ".xml\">" + name + "(" + name + ".xml)</option>",
                            v.Get("Web/PrintModel/PrintModel_Handler.ashx?PrintModelType=oBillInvoice"));

            // The body is XML with the file name and the model's text in Base64; GetPrintFormat
            // hands back the decoded text.
            string file = "<Root><FileName>" + name + ".xml</FileName><FileData>" + Convert.ToBase64String(Encoding.UTF8.GetBytes("<Model>" + name + "</Model>")) + "</FileData></Root>";
            Assert.Equal(name + ".xml", v.Send("Web/PrintModel/SavePrintFormat.aspx", "text/xml", Encoding.UTF8.GetBytes(file)));
            Assert.Equal("<Model>" + name + "</Model>", v.Get("Web/PrintModel/GetPrintFormat.aspx?FileName=" + Uri.EscapeDataString(name + ".xml")));
            // Posting Models without Act answers with the edit form filled from that model.
            Assert.Contains("id=\"PrintName\" value=\"" + name + "\"", Form(v, "Web/PrintModel/PrintModel_action.aspx", ("Models", id)));

            // Deleting the model drops both its list entry and its file, so GetPrintFormat then
            // answers an empty string.
            Form(v, "Web/PrintModel/PrintModel_action.aspx", ("Act", "del"), ("Models", id));
            Assert.DoesNotContain(name, v.Get("Web/PrintModel/GetPrintList.aspx?HospitalID=11"));
            Assert.Equal("", v.Get("Web/PrintModel/GetPrintFormat.aspx?FileName=" + Uri.EscapeDataString(name + ".xml")));
        }

        /// <summary>Adds a patient of a hospital through the HIS layer's insert (the program has no page that registers one).</summary>
        static void AddPatient(string id, string hospital)
        {
            // A static field, so every later BLL call in this test process uses this connection.
            DAL.CBase.strConn = "Data Source=127.0.0.1;Initial Catalog=HIS;User ID=sa;Password=sa";     // web.config's HISSqlConnect
            BLL.DataOper.InsertTable("Pat_Master_Info", new System.Collections.Hashtable { { "PatientID", id }, { "HospitalID", hospital }, { "Name", id } });
        }

        [Fact]
        public void LookupListShowsTheRowsOfTheHospitalsTableAndSortsThem()
        {
            var v = HisDeskTests.SignIn(site);
            // All three share the text after the first letter, e.g. "aX", "bX", "cX", so ascending
            // order puts a before b.
            string a = "a" + ModulesSite.Unique(""), b = "b" + a.Substring(1), other = "c" + a.Substring(1);
            // b goes in before a, so the order on the page comes from orderField and not from the
            // order of insertion; other belongs to hospital 12.
            AddPatient(b, "11"); AddPatient(a, "11"); AddPatient(other, "12");
            string url = "Web/ClassBase/SearchData.aspx?iframeName=f&strTitle=t&strTable=View_Pat_Info&strFields=" + Uri.EscapeDataString("病人ID,姓名") +
                         "&orderField=" + Uri.EscapeDataString("病人ID") + "&orderType=asc&condition=&strPriKeyField=" + Uri.EscapeDataString("病人ID");
            string page = v.Get(url);
            Assert.Contains("<td>" + a + "</td><td>" + a + "</td>", page);
            Assert.True(page.IndexOf(a + "</td>") < page.IndexOf(b + "</td>"));
            Assert.DoesNotContain(other, page);                                     // another hospital's patient
            v.Post("$ItemGridView", ("__EVENTARGUMENT", "Sort$病人ID"));             // the column's header: sorted the other way
            // The order after the first click is not checked; after the second, b must come before
            // a.
            v.Post("$ItemGridView", ("__EVENTARGUMENT", "Sort$病人ID"));
            Assert.True(v.Page.IndexOf(b + "</td>") < v.Page.IndexOf(a + "</td>"), v.Page);
        }
    }
}

// Stand-in for the remote information service of the education bureau that the client of part 006
// (InfoCJ.cn.sh.lorsania_edu.yth.InfoService) calls: SOAP document/literal, binding InfoServiceSoap, namespace
// http://portal.example/Info/. Submit* store an item in memory (true when it is stored, false when a branch
// sends the same inner id twice or leaves out the branch); Get* answer the newest items, at most maxCount,
// as an XML list: <items count="n"><item branch=".." id=".."><field>value</field>...</item></items>.
// GetBranchInfos, GetPublicApplies and GetConsults list the branch's own items, GetBureauInfos the news of
// every branch, GetPublics the branch's news published outside (isExtranet).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Stubs.Services
{
    [WebService(Namespace = InfoService.Ns)]
    public class InfoService : WebService
    {
        public const string Ns = "http://portal.example/Info/";

        sealed class Item
        {
            public string Kind, Branch, Id;
            public bool Extranet;
            public List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();
        }

        static readonly List<Item> Items = new List<Item>();

        static bool Store(string kind, string branch, string branchInnerId, bool extranet, params object[] nameValues)
        {
            if (string.IsNullOrEmpty(branch)) return false;
            var item = new Item { Kind = kind, Branch = branch, Id = branchInnerId ?? "", Extranet = extranet };
            for (int i = 0; i < nameValues.Length; i += 2)
                item.Fields.Add(new KeyValuePair<string, string>((string)nameValues[i], Text(nameValues[i + 1])));
            lock (Items)
            {
                if (Items.Any(x => x.Kind == kind && x.Branch == branch && x.Id == item.Id)) return false;
                Items.Add(item);
                return true;
            }
        }

        static string Text(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            if (value is bool) return (bool)value ? "true" : "false";
            return Convert.ToString(value);
        }

        static string List(Func<Item, bool> which, int maxCount)
        {
            Item[] found;
            lock (Items)
                found = Items.Where(which).Reverse().Take(Math.Max(0, maxCount)).ToArray();
            return new XElement("items", new XAttribute("count", found.Length),
                found.Select(x => new XElement("item", new XAttribute("branch", x.Branch), new XAttribute("id", x.Id),
                    x.Fields.Select(f => new XElement(f.Key, f.Value))))).ToString(SaveOptions.DisableFormatting);
        }

        [WebMethod]
        public string GetBureauInfos(string branch, int maxCount)
        {
            return List(x => x.Kind == "info", maxCount);
        }

        [WebMethod]
        public bool SubmitBranchInfo(string branch, string branchInnerId, string title, string subtitle, ContentType contentType, string column, bool isExtranet, string url, string source, string author, string keyword, DateTime issueDate, string contentUrl, string attachmentUrl, string attachmentDesc)
        {
            return Store("info", branch, branchInnerId, isExtranet, "title", title, "subtitle", subtitle,
                "contentType", contentType, "column", column, "url", url, "source", source, "author", author,
                "keyword", keyword, "issueDate", issueDate, "contentUrl", contentUrl, "attachmentUrl", attachmentUrl,
                "attachmentDesc", attachmentDesc);
        }

        [WebMethod]
        public string GetBranchInfos(string branch, int maxCount)
        {
            return List(x => x.Kind == "info" && x.Branch == branch, maxCount);
        }

        [WebMethod]
        public string GetPublics(string branch, int maxCount)
        {
            return List(x => x.Kind == "info" && x.Branch == branch && x.Extranet, maxCount);
        }

        [WebMethod]
        public bool SubmitPublicApply(string branch, string branchInnerId, IdentityType identityType, string name, string unit, string idName, string idNo, string addr, string zipCode, string tel, string email, string content, string acquireNo, string usage, bool exemption, bool certificate, ProvideMethod provideMethod, AcquireMethod acquireMethod)
        {
            return Store("apply", branch, branchInnerId, false, "identityType", identityType, "name", name,
                "unit", unit, "idName", idName, "idNo", idNo, "addr", addr, "zipCode", zipCode, "tel", tel,
                "email", email, "content", content, "acquireNo", acquireNo, "usage", usage, "exemption", exemption,
                "certificate", certificate, "provideMethod", provideMethod, "acquireMethod", acquireMethod);
        }

        [WebMethod]
        public string GetPublicApplies(string branch, int maxCount)
        {
            return List(x => x.Kind == "apply" && x.Branch == branch, maxCount);
        }

        [WebMethod]
        public bool SubmitConsult(string branch, string branchInnerId, string sender, string tel, string addr, string email, string title, string column, string content)
        {
            return Store("consult", branch, branchInnerId, false, "sender", sender, "tel", tel, "addr", addr,
                "email", email, "title", title, "column", column, "content", content);
        }

        [WebMethod]
        public string GetConsults(string branch, int maxCount)
        {
            return List(x => x.Kind == "consult" && x.Branch == branch, maxCount);
        }
    }

    // The enumerations of the service's messages, as the client's proxy names them.
    [XmlType(Namespace = InfoService.Ns)]
    public enum ContentType { Integrated, Download, Photo, News, Flv }

    [XmlType(Namespace = InfoService.Ns)]
    public enum IdentityType { Citizen, Corporation }

    [XmlType(Namespace = InfoService.Ns), Flags]
    public enum ProvideMethod { Paper = 1, Email = 2, Disk = 4, CD = 8 }

    [XmlType(Namespace = InfoService.Ns), Flags]
    public enum AcquireMethod { Mail = 1, Express = 2, Email = 4, Fax = 8, BySelf = 16 }
}

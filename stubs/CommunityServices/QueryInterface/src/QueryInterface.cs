// Stand-in for the industry-and-commerce registry's QueryInterface service that the site's proxy
// Web.QueryInterface.QueryInterfaceService calls (from Web/GetQYXXFromWebservice and ZJServer/ZJService):
// SOAP RPC/encoded, binding QueryInterfaceSoapBinding, empty SOAPAction. It answers a company of its
// registry (web.config appSettings Registry, an XML list of CorpInfo) by registration number or by
// name, to the account of its appSettings UserId and Password; else nothing (null).
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Stubs.CommunityServices
{
    [SoapType("CorpInfo", QueryInterface.TypeNs)]
    public class CorpInfo
    {
        public string checkDate;
        public string corpName;
        public string addr;
        public string econKind;
        public string startDate;
        public string regNo;
        public string belongTrade;
        public string fareScope;
        public string fareTermStart;
        public string fareTermEnd;
        public long regCapi;
        public string regCapiType;
        public long factCapi;
        public string pracPersonNum;
        public string operManIdentNo;
        public string operManName;
        public string writeoffDate;
        public string ABuItem;
        public string CBuItem;
        public StockInfo[] stockInfo;
        public string stockNum;
        public string country;
    }

    [SoapType("StockInfo", QueryInterface.TypeNs)]
    public class StockInfo
    {
        public string stockName;
    }

    [WebService(Namespace = QueryInterface.Ns)]
    [WebServiceBinding(Name = "QueryInterfaceSoapBinding", Namespace = QueryInterface.Ns)]
    // The SOAPAction is empty, so a call is routed by the name of its request element.
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    [SoapInclude(typeof(StockInfo))]
    public class QueryInterface : WebService
    {
        // The XML namespaces the proxy was generated with (names, not addresses that are called).
        public const string Ns = "http://192.168.1.12:7001/webshare/services/QueryInterface";
        public const string TypeNs = "http://share.pririfen.com.cn";

        private static bool Allowed(string userId, string password)
        {
            return (userId ?? "") == (ConfigurationManager.AppSettings["UserId"] ?? "")
                && (password ?? "") == (ConfigurationManager.AppSettings["Password"] ?? "");
        }

        private static CorpInfo[] Registry()
        {
            string path = HostingEnvironment.MapPath(ConfigurationManager.AppSettings["Registry"]);
            using (Stream s = File.OpenRead(path))
                return (CorpInfo[])new XmlSerializer(typeof(CorpInfo[]), new XmlRootAttribute("ArrayOfCorpInfo")).Deserialize(s);
        }

        private static CorpInfo Find(Func<CorpInfo, bool> match, string userId, string password)
        {
            if (!Allowed(userId, password)) return null;
            foreach (CorpInfo c in Registry())
                if (match(c)) return c;
            return null;
        }

        [WebMethod]
        [SoapRpcMethod("", Binding = "QueryInterfaceSoapBinding", RequestNamespace = Ns, ResponseNamespace = Ns)]
        [return: SoapElement("QueryByNameReturn")]
        public CorpInfo QueryByName(string name, string userId, string password)
        {
            return Find(c => c.corpName == name, userId, password);
        }

        [WebMethod]
        [SoapRpcMethod("", Binding = "QueryInterfaceSoapBinding", RequestNamespace = Ns, ResponseNamespace = Ns)]
        [return: SoapElement("QueryByRegNoReturn")]
        public CorpInfo QueryByRegNo(string regNo, string userId, string password)
        {
            return Find(c => c.regNo == regNo, userId, password);
        }
    }
}

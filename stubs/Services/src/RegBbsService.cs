// Stand-in for the remote forum-registration service that the client of part 012
// (SynWebProject.regbbs.RegBbsUserinfoService) calls: SOAP RPC/encoded, binding regbbsServiceSoapBinding, request
// namespace http://webservice.com, empty SOAPAction. It keeps the forum's users in memory: process registers a
// login name with its password (true; false when the name is taken with another password or is empty),
// delUser removes one (true when it was there), main registers the login name/password pairs of its arguments.
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Stubs.Services
{
    [WebService(Namespace = RegBbsService.Ns)]
    [WebServiceBinding(Name = "regbbsServiceSoapBinding", Namespace = RegBbsService.Ns)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class RegBbsService : WebService
    {
        // The response namespace the client expects: the service's own address when the client was made.
        public const string Ns = "http://203.0.113.11:8088/axis/services/regbbsService";
        const string RequestNs = "http://webservice.com";

        static readonly Dictionary<string, string> Users = new Dictionary<string, string>();

        static bool Register(string loginname, string pwd)
        {
            if (string.IsNullOrEmpty(loginname)) return false;
            lock (Users)
            {
                string known;
                if (Users.TryGetValue(loginname, out known)) return known == (pwd ?? "");
                Users[loginname] = pwd ?? "";
                return true;
            }
        }

        [WebMethod]
        [SoapRpcMethod("", Binding = "regbbsServiceSoapBinding", RequestNamespace = RequestNs, ResponseNamespace = Ns)]
        [return: SoapElement("delUserReturn")]
        public bool delUser(string loginname)
        {
            lock (Users)
                return loginname != null && Users.Remove(loginname);
        }

        [WebMethod]
        [SoapRpcMethod("", Binding = "regbbsServiceSoapBinding", RequestNamespace = RequestNs, ResponseNamespace = Ns)]
        [return: SoapElement("processReturn")]
        public bool process(string loginname, string pwd)
        {
            return Register(loginname, pwd);
        }

        [WebMethod]
        [SoapRpcMethod("", Binding = "regbbsServiceSoapBinding", RequestNamespace = RequestNs, ResponseNamespace = Ns)]
        public void main(string[] args)
        {
            for (int i = 0; args != null && i + 1 < args.Length; i += 2)
                Register(args[i], args[i + 1]);
        }
    }
}

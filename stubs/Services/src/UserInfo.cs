// Stand-in for the remote portal user service that the client of part 014 (privoTra.calralin.UserWebServiceService)
// calls: SOAP RPC/encoded, binding UserInfoSoapBinding, request namespace http://userinfo.com, empty SOAPAction.
// It keeps the portal's users in memory: main registers the login name/password pairs of its arguments;
// getUserDetail answers a known user's detail as "loginType=..;loginName=..;registered=n", or "" when the name
// is unknown or the password wrong.
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Stubs.Services
{
    [WebService(Namespace = UserInfo.Ns)]
    [WebServiceBinding(Name = "UserInfoSoapBinding", Namespace = UserInfo.Ns)]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class UserInfo : WebService
    {
        public const string Ns = "http://www.portal.example/axis/services/UserInfo";
        const string RequestNs = "http://userinfo.com";

        static readonly List<KeyValuePair<string, string>> Users = new List<KeyValuePair<string, string>>();

        [WebMethod]
        [SoapRpcMethod("", Binding = "UserInfoSoapBinding", RequestNamespace = RequestNs, ResponseNamespace = Ns)]
        public void main(string[] args)
        {
            lock (Users)
                for (int i = 0; args != null && i + 1 < args.Length; i += 2)
                    if (!string.IsNullOrEmpty(args[i]) && Users.FindIndex(u => u.Key == args[i]) < 0)
                        Users.Add(new KeyValuePair<string, string>(args[i], args[i + 1] ?? ""));
        }

        [WebMethod]
        [SoapRpcMethod("", Binding = "UserInfoSoapBinding", RequestNamespace = RequestNs, ResponseNamespace = Ns)]
        [return: SoapElement("getUserDetailReturn")]
        public string getUserDetail(string loginType, string loginName, string password)
        {
            lock (Users)
            {
                int n = Users.FindIndex(u => u.Key == loginName);
                if (n < 0 || Users[n].Value != (password ?? "")) return "";
                return "loginType=" + loginType + ";loginName=" + loginName + ";registered=" + (n + 1);
            }
        }
    }
}

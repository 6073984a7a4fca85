// Stand-in for the remote SayHello service that the client of part 001 (SimpleSampleCS.javaServies.SayHelloService)
// calls: SOAP RPC/encoded, binding SayHelloSoapBinding, request namespace http://wsserver1, empty SOAPAction.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Stubs.Services
{
    [WebService(Namespace = SayHello.Ns)]
    [WebServiceBinding(Name = "SayHelloSoapBinding", Namespace = SayHello.Ns)]
    // The SOAPAction is empty, so a call is routed by the name of its request element.
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class SayHello : WebService
    {
        public const string Ns = "http://localhost:8080/WebModule1/services/SayHello";

        [WebMethod]
        [SoapRpcMethod("", Binding = "SayHelloSoapBinding", RequestNamespace = "http://wsserver1", ResponseNamespace = Ns)]
        [return: SoapElement("HelloWorldReturn")]
        public string HelloWorld(string str)
        {
            return "Hello, " + str + "!";
        }
    }
}

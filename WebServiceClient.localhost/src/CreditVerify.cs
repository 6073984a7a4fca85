/*
 * Client proxy that sends a card number and card type to a SOAP operation and returns its string
 * reply. It does this either in one blocking call through VerifyCard or split across
 * BeginVerifyCard and EndVerifyCard.
 */
#pragma warning disable 1591

namespace WebServiceClient.localhost {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.Web.Services.WebServiceBindingAttribute(Name="CreditVerifySoap", Namespace="http://webservices.example/")]
    public class CreditVerify : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public CreditVerify() {
            // Every new instance targets this local endpoint; callers can assign Url afterwards to
            // reach another server.
            this.Url = "http://localhost/CreditVerifyIDE/CreditVerify.asmx";
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/VerifyCard", RequestNamespace="http://webservices.example/", ResponseNamespace="http://webservices.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string VerifyCard(string sCardNumber, string sCardType) {
            // The argument order must match the operation's parameters, since Invoke maps them by
            // position.
            object[] results = this.Invoke("VerifyCard", new object[] {
                        sCardNumber,
                        sCardType});
            // The single return value arrives as the first element of the results array.
            return ((string)(results[0]));
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public System.IAsyncResult BeginVerifyCard(string sCardNumber, string sCardType, System.AsyncCallback callback, object asyncState) {
            // The returned IAsyncResult must later be passed to EndVerifyCard to obtain the reply.
            return this.BeginInvoke("VerifyCard", new object[] {
                        sCardNumber,
                        sCardType}, callback, asyncState);
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public string EndVerifyCard(System.IAsyncResult asyncResult) {
            // Any SOAP fault or transport error from the call is raised here rather than in
            // BeginVerifyCard.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

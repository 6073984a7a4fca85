/*
 * A SOAP client using document/literal wrapped messages. QueryByNameRegNo and QueryByCorpName each
 * send three positional strings, in0 to in2, and return a TNameCheckReg read from the "out"
 * element. Each operation also has a Begin/End pair for asynchronous use. Because the parameters
 * and result are marked nullable, null arguments are sent as nil elements and a nil response comes
 * back as null.
 */
namespace Web.WebReference {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Diagnostics;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="approveServiceHttpBinding", Namespace="http://approve.example")]
    public class approveService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public approveService() {
            // The endpoint is fixed at construction, so set Url afterwards to reach another host.
            this.Url = "http://192.168.1.12:7001/nameApprove/services/approveService";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://approve.example", ResponseNamespace="http://approve.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("out", IsNullable=true)]
        public TNameCheckReg QueryByNameRegNo([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in0, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in2) {
            // The three values are sent as the in0, in1 and in2 child elements, in this order; the
            // service, not this client, gives them their meaning.
            object[] results = this.Invoke("QueryByNameRegNo", new object[] {
                        in0,
                        in1,
                        in2});
            // Callers must check for null, since the "out" element is nullable.
            return ((TNameCheckReg)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginQueryByNameRegNo(string in0, string in1, string in2, System.AsyncCallback callback, object asyncState) {
            // Returns at once; callback fires on completion, and asyncState travels in the
            // returned IAsyncResult, which must then be passed to EndQueryByNameRegNo.
            return this.BeginInvoke("QueryByNameRegNo", new object[] {
                        in0,
                        in1,
                        in2}, callback, asyncState);
        }
        
        /// <remarks/>
        public TNameCheckReg EndQueryByNameRegNo(System.IAsyncResult asyncResult) {
            // Blocks if the call has not finished and rethrows any SOAP fault or transport error
            // raised during it.
            object[] results = this.EndInvoke(asyncResult);
            return ((TNameCheckReg)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://approve.example", ResponseNamespace="http://approve.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("out", IsNullable=true)]
        public TNameCheckReg QueryByCorpName([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in0, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in2) {
            // Same message shape as QueryByNameRegNo, differing only in the operation name sent to
            // the service.
            object[] results = this.Invoke("QueryByCorpName", new object[] {
                        in0,
                        in1,
                        in2});
            return ((TNameCheckReg)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginQueryByCorpName(string in0, string in1, string in2, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryByCorpName", new object[] {
                        in0,
                        in1,
                        in2}, callback, asyncState);
        }
        
        /// <remarks/>
        public TNameCheckReg EndQueryByCorpName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TNameCheckReg)(results[0]));
        }
    }
}

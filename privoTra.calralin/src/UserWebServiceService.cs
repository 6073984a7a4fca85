/*
 * A SOAP client for a remote UserInfo service at a fixed endpoint, built on
 * SoapHttpClientProtocol. Each remote operation has a blocking method that calls Invoke and a
 * Begin/End pair that uses BeginInvoke and EndInvoke. The operation name and the order of the
 * argument array must match the remote RPC signature.
 */
namespace privoTra.calralin {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UserInfoSoapBinding", Namespace="http://www.portal.example/axis/services/UserInfo")]
    public class UserWebServiceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public UserWebServiceService() {
            // This is the default endpoint; callers may set Url to another address before making
            // any call.
            this.Url = "http://www.portal.example/axis/services/UserInfo";
        }
        
        /// <summary>
        /// RPC-style call with an empty SOAPAction. It returns void, so no result is read from
        /// Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://userinfo.com", ResponseNamespace="http://www.portal.example/axis/services/UserInfo")]
        public void main(string[] args) {
            this.Invoke("main", new object[] {
                        args});
        }
        
        public System.IAsyncResult Beginmain(string[] args, System.AsyncCallback callback, object asyncState) {
            // Pass the returned IAsyncResult to Endmain to finish the call.
            return this.BeginInvoke("main", new object[] {
                        args}, callback, asyncState);
        }
        
        public void Endmain(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://userinfo.com", ResponseNamespace="http://www.portal.example/axis/services/UserInfo")]
        [return: System.Xml.Serialization.SoapElementAttribute("getUserDetailReturn")]
        public string getUserDetail(string loginType, string loginName, string password) {
            // Arguments go in remote-parameter order: loginType, loginName, password.
            object[] results = this.Invoke("getUserDetail", new object[] {
                        loginType,
                        loginName,
                        password});
            // The single return value sits at index 0, and a null reply yields null.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetUserDetail(string loginType, string loginName, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getUserDetail", new object[] {
                        loginType,
                        loginName,
                        password}, callback, asyncState);
        }
        
        public string EndgetUserDetail(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call started by BegingetUserDetail to complete.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

/*
 * Client-side SOAP proxy for a remote HelloWorld operation: each call wraps its single string in
 * an object array, sends it through the SoapHttpClientProtocol invoke methods, and casts the first
 * returned element back to string.
 */
namespace SimpleSampleCS.javaServies {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SayHelloSoapBinding", Namespace="http://localhost:8080/WebModule1/services/SayHello")]
    public class SayHelloService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public SayHelloService() {
            // Default endpoint; assign Url after construction to target another server.
            this.Url = "http://localhost:8080/WebModule1/services/SayHello";
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://wsserver1", ResponseNamespace="http://localhost:8080/WebModule1/services/SayHello")]
        [return: System.Xml.Serialization.SoapElementAttribute("HelloWorldReturn")]
        public string HelloWorld(string str) {
            // Invoke builds the request from the RPC attribute above, so the name passed must
            // match the remote operation.
            object[] results = this.Invoke("HelloWorld", new object[] {
                        str});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginHelloWorld(string str, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("HelloWorld", new object[] {
                        str}, callback, asyncState);
        }
        
        /// <summary>
        /// asyncResult must come from BeginHelloWorld on this instance; EndInvoke waits until the
        /// response has arrived.
        /// </summary>
        public string EndHelloWorld(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}

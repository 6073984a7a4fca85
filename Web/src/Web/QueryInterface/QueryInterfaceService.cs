/*
 * A SOAP client for a remote query service using RPC-style encoding. QueryByName and QueryByRegNo
 * each send a search key plus a user ID and password and return a CorpInfo, and Begin/End pairs
 * run the same calls asynchronously. The SoapInclude on the class lets the serializer handle
 * StockInfo values inside the messages.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Web.QueryInterface {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QueryInterfaceSoapBinding", Namespace="http://192.168.1.12:7001/webshare/services/QueryInterface")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(StockInfo))]
    public class QueryInterfaceService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public QueryInterfaceService() {
            // Every instance starts pointed at a fixed endpoint, and callers may reassign Url
            // before calling.
            this.Url = "http://192.168.1.12:7001/webshare/services/QueryInterface";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://192.168.1.12:7001/webshare/services/QueryInterface", ResponseNamespace="http://192.168.1.12:7001/webshare/services/QueryInterface")]
        [return: System.Xml.Serialization.SoapElementAttribute("QueryByNameReturn")]
        public CorpInfo QueryByName(string name, string userId, string password) {
            // Invoke sends the arguments in this order as the operation's parameters and blocks
            // until the response arrives or a SOAP fault or network error is thrown.
            object[] results = this.Invoke("QueryByName", new object[] {
                        name,
                        userId,
                        password});
            // The operation's return value is the first result element, and if it is not a
            // CorpInfo the cast throws InvalidCastException.
            return ((CorpInfo)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginQueryByName(string name, string userId, string password, System.AsyncCallback callback, object asyncState) {
            // Starts the call without blocking; callback runs on completion, and asyncState is
            // handed back through the IAsyncResult.
            return this.BeginInvoke("QueryByName", new object[] {
                        name,
                        userId,
                        password}, callback, asyncState);
        }

        /// <remarks/>
        public CorpInfo EndQueryByName(System.IAsyncResult asyncResult) {
            // Blocks until the call begun by BeginQueryByName completes and rethrows any fault
            // from it.
            object[] results = this.EndInvoke(asyncResult);
            return ((CorpInfo)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://192.168.1.12:7001/webshare/services/QueryInterface", ResponseNamespace="http://192.168.1.12:7001/webshare/services/QueryInterface")]
        [return: System.Xml.Serialization.SoapElementAttribute("QueryByRegNoReturn")]
        public CorpInfo QueryByRegNo(string regNo, string userId, string password) {
            object[] results = this.Invoke("QueryByRegNo", new object[] {
                        regNo,
                        userId,
                        password});
            return ((CorpInfo)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginQueryByRegNo(string regNo, string userId, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("QueryByRegNo", new object[] {
                        regNo,
                        userId,
                        password}, callback, asyncState);
        }

        /// <remarks/>
        public CorpInfo EndQueryByRegNo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CorpInfo)(results[0]));
        }
    }
}

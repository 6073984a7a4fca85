/*
 * A SOAP client proxy for a remote service with three RPC-style operations: delUser, process and
 * main. Each operation has a blocking method that sends its arguments through Invoke and reads the
 * first result, plus a Begin/End pair for asynchronous calls. The End method must be given the
 * IAsyncResult from the matching Begin call. The endpoint URL is chosen once, in the constructor.
 */
namespace SynWebProject.regbbs {
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Web.Services.WebServiceBindingAttribute(Name="regbbsServiceSoapBinding", Namespace="http://203.0.113.11:8088/axis/services/regbbsService")]
    public class RegBbsUserinfoService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public RegBbsUserinfoService() {
            // If the key is missing, AppSettings returns null and the built-in endpoint is used;
            // an empty value is not null, so it would be used as the URL.
            string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["SynWebProject.regbbs.RegBbsUserinfoService"];
            if ((urlSetting != null)) {
                this.Url = urlSetting;
            }
            else {
                this.Url = "http://203.0.113.11:8088/axis/services/regbbsService";
            }
        }
        
        /// <summary>
        /// The empty first argument sends an empty SOAPAction; RequestNamespace and
        /// ResponseNamespace must match what the server uses for delUser.
        /// </summary>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.com", ResponseNamespace="http://203.0.113.11:8088/axis/services/regbbsService")]
        [return: System.Xml.Serialization.SoapElementAttribute("delUserReturn")]
        public bool delUser(string loginname) {
            // The operation name and the argument array must match the remote method, and Invoke
            // throws if the server returns a SOAP fault.
            object[] results = this.Invoke("delUser", new object[] {
                        loginname});
            // results[0] holds the deserialized delUserReturn element.
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BegindelUser(string loginname, System.AsyncCallback callback, object asyncState) {
            // Returns at once; callback runs when the call completes.
            return this.BeginInvoke("delUser", new object[] {
                        loginname}, callback, asyncState);
        }
        
        public bool EnddelUser(System.IAsyncResult asyncResult) {
            // Blocks until the call finishes and rethrows any error from the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.com", ResponseNamespace="http://203.0.113.11:8088/axis/services/regbbsService")]
        [return: System.Xml.Serialization.SoapElementAttribute("processReturn")]
        public bool process(string loginname, string pwd) {
            // Arguments are sent in array order, so loginname must stay before pwd.
            object[] results = this.Invoke("process", new object[] {
                        loginname,
                        pwd});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult Beginprocess(string loginname, string pwd, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("process", new object[] {
                        loginname,
                        pwd}, callback, asyncState);
        }
        
        public bool Endprocess(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.com", ResponseNamespace="http://203.0.113.11:8088/axis/services/regbbsService")]
        public void main(string[] args) {
            // main returns nothing, so any results from Invoke are ignored.
            this.Invoke("main", new object[] {
                        args});
        }
        
        public System.IAsyncResult Beginmain(string[] args, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("main", new object[] {
                        args}, callback, asyncState);
        }
        
        public void Endmain(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}

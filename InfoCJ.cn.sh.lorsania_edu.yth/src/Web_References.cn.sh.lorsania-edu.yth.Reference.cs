/*
 * Calls a remote SOAP service over HTTP to read and submit branch information, public disclosure
 * applications and consultations. InfoService gets its SOAP plumbing from SoapHttpClientProtocol.
 * Each operation packs its arguments into an object array in parameter order and passes it with
 * the operation name to Invoke. It then casts the first element of the returned array to the
 * declared result type. Every operation also has a Begin/End pair that sends the same message
 * without blocking, and the End call must receive the IAsyncResult its Begin returned. The four
 * enums travel as XML by member name, two of them as bit flags.
 */
namespace InfoCJ.cn.sh.lorsania_edu.yth {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, and DesignerCategory("code")
    /// makes the class open as code rather than on a component design surface. The binding
    /// attribute names the SOAP binding and XML namespace that every SoapDocumentMethod entry below
    /// shares.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InfoServiceSoap", Namespace="http://portal.example/Info/")]
    public class InfoService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The constructor only sets the default endpoint. Url is an ordinary settable property, so
        /// a caller that needs another server assigns it after construction and before the first
        /// call.
        /// </summary>
        public InfoService() {
            this.Url = "http://portal.example/Info/wsdl/InfoService.asmx";
        }
        
        /// <summary>
        /// Literal use with Wrapped style puts one element named after the operation in the SOAP
        /// body, with one child element per parameter named after that parameter. Renaming a
        /// parameter therefore changes the message on the wire.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/Info/GetBureauInfos", RequestNamespace="http://portal.example/Info/", ResponseNamespace="http://portal.example/Info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetBureauInfos(string branch, int maxCount) {
            // Invoke blocks until the response arrives and matches array entries to this method's
            // parameters by position, so the array order must follow the signature. A SOAP fault
            // surfaces as a SoapException instead of a result.
            object[] results = this.Invoke("GetBureauInfos", new object[] {
                        branch,
                        maxCount});
            // Element zero of the result array carries the operation's return value, which here is
            // handed back as a string without further parsing.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Returns as soon as the request is started. The callback runs when the call completes,
        /// and asyncState comes back through the AsyncState property of the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetBureauInfos(string branch, int maxCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBureauInfos", new object[] {
                        branch,
                        maxCount}, callback, asyncState);
        }
        
        /// <summary>
        /// EndInvoke waits if the call is still running and rethrows any failure from the call, so
        /// errors from the asynchronous path appear here rather than in Begin.
        /// </summary>
        public string EndGetBureauInfos(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/Info/SubmitBranchInfo", RequestNamespace="http://portal.example/Info/", ResponseNamespace="http://portal.example/Info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SubmitBranchInfo(string branch, string branchInnerId, string title, string subtitle, ContentType contentType, string column, bool isExtranet, string url, string source, string author, string keyword, System.DateTime issueDate, string contentUrl, string attachmentUrl, string attachmentDesc) {
            // The array must list the values in the same order as the method's parameters, because
            // Invoke pairs them by position.
            object[] results = this.Invoke("SubmitBranchInfo", new object[] {
                        branch,
                        branchInnerId,
                        title,
                        subtitle,
                        contentType,
                        column,
                        isExtranet,
                        url,
                        source,
                        author,
                        keyword,
                        issueDate,
                        contentUrl,
                        attachmentUrl,
                        attachmentDesc});
            // Unboxes element zero to bool, since the response carries the boolean value in that
            // slot.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Takes the same fifteen values as SubmitBranchInfo, followed by the completion callback
        /// and caller state.
        /// </summary>
        public System.IAsyncResult BeginSubmitBranchInfo(string branch, string branchInnerId, string title, string subtitle, ContentType contentType, string column, bool isExtranet, string url, string source, string author, string keyword, System.DateTime issueDate, string contentUrl, string attachmentUrl, string attachmentDesc, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubmitBranchInfo", new object[] {
                        branch,
                        branchInnerId,
                        title,
                        subtitle,
                        contentType,
                        column,
                        isExtranet,
                        url,
                        source,
                        author,
                        keyword,
                        issueDate,
                        contentUrl,
                        attachmentUrl,
                        attachmentDesc}, callback, asyncState);
        }
        
        /// <summary>
        /// Pair this only with an IAsyncResult from BeginSubmitBranchInfo, because EndInvoke reads
        /// the result belonging to that particular request.
        /// </summary>
        public bool EndSubmitBranchInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same shape as GetBureauInfos, with a branch and a count in and a string out. Only the
        /// operation name and SOAPAction differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/Info/GetBranchInfos", RequestNamespace="http://portal.example/Info/", ResponseNamespace="http://portal.example/Info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetBranchInfos(string branch, int maxCount) {
            object[] results = this.Invoke("GetBranchInfos", new object[] {
                        branch,
                        maxCount});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetBranchInfos(string branch, int maxCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetBranchInfos", new object[] {
                        branch,
                        maxCount}, callback, asyncState);
        }
        
        public string EndGetBranchInfos(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Same branch-and-count request shape as the other Get operations, sent as the GetPublics
        /// operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/Info/GetPublics", RequestNamespace="http://portal.example/Info/", ResponseNamespace="http://portal.example/Info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPublics(string branch, int maxCount) {
            object[] results = this.Invoke("GetPublics", new object[] {
                        branch,
                        maxCount});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPublics(string branch, int maxCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPublics", new object[] {
                        branch,
                        maxCount}, callback, asyncState);
        }
        
        public string EndGetPublics(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/Info/SubmitPublicApply", RequestNamespace="http://portal.example/Info/", ResponseNamespace="http://portal.example/Info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SubmitPublicApply(string branch, string branchInnerId, IdentityType identityType, string name, string unit, string idName, string idNo, string addr, string zipCode, string tel, string email, string content, string acquireNo, string usage, bool exemption, bool certificate, ProvideMethod provideMethod, AcquireMethod acquireMethod) {
            object[] results = this.Invoke("SubmitPublicApply", new object[] {
                        branch,
                        branchInnerId,
                        identityType,
                        name,
                        unit,
                        idName,
                        idNo,
                        addr,
                        zipCode,
                        tel,
                        email,
                        content,
                        acquireNo,
                        usage,
                        exemption,
                        certificate,
                        provideMethod,
                        acquireMethod});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Takes the eighteen request values in the same order as SubmitPublicApply, plus the
        /// callback and state.
        /// </summary>
        public System.IAsyncResult BeginSubmitPublicApply(string branch, string branchInnerId, IdentityType identityType, string name, string unit, string idName, string idNo, string addr, string zipCode, string tel, string email, string content, string acquireNo, string usage, bool exemption, bool certificate, ProvideMethod provideMethod, AcquireMethod acquireMethod, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubmitPublicApply", new object[] {
                        branch,
                        branchInnerId,
                        identityType,
                        name,
                        unit,
                        idName,
                        idNo,
                        addr,
                        zipCode,
                        tel,
                        email,
                        content,
                        acquireNo,
                        usage,
                        exemption,
                        certificate,
                        provideMethod,
                        acquireMethod}, callback, asyncState);
        }
        
        public bool EndSubmitPublicApply(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same branch-and-count request shape as the other Get operations, sent as the
        /// GetPublicApplies operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/Info/GetPublicApplies", RequestNamespace="http://portal.example/Info/", ResponseNamespace="http://portal.example/Info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPublicApplies(string branch, int maxCount) {
            object[] results = this.Invoke("GetPublicApplies", new object[] {
                        branch,
                        maxCount});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPublicApplies(string branch, int maxCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPublicApplies", new object[] {
                        branch,
                        maxCount}, callback, asyncState);
        }
        
        public string EndGetPublicApplies(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/Info/SubmitConsult", RequestNamespace="http://portal.example/Info/", ResponseNamespace="http://portal.example/Info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SubmitConsult(string branch, string branchInnerId, string sender, string tel, string addr, string email, string title, string column, string content) {
            object[] results = this.Invoke("SubmitConsult", new object[] {
                        branch,
                        branchInnerId,
                        sender,
                        tel,
                        addr,
                        email,
                        title,
                        column,
                        content});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Takes the nine SubmitConsult values followed by the callback and state, and is finished
        /// by EndSubmitConsult.
        /// </summary>
        public System.IAsyncResult BeginSubmitConsult(string branch, string branchInnerId, string sender, string tel, string addr, string email, string title, string column, string content, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubmitConsult", new object[] {
                        branch,
                        branchInnerId,
                        sender,
                        tel,
                        addr,
                        email,
                        title,
                        column,
                        content}, callback, asyncState);
        }
        
        public bool EndSubmitConsult(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Same branch-and-count request shape as the other Get operations, sent as the GetConsults
        /// operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/Info/GetConsults", RequestNamespace="http://portal.example/Info/", ResponseNamespace="http://portal.example/Info/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetConsults(string branch, int maxCount) {
            object[] results = this.Invoke("GetConsults", new object[] {
                        branch,
                        maxCount});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetConsults(string branch, int maxCount, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetConsults", new object[] {
                        branch,
                        maxCount}, callback, asyncState);
        }
        
        public string EndGetConsults(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
    
    /// <summary>
    /// Members take the values 0 to 4 in declaration order, but the XML message carries the member
    /// name. Renaming a member changes what is sent, while reordering members changes only their
    /// numeric values inside this process.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://portal.example/Info/")]
    public enum ContentType {
        
        Integrated,
        
        Download,
        
        Photo,
        
        News,
        
        Flv,
    }
    
    /// <summary>
    /// Citizen is 0, so an unassigned IdentityType field defaults to Citizen.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://portal.example/Info/")]
    public enum IdentityType {
        
        Citizen,
        
        Corporation,
    }
    
    /// <summary>
    /// Each member is a distinct power of two, so choices combine by bitwise OR. For example, Paper
    /// | Disk is 1 + 4 = 5, which XML serialization writes as the space-separated names "Paper
    /// Disk". No member has the value zero.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://portal.example/Info/")]
    [System.FlagsAttribute()]
    public enum ProvideMethod {
        
        Paper = 1,
        
        Email = 2,
        
        Disk = 4,
        
        CD = 8,
    }
    
    /// <summary>
    /// Five independent bits, so any mix of the five methods fits in one value. For example, Mail |
    /// Fax is 1 + 8 = 9, and all five set together give 31.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://portal.example/Info/")]
    [System.FlagsAttribute()]
    public enum AcquireMethod {
        
        Mail = 1,
        
        Express = 2,
        
        Email = 4,
        
        Fax = 8,
        
        /// <summary>
        /// BySelf holds the highest bit, 16, so the largest meaningful combination is 16 + 8 + 4 +
        /// 2 + 1 = 31.
        /// </summary>
        BySelf = 16,
    }
}

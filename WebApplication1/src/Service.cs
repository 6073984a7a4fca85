#pragma warning disable 1591

namespace WebApplication1.cn.online.gateway {
    using System.Xml.Serialization;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://gateway.online.cn/")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SendTextOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendTextExtOperationCompleted;
        
        private System.Threading.SendOrPostCallback ModifyPwdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSMSTotalOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendVoiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback OnlineCallOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReceiveTextOperationCompleted;
        
        private System.Threading.SendOrPostCallback TextToVoiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateConfOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateConfExtOperationCompleted;
        
        private System.Threading.SendOrPostCallback FreeConfOperationCompleted;
        
        private System.Threading.SendOrPostCallback JoinMemberOperationCompleted;
        
        private System.Threading.SendOrPostCallback FreeMemberOperationCompleted;
        
        private System.Threading.SendOrPostCallback ModifyMemberOperationCompleted;
        
        private System.Threading.SendOrPostCallback QueryConfInfoOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        private SendTextCompletedEventHandler SendTextCompletedField;
        
        private SendTextExtCompletedEventHandler SendTextExtCompletedField;
        
        private ModifyPwdCompletedEventHandler ModifyPwdCompletedField;
        
        private GetSMSTotalCompletedEventHandler GetSMSTotalCompletedField;
        
        private SendVoiceCompletedEventHandler SendVoiceCompletedField;
        
        private OnlineCallCompletedEventHandler OnlineCallCompletedField;
        
        private ReceiveTextCompletedEventHandler ReceiveTextCompletedField;
        
        private TextToVoiceCompletedEventHandler TextToVoiceCompletedField;
        
        private CreateConfCompletedEventHandler CreateConfCompletedField;
        
        private CreateConfExtCompletedEventHandler CreateConfExtCompletedField;
        
        private FreeConfCompletedEventHandler FreeConfCompletedField;
        
        private JoinMemberCompletedEventHandler JoinMemberCompletedField;
        
        private FreeMemberCompletedEventHandler FreeMemberCompletedField;
        
        private ModifyMemberCompletedEventHandler ModifyMemberCompletedField;
        
        private QueryConfInfoCompletedEventHandler QueryConfInfoCompletedField;
        
        public Service() {
            this.Url = global::WebApplication1.Properties.Settings.Default.WebApplication1_cn_online_gateway_Service;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event SendTextCompletedEventHandler SendTextCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.SendTextCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.SendTextCompletedField -= value;
            }
        }
        
        public event SendTextExtCompletedEventHandler SendTextExtCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.SendTextExtCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.SendTextExtCompletedField -= value;
            }
        }
        
        public event ModifyPwdCompletedEventHandler ModifyPwdCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.ModifyPwdCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.ModifyPwdCompletedField -= value;
            }
        }
        
        public event GetSMSTotalCompletedEventHandler GetSMSTotalCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.GetSMSTotalCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.GetSMSTotalCompletedField -= value;
            }
        }
        
        public event SendVoiceCompletedEventHandler SendVoiceCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.SendVoiceCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.SendVoiceCompletedField -= value;
            }
        }
        
        public event OnlineCallCompletedEventHandler OnlineCallCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.OnlineCallCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.OnlineCallCompletedField -= value;
            }
        }
        
        public event ReceiveTextCompletedEventHandler ReceiveTextCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.ReceiveTextCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.ReceiveTextCompletedField -= value;
            }
        }
        
        public event TextToVoiceCompletedEventHandler TextToVoiceCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.TextToVoiceCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.TextToVoiceCompletedField -= value;
            }
        }
        
        public event CreateConfCompletedEventHandler CreateConfCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.CreateConfCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.CreateConfCompletedField -= value;
            }
        }
        
        public event CreateConfExtCompletedEventHandler CreateConfExtCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.CreateConfExtCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.CreateConfExtCompletedField -= value;
            }
        }
        
        public event FreeConfCompletedEventHandler FreeConfCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.FreeConfCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.FreeConfCompletedField -= value;
            }
        }
        
        public event JoinMemberCompletedEventHandler JoinMemberCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.JoinMemberCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.JoinMemberCompletedField -= value;
            }
        }
        
        public event FreeMemberCompletedEventHandler FreeMemberCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.FreeMemberCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.FreeMemberCompletedField -= value;
            }
        }
        
        public event ModifyMemberCompletedEventHandler ModifyMemberCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.ModifyMemberCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.ModifyMemberCompletedField -= value;
            }
        }
        
        public event QueryConfInfoCompletedEventHandler QueryConfInfoCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.QueryConfInfoCompletedField += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.QueryConfInfoCompletedField -= value;
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/SendText", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendText(string UserNo, string Pwd, string Phones, string Content) {
            object[] results = this.Invoke("SendText", new object[] {
                        UserNo,
                        Pwd,
                        Phones,
                        Content});
            return ((string)(results[0]));
        }
        
        public void SendTextAsync(string UserNo, string Pwd, string Phones, string Content) {
            this.SendTextAsync(UserNo, Pwd, Phones, Content, null);
        }
        
        public void SendTextAsync(string UserNo, string Pwd, string Phones, string Content, object userState) {
            if ((this.SendTextOperationCompleted == null)) {
                this.SendTextOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendTextOperationCompleted);
            }
            this.InvokeAsync("SendText", new object[] {
                        UserNo,
                        Pwd,
                        Phones,
                        Content}, this.SendTextOperationCompleted, userState);
        }
        
        private void OnSendTextOperationCompleted(object arg) {
            if ((this.SendTextCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendTextCompletedField(this, new SendTextCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/SendTextExt", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendTextExt(string UserNo, string Pwd, string SPCode, string Phones, string Content) {
            object[] results = this.Invoke("SendTextExt", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Phones,
                        Content});
            return ((string)(results[0]));
        }
        
        public void SendTextExtAsync(string UserNo, string Pwd, string SPCode, string Phones, string Content) {
            this.SendTextExtAsync(UserNo, Pwd, SPCode, Phones, Content, null);
        }
        
        public void SendTextExtAsync(string UserNo, string Pwd, string SPCode, string Phones, string Content, object userState) {
            if ((this.SendTextExtOperationCompleted == null)) {
                this.SendTextExtOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendTextExtOperationCompleted);
            }
            this.InvokeAsync("SendTextExt", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Phones,
                        Content}, this.SendTextExtOperationCompleted, userState);
        }
        
        private void OnSendTextExtOperationCompleted(object arg) {
            if ((this.SendTextExtCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendTextExtCompletedField(this, new SendTextExtCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/ModifyPwd", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ModifyPwd(string UserNo, string OldPwd, string NewPwd) {
            object[] results = this.Invoke("ModifyPwd", new object[] {
                        UserNo,
                        OldPwd,
                        NewPwd});
            return ((string)(results[0]));
        }
        
        public void ModifyPwdAsync(string UserNo, string OldPwd, string NewPwd) {
            this.ModifyPwdAsync(UserNo, OldPwd, NewPwd, null);
        }
        
        public void ModifyPwdAsync(string UserNo, string OldPwd, string NewPwd, object userState) {
            if ((this.ModifyPwdOperationCompleted == null)) {
                this.ModifyPwdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnModifyPwdOperationCompleted);
            }
            this.InvokeAsync("ModifyPwd", new object[] {
                        UserNo,
                        OldPwd,
                        NewPwd}, this.ModifyPwdOperationCompleted, userState);
        }
        
        private void OnModifyPwdOperationCompleted(object arg) {
            if ((this.ModifyPwdCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ModifyPwdCompletedField(this, new ModifyPwdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/GetSMSTotal", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetSMSTotal(string UserNo, string Pwd) {
            object[] results = this.Invoke("GetSMSTotal", new object[] {
                        UserNo,
                        Pwd});
            return ((int)(results[0]));
        }
        
        public void GetSMSTotalAsync(string UserNo, string Pwd) {
            this.GetSMSTotalAsync(UserNo, Pwd, null);
        }
        
        public void GetSMSTotalAsync(string UserNo, string Pwd, object userState) {
            if ((this.GetSMSTotalOperationCompleted == null)) {
                this.GetSMSTotalOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSMSTotalOperationCompleted);
            }
            this.InvokeAsync("GetSMSTotal", new object[] {
                        UserNo,
                        Pwd}, this.GetSMSTotalOperationCompleted, userState);
        }
        
        private void OnGetSMSTotalOperationCompleted(object arg) {
            if ((this.GetSMSTotalCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSMSTotalCompletedField(this, new GetSMSTotalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/SendVoice", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendVoice(string UserNo, string Pwd, string SPCode, string Phones, string Content, string Type) {
            object[] results = this.Invoke("SendVoice", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Phones,
                        Content,
                        Type});
            return ((string)(results[0]));
        }
        
        public void SendVoiceAsync(string UserNo, string Pwd, string SPCode, string Phones, string Content, string Type) {
            this.SendVoiceAsync(UserNo, Pwd, SPCode, Phones, Content, Type, null);
        }
        
        public void SendVoiceAsync(string UserNo, string Pwd, string SPCode, string Phones, string Content, string Type, object userState) {
            if ((this.SendVoiceOperationCompleted == null)) {
                this.SendVoiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendVoiceOperationCompleted);
            }
            this.InvokeAsync("SendVoice", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Phones,
                        Content,
                        Type}, this.SendVoiceOperationCompleted, userState);
        }
        
        private void OnSendVoiceOperationCompleted(object arg) {
            if ((this.SendVoiceCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendVoiceCompletedField(this, new SendVoiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/OnlineCall", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string OnlineCall(string UserNo, string Pwd, string SPCode, string Callid, string Phone) {
            object[] results = this.Invoke("OnlineCall", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Callid,
                        Phone});
            return ((string)(results[0]));
        }
        
        public void OnlineCallAsync(string UserNo, string Pwd, string SPCode, string Callid, string Phone) {
            this.OnlineCallAsync(UserNo, Pwd, SPCode, Callid, Phone, null);
        }
        
        public void OnlineCallAsync(string UserNo, string Pwd, string SPCode, string Callid, string Phone, object userState) {
            if ((this.OnlineCallOperationCompleted == null)) {
                this.OnlineCallOperationCompleted = new System.Threading.SendOrPostCallback(this.OnOnlineCallOperationCompleted);
            }
            this.InvokeAsync("OnlineCall", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Callid,
                        Phone}, this.OnlineCallOperationCompleted, userState);
        }
        
        private void OnOnlineCallOperationCompleted(object arg) {
            if ((this.OnlineCallCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.OnlineCallCompletedField(this, new OnlineCallCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/ReceiveText", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveText(string SrcPhone, string DestPhone, string Content, string CreateT) {
            object[] results = this.Invoke("ReceiveText", new object[] {
                        SrcPhone,
                        DestPhone,
                        Content,
                        CreateT});
            return ((string)(results[0]));
        }
        
        public void ReceiveTextAsync(string SrcPhone, string DestPhone, string Content, string CreateT) {
            this.ReceiveTextAsync(SrcPhone, DestPhone, Content, CreateT, null);
        }
        
        public void ReceiveTextAsync(string SrcPhone, string DestPhone, string Content, string CreateT, object userState) {
            if ((this.ReceiveTextOperationCompleted == null)) {
                this.ReceiveTextOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReceiveTextOperationCompleted);
            }
            this.InvokeAsync("ReceiveText", new object[] {
                        SrcPhone,
                        DestPhone,
                        Content,
                        CreateT}, this.ReceiveTextOperationCompleted, userState);
        }
        
        private void OnReceiveTextOperationCompleted(object arg) {
            if ((this.ReceiveTextCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReceiveTextCompletedField(this, new ReceiveTextCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/TextToVoice", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string TextToVoice(string UserNo, string sText, string sType) {
            object[] results = this.Invoke("TextToVoice", new object[] {
                        UserNo,
                        sText,
                        sType});
            return ((string)(results[0]));
        }
        
        public void TextToVoiceAsync(string UserNo, string sText, string sType) {
            this.TextToVoiceAsync(UserNo, sText, sType, null);
        }
        
        public void TextToVoiceAsync(string UserNo, string sText, string sType, object userState) {
            if ((this.TextToVoiceOperationCompleted == null)) {
                this.TextToVoiceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTextToVoiceOperationCompleted);
            }
            this.InvokeAsync("TextToVoice", new object[] {
                        UserNo,
                        sText,
                        sType}, this.TextToVoiceOperationCompleted, userState);
        }
        
        private void OnTextToVoiceOperationCompleted(object arg) {
            if ((this.TextToVoiceCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.TextToVoiceCompletedField(this, new TextToVoiceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/CreateConf", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CreateConf(string UserNo, string Pwd, string SPCode, string Callid, string ConfName, ref string sErr) {
            object[] results = this.Invoke("CreateConf", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Callid,
                        ConfName,
                        sErr});
            sErr = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        public void CreateConfAsync(string UserNo, string Pwd, string SPCode, string Callid, string ConfName, string sErr) {
            this.CreateConfAsync(UserNo, Pwd, SPCode, Callid, ConfName, sErr, null);
        }
        
        public void CreateConfAsync(string UserNo, string Pwd, string SPCode, string Callid, string ConfName, string sErr, object userState) {
            if ((this.CreateConfOperationCompleted == null)) {
                this.CreateConfOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateConfOperationCompleted);
            }
            this.InvokeAsync("CreateConf", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Callid,
                        ConfName,
                        sErr}, this.CreateConfOperationCompleted, userState);
        }
        
        private void OnCreateConfOperationCompleted(object arg) {
            if ((this.CreateConfCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateConfCompletedField(this, new CreateConfCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/CreateConfExt", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CreateConfExt(string UserNo, string Pwd, string SPCode, string Callid, string ConfName, bool bRecord, ref string sErr) {
            object[] results = this.Invoke("CreateConfExt", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Callid,
                        ConfName,
                        bRecord,
                        sErr});
            sErr = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        public void CreateConfExtAsync(string UserNo, string Pwd, string SPCode, string Callid, string ConfName, bool bRecord, string sErr) {
            this.CreateConfExtAsync(UserNo, Pwd, SPCode, Callid, ConfName, bRecord, sErr, null);
        }
        
        public void CreateConfExtAsync(string UserNo, string Pwd, string SPCode, string Callid, string ConfName, bool bRecord, string sErr, object userState) {
            if ((this.CreateConfExtOperationCompleted == null)) {
                this.CreateConfExtOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateConfExtOperationCompleted);
            }
            this.InvokeAsync("CreateConfExt", new object[] {
                        UserNo,
                        Pwd,
                        SPCode,
                        Callid,
                        ConfName,
                        bRecord,
                        sErr}, this.CreateConfExtOperationCompleted, userState);
        }
        
        private void OnCreateConfExtOperationCompleted(object arg) {
            if ((this.CreateConfExtCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateConfExtCompletedField(this, new CreateConfExtCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/FreeConf", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string FreeConf(string UserNo, string Pwd, int ConfID) {
            object[] results = this.Invoke("FreeConf", new object[] {
                        UserNo,
                        Pwd,
                        ConfID});
            return ((string)(results[0]));
        }
        
        public void FreeConfAsync(string UserNo, string Pwd, int ConfID) {
            this.FreeConfAsync(UserNo, Pwd, ConfID, null);
        }
        
        public void FreeConfAsync(string UserNo, string Pwd, int ConfID, object userState) {
            if ((this.FreeConfOperationCompleted == null)) {
                this.FreeConfOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFreeConfOperationCompleted);
            }
            this.InvokeAsync("FreeConf", new object[] {
                        UserNo,
                        Pwd,
                        ConfID}, this.FreeConfOperationCompleted, userState);
        }
        
        private void OnFreeConfOperationCompleted(object arg) {
            if ((this.FreeConfCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FreeConfCompletedField(this, new FreeConfCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/JoinMember", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string JoinMember(string UserNo, string Pwd, int ConfID, string SPCode, string Phone, int Mode) {
            object[] results = this.Invoke("JoinMember", new object[] {
                        UserNo,
                        Pwd,
                        ConfID,
                        SPCode,
                        Phone,
                        Mode});
            return ((string)(results[0]));
        }
        
        public void JoinMemberAsync(string UserNo, string Pwd, int ConfID, string SPCode, string Phone, int Mode) {
            this.JoinMemberAsync(UserNo, Pwd, ConfID, SPCode, Phone, Mode, null);
        }
        
        public void JoinMemberAsync(string UserNo, string Pwd, int ConfID, string SPCode, string Phone, int Mode, object userState) {
            if ((this.JoinMemberOperationCompleted == null)) {
                this.JoinMemberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnJoinMemberOperationCompleted);
            }
            this.InvokeAsync("JoinMember", new object[] {
                        UserNo,
                        Pwd,
                        ConfID,
                        SPCode,
                        Phone,
                        Mode}, this.JoinMemberOperationCompleted, userState);
        }
        
        private void OnJoinMemberOperationCompleted(object arg) {
            if ((this.JoinMemberCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.JoinMemberCompletedField(this, new JoinMemberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/FreeMember", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string FreeMember(string UserNo, string Pwd, int MemberID) {
            object[] results = this.Invoke("FreeMember", new object[] {
                        UserNo,
                        Pwd,
                        MemberID});
            return ((string)(results[0]));
        }
        
        public void FreeMemberAsync(string UserNo, string Pwd, int MemberID) {
            this.FreeMemberAsync(UserNo, Pwd, MemberID, null);
        }
        
        public void FreeMemberAsync(string UserNo, string Pwd, int MemberID, object userState) {
            if ((this.FreeMemberOperationCompleted == null)) {
                this.FreeMemberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFreeMemberOperationCompleted);
            }
            this.InvokeAsync("FreeMember", new object[] {
                        UserNo,
                        Pwd,
                        MemberID}, this.FreeMemberOperationCompleted, userState);
        }
        
        private void OnFreeMemberOperationCompleted(object arg) {
            if ((this.FreeMemberCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FreeMemberCompletedField(this, new FreeMemberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/ModifyMember", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ModifyMember(string UserNo, string Pwd, int ConfID, int MemberID, int Mode) {
            object[] results = this.Invoke("ModifyMember", new object[] {
                        UserNo,
                        Pwd,
                        ConfID,
                        MemberID,
                        Mode});
            return ((string)(results[0]));
        }
        
        public void ModifyMemberAsync(string UserNo, string Pwd, int ConfID, int MemberID, int Mode) {
            this.ModifyMemberAsync(UserNo, Pwd, ConfID, MemberID, Mode, null);
        }
        
        public void ModifyMemberAsync(string UserNo, string Pwd, int ConfID, int MemberID, int Mode, object userState) {
            if ((this.ModifyMemberOperationCompleted == null)) {
                this.ModifyMemberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnModifyMemberOperationCompleted);
            }
            this.InvokeAsync("ModifyMember", new object[] {
                        UserNo,
                        Pwd,
                        ConfID,
                        MemberID,
                        Mode}, this.ModifyMemberOperationCompleted, userState);
        }
        
        private void OnModifyMemberOperationCompleted(object arg) {
            if ((this.ModifyMemberCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ModifyMemberCompletedField(this, new ModifyMemberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://gateway.online.cn/QueryConfInfo", RequestNamespace="http://gateway.online.cn/", ResponseNamespace="http://gateway.online.cn/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string QueryConfInfo(string UserNo, string Pwd, int ConfID) {
            object[] results = this.Invoke("QueryConfInfo", new object[] {
                        UserNo,
                        Pwd,
                        ConfID});
            return ((string)(results[0]));
        }
        
        public void QueryConfInfoAsync(string UserNo, string Pwd, int ConfID) {
            this.QueryConfInfoAsync(UserNo, Pwd, ConfID, null);
        }
        
        public void QueryConfInfoAsync(string UserNo, string Pwd, int ConfID, object userState) {
            if ((this.QueryConfInfoOperationCompleted == null)) {
                this.QueryConfInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQueryConfInfoOperationCompleted);
            }
            this.InvokeAsync("QueryConfInfo", new object[] {
                        UserNo,
                        Pwd,
                        ConfID}, this.QueryConfInfoOperationCompleted, userState);
        }
        
        private void OnQueryConfInfoOperationCompleted(object arg) {
            if ((this.QueryConfInfoCompletedField != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.QueryConfInfoCompletedField(this, new QueryConfInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591

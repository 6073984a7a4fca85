#pragma warning disable 1591

namespace scard.cn.talvania {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="MyHeader", Namespace="http://cardservice.example", IsNullable=false)]
    public partial class MyHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string usernameField;
        
        private string passwordField;

        private int shopidField;
        
        private string snField;

        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        /// <remarks/>
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <remarks/>
        public int shopid {
            get {
                return this.shopidField;
            }
            set {
                this.shopidField = value;
            }
        }
        
        /// <remarks/>
        public string sn {
            get {
                return this.snField;
            }
            set {
                this.snField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(businessman))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(card))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(users))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(shopclass))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(paying))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(sendsms))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(shoptongxl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(lmsjinfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(juser))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public abstract partial class BaseEntity {
        private string storeProcedureField;
        public string storeProcedure {
            get {
                return this.storeProcedureField;
            }
            set {
                this.storeProcedureField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class paying : BaseEntity {
        
        private int p_idField;
        
        private int p_xfdField;
        
        private int p_shopidField;
        
        private string p_cardnumField;
        
        private string p_addressField;
        
        private System.DateTime p_dateField;
        
        private string p_shopField;
        
        private int pagesizeField;
        
        private int pageindexField;
        
        private System.DateTime sdateField;
        
        private System.DateTime edateField;
        
        /// <remarks/>
        public int p_id {
            get {
                return this.p_idField;
            }
            set {
                this.p_idField = value;
            }
        }
        
        /// <remarks/>
        public int p_xfd {
            get {
                return this.p_xfdField;
            }
            set {
                this.p_xfdField = value;
            }
        }
        
        /// <remarks/>
        public int p_shopid {
            get {
                return this.p_shopidField;
            }
            set {
                this.p_shopidField = value;
            }
        }
        
        /// <remarks/>
        public string p_cardnum {
            get {
                return this.p_cardnumField;
            }
            set {
                this.p_cardnumField = value;
            }
        }
        
        /// <remarks/>
        public string p_address {
            get {
                return this.p_addressField;
            }
            set {
                this.p_addressField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime p_date {
            get {
                return this.p_dateField;
            }
            set {
                this.p_dateField = value;
            }
        }
        
        /// <remarks/>
        public string p_shop {
            get {
                return this.p_shopField;
            }
            set {
                this.p_shopField = value;
            }
        }
        
        /// <remarks/>
        public int pagesize {
            get {
                return this.pagesizeField;
            }
            set {
                this.pagesizeField = value;
            }
        }
        
        /// <remarks/>
        public int pageindex {
            get {
                return this.pageindexField;
            }
            set {
                this.pageindexField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime sdate {
            get {
                return this.sdateField;
            }
            set {
                this.sdateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime edate {
            get {
                return this.edateField;
            }
            set {
                this.edateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class juser : BaseEntity {
        
        private int jf_idField;
        
        private string jf_shopnameField;
        
        private string jf_productField;
        
        private double jf_preField;
        
        private double jf_saleField;
        
        private int jf_jfField;
        
        private System.DateTime jf_dateField;
        
        private string c_cardnumField;
        
        private string jf_sfzField;
        
        private int jf_uidField;
        
        private int jf_xfdField;
        
        private int jf_shopidField;
        
        private int pagesizeField;
        
        private int pageindexField;
        
        private System.DateTime sdateField;
        
        private System.DateTime edateField;
        
        /// <remarks/>
        public int jf_id {
            get {
                return this.jf_idField;
            }
            set {
                this.jf_idField = value;
            }
        }
        
        /// <remarks/>
        public string jf_shopname {
            get {
                return this.jf_shopnameField;
            }
            set {
                this.jf_shopnameField = value;
            }
        }
        
        /// <remarks/>
        public string jf_product {
            get {
                return this.jf_productField;
            }
            set {
                this.jf_productField = value;
            }
        }
        
        /// <remarks/>
        public double jf_pre {
            get {
                return this.jf_preField;
            }
            set {
                this.jf_preField = value;
            }
        }
        
        /// <remarks/>
        public double jf_sale {
            get {
                return this.jf_saleField;
            }
            set {
                this.jf_saleField = value;
            }
        }
        
        /// <remarks/>
        public int jf_jf {
            get {
                return this.jf_jfField;
            }
            set {
                this.jf_jfField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime jf_date {
            get {
                return this.jf_dateField;
            }
            set {
                this.jf_dateField = value;
            }
        }
        
        /// <remarks/>
        public string c_cardnum {
            get {
                return this.c_cardnumField;
            }
            set {
                this.c_cardnumField = value;
            }
        }
        
        /// <remarks/>
        public string jf_sfz {
            get {
                return this.jf_sfzField;
            }
            set {
                this.jf_sfzField = value;
            }
        }
        
        /// <remarks/>
        public int jf_uid {
            get {
                return this.jf_uidField;
            }
            set {
                this.jf_uidField = value;
            }
        }
        
        /// <remarks/>
        public int jf_xfd {
            get {
                return this.jf_xfdField;
            }
            set {
                this.jf_xfdField = value;
            }
        }
        
        /// <remarks/>
        public int jf_shopid {
            get {
                return this.jf_shopidField;
            }
            set {
                this.jf_shopidField = value;
            }
        }
        
        /// <remarks/>
        public int pagesize {
            get {
                return this.pagesizeField;
            }
            set {
                this.pagesizeField = value;
            }
        }
        
        /// <remarks/>
        public int pageindex {
            get {
                return this.pageindexField;
            }
            set {
                this.pageindexField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime sdate {
            get {
                return this.sdateField;
            }
            set {
                this.sdateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime edate {
            get {
                return this.edateField;
            }
            set {
                this.edateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class users : BaseEntity {
            
        private int u_idField;
        
        private string u_nameField;
        
        private string u_pwdField;
        
        private string u_renameField;
        
        private string u_identityField;
        
        private string u_QQField;
        
        private string u_tellField;
        
        private string u_addressField;
        
        private string u_mailField;
        
        private bool u_isavitcardField;
        
        private int u_cardidField;
        
        private System.DateTime u_logindateField;
        
        private string u_loginipField;
        
        private System.DateTime u_regdateField;
        
        private System.DateTime u_avitcarddateField;
        
        private string u_ganzhuclassField;
        
        private string u_bdcardnumField;
        
        private int u_jfField;
        
        /// <remarks/>
        public int u_id {
            get {
                return this.u_idField;
            }
            set {
                this.u_idField = value;
            }
        }
        
        /// <remarks/>
        public string u_name {
            get {
                return this.u_nameField;
            }
            set {
                this.u_nameField = value;
            }
        }
        
        /// <remarks/>
        public string u_pwd {
            get {
                return this.u_pwdField;
            }
            set {
                this.u_pwdField = value;
            }
        }
        
        /// <remarks/>
        public string u_rename {
            get {
                return this.u_renameField;
            }
            set {
                this.u_renameField = value;
            }
        }
        
        /// <remarks/>
        public string u_identity {
            get {
                return this.u_identityField;
            }
            set {
                this.u_identityField = value;
            }
        }
        
        /// <remarks/>
        public string u_QQ {
            get {
                return this.u_QQField;
            }
            set {
                this.u_QQField = value;
            }
        }
        
        /// <remarks/>
        public string u_tell {
            get {
                return this.u_tellField;
            }
            set {
                this.u_tellField = value;
            }
        }
        
        /// <remarks/>
        public string u_address {
            get {
                return this.u_addressField;
            }
            set {
                this.u_addressField = value;
            }
        }
        
        /// <remarks/>
        public string u_mail {
            get {
                return this.u_mailField;
            }
            set {
                this.u_mailField = value;
            }
        }
        
        /// <remarks/>
        public bool u_isavitcard {
            get {
                return this.u_isavitcardField;
            }
            set {
                this.u_isavitcardField = value;
            }
        }
        
        /// <remarks/>
        public int u_cardid {
            get {
                return this.u_cardidField;
            }
            set {
                this.u_cardidField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime u_logindate {
            get {
                return this.u_logindateField;
            }
            set {
                this.u_logindateField = value;
            }
        }
        
        /// <remarks/>
        public string u_loginip {
            get {
                return this.u_loginipField;
            }
            set {
                this.u_loginipField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime u_regdate {
            get {
                return this.u_regdateField;
            }
            set {
                this.u_regdateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime u_avitcarddate {
            get {
                return this.u_avitcarddateField;
            }
            set {
                this.u_avitcarddateField = value;
            }
        }
        
        /// <remarks/>
        public string u_ganzhuclass {
            get {
                return this.u_ganzhuclassField;
            }
            set {
                this.u_ganzhuclassField = value;
            }
        }
        
        /// <remarks/>
        public string u_bdcardnum {
            get {
                return this.u_bdcardnumField;
            }
            set {
                this.u_bdcardnumField = value;
            }
        }
        
        /// <remarks/>
        public int u_jf {
            get {
                return this.u_jfField;
            }
            set {
                this.u_jfField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class card : BaseEntity {
        
        private int c_cardidField;
        
        private string c_cardnumField;
        
        private System.DateTime c_dateField;
        
        private string c_cardpwdField;
        
        private string c_sfzField;
        
        private int c_xfdField;
        
        private string c_mobleField;
        
        /// <remarks/>
        public int c_cardid {
            get {
                return this.c_cardidField;
            }
            set {
                this.c_cardidField = value;
            }
        }
        
        /// <remarks/>
        public string c_cardnum {
            get {
                return this.c_cardnumField;
            }
            set {
                this.c_cardnumField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime c_date {
            get {
                return this.c_dateField;
            }
            set {
                this.c_dateField = value;
            }
        }
        
        /// <remarks/>
        public string c_cardpwd {
            get {
                return this.c_cardpwdField;
            }
            set {
                this.c_cardpwdField = value;
            }
        }
        
        /// <remarks/>
        public string c_sfz {
            get {
                return this.c_sfzField;
            }
            set {
                this.c_sfzField = value;
            }
        }
        
        /// <remarks/>
        public int c_xfd {
            get {
                return this.c_xfdField;
            }
            set {
                this.c_xfdField = value;
            }
        }
        
        /// <remarks/>
        public string c_moble {
            get {
                return this.c_mobleField;
            }
            set {
                this.c_mobleField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class lmsjinfo : BaseEntity {
        private int idField;

        private string snField;
        
        private bool auditField;
        
        private int shopidField;

        private int jfField;
        
        private int xfdField;
        
        private float zkField;

        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string sn {
            get {
                return this.snField;
            }
            set {
                this.snField = value;
            }
        }
        
        /// <remarks/>
        public bool audit {
            get {
                return this.auditField;
            }
            set {
                this.auditField = value;
            }
        }
        
        /// <remarks/>
        public int shopid {
            get {
                return this.shopidField;
            }
            set {
                this.shopidField = value;
            }
        }
        
        /// <remarks/>
        public int jf {
            get {
                return this.jfField;
            }
            set {
                this.jfField = value;
            }
        }
        
        /// <remarks/>
        public int xfd {
            get {
                return this.xfdField;
            }
            set {
                this.xfdField = value;
            }
        }
        
        /// <remarks/>
        public float zk {
            get {
                return this.zkField;
            }
            set {
                this.zkField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class shopclass : BaseEntity {
        
        private int s_classidField;
        
        private string s_classField;
        
        /// <remarks/>
        public int s_classid {
            get {
                return this.s_classidField;
            }
            set {
                this.s_classidField = value;
            }
        }
        
        /// <remarks/>
        public string s_class {
            get {
                return this.s_classField;
            }
            set {
                this.s_classField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class businessman : BaseEntity {
        
        private int b_idField;

        private System.DateTime b_lockdateField;

        private string b_unameField;
        
        private string b_pwdField;
        
        private string b_shopnameField;
        
        private string b_addressField;
        
        private string b_phoneField;
        
        private string b_faxField;
        
        private string b_mobileField;
        
        private string b_emailField;
        
        private string b_qqField;
        
        private string b_managerField;
        
        private string b_wwwField;
        
        private string b_introField;

        private System.DateTime b_regdateField;
        
        private string b_postField;

        private System.DateTime b_xufeidateField;
        
        private System.DateTime b_enddateField;
        
        private bool b_auditField;
        
        private string b_biglogoField;
        
        private string b_smalllogoField;
        
        private string s_classField;
        
        private string b_sexField;
        
        private string b_loginipField;

        private System.DateTime b_logindateField;
        
        private int b_loginnumField;
        
        private string b_su_jobdateField;
        
        private string b_xu_jobdateField;
        
        private string b_zrsu_jobdateField;
        
        private string b_zrxu_jobdateField;
        
        private int b_roleidField;
        
        private int b_cilckField;
        
        private int logincishuField;

        private bool b_lockField;
        
        private string b_regnumField;
        
        private int msgnumField;
        
        private string r_nameField;
        
        private int r_pnumField;
        
        private string b_managerjobField;
        
        private int r_gnumField;
        
        private int pagesizeField;
        
        private int pageindexField;
        
        private int b_classidField;
        
        private string b_su_endjobdateField;
        
        private string b_xu_endjobdateField;
        
        private string b_zrxu_endjobdateField;
        
        private string b_zrsu_endjobdateField;

        /// <remarks/>
        public int b_id {
            get {
                return this.b_idField;
            }
            set {
                this.b_idField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_lockdate {
            get {
                return this.b_lockdateField;
            }
            set {
                this.b_lockdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_uname {
            get {
                return this.b_unameField;
            }
            set {
                this.b_unameField = value;
            }
        }
        
        /// <remarks/>
        public string b_pwd {
            get {
                return this.b_pwdField;
            }
            set {
                this.b_pwdField = value;
            }
        }
        
        /// <remarks/>
        public string b_shopname {
            get {
                return this.b_shopnameField;
            }
            set {
                this.b_shopnameField = value;
            }
        }
        
        /// <remarks/>
        public string b_address {
            get {
                return this.b_addressField;
            }
            set {
                this.b_addressField = value;
            }
        }
        
        /// <remarks/>
        public string b_phone {
            get {
                return this.b_phoneField;
            }
            set {
                this.b_phoneField = value;
            }
        }
        
        /// <remarks/>
        public string b_fax {
            get {
                return this.b_faxField;
            }
            set {
                this.b_faxField = value;
            }
        }
        
        /// <remarks/>
        public string b_mobile {
            get {
                return this.b_mobileField;
            }
            set {
                this.b_mobileField = value;
            }
        }
        
        /// <remarks/>
        public string b_email {
            get {
                return this.b_emailField;
            }
            set {
                this.b_emailField = value;
            }
        }
        
        /// <remarks/>
        public string b_qq {
            get {
                return this.b_qqField;
            }
            set {
                this.b_qqField = value;
            }
        }
        
        /// <remarks/>
        public string b_manager {
            get {
                return this.b_managerField;
            }
            set {
                this.b_managerField = value;
            }
        }
        
        /// <remarks/>
        public string b_www {
            get {
                return this.b_wwwField;
            }
            set {
                this.b_wwwField = value;
            }
        }
        
        /// <remarks/>
        public string b_intro {
            get {
                return this.b_introField;
            }
            set {
                this.b_introField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_regdate {
            get {
                return this.b_regdateField;
            }
            set {
                this.b_regdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_post {
            get {
                return this.b_postField;
            }
            set {
                this.b_postField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_xufeidate {
            get {
                return this.b_xufeidateField;
            }
            set {
                this.b_xufeidateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_enddate {
            get {
                return this.b_enddateField;
            }
            set {
                this.b_enddateField = value;
            }
        }
        
        /// <remarks/>
        public bool b_audit {
            get {
                return this.b_auditField;
            }
            set {
                this.b_auditField = value;
            }
        }
        
        /// <remarks/>
        public string b_biglogo {
            get {
                return this.b_biglogoField;
            }
            set {
                this.b_biglogoField = value;
            }
        }
        
        /// <remarks/>
        public string b_smalllogo {
            get {
                return this.b_smalllogoField;
            }
            set {
                this.b_smalllogoField = value;
            }
        }
        
        /// <remarks/>
        public string s_class {
            get {
                return this.s_classField;
            }
            set {
                this.s_classField = value;
            }
        }
        
        /// <remarks/>
        public string b_sex {
            get {
                return this.b_sexField;
            }
            set {
                this.b_sexField = value;
            }
        }
        
        /// <remarks/>
        public string b_loginip {
            get {
                return this.b_loginipField;
            }
            set {
                this.b_loginipField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_logindate {
            get {
                return this.b_logindateField;
            }
            set {
                this.b_logindateField = value;
            }
        }
        
        /// <remarks/>
        public int b_loginnum {
            get {
                return this.b_loginnumField;
            }
            set {
                this.b_loginnumField = value;
            }
        }
        
        /// <remarks/>
        public string b_su_jobdate {
            get {
                return this.b_su_jobdateField;
            }
            set {
                this.b_su_jobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_xu_jobdate {
            get {
                return this.b_xu_jobdateField;
            }
            set {
                this.b_xu_jobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_zrsu_jobdate {
            get {
                return this.b_zrsu_jobdateField;
            }
            set {
                this.b_zrsu_jobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_zrxu_jobdate {
            get {
                return this.b_zrxu_jobdateField;
            }
            set {
                this.b_zrxu_jobdateField = value;
            }
        }
        
        /// <remarks/>
        public int b_roleid {
            get {
                return this.b_roleidField;
            }
            set {
                this.b_roleidField = value;
            }
        }
        
        /// <remarks/>
        public int b_cilck {
            get {
                return this.b_cilckField;
            }
            set {
                this.b_cilckField = value;
            }
        }
        
        /// <remarks/>
        public int logincishu {
            get {
                return this.logincishuField;
            }
            set {
                this.logincishuField = value;
            }
        }
        
        /// <remarks/>
        public bool b_lock {
            get {
                return this.b_lockField;
            }
            set {
                this.b_lockField = value;
            }
        }
        
        /// <remarks/>
        public string b_regnum {
            get {
                return this.b_regnumField;
            }
            set {
                this.b_regnumField = value;
            }
        }
        
        /// <remarks/>
        public int msgnum {
            get {
                return this.msgnumField;
            }
            set {
                this.msgnumField = value;
            }
        }
        
        /// <remarks/>
        public string r_name {
            get {
                return this.r_nameField;
            }
            set {
                this.r_nameField = value;
            }
        }
        
        /// <remarks/>
        public int r_pnum {
            get {
                return this.r_pnumField;
            }
            set {
                this.r_pnumField = value;
            }
        }
        
        /// <remarks/>
        public string b_managerjob {
            get {
                return this.b_managerjobField;
            }
            set {
                this.b_managerjobField = value;
            }
        }
        
        /// <remarks/>
        public int r_gnum {
            get {
                return this.r_gnumField;
            }
            set {
                this.r_gnumField = value;
            }
        }
        
        /// <remarks/>
        public int pagesize {
            get {
                return this.pagesizeField;
            }
            set {
                this.pagesizeField = value;
            }
        }
        
        /// <remarks/>
        public int pageindex {
            get {
                return this.pageindexField;
            }
            set {
                this.pageindexField = value;
            }
        }
        
        /// <remarks/>
        public int b_classid {
            get {
                return this.b_classidField;
            }
            set {
                this.b_classidField = value;
            }
        }
        
        /// <remarks/>
        public string b_su_endjobdate {
            get {
                return this.b_su_endjobdateField;
            }
            set {
                this.b_su_endjobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_xu_endjobdate {
            get {
                return this.b_xu_endjobdateField;
            }
            set {
                this.b_xu_endjobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_zrxu_endjobdate {
            get {
                return this.b_zrxu_endjobdateField;
            }
            set {
                this.b_zrxu_endjobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_zrsu_endjobdate {
            get {
                return this.b_zrsu_endjobdateField;
            }
            set {
                this.b_zrsu_endjobdateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class sendsms : BaseEntity {
        
        private int s_idField;
        
        private string s_mobleField;
        
        private string s_conentField;
        
        private System.DateTime s_dateField;
        
        private int s_stateField;
        
        private int s_prField;
        
        private System.DateTime s_dsdateField;
        
        private int s_smsidField;
        
        private System.DateTime s_senddateField;
        
        private int s_shopidField;
        
       /// <remarks/>
        public int s_id {
            get {
                return this.s_idField;
            }
            set {
                this.s_idField = value;
            }
        }
        
        /// <remarks/>
        public string s_moble {
            get {
                return this.s_mobleField;
            }
            set {
                this.s_mobleField = value;
            }
        }
        
        /// <remarks/>
        public string s_conent {
            get {
                return this.s_conentField;
            }
            set {
                this.s_conentField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime s_date {
            get {
                return this.s_dateField;
            }
            set {
                this.s_dateField = value;
            }
        }
        
        /// <remarks/>
        public int s_state {
            get {
                return this.s_stateField;
            }
            set {
                this.s_stateField = value;
            }
        }
        
        /// <remarks/>
        public int s_pr {
            get {
                return this.s_prField;
            }
            set {
                this.s_prField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime s_dsdate {
            get {
                return this.s_dsdateField;
            }
            set {
                this.s_dsdateField = value;
            }
        }
        
        /// <remarks/>
        public int s_smsid {
            get {
                return this.s_smsidField;
            }
            set {
                this.s_smsidField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime s_senddate {
            get {
                return this.s_senddateField;
            }
            set {
                this.s_senddateField = value;
            }
        }
        
        /// <remarks/>
        public int s_shopid {
            get {
                return this.s_shopidField;
            }
            set {
                this.s_shopidField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class shoptongxl : BaseEntity {
        
        private int idField;
        
        private string nameField;
        
        private string lxField;
        
        private string mobleField;
        
        private string addressField;
        
        private System.DateTime srField;
        
        private int shopidField;
        
       /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string lx {
            get {
                return this.lxField;
            }
            set {
                this.lxField = value;
            }
        }
        
        /// <remarks/>
        public string moble {
            get {
                return this.mobleField;
            }
            set {
                this.mobleField = value;
            }
        }
        
        /// <remarks/>
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime sr {
            get {
                return this.srField;
            }
            set {
                this.srField = value;
            }
        }
        
        /// <remarks/>
        public int shopid {
            get {
                return this.shopidField;
            }
            set {
                this.shopidField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cardservice.example")]
    public partial class shop {
        
        private int b_idField;
        
        private System.DateTime b_lockdateField;
        
        private string b_unameField;
        
        private string b_pwdField;
        
        private string b_shopnameField;
        
        private string b_addressField;
        
        private string b_phoneField;
        
        private string b_faxField;
        
        private string b_mobileField;
        
        private string b_emailField;
        
        private string b_qqField;
        
        private string b_managerField;
        
        private string b_wwwField;
        
        private string b_introField;
        
        private System.DateTime b_regdateField;
        
        private string b_postField;
        
        private System.DateTime b_xufeidateField;
        
        private System.DateTime b_enddateField;
        
        private bool b_auditField;
        
        private string b_biglogoField;
        
        private string b_smalllogoField;
        
        private string s_classField;
        
        private string b_sexField;
        
        private string b_loginipField;
        
        private System.DateTime b_logindateField;
        
        private int b_loginnumField;
        
        private string b_su_jobdateField;
        
        private string b_xu_jobdateField;
        
        private string b_zrsu_jobdateField;
        
        private string b_zrxu_jobdateField;
        
        private int b_roleidField;
        
        private int b_cilckField;
        
        private int logincishuField;
        
        private bool b_lockField;
        
        private string b_regnumField;
        
        private int msgnumField;
        
        private string r_nameField;
        
        private int r_pnumField;
        
        private string b_managerjobField;
        
        private int r_gnumField;
        
        private int pagesizeField;
        
        private int pageindexField;
        
        private int b_classidField;
        
        private string b_su_endjobdateField;
        
        private string b_xu_endjobdateField;
        
        private string b_zrxu_endjobdateField;
        
        private string b_zrsu_endjobdateField;

        /// <remarks/>
        public int b_id {
            get {
                return this.b_idField;
            }
            set {
                this.b_idField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_lockdate {
            get {
                return this.b_lockdateField;
            }
            set {
                this.b_lockdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_uname {
            get {
                return this.b_unameField;
            }
            set {
                this.b_unameField = value;
            }
        }
        
        /// <remarks/>
        public string b_pwd {
            get {
                return this.b_pwdField;
            }
            set {
                this.b_pwdField = value;
            }
        }
        
        /// <remarks/>
        public string b_shopname {
            get {
                return this.b_shopnameField;
            }
            set {
                this.b_shopnameField = value;
            }
        }
        
        /// <remarks/>
        public string b_address {
            get {
                return this.b_addressField;
            }
            set {
                this.b_addressField = value;
            }
        }
        
        /// <remarks/>
        public string b_phone {
            get {
                return this.b_phoneField;
            }
            set {
                this.b_phoneField = value;
            }
        }
        
        /// <remarks/>
        public string b_fax {
            get {
                return this.b_faxField;
            }
            set {
                this.b_faxField = value;
            }
        }
        
        /// <remarks/>
        public string b_mobile {
            get {
                return this.b_mobileField;
            }
            set {
                this.b_mobileField = value;
            }
        }
        
        /// <remarks/>
        public string b_email {
            get {
                return this.b_emailField;
            }
            set {
                this.b_emailField = value;
            }
        }
        
        /// <remarks/>
        public string b_qq {
            get {
                return this.b_qqField;
            }
            set {
                this.b_qqField = value;
            }
        }
        
        /// <remarks/>
        public string b_manager {
            get {
                return this.b_managerField;
            }
            set {
                this.b_managerField = value;
            }
        }
        
        /// <remarks/>
        public string b_www {
            get {
                return this.b_wwwField;
            }
            set {
                this.b_wwwField = value;
            }
        }
        
        /// <remarks/>
        public string b_intro {
            get {
                return this.b_introField;
            }
            set {
                this.b_introField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_regdate {
            get {
                return this.b_regdateField;
            }
            set {
                this.b_regdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_post {
            get {
                return this.b_postField;
            }
            set {
                this.b_postField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_xufeidate {
            get {
                return this.b_xufeidateField;
            }
            set {
                this.b_xufeidateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_enddate {
            get {
                return this.b_enddateField;
            }
            set {
                this.b_enddateField = value;
            }
        }
        
        /// <remarks/>
        public bool b_audit {
            get {
                return this.b_auditField;
            }
            set {
                this.b_auditField = value;
            }
        }
        
        /// <remarks/>
        public string b_biglogo {
            get {
                return this.b_biglogoField;
            }
            set {
                this.b_biglogoField = value;
            }
        }
        
        /// <remarks/>
        public string b_smalllogo {
            get {
                return this.b_smalllogoField;
            }
            set {
                this.b_smalllogoField = value;
            }
        }
        
        /// <remarks/>
        public string s_class {
            get {
                return this.s_classField;
            }
            set {
                this.s_classField = value;
            }
        }
        
        /// <remarks/>
        public string b_sex {
            get {
                return this.b_sexField;
            }
            set {
                this.b_sexField = value;
            }
        }
        
        /// <remarks/>
        public string b_loginip {
            get {
                return this.b_loginipField;
            }
            set {
                this.b_loginipField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime b_logindate {
            get {
                return this.b_logindateField;
            }
            set {
                this.b_logindateField = value;
            }
        }
        
        /// <remarks/>
        public int b_loginnum {
            get {
                return this.b_loginnumField;
            }
            set {
                this.b_loginnumField = value;
            }
        }
        
        /// <remarks/>
        public string b_su_jobdate {
            get {
                return this.b_su_jobdateField;
            }
            set {
                this.b_su_jobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_xu_jobdate {
            get {
                return this.b_xu_jobdateField;
            }
            set {
                this.b_xu_jobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_zrsu_jobdate {
            get {
                return this.b_zrsu_jobdateField;
            }
            set {
                this.b_zrsu_jobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_zrxu_jobdate {
            get {
                return this.b_zrxu_jobdateField;
            }
            set {
                this.b_zrxu_jobdateField = value;
            }
        }
        
        /// <remarks/>
        public int b_roleid {
            get {
                return this.b_roleidField;
            }
            set {
                this.b_roleidField = value;
            }
        }
        
        /// <remarks/>
        public int b_cilck {
            get {
                return this.b_cilckField;
            }
            set {
                this.b_cilckField = value;
            }
        }
        
        /// <remarks/>
        public int logincishu {
            get {
                return this.logincishuField;
            }
            set {
                this.logincishuField = value;
            }
        }
        
        /// <remarks/>
        public bool b_lock {
            get {
                return this.b_lockField;
            }
            set {
                this.b_lockField = value;
            }
        }
        
        /// <remarks/>
        public string b_regnum {
            get {
                return this.b_regnumField;
            }
            set {
                this.b_regnumField = value;
            }
        }
        
        /// <remarks/>
        public int msgnum {
            get {
                return this.msgnumField;
            }
            set {
                this.msgnumField = value;
            }
        }
        
        /// <remarks/>
        public string r_name {
            get {
                return this.r_nameField;
            }
            set {
                this.r_nameField = value;
            }
        }
        
        /// <remarks/>
        public int r_pnum {
            get {
                return this.r_pnumField;
            }
            set {
                this.r_pnumField = value;
            }
        }
        
        /// <remarks/>
        public string b_managerjob {
            get {
                return this.b_managerjobField;
            }
            set {
                this.b_managerjobField = value;
            }
        }
        
        /// <remarks/>
        public int r_gnum {
            get {
                return this.r_gnumField;
            }
            set {
                this.r_gnumField = value;
            }
        }
        
        /// <remarks/>
        public int pagesize {
            get {
                return this.pagesizeField;
            }
            set {
                this.pagesizeField = value;
            }
        }
        
        /// <remarks/>
        public int pageindex {
            get {
                return this.pageindexField;
            }
            set {
                this.pageindexField = value;
            }
        }
        
        /// <remarks/>
        public int b_classid {
            get {
                return this.b_classidField;
            }
            set {
                this.b_classidField = value;
            }
        }
        
        /// <remarks/>
        public string b_su_endjobdate {
            get {
                return this.b_su_endjobdateField;
            }
            set {
                this.b_su_endjobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_xu_endjobdate {
            get {
                return this.b_xu_endjobdateField;
            }
            set {
                this.b_xu_endjobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_zrxu_endjobdate {
            get {
                return this.b_zrxu_endjobdateField;
            }
            set {
                this.b_zrxu_endjobdateField = value;
            }
        }
        
        /// <remarks/>
        public string b_zrsu_endjobdate {
            get {
                return this.b_zrsu_endjobdateField;
            }
            set {
                this.b_zrsu_endjobdateField = value;
            }
        }
    }
}

#pragma warning restore 1591

namespace SqlBuild.Barbados.Common.BuildListerWebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/sql/BLWS")]
    [System.SerializableAttribute()]
    public class BuildInfo {
        
        private int idField;
        
        private System.DateTime updateDateField;
        
        private string branchField;
        
        private string ownerField;
        
        private string dropPathField;
        
        private string buildNumberField;
        
        private string buildRootField;
        
        private System.DateTime sdSyncTimeField;
        
        private bool isOnLineField;
        
        private bool isArchivedField;
        
        private bool isReadyForPublicField;
        
        private bool isBadField;
        
        private string miscField;
        
        private bool runBVTsField;
        
        private AdditionalChangeLists[] additionalChangeListsField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public System.DateTime UpdateDate {
            get {
                return this.updateDateField;
            }
            set {
                this.updateDateField = value;
            }
        }
        
        public string Branch {
            get {
                return this.branchField;
            }
            set {
                this.branchField = value;
            }
        }
        
        public string Owner {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
            }
        }
        
        public string DropPath {
            get {
                return this.dropPathField;
            }
            set {
                this.dropPathField = value;
            }
        }
        
        public string BuildNumber {
            get {
                return this.buildNumberField;
            }
            set {
                this.buildNumberField = value;
            }
        }
        
        public string BuildRoot {
            get {
                return this.buildRootField;
            }
            set {
                this.buildRootField = value;
            }
        }
        
        public System.DateTime SdSyncTime {
            get {
                return this.sdSyncTimeField;
            }
            set {
                this.sdSyncTimeField = value;
            }
        }
        
        public bool IsOnLine {
            get {
                return this.isOnLineField;
            }
            set {
                this.isOnLineField = value;
            }
        }
        
        public bool IsArchived {
            get {
                return this.isArchivedField;
            }
            set {
                this.isArchivedField = value;
            }
        }
        
        public bool IsReadyForPublic {
            get {
                return this.isReadyForPublicField;
            }
            set {
                this.isReadyForPublicField = value;
            }
        }
        
        public bool IsBad {
            get {
                return this.isBadField;
            }
            set {
                this.isBadField = value;
            }
        }
        
        public string Misc {
            get {
                return this.miscField;
            }
            set {
                this.miscField = value;
            }
        }
        
        public bool RunBVTs {
            get {
                return this.runBVTsField;
            }
            set {
                this.runBVTsField = value;
            }
        }
        
        public AdditionalChangeLists[] AdditionalChangeLists {
            get {
                return this.additionalChangeListsField;
            }
            set {
                this.additionalChangeListsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/sql/BLWS")]
    [System.SerializableAttribute()]
    public class AdditionalChangeLists {
        
        private int idField;
        
        private int buildIdField;
        
        private int sdPlusChangeListField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public int BuildId {
            get {
                return this.buildIdField;
            }
            set {
                this.buildIdField = value;
            }
        }
        
        public int SdPlusChangeList {
            get {
                return this.sdPlusChangeListField;
            }
            set {
                this.sdPlusChangeListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/sql/BLWS")]
    [System.SerializableAttribute()]
    public class LabRunDefinition {
        
        private System.DateTime createDateField;
        
        private System.DateTime updateDateField;
        
        private int idField;
        
        private string branchField;
        
        private string typeField;
        
        private string pathField;
        
        public System.DateTime CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        public System.DateTime UpdateDate {
            get {
                return this.updateDateField;
            }
            set {
                this.updateDateField = value;
            }
        }
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Branch {
            get {
                return this.branchField;
            }
            set {
                this.branchField = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string Path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/sql/BLWS")]
    [System.SerializableAttribute()]
    public class LabRunNotifyAlias {
        
        private System.DateTime createDateField;
        
        private System.DateTime updateDateField;
        
        private int idField;
        
        private string branchField;
        
        private string emailAliasField;
        
        public System.DateTime CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        public System.DateTime UpdateDate {
            get {
                return this.updateDateField;
            }
            set {
                this.updateDateField = value;
            }
        }
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Branch {
            get {
                return this.branchField;
            }
            set {
                this.branchField = value;
            }
        }
        
        public string EmailAlias {
            get {
                return this.emailAliasField;
            }
            set {
                this.emailAliasField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/sql/BLWS")]
    [System.SerializableAttribute()]
    public class LabRuns {
        
        private System.DateTime createDateField;
        
        private System.DateTime updateDateField;
        
        private int idField;
        
        private int buildIdField;
        
        private string resultSummaryNameField;
        
        private string detailField;
        
        private string statusField;
        
        private string typeField;
        
        private string descriptionField;
        
        private string emailAliasField;
        
        public System.DateTime CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        public System.DateTime UpdateDate {
            get {
                return this.updateDateField;
            }
            set {
                this.updateDateField = value;
            }
        }
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public int BuildId {
            get {
                return this.buildIdField;
            }
            set {
                this.buildIdField = value;
            }
        }
        
        public string ResultSummaryName {
            get {
                return this.resultSummaryNameField;
            }
            set {
                this.resultSummaryNameField = value;
            }
        }
        
        public string Detail {
            get {
                return this.detailField;
            }
            set {
                this.detailField = value;
            }
        }
        
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string EmailAlias {
            get {
                return this.emailAliasField;
            }
            set {
                this.emailAliasField = value;
            }
        }
    }
}

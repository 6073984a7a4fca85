namespace Microsoft.SqlServer.InternalTools.Aurel.Server.RoqIntakeWebservice {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ReleaseServiceSoap", Namespace="http://tempuri.org/")]
    public partial class ReleaseService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CreateReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateRelease1OperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitRelease1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateReleaseInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateReleaseInfo1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateReleaseFileInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateReleaseFileInfo1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOwnersOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOwners1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBulkOwnersOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateBulkOwners1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateApproversOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateApprovers1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateViewersOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateViewers1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAuthorizedDeliveryRecipientsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAuthorizedDeliveryRecipients1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateComplianceInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateComplianceInfo1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateNotificationRecipientsInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateNotificationRecipientsInfo1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePublisherDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePublisherData1OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback Update1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDetailsByReleaseStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleaseDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleaseDetails1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDetails1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeliveryTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNotificationEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublishersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDSPublishersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUIMatrixDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetROQOutDLLversionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchReleasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchReleases1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleaseStatusOnlyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleaseStatusOnly1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetStatus1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyReleaseStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyReleaseStatus1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyReleaseStatus2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyReleaseStatus3OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBulkReleaseStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBulkReleaseStatus1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetNotificationHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMSRTReleasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyReleaseStatusByOwnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyReleaseStatusByOwner1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyReleaseStatusByOwner2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyReleaseStatusByOwner3OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleasesbyStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleasesbyStatus1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleasesByContactRoleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleasesByContactRole1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleasesByExclusiveContactRoleOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleasesByExclusiveContactRole1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleaseByIncompleteActivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleaseByIncompleteActivity1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleaseByIncompleteActivity2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleaseByIncompleteActivity3OperationCompleted;
        
        private System.Threading.SendOrPostCallback SignoffOperationCompleted;
        
        private System.Threading.SendOrPostCallback Signoff1OperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelReleaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelRelease1OperationCompleted;
        
        private System.Threading.SendOrPostCallback FileCopyInitOperationCompleted;
        
        private System.Threading.SendOrPostCallback FileCopyInit1OperationCompleted;
        
        private System.Threading.SendOrPostCallback FileCopyEndOperationCompleted;
        
        private System.Threading.SendOrPostCallback FileCopyEnd1OperationCompleted;
        
        private System.Threading.SendOrPostCallback TakeFTMDeliveryOperationCompleted;
        
        private System.Threading.SendOrPostCallback TakeFTMDeliverybyFormatOperationCompleted;
        
        private System.Threading.SendOrPostCallback TakeFTMDelivery1OperationCompleted;
        
        private System.Threading.SendOrPostCallback TakeFTMDelivery2OperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadFile1OperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadFile1OperationCompleted;
        
        private System.Threading.SendOrPostCallback DoBulkSignOffOperationCompleted;
        
        private System.Threading.SendOrPostCallback TakeDeliveryOperationCompleted;
        
        private System.Threading.SendOrPostCallback TakeDelivery1OperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelDeliveryOperationCompleted;
        
        private System.Threading.SendOrPostCallback CancelDelivery1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeliveryStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeliveryStatus1OperationCompleted;
        
        private System.Threading.SendOrPostCallback PrioritizeTakeDeliveryOperationCompleted;
        
        private System.Threading.SendOrPostCallback PrioritizeTakeDelivery1OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTakeDeliveryComplianceQuestionnaireOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetToolsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReleaseDetailsBetweenDatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublisherForUserAliasOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAppConfigDetailsOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ReleaseService() {
            this.Url = Microsoft.SqlServer.InternalTools.Aurel.Server.Properties.Settings.Default.MonitoringService_RoqIntakeWebservice_ReleaseService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event CreateReleaseCompletedEventHandler CreateReleaseCompleted;
        
        /// <remarks/>
        public event CreateRelease1CompletedEventHandler CreateRelease1Completed;
        
        /// <remarks/>
        public event SubmitReleaseCompletedEventHandler SubmitReleaseCompleted;
        
        /// <remarks/>
        public event SubmitRelease1CompletedEventHandler SubmitRelease1Completed;
        
        /// <remarks/>
        public event UpdateReleaseInfoCompletedEventHandler UpdateReleaseInfoCompleted;
        
        /// <remarks/>
        public event UpdateReleaseInfo1CompletedEventHandler UpdateReleaseInfo1Completed;
        
        /// <remarks/>
        public event UpdateReleaseFileInfoCompletedEventHandler UpdateReleaseFileInfoCompleted;
        
        /// <remarks/>
        public event UpdateReleaseFileInfo1CompletedEventHandler UpdateReleaseFileInfo1Completed;
        
        /// <remarks/>
        public event UpdateOwnersCompletedEventHandler UpdateOwnersCompleted;
        
        /// <remarks/>
        public event UpdateOwners1CompletedEventHandler UpdateOwners1Completed;
        
        /// <remarks/>
        public event UpdateBulkOwnersCompletedEventHandler UpdateBulkOwnersCompleted;
        
        /// <remarks/>
        public event UpdateBulkOwners1CompletedEventHandler UpdateBulkOwners1Completed;
        
        /// <remarks/>
        public event UpdateApproversCompletedEventHandler UpdateApproversCompleted;
        
        /// <remarks/>
        public event UpdateApprovers1CompletedEventHandler UpdateApprovers1Completed;
    }
}

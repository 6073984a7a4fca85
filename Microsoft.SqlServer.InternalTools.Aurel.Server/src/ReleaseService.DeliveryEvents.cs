namespace Microsoft.SqlServer.InternalTools.Aurel.Server.RoqIntakeWebservice {
    
    
    public partial class ReleaseService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event SignoffCompletedEventHandler SignoffCompleted;
        
        /// <remarks/>
        public event Signoff1CompletedEventHandler Signoff1Completed;
        
        /// <remarks/>
        public event CancelReleaseCompletedEventHandler CancelReleaseCompleted;
        
        /// <remarks/>
        public event CancelRelease1CompletedEventHandler CancelRelease1Completed;
        
        /// <remarks/>
        public event FileCopyInitCompletedEventHandler FileCopyInitCompleted;
        
        /// <remarks/>
        public event FileCopyInit1CompletedEventHandler FileCopyInit1Completed;
        
        /// <remarks/>
        public event FileCopyEndCompletedEventHandler FileCopyEndCompleted;
        
        /// <remarks/>
        public event FileCopyEnd1CompletedEventHandler FileCopyEnd1Completed;
        
        /// <remarks/>
        public event TakeFTMDeliveryCompletedEventHandler TakeFTMDeliveryCompleted;
        
        /// <remarks/>
        public event TakeFTMDeliverybyFormatCompletedEventHandler TakeFTMDeliverybyFormatCompleted;
        
        /// <remarks/>
        public event TakeFTMDelivery1CompletedEventHandler TakeFTMDelivery1Completed;
        
        /// <remarks/>
        public event TakeFTMDelivery2CompletedEventHandler TakeFTMDelivery2Completed;
        
        /// <remarks/>
        public event UploadFileCompletedEventHandler UploadFileCompleted;
        
        /// <remarks/>
        public event UploadFile1CompletedEventHandler UploadFile1Completed;
        
        /// <remarks/>
        public event DownloadFileCompletedEventHandler DownloadFileCompleted;
        
        /// <remarks/>
        public event DownloadFile1CompletedEventHandler DownloadFile1Completed;
        
        /// <remarks/>
        public event DoBulkSignOffCompletedEventHandler DoBulkSignOffCompleted;
        
        /// <remarks/>
        public event TakeDeliveryCompletedEventHandler TakeDeliveryCompleted;
        
        /// <remarks/>
        public event TakeDelivery1CompletedEventHandler TakeDelivery1Completed;
        
        /// <remarks/>
        public event CancelDeliveryCompletedEventHandler CancelDeliveryCompleted;
        
        /// <remarks/>
        public event CancelDelivery1CompletedEventHandler CancelDelivery1Completed;
        
        /// <remarks/>
        public event GetDeliveryStatusCompletedEventHandler GetDeliveryStatusCompleted;
        
        /// <remarks/>
        public event GetDeliveryStatus1CompletedEventHandler GetDeliveryStatus1Completed;
        
        /// <remarks/>
        public event PrioritizeTakeDeliveryCompletedEventHandler PrioritizeTakeDeliveryCompleted;
        
        /// <remarks/>
        public event PrioritizeTakeDelivery1CompletedEventHandler PrioritizeTakeDelivery1Completed;
        
        /// <remarks/>
        public event GetTakeDeliveryComplianceQuestionnaireCompletedEventHandler GetTakeDeliveryComplianceQuestionnaireCompleted;
        
        /// <remarks/>
        public event GetToolsListCompletedEventHandler GetToolsListCompleted;
    }
}

namespace Microsoft.SqlServer.InternalTools.Aurel.Server.RoqIntakeWebservice {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    public partial class ReleaseService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event GetReleaseStatusOnly1CompletedEventHandler GetReleaseStatusOnly1Completed;
        
        /// <remarks/>
        public event GetStatusCompletedEventHandler GetStatusCompleted;
        
        /// <remarks/>
        public event GetStatus1CompletedEventHandler GetStatus1Completed;
        
        /// <remarks/>
        public event GetMyReleaseStatusCompletedEventHandler GetMyReleaseStatusCompleted;
        
        /// <remarks/>
        public event GetMyReleaseStatus1CompletedEventHandler GetMyReleaseStatus1Completed;
        
        /// <remarks/>
        public event GetMyReleaseStatus2CompletedEventHandler GetMyReleaseStatus2Completed;
        
        /// <remarks/>
        public event GetMyReleaseStatus3CompletedEventHandler GetMyReleaseStatus3Completed;
        
        /// <remarks/>
        public event GetBulkReleaseStatusCompletedEventHandler GetBulkReleaseStatusCompleted;
        
        /// <remarks/>
        public event GetBulkReleaseStatus1CompletedEventHandler GetBulkReleaseStatus1Completed;
        
        /// <remarks/>
        public event GetNotificationHistoryCompletedEventHandler GetNotificationHistoryCompleted;
        
        /// <remarks/>
        public event GetMSRTReleasesCompletedEventHandler GetMSRTReleasesCompleted;
        
        /// <remarks/>
        public event GetMyReleaseStatusByOwnerCompletedEventHandler GetMyReleaseStatusByOwnerCompleted;
        
        /// <remarks/>
        public event GetMyReleaseStatusByOwner1CompletedEventHandler GetMyReleaseStatusByOwner1Completed;
        
        /// <remarks/>
        public event GetMyReleaseStatusByOwner2CompletedEventHandler GetMyReleaseStatusByOwner2Completed;
        
        /// <remarks/>
        public event GetMyReleaseStatusByOwner3CompletedEventHandler GetMyReleaseStatusByOwner3Completed;
        
        /// <remarks/>
        public event GetReleasesbyStatusCompletedEventHandler GetReleasesbyStatusCompleted;
        
        /// <remarks/>
        public event GetReleasesbyStatus1CompletedEventHandler GetReleasesbyStatus1Completed;
        
        /// <remarks/>
        public event GetReleasesByContactRoleCompletedEventHandler GetReleasesByContactRoleCompleted;
        
        /// <remarks/>
        public event GetReleasesByContactRole1CompletedEventHandler GetReleasesByContactRole1Completed;
        
        /// <remarks/>
        public event GetReleasesByExclusiveContactRoleCompletedEventHandler GetReleasesByExclusiveContactRoleCompleted;
        
        /// <remarks/>
        public event GetReleasesByExclusiveContactRole1CompletedEventHandler GetReleasesByExclusiveContactRole1Completed;
        
        /// <remarks/>
        public event GetReleaseByIncompleteActivityCompletedEventHandler GetReleaseByIncompleteActivityCompleted;
        
        /// <remarks/>
        public event GetReleaseByIncompleteActivity1CompletedEventHandler GetReleaseByIncompleteActivity1Completed;
        
        /// <remarks/>
        public event GetReleaseByIncompleteActivity2CompletedEventHandler GetReleaseByIncompleteActivity2Completed;
        
        /// <remarks/>
        public event GetReleaseByIncompleteActivity3CompletedEventHandler GetReleaseByIncompleteActivity3Completed;
    }
}

// The rest of ReleaseService: the handler fields behind the events of ReleaseService.EventAccessors.cs, the check that
// the constructor and the Url setter make, and the completed-event delegates that the events name (no web
// method of this proxy is in the code, so each delegate takes the plain AsyncCompletedEventArgs).
namespace Microsoft.SqlServer.InternalTools.Aurel.Server.RoqIntakeWebservice {
    
    
    public partial class ReleaseService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Holds the combined UpdateViewersCompleted handlers. It starts null, stays null until the
        /// first add, and goes back to null when the last handler is removed. Every reader must
        /// check for null before invoking it.
        /// </summary>
        private UpdateViewersCompletedEventHandler UpdateViewersCompletedField;
        
        /// <summary>
        /// Kept apart from UpdateViewersCompletedField. The two lists share no entries, even when
        /// callers subscribe the same method to both events.
        /// </summary>
        private UpdateViewers1CompletedEventHandler UpdateViewers1CompletedField;
        
        private UpdateAuthorizedDeliveryRecipientsCompletedEventHandler UpdateAuthorizedDeliveryRecipientsCompletedField;
        
        private UpdateAuthorizedDeliveryRecipients1CompletedEventHandler UpdateAuthorizedDeliveryRecipients1CompletedField;
        
        /// <summary>
        /// The event accessors replace this field as a whole on each add or remove. The delegate
        /// object it points to is never modified, because delegates are immutable.
        /// </summary>
        private UpdateComplianceInfoCompletedEventHandler UpdateComplianceInfoCompletedField;
        
        private UpdateComplianceInfo1CompletedEventHandler UpdateComplianceInfo1CompletedField;
        
        private UpdateNotificationRecipientsInfoCompletedEventHandler UpdateNotificationRecipientsInfoCompletedField;
        
        private UpdateNotificationRecipientsInfo1CompletedEventHandler UpdateNotificationRecipientsInfo1CompletedField;
        
        private UpdatePublisherDataCompletedEventHandler UpdatePublisherDataCompletedField;
        
        private UpdatePublisherData1CompletedEventHandler UpdatePublisherData1CompletedField;
        
        /// <summary>
        /// The field type must equal the delegate type used in the cast inside the matching
        /// accessor. A mismatch stops the partial class from compiling, because the cast result is
        /// assigned back to this field.
        /// </summary>
        private UpdateCompletedEventHandler UpdateCompletedField;
        
        private Update1CompletedEventHandler Update1CompletedField;
        
        /// <summary>
        /// This is the only field for GetFileDetailsByReleaseStatusCompleted; no numbered
        /// counterpart exists among the events.
        /// </summary>
        private GetFileDetailsByReleaseStatusCompletedEventHandler GetFileDetailsByReleaseStatusCompletedField;
        
        private GetReleaseDetailsCompletedEventHandler GetReleaseDetailsCompletedField;
        
        private GetReleaseDetails1CompletedEventHandler GetReleaseDetails1CompletedField;
        
        private GetFileDetailsCompletedEventHandler GetFileDetailsCompletedField;
        
        private GetFileDetails1CompletedEventHandler GetFileDetails1CompletedField;
        
        private GetDeliveryTypeCompletedEventHandler GetDeliveryTypeCompletedField;
        
        private GetNotificationEventsCompletedEventHandler GetNotificationEventsCompletedField;
        
        /// <summary>
        /// These fields are private, so code outside ReleaseService can reach them only through the
        /// event's add and remove. Such code cannot read, clear or invoke a list directly.
        /// </summary>
        private GetPublishersCompletedEventHandler GetPublishersCompletedField;
        
        private GetDSPublishersCompletedEventHandler GetDSPublishersCompletedField;
        
        private GetUIMatrixDataCompletedEventHandler GetUIMatrixDataCompletedField;
        
        private GetROQOutDLLversionCompletedEventHandler GetROQOutDLLversionCompletedField;
        
        private SearchReleasesCompletedEventHandler SearchReleasesCompletedField;
        
        private SearchReleases1CompletedEventHandler SearchReleases1CompletedField;
        
        /// <summary>
        /// Last handler field. Like the others, it is reset only by removing every handler, since
        /// no shown code assigns it any other way.
        /// </summary>
        private GetReleaseStatusOnlyCompletedEventHandler GetReleaseStatusOnlyCompletedField;
        
        private bool IsLocalFileSystemWebService(string url) {
            // Null and empty strings are rejected before parsing. new Uri would throw
            // ArgumentNullException for null and UriFormatException for an empty string.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // Any other string that is not an absolute URI, such as a relative path, makes this
            // constructor throw UriFormatException. This method does not catch it, so the
            // exception reaches the caller.
            System.Uri wsUri = new System.Uri(url);
            // Port is -1 for schemes without a default port, such as file, so those always fall
            // through to false. The test is inclusive: 1024 passes and 1023 fails.
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Every completion delegate here shares the signature (object sender, AsyncCompletedEventArgs
    /// e). A handler reads e.Error for a failure, e.Cancelled for a cancellation and e.UserState
    /// for the state object supplied with the call.
    /// </summary>
    public delegate void UpdateViewersCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// UpdateViewers1CompletedEventHandler has the same parameters as its unnumbered twin, but C#
    /// gives no conversion between distinct delegate types. A method group converts to either type,
    /// while a variable of one type must be wrapped in a new delegate before it can be used as the
    /// other.
    /// </summary>
    public delegate void UpdateViewers1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateAuthorizedDeliveryRecipientsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateAuthorizedDeliveryRecipients1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateComplianceInfoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateComplianceInfo1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateNotificationRecipientsInfoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateNotificationRecipientsInfo1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdatePublisherDataCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdatePublisherData1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// UpdateCompletedEventHandler and Update1CompletedEventHandler are the types the Update pair
    /// of events and their fields use, one type per event.
    /// </summary>
    public delegate void UpdateCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void Update1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// GetFileDetailsByReleaseStatusCompletedEventHandler has no numbered variant, matching its
    /// single event and field.
    /// </summary>
    public delegate void GetFileDetailsByReleaseStatusCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleaseDetailsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleaseDetails1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetFileDetailsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetFileDetails1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetDeliveryTypeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetNotificationEventsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetPublishersCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetDSPublishersCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetUIMatrixDataCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetROQOutDLLversionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void SearchReleasesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void SearchReleases1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleaseStatusOnlyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// GetReleaseStatusOnly1 and the delegates after it follow the same pattern, one distinct type
    /// per name, all with the same signature. Adding an event for any of them needs a field of that
    /// exact type and accessors that cast to it.
    /// </summary>
    public delegate void GetReleaseStatusOnly1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetStatusCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetStatus1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// GetMyReleaseStatus and its variants 1 to 3 are four unrelated types. A handler method meant
    /// for all of them needs one delegate instance of each type.
    /// </summary>
    public delegate void GetMyReleaseStatusCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetMyReleaseStatus1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetMyReleaseStatus2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetMyReleaseStatus3CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetBulkReleaseStatusCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetBulkReleaseStatus1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// A handler that calls e.RaiseExceptionIfNecessary() gets an exception when the operation
    /// failed or was cancelled, and the call returns normally otherwise. This lets one check
    /// replace separate tests of Error and Cancelled.
    /// </summary>
    public delegate void GetNotificationHistoryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetMSRTReleasesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetMyReleaseStatusByOwnerCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetMyReleaseStatusByOwner1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetMyReleaseStatusByOwner2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetMyReleaseStatusByOwner3CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleasesbyStatusCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleasesbyStatus1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleasesByContactRoleCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleasesByContactRole1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleasesByExclusiveContactRoleCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleasesByExclusiveContactRole1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleaseByIncompleteActivityCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleaseByIncompleteActivity1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleaseByIncompleteActivity2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetReleaseByIncompleteActivity3CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// sender is typed object, so a handler must cast it to reach the object that raised the event.
    /// The delegate type itself does not fix which object that is.
    /// </summary>
    public delegate void SignoffCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void Signoff1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void CancelReleaseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void CancelRelease1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void FileCopyInitCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void FileCopyInit1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void FileCopyEndCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void FileCopyEnd1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void TakeFTMDeliveryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// TakeFTMDeliverybyFormatCompletedEventHandler is its own type like the rest. Its place
    /// between TakeFTMDelivery and TakeFTMDelivery1 has no effect on which type any event uses.
    /// </summary>
    public delegate void TakeFTMDeliverybyFormatCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void TakeFTMDelivery1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void TakeFTMDelivery2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UploadFileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UploadFile1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void DownloadFileCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void DownloadFile1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// DoBulkSignOffCompletedEventHandler has no numbered twin, unlike most names around it.
    /// </summary>
    public delegate void DoBulkSignOffCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void TakeDeliveryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void TakeDelivery1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void CancelDeliveryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void CancelDelivery1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetDeliveryStatusCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetDeliveryStatus1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void PrioritizeTakeDeliveryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void PrioritizeTakeDelivery1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void GetTakeDeliveryComplianceQuestionnaireCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// GetToolsListCompletedEventHandler, like
    /// GetTakeDeliveryComplianceQuestionnaireCompletedEventHandler above it, is declared once with
    /// no numbered variant.
    /// </summary>
    public delegate void GetToolsListCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void CreateReleaseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void CreateRelease1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void SubmitReleaseCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void SubmitRelease1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateReleaseInfoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateReleaseInfo1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateReleaseFileInfoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateReleaseFileInfo1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateOwnersCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateOwners1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateBulkOwnersCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateBulkOwners1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public delegate void UpdateApproversCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <summary>
    /// These delegate types are public and declared at namespace level, so code outside
    /// ReleaseService can name them, for example to declare a handler variable of the exact type
    /// before subscribing it.
    /// </summary>
    public delegate void UpdateApprovers1CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}

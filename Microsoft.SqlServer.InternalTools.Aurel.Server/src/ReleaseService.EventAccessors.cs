namespace Microsoft.SqlServer.InternalTools.Aurel.Server.RoqIntakeWebservice {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    public partial class ReleaseService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Delegates are immutable, so each event keeps its handlers in its own delegate field and
        /// replaces that field on every add or remove. These accessors only change the handler list
        /// and never invoke a handler.
        /// </summary>
        public event UpdateViewersCompletedEventHandler UpdateViewersCompleted {
            add {
                // Combine adds the new handler at the end, so handlers run in the order they were
                // subscribed. The first add onto a null field returns the handler itself, and
                // adding null leaves the list unchanged. The cast is required because Combine
                // returns the base Delegate type.
                this.p = ((UpdateViewersCompletedEventHandler)(System.Delegate.Combine(this.p, value)));
            }
            remove {
                // Remove drops only the last matching entry, so a handler added twice must be
                // removed twice. Removing a handler that was never added leaves the list
                // unchanged, and removing the last remaining handler sets the field back to null.
                this.p = ((UpdateViewersCompletedEventHandler)(System.Delegate.Remove(this.p, value)));
            }
        }
        
        /// <summary>
        /// This event has its own field, separate from UpdateViewersCompleted. A handler added to
        /// either one is not in the other's list, so a caller that uses both overloads must
        /// subscribe to both events.
        /// </summary>
        public event UpdateViewers1CompletedEventHandler UpdateViewers1Completed {
            add {
                this.q = ((UpdateViewers1CompletedEventHandler)(System.Delegate.Combine(this.q, value)));
            }
            remove {
                this.q = ((UpdateViewers1CompletedEventHandler)(System.Delegate.Remove(this.q, value)));
            }
        }
        
        public event UpdateAuthorizedDeliveryRecipientsCompletedEventHandler UpdateAuthorizedDeliveryRecipientsCompleted {
            add {
                this.r = ((UpdateAuthorizedDeliveryRecipientsCompletedEventHandler)(System.Delegate.Combine(this.r, value)));
            }
            remove {
                this.r = ((UpdateAuthorizedDeliveryRecipientsCompletedEventHandler)(System.Delegate.Remove(this.r, value)));
            }
        }
        
        /// <summary>
        /// As with the viewers events, this event and UpdateAuthorizedDeliveryRecipientsCompleted
        /// each keep their own field. Subscribing to one does not subscribe to the other.
        /// </summary>
        public event UpdateAuthorizedDeliveryRecipients1CompletedEventHandler UpdateAuthorizedDeliveryRecipients1Completed {
            add {
                this.s = ((UpdateAuthorizedDeliveryRecipients1CompletedEventHandler)(System.Delegate.Combine(this.s, value)));
            }
            remove {
                this.s = ((UpdateAuthorizedDeliveryRecipients1CompletedEventHandler)(System.Delegate.Remove(this.s, value)));
            }
        }
        
        public event UpdateComplianceInfoCompletedEventHandler UpdateComplianceInfoCompleted {
            add {
                this.t = ((UpdateComplianceInfoCompletedEventHandler)(System.Delegate.Combine(this.t, value)));
            }
            remove {
                this.t = ((UpdateComplianceInfoCompletedEventHandler)(System.Delegate.Remove(this.t, value)));
            }
        }
        
        public event UpdateComplianceInfo1CompletedEventHandler UpdateComplianceInfo1Completed {
            add {
                this.u = ((UpdateComplianceInfo1CompletedEventHandler)(System.Delegate.Combine(this.u, value)));
            }
            remove {
                this.u = ((UpdateComplianceInfo1CompletedEventHandler)(System.Delegate.Remove(this.u, value)));
            }
        }
        
        public event UpdateNotificationRecipientsInfoCompletedEventHandler UpdateNotificationRecipientsInfoCompleted {
            add {
                this.v = ((UpdateNotificationRecipientsInfoCompletedEventHandler)(System.Delegate.Combine(this.v, value)));
            }
            remove {
                this.v = ((UpdateNotificationRecipientsInfoCompletedEventHandler)(System.Delegate.Remove(this.v, value)));
            }
        }
        
        public event UpdateNotificationRecipientsInfo1CompletedEventHandler UpdateNotificationRecipientsInfo1Completed {
            add {
                this.w = ((UpdateNotificationRecipientsInfo1CompletedEventHandler)(System.Delegate.Combine(this.w, value)));
            }
            remove {
                this.w = ((UpdateNotificationRecipientsInfo1CompletedEventHandler)(System.Delegate.Remove(this.w, value)));
            }
        }
        
        public event UpdatePublisherDataCompletedEventHandler UpdatePublisherDataCompleted {
            add {
                this.x = ((UpdatePublisherDataCompletedEventHandler)(System.Delegate.Combine(this.x, value)));
            }
            remove {
                this.x = ((UpdatePublisherDataCompletedEventHandler)(System.Delegate.Remove(this.x, value)));
            }
        }
        
        public event UpdatePublisherData1CompletedEventHandler UpdatePublisherData1Completed {
            add {
                this.y = ((UpdatePublisherData1CompletedEventHandler)(System.Delegate.Combine(this.y, value)));
            }
            remove {
                this.y = ((UpdatePublisherData1CompletedEventHandler)(System.Delegate.Remove(this.y, value)));
            }
        }
        
        /// <summary>
        /// Update and Update1 follow the same rule: two events with two separate fields. A handler
        /// removed from one stays attached to the other.
        /// </summary>
        public event UpdateCompletedEventHandler UpdateCompleted {
            add {
                this.z = ((UpdateCompletedEventHandler)(System.Delegate.Combine(this.z, value)));
            }
            remove {
                this.z = ((UpdateCompletedEventHandler)(System.Delegate.Remove(this.z, value)));
            }
        }
        
        public event Update1CompletedEventHandler Update1Completed {
            add {
                this.aa = ((Update1CompletedEventHandler)(System.Delegate.Combine(this.aa, value)));
            }
            remove {
                this.aa = ((Update1CompletedEventHandler)(System.Delegate.Remove(this.aa, value)));
            }
        }
        
        /// <summary>
        /// This event has no numbered twin, so its single field holds every subscriber for this
        /// call.
        /// </summary>
        public event GetFileDetailsByReleaseStatusCompletedEventHandler GetFileDetailsByReleaseStatusCompleted {
            add {
                this.ab = ((GetFileDetailsByReleaseStatusCompletedEventHandler)(System.Delegate.Combine(this.ab, value)));
            }
            remove {
                this.ab = ((GetFileDetailsByReleaseStatusCompletedEventHandler)(System.Delegate.Remove(this.ab, value)));
            }
        }
        
        public event GetReleaseDetailsCompletedEventHandler GetReleaseDetailsCompleted {
            add {
                this.ac = ((GetReleaseDetailsCompletedEventHandler)(System.Delegate.Combine(this.ac, value)));
            }
            remove {
                this.ac = ((GetReleaseDetailsCompletedEventHandler)(System.Delegate.Remove(this.ac, value)));
            }
        }
        
        public event GetReleaseDetails1CompletedEventHandler GetReleaseDetails1Completed {
            add {
                this.ad = ((GetReleaseDetails1CompletedEventHandler)(System.Delegate.Combine(this.ad, value)));
            }
            remove {
                this.ad = ((GetReleaseDetails1CompletedEventHandler)(System.Delegate.Remove(this.ad, value)));
            }
        }
        
        public event GetFileDetailsCompletedEventHandler GetFileDetailsCompleted {
            add {
                this.ae = ((GetFileDetailsCompletedEventHandler)(System.Delegate.Combine(this.ae, value)));
            }
            remove {
                this.ae = ((GetFileDetailsCompletedEventHandler)(System.Delegate.Remove(this.ae, value)));
            }
        }
        
        public event GetFileDetails1CompletedEventHandler GetFileDetails1Completed {
            add {
                this.af = ((GetFileDetails1CompletedEventHandler)(System.Delegate.Combine(this.af, value)));
            }
            remove {
                this.af = ((GetFileDetails1CompletedEventHandler)(System.Delegate.Remove(this.af, value)));
            }
        }
        
        public event GetDeliveryTypeCompletedEventHandler GetDeliveryTypeCompleted {
            add {
                this.ag = ((GetDeliveryTypeCompletedEventHandler)(System.Delegate.Combine(this.ag, value)));
            }
            remove {
                this.ag = ((GetDeliveryTypeCompletedEventHandler)(System.Delegate.Remove(this.ag, value)));
            }
        }
        
        public event GetNotificationEventsCompletedEventHandler GetNotificationEventsCompleted {
            add {
                this.ah = ((GetNotificationEventsCompletedEventHandler)(System.Delegate.Combine(this.ah, value)));
            }
            remove {
                this.ah = ((GetNotificationEventsCompletedEventHandler)(System.Delegate.Remove(this.ah, value)));
            }
        }
        
        public event GetPublishersCompletedEventHandler GetPublishersCompleted {
            add {
                this.ai = ((GetPublishersCompletedEventHandler)(System.Delegate.Combine(this.ai, value)));
            }
            remove {
                this.ai = ((GetPublishersCompletedEventHandler)(System.Delegate.Remove(this.ai, value)));
            }
        }
        
        public event GetDSPublishersCompletedEventHandler GetDSPublishersCompleted {
            add {
                this.aj = ((GetDSPublishersCompletedEventHandler)(System.Delegate.Combine(this.aj, value)));
            }
            remove {
                this.aj = ((GetDSPublishersCompletedEventHandler)(System.Delegate.Remove(this.aj, value)));
            }
        }
        
        public event GetUIMatrixDataCompletedEventHandler GetUIMatrixDataCompleted {
            add {
                this.ak = ((GetUIMatrixDataCompletedEventHandler)(System.Delegate.Combine(this.ak, value)));
            }
            remove {
                this.ak = ((GetUIMatrixDataCompletedEventHandler)(System.Delegate.Remove(this.ak, value)));
            }
        }
        
        public event GetROQOutDLLversionCompletedEventHandler GetROQOutDLLversionCompleted {
            add {
                this.al = ((GetROQOutDLLversionCompletedEventHandler)(System.Delegate.Combine(this.al, value)));
            }
            remove {
                this.al = ((GetROQOutDLLversionCompletedEventHandler)(System.Delegate.Remove(this.al, value)));
            }
        }
        
        public event SearchReleasesCompletedEventHandler SearchReleasesCompleted {
            add {
                this.am = ((SearchReleasesCompletedEventHandler)(System.Delegate.Combine(this.am, value)));
            }
            remove {
                this.am = ((SearchReleasesCompletedEventHandler)(System.Delegate.Remove(this.am, value)));
            }
        }
        
        /// <summary>
        /// Like the other numbered events, this one has its own field, kept apart from
        /// SearchReleasesCompleted. Add the handler to each search event the caller waits on.
        /// </summary>
        public event SearchReleases1CompletedEventHandler SearchReleases1Completed {
            add {
                this.an = ((SearchReleases1CompletedEventHandler)(System.Delegate.Combine(this.an, value)));
            }
            remove {
                this.an = ((SearchReleases1CompletedEventHandler)(System.Delegate.Remove(this.an, value)));
            }
        }
        
        public event GetReleaseStatusOnlyCompletedEventHandler GetReleaseStatusOnlyCompleted {
            add {
                this.ao = ((GetReleaseStatusOnlyCompletedEventHandler)(System.Delegate.Combine(this.ao, value)));
            }
            remove {
                this.ao = ((GetReleaseStatusOnlyCompletedEventHandler)(System.Delegate.Remove(this.ao, value)));
            }
        }
    }
}

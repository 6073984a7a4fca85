/*
 * Gives ReleaseService a set of completion events, each backed by a private handler field of the
 * matching delegate type declared in the other part of this partial class. Every add accessor
 * merges the incoming handler into that field with Delegate.Combine, and every remove accessor
 * takes it out with Delegate.Remove, storing the new list back into the same field. The accessors
 * only keep subscriber lists up to date. Code that later reads a field sees the list as it stood
 * at that moment. Most events come in pairs, such as GetFileDetails and GetFileDetails1, and each
 * event of a pair has its own field.
 */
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
            // The assignment reads the field, builds a new combined delegate and writes that new
            // reference back in one store. Code that copied the field before this add keeps
            // invoking its copy, which lacks the new handler, and only later reads see it.
            add {
                // Combine adds the new handler at the end, so handlers run in the order they were
                // subscribed. The first add onto a null field returns the handler itself, and
                // adding null leaves the list unchanged. The cast is required because Combine
                // returns the base Delegate type.
                this.UpdateViewersCompletedField = ((UpdateViewersCompletedEventHandler)(System.Delegate.Combine(this.UpdateViewersCompletedField, value)));
            }
            remove {
                // Remove drops only the last matching entry, so a handler added twice must be
                // removed twice. Removing a handler that was never added leaves the list
                // unchanged, and removing the last remaining handler sets the field back to null.
                this.UpdateViewersCompletedField = ((UpdateViewersCompletedEventHandler)(System.Delegate.Remove(this.UpdateViewersCompletedField, value)));
            }
        }
        
        /// <summary>
        /// This event has its own field, separate from UpdateViewersCompleted. A handler added to
        /// either one is not in the other's list, so a caller that uses both overloads must
        /// subscribe to both events.
        /// </summary>
        public event UpdateViewers1CompletedEventHandler UpdateViewers1Completed {
            add {
                // Combine also accepts a multicast value and appends its whole list. If the field
                // holds [A] and value is A+B, the result is [A, A, B]. Duplicates are kept, so A
                // then runs twice on every raise of this event.
                this.UpdateViewers1CompletedField = ((UpdateViewers1CompletedEventHandler)(System.Delegate.Combine(this.UpdateViewers1CompletedField, value)));
            }
            remove {
                // Remove looks for the whole invocation list of value as one contiguous run,
                // searching from the end. With the field at [A, B, C], removing B+C leaves [A].
                // Removing A+C matches no run and leaves all three handlers in place.
                this.UpdateViewers1CompletedField = ((UpdateViewers1CompletedEventHandler)(System.Delegate.Remove(this.UpdateViewers1CompletedField, value)));
            }
        }
        
        /// <summary>
        /// The cast names the same delegate type as the field. Delegate.Combine throws
        /// ArgumentException when its two non-null arguments differ in type, and here both are
        /// UpdateAuthorizedDeliveryRecipientsCompletedEventHandler, so that condition is always
        /// met.
        /// </summary>
        public event UpdateAuthorizedDeliveryRecipientsCompletedEventHandler UpdateAuthorizedDeliveryRecipientsCompleted {
            add {
                this.UpdateAuthorizedDeliveryRecipientsCompletedField = ((UpdateAuthorizedDeliveryRecipientsCompletedEventHandler)(System.Delegate.Combine(this.UpdateAuthorizedDeliveryRecipientsCompletedField, value)));
            }
            remove {
                // Remove matches on target object and method. The handler passed here must
                // therefore be the same method on the same instance as the one added. A lambda
                // written afresh at the remove site is a different delegate and leaves the
                // original subscription in place.
                this.UpdateAuthorizedDeliveryRecipientsCompletedField = ((UpdateAuthorizedDeliveryRecipientsCompletedEventHandler)(System.Delegate.Remove(this.UpdateAuthorizedDeliveryRecipientsCompletedField, value)));
            }
        }
        
        /// <summary>
        /// As with the viewers events, this event and UpdateAuthorizedDeliveryRecipientsCompleted
        /// each keep their own field. Subscribing to one does not subscribe to the other.
        /// </summary>
        public event UpdateAuthorizedDeliveryRecipients1CompletedEventHandler UpdateAuthorizedDeliveryRecipients1Completed {
            // When a handler wraps an instance method, it holds a reference to its target object.
            // That object stays reachable through this field until the handler is removed or the
            // ReleaseService instance itself is no longer referenced.
            add {
                this.UpdateAuthorizedDeliveryRecipients1CompletedField = ((UpdateAuthorizedDeliveryRecipients1CompletedEventHandler)(System.Delegate.Combine(this.UpdateAuthorizedDeliveryRecipients1CompletedField, value)));
            }
            remove {
                this.UpdateAuthorizedDeliveryRecipients1CompletedField = ((UpdateAuthorizedDeliveryRecipients1CompletedEventHandler)(System.Delegate.Remove(this.UpdateAuthorizedDeliveryRecipients1CompletedField, value)));
            }
        }
        
        /// <summary>
        /// Add and remove must name the same field, and the cast must name that field's type. When
        /// a block like this is copied to make a new event, all three names have to change
        /// together. If add wrote one field and remove another, a removed handler would stay
        /// attached.
        /// </summary>
        public event UpdateComplianceInfoCompletedEventHandler UpdateComplianceInfoCompleted {
            add {
                this.UpdateComplianceInfoCompletedField = ((UpdateComplianceInfoCompletedEventHandler)(System.Delegate.Combine(this.UpdateComplianceInfoCompletedField, value)));
            }
            remove {
                // Traced: add A, add B, add A gives [A, B, A]. One remove of A gives [A, B] and a
                // second gives [B]. A remove of B then leaves null, which is the same state as
                // before any subscription.
                this.UpdateComplianceInfoCompletedField = ((UpdateComplianceInfoCompletedEventHandler)(System.Delegate.Remove(this.UpdateComplianceInfoCompletedField, value)));
            }
        }
        
        public event UpdateComplianceInfo1CompletedEventHandler UpdateComplianceInfo1Completed {
            add {
                this.UpdateComplianceInfo1CompletedField = ((UpdateComplianceInfo1CompletedEventHandler)(System.Delegate.Combine(this.UpdateComplianceInfo1CompletedField, value)));
            }
            remove {
                this.UpdateComplianceInfo1CompletedField = ((UpdateComplianceInfo1CompletedEventHandler)(System.Delegate.Remove(this.UpdateComplianceInfo1CompletedField, value)));
            }
        }
        
        /// <summary>
        /// Until the first add, this field is null, exactly as declared. Any code that invokes
        /// UpdateNotificationRecipientsInfoCompletedField has to test for null, or copy the field
        /// to a local and test that, before calling it.
        /// </summary>
        public event UpdateNotificationRecipientsInfoCompletedEventHandler UpdateNotificationRecipientsInfoCompleted {
            add {
                this.UpdateNotificationRecipientsInfoCompletedField = ((UpdateNotificationRecipientsInfoCompletedEventHandler)(System.Delegate.Combine(this.UpdateNotificationRecipientsInfoCompletedField, value)));
            }
            remove {
                this.UpdateNotificationRecipientsInfoCompletedField = ((UpdateNotificationRecipientsInfoCompletedEventHandler)(System.Delegate.Remove(this.UpdateNotificationRecipientsInfoCompletedField, value)));
            }
        }
        
        public event UpdateNotificationRecipientsInfo1CompletedEventHandler UpdateNotificationRecipientsInfo1Completed {
            add {
                this.UpdateNotificationRecipientsInfo1CompletedField = ((UpdateNotificationRecipientsInfo1CompletedEventHandler)(System.Delegate.Combine(this.UpdateNotificationRecipientsInfo1CompletedField, value)));
            }
            remove {
                this.UpdateNotificationRecipientsInfo1CompletedField = ((UpdateNotificationRecipientsInfo1CompletedEventHandler)(System.Delegate.Remove(this.UpdateNotificationRecipientsInfo1CompletedField, value)));
            }
        }
        
        /// <summary>
        /// Delegates are never changed in place, so an invocation already running over the old list
        /// finishes with the handlers it started with. This holds even if one of those handlers
        /// unsubscribes itself during the call, and the change shows only on the next raise.
        /// </summary>
        public event UpdatePublisherDataCompletedEventHandler UpdatePublisherDataCompleted {
            add {
                this.UpdatePublisherDataCompletedField = ((UpdatePublisherDataCompletedEventHandler)(System.Delegate.Combine(this.UpdatePublisherDataCompletedField, value)));
            }
            remove {
                this.UpdatePublisherDataCompletedField = ((UpdatePublisherDataCompletedEventHandler)(System.Delegate.Remove(this.UpdatePublisherDataCompletedField, value)));
            }
        }
        
        public event UpdatePublisherData1CompletedEventHandler UpdatePublisherData1Completed {
            add {
                this.UpdatePublisherData1CompletedField = ((UpdatePublisherData1CompletedEventHandler)(System.Delegate.Combine(this.UpdatePublisherData1CompletedField, value)));
            }
            remove {
                this.UpdatePublisherData1CompletedField = ((UpdatePublisherData1CompletedEventHandler)(System.Delegate.Remove(this.UpdatePublisherData1CompletedField, value)));
            }
        }
        
        /// <summary>
        /// Update and Update1 follow the same rule: two events with two separate fields. A handler
        /// removed from one stays attached to the other.
        /// </summary>
        public event UpdateCompletedEventHandler UpdateCompleted {
            add {
                this.UpdateCompletedField = ((UpdateCompletedEventHandler)(System.Delegate.Combine(this.UpdateCompletedField, value)));
            }
            remove {
                this.UpdateCompletedField = ((UpdateCompletedEventHandler)(System.Delegate.Remove(this.UpdateCompletedField, value)));
            }
        }
        
        /// <summary>
        /// Update1CompletedEventHandler is a different type from UpdateCompletedEventHandler even
        /// though both take the same parameters. A delegate instance built for one cannot be added
        /// to the other event without first wrapping it in the other type.
        /// </summary>
        public event Update1CompletedEventHandler Update1Completed {
            add {
                this.Update1CompletedField = ((Update1CompletedEventHandler)(System.Delegate.Combine(this.Update1CompletedField, value)));
            }
            remove {
                this.Update1CompletedField = ((Update1CompletedEventHandler)(System.Delegate.Remove(this.Update1CompletedField, value)));
            }
        }
        
        /// <summary>
        /// This event has no numbered twin, so its single field holds every subscriber for this
        /// call.
        /// </summary>
        public event GetFileDetailsByReleaseStatusCompletedEventHandler GetFileDetailsByReleaseStatusCompleted {
            add {
                this.GetFileDetailsByReleaseStatusCompletedField = ((GetFileDetailsByReleaseStatusCompletedEventHandler)(System.Delegate.Combine(this.GetFileDetailsByReleaseStatusCompletedField, value)));
            }
            remove {
                this.GetFileDetailsByReleaseStatusCompletedField = ((GetFileDetailsByReleaseStatusCompletedEventHandler)(System.Delegate.Remove(this.GetFileDetailsByReleaseStatusCompletedField, value)));
            }
        }
        
        /// <summary>
        /// GetReleaseDetailsCompleted keeps its handlers in GetReleaseDetailsCompletedField only.
        /// Subscribing the same method here and to GetReleaseDetails1Completed takes two adds, and
        /// it also takes two removes to detach it completely.
        /// </summary>
        public event GetReleaseDetailsCompletedEventHandler GetReleaseDetailsCompleted {
            add {
                this.GetReleaseDetailsCompletedField = ((GetReleaseDetailsCompletedEventHandler)(System.Delegate.Combine(this.GetReleaseDetailsCompletedField, value)));
            }
            remove {
                this.GetReleaseDetailsCompletedField = ((GetReleaseDetailsCompletedEventHandler)(System.Delegate.Remove(this.GetReleaseDetailsCompletedField, value)));
            }
        }
        
        public event GetReleaseDetails1CompletedEventHandler GetReleaseDetails1Completed {
            add {
                this.GetReleaseDetails1CompletedField = ((GetReleaseDetails1CompletedEventHandler)(System.Delegate.Combine(this.GetReleaseDetails1CompletedField, value)));
            }
            remove {
                this.GetReleaseDetails1CompletedField = ((GetReleaseDetails1CompletedEventHandler)(System.Delegate.Remove(this.GetReleaseDetails1CompletedField, value)));
            }
        }
        
        /// <summary>
        /// Handlers in one field run in list order. With [A, B], B runs after A for the same raise.
        /// If A throws, the exception leaves the multicast invocation and B is not called at all.
        /// </summary>
        public event GetFileDetailsCompletedEventHandler GetFileDetailsCompleted {
            add {
                this.GetFileDetailsCompletedField = ((GetFileDetailsCompletedEventHandler)(System.Delegate.Combine(this.GetFileDetailsCompletedField, value)));
            }
            remove {
                this.GetFileDetailsCompletedField = ((GetFileDetailsCompletedEventHandler)(System.Delegate.Remove(this.GetFileDetailsCompletedField, value)));
            }
        }
        
        public event GetFileDetails1CompletedEventHandler GetFileDetails1Completed {
            add {
                this.GetFileDetails1CompletedField = ((GetFileDetails1CompletedEventHandler)(System.Delegate.Combine(this.GetFileDetails1CompletedField, value)));
            }
            remove {
                this.GetFileDetails1CompletedField = ((GetFileDetails1CompletedEventHandler)(System.Delegate.Remove(this.GetFileDetails1CompletedField, value)));
            }
        }
        
        /// <summary>
        /// GetDeliveryTypeCompleted has a single field and no numbered twin, so every subscriber
        /// for it lives in this one list.
        /// </summary>
        public event GetDeliveryTypeCompletedEventHandler GetDeliveryTypeCompleted {
            add {
                this.GetDeliveryTypeCompletedField = ((GetDeliveryTypeCompletedEventHandler)(System.Delegate.Combine(this.GetDeliveryTypeCompletedField, value)));
            }
            remove {
                this.GetDeliveryTypeCompletedField = ((GetDeliveryTypeCompletedEventHandler)(System.Delegate.Remove(this.GetDeliveryTypeCompletedField, value)));
            }
        }
        
        public event GetNotificationEventsCompletedEventHandler GetNotificationEventsCompleted {
            add {
                this.GetNotificationEventsCompletedField = ((GetNotificationEventsCompletedEventHandler)(System.Delegate.Combine(this.GetNotificationEventsCompletedField, value)));
            }
            remove {
                this.GetNotificationEventsCompletedField = ((GetNotificationEventsCompletedEventHandler)(System.Delegate.Remove(this.GetNotificationEventsCompletedField, value)));
            }
        }
        
        /// <summary>
        /// GetPublishersCompleted and GetDSPublishersCompleted look alike but use unrelated
        /// delegate types and separate fields. A handler on one is never called through the other.
        /// </summary>
        public event GetPublishersCompletedEventHandler GetPublishersCompleted {
            add {
                this.GetPublishersCompletedField = ((GetPublishersCompletedEventHandler)(System.Delegate.Combine(this.GetPublishersCompletedField, value)));
            }
            remove {
                this.GetPublishersCompletedField = ((GetPublishersCompletedEventHandler)(System.Delegate.Remove(this.GetPublishersCompletedField, value)));
            }
        }
        
        public event GetDSPublishersCompletedEventHandler GetDSPublishersCompleted {
            add {
                this.GetDSPublishersCompletedField = ((GetDSPublishersCompletedEventHandler)(System.Delegate.Combine(this.GetDSPublishersCompletedField, value)));
            }
            remove {
                this.GetDSPublishersCompletedField = ((GetDSPublishersCompletedEventHandler)(System.Delegate.Remove(this.GetDSPublishersCompletedField, value)));
            }
        }
        
        public event GetUIMatrixDataCompletedEventHandler GetUIMatrixDataCompleted {
            add {
                this.GetUIMatrixDataCompletedField = ((GetUIMatrixDataCompletedEventHandler)(System.Delegate.Combine(this.GetUIMatrixDataCompletedField, value)));
            }
            remove {
                this.GetUIMatrixDataCompletedField = ((GetUIMatrixDataCompletedEventHandler)(System.Delegate.Remove(this.GetUIMatrixDataCompletedField, value)));
            }
        }
        
        /// <summary>
        /// The accessors refer to the field by its exact name, including its unusual casing.
        /// Renaming the field means changing both accessors and the declaration together.
        /// </summary>
        public event GetROQOutDLLversionCompletedEventHandler GetROQOutDLLversionCompleted {
            add {
                this.GetROQOutDLLversionCompletedField = ((GetROQOutDLLversionCompletedEventHandler)(System.Delegate.Combine(this.GetROQOutDLLversionCompletedField, value)));
            }
            remove {
                this.GetROQOutDLLversionCompletedField = ((GetROQOutDLLversionCompletedEventHandler)(System.Delegate.Remove(this.GetROQOutDLLversionCompletedField, value)));
            }
        }
        
        public event SearchReleasesCompletedEventHandler SearchReleasesCompleted {
            add {
                this.SearchReleasesCompletedField = ((SearchReleasesCompletedEventHandler)(System.Delegate.Combine(this.SearchReleasesCompletedField, value)));
            }
            remove {
                this.SearchReleasesCompletedField = ((SearchReleasesCompletedEventHandler)(System.Delegate.Remove(this.SearchReleasesCompletedField, value)));
            }
        }
        
        /// <summary>
        /// Like the other numbered events, this one has its own field, kept apart from
        /// SearchReleasesCompleted. Add the handler to each search event the caller waits on.
        /// </summary>
        public event SearchReleases1CompletedEventHandler SearchReleases1Completed {
            add {
                this.SearchReleases1CompletedField = ((SearchReleases1CompletedEventHandler)(System.Delegate.Combine(this.SearchReleases1CompletedField, value)));
            }
            remove {
                this.SearchReleases1CompletedField = ((SearchReleases1CompletedEventHandler)(System.Delegate.Remove(this.SearchReleases1CompletedField, value)));
            }
        }
        
        /// <summary>
        /// Both accessors of GetReleaseStatusOnlyCompleted work on
        /// GetReleaseStatusOnlyCompletedField alone. It follows the same null-start and
        /// null-when-empty rules as every other event here.
        /// </summary>
        public event GetReleaseStatusOnlyCompletedEventHandler GetReleaseStatusOnlyCompleted {
            add {
                this.GetReleaseStatusOnlyCompletedField = ((GetReleaseStatusOnlyCompletedEventHandler)(System.Delegate.Combine(this.GetReleaseStatusOnlyCompletedField, value)));
            }
            remove {
                this.GetReleaseStatusOnlyCompletedField = ((GetReleaseStatusOnlyCompletedEventHandler)(System.Delegate.Remove(this.GetReleaseStatusOnlyCompletedField, value)));
            }
        }
    }
}

// The completed-event delegates and EventArgs of the gateway proxy (Service.cs): Service raises each
// XCompletedEvent with `new XCompletedEventArgs(results, error, cancelled, userState)` when XAsync ends.
#pragma warning disable 1591

namespace WebApplication1.cn.online.gateway {

    /// <summary>
    /// Handlers get the proxy as sender and one of these args; since the Result getter throws after
    /// a failed or cancelled call, a handler should test e.Error and e.Cancelled before reading it.
    /// </summary>
    public delegate void SendTextCompletedEventHandler(object sender, SendTextCompletedEventArgs e);

    public partial class SendTextCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Results of the finished call as the proxy handed them over; only element 0, the string
        /// return, is read here, and the array reference is stored as given rather than copied.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Internal, so only code inside this assembly can build these args; exception, cancelled
        /// and userState pass straight to the base, which exposes them as Error, Cancelled and
        /// UserState.
        /// </summary>
        internal SendTextCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// RaiseExceptionIfNecessary throws InvalidOperationException when Cancelled is true and a
        /// TargetInvocationException wrapping Error when Error is set, so a value comes back only
        /// for a successful call. A null element yields null, while a null or empty array throws on
        /// the index.
        /// </summary>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same completion shape as SendText: one string result at index 0, exposed only after a
    /// successful call.
    /// </summary>
    public delegate void SendTextExtCompletedEventHandler(object sender, SendTextExtCompletedEventArgs e);

    public partial class SendTextExtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Only element 0 is read; any further elements in the array are ignored.
        /// </summary>
        private object[] results;
        
        internal SendTextExtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Nothing is cached: every read repeats the success check and the cast, so repeated reads
        /// cost the same and throw the same way.
        /// </summary>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// ModifyPwd completes with the same single-string layout at index 0.
    /// </summary>
    public delegate void ModifyPwdCompletedEventHandler(object sender, ModifyPwdCompletedEventArgs e);

    public partial class ModifyPwdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ModifyPwdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The (string) cast is a reference conversion: a null entry passes through as null, while
        /// an entry of any other type throws InvalidCastException.
        /// </summary>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Unlike the string-returning events, GetSMSTotal hands back an int, so handlers read e.Result
    /// into an int.
    /// </summary>
    public delegate void GetSMSTotalCompletedEventHandler(object sender, GetSMSTotalCompletedEventArgs e);

    public partial class GetSMSTotalCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSMSTotalCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Unboxes element 0, which must be a boxed int: a null entry throws NullReferenceException
        /// and a boxed long or a numeric string throws InvalidCastException instead of converting.
        /// Example: results = { 42 } gives 42; results = { "42" } throws.
        /// </summary>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// SendVoice follows the one-string pattern, read through the same success check.
    /// </summary>
    public delegate void SendVoiceCompletedEventHandler(object sender, SendVoiceCompletedEventArgs e);

    public partial class SendVoiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SendVoiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// OnlineCall also yields a single string at index 0, so its handler follows the same
    /// Error-then-Cancelled-then-Result order.
    /// </summary>
    public delegate void OnlineCallCompletedEventHandler(object sender, OnlineCallCompletedEventArgs e);

    public partial class OnlineCallCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal OnlineCallCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// ReceiveText returns whatever string the proxy placed at index 0; any parsing of that text is
    /// left to the handler.
    /// </summary>
    public delegate void ReceiveTextCompletedEventHandler(object sender, ReceiveTextCompletedEventArgs e);

    public partial class ReceiveTextCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ReceiveTextCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// TextToVoice completes with one string at index 0 under the same guard.
    /// </summary>
    public delegate void TextToVoiceCompletedEventHandler(object sender, TextToVoiceCompletedEventArgs e);

    public partial class TextToVoiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal TextToVoiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// CreateConf is one of only two events here carrying two results: the int return and an sErr
    /// string.
    /// </summary>
    public delegate void CreateConfCompletedEventHandler(object sender, CreateConfCompletedEventArgs e);

    public partial class CreateConfCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds two values in fixed order, the int return at index 0 and sErr at index 1; the
        /// proxy must fill both, or reading sErr from a one-element array throws
        /// IndexOutOfRangeException.
        /// </summary>
        private object[] results;
        
        internal CreateConfCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Unboxes element 0 to int, so a null entry throws NullReferenceException and any other
        /// boxed type throws InvalidCastException.
        /// </summary>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        /// <summary>
        /// Runs the same check as Result, so after a failed or cancelled call sErr is unreadable
        /// too and the failure reaches the handler only through e.Error. Example: results = { 0,
        /// null } on success gives Result 0 and sErr null.
        /// </summary>
        public string sErr {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }

    /// <summary>
    /// CreateConfExt shares CreateConf's two-value layout: int at index 0, sErr at index 1.
    /// </summary>
    public delegate void CreateConfExtCompletedEventHandler(object sender, CreateConfExtCompletedEventArgs e);

    public partial class CreateConfExtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CreateConfExtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
        
        /// <summary>
        /// Reads index 1 under the same success check as CreateConf's sErr.
        /// </summary>
        public string sErr {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }

    /// <summary>
    /// FreeConf returns one string at index 0.
    /// </summary>
    public delegate void FreeConfCompletedEventHandler(object sender, FreeConfCompletedEventArgs e);

    public partial class FreeConfCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal FreeConfCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// JoinMember, FreeMember and ModifyMember all share the one-string layout; only the event name
    /// tells them apart.
    /// </summary>
    public delegate void JoinMemberCompletedEventHandler(object sender, JoinMemberCompletedEventArgs e);

    public partial class JoinMemberCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal JoinMemberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public delegate void FreeMemberCompletedEventHandler(object sender, FreeMemberCompletedEventArgs e);

    public partial class FreeMemberCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal FreeMemberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public delegate void ModifyMemberCompletedEventHandler(object sender, ModifyMemberCompletedEventArgs e);

    public partial class ModifyMemberCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ModifyMemberCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// QueryConfInfo returns its answer as a single string at index 0; any structure inside that
    /// string is left to the handler to read.
    /// </summary>
    public delegate void QueryConfInfoCompletedEventHandler(object sender, QueryConfInfoCompletedEventArgs e);

    public partial class QueryConfInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal QueryConfInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

}

#pragma warning restore 1591

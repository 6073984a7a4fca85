// The EventArgs that the weather service's completed-event delegates (Reference.cs) hand to their handlers:
// each carries the web method's answer (a string list, or a DataSet for the *Dataset calls) as Result.
#pragma warning disable 1591

namespace PersonalAreaNetwork.cn.com.webxml.www {

    public partial class getRegionCountryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds whatever the completed call handed back. Only element 0 is ever read, so an empty
        /// array or a null array makes Result throw.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// Internal, so only code in this assembly builds it. The base constructor keeps the error,
        /// the cancel flag and the caller's userState, which Error, Cancelled and UserState then
        /// expose to the handler.
        /// </summary>
        internal getRegionCountryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// RaiseExceptionIfNecessary throws InvalidOperationException when the call was cancelled,
        /// and TargetInvocationException wrapping Error when it failed, so handlers should test
        /// Cancelled and Error before reading this. Otherwise element 0 is cast to string[], and a
        /// value of another type throws InvalidCastException.
        /// </summary>
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }

    public partial class getRegionDatasetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getRegionDatasetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Same guard as the string results, but here element 0 must be a DataSet. A null element
        /// comes back as null rather than failing.
        /// </summary>
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    public partial class getRegionProvinceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getRegionProvinceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }

    public partial class getSupportCityDatasetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getSupportCityDatasetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// Reading Result twice casts the same stored element again. Nothing is copied, so both
        /// reads give the same DataSet instance.
        /// </summary>
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }

    public partial class getSupportCityStringCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getSupportCityStringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }

    public partial class getWeatherCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getWeatherCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <summary>
        /// The array is returned as stored, not copied, so a handler that changes its items changes
        /// what later reads of Result see.
        /// </summary>
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }

}

#pragma warning restore 1591

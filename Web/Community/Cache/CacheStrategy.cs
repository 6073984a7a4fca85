// The site's cache of built fragments (namespace Cache): objects kept in the ASP.NET cache for TimeOut minutes.
using System;
using System.Web;
using System.Web.Caching;

namespace Cache
{
    public interface ICacheStrategy
    {
        /// <summary>Minutes an added object stays.</summary>
        int TimeOut { get; set; }
        void AddObject(string key, object o);
        object RetrieveObject(string key);
    }

    public class DefaultCacheStrategy : ICacheStrategy
    {
        private int timeOut = 1;

        public int TimeOut
        {
            get { return timeOut; }
            set { timeOut = value > 0 ? value : 1; }
        }

        public void AddObject(string key, object o)
        {
            if (string.IsNullOrEmpty(key) || o == null) return;
            HttpRuntime.Cache.Insert(key, o, null, DateTime.Now.AddMinutes(timeOut), System.Web.Caching.Cache.NoSlidingExpiration);
        }

        public object RetrieveObject(string key)
        {
            return HttpRuntime.Cache[key];
        }
    }
}

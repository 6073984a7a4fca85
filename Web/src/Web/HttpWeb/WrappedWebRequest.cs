/*
 * Forwards proxy lookup and the default proxy setting to the static WebRequest members.
 */
using System.Net;

namespace Web.HttpWeb
{
	public class WrappedWebRequest : IWebRequest
	{
		public IWebProxy GetSystemWebProxy()
		{
			return WebRequest.GetSystemWebProxy();
		}

		public IWebProxy DefaultWebProxy
		{
			// This changes the proxy for later requests in the process that set no proxy of their
			// own.
			set { WebRequest.DefaultWebProxy = value; }
		}
	}
}

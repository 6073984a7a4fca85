/*
 * Creates platform requests from URLs and wraps them for the request interface.
 */
using System.Net;

namespace Web.HttpWeb
{
	public class WrappedHttpWebRequestCreate : IHttpWebRequestCreate
	{
		public IHttpWebRequest Create(string url)
		{
			// Non-HTTP schemes such as file URLs make the cast throw InvalidCastException.
			var request = (HttpWebRequest)WebRequest.Create(url);
			return new WrappedHttpWebRequest(request);
		}
	}
}

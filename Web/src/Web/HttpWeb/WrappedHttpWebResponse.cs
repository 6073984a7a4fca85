/*
 * Adapts a platform HttpWebResponse to the response interface and exposes only its body stream.
 */
using System.IO;
using System.Net;

namespace Web.HttpWeb
{
	public class WrappedHttpWebResponse : IHttpWebResponse
	{
		private readonly HttpWebResponse _response;

		public WrappedHttpWebResponse(HttpWebResponse response)
		{
			_response = response;
		}

		/// <summary>
		/// The stream belongs to the response, and closing it releases the connection.
		/// </summary>
		public Stream GetResponseStream()
		{
			return _response.GetResponseStream();
		}
	}
}

/*
 * Adapts a platform HttpWebRequest to the request interface by forwarding each member to the
 * wrapped instance. The response is wrapped as well, so callers work against the interfaces.
 */
using System;
using System.IO;
using System.Net;

namespace Web.HttpWeb
{
	public class WrappedHttpWebRequest : IHttpWebRequest
	{
		private readonly HttpWebRequest _request;

		public WrappedHttpWebRequest(HttpWebRequest request)
		{
			_request = request;
		}

		public Uri Address
		{
			get { return _request.Address; }
		}

		public String Method
		{
			get { return _request.Method; }
			set { _request.Method = value; }
		}

		public String ContentType
		{
			get { return _request.ContentType; }
			set { _request.ContentType = value; }
		}

		public Stream GetRequestStream()
		{
			return _request.GetRequestStream();
		}

		public IHttpWebResponse GetResponse()
		{
			// The cast holds because an HttpWebRequest returns an HttpWebResponse. An error status
			// code throws WebException here.
			return new WrappedHttpWebResponse((HttpWebResponse)_request.GetResponse());
		}
	}
}

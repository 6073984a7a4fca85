/*
 * Abstracts an HTTP request: its target address, method, content type, body stream and response.
 */
using System;
using System.IO;

namespace Web.HttpWeb
{
	public interface IHttpWebRequest
	{
		Stream GetRequestStream();
		IHttpWebResponse GetResponse();

		Uri Address { get; }
		String Method { get; set; }
		String ContentType { get; set; }
	}
}

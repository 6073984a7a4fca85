/*
 * Abstracts an HTTP response down to reading its body as a stream.
 */
using System.IO;

namespace Web.HttpWeb
{
	public interface IHttpWebResponse
	{
		Stream GetResponseStream();
	}
}

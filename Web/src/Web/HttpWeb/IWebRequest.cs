/*
 * Abstracts reading the system proxy and setting the process-wide default proxy.
 */
using System.Net;

namespace Web.HttpWeb
{
	public interface IWebRequest
	{
		IWebProxy GetSystemWebProxy();
		IWebProxy DefaultWebProxy { set; }
	}
}

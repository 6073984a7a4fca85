/*
 * Abstracts turning a URL string into a request object that callers can substitute.
 */
namespace Web.HttpWeb
{
	public interface IHttpWebRequestCreate
	{
		IHttpWebRequest Create(string url);
	}
}

/*
 * Puts the platform's default credentials behind an interface that callers can substitute.
 */
using System.Net;

namespace Web.HttpWeb
{
	public interface ICredentialCache
	{
		ICredentials DefaultCredentials { get; }
	}
}

/*
 * Supplies the platform's default credentials, which are those of the current security context.
 */
using System.Net;

namespace Web.HttpWeb
{
	public class WrappedCredentialCache : ICredentialCache
	{
		public ICredentials DefaultCredentials
		{
			get { return CredentialCache.DefaultCredentials; }
		}
	}
}

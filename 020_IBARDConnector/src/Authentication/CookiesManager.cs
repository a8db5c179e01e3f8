/*
 * Builds the cookie that carries the authenticator's current session value. Prod and Tst each take
 * their own cookie name and domain from BrandingConstants.
 */
using System.Net;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using Dalnerix.SSO.Client.Communication.Requests.SSO;

namespace IBARDConnector.Authentication
{
	class CookiesManager
	{
		internal static Cookie CreateCookie(IBARDService.IBARDEnvironment environment, IAuthenticator<string> authenticator)
		{
			if (environment == IBARDService.IBARDEnvironment.Prod)
            {
				return new Cookie()
				{
					Name = BrandingConstants.CookieName,
					Value = authenticator.Session,
					Domain = BrandingConstants.ProdDomain
				};
            }
			else if (environment == IBARDService.IBARDEnvironment.Tst)
            {
				return new Cookie()
				{
					Name = BrandingConstants.BetaCookieName,
					Value = authenticator.Session,
					Domain = BrandingConstants.TstDomain
				};
			}
			// Any environment other than Prod or Tst ends here, so callers get null instead of a
			// cookie and must handle that.
			return null;
		}
	}
}

/*
 * HttpClientExecutor subtype that adds no behaviour of its own. Its constructor passes the address
 * list, the authenticator and the environment straight to the base class.
 */
using IBARDConnector.Authentication;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Dalnerix.SSO.Client.Communication.Responses.SSO;

namespace IBARDConnector.GardenGate
{
	internal class DownloaderExecutor : HttpClientExecutor
	{
		internal DownloaderExecutor(IList<AddresingService> ga, IAuthenticator<string> authenticator, IBARDService.IBARDEnvironment ibardEnvironment) : base(ga, authenticator, ibardEnvironment)
		{
		}
	}
}

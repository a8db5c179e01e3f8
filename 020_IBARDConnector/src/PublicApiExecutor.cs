/*
 * An HttpClientExecutor that adds no behaviour of its own and passes the service list,
 * authenticator and environment straight to the base constructor.
 */
using System.Collections.Generic;
using IBARDConnector.Authentication;
using static IBARDConnector.IBARDService;
using Dalnerix.SSO.Client.Communication.Responses.SSO;

namespace IBARDConnector
{
    class PublicApiExecutor : HttpClientExecutor
    {
        internal PublicApiExecutor(IList<AddresingService> ga, IAuthenticator<string> authenticator, IBARDEnvironment ibardEnvironment)
            : base(ga, authenticator, ibardEnvironment)
        { }
    }
}

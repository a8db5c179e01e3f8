using System;
using Dalnerix.SSO.Client;
using StandIns;
using Xunit;

namespace Dalnerix.Tests
{
    /// <summary>
    /// The sign-on and profile clients keep their addresses, parameter names and texts as hidden
    /// strings that are not in the repo: a login is followed as far as they let it, against a
    /// stand-in of the services on 127.0.0.1 that must see no request.
    /// </summary>
    public class SignOnTests
    {
        [Fact]
        public void Login_stops_at_the_hidden_strings_before_any_request()
        {
            using (var services = new HttpStandIn(call => new HttpStandIn.Answer("{}")))
            {
                var ex = Assert.Throws<NotSupportedException>(() =>
                    new SSOClient(services.Url, services.Url).Authenticate("jan", "secret".ToCharArray()));

                Assert.Contains("DefaultLang", ex.Message);
                Assert.Empty(services.Calls);
            }
        }

        [Fact]
        public void Profile_request_stops_at_the_hidden_strings_before_any_request()
        {
            using (var services = new HttpStandIn(call => new HttpStandIn.Answer("{}")))
            {
                var url = new Uri(services.Url);

                Assert.Throws<NotSupportedException>(() => new CSMClient(url, url).GetRid());
                Assert.Empty(services.Calls);
            }
        }
    }
}

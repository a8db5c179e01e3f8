/*
 * Tests OAuthAccess against a local HTTPS server whose handler answers by request path: the
 * login-URL request, the token fetch for the transaction it handed out, and a 404 for anything
 * else. The tests expect a successful GetLoginUrl to lead on its own to token fetches that end in
 * a TokenFetched event, which they await through a ManualResetEventSlim. A refresh against a
 * server that always answers 401 checks that the error status and body come back. The "https"
 * collection keeps these tests from running in parallel.
 */
using System;
using System.Threading;
using OAuthProvider;
using OAuthProvider.Data;
using Xunit;

namespace WebServiceClients.Tests
{
    [CollectionDefinition("https", DisableParallelization = true)]
    public class HttpsCollection { }

    [Collection("https")]
    public class OAuthAccessTests
    {
        [Fact]
        public void LoginUrlStartsTheTokenFetch()
        {
            var transaction = Guid.NewGuid();
            using (var server = new LocalHttpsServer((path, headers) =>
                path.StartsWith("/oauth/getLoginUrl/") ? (200, "{\"LoginUrl\":\"https://login.example/x\",\"TransactionId\":\"" + transaction + "\",\"Provider\":\"Google\"}")
                : path.StartsWith("/oauth/fetchTokens/?transactionId=" + transaction) ? (200, "{\"AccessToken\":\"a1\",\"RefreshToken\":\"r1\",\"Provider\":\"Google\"}")
                : (404, "")))
            using (var fetched = new ManualResetEventSlim())
            {
                var access = new OAuthAccess(server.BaseUrl, "erp-token");
                TokensResponse tokens = null;
                access.TokenFetched += (s, e) => { tokens = e; fetched.Set(); };

                var login = access.GetLoginUrl("Google", "a@b.pl").Result;

                Assert.Equal(ERequestStatus.Success, login.Status);
                Assert.Equal("https://login.example/x", login.LoginUrlViewModel.LoginUrl);
                // Wait returns false after 20 seconds without the event, so a missing fetch fails
                // the test rather than hanging it.
                Assert.True(fetched.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal("a1", tokens.Tokens.AccessToken);
                // Every request the server recorded, including the token fetch, must carry the ERP
                // token as its Authorization header.
                Assert.All(server.Requests, r => Assert.Contains("Authorization: erp-token", r));
            }
        }

        [Fact]
        public void TheTokenFetchAsksAgainUntilTheUserHasSignedIn()
        {
            var transaction = Guid.NewGuid();
            int fetches = 0;
            // Interlocked.Increment yields 1 and 2 for the first two fetches, which get the 404;
            // the third yields 3 and gets the tokens.
            using (var server = new LocalHttpsServer((path, headers) =>
                path.StartsWith("/oauth/getLoginUrl/") ? (200, "{\"LoginUrl\":\"https://login.example/x\",\"TransactionId\":\"" + transaction + "\",\"Provider\":\"Google\"}")
                : path.StartsWith("/oauth/fetchTokens/") && Interlocked.Increment(ref fetches) < 3 ? (404, "not signed in yet")
                : path.StartsWith("/oauth/fetchTokens/") ? (200, "{\"AccessToken\":\"a1\",\"RefreshToken\":\"r1\",\"Provider\":\"Google\"}")
                : (404, "")))
            using (var fetched = new ManualResetEventSlim())
            {
                var access = new OAuthAccess(server.BaseUrl, "erp-token");
                // Shortens the pause between repeated fetches so the three fetches fit within the
                // 20-second wait.
                access.SetRequestInterval(100);
                TokensResponse tokens = null;
                access.TokenFetched += (s, e) => { tokens = e; fetched.Set(); };

                Assert.Equal(ERequestStatus.Success, access.GetLoginUrl("Google", "a@b.pl").Result.Status);

                Assert.True(fetched.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal(ERequestStatus.Success, tokens.Status);
                Assert.Equal("a1", tokens.Tokens.AccessToken);
                // Exactly three: no further fetch follows the successful one.
                Assert.Equal(3, fetches);
            }
        }

        [Fact]
        public void AnErrorAnswerGivesItsStatusAndBody()
        {
            using (var server = new LocalHttpsServer((path, headers) => (401, "token expired")))
            {
                var refreshed = new OAuthAccess(server.BaseUrl, "erp-token").RefreshToken("r1", "Google").Result;

                // The 401 status maps to Unauthorized, and the response body comes back as
                // Message.
                Assert.Equal(ERequestStatus.Unauthorized, refreshed.Status);
                Assert.Equal("token expired", refreshed.Message);
            }
        }
    }
}

/*
 * Checks the shipping connector's sign-in and shipper listing against a local HTTP listener that
 * stands in for the shipping service. The constructor picks a free loopback port, starts the
 * listener and the Serve loop, and then uses reflection to point the handler's static server,
 * client and login fields at that listener. Each test sets answer before it calls the handler.
 * Serve records every request as method plus raw URL and replies with what answer returns, and the
 * tests compare that list. Dispose stops the listener, which ends Serve.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.DalnerixShippingConnector;
using Optima.Common.Exceptions;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The courier connector signs in with the SSO values its host hands over, keeps the service
    /// hash from the login claims and then calls the shipping REST API. A local HTTP server on
    /// 127.0.0.1 stands in for the shipping service (the server address is the connector's
    /// SerwerDalnerixShipping setting).
    /// </summary>
    public class ShippingConnectorTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Written by Serve on a pool thread and read by the test thread, so it is only added to
        /// under a lock.
        /// </summary>
        private readonly List<string> requests = new List<string>();
        private readonly string url;
        /// <summary>
        /// Chosen per test: maps each incoming request to a status code and a JSON body.
        /// </summary>
        private Func<HttpListenerRequest, (int, string)> answer;

        public ShippingConnectorTests()
        {
            // Port 0 makes the OS pick a free port. The probe is stopped at once so that the
            // HttpListener can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            // Serve is started without being awaited and runs until the listener stops.
            Task.Run(Serve);
            SetServer(url);
        }

        private static void SetServer(string server)
        {
            // The setting is read once into this field; the shared client is dropped so it is
            // made again for the new address.
            var t = typeof(DalnerixShippingHandler);
            t.GetField("mSerwerDalnerixShipping", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, server);
            t.GetField("mHttpClient", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // These fields are static and shared by every handler. xUnit runs this constructor for
            // each test, so each test starts with a fresh client and no login.
            t.GetField("mIsLogin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // A stopped listener makes GetContextAsync throw, and that exception ends the
                // loop.
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                // Stores the raw URL with its query string, such as "GET
                // /api/v1/shippers?active=true", because the expected lists include the query.
                lock (requests) requests.Add(ctx.Request.HttpMethod + " " + ctx.Request.RawUrl);
                var (status, body) = answer(ctx.Request);
                var bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private static DalnerixShippingHandler NewHandler(string nip)
        {
            var handler = new DalnerixShippingHandler(nip, "sso-" + nip);
            // The values the host supplies on RefreshLogin appear as the rid, tgt and tin query
            // values of the login request.
            handler.RefreshLogin += (s, e) => { e.rid = "R1"; e.tgt = "T1"; e.tin = nip; };
            return handler;
        }

        [Fact]
        public async Task SignsInThenListsActiveShippersAndRepeatsOnceAfter401()
        {
            // The first shippers call answers 401 and the second answers the list. The expected
            // trace is login, shippers, login, shippers, so a 401 causes exactly one new login and
            // one retry.
            int shipperCalls = 0;
            answer = r =>
            {
                if (r.Url.AbsolutePath == "/api/v1/login")
                    return (200, "{\"status\":0,\"userClaims\":[{\"type\":\"Dalnerix.Shipping.ServiceHash\",\"value\":\"H42\"}]}");
                if (r.Url.AbsolutePath == "/api/v1/shippers")
                    return ++shipperCalls == 1
                        ? (401, "")
                        : (200, "[{\"name\":\"InPost\",\"internalName\":\"INPOST\",\"isActive\":true,\"defaultTemplateId\":3}]");
                return (404, "");
            };

            var shippers = await NewHandler("5250000001").GetShippers();

            Assert.Single(shippers);
            Assert.Equal("INPOST", shippers[0].internalName);
            Assert.Equal(3, shippers[0].defaultTemplateId);
            // ServiceHash is static and is taken from the ServiceHash claim of the login answer.
            Assert.Equal("H42", DalnerixShippingHandler.ServiceHash);
            Assert.Equal(new[]
            {
                "GET /api/v1/login?rid=R1&tgt=T1&tin=5250000001",
                "GET /api/v1/shippers?active=true",
                "GET /api/v1/login?rid=R1&tgt=T1&tin=5250000001",
                "GET /api/v1/shippers?active=true",
            }, requests.ToArray());
        }

        [Fact]
        public async Task RefusedLoginStopsTheCallWithTheLoginMessage()
        {
            // Every path answers HTTP 200 with status 5 in the body, so the refusal comes from the
            // body and not from the HTTP status.
            answer = r => (200, "{\"status\":5}");

            var ex = await Assert.ThrowsAnyAsync<Exception>(() => NewHandler("5250000002").GetShippers());
            while (ex is AggregateException && ex.InnerException != null) ex = ex.InnerException;
            // Statuses 4, 5 and 10 have their own message; the shipper list is never asked for.
            Assert.Equal(Optima.Common.OptimaMessageId.CSCP35242, Assert.IsType<OptimaMessageException>(ex).MessageId);
            // Only the login request was made.
            Assert.Single(requests);
        }

        [Fact]
        public async Task LoginServerErrorStopsTheCallWithTheLoginMessage()
        {
            // Every request fails with HTTP 500. Unlike the refused login above, this failure is
            // at the HTTP level.
            answer = r => (500, "");

            var ex = await Assert.ThrowsAnyAsync<Exception>(() => NewHandler("5250000003").GetShippers());
            while (ex is AggregateException && ex.InnerException != null) ex = ex.InnerException;
            // A failed login request gives the general login message; the shipper list is never asked for.
            Assert.Equal(Optima.Common.OptimaMessageId.CSCP35225, Assert.IsType<OptimaMessageException>(ex).MessageId);
            Assert.Single(requests);
        }
    }
}

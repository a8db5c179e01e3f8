/*
 * Runs KSeF document categorization through the registered services. The company connection is a
 * ScriptedDbConnection that answers three queries by SQL fragment. An HttpListener on a free
 * loopback port answers as the agent and records the request. After the call, the test checks the
 * path, the bearer header, the JSON body and the UPDATE issued with the assigned category.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Optima.Common.Logic.AiAgent;
using Optima.Core.Abstractions;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The AI agents as OptimaServices registers them (AddAiAgentServices): AiAgentService -> KsefDocumentCategorizer
    /// -> AgentClient POSTs the KSeF document to the agents host that AgentOptions.BaseUrl names (here a listener of
    /// this test on 127.0.0.1); the category the agent assigns is written back to CDN.DokumentyKSeF.
    /// The test begins behind the licence check: the AiHub session (granted against the licence key) is taken as
    /// already obtained, so the session provider holds a token and no sign-in request is made.
    /// </summary>
    public class KsefCategorizationAgentTests
    {
        /// <summary>
        /// Only the company connection is used; asking for the config connection throws. Company is
        /// created once and returned on every call, so all commands land in one log.
        /// </summary>
        private sealed class Factory : IOptimaDbConnectionFactory
        {
            public ScriptedDbConnection Company { get; } = new ScriptedDbConnection();
            public IDbConnection CreateConfigConnection() => throw new NotSupportedException();
            public IDbConnection CreateCompanyConnection() => Company;
        }

        /// <summary>
        /// Binding to port 0 lets the system choose a free port, which is read and then released
        /// for the HttpListener to take.
        /// </summary>
        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public async Task CategorizerSendsTheDocumentToTheAgentAndStoresTheAssignedCategory()
        {
            var db = new Factory();
            // Each Answer matches a SQL fragment: document row 7 with its contractor code, the
            // usage summary from VatNag, and the category list. The row's DKF_KatId of 0 reaches
            // the agent as a null existingCategoryId.
            db.Company
                .Answer("FROM CDN.DokumentyKSeF DKF", ScriptedDbConnection.Table(
                    new[] { "DKF_DKFID", "DKF_Typ", "DKF_Waluta", "DKF_NIP", "DKF_PelnaNazwa", "DKF_NumerDokumentu", "DKF_NumerKSeF", "DKF_Opis", "DKF_KatId", "DKF_VaNId", "DKF_TrNId", "DKF_PodmiotId", "Knt_Kod" },
                    new[] { typeof(int), typeof(int), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(int), typeof(int), typeof(int), typeof(int), typeof(string) },
                    new object[] { 7, 1, "PLN", "525-000-11-22", "Hurtownia Papieru sp. z o.o.", "FV/12/2024", "", "papier", 0, 0, 0, 3, "HURTPAP" }))
                .Answer("FROM CDN.VatNag", ScriptedDbConnection.Table(
                    new[] { "KategoriaId", "Kategoria", "Cnt", "OstatnieUzycie" },
                    new[] { typeof(int), typeof(string), typeof(int), typeof(string) },
                    new object[] { 41, "MATERIALY BIUROWE", 5, "2024-05-02" }))
                .Answer("FROM CDN.Kategorie", ScriptedDbConnection.Table(
                    new[] { "Kat_KatID", "Kat_Typ", "Kat_Poziom", "Kat_KodOgolny", "Kat_KodSzczegol", "Kat_Opis" },
                    new[] { typeof(int), typeof(short), typeof(short), typeof(string), typeof(string), typeof(string) },
                    new object[] { 41, (short)1, (short)1, "MATERIALY", "BIUROWE", "Materiały biurowe" }));

            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            string requestPath = null, authorization = null, body = null;
            // The task serves exactly one request. It records the path, Authorization header and
            // body, then answers with fixed JSON that assigns category 41.
            var served = Task.Run(() =>
            {
                var ctx = listener.GetContext();
                requestPath = ctx.Request.Url.AbsolutePath;
                authorization = ctx.Request.Headers["Authorization"];
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                byte[] answer = Encoding.UTF8.GetBytes(
                    "{\"skipped\":false,\"headerCategoryId\":41,\"headerCategoryDescription\":\"MATERIALY BIUROWE\",\"status\":\"assigned\",\"score\":92}");
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = answer.Length;
                ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                ctx.Response.Close();
            });

            try
            {
                var services = new ServiceCollection();
                // BaseUrl points the agent client at the local listener.
                services.AddAiAgentServices(o => o.BaseUrl = $"http://127.0.0.1:{port}/");
                // The scripted factory is registered as the IOptimaDbConnectionFactory singleton;
                // with this container, the last registration for a type is the one resolved.
                services.AddSingleton<IOptimaDbConnectionFactory>(db);
                using (var provider = services.BuildServiceProvider())
                {
                    // The session object is resolved by its registered type, and its private token
                    // fields are filled with an expiry an hour ahead. The cached token is then
                    // used, and no sign-in request reaches the one-shot listener.
                    var sessionType = typeof(AgentOptions).Assembly.GetType("Workers.IAsyncStringWorker", true);
                    var session = provider.GetRequiredService(sessionType);
                    session.GetType().GetField("_cachedToken", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(session, "session-token");
                    session.GetType().GetField("_cachedExpiresUtc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(session, DateTimeOffset.UtcNow.AddHours(1));

                    // 7 is the DKF_DKFID of the scripted document row.
                    var response = await provider.GetRequiredService<IAiAgentService>().CategorizeKsefDocumentAsync(7);

                    // Waits at most ten seconds for the listener task, so a request that never
                    // arrived fails here instead of hanging.
                    Assert.True(served.Wait(TimeSpan.FromSeconds(10)));
                    Assert.Equal(41, response.HeaderCategoryId);
                }
            }
            finally
            {
                listener.Close();
            }

            // These values were captured by the listener task, which the Wait above has already
            // seen complete.
            Assert.Equal("/api/agents/optima-ksef-document-categorizer", requestPath);
            Assert.Equal("Bearer session-token", authorization);
            var request = JObject.Parse(body);
            // The NIP arrives without the dashes it has in DKF_NIP.
            Assert.Equal("5250001122", (string)request["document"]["nipKontrahenta"]);
            Assert.Equal("HURTPAP", (string)request["document"]["kodKontrahenta"]);
            Assert.Equal("FV/12/2024", (string)request["document"]["numerDokumentu"]);
            Assert.Equal(JTokenType.Null, request["document"]["existingCategoryId"].Type);
            // The VatNag summary and the Kategorie row are sent as headerCategorySummary and
            // availableCategories, with Kat_KodSzczegol as kodSzczegolowy.
            Assert.Equal(41, (int)request["headerCategorySummary"][0]["kategoriaId"]);
            Assert.Equal("BIUROWE", (string)request["availableCategories"][0]["kodSzczegolowy"]);

            // Single throws unless exactly one UPDATE of CDN.DokumentyKSeF was logged. Its Id,
            // KatId and Opis carry the document id and the category id and description from the
            // agent's answer.
            var update = db.Company.Commands.Single(c => c.Sql.Contains("UPDATE CDN.DokumentyKSeF"));
            Assert.Equal(7, update.Parameters["Id"]);
            Assert.Equal(41, update.Parameters["KatId"]);
            Assert.Equal("MATERIALY BIUROWE", update.Parameters["Opis"]);
        }
    }
}

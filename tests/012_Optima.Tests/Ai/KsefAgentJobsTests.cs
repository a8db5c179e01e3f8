using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CDNBase;
using Microsoft.Extensions.DependencyInjection;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAgent;
using Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument;
using Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice;
using Optima.Common.Logic.AiAgent.Operations.VerifyContractor;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.View.BackgroundJobs;
using Optima.Common.View.WinForms;
using Optima.Core.Abstractions;
using Quartz;
using Quartz.Impl;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The KSeF agent jobs as the program registers them (CommonViewInit.RegisterBackgroundJobs) and as its scheduler
    /// runs one (a Quartz job of the registered class, the parameters and the job context in its data map): each job
    /// calls its operation of OptimaServices' AiAgentService, which reads the document from the company database (a
    /// scripted one: the categorizer's read is the first commit's T-SQL; the verification also over PostgreSQL) and
    /// asks the agents' host for a session (AgentOptions.BaseUrl, which the app setting AiHubUrl gives; Mono's app
    /// settings are read-only at run time, so the test sets it to a listener of its own that answers 503). The
    /// qualification stops before the host: the e-invoice XML store is in no part. What the test adds to the
    /// process-wide job and service registries it takes out again (the start's test registers the same jobs).
    /// </summary>
    public class KsefAgentJobsTests
    {
        private sealed class Factory : IOptimaDbConnectionFactory
        {
            public ScriptedDbConnection Company { get; } = new ScriptedDbConnection();
            public IDbConnection CreateConfigConnection() => throw new NotSupportedException();
            public IDbConnection CreateCompanyConnection() => Company;
        }

        private sealed class Done : IJobListener
        {
            public readonly SemaphoreSlim Ran = new SemaphoreSlim(0);
            public string Name => "done";
            public Task JobToBeExecuted(IJobExecutionContext context, CancellationToken token = default) => Task.CompletedTask;
            public Task JobExecutionVetoed(IJobExecutionContext context, CancellationToken token = default) => Task.CompletedTask;
            public Task JobWasExecuted(IJobExecutionContext context, JobExecutionException error, CancellationToken token = default)
            {
                Ran.Release();
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task EachAgentJobRunsItsAgentOperationUpToTheAgentsHost()
        {
            var db = new Factory();
            db.Company.Answer("FROM CDN.DokumentyKSeF", ScriptedDbConnection.Table(
                new[] { "DKF_NIP", "DKF_DKFID", "DKF_Typ", "DKF_PelnaNazwa", "DKF_NumerDokumentu", "DKF_PodmiotId", "Knt_Kod" },
                new[] { typeof(string), typeof(int), typeof(int), typeof(string), typeof(string), typeof(int), typeof(string) },
                new object[] { "5250001122", 7, 2, "Hurtownia Papieru sp. z o.o.", "FV/12/2024", 3, "HURTPAP" }));

            var requests = await RunAsync(db,
                (BackgroundJobType.VerifyContractor, new VerifyContractorJobParameters { KsefDocumentId = 7 }),
                (BackgroundJobType.CategorizeKsefDocument, new CategorizeKsefDocumentJobParameters { KsefDocumentId = 7 }),
                (BackgroundJobType.QualifyKsefInvoice, new QualifyKsefInvoiceJobParameters { KsefDocumentId = 7 }));

            // Verification and categorization read the document and ask the host for a session (on each of their
            // attempts); qualification reads the document's tax id and stops at the missing invoice XML.
            Assert.True(requests[0].Length > 0 && requests[1].Length > 0 && requests[2].Length == 0, string.Join(",", requests.Select(r => r.Length)));
            Assert.All(requests.SelectMany(r => r), r => Assert.Equal("GET /api/encryptor", r));
            Assert.Contains(db.Company.Commands, c => c.Sql.Contains("SELECT COALESCE(DKF_NIP, '') FROM CDN.DokumentyKSeF"));
        }

        /// <summary>
        /// The verification job over a PostgreSQL company database (the program's own connection factory over the
        /// signed-in company's data, LoginServiceTests' database) reads the document and asks the agents' host for a session.
        /// </summary>
        [Fact]
        public async Task VerificationOverPostgreSqlCompanyReachesTheAgentsHost()
        {
            LoginServiceTests.Execute("DROP TABLE IF EXISTS CDN.DokumentyKSeF; CREATE TABLE CDN.DokumentyKSeF (DKF_DKFID serial PRIMARY KEY," +
                " DKF_NIP varchar(20), DKF_PelnaNazwa varchar(255), DKF_PodmiotId integer, DKF_ContractorVerificationStatus integer," +
                " DKF_ContractorVerificationResult integer);" +
                " INSERT INTO CDN.DokumentyKSeF (DKF_NIP, DKF_PelnaNazwa, DKF_ContractorVerificationStatus) VALUES (NULL, 'Osoba prywatna', 4)");
            var service = LoginServiceTests.Start(out OptimaContext context);
            service.GetOperatorProperties("ADMIN", true);
            service.Login("ADMIN", string.Empty, "Firma Demo", Optima.Common.Module.Faktury);
            LoginServiceTests.UseTestServerCredential(context);

            var requests = await RunAsync(null, (BackgroundJobType.VerifyContractor, new VerifyContractorJobParameters { KsefDocumentId = 1 }));

            Assert.NotEmpty(requests[0]);
            Assert.All(requests[0], r => Assert.Equal("GET /api/encryptor", r));
        }

        /// <summary>
        /// Runs each job as the scheduler does, with the agents' host at a listener that answers 503; the requests
        /// each job made. Without a factory of its own, the jobs read the company through OptimaServices' one.
        /// </summary>
        private static async Task<List<string[]>> RunAsync(IOptimaDbConnectionFactory db, params (BackgroundJobType Type, IBackgroundJobParameters Parameters)[] jobs)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var host = new HttpListener();
            host.Prefixes.Add($"http://127.0.0.1:{port}/");
            host.Start();
            var asked = new ConcurrentQueue<string>();
            var serving = Task.Run(async () =>
            {
                while (host.IsListening)
                {
                    var ctx = await host.GetContextAsync();
                    asked.Enqueue(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath);
                    ctx.Response.StatusCode = 503;
                    ctx.Response.KeepAlive = false;
                    ctx.Response.Close();
                }
            });

            var registry = BackgroundJobRegistry.Instance;
            var maps = new[] { "jobClassTypes", "jobTypeAttributes", "licensesNeeded" }
                .Select(f => (IDictionary)typeof(BackgroundJobRegistry).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(registry)).ToArray();
            var known = maps[0].Keys.Cast<BackgroundJobType>().ToList();
            var registered = OptimaServicesRegistry.Instance.Services.Count;
            IScheduler scheduler = null;
            try
            {
                // The registry is process-wide: the start (start.Tests) may have filled it already.
                if (!known.Contains(BackgroundJobType.VerifyContractor))
                    new CommonViewInit().RegisterBackgroundJobs(registry);
                if (db != null)
                    OptimaServicesRegistry.Instance.AddSingletonService(typeof(IOptimaDbConnectionFactory), db);
                var services = new OptimaServices(new ApplicationClass());
                services.GetService<AgentOptions>().BaseUrl = $"http://127.0.0.1:{port}/";
                var access = new OptimaAccess();
                access.CreateApplicationObject(services);
                OptimaContext.Instance.OptimaAccess = access;

                scheduler = await new StdSchedulerFactory(new System.Collections.Specialized.NameValueCollection { ["quartz.scheduler.instanceName"] = "KsefAgentJobsTests" }).GetScheduler();
                var done = new Done();
                scheduler.ListenerManager.AddJobListener(done);
                await scheduler.Start();

                var requests = new List<string[]>();
                foreach (var (type, parameters) in jobs)
                {
                    int before = asked.Count;
                    IJobDetail job = JobBuilder.Create(type.GetBackgroundJobClassType()).Build();
                    job.JobDataMap["parameters"] = parameters;
                    job.JobDataMap["background-job-context"] = new FullBackgroundJobContext(OptimaContext.Instance, null, null);
                    await scheduler.ScheduleJob(job, TriggerBuilder.Create().StartNow().Build());
                    Assert.True(await done.Ran.WaitAsync(TimeSpan.FromSeconds(60)), type + " did not end");
                    requests.Add(asked.Skip(before).ToArray());
                }
                return requests;
            }
            finally
            {
                if (scheduler != null)
                    await scheduler.Shutdown(true);
                host.Close();
                foreach (var key in maps[0].Keys.Cast<BackgroundJobType>().Except(known).ToList())
                    foreach (var map in maps)
                        map.Remove(key);
                ((List<ServiceDescriptor>)OptimaServicesRegistry.Instance.Services).RemoveRange(registered, OptimaServicesRegistry.Instance.Services.Count - registered);
            }
        }
    }
}

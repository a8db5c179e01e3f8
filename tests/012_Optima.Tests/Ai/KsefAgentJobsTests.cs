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
    /// calls its operation of OptimaServices' AiAgentService, which reads the document from the company database (here
    /// a scripted one: the agents' T-SQL needs MS SQL Server) and asks the agents' host for a session (AgentOptions.BaseUrl,
    /// which the app setting AiHubUrl gives; Mono's app settings are read-only at run time, so the test sets it to a
    /// listener of its own that answers 503). The qualification stops before the host: the e-invoice XML store is in no
    /// part. What the test adds to the process-wide job and service registries it takes out again (the start's test
    /// registers the same jobs).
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

                var requests = new List<int>();
                foreach (var (type, parameters) in new (BackgroundJobType, IBackgroundJobParameters)[]
                {
                    (BackgroundJobType.VerifyContractor, new VerifyContractorJobParameters { KsefDocumentId = 7 }),
                    (BackgroundJobType.CategorizeKsefDocument, new CategorizeKsefDocumentJobParameters { KsefDocumentId = 7 }),
                    (BackgroundJobType.QualifyKsefInvoice, new QualifyKsefInvoiceJobParameters { KsefDocumentId = 7 }),
                })
                {
                    int before = asked.Count;
                    IJobDetail job = JobBuilder.Create(type.GetBackgroundJobClassType()).Build();
                    job.JobDataMap["parameters"] = parameters;
                    job.JobDataMap["background-job-context"] = new FullBackgroundJobContext(OptimaContext.Instance, null, null);
                    await scheduler.ScheduleJob(job, TriggerBuilder.Create().StartNow().Build());
                    Assert.True(await done.Ran.WaitAsync(TimeSpan.FromSeconds(60)), type + " did not end");
                    requests.Add(asked.Count - before);
                }

                // Verification and categorization read the document and ask the host for a session (on each of their
                // attempts); qualification reads the document's tax id and stops at the missing invoice XML.
                Assert.True(requests[0] > 0 && requests[1] > 0 && requests[2] == 0, string.Join(",", requests));
                Assert.All(asked, r => Assert.Equal("GET /api/encryptor", r));
                Assert.Contains(db.Company.Commands, c => c.Sql.Contains("SELECT ISNULL(DKF_NIP, '') FROM CDN.DokumentyKSeF"));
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

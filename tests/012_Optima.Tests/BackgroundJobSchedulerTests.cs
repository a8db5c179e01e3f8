using System;
using System.Threading;
using System.Threading.Tasks;
using Optima.Common.Logic.BackgroundJobs;
using Xunit;

namespace Optima.Tests012
{
    public class ProbeJobParameters : IBackgroundJobParameters
    {
        public int StartInSeconds => 0;

        public string Text { get; set; }
    }

    public class ProbeJobResult : BaseBackgroundJobResult
    {
    }

    /// <summary>A system job of the Test type: it hands the parameters it was given to the test.</summary>
    [BackgroundJobType(BackgroundJobType.Test, BackgroundJobKind.System)]
    public class ProbeJob : BaseBackgroundJob<ProbeJobParameters, ProbeJobResult, IBackgroundJobContext>
    {
        public static readonly TaskCompletionSource<string> Ran = new TaskCompletionSource<string>();

        protected override Task<ProbeJobResult> ExecuteCore(ProbeJobParameters parameters, IBackgroundJobContext context, CancellationToken cancellationToken)
        {
            Ran.TrySetResult(parameters.Text);
            return Task.FromResult(new ProbeJobResult());
        }
    }

    /// <summary>
    /// Background jobs: a job class is registered under its type (as CommonViewInit registers the program's jobs),
    /// the scheduler runs a system job on its own Quartz pool with the parameters it was scheduled with, and refuses
    /// a system job through the main-pool API (which would store it for an operator).
    /// </summary>
    public class BackgroundJobSchedulerTests
    {
        [Fact]
        public void RegisteredSystemJobRunsOnTheSystemPoolAndNotThroughTheMainPool()
        {
            BackgroundJobRegistry.Instance.Register(BackgroundJobType.Test, typeof(ProbeJob));
            Assert.Equal(BackgroundJobKind.System, BackgroundJobRegistry.Instance.GetKind(BackgroundJobType.Test));

            using (var scheduler = new BackgroundJobScheduler(null))
            {
                scheduler.Start(null);

                Assert.Throws<InvalidOperationException>(() => scheduler.Schedule(BackgroundJobType.Test, new ProbeJobParameters()));

                scheduler.ScheduleSystem(BackgroundJobType.Test, new ProbeJobParameters { Text = "zadanie systemowe" });
                Assert.True(ProbeJob.Ran.Task.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal("zadanie systemowe", ProbeJob.Ran.Task.Result);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Threading;
using Moq;
using Optima.Common;
using Optima.Common.Logic.Log;
using Optima.Common.View;
using Optima.Common.View.Log;
using Xunit;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// The progress window of a parallel operation (LogManager.StartParallel): the window is modal, so the items
    /// must already be running while it is up, as with a log advised before OpenProgress.
    /// </summary>
    [Collection("OptimaAccess sign-in")]
    public class LogManagerTests
    {
        [Fact]
        public void StartParallelRunsTheItemsWhileTheProgressWindowIsUp()
        {
            var context = LoginPresenterTests.Context(null);
            context.MainThreadInvoker = new MockThreadInvoker();
            var itemRan = new ManualResetEventSlim();
            bool ranWhileShown = false;
            // The modal window: ShowDialog returns when the user closes it; here it waits a while for an item to run.
            var progress = new Mock<ILogProgressView>();
            progress.Setup(p => p.ShowDialog()).Callback(() => ranWhileShown = itemRan.Wait(TimeSpan.FromSeconds(10)));
            var views = new Mock<IViewFactory>();
            views.Setup(v => v.CreateView(ViewId.ExternalLogProgress)).Returns(progress.Object);

            ILog log = new LogManager(views.Object, context).StartParallel(new ParallelLogParameters<int>
            {
                LogTitle = "Parallel",
                Items = new List<int> { 1, 2 },
                CommonParameters = new Dictionary<string, object>(),
                Task = (item, parameters) => itemRan.Set()
            });

            Assert.True(ranWhileShown, "no item ran while the progress window was up");
            Assert.True(itemRan.IsSet);
            Assert.Equal(2, log.LargeProgress.Max);
        }
    }
}

/*
 * Bundles the application context, alert manager and view factory handed to an alertable
 * background job; the alertable base job uses AlertManager to show alerts and ViewFactory to open
 * views when an alert is clicked.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.View.Alerts;

namespace Optima.Common.View.BackgroundJobs
{
    public class FullBackgroundJobContext : IAlertableBackgroundJobContext
    {
        private readonly OptimaContext _optimaContext;
        private readonly IAlertManager _alertManager;
        private readonly IViewFactory _viewFactory;

        public FullBackgroundJobContext(OptimaContext optimaContext, IAlertManager alertManager, IViewFactory viewFactory)
        {
            _optimaContext = optimaContext;
            _alertManager = alertManager;
            _viewFactory = viewFactory;
        }

        public OptimaContext OptimaContext
        {
            get { return _optimaContext; }
        }

        public BackgroundJobScheduler Scheduler
        {
            // Read from the OptimaContext on each access rather than stored, so it reflects that
            // context's current scheduler.
            get { return OptimaContext.BackgroundJobScheduler; }
        }

        public IAlertManager AlertManager
        {
            get { return _alertManager; }
        }

        public IViewFactory ViewFactory
        {
            get { return _viewFactory; }
        }
    }
}

/*
 * Carries the alert text and severity that a job sets on its result, for the alertable base job to
 * display.
 */
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.View.Alerts;

namespace Optima.Common.View.BackgroundJobs
{
    public abstract class BaseAlertableBackgroundJobResult : BaseBackgroundJobResult, IAlertableBackgroundJobResult
    {
        private bool _showAlert;

        protected BaseAlertableBackgroundJobResult()
        {
            // Alerts are on by default, so a job must clear ShowAlert to stay silent; description
            // and severity stay unset until SetAlert is called.
            _showAlert = true;
        }

        public virtual bool ShowAlert
        {
            get { return _showAlert; }
            set { _showAlert = value; }
        }

        public virtual string AlertDescription { get; private set; }

        public virtual AlertSeverity AlertSeverity { get; private set; }

        public virtual void SetAlert(string description, AlertSeverity severity)
        {
            AlertDescription = description;
            AlertSeverity = severity;
        }
    }
}

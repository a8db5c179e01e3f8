/*
 * Base for background jobs that report their outcome as a clickable alert. OnAfterExecute turns
 * the job's result into a call on the context's AlertManager, using the caption and error text
 * that the concrete job supplies. Clicking the alert runs OnAlertClick, which by default asks the
 * job for a view id and opens that view through the context's ViewFactory. The click handler is a
 * closure over the run's parameters and context, so a click acts on the same input the job ran
 * with.
 */
using log4net;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.View.Alerts;

namespace Optima.Common.View.BackgroundJobs
{
    public abstract class BaseAlertableBackgroundJob<T, U, W> : BaseBackgroundJob<T, U, W> 
        where T : IBackgroundJobParameters 
        where U : IAlertableBackgroundJobResult
        where W : IAlertableBackgroundJobContext

    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(BaseAlertableBackgroundJob<T, U, W>));

        protected abstract string GetAlertCaption(T parameters);

        protected abstract string GetGenericErrorDescription(T parameters);

        protected override void OnAfterExecute(T parameters, U result, W context)
        {
            // Ustawianie trescii powiadomienia

            var alertCaption = this.GetAlertCaption(parameters);
            // A null result gets an Error alert with the job's generic error text and a click
            // handler; a non-null result produces an alert only when its ShowAlert flag is set.
            if (result == null)
            {
                var description = GetGenericErrorDescription(parameters);

                var handleAlert = CreateAlertHandler(parameters, context);

                context.AlertManager.ShowAlert(AlertSeverity.Error, alertCaption, description, handleAlert);
            }
            else if(result.ShowAlert)
            {
                // Info alerts get no click handler; every other severity can be clicked to open
                // the job's default view.
                var handleAlert = result.AlertSeverity == AlertSeverity.Info
                    ? null
                    : CreateAlertHandler(parameters, context);
                
                context.AlertManager.ShowAlert(result.AlertSeverity, alertCaption, result.AlertDescription, handleAlert);
            }
        }

        protected abstract ViewId? GetDefaultViewId(T parameters);

        /// <summary>
        /// Wywoywane asynchronicznie po kliknięciu w komunikat,
        /// Domyślnie otwiera widok parametryzowany przez <see cref="GetDefaultViewId"/>
        /// </summary>
        protected virtual void OnAlertClick(T parameters, W context)
        {
            ViewId? viewId = GetDefaultViewId(parameters);
            if (viewId == null) 
                return;

            var view = context.ViewFactory.CreateView(viewId.Value);
            IPresentableView presentable = view as IPresentableView;

            if (presentable != null)
                presentable.ForceShowMdiChild();
            else
                _logger.Warn($"Cannot show {view.GetType().Name}. It doesn't implement {nameof(IPresentableView)}");
        }

        private HtmlAlertClickEventHandler CreateAlertHandler(T parameters, W context)
        {
            return (sender, data) => OnAlertClick(parameters, context);
        }
    }
}

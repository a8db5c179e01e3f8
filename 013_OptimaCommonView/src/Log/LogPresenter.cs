/*
 * Base presenter for log windows: whenever the view reports a new log it refreshes title and
 * labels, resets the filter, then loads the log's events into the view. Subclasses override
 * OnLogChanged or LoadEvents to add behaviour around these steps.
 */
using System;

using Optima.Common.View;
using Optima.Common.Logic.Log;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.Log
{
    public class LogPresenter<T> : Presenter<T> where T : ILogView
    {
        #region Constructors

        public LogPresenter(T view)
            : base(view)
        {
            View.LogChanged += new EventHandler<EventArgs>(View_LogChanged);
        }
        #endregion

        #region Protected methods

        protected virtual void OnLogChanged()
        {
            SetTitle();
            SetLabels();

            View.InitFilter();
            LoadEvents(View.Log);
        }

        protected virtual void LoadEvents(ILog log)
        {
            T view = View;
            // Hands the view the log's whole LoggedEvents collection in one assignment.
            view.Events = log.LoggedEvents;
        }

        protected void SetTitle()
        {
            View.RefreshTitle();
        }

        protected void SetLabels()
        {
            View.RefreshLabels();
        }
        #endregion

        #region Event handling

        void View_LogChanged(object sender, EventArgs e)
        {
            OnLogChanged();
        }
        #endregion
    }
}

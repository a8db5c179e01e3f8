/*
 * A designer component that creates views through the view manager for call lookups and call views
 * and shows them modally over a parent form. The Init overloads create and attach a view and track
 * it as undisposed until it is shown, so Init must run before PerformLookup or CallView for the
 * same object. PerformLookup always disposes the lookup view after the dialog. CallView drops the
 * view from tracking and disposes it only if showing fails. Disposing the component, which also
 * happens when the parent form is disposed, disposes every view still tracked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using log4net;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Kept out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class CallManager : Component, ICallManager
    {
        private readonly ViewManager viewManager;
        private readonly Form parentForm;
        /// <summary>
        /// Used as a set: each view is both key and value, and only keys are disposed.
        /// </summary>
        private readonly IDictionary<IDisposable, IDisposable> disposableResources = new Dictionary<IDisposable, IDisposable>();
        private static readonly ILog Log = LogManager.GetLogger(typeof (CallManager));

        /// <summary>
        /// For a lookup a COM client opens (COM2LookupClass.ExecuteLookup): the current view context's manager, over
        /// its main window (as COMMessageShower finds the context).
        /// </summary>
        public CallManager()
            : this(ViewContext.Current.ViewManager, (Form)ViewContext.Current.ViewManager.RootView)
        {
        }

        /// <summary>
        /// Subscribing to the parent's Disposed ties this component's lifetime to the form.
        /// </summary>
        public CallManager(ViewManager viewManager, Form parentForm)
        {
            this.viewManager = viewManager;
            this.parentForm = parentForm;
            parentForm.Disposed += this.ParentFormDisposed;
        }

        /// <summary>
        /// Arguments that are not ICallLookupByView are ignored; a created view that is not an
        /// ILookupListView raises ArgumentException before anything is tracked.
        /// </summary>
        public void Init(CallLookupList callLookup)
        {
            var callLookupByView = callLookup as ICallLookupByView;
            if (callLookupByView != null)
            {
                var lookupListView = this.viewManager.CreateView(callLookupByView.ViewId) as ILookupListView;
                if (lookupListView == null)
                {
                    throw new ArgumentException(string.Format("Widok {0} nie jest typu ILookupListView", callLookupByView.ViewId));
                }
                // Tracked so that a lookup never shown is still disposed with the component.
                this.disposableResources[lookupListView] = lookupListView;
                callLookupByView.AttatchView(lookupListView);
            }
        }

        /// <summary>
        /// The finally block disposes the view whether the dialog succeeds or throws; the bare
        /// throw keeps the original stack trace.
        /// </summary>
        public void PerformLookup(CallLookupList callLookup)
        {
            var callLookupByView = callLookup as ICallLookupByView;
            if (callLookupByView != null)
            {
                try
                {
                    this.viewManager.ShowModalDialog(this.parentForm, (OpForm)callLookupByView.View);
                }
                catch (Exception e)
                {
                    Log.ErrorFormat("Nie udało się wyświetlić calllookupu{0}{1}", Environment.NewLine, e);
                    throw;
                }
                finally
                {
                    // Removed from tracking first so the component's Dispose will not dispose it
                    // again.
                    this.disposableResources.Remove(callLookupByView.View);
                    callLookupByView.View.Dispose();
                }
            }
        }

        public void Init(CallView callView)
        {
            var callViewByView = callView as ICallView;
            if (callViewByView != null)
            {
                var view = this.viewManager.CreateView(callViewByView.ViewId);
                callViewByView.AttatchView(view);
                this.disposableResources[view] = view;
            }
        }

        /// <summary>
        /// The view leaves tracking before ShowModal; after a successful call, this class no longer
        /// disposes it.
        /// </summary>
        public void CallView(CallView callView)
        {
            var callViewByView = callView as ICallView;
            if (callViewByView != null)
            {
                this.disposableResources.Remove(callViewByView.View);
                try
                {
                    this.viewManager.ShowModal(this.parentForm, (OpForm)callViewByView.View);
                }
                catch (Exception e)
                {
                    Log.ErrorFormat("Nie udało się wyświetlić callview{0}{1}", Environment.NewLine, e);
                    callViewByView.View.Dispose();
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs for both disposing values and disposes every view created by Init and not yet
        /// shown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.disposableResources.ForEach(d => d.Key.Dispose());
            this.disposableResources.Clear();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Unsubscribes, then calls Component.Dispose(), which reaches the override above and
        /// disposes the tracked views.
        /// </summary>
        private void ParentFormDisposed(object sender, EventArgs e)
        {
            this.parentForm.Disposed -= this.ParentFormDisposed;
            base.Dispose();
        }
    }
}

/*
 * Binds a presenter to a view by subscribing to the view's lifecycle events in the constructor and
 * forwarding each one to an overridable hook. When the view raises Initialized, OnInitialize first
 * decides whether editing must be disabled, from the license type, the user's permissions and the
 * action mode, and only then subscribes to Load, so OnLoad runs after that decision. OnDisposed
 * removes every subscription. The connection-info setters only store values for derived classes to
 * use.
 */
namespace Optima.Common.View.Presenters
{
    using System;
    using System.ComponentModel;
    using Optima.Base.Abstractions.License;
    using Optima.Common.DataAccess;
    using Optima.Common.DataAccess.SqlClient;
    using Optima.Common.Exceptions;
    using Optima.Common.Helpers;
    using Optima.Common.Licensing;
    using Optima.Common.Logic;
    using Optima.Common.View.Filters;
    using Optima.Common.View.Helpers;
    using Optima.Common.View.Presenters.Strategies;

    public abstract class Presenter<T> : IPresenter, IDataConsumer
        where T : IView
    {
        /// <summary>
        /// Passing false for isMainPresenter turns off both permission and license checks, because
        /// CheckPermissions and CheckLicences each require IsMainPresenter.
        /// </summary>
        internal Presenter(T view, bool isMainPresenter)
        {
            this.view_ = view;
            this.isMainPresenter = isMainPresenter;
            // This is null when the view does not implement IProceduralView, which makes
            // ProcedureId None and so disables the checks.
            this.proceduralView_ = view as IProceduralView;

            view.Initialized += this.ViewInitializedEventHandler;
            view.ViewClosing += this.ViewClosingEventHandler;
            view.ViewClosed += this.ViewClosedEventHandler;
            view.Disposed += this.ViewDisposedEventHandler;

            // The null-conditional call skips registration when Context.Data is null.
            this.DataContext?.InitDataConsumer(this);
        }

        protected Presenter(T view)
            : this(view, true)
        {
        }

        protected OpDbSecureConnectionInfo CompanyConnectionInfo { get; private set; }

        protected OpDbSecureConnectionInfo ConfigConnectionInfo { get; private set; }

        protected OpDbSecureConnectionInfo AdoConfigConnectionInfo { get; private set; }

        protected ProcedureId ProcedureId
        {
            get
            {
                return this.proceduralView_ != null ? this.proceduralView_.ProcedureId : ProcedureId.None;
            }
        }

        /// <summary>
        /// This is true only when a procedure is set, a user is logged in and this is the main
        /// presenter.
        /// </summary>
        protected virtual bool CheckPermissions
        {
            get
            {
                return this.CanCheckPermissions() && this.IsMainPresenter();
            }
        }

        protected virtual bool CheckLicences
        {
            get
            {
                return this.CanCheckPermissions() && this.IsMainPresenter();
            }
        }

        private bool CanCheckPermissions()
        {
            return this.ProcedureId != ProcedureId.None && this.Context.OptimaAccess.IsLoggedIn;
        }

        protected virtual bool BlockInCIV
        {
            get { return false; }
        }

        protected virtual ActionMode GetCurrentActionMode()
        {
            return ActionMode.Read;
        }

        public T View
        {
            get { return this.view_; }
        }

        public OptimaContext Context
        {
            get { return OptimaContext.Instance; }
        }

        protected IDataContext DataContext
        {
            get
            {
                return this.Context.Data;
            }
        }

        TS IPresenter.GetView<TS>()
        {
            return this.View as TS;
        }

        public void SetCompanyConnectionInfo(OpDbSecureConnectionInfo companyConnectionInfo)
        {
            this.CompanyConnectionInfo = companyConnectionInfo;
        }

        public void SetConfigConnectionInfo(OpDbSecureConnectionInfo configConnectionInfo)
        {
            this.ConfigConnectionInfo = configConnectionInfo;
        }

        public void SetAdoConfigConnectionInfo(OpDbSecureConnectionInfo adoConfigConnectionInfo)
        {
            this.AdoConfigConnectionInfo = adoConfigConnectionInfo;
        }

        protected virtual void OnLoad()
        {
        }

        protected virtual void OnClosing(CancelEventArgs e)
        {
        }

        protected virtual void OnClosed()
        {
        }

        protected virtual void OnDisposed()
        {
            this.view_.Initialized -= this.ViewInitializedEventHandler;
            this.view_.ViewClosing -= this.ViewClosingEventHandler;
            this.view_.ViewClosed -= this.ViewClosedEventHandler;
            this.view_.Disposed -= this.ViewDisposedEventHandler;
            // Load is added only in OnInitialize, but it is removed here as well; removing a
            // handler that was never added does nothing.
            this.view_.Load -= this.ViewLoadedEventHandler;
        }

        protected virtual void OnInitialize()
        {
            this.SetupViewMode();
            this.view_.Load += this.ViewLoadedEventHandler;
        }

        /// <summary>
        /// The license and permission calls take the action mode by ref and may change it. A result
        /// that differs from GetCurrentActionMode means the view must be locked.
        /// </summary>
        private void SetupViewMode()
        {
            var currentActionMode = this.GetCurrentActionMode();

            // Each check gets its own copy, so each result can be compared with the original mode
            // separately.
            var actionModeToCheck = currentActionMode;

            var actionModeForCheckAnalysis = currentActionMode;

            var lockViewSettled = false;

            if (this.CheckLicences &&
                this.Context.LicenseManager.GetLicenseType(
                    this.ProcedureId,
                    NoLicenseAction.Lock,
                    true,
                    ref actionModeForCheckAnalysis) == LicenseType.NoLicense)
            {
                // With no license the view is locked at once, and lockViewSettled stops a second
                // SetLockedMode call below.
                this.SetLockedMode();
                lockViewSettled = true;
            }

            if (this.CheckPermissions)
            {
                // The return value is ignored; only the mode written back through
                // actionModeToCheck is used.
                this.Context.LoginData.HasPermission(
                    this.ProcedureId,
                    ref actionModeToCheck,
                    NoPermissionAction.Lock,
                    false,
                    default(LicensePlan?));
            }

            if (this.BlockInCIV && this.Context.LoginData.CIV)
            {
                // The exception leaves the Initialized handler, so Load is never subscribed for
                // this view.
                throw new OptimaMessageException(OptimaMessageId.OperationNotAvailableInCivSession);
            }

            // Example: if the mode starts as Read and the permission check writes back a different
            // mode, the view is locked. A changed license-analysis mode counts only when
            // AnalysisPreviewModeSupported is true.
            if (!lockViewSettled &&
                (actionModeToCheck != currentActionMode ||
                 (this.AnalysisPreviewModeSupported && actionModeForCheckAnalysis != currentActionMode)))
            {
                this.SetLockedMode();
            }
        }

        protected virtual bool AnalysisPreviewModeSupported
        {
            get { return true; }
        }

        internal bool IsMainPresenter()
        {
            return this.isMainPresenter;
        }

        protected void SetLockedMode()
        {
            // Views that do not implement IComplexView are left editable.
            IComplexView view = this.View as IComplexView;
            const bool focusFirstAttribute = true;
            if (view != null) view.DisableEditing(focusFirstAttribute);
        }

        private void ViewDisposedEventHandler(object sender, EventArgs e)
        {
            this.OnDisposed();
        }

        private void ViewClosedEventHandler(object sender, EventArgs e)
        {
            this.OnClosed();
        }

        private void ViewClosingEventHandler(object sender, CancelEventArgs e)
        {
            this.OnClosing(e);
        }

        private void ViewInitializedEventHandler(object sender, EventArgs e)
        {
            this.OnInitialize();
        }

        private void ViewLoadedEventHandler(object sender, EventArgs e)
        {
            this.OnLoad();
        }

        public void OpenWebPage(string url)
        {
            new UrlRunner(this.Context).Run(url, string.Empty);
        }

        private readonly T view_;
        protected readonly bool isMainPresenter;
        private readonly IProceduralView proceduralView_;
    }
}

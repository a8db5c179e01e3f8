/*
 * Implements the login view interfaces for LoginPresenter tests. Settable properties hold what the
 * user filled in. Some callbacks append their own names to Calls, so a test can assert what the
 * presenter asked for, and the other members drop their input or return fixed values. Open raises
 * Initialized and then Load, which reach the presenter only once it is listening, so a test calls
 * Open after creating the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.Login;
using Optima.Common.View.MainViewInterfaces;

namespace OptimaCommonView.Tests
{
    /// <summary>
    /// The login dialog as the presenter sees it: the fields the user filled in, and a record of what the presenter
    /// asked of it. Its procedure is the one the real login window carries.
    /// </summary>
    internal sealed class FakeLoginView : ILoginView, IProceduralView
    {
        /// <summary>
        /// Method names in call order, with repeats kept; only the recording methods below add to
        /// the list.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        /// <summary>
        /// Only these two events are raised, from Open; the events below have empty accessors, so
        /// handlers added to them are dropped.
        /// </summary>
        public event EventHandler Initialized;
        public event EventHandler Load;
        public event CancelEventHandler ViewClosing { add { } remove { } }
        public event EventHandler ViewClosed { add { } remove { } }
        public event EventHandler Disposed { add { } remove { } }
        public event EventHandler LoginSuccessful { add { } remove { } }
        public event EventHandler LoginFailed { add { } remove { } }
        public event EventHandler LoginCancelled { add { } remove { } }

        /// <summary>
        /// ResumeLogin is the procedure name LoginPresenterTests expects to find in the licence
        /// refusal text.
        /// </summary>
        public ProcedureId ProcedureId => ProcedureId.ResumeLogin;

        /// <summary>Opens the dialog: the presenter initialises and loads (the operator and company lists).</summary>
        public void Open()
        {
            // The null-conditional calls let Open run with no subscribers, in which case it does
            // nothing.
            Initialized?.Invoke(this, EventArgs.Empty);
            Load?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// GetSelectedModules returns this same collection, so a test chooses modules by filling
        /// it.
        /// </summary>
        public ModuleCollection Modules { get; set; } = new ModuleCollection();

        /// <summary>
        /// Write-only properties accept the presenter's assignments and discard them.
        /// </summary>
        public ILoginData LoginData { set { } }
        public object CompanyDataSource { set { } }
        /// <summary>
        /// The chosen company and operator are preset by each test through these properties before
        /// Open.
        /// </summary>
        public string SelectedCompanyName { get; set; } = string.Empty;
        public int SelectedCompanyId { get; set; }
        public string SelectedOperatorName { get; set; } = string.Empty;
        public string Server { get; set; }
        public string ConfigDatabase { get; set; }
        public string FullKeyNumber { get; set; } = string.Empty;
        public string KeyServer { get; set; } = string.Empty;
        /// <summary>
        /// Fixed answers: the key server is the configuration server, the key has not changed, and
        /// no sign-in option other than the usual one is set.
        /// </summary>
        public bool KeyServerIsConfigServer => true;
        public bool KeyChanged => false;
        public string KeyNumber { get; set; } = string.Empty;
        public object KeyNumberDataSource { set { } }
        public bool IgnoreOtherHASPServerSettings { get; set; }
        public bool ShowPassword { set { } }
        public bool AllowServiceLogin { set { } }
        public bool AllowUserToChooseCompany { set { } }
        public string Password { get; set; } = string.Empty;
        public bool SelectedFullAnalisisMenu => false;
        public bool OperatorHasNoKnownPermissions => false;
        public StartupParameters StartupParameters { get; set; }
        public bool NoCompanyLogin => false;
        public bool NoLicenceLogin => false;
        public bool Visible => true;

        /// <summary>
        /// Returns the Modules instance itself, so changes the presenter makes to the result show
        /// in Modules.
        /// </summary>
        public ModuleCollection GetSelectedModules() => Modules;

        public void RefreshDropDown() { }
        public void ShowVersionInfo() { }
        public void HideKeyServerInfo() { }
        /// <summary>
        /// These record that the presenter asked for a missing field; an empty operator name, for
        /// example, leads to AskForOperator.
        /// </summary>
        public void AskForCompany() => Calls.Add(nameof(AskForCompany));
        public void AskForOperator() => Calls.Add(nameof(AskForOperator));
        public void AskForChangePassword() => Calls.Add(nameof(AskForChangePassword));
        public void SelectOperator() { }
        public void SelectFirm() { }
        public void SelectPassword() { }
        public void ClearCompany() { }
        /// <summary>
        /// Only the method name is recorded; the error text is dropped.
        /// </summary>
        public void CallHaspError(string errorDescription) => Calls.Add(nameof(CallHaspError));
        /// <summary>
        /// The outcome callbacks are recorded so a test can check that a refused sign-in never
        /// reached OnLoginSuccessful.
        /// </summary>
        public void OnLoginSuccessful() => Calls.Add(nameof(OnLoginSuccessful));
        public void OnLoginFailed() => Calls.Add(nameof(OnLoginFailed));
        public void OnLoginCancelled() => Calls.Add(nameof(OnLoginCancelled));
        public void OnReadOnlyModeTriggered() => Calls.Add(nameof(OnReadOnlyModeTriggered));
        public void OnOperatorChanged() { }
        public void OnCompanyChanged() { }
        /// <summary>
        /// Records the call instead of opening a conversion wizard.
        /// </summary>
        public void ShowFirmDatabaseConversionWizard(CDNBase.IFirm firm) => Calls.Add(nameof(ShowFirmDatabaseConversionWizard));
        public void NoCompanyLoginSetData(ILoginData data, string newOperatorName) { }
        public void OnComError(COMException exception) { }
        public void EnableControlsAfterPasswordOK() { }
        public void TryToLoginIntoKeyManager() { }
        public void RefreshActiveLicensePlan() { }
        public void HideLicenseErrorLabel() { }
        public void ShowLicenseErrorLabel(string message) { }
        public void ResetModules() { }
        public void Close() { }
        public void Dispose() { }
    }
}

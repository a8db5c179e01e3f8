/*
 * Login screen contract. It declares the LoginSuccessful, LoginFailed and LoginCancelled events,
 * plus public OnLoginSuccessful, OnLoginFailed and OnLoginCancelled methods of matching names.
 * Company, operator, password and key-server values are read/write. Data sources, LoginData and
 * switches such as ShowPassword are set-only. The Ask..., Select... and license-label methods let
 * the presenter move the dialog forward one step at a time.
 */
using System;
using System.Runtime.InteropServices;
using Optima.Common.View.MainViewInterfaces;

namespace Optima.Common.View.Login
{
	public interface ILoginView : IView, IDisposable
	{
		event EventHandler LoginSuccessful;

		event EventHandler LoginFailed;

		event EventHandler LoginCancelled;

		ILoginData LoginData { set; }

		object CompanyDataSource { set; }

		string SelectedCompanyName { get; }

		int SelectedCompanyId { get; set; }

		string SelectedOperatorName { get; set; }

		string Server { get; set; }

		string ConfigDatabase { get; set; }

		string FullKeyNumber { get; set; }

		string KeyServer { get; set; }

		bool KeyServerIsConfigServer { get; }

		bool KeyChanged { get; }

		string KeyNumber { get; set; }

		object KeyNumberDataSource { set; }

		bool IgnoreOtherHASPServerSettings { get; set; }

		bool ShowPassword { set; }

		bool AllowServiceLogin { set; }

		bool AllowUserToChooseCompany { set; }

		/// <summary>
		/// Read/write string, so both the presenter and the view can set it.
		/// </summary>
		string Password { get; set; }

		bool SelectedFullAnalisisMenu { get; }

		bool OperatorHasNoKnownPermissions { get; }

		void RefreshDropDown();

		void ShowVersionInfo();

		void HideKeyServerInfo();

		void AskForCompany();

		void AskForOperator();

		void AskForChangePassword();

		void SelectOperator();

		void SelectFirm();

		void SelectPassword();

		void ClearCompany();

		ModuleCollection GetSelectedModules();

		void CallHaspError(string errorDescription);

		void OnLoginSuccessful();

		void OnLoginFailed();

		void OnLoginCancelled();

		void OnReadOnlyModeTriggered();

		void OnOperatorChanged();

		void OnCompanyChanged();

		void ShowFirmDatabaseConversionWizard(CDNBase.IFirm firm);

		StartupParameters StartupParameters { get; set; }

		bool NoCompanyLogin { get; }

		bool NoLicenceLogin { get; }

		/// <summary>
		/// Takes an ILoginData and an operator name together, unlike the set-only LoginData
		/// property.
		/// </summary>
		void NoCompanyLoginSetData(ILoginData data, string newOperatorName);

		/// <summary>
		/// Receives the COMException itself, so the view can read its error code and message.
		/// </summary>
		void OnComError(COMException exception);

		void EnableControlsAfterPasswordOK();

		void TryToLoginIntoKeyManager();

		void RefreshActiveLicensePlan();

		void HideLicenseErrorLabel();

		void ShowLicenseErrorLabel(string message);

		void ResetModules();
	}
}

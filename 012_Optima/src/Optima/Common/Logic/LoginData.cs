using System.Security;
using Optima.Common.Enums;
using Optima.Base.Abstractions.License;
using Optima.Common.Exceptions;
using Optima.Common.Licensing;
using CDNBase;
using CDNHeal;
using Optima.Common.Helpers;
using FormMasks;

namespace Optima.Common.Logic
{
	/// <summary>
	/// Current user login data.
	/// </summary>
	public class LoginData : ILoginData
	{
		private readonly ProhibitionChecker _prohibitionProvider;
		private readonly OptimaContext _optimaContext;

		/// <summary>
		/// Creates instance of class. There is only one instance for optima sesion.
		/// </summary>
		public LoginData(OptimaContext optimaContext)
		{
			ConfigDatabaseName = string.Empty;
			_optimaContext = optimaContext;
			ServerName = string.Empty;
			LastOperatorName = string.Empty;
			RealPassword = new SecureString();
			Password = string.Empty;
			PasswordChk = string.Empty;
			StartCompanyName = string.Empty;
			Modules = new ModuleCollection();
			CurrentModules = new ModuleCollection();
			ModulesSelectedOnLoginWindow = new ModuleCollection();
			HavePassword = true;
			CompanyName = string.Empty;
			IsAdmin = false;
			FullAnalisisMenu = false;
			SelectedFullAnalisisMenu = false;
			StartCompanyId = 0;
			StartCompanyOnly = false;
			SimpleVersion = false;
			this.BlockFenvoVex = false;

			// The checker shares the context's prohibitions cache. Role lookups below therefore
			// use cached data.
			_prohibitionProvider = new ProhibitionChecker(optimaContext, optimaContext.ProhibitionsCache);
			// This subscribes for the lifetime of the login manager, which keeps this session
			// object alive.
			optimaContext.OptimaAccess.OptimaCoreLoginManager.LicensePlanChanged += LicensePlanChanged;
		}

		/// <summary>
		/// True when the signed-in access runs in CIV mode; false when there is no access object.
		/// </summary>
		public bool IsCivAccessGranted
		{
			get { return _optimaContext.OptimaAccess != null && _optimaContext.OptimaAccess.CIV; }
		}

        private void LicensePlanChanged(object _, LicensePlanChangedEventArgs eventArgs)
        {
	        // Only the Base licence plan keeps the full analysis menu. Moving to any other plan
	        // clears both flags, and returning to Base does not set them again.
	        FullAnalisisMenu &= eventArgs.NewLicensePlan == LicensePlan.Base;
	        SelectedFullAnalisisMenu &= eventArgs.NewLicensePlan == LicensePlan.Base;
        }

        /// <summary>
		/// Configuration database.
		/// </summary>
		public string ConfigDatabaseName { get; set; }

		/// <summary>
		/// Company name
		/// </summary>
		public string CompanyName { get; set; }

		/// <summary>
		/// Server name.
		/// </summary>
		public string ServerName { get; set; }

		/// <summary>
		/// Company identifier.
		/// </summary>
		public int CompanyId { get; set; }

		/// <summary>
		/// Determines whether the command line parameter "/civ" was specified. Has an impact on the "To date" fields.
		/// </summary>
		public bool CIV => _optimaContext.OptimaAccess.CIV;

		/// <summary>
		/// The last operator who logged in.
		/// </summary>
		public string LastOperatorName { get; set; }

        /// <summary>
        /// True if the last call to operatorGetProperties command was successful.
        /// </summary>
        public bool LastGetOperatorPropertiesResult { get; set; }

        /// <summary>
		/// Operator identifier.
		/// </summary>
		public int OperatorId { get; set; }

		/// <summary>
		/// User password (ant version)
		/// </summary>
		public SecureString RealPassword { get; set; }

		/// <summary>
		/// User password.
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Second user password.
		/// </summary>
		public string PasswordChk { get; set; }

		/// <summary>
		/// If <b>true</b> then operator has password.
		/// </summary>
		public bool HavePassword { get; set; }

		/// <summary>
		/// If <b>true</b> then operator is in admin group.
		/// </summary>
		public bool IsAdmin { get; set; }

		/// <summary>
		/// Gets operator object.
		/// </summary>
		/// <param name="session">Session</param>
		/// <returns>Convision class</returns>
		public IOperator GetOperator(IAdoSession session)
		{
			// An OperatorId of 0 means no operator is logged in, so no COM object is loaded and
			// null is returned.
			if (OperatorId != 0)
			{
				var comLoader = new OptimaComLoader(session, "{8B397C4C-BB03-4671-8655-01BA80CEF7B1}", "Ope_OpeId", OperatorId);
				return (IOperator)comLoader.CurrentItem;
			}

			return null;
		}

		/// <summary>
		/// Modules selected on login window.
		/// </summary>
		public ModuleCollection ModulesSelectedOnLoginWindow { get; }

		/// <summary>
		/// All modules.
		/// </summary>
		public ModuleCollection Modules { get; }

		/// <summary>
		/// Currently selected modules.
		/// </summary>
		public ModuleCollection CurrentModules { get; set; }

		/// <summary>
		/// Determines whether advanced menu is enabled.
		/// </summary>
		public bool FullAnalisisMenu { get; set; }

		/// <summary>
		/// Determines whether advanced menu is selected.
		/// </summary>
		public bool SelectedFullAnalisisMenu { get; set; }

		/// <summary>
		/// Identifies the initial company.
		/// </summary>
		public int StartCompanyId { get; set; }

		/// <summary>
		/// Specifies the initial company data.
		/// </summary>
		public string StartCompanyName { get; set; }

		/// <summary>
		/// Logon to only one srecfied company.
		/// </summary>
		public bool StartCompanyOnly { get; set; }

		/// <summary>
		/// Determines if simple version is currently selected.
		/// </summary>
		public bool SimpleVersion { get; set; }

		/// <summary>
		/// Convision login data - CDNBase object.
		/// </summary>
		public ILogin Login { get; set; }

		/// <summary>
		/// If true then user can't start kadry MAPI ActiveX control.
		/// </summary>
		public bool BlockFenvoVex { get; set; }

		private bool HasPermissionInternal(ProcedureId procedureId, ref ActionMode request, Prohibitions prohibitions,
			NoPermissionAction noPermissionAction, ProcedureInfo procedureInfo, bool checkWithLicences, bool checkViewPermissions, LicensePlan? licensePlan = null)
		{
			bool result = true;

			// ProcedureId.None means no check is needed, so it is always permitted.
			if (procedureId != ProcedureId.None)
			{
				// The caller may pass procedureInfo to avoid a second lookup. A null value is
				// resolved here.
				procedureInfo =procedureInfo ?? _optimaContext.ProcedureInfoManager.GetProcedure(procedureId);
				var exception = HasPermissionInternalFixed(procedureId, procedureInfo, noPermissionAction, ref request, prohibitions,
					checkWithLicences, checkViewPermissions, licensePlan);
				result = exception == null;

				if (!result)
				{
					ExceptionNoPermision(noPermissionAction, exception);
				}
			}

			return result;
		}

		private void ExceptionNoPermision(NoPermissionAction noPermissionAction, OptimaMessageException exception)
		{
			switch (noPermissionAction)
			{
				case NoPermissionAction.ShowNoPermisionMessage:
					_optimaContext.MessageShower.ShowMessage(exception);
					break;
				case NoPermissionAction.ThrowOptimaMessageException:
					// Rethrows the exception produced by the licence or role check. The
					// ReturnValue action falls to the default branch and stays silent.
					throw exception;
				default:
					break;
			}
		}

		private OptimaMessageException GetOptimaMessageException(ProcedureInfo procedureInfo)
		{
			return new OptimaMessageException(OptimaMessageId.NoPermissionToExecute, new MessageParameter(MessageParameters.NameOfObjectOrFunction, procedureInfo.UiName));
		}

		private OptimaMessageException HasPermissionInternalFixed(ProcedureId procedureId, ProcedureInfo procedureInfo, NoPermissionAction noPermissionAction, ref ActionMode request, Prohibitions prohibitions, bool checkWithLicences, bool checkViewPermissions,
			LicensePlan? licensePlan = null)
		{
			bool result = true;

			OptimaMessageException exception = null;

			if (checkWithLicences)
			{
				try
				{
					// A licence exception is captured here instead of being thrown. This lets
					// ExceptionNoPermision apply the caller's NoPermissionAction to it, just like
					// a role refusal.
					result = _optimaContext.LicenseManager.HasLicense(procedureId, ToNoLicenseAction(noPermissionAction), true, ref request, licensePlan);
				}
				catch (OptimaMessageException opex)
				{
					exception = opex;
					result = false;
				}
			}

			if (result)
			{
				// Role prohibitions are read only after the licence check has passed. An operator
				// with no role entry (null) keeps the licence result unchanged.
				var ifOperIsInRole = _prohibitionProvider.SelectProcedureMaskOrDefault(OperatorId, procedureId);

				if (ifOperIsInRole.HasValue)
				{
					var prohibitionInRole = (Prohibitions)ifOperIsInRole.Value;

					result = PermissionCheck(prohibitionInRole, prohibitions);

					// This is the view-only fallback. It applies only to a form opened for Edit
					// with exactly the prohibitions that Edit maps to. The request is downgraded
					// through the ref parameter, so the caller sees View.
					if (!result && checkViewPermissions && IsOpenView(request, prohibitions, procedureInfo))
					{
						request = ActionMode.View;
						result = PermissionCheck(prohibitionInRole, request.ToProhibitions(procedureInfo));
					}

					// When the role entry's Condition() is false, the result above is dropped:
					// forms are allowed and anything else is refused. This replaces even a
					// successful view fallback.
					if (ifOperIsInRole.Value.Condition() == false)
						result = procedureInfo.IsForm; // we don't check the right in such case, forms are blocked by license
				}
			}

			// An exception raised by the licence manager is kept as it is. The generic
			// no-permission message is built only when the refusal came from role prohibitions.
			if (!result && exception == null)
				exception = GetOptimaMessageException(procedureInfo);

			return exception;
		}

		/// <summary>
		/// Gets value indicating whether ActionMode <paramref name="request"/> changed from
		/// <see cref="ActionMode.Edit"/> to <see cref="ActionMode.View"/>
		/// </summary>
		/// <param name="request">Request.</param>
		/// <param name="prohibitions">Prohibitions.</param>
		/// <param name="procedureInfo">Lookup procedure info object.</param>
		/// <returns>
		///   <c>true</c> if request changed from <see cref="ActionMode.Edit"/> to <see cref="ActionMode.View"/>; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsOpenView(ActionMode request, Prohibitions prohibitions, ProcedureInfo procedureInfo)
		{
			return request == ActionMode.Edit &&
				   request.ToProhibitions(procedureInfo) == prohibitions &&
				   procedureInfo.IsForm;
		}

		private static Optima.Common.Licensing.NoLicenseAction ToNoLicenseAction(NoPermissionAction noPermissionAction)
		{
			// ReturnValue is the only action that asks the licence manager for a plain result.
			// Both showing a message and throwing need it to throw, so the exception can be caught
			// above.
			return noPermissionAction != NoPermissionAction.ReturnValue
				? Optima.Common.Licensing.NoLicenseAction.ThrowExceptionOnNoLicense
				: Optima.Common.Licensing.NoLicenseAction.ReturnValueOnNoLicense;
		}

		private bool HasPermissionInternal(ProcedureId procedureId, ref ActionMode request, Prohibitions prohibitions,
			NoPermissionAction noPermissionAction, bool checkWithLicences)
		{
			// This overload always checks view permissions. Its ref request may therefore come
			// back as View.
			return HasPermissionInternal(procedureId, ref request, prohibitions, noPermissionAction, null, checkWithLicences, true);
		}

		private bool CheckPermission(ProcedureId id, ref ActionMode request, NoPermissionAction noPermissionAction,
									 bool checkWithLicences, bool checkViewPermissions, LicensePlan? licensePlan = null)
		{
			if (id == ProcedureId.None)
			{
				return true;
			}

			ProcedureInfo procedureInfo = _optimaContext.ProcedureInfoManager.GetProcedure(id);
			Prohibitions prohibitions = request.ToProhibitions(procedureInfo);

			return HasPermissionInternal(id, ref request,
								prohibitions, noPermissionAction, procedureInfo, checkWithLicences, checkViewPermissions, licensePlan);
		}

		private bool PermissionCheck(Prohibitions bishOptPermis, Prohibitions bishGetPermis)
		{
			// A request with no bits always passes. Otherwise it is refused only when every
			// requested bit is prohibited. For example, with role Edit|Delete and request
			// Edit|Add, the AND gives Edit, which is not equal to Edit|Add, so the request is
			// allowed.
			return bishGetPermis == Prohibitions.None || (bishOptPermis & bishGetPermis) != bishGetPermis;
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="request">Modify access to check (not <see cref="ActionMode.None"/>).</param>
		/// <param name="noPermissionAction">The action that should be undertaken if there no permissions for specified action.</param>
		/// <param name="licensePlan">The required license plan - if different than current license plan.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, ref ActionMode request, NoPermissionAction noPermissionAction, LicensePlan? licensePlan = null)
		{
			return HasPermission(procedureId, ref request, noPermissionAction, true, licensePlan);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="request">Modify access to check (not <see cref="ActionMode.None"/>).</param>
		/// <param name="noPermissionAction">The action that should be undertaken if there no permissions for specified action.</param>
		/// <param name="checkWithLicences">Determines whether license permissions should be checked.</param>
		/// <param name="licensePlan">The required license plan - if different than current license plan.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, ref ActionMode request, NoPermissionAction noPermissionAction,
			bool checkWithLicences, LicensePlan? licensePlan = null)
		{
			return CheckPermission(procedureId, ref request, noPermissionAction, checkWithLicences, true, licensePlan);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="request">Modify access to check (not <see cref="ActionMode.None"/>).</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, ref ActionMode request)
		{
			return HasPermission(procedureId, ref request, NoPermissionAction.ThrowOptimaMessageException);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="request">Modify access to check.</param>
		/// <param name="noPermissionAction">The action that should be undertaken if there no permissions for specified action.</param>
		/// <param name="licensePlan">The required license plan - if different than current license plan.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, ActionMode request, NoPermissionAction noPermissionAction, LicensePlan? licensePlan = null)
		{
			return HasPermission(procedureId, ref request, noPermissionAction, licensePlan);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="request">Modify access to check.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, ActionMode request)
		{
			ActionMode requestCopy = request;
			// If the checker downgraded Edit to View, the requested mode was not granted and this
			// returns false. Callers of this overload never get a silent view-only answer.
			return HasPermission(procedureId, ref requestCopy) && requestCopy == request;
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId)
		{
			return HasPermission(procedureId, ActionMode.Edit);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="noPermissionAction">The action that should be undertaken if there no permissions for specified action.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, NoPermissionAction noPermissionAction)
		{
			return HasPermission(procedureId, ActionMode.Edit, noPermissionAction);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="noPermissionAction">The action that should be undertaken if there no permissions for specified action.</param>
		/// <param name="checkViewPermissions">Determines whether view prohibitions should be checked.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, NoPermissionAction noPermissionAction, bool checkViewPermissions)
		{
			ActionMode request = ActionMode.Edit;
			return CheckPermission(procedureId, ref request, noPermissionAction,
				              true, checkViewPermissions);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="prohibitions">Prohibitions to check (not <see cref="Prohibitions.None"/>).</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, Prohibitions prohibitions)
		{
			return HasPermission(procedureId, prohibitions, NoPermissionAction.ThrowOptimaMessageException);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="prohibitions">Prohibitions to check (not <see cref="Prohibitions.None"/>).</param>
		/// <param name="noPermissionAction">The action that should be undertaken if there no permissions for specified action.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, Prohibitions prohibitions, NoPermissionAction noPermissionAction)
		{
			return HasPermission(procedureId, prohibitions, noPermissionAction, true);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="prohibitions">Prohibitions to check (not <see cref="Prohibitions.None"/>).</param>
		/// <param name="noPermissionAction">The action that should be undertaker if there no permissions for specified action.</param>
		/// <param name="checkWithLicences">Determines whether license permissions should be checked.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, Prohibitions prohibitions, NoPermissionAction noPermissionAction,
			bool checkWithLicences)
		{
			var request = ActionMode.Edit;
			// Edit is passed only as the mode for a possible view fallback. The check itself uses
			// the prohibitions given by the caller.
			return HasPermissionInternal(procedureId, ref request, prohibitions, noPermissionAction, checkWithLicences);
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <param name="prohibitions">Prohibitions to check (not <see cref="Prohibitions.None"/>).</param>
		/// <param name="noPermissionAction">The action that should be undertaker if there no permissions for specified action.</param>
		/// <param name="checkWithLicences">Determines whether license permissions should be checked.</param>
		/// <param name="checkViewPermissions">Determines whether view prohibitions should be checked.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermission(ProcedureId procedureId, Prohibitions prohibitions, NoPermissionAction noPermissionAction,
			  bool checkWithLicences, bool checkViewPermissions)
		{
			var request = ActionMode.Edit;
			if (procedureId != ProcedureId.None)
			{
				ProcedureInfo procedureInfo = _optimaContext.ProcedureInfoManager.GetProcedure(procedureId);
				return HasPermissionInternal(procedureId, ref request, prohibitions,
					noPermissionAction, procedureInfo, checkWithLicences, checkViewPermissions);
			}

			return true;
		}

		/// <summary>
		/// Checks if user has permission to edit.
		/// Method doesn't throw any exception or show any message.
		/// </summary>
		/// <param name="procedureId">Procedure id.</param>
		/// <returns>
		///   <c>true</c> if has permission; otherwise, <c>false</c>.
		/// </returns>
		public bool HasPermissionNonError(ProcedureId procedureId)
		{
			// ReturnValue makes the whole chain, licence included, return false without throwing
			// or showing a message.
			return HasPermission(procedureId, Prohibitions.Edit, NoPermissionAction.ReturnValue);
		}

        /// <summary>
        /// Checks if user would have permission to edit if he was assigned to passed module(s).
        /// </summary>
        /// <param name="procedureId">Procedure id.</param>
        /// <param name="request">Modify access to check (not <see cref="ActionMode.None"/>).</param>
        /// <param name="noPermissionAction">The action that should be undertaken if there no permissions for specified action.</param>
        /// <param name="moduleCollection">Modules to check.</param>
        /// <param name="licensePlan">The required license plan - if different than current license plan.</param>
        /// <returns>
        ///   <c>true</c> if has permission; otherwise, <c>false</c>.
        /// </returns>
        public bool WouldHavePermission(ProcedureId procedureId, ActionMode request, NoPermissionAction noPermissionAction, ModuleCollection moduleCollection, LicensePlan? licensePlan = null)
        {
            bool result = true;

		    if (procedureId != ProcedureId.None)
		    {
		        ProcedureInfo procedureInfo = _optimaContext.ProcedureInfoManager.GetProcedure(procedureId);
		        // This mirrors HasPermissionInternal, but the licence check is done against the
		        // target modules instead of the current ones. Both licence and view checks are
		        // always on here.
		        var exception = WouldHavePermissionInternal(procedureId, procedureInfo, noPermissionAction, ref request,
		            request.ToProhibitions(procedureInfo), true, true, moduleCollection, licensePlan);
		        result = exception == null;

		        if (!result)
		        {
		            ExceptionNoPermision(noPermissionAction, exception);
		        }
		    }

		    return result;
        }

		private OptimaMessageException WouldHavePermissionInternal(ProcedureId procedureId, ProcedureInfo procedureInfo, 
			NoPermissionAction noPermissionAction, ref ActionMode request, Prohibitions prohibitions,
			bool checkWithLicences, bool checkViewPermissions, ModuleCollection targetModules, LicensePlan? licensePlan = null)
		{
			bool result = true;

            OptimaMessageException exception = null;

            if (checkWithLicences)
            {
                try
                {
                    result = _optimaContext.LicenseManager.WouldHaveLicense(procedureId, ToNoLicenseAction(noPermissionAction), ref request, targetModules, licensePlan);
                }
                catch (OptimaMessageException opex)
                {
                    exception = opex;
                    result = false;
                }
            }

            if (result)
            {
                var ifOperIsInRole = _prohibitionProvider.SelectProcedureMaskOrDefault(OperatorId, procedureId);

                if (ifOperIsInRole.HasValue)
                {
                    var prohibitionInRole = (Prohibitions)ifOperIsInRole.Value;

                    result = PermissionCheck(prohibitionInRole, prohibitions);

                    if (!result && checkViewPermissions && IsOpenView(request, prohibitions, procedureInfo))
                    {
                        request = ActionMode.View;
                        result = PermissionCheck(prohibitionInRole, request.ToProhibitions(procedureInfo));
                    }

                    // Same override as in HasPermissionInternalFixed: a false Condition() allows
                    // forms only.
                    if (ifOperIsInRole.Value.Condition() == false)
                        result = procedureInfo.IsForm; // we don't check the right in such case, forms are blocked by license
                }
            }

            if (!result && exception == null)
	            exception = GetOptimaMessageException(procedureInfo);

            return exception;
        }

		/// <summary>
		/// <c>true</c> if the operator has an e-mail account defined;
		/// <c>false</c> otherwise.
		/// </summary>
		public bool EmailAccountDefined
		{
			get
			{
				// This throws if Login has not been set yet, or if OperatorParam does not
				// implement IParametryOperatora.
				return ((IParametryOperatora)Login.OperatorParam).EMailAccountDefined > 0;
			}
		}
		#region ILoginData Members

		/// <summary>
		/// <c>true</c> if the application works in read-only mode;
		/// <c>false</c> otherwise.
		/// </summary>
		public bool ReadOnlyMode
		{
			get
			{
				// If there is no application object, or if reading the key state fails inside
				// ComHelper.Try, the result defaults to read-only.
				bool result = true;
				if (_optimaContext.OptimaAccess != null && _optimaContext.OptimaAccess.Application != null)
				{
					ComHelper.Try(() =>
					{
						// A key state of 1 is read-only. DemoMode tests 2, so the two modes never
						// hold together while the state can be read.
						result = _optimaContext.OptimaAccess.Application.HASPKeyState == 1;
					});
				}
				return result;
			}
		}

		/// <summary>
		/// Determines whether the application works in demo mode.
		/// </summary>
		public bool DemoMode
		{
			get
			{
				// If the state cannot be read, this also defaults to true. Both ReadOnlyMode and
				// DemoMode then report true.
				bool result = true;
				if (_optimaContext.OptimaAccess != null && _optimaContext.OptimaAccess.Application != null)
				{
					ComHelper.Try(() =>
					{
						result = _optimaContext.OptimaAccess.Application.HASPKeyState == 2;
					});
				}
				return result;
			}
		}


		#endregion
	}
}

/*
 * Describes the current login's state and its permission checks: connection and company
 * identifiers, operator identity and credentials, module collections, mode flags and a family of
 * HasPermission overloads. Most members are read-write, so an implementation holds state that the
 * login process fills in; the mode flags, email flag and all module collections but CurrentModules
 * are read-only here. Each permission check takes a ProcedureId plus optional action mode,
 * prohibitions, no-permission action, licence and view-check options.
 */
using System.Security;
using CDNBase;
using CDNHeal;
using Optima.Base.Abstractions.License;
using Optima.Common.Licensing;

namespace Optima.Common
{
	/// <summary>
	/// The current login: the company and operator chosen, the operator's modules and rights. Members as the
	/// context's callers use them.
	/// </summary>
	public interface ILoginData
	{
		string ConfigDatabaseName { get; set; }
		string CompanyName { get; set; }
		string ServerName { get; set; }
		int CompanyId { get; set; }
		string LastOperatorName { get; set; }
		bool LastGetOperatorPropertiesResult { get; set; }
		int OperatorId { get; set; }
		/// <summary>
		/// Three password forms sit side by side: a SecureString, a plain string and a check
		/// string, with HavePassword as a separate flag; each is set on its own, so keeping them
		/// consistent falls to whoever sets them.
		/// </summary>
		SecureString RealPassword { get; set; }
		string Password { get; set; }
		string PasswordChk { get; set; }
		bool HavePassword { get; set; }
		bool IsAdmin { get; set; }
		/// <summary>True when the signed-in access runs in CIV mode (IOptimaAccess.CIV); false before sign-in.</summary>
		bool IsCivAccessGranted { get; }
		/// <summary>
		/// Of the three module collections, the login-window selection and Modules are read-only,
		/// while CurrentModules can be replaced by callers.
		/// </summary>
		ModuleCollection ModulesSelectedOnLoginWindow { get; }
		ModuleCollection Modules { get; }
		ModuleCollection CurrentModules { get; set; }
		bool FullAnalisisMenu { get; set; }
		bool SelectedFullAnalisisMenu { get; set; }
		int StartCompanyId { get; set; }
		string StartCompanyName { get; set; }
		bool StartCompanyOnly { get; set; }
		bool SimpleVersion { get; set; }
		ILogin Login { get; set; }
		bool BlockFenvoVex { get; set; }
		bool EmailAccountDefined { get; }

		/// <summary>The program works read-only (the key could not be read).</summary>
		bool ReadOnlyMode { get; }

		/// <summary>The program works in demo mode.</summary>
		bool DemoMode { get; }
		/// <summary>The session runs in CIV mode (OptimaAccess.CIV).</summary>
		bool CIV { get; }

		/// <summary>
		/// Needs a session supplied by the caller; the interface holds none of its own.
		/// </summary>
		IOperator GetOperator(IAdoSession session);

		/// <summary>
		/// Overloads with ref ActionMode let the implementation change the caller's requested mode;
		/// the others pass it by value. LicensePlan defaults to null when omitted.
		/// </summary>
		bool HasPermission(ProcedureId procedureId, ref ActionMode request, NoPermissionAction noPermissionAction, LicensePlan? licensePlan = null);
		bool HasPermission(ProcedureId procedureId, ref ActionMode request, NoPermissionAction noPermissionAction, bool checkWithLicences, LicensePlan? licensePlan = null);
		bool HasPermission(ProcedureId procedureId, ref ActionMode request);
		bool HasPermission(ProcedureId procedureId, ActionMode request, NoPermissionAction noPermissionAction, LicensePlan? licensePlan = null);
		bool HasPermission(ProcedureId procedureId, ActionMode request);
		bool HasPermission(ProcedureId procedureId);
		bool HasPermission(ProcedureId procedureId, NoPermissionAction noPermissionAction);
		bool HasPermission(ProcedureId procedureId, NoPermissionAction noPermissionAction, bool checkViewPermissions);
		bool HasPermission(ProcedureId procedureId, Prohibitions prohibitions);
		bool HasPermission(ProcedureId procedureId, Prohibitions prohibitions, NoPermissionAction noPermissionAction);
		bool HasPermission(ProcedureId procedureId, Prohibitions prohibitions, NoPermissionAction noPermissionAction, bool checkWithLicences);
		bool HasPermission(ProcedureId procedureId, Prohibitions prohibitions, NoPermissionAction noPermissionAction, bool checkWithLicences, bool checkViewPermissions);
		bool HasPermissionNonError(ProcedureId procedureId);
		/// <summary>
		/// Unlike the HasPermission overloads, takes the module collection to check against as an
		/// argument.
		/// </summary>
		bool WouldHavePermission(ProcedureId procedureId, ActionMode request, NoPermissionAction noPermissionAction, ModuleCollection moduleCollection, LicensePlan? licensePlan = null);
	}
}

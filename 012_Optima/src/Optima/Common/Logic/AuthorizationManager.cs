/*
 * Lets callers demand access to a procedure and relies on HasPermission itself to raise an error
 * when the permission is missing. The overloads all lead into the two-argument form, with View as
 * the default mode. The CIV variant runs that check first, then throws the given message, access
 * denied by default, when the login has CIV set. CheckPermissionNonError returns the result
 * instead of throwing.
 */
using Optima.Common.Exceptions;
using Optima.Common.Licensing;

namespace Optima.Common.Logic
{
	///<summary>
	///Klasa wyposażona w metody pomocnicze do weryfikacji czy operator posiada
	///dostęp do wszystkich ProcedureId - alternatywa dla funkcji HasPermission
	///</summary>
	public class AuthorizationManager
	{
		private readonly IOptimaContext _context;

		public AuthorizationManager(IOptimaContext context)
		{
			_context = context;
		}

		public void CheckPermission(ProcedureId procedureId, ActionMode request)
		{
			_context.LoginData.HasPermission(procedureId, request, NoPermissionAction.ThrowError);
		}

		public void CheckPermission(ProcedureId procedureId) => CheckPermission(procedureId, ActionMode.View);

		public void CheckPermission(ProcedureId procedureId, bool blockInCIV)
			=> CheckPermission(procedureId, blockInCIV, OptimaMessageId.DEV_AccessDenied);

		public void CheckPermission(ProcedureId procedureId, bool blockInCIV, OptimaMessageId msgId)
		{
			CheckPermission(procedureId, ActionMode.View);
			if (blockInCIV && _context.LoginData.CIV)
			{
				throw new OptimaMessageException(msgId);
			}
		}

		public bool CheckPermissionNonError(ProcedureId procedureId)
		{
			return _context.LoginData.HasPermission(procedureId, ActionMode.View);
		}
	}
}

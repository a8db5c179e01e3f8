/*
 * Nested enum numbering the token information classes passed to the Win32 token information
 * functions.
 */
namespace Optima.Common.Helpers
{
	public partial class VirtualizationOnUac
	{
		/// <summary>
		/// TOKEN_INFORMATION_CLASS of GetTokenInformation/SetTokenInformation (winnt.h numbering).
		/// </summary>
		public enum TOKEN_INFORMATION_CLASS
		{
			/// <summary>
			/// Only the first value is explicit; the rest count up by one, ending at
			/// TokenVirtualizationEnabled = 24, so inserting a member shifts every later value.
			/// </summary>
			TokenUser = 1,
			TokenGroups,
			TokenPrivileges,
			TokenOwner,
			TokenPrimaryGroup,
			TokenDefaultDacl,
			TokenSource,
			TokenType,
			TokenImpersonationLevel,
			TokenStatistics,
			TokenRestrictedSids,
			TokenSessionId,
			TokenGroupsAndPrivileges,
			TokenSessionReference,
			TokenSandBoxInert,
			TokenAuditPolicy,
			TokenOrigin,
			TokenElevationType,
			TokenLinkedToken,
			TokenElevation,
			TokenHasRestrictions,
			TokenAccessInformation,
			TokenVirtualizationAllowed,
			TokenVirtualizationEnabled
		}
	}
}

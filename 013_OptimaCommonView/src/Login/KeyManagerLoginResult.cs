/*
 * Failure is the first member and has value 0, so a default or unset result reads as Failure.
 */
namespace Optima.Common.View.Login
{
	public enum KeyManagerLoginResult
	{
		Failure,
		Success,
		AccessDenied
	}
}

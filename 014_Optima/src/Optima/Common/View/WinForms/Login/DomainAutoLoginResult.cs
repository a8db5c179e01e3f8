/*
 * Outcome of an automatic domain login: success, cancelled, or failed.
 */
namespace Optima.Common.View.WinForms.Login
{
	public enum DomainAutoLoginResult
	{
		Success, CanceledLogin, Failed
	}
}

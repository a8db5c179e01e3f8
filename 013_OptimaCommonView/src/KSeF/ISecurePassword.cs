/*
 * Adds one read/write UseFakeValue flag, which each of the four KSeF views inherits.
 */
namespace Optima.Common.View.KSeF
{
	public interface ISecurePassword
	{
		bool UseFakeValue { get; set; }
	}
}

/*
 * Declares two separate parameterless reset operations, Clear and ResetState.
 */
namespace Resetting;

internal interface IResettable
{
	void Clear();

	void ResetState();
}

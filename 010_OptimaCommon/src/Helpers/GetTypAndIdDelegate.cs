/*
 * Delegate type for a parameterless callback that returns a TypAndId value.
 */
namespace Optima.Common.Helpers
{
	public delegate TypAndId GetTypAndIdDelegate();
}

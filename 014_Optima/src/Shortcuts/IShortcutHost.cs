/*
 * Read-only flag on whether shortcuts still fire while the implementer is invisible.
 */
namespace Shortcuts;

internal interface IShortcutHost
{
	bool FireShortcutWhenInvisible { get; }
}

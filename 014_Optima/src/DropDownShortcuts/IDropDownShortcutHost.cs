/*
 * Holds a readable and writable DevExpress BarShortcut that is tied to opening a drop-down.
 */
using DevExpress.XtraBars;

namespace DropDownShortcuts;

internal interface IDropDownShortcutHost
{
	BarShortcut DropDownShortcut { get; set; }
}

/*
 * Kinds of action recorded by the log writer. Numbering starts at 1, so zero matches no member.
 */
namespace Optima.Common.View.WinForms.ML
{
    public enum MlLogActions
    {
        Message = 1,
        TabChange,
        EditorValueChange,
        ButtonClick,
        SublistItemAdded,
        SublistItemChanged,
        SublistItemsDeleted,
        ViewClosed,
        RibbonItemClick,
        RibbonShortcutPressed,
        NavBarLinkClicked
    }
}

using Optima.Common;

namespace Optima.Common.View
{
  public static class EditModeExtensions
  {
    /// <summary>
    /// Converts an edit mode to an action mode; any mode other than Add or Change becomes
    /// ActionMode.Please.
    /// </summary>
    public static ActionMode ToActionMode(this EditMode mode)
    {
      switch (mode)
      {
        case EditMode.Add:
          return ActionMode.Add;
        case EditMode.Change:
          return ActionMode.Change;
        default:
          return ActionMode.Please;
      }
    }
  }
}

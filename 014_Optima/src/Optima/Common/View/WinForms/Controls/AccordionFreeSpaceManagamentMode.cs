/*
 * Ways an accordion uses free space: enlarge the focused group, fit children, or expand as many
 * groups as possible.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public enum AccordionFreeSpaceManagamentMode
  {
    EnlargeFocusedGroup,
    AdjustSizeToChildrenControls,
    ExpandAsManyGroupsAsPossible,
    ExpandAsManyGroupsAsPossibleAndEnlargeDefaultExpandedGroup
  }
}

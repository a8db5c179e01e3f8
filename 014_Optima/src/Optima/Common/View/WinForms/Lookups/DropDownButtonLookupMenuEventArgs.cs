using System;
using Optima.Common.View.WinForms.Components;

namespace Optima.Common.View.WinForms.Lookups
{
  /// <summary>
  /// Provides data for the dropdown button lookup's popup menu event.
  /// </summary>
  public class DropDownButtonLookupMenuEventArgs : EventArgs
  {
    private OpPopupMenu buttonMenu = null;

    /// <summary>
    /// Initializes a new instance of the DropDownButtonLookupMenuEventArgs.
    /// </summary>
    /// <param name="buttonMenu">The dropdown button's default popup menu.</param>
    public DropDownButtonLookupMenuEventArgs(OpPopupMenu buttonMenu)
    {
      // The menu is stored exactly as passed. A null argument is not rejected, so ButtonMenu may
      // return null.
      this.buttonMenu = buttonMenu;
    }

    /// <summary>
    /// Gets the dropdown button's default popup menu, which is to be shown in the button's dropdown.
    /// </summary>
    public OpPopupMenu ButtonMenu
    {
      get
      {
        return buttonMenu;
      }
    }
  }
}

/*
 * Contract for a control keeping a collection of custom DevExpress menu items, with add and remove
 * calls and a BeforePopupMenu event carrying MenuEventArgs.
 */
namespace Optima.Common.View.WinForms.Controls
{
  using System;

  using DevExpress.Utils.Menu;

  using Optima.Common.View.WinForms.Controls.Infrastructure;

  public interface ICustomMenuItemsControl
  { 
    void AddCustomMenuItem(DXMenuItem item); 
    void RemoveCustomMenuItem(DXMenuItem item);
    DXMenuItemCollection CustomMenuItems { get; }
    event EventHandler<MenuEventArgs> BeforePopupMenu;  
  }
}

/*
 * Generic popup-menu contract for multi insert, where T is the item value raised through OnClick.
 * InitializePopupMenu binds the menu to a drop-down insert button and optionally to one or more
 * parent grid views; SetDefaultItem and ClearDefaultItem manage the default item that
 * InvokeDefaultItem acts on, and two GetIsValidDelegate properties decide which items are hidden
 * or disabled.
 */
using System;
using System.Windows.Forms;

using DevExpress.Utils.Menu;

using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;

using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace Optima.Common.View.WinForms.Components
{
  /// <summary>
  /// Popup menu for multi insert of documents.
  /// </summary>
  public interface IOpMultiInsertPopupMenu<T>
  {
    void InitializePopupMenu(OpDropDownButton insertButton);
    void InitializePopupMenu(OpDropDownButton insertButton, OpGridViewBase parentGridView);
    /// <summary>
    /// Omitted flags default to setDefaultItemToFirst true, hideInsertButtonIfNoMenu false and
    /// changeTooltip true.
    /// </summary>
    void InitializePopupMenu(OpDropDownButton insertButton, OpGridViewBase[] parentGridViews, 
      bool setDefaultItemToFirst = true, bool hideInsertButtonIfNoMenu = false, bool changeTooltip = true);
    void ClearDefaultItem();
    void SetDefaultItem(T defaultItem, bool changeTooltip = true);
    GetIsValidDelegate MakeMenuItemHidden { get; set; }
    GetIsValidDelegate MakeMenuItemDisabled { get; set; }
    event EventHandler<ValueEventArgs<T>> OnClick;
    void Dispose();
    void InvokeDefaultItem();
  }
}

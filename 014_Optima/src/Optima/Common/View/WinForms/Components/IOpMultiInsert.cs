/*
 * Contract for a disposable multi-insert helper: InitializePopupMenu ties it to a form, a
 * drop-down insert button and a grid view, InvokeDefaultItem runs the default choice, and
 * OnAddDocument reports chosen documents as a TypAndId array.
 */
using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace Optima.Common.View.WinForms.Components
{
  using System;
  
  using DevExpress.Utils.Menu;
  using DevExpress.XtraEditors;

  using Optima.Common.Helpers;
  using Optima.Common.View.WinForms.Analizy;
  using Optima.Common.View.WinForms.Controls;
  using Optima.Common.View.WinForms.Controls.GridViews;

  /// <summary>
  /// Logic for multi insert of documents.
  /// </summary>
  public interface IOpMultiInsert : IDisposable
  {
    void InitializePopupMenu(OpForm parentFormView, OpDropDownButton insertButton, OpGridViewBase gridView);
    void InvokeDefaultItem();
    event System.EventHandler<ValueEventArgs<TypAndId[]>> OnAddDocument;
  }
}

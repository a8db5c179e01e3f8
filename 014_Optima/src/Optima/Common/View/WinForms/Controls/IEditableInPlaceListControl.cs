/*
 * Sublist control that edits items in place: AddItem or EditCurrentItem start editing, EndEdit
 * returns a bool, and events report validation, saves and cancellations.
 */
namespace Optima.Common.View.WinForms.Controls
{
  using System;

  using Optima.Common.View.Presenters.ListEventArgs;

  public interface IEditableInPlaceListControl : ISublistControl
  {
    event EventHandler<ValidatingEditInPlaceListEventArgs> ValidatingItem;
    event EventHandler<EditInPlaceListEventArgs> ItemSaved;
    event EventHandler<EditInPlaceListEventArgs> ItemCancelled;

    bool IsEditing { get; }
    bool IsNewItemEditing { get; }

    void AddItem();
    void EditCurrentItem();
    bool EndEdit();
  }
}

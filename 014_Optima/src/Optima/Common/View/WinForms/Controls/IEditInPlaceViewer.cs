/*
 * In-place editing contract: add or edit an item, then end it (returning bool) or cancel, and
 * validate the current item.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IEditInPlaceViewer
  {
    bool IsEditing { get; }
    bool IsNewItemEditing { get; }

    void AddNewItem();
    void EditCurrentItem();
    bool EndEdit();
    void CancelEdit();
    bool ValidateCurrentItem();
  }
}

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpTreeListColumn = Optima.Common.View.WinForms.Controls.OpTreeListColumn;
namespace Priteno.Common.View.WinForms.Controls
{
  public static class OpTreeListColumnExtension
  {
    /// <summary>
    /// Metoda pozwala opczjonalnie umożliwić personalizację widoczności kolumny
    /// </summary>
    /// <param name="AControl"></param>
    /// <param name="AValue"></param>
    public static void AllowCustomizeInRuntime(this OpTreeListColumn AControl, bool AValue)
    {
      // Both customization-form options follow AValue together, so a column the user may drag out
      // of the view is also listed in the customization form.
      AControl.OptionsColumn.AllowMoveToCustomizationForm = AValue;
      AControl.OptionsColumn.ShowInCustomizationForm = AValue;
    }

    /// <summary>
    /// Metoda widoczności kolumny 
    /// </summary>
    /// <param name="AControl"></param>
    /// <param name="AValue"> true - ukrywa / false -pokazuje kolumnę</param>
    public static void HideColumn(this OpTreeListColumn AControl, bool AValue)
    {
      // AValue is inverted: true hides the column and also keeps it out of the customization form,
      // so users cannot restore it.
      AControl.Visible = !AValue;
      AControl.OptionsColumn.AllowMoveToCustomizationForm = !AValue;
      AControl.OptionsColumn.ShowInCustomizationForm = !AValue;
    }
  }
}

/*
 * Resolves identifiers for views by reflection: a control's ViewId, from the control itself or
 * from a ViewAttribute on its type, and a view type's procedure from ProcedureAttribute.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms {
  public static class ViewAttributeHelper {
    public static ViewId GetViewId(Control control) {
      return GetViewId(control, false);
    }

    /// <summary>
    /// Unless fromAttribute is set, a control implementing IIdentifiedView answers for itself.
    /// Otherwise the first ViewAttribute found on its type is used, and with none the result is
    /// default(ViewId).
    /// </summary>
    public static ViewId GetViewId(Control control, bool fromAttribute) {
      if (!fromAttribute && control is IIdentifiedView)
        return ((IIdentifiedView)control).ViewId;
      return System.Attribute.GetCustomAttributes(control.GetType())
                                .OfType<ViewAttribute>()
                                .Select(attr => attr.Id)
                                .FirstOrDefault();
    }

    /// <summary>
    /// The procedure of a view type from its ProcedureAttribute (inherited ones included); null when it has none.
    /// </summary>
    public static Optima.Common.ProcedureId? GetProcedureId(Type viewType) {
      var attribute = (ProcedureAttribute)System.Attribute.GetCustomAttribute(viewType, typeof(ProcedureAttribute), true);
      return attribute != null ? attribute.ProcedureId : (Optima.Common.ProcedureId?)null;
    }
  }
}

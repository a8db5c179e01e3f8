/*
 * Sets a control's name as its tooltip, or, inside an OpUserControl, the names from that user
 * control down to the control, one per line; BaseControl editors use their ToolTip property,
 * others the default ToolTipController.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Common;

namespace ToolTips
{
  internal static class ToolTipHelper
  {
    public static void AssignToolTip(Control control)
    {
      String toolTip = control.Name;

      var uc = ControlHelper.FindParent<OpUserControl>(control);

      if (uc != null)
      {
        var controlNameBilder = new StringBuilder();
        Control currentControl = control;

        // Walks up the parents, prepending names and skipping Panels; e.g. okButton in a panel in
        // orderEditor gives orderEditor, newline, okButton.
        while (!Object.ReferenceEquals(currentControl, uc))
        {
          if (!(currentControl is Panel))
          {
            if (controlNameBilder.Length > 0)
            {
              controlNameBilder.Insert(0, Environment.NewLine);
            }

            controlNameBilder.Insert(0, currentControl.Name);
          }

          currentControl = currentControl.Parent;
        }

        if (controlNameBilder.Length > 0)
        {
          controlNameBilder.Insert(0, Environment.NewLine);
        }
        // Here currentControl is the user control itself.
        controlNameBilder.Insert(0, currentControl.Name);

        toolTip = controlNameBilder.ToString();
      }

      var baseEdit = control as BaseControl;

      if (baseEdit != null)
      {
        baseEdit.ToolTip = toolTip;
      }
      else
      {
        ToolTipController.DefaultController.SetToolTip(control, toolTip);
      }
    }
  }
}

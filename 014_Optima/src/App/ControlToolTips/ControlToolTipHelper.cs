/*
 * Sets a tooltip that names a control. When the control sits inside an OpUserControl, the tooltip
 * lists the names on the path from that user control down to the control, one per line, skipping
 * Panel containers. The text goes to the control's own ToolTip property when it is a DevExpress
 * BaseControl, and to the default ToolTipController otherwise.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Common;

namespace App.ControlToolTips
{
    internal static class ControlToolTipHelper
    {
        /// <summary>
        /// ToolTip
        /// </summary>
        public static void SetControlNameToolTip(Control control)
        {
            string toolTipText = control.Name;
            OpUserControl userControl = ControlHelper.FindParent<OpUserControl>(control);

            if (userControl != null)
            {
                var fullName = new System.Text.StringBuilder();
                var parent = control;
                // Walks up the Parent links and prepends each name. For example, user control "uc"
                // > Panel "p" > "grid" gives "uc", a newline, then "grid".
                while (parent != userControl)
                {
                    if (!(parent is Panel))
                    {
                        if (fullName.Length > 0)
                        {
                            fullName.Insert(0, Environment.NewLine);
                        }

                        fullName.Insert(0, parent.Name);
                    }

                    parent = parent.Parent;
                }

                // If every level was a Panel, only the user control's name remains, with no
                // leading blank line.
                if (fullName.Length > 0)
                {
                    fullName.Insert(0, Environment.NewLine);
                }

                fullName.Insert(0, parent.Name);

                toolTipText = fullName.ToString();
            }

            if (control is BaseControl setToopTipControl)
            {
                setToopTipControl.ToolTip = toolTipText;
            }
            else
            {
                // standardowy API tooltipów dla kontrolek nie wspierających tooltipów z DevExpress
                ToolTipController.DefaultController.SetToolTip(control, toolTipText);
            }
        }
    }
}

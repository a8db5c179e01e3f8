/*
 * A design-time OpLabel, hidden from the toolbox, whose only change is attaching OpControlDesigner
 * to the control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using ControlDesigners;
using DevExpress.XtraEditors;

namespace OpLabelDesign {
    [ToolboxItem(false)]
    [Designer(typeof (OpControlDesigner))]
    class DesignTimeOpLabel : OpLabel {

        #region Construction

        public DesignTimeOpLabel()
        {
        }

        #endregion

    }
}

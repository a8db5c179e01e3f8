/*
 * A design-time OpCheckBox, hidden from the toolbox, whose only change is attaching
 * OpControlDesigner to the control.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using ControlDesigners;

namespace OpCheckBoxDesign
{
    [ToolboxItem(false)]
    [Designer(typeof (OpControlDesigner))]
    class DesignTimeOpCheckBox : OpCheckBox
    {

        #region Construction

        public DesignTimeOpCheckBox()
        {
        }

        #endregion
    }
}

using System.ComponentModel;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Design.Designers;


namespace Optima.Common.View.WinForms.Design.Controls
{
    [ToolboxItem(false)]
    [Designer(typeof(OpGroupDesigner))]
    public class OpGroupInDesign : OpGroup
    {
		#region Construction
        public OpGroupInDesign()
        {
        }

        #endregion
    }
}

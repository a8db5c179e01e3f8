using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// OpSlitterControl
    /// </summary>
    [ToolboxItem(false)]
    public class OpSplitterControl : DevExpress.XtraEditors.SplitterControl
    {
        /// <summary>
        /// OpSlitterControl()
        /// </summary>
        public OpSplitterControl()
        {
        }
    }
}

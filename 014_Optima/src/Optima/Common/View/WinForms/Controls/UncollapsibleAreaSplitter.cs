using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Design-time band of an OpGroup that marks its uncollapsible area: the designer resizes it,
    /// and OpGroup takes its height as UncollapsibleAreaHeight (never below MinimumSize.Height).
    /// </summary>
    internal class UncollapsibleAreaSplitter : Panel
    {
        public UncollapsibleAreaSplitter()
        {
            MinimumSize = new Size(0, 5);
            Height = MinimumSize.Height;
            Dock = DockStyle.Bottom;
            BackColor = SystemColors.ControlDark;
        }
    }
}

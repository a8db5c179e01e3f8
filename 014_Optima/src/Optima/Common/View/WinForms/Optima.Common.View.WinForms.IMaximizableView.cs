/*
 * Contract that stores a window state together with an old location and size, plus a variant that
 * adds a write-only flag for blocking resizing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
    public interface IMaximizableView
    {
        FormWindowState RealWindowState { get; set; }
        Point OldLocation { get; set; }
        Size OldSize { get; set; }
    }

    public interface IMaximizableViewWithBlock : IMaximizableView
    {
        bool ResizeBlocked { set; }
    }
}

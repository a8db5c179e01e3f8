/*
 * Per-view window state plus operator settings. Location, size and the maximized flag are
 * nullable, and ContainsSettingsForControl checks whether settings exist for one control.
 */
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.ViewStorage;

namespace Optima.Common.View.WinForms.Settings
{
    public interface IViewSettings
    {
        Point? Location { get; set; }
        Size? Size { get; set; }
        bool? IsMaximized { get; set; }
        ViewSettingsCollection Operator { get; }
        bool ContainsSettingsForControl(Control item);
    }
}

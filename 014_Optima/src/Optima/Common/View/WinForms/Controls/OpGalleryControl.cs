/*
 * Puts a DevExpress ribbon GalleryControl subclass into the designer toolbox without changing its
 * behavior.
 */
using DevExpress.XtraBars.Ribbon;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpGalleryControl : GalleryControl
    {
        public OpGalleryControl()
        {
        }
    }
}

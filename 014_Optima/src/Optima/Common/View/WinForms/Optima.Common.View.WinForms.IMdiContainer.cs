/*
 * Contract for a container that exposes its MDI panel control and that panel's size, and raises an
 * event when the size changes.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing;

namespace Optima.Common.View.WinForms
{
    public interface IMdiContainer
    {
        event EventHandler MdiPanelSizeChanged;
        Control MdiPanel { get; }
        Size MdiPanelSize { get; }
    }
}

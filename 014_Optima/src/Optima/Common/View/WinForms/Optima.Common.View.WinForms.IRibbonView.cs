/*
 * Contract for a view with an OpRibbon that answers whether a given bar item may be added to the
 * toolbar.
 */
using DevExpress.XtraBars;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms
{
    public interface IRibbonView
    {
        OpRibbon Ribbon { get; }
        bool CanAddToToolbar(BarItem item);
    }
}

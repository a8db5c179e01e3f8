using System.Windows.Forms;
using DevExpress.XtraBars.Docking;

namespace Optima.Common.View.WinForms.Components
{
    public class OpDockingControlContainer : ControlContainer
    {
        /// <summary>
        /// Metoda przeladowana w celu niedopuszczenia zdarzen klawiatury
        /// kiedy nie ma panelu w trybie fly
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Key presses reach base.OnKeyDown, and so the KeyDown event, only while a Panel is
            // attached. Otherwise they are dropped.
            if (Panel != null)
            {
                base.OnKeyDown(e);
            }
        }
    }
}

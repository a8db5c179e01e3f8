using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Klasa odpowiedzialna za rysowanie przycisku dla paska przewijania grupy elementów
    /// </summary>
    public class OpNavBarOverflowButtonPainter : SkinNavigationPaneOverflowPanelPainter
    {
        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public OpNavBarOverflowButtonPainter(NavBarControl navBar) : base(navBar) { }

        /// <summary>
        /// Procedura rysowania przycisku dla paska przewijania grupy elementów
        /// </summary>
        public void DrawButton(NavigationPaneOverflowPanelInfo info, ObjectState state)
        {
            // DrawButtonImpl must run first: it replaces info.Buttons with the single repositioned
            // button, and DrawButtons draws that list.
            DrawButtonImpl(info, state);
            DrawButtons(info); //Metoda przyjmuje parametr info przekazany do DrawButtonImpl
        }

        /// <summary>
        /// Procedura rysowania przycisku dla paska przewijania grupy elementów
        /// </summary>
        private void DrawButtonImpl(NavigationPaneOverflowPanelInfo info, ObjectState state)
        {
            //Clear default buttons.
            info.Buttons.Clear();

            //Extract our own button info for drawing
            var button = CalcButtonInfo(info, null);
            // Only the button's position changes; its size comes from CalcButtonInfo.
            button.Bounds = PositionButtonAtBottomRight(button.Bounds, info);

            button.State = state;
            info.Buttons.Add(button);
        }

        /// <summary>
        /// Procedura pozycjonuje przycisk dla paska przewijania grupy elementów w prawym dolnym rogu
        /// </summary>
        private static Rectangle PositionButtonAtBottomRight(Rectangle bounds, NavigationPaneOverflowPanelInfo info)
        {
            // Offset is relative, so the result is the bottom-right corner only if the button
            // starts at the panel's top-left. For example, panel (10,100,200,30) and button
            // (10,100,24,24) give (186,106,24,24).
            bounds.Offset(info.Bounds.Width - bounds.Width, info.Bounds.Height - bounds.Height);
            return bounds;
        }
    }
}

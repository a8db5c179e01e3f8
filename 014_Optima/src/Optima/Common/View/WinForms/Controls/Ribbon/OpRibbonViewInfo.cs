using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Controls;
using DevExpress.XtraBars.Ribbon.Drawing;
using DevExpress.XtraBars.Ribbon.Handler;
using DevExpress.XtraBars.Ribbon.Helpers;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors.Designer.Utils;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    /// <summary>
    /// Klasa modyfikujaca wyglad paska wstazki
    /// </summary>
    public class OpRibbonViewInfo : RibbonViewInfo
    {
        /// <summary>
        /// Pasek wstazki aplikacji
        /// </summary>
        private readonly OpRibbon _ribbon;

        /// <summary>
        /// Flaga wskazujaca czy ustawiono odpowiednio WYSOKOSC paska wstazki na potrzeby formularzy w designerze
        /// (Gdy wysokosc paska wstazki jest ustawione na 0, wtedy podglad w designerze jest poprawnie wyswietlany)
        /// </summary>
        private bool _heightSet;

        /// <summary>
        /// Konstruktor 1 parametrowy klasy OpRibbonViewInfo
        /// </summary>
        /// <param name="ribbon">Modyfikowany pasek wstazki</param>
        public OpRibbonViewInfo(OpRibbon ribbon) : base(ribbon)
        {
            _heightSet = false;
            _ribbon = ribbon;
        }

        /// <summary>
        /// Ustala jaka bedzie minimalna wysokosc paska wstazki w designerze
        /// </summary>
        protected override int CalcMinHeight()
        {
            // A missing ribbon, or one set to show in design mode, keeps the normal minimum
            // height.
            if ((_ribbon == null) || (_ribbon.ShowInDesignMode))
                return base.CalcMinHeight();

            // The real minimum height is captured only on the first call; later calls return 0
            // without updating HeightInDesign.
            if (!_heightSet)
            {
                _heightSet = true;
                _ribbon.HeightInDesign = base.CalcMinHeight();
            }

            // Returning 0 gives the ribbon no height, while HeightInDesign still holds the real
            // value.
            return 0;
        }

        /// <summary>
        /// Pobranie informacji na temat kontekstu wyswietlania tooltipa
        /// </summary>
        /// <param name="point">Punkt w ktorym ma zostac wyswietlony tooltip</param>
        /// <returns>Informacje dotyczace wyswietlania tooltipa</returns>
        public override ToolTipControlInfo GetToolTipInfo(Point point)
        {
            ToolTipControlInfo info = base.GetToolTipInfo(point);
            if (info == null) return null;
            if ((Manager == null)) return info;

            // Only the expand/collapse button gets a moved tooltip; every other item keeps the
            // base position.
            var hi = this.CalcHitInfo(point);
            if ((hi.InItem) && (hi.Item != null) && (hi.Item.Item != null) && (hi.Item.Item == base.Ribbon.ExpandCollapseItem))
            {
                // point is in OwnerControl coordinates, so it is converted to screen coordinates
                // and the tooltip opens below and right of the cursor.
                info.ToolTipPosition = OwnerControl.PointToScreen(point);
                info.ToolTipLocation = ToolTipLocation.RightBottom;
            }
            return info;
        }

        /// <summary>
        /// Tworzy obiekt zapewniajacy uzytkownikowi dostep do elementow meta programowania
        /// </summary>
        protected override BaseRibbonDesignTimeManager CreateDesignTimeManager()
        {
            return new OpRibbonDesignTimeManager(Ribbon, null);
        }

        /// <summary>
        /// Tworzy obiekt przechowujacy informacje dotyczace naglowka zakladki w pasku wstazki
        /// </summary>
        /// <returns>Informacje dotyczace naglowka zakladki w pasku wstazki</returns>
        protected override RibbonPageHeaderViewInfo CreateHeaderInfo()
        {
            return new OpRibbonPageHeaderViewInfo(this);
        }
    }
}

/*
 * Wizard control that moves focus to its Next button once loaded. It also replaces the Wizard97
 * layout model with one whose header height follows the page title and description text. OpWizard
 * supplies OpWizardViewInfo, which creates OpWizard97Model for the Wizard97 style and exposes the
 * protected paint appearance and divider size that the model needs. The model computes the header
 * when asked for page bounds and caches it for later header-bounds requests.
 */
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls
{
    // Fix błędu https://www.devexpress.com/Support/Center/Question/Details/Q814464 - wizarda przyciskiem Back z zaznaczonym error provider
    // wg DevExpress jest to bug za którego poprawę odpowiada klient. Dlatego zrobiony jest poniższy hack :/
    // jeżeli zmienimy wersję DevExpress należy sprawdzić czy DevExpress naprawił błąd (jeżeli tak usunąć poniższą klasę) lub zachować poniżej zaproponowane rozwiązanie.

    public class OpWizard : WizardControl
    {
        protected override void OnLoaded()
        {
            base.OnLoaded();

            this.BtnNext.Select();  //DevExpress WORKAROUND: mamy EP jeżeli focus jest na Button, nie powinien go przestawiać na kontrolkę oznaczoną TabInex = 0, tutaj się to dzieje
        }

        private BaseButton BtnNext
        {
            // Reads the base class's private btnNext field by reflection; the cast expects that
            // field to hold a BaseButton.
            get { return (BaseButton)ReflectionHelper.GetField(typeof(WizardControl), this, "btnNext"); }
        }

        protected override WizardViewInfo CreateViewInfo()
        {
            return new OpWizardViewInfo(this);
        }
    }


    public class OpWizardViewInfo : WizardViewInfo
    {
        public OpWizardViewInfo(WizardControl control)
            : base(control)
        {
        }

        protected override WizardModelBase CreateWizardModelCore(WizardStyle style)
        {
            // Every other style keeps the stock model.
            if (style == WizardStyle.Wizard97) return new OpWizard97Model(this);
            else return base.CreateWizardModelCore(style);
        }


        internal WizardAppearanceCollection GetPaintAppearance()
        {
            return base.PaintAppearance;
        }

        internal int GetDividerHeight()
        {
            return base.GetDividerSize();
        }
    }

    public class OpWizard97Model : WizardViewInfo.Wizard97Model
    {
        /// <summary>
        /// Cached header rectangle; only CalcHeaderBounds writes it, and only when called with
        /// interior set to false.
        /// </summary>
        private Rectangle headerBounds;

        public OpWizard97Model(WizardViewInfo viewInfo)
            : base(viewInfo)
        {
        }

        public override Rectangle GetInteriorHeaderBounds()
        {
            // Returns the rectangle cached by the last GetInteriorPageBounds call, so page bounds
            // must be computed first; until then this is an empty rectangle.
            return CalcHeaderBounds(true, null);
        }

        public override Rectangle GetInteriorPageBounds(BaseWizardPage page)
        {
            Rectangle pageBounds = GetContentBounds();
            // A header 98 high plus a divider 2 high moves the page top down by 100 and shrinks
            // its height by 100; with page padding on, each side then shrinks by 16 more.
            int headerHeight = CalcHeaderBounds(false, page).Height + ((OpWizardViewInfo)this.ViewInfo).GetDividerHeight();
            pageBounds.Y += headerHeight;
            pageBounds.Height -= headerHeight;
            if (this.Wizard.AllowPagePadding) pageBounds.Inflate(-16, -16);
            return pageBounds;
        }

        private Rectangle CalcHeaderBounds(bool interior, BaseWizardPage page)
        {
            if (!interior)
                headerBounds = CalcHeaderBoundsCore(page);
            return headerBounds;
        }

        private Rectangle CalcHeaderBoundsCore(BaseWizardPage page)
        {
            Rectangle pageBounds = GetContentBounds(); ;
            if (page == null)
                page = this.Wizard.SelectedPage;

            // Pages of any other BaseWizardPage kind use the stock header bounds.
            if (!(page is WizardPage))
                return base.GetInteriorHeaderBounds();

            WizardAppearanceCollection PaintAppearance = ((OpWizardViewInfo)this.ViewInfo).GetPaintAppearance();
            pageBounds.Height = CalcTextSize(page.Text, PaintAppearance.PageTitle, pageBounds.Width).Height;
            // The description wraps at the content width minus 128 pixels. A title 20 high and a
            // description 30 high give a header 20 + 30 + 48 = 98 high.
            int textWidth = pageBounds.Width - 128;
            pageBounds.Height += CalcTextSize(((WizardPage)page).DescriptionText, PaintAppearance.Page, textWidth).Height;
            pageBounds.Height += 48;
            return pageBounds;
        }
    }
}

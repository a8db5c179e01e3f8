/*
 * Drives UI language switching from a ribbon button's popup menu, whose BarButtonItems carry a
 * language code in Tag. Pressing an item down asks the main view to change language. A refused
 * change resets the pressed item to match ViewContext.UiLanguage, and a successful one re-runs the
 * login action if the login view was open. Two flags stop the handlers from feeding back into each
 * other while a change is processed or the buttons are reset.
 */
using DevExpress.XtraBars;

using ICDNBase;

using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

using System;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.WinForms.LookAndFeel;

namespace Optima.Common.View.WinForms.Common.MainViewHelpers
{
    public class LanguageChangeHelper
    {
        readonly PopupMenu languageSwitchMenu;
        readonly OpBaseMainView mainView;
        readonly Type loginViewType;
        readonly Action loginAction;
        bool processingLanguageChange;
        bool settingLanguageButtonTag;

        public LanguageChangeHelper(OpRibbonButton languageSwitchButton, OpBaseMainView mainView, Type loginViewType, Action loginAction)
        {
            if (languageSwitchButton == null) throw new ArgumentNullException(nameof(languageSwitchButton));
            this.mainView = mainView ?? throw new ArgumentNullException(nameof(mainView));
            this.loginViewType = loginViewType ?? throw new ArgumentNullException(nameof(loginViewType));
            this.loginAction = loginAction ?? throw new ArgumentNullException(nameof(loginAction));

            // The button must drop down a PopupMenu, and only the BarButtonItems in it at
            // construction get the DownChanged handler.
            languageSwitchMenu = (languageSwitchButton.DropDownControl as PopupMenu) ?? throw new ArgumentException(nameof(languageSwitchButton));

            foreach (BarItemLink item in languageSwitchMenu.ItemLinks)
            {
                if (item.Item is BarButtonItem barItem)
                {
                    barItem.DownChanged += LanguageSwitch_DownChanged;
                }
            }
        }

        /// <summary>
        /// True when more than one MDI child is open, or one that is not the login view. No
        /// children, or only the login view, gives false; the login view plus any other form gives
        /// true.
        /// </summary>
        public bool AskToCloseChildrenOnLanguageChange =>
            mainView.MdiChildren.Length > 1 ||
            (mainView.MdiChildren.Length == 1 && mainView.MdiChildren[0].GetType() != loginViewType);

        void LanguageSwitch_ItemClick(BarButtonItem item)
        {
            if (processingLanguageChange) return;

            string language = item.Tag as string;

            if (string.IsNullOrEmpty(language)) return;

            // Taken before the change, so it reflects the forms that were open when the item was
            // pressed.
            bool isSimpleDialog = mainView.MdiChildren.Any(a => a.GetType() == loginViewType);
            processingLanguageChange = true;
            bool languageChanged;
            try
            {
                languageChanged = mainView.ChangeLanguage(language, true);
            }
            finally
            {
                processingLanguageChange = false;
            }
            if (!languageChanged)
            {
                SetLanguageButtons();
            }
            else
            {
                if (isSimpleDialog)
                {
                    loginAction();
                }
            }
        }

        void LanguageSwitch_DownChanged(object sender, ItemClickEventArgs e)
        {
            // Only a press (Down becoming true) acts, and presses caused by SetLanguageButtons are
            // ignored.
            if (!settingLanguageButtonTag && sender is BarButtonItem item && item.Down)
            {
                LanguageSwitch_ItemClick(item);
            }
        }

        public void SetLanguageButtons()
        {
            if (processingLanguageChange) return;
            settingLanguageButtonTag = true;
            try
            {
                foreach (BarItemLink item in languageSwitchMenu.ItemLinks)
                {
                    // The first item whose Tag equals the current language is pressed; if none
                    // matches, no item is changed.
                    if (item.Item is BarButtonItem barItem && barItem.Tag as string == ViewContext.UiLanguage)
                    {
                        barItem.Down = true;
                        break;
                    }
                }
            }
            finally
            {
                settingLanguageButtonTag = false;
            }
        }
    }
}

/*
 * Shows a flyout next to a ribbon button about printouts for accounting office clients, at most
 * once per operator. ShowPopup first checks that the feature is visible for the context and that
 * the operator's global setting is still empty. Only then does DisplayPopup open the beak form,
 * turn part of the label text into a help link, and write the operator id under an
 * operator-specific key. Writing that value is what makes later ShowPopup calls skip the popup, so
 * the key built by GetGlobalSettingKey must stay the same for the read and the write.
 */
using System.Windows.Forms;

using DevExpress.XtraBars;

using Optima.Common.Help;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Helpers;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Helpers
{
    public class AccountingOfficeClientPrintoutsUiHelper
    {
        /// <summary>
        /// Entry point that does nothing when the feature is hidden or when this operator has
        /// already seen the popup.
        /// </summary>
        public static void ShowPopup(BarItem printoutsForClientsRibbonButton,
                                     OpFlyoutPanel printoutsForClientsPopup,
                                     OpLinkLabel printoutsForClientsPopupLabel,
                                     OptimaContext optimaContext,
                                     ViewContext viewContext)
        {
            if (IsPrintoutsForClientsPopupShouldBeShown(optimaContext, viewContext))
            {
                DisplayPopup(printoutsForClientsRibbonButton, printoutsForClientsPopup, printoutsForClientsPopupLabel, optimaContext, viewContext);
            }
        }

        private static bool IsPrintoutsForClientsPopupShouldBeShown(OptimaContext optimaContext,
                                                                    ViewContext viewContext)
        {
            // Both conditions must hold, and the visibility check runs first, so the settings
            // lookup is skipped when the feature is hidden.
            return IsPrintoutsForCustomersVisible(optimaContext, viewContext)
                   && !HasDataBeenBeenAlreadyConfirmed(optimaContext, viewContext);
        }

        private static bool IsPrintoutsForCustomersVisible(OptimaContext optimaContext,
                                                           ViewContext viewContext)
        {
            var accountingOfficeHelper = new AccountOfficeHelper(optimaContext);
            return accountingOfficeHelper.IsPrintoutsForCustomersVisible;
        }

        private static bool HasDataBeenBeenAlreadyConfirmed(IOptimaContext optimaContext,
                                                            ViewContext viewContext)
        {
            string viewKey = GetGlobalSettingKey(optimaContext);
            // Any non-empty stored value counts as confirmed; its content is not compared with
            // anything.
            string viewValueFromGlobalSettings = viewContext.GlobalSettings.Operator[viewKey];
            return !string.IsNullOrEmpty(viewValueFromGlobalSettings);
        }

        private static void DisplayPopup(BarItem printoutsForClientsRibbonButton,
                                         OpFlyoutPanel printoutsForClientsPopup,
                                         OpLinkLabel printoutsForClientsPopupLabel,
                                         OptimaContext optimaContext,
                                         ViewContext viewContext)
        {
            printoutsForClientsPopup.ShowBeakFormOnRibbon(printoutsForClientsRibbonButton, false);
            SeparateTextPartToLinkAndSetLinkClickedEventHandler(printoutsForClientsPopupLabel, optimaContext);
            // The setting is written after the popup is shown, so it appears once per operator for
            // as long as the global setting is kept.
            SetAccountingOfficeClientsPrintoutsModificationIsDoneForOperator(optimaContext, viewContext);
        }

        private static void SeparateTextPartToLinkAndSetLinkClickedEventHandler(OpLinkLabel printoutsForClientsPopupLabel,
                                                                                OptimaContext optimaContext)
        {
            string linkText = Wydruki_Resources.AccountingOfficeClientsPrintoutsPopupLinkText;
            string popupText = Wydruki_Resources.AccountingOfficeClientsPrintoutsPopupText;

            // A case-insensitive search in the current culture finds where the link text sits
            // inside the full popup text; that offset and the link length mark the clickable
            // range.
            int linkStartPosition = popupText.IndexOf(linkText, System.StringComparison.CurrentCultureIgnoreCase);
            int linkLength = linkText.Length;

            string linkUrl = GetHelpfulClientsPrintoutsRedirectUrl(optimaContext);

            printoutsForClientsPopupLabel.Text = popupText;
            // Existing links are cleared first so that repeated calls do not stack link ranges on
            // the label.
            printoutsForClientsPopupLabel.Links.Clear();
            // The help URL is stored as the link's data and read back in HandleLabelLinkClicked.
            printoutsForClientsPopupLabel.Links.Add(linkStartPosition, linkLength, linkUrl);
            printoutsForClientsPopupLabel.LinkClicked -= (object sender, LinkLabelLinkClickedEventArgs e) => HandleLabelLinkClicked(sender, e, optimaContext);
            printoutsForClientsPopupLabel.LinkClicked += (object sender, LinkLabelLinkClickedEventArgs e) => HandleLabelLinkClicked(sender, e, optimaContext);
        }

        private static string GetHelpfulClientsPrintoutsRedirectUrl(OptimaContext optimaContext)
        {
            var helpUrlProvider = new HelpUrlProvider(optimaContext.Version);
            // The help page is chosen by this fixed id through a HelpUrlProvider built for the
            // running program version.
            const int helpfulClientsPrintoutsId = 22;
            return helpUrlProvider.GetById(helpfulClientsPrintoutsId, 1);
        }

        private static void HandleLabelLinkClicked(object sender,
                                                   LinkLabelLinkClickedEventArgs e,
                                                   OptimaContext optimaContext)
        {
            // Only string link data is opened; any other payload is ignored.
            if (e.Link.LinkData is string urlToOpen)
            {
                new UrlRunner(optimaContext).Run(urlToOpen, "");
            }
        }

        private static void SetAccountingOfficeClientsPrintoutsModificationIsDoneForOperator(IOptimaContext optimaContext,
                                                                                             ViewContext viewContext)
        {
            string key = GetGlobalSettingKey(optimaContext);
            viewContext.GlobalSettings.Operator[key] = optimaContext.LoginData.OperatorId.ToString();
        }

        private static string GetGlobalSettingKey(IOptimaContext optimaContext)
        {
            // The operator id is part of the key, so each operator is tracked separately: operator
            // 5 gives AccountingOfficeClientPrintoutsUiHelper_5.
            return $"AccountingOfficeClientPrintoutsUiHelper_{optimaContext.LoginData.OperatorId}";
        }
    }
}

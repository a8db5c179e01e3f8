/*
 * Shows a service's status in a group box and label, and routes clicks on the configuration button
 * to the service's configuration view. ApplayServiceDescription fills in the captions, tooltip and
 * label colour, and attaches the click handler the first time it finds none. A click raises
 * CfgSerwisOperacjiAutomatycznychViewEvent if anyone subscribed. If no one did, it selects the
 * node in the given configuration view, or else asks the view manager's root view to show that
 * configuration. Handlers live in a per-instance EventHandlerList under a static key object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.Logic.ExternalApp;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Common;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Soa
{
    public class SoaButtonsHelper
    {
        #region Fields
        /// <summary>
        /// A static key object, so every instance files its handlers under the same key in its own
        /// Events list.
        /// </summary>
        private static readonly object CfgSerwisOperacjiAutomatycznychViewEventKey = new object();
        private readonly OpGroup _uxStatusUslugiGroup;
        private readonly OpButton _uxKonfiguracjaSOA_Button;
        private readonly OpLabel _uxStanUslugi_Label;
        private readonly ICfgView _cfgView;
        private readonly ViewManager _viewManager;
        #endregion

        #region Constructors
        /// <summary>
        /// cfgView and viewManager are used only when no one subscribes to the event; either or
        /// both may be null.
        /// </summary>
        public SoaButtonsHelper(OpGroup uxStatusUslugiGroup, OpButton uxKonfiguracjaSOAButton, OpLabel uxStanUslugiLabel, ICfgView cfgView, ViewManager viewManager = null)
        {
            _uxStatusUslugiGroup = uxStatusUslugiGroup;
            _uxKonfiguracjaSOA_Button = uxKonfiguracjaSOAButton;
            _uxStanUslugi_Label = uxStanUslugiLabel;
            _cfgView = cfgView;
            _viewManager = viewManager;
        }
        #endregion

        #region Public methods
        public void ApplayServiceDescription(bool visible, SoaStatus windowsServiceStatus, string serviceDescription, string stanUslugiOpis)
        {
            // The group is shown only when the caller asks for it and Machine.SoaLogsVisible is
            // also true.
            visible = visible && Machine.SoaLogsVisible;

            _uxStatusUslugiGroup.Visible = visible;

            // The handler is attached only when the button reports no handler for "EventClick".
            // Repeated calls therefore do not stack it, but it is also skipped if some other click
            // handler is already present.
            var uxKonfiguracjaSOAHasHandler = _uxKonfiguracjaSOA_Button.HasEventHandler("EventClick");
            if (!uxKonfiguracjaSOAHasHandler)
                _uxKonfiguracjaSOA_Button.Click += uxKonfiguracjaSOAClick;

            _uxStatusUslugiGroup.Text = string.Format(Properties.Resources.Usługa_0, serviceDescription);
            // For a stopped service, the button keeps whatever text and tooltip it had before.
            if (windowsServiceStatus != SoaStatus.Stopped)
            {
                _uxKonfiguracjaSOA_Button.Text = string.Format(Properties.Resources.Przejdz_do_konfiguracji_uslugi, serviceDescription);
                _uxKonfiguracjaSOA_Button.ToolTip = string.Format(Properties.Resources.Otwiera_okno_konfiguracji_usługi__0, serviceDescription);
            }

            UstawStanUslugiLabelColor(windowsServiceStatus, _uxStanUslugi_Label);

            _uxStanUslugi_Label.Text = stanUslugiOpis;
        }

        public event EventHandler CfgSerwisOperacjiAutomatycznychViewEvent
        {
            add { Events.AddHandler(CfgSerwisOperacjiAutomatycznychViewEventKey, value); }
            remove { Events.RemoveHandler(CfgSerwisOperacjiAutomatycznychViewEventKey, value); }
        }

        protected EventHandlerList Events { get; } = new EventHandlerList();
        #endregion

        #region Private methods
        private void OnCfgSerwisOperacjiAutomatycznychViewEvent()
        {
            // If a subscriber exists, the fallbacks below are skipped. If there is no subscriber,
            // no cfgView and no viewManager, the click does nothing.
            var handler = Events[CfgSerwisOperacjiAutomatycznychViewEventKey] as EventHandler;
            if(handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            else
            {
                if (_cfgView != null)
                    _cfgView.SetNodeByViewId(AppEnvironment.AppEnvIds.CfgSerwisOperacjiAutomatycznychViewId);
                else if(_viewManager != null)
                {
                    ((IShowConfiguration)_viewManager.RootView).ShowConfiguration(AppEnvironment.AppEnvIds.CfgSerwisOperacjiAutomatycznychViewId, ProcedureId.Any);
                }
            }
        }

        private void uxKonfiguracjaSOAClick(object sender, EventArgs e)
        {
            OnCfgSerwisOperacjiAutomatycznychViewEvent();
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Static, so it can colour any label. Statuses other than these three leave the label's
        /// colour unchanged.
        /// </summary>
        public static void UstawStanUslugiLabelColor(SoaStatus status, OpLabel _uxStanUslugi_Label)
        {
            switch (status)
            {
                case SoaStatus.Stopped:
                    _uxStanUslugi_Label.ForeColor = ListRowStyle.AlertBold.Appearance.ForeColor;
                    break;
                case SoaStatus.Running:
                    _uxStanUslugi_Label.ForeColor = ListRowStyle.ActiveBold.Appearance.ForeColor;
                    break;
                case SoaStatus.AutostartInactive:
                    _uxStanUslugi_Label.SetFontColorWarning();
                    break;
            }
        }
        #endregion
    }
}

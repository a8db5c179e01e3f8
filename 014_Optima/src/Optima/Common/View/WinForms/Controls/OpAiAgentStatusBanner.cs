/*
 * Shows a status strip for one or more AI agents, using the state that AiAgentBannerStateService
 * computes for them. OnLoad publishes a first state synchronously and starts a timer. Each tick
 * calls RefreshBannerStateAsync, which asks the service again and passes only changed states to
 * PublishState. PublishState sets colours, icon, text, the action link and the close cross, then
 * resizes the control and raises StateChanged. AgentDisabled hides the control and ends polling
 * for good. LayoutBannerControlsHorizontally places the right-hand controls and the label width,
 * and RefreshBannerSize then derives the height from the measured text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAgent;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Controls
{
    // 013's Optima.Common.Resources namespace would hide the resource class named by the using above.
    using Resources = Optima.Common.View.WinForms.Properties.Resources;

    /// <summary>
    /// Belka "Agent AI": pokazuje stan agentow AI liczony przez wspolny <see cref="AiAgentBannerStateService"/>:
    /// Normal / wyczerpana pula tokenow / koniec promocji / brak akceptacji Umowy / agent wylaczony.
    /// Gdy agent zostanie wylaczony, belka zapada sie i przestaje pollowac. Stan jest odswiezany
    /// co <see cref="PollIntervalMs"/> ms.
    /// </summary>
    [ToolboxItem(true)]
    public class OpAiAgentStatusBanner : OpBaseUserControl
    {
        /// <summary>Domyslny odstep (ms) pollowania cache pula tokenow i promocji.</summary>
        public const int DefaultPollIntervalMs = 10_000;

        private static readonly Color s_normalBackColor = Color.FromArgb(233, 247, 244);
        private static readonly Color s_normalLogoBackColor = Color.FromArgb(240, 240, 240);
        private static readonly Color s_criticalBackColor = Color.FromArgb(252, 232, 230);
        private static readonly Color s_criticalBorderColor = Color.FromArgb(226, 148, 157);
        private static readonly Color s_infoBackColor = Color.FromArgb(232, 241, 251);
        /// <summary>
        /// Matches &lt;br&gt;, &lt;br/&gt; and &lt;br /&gt; in any letter case, so ToPlainText can
        /// turn them into newlines before it strips the other tags.
        /// </summary>
        private static readonly Regex s_htmlBreakLineRegex = new Regex("<br\\s*/?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly ILog s_logger = LogManager.GetLogger(typeof(OpAiAgentStatusBanner));

        /// <summary>
        /// A WinForms timer, so its Tick runs on the UI thread and RefreshBannerStateAsync touches
        /// the controls on that thread.
        /// </summary>
        private readonly Timer _uxPollTimer;
        /// <summary>
        /// Kept in a field so that Dispose removes from the static UserLookAndFeel.Default event
        /// the same handler that OnLoad added. A handler left on the static event would keep this
        /// control reachable.
        /// </summary>
        private readonly EventHandler _uxStyleChangedHandler;

        private IReadOnlyList<KnownAiAgent> _agents;
        private int _pollIntervalMs;
        // Teksty belki w stanie Normal i przy wyczerpanej puli tokenow — host podaje je z wlasnych zasobow.
        private string _normalText;
        private string _tokensExhaustedText;
        private bool _showInfoWhenDisabled;
        private bool _showNormalState;

        /// <summary>
        /// Set while an async computation is awaited, so a tick or RefreshNow arriving in that time
        /// returns at once instead of starting a second overlapping computation.
        /// </summary>
        private bool _refreshInProgress;
        /// <summary>
        /// Set by the close cross. From then on PublishState hides the control in Normal and shows
        /// it for any other state.
        /// </summary>
        private bool _isUserDismissed;
        // Ustawiane po przejsciu w stan Disabled — belka jest ukryta i nie polluje.
        private bool _isCollapsed;
        /// <summary>
        /// Null until a pass that checks the terms returns a decided answer: true after Normal or
        /// TokensExhausted, false after TermsNotAccepted. Other results leave it null, so the next
        /// pass checks the terms again.
        /// </summary>
        private bool? _lastTermsAcceptedState;

        /// <summary>
        /// Read by ApplyBorderColor, LayoutBannerControlsHorizontally, the text setters and the
        /// action link. Each of them acts on the last published state, not on a freshly computed
        /// one.
        /// </summary>
        private AiAgentBannerState _lastPublishedState;

        private System.ComponentModel.IContainer components;
        private OpPanel uxBannerPanel;
        private OpImage uxBannerImage;
        private OpLabel uxBannerLabel;
        private OpLabel uxActionLink;
        private OpImage uxCloseImage;

        /// <summary>Rzucane po zmianie stanu belki — host moze zareagowac na kolaps lub alarm.</summary>
        [Category("Action")]
        [Description("Rzucane po zmianie stanu belki — host moze zareagowac na kolaps lub alarm.")]
        public event EventHandler<AiAgentBannerStateChangedEventArgs> StateChanged;

        public OpAiAgentStatusBanner()
        {
            InitializeComponent();
            _agents = Array.Empty<KnownAiAgent>();
            _pollIntervalMs = DefaultPollIntervalMs;
            _normalText = string.Empty;
            _tokensExhaustedText = string.Empty;
            _showNormalState = true;

            // Created but not started here. OnLoad starts it only when the first state does not
            // collapse the control.
            _uxPollTimer = new Timer { Interval = _pollIntervalMs };
            _uxPollTimer.Tick += UxPollTimerOnTick;
            _uxStyleChangedHandler = UxLookAndFeelOnStyleChanged;

            uxBannerLabel.HyperlinkClick += UxBannerLabelOnHyperlinkClick;
            uxActionLink.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            uxActionLink.Click += UxActionLinkOnClick;
            // The close cross gets the Normal background, because IsCritical shows it only in the
            // Normal state.
            uxCloseImage.ImageBase = Resources.alert_close.ToSvgImage().ToImage();
            uxCloseImage.BackColor = s_normalBackColor;
            uxCloseImage.Click += UxCloseImageOnClick;

            uxBannerPanel.SizeChanged += UxBannerPanelOnSizeChanged;
        }

        /// <summary>
        /// Agent AI widoku (jedna belka). Ustawienie zastepuje <see cref="Agents"/> lista jednoelementowa;
        /// odczyt zwraca agenta tylko, gdy lista ma dokladnie jeden element.
        /// </summary>
        [DefaultValue(null)]
        [Category("Agent AI")]
        [Description("Agent AI reprezentowany przez belke. Jeden widok = jeden agent (poza lista KSeF).")]
        public KnownAiAgent? Agent
        {
            // Returns null when the list is empty or holds more than one agent. For example, two
            // agents set through Agents read back as null here.
            get => _agents.Count == 1 ? _agents[0] : (KnownAiAgent?)null;
            // A null value clears the list. Either way the Agents setter runs, so the control
            // refreshes once its handle exists.
            set => Agents = value.HasValue ? new[] { value.Value } : Array.Empty<KnownAiAgent>();
        }

        /// <summary>
        /// Pelna lista agentow AI, dla ktorych belka liczy stan. Zmiana odswieza belke.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public KnownAiAgent[] Agents
        {
            // Returns a copy, so callers cannot change the internal list through the returned
            // array.
            get => _agents.ToArray();
            set
            {
                // The array is cloned, so later writes by the caller to the array it passed in do
                // not change what the control computes with.
                _agents = value != null ? (KnownAiAgent[])value.Clone() : Array.Empty<KnownAiAgent>();
                // Before the handle exists, no refresh runs here. OnLoad computes the state from
                // whatever list is set by then.
                if (!DesignModeCheck.DesignMode && IsHandleCreated)
                {
                    RefreshNow();
                }
            }
        }

        /// <summary>Tekst belki w stanie Normal — opis dzialan agenta w tle.</summary>
        [DefaultValue("")]
        [Category("Agent AI")]
        [Localizable(true)]
        [Description("Tresc belki w stanie Normal — opis dzialan agenta w tle.")]
        public string NormalText
        {
            get => _normalText;
            set
            {
                _normalText = value ?? string.Empty;
                // The new text is shown at once only when Normal is currently published. Otherwise
                // it is stored and used the next time PublishState renders Normal.
                if (_lastPublishedState == AiAgentBannerState.Normal && !DesignModeCheck.DesignMode)
                {
                    SetBannerMarkupText(BuildNormalText());
                    RefreshBannerSize();
                }
            }
        }

        /// <summary>Tekst belki (HTML) przy wyczerpanej puli tokenow. Pusta = komunikat wspolny.</summary>
        [Category("Agent AI")]
        [DefaultValue("")]
        [Localizable(true)]
        [Description("Tresc belki (HTML) przy wyczerpanej puli tokenow. Pusta = komunikat wspolny.")]
        public string TokensExhaustedText
        {
            get => _tokensExhaustedText;
            set
            {
                _tokensExhaustedText = value ?? string.Empty;
                // Applied at once only while TokensExhausted is published. Otherwise
                // BuildTokensExhaustedText picks it up on the next switch into that state.
                if (_lastPublishedState == AiAgentBannerState.TokensExhausted && !DesignModeCheck.DesignMode)
                {
                    SetBannerMarkupText(BuildTokensExhaustedText());
                    RefreshBannerSize();
                }
            }
        }

        /// <summary>
        /// Gdy agent jest wyłączony, pokaż informację z linkiem do konfiguracji zamiast ukryć belkę.
        /// </summary>
        [Category("Agent AI")]
        [DefaultValue(false)]
        [Description("Gdy agent jest wyłączony, pokaż informację z linkiem do konfiguracji zamiast ukryć belkę.")]
        public bool ShowInfoWhenDisabled
        {
            get => _showInfoWhenDisabled;
            // This value is only passed to the service on the next computation. Changing it does
            // not trigger a refresh.
            set => _showInfoWhenDisabled = value;
        }

        /// <summary>
        /// Czy pokazywać belkę „AI pracuje w tle" — false: belka widoczna tylko w stanach blokujących.
        /// </summary>
        [Category("Agent AI")]
        [DefaultValue(true)]
        [Description("Czy pokazywać belkę „AI pracuje w tle” — false: belka widoczna tylko w stanach blokujących.")]
        public bool ShowNormalState
        {
            get => _showNormalState;
            // Read only inside PublishState. When false, the control is hidden while the state is
            // Normal and shown for every other non-collapsing state.
            set => _showNormalState = value;
        }

        /// <summary>
        /// Okres pollowania (ms) cache wyczerpania puli tokenow i promocji. Minimum 1000.
        /// </summary>
        [Category("Agent AI")]
        [DefaultValue(DefaultPollIntervalMs)]
        [Description("Okres pollowania (ms) cache wyczerpania puli tokenow i promocji. Minimum 1000.")]
        public int PollIntervalMs
        {
            get => _pollIntervalMs;
            set
            {
                // Values below 1000 are raised to 1000. For example, 250 gives a 1000 ms tick, and
                // 15000 stays 15000.
                _pollIntervalMs = Math.Max(1_000, value);
                if (_uxPollTimer != null)
                {
                    _uxPollTimer.Interval = _pollIntervalMs;
                }
            }
        }

        /// <summary>
        /// Odswieza belke natychmiast, niezaleznie od pollowania.
        /// </summary>
        public void RefreshNow()
        {
            // Returns before a handle exists. Agents set before load are therefore first computed
            // in OnLoad.
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                try
                {
                    // When called from another thread, the call is posted to the UI thread and
                    // re-runs there, repeating the disposed and handle checks.
                    BeginInvoke((Action)RefreshNow);
                }
                catch (ObjectDisposedException)
                {
                    // Komponent zwolniony miedzy warunkami.
                }
                return;
            }

            // Fire-and-forget: RefreshBannerStateAsync logs its own failures, and it returns at
            // once while collapsed or while another refresh is running.
            _ = RefreshBannerStateAsync();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer the service is not called. Only the Normal look and text are drawn.
            if (DesignModeCheck.DesignMode)
            {
                ApplyNormalVisuals();
                SetBannerMarkupText(BuildNormalText());
                return;
            }

            UserLookAndFeel.Default.StyleChanged += _uxStyleChangedHandler;
            // Synchronous first computation, so the control appears with a real state before the
            // first tick. This pass does not check the terms.
            PublishState(ComputeStateCore());
            // AgentDisabled already collapsed the control in PublishState, so the timer is never
            // started.
            if (_isCollapsed)
            {
                return;
            }

            _uxPollTimer.Start();
            // The synchronous pass never sets _lastTermsAcceptedState. An immediate async pass
            // lets the terms check run now instead of after the first poll interval. It is skipped
            // when the first state is already TermsNotAccepted, PromotionEnded or
            // ReportDisabled.
            if (IsStableBannerState(_lastPublishedState))
            {
                _ = RefreshBannerStateAsync();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_uxPollTimer != null)
                {
                    _uxPollTimer.Stop();
                    _uxPollTimer.Tick -= UxPollTimerOnTick;
                    _uxPollTimer.Dispose();
                }

                if (_uxStyleChangedHandler != null)
                {
                    // Removes the handler added in OnLoad. For a control disposed while still in
                    // design mode, nothing was added.
                    UserLookAndFeel.Default.StyleChanged -= _uxStyleChangedHandler;
                }

                if (uxBannerLabel != null)
                {
                    uxBannerLabel.HyperlinkClick -= UxBannerLabelOnHyperlinkClick;
                }

                if (uxActionLink != null)
                {
                    uxActionLink.Click -= UxActionLinkOnClick;
                }

                if (uxCloseImage != null)
                {
                    uxCloseImage.Click -= UxCloseImageOnClick;
                }

                if (uxBannerPanel != null)
                {
                    uxBannerPanel.SizeChanged -= UxBannerPanelOnSizeChanged;
                }

                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Hidden or collapsed controls are not re-laid out. PublishState calls
            // RefreshBannerSize again on the next state change.
            if (!_isCollapsed && Visible && !DesignModeCheck.DesignMode)
            {
                RefreshBannerSize();
            }
        }

        private void UxPollTimerOnTick(object sender, EventArgs e)
        {
            _ = RefreshBannerStateAsync();
        }

        private async Task RefreshBannerStateAsync()
        {
            // Skips the whole pass while another one is awaiting, after collapse, or during
            // disposal.
            if (_refreshInProgress || _isCollapsed || IsDisposed || Disposing)
            {
                return;
            }

            _refreshInProgress = true;
            try
            {
                // ConfigureAwait(true) resumes on the UI thread, which PublishState needs because
                // it writes control properties.
                AiAgentBannerState state = await ComputeStateAsync().ConfigureAwait(true);

                // The control can be disposed or collapsed while the service call is pending, so
                // the checks are repeated before anything is published.
                if (IsDisposed || Disposing || _isCollapsed)
                {
                    return;
                }

                // An unchanged state is not republished. Layout, visuals and StateChanged
                // therefore change only on real transitions.
                if (_lastPublishedState == state)
                {
                    return;
                }

                PublishState(state);
            }
            catch (Exception exception)
            {
                // Blad odswiezenia nie moze przerwac hosta — log i kolejny cykl pollowania.
                s_logger.Warn("Nie udalo sie odswiezyc belki Agentow AI.", exception);
            }
            finally
            {
                // Cleared in finally, so an exception from the service or from PublishState does
                // not block later polls.
                _refreshInProgress = false;
            }
        }

        /// <summary>
        /// Blocks the UI thread until the service's task completes. The terms are not checked here.
        /// On any exception the control falls back to Normal and logs a warning.
        /// </summary>
        private AiAgentBannerState ComputeStateCore()
        {
            try
            {
                return OptimaContext.Instance.Services.AiAgentBannerStateService
                    .ComputeAsync(_agents, false, _showInfoWhenDisabled)
                    .GetAwaiter()
                    .GetResult();
            }
            catch (Exception exception)
            {
                s_logger.Warn("Nie udalo sie policzyc stanu belki Agentow AI — przyjmuje Normal.", exception);
                return AiAgentBannerState.Normal;
            }
        }

        private async Task<AiAgentBannerState> ComputeStateAsync()
        {
            // The second argument turns the terms check on or off. Once acceptance is remembered,
            // later passes call with false.
            AiAgentBannerStateService service = OptimaContext.Instance.Services.AiAgentBannerStateService;

            // Po pierwszym ustaleniu akceptacji Umowy kolejne liczenia korzystaja z zapamietanego wyniku.
            if (_lastTermsAcceptedState.HasValue)
            {
                AiAgentBannerState cached = await service
                    .ComputeAsync(_agents, false, _showInfoWhenDisabled)
                    .ConfigureAwait(true);

                // Once acceptance is known, the service is called with false, so terms are not
                // rechecked. A remembered "not accepted" overrides only Normal or TokensExhausted.
                // AgentDisabled, ReportDisabled and PromotionEnded still pass through as computed.
                return _lastTermsAcceptedState == false && IsStableBannerState(cached)
                    ? AiAgentBannerState.TermsNotAccepted
                    : cached;
            }

            // First decisive pass: calls with true so the service checks the terms. For example, a
            // TermsNotAccepted result stores false, and every later Normal result is then reported
            // as TermsNotAccepted.
            AiAgentBannerState result = await service
                .ComputeAsync(_agents, true, _showInfoWhenDisabled)
                .ConfigureAwait(true);

            if (IsStableBannerState(result))
            {
                _lastTermsAcceptedState = true;
            }
            else if (result == AiAgentBannerState.TermsNotAccepted)
            {
                _lastTermsAcceptedState = false;
            }

            return result;
        }

        /// <summary>
        /// True only for Normal and TokensExhausted. The code treats these two states as meaning
        /// the terms were accepted, and OnLoad uses them to decide whether to run an immediate
        /// async pass.
        /// </summary>
        private static bool IsStableBannerState(AiAgentBannerState state)
        {
            return state == AiAgentBannerState.Normal || state == AiAgentBannerState.TokensExhausted;
        }

        /// <summary>
        /// The action link appears only in these two states. UxActionLinkOnClick relies on this:
        /// anything other than TermsNotAccepted means the shop link.
        /// </summary>
        private static bool ShowsCta(AiAgentBannerState state)
            => state == AiAgentBannerState.TokensExhausted || state == AiAgentBannerState.TermsNotAccepted;

        /// <summary>
        /// True only for Normal, so the close cross is shown and given space only in that state. It
        /// is therefore never laid out together with the action link.
        /// </summary>
        private static bool IsCritical(AiAgentBannerState state) => state == AiAgentBannerState.Normal;

        private void PublishState(AiAgentBannerState state)
        {
            // Stored first because ApplyBorderColor and the layout code read this field while the
            // new state is being applied.
            _lastPublishedState = state;

            // AgentDisabled is terminal. _isCollapsed is never cleared, so polling stops for good and
            // later RefreshNow calls return early.
            if (state == AiAgentBannerState.AgentDisabled)
            {
                // Belka kolapsuje i przestaje pollowac.
                _isCollapsed = true;
                // Stopping the timer and setting _isCollapsed together means neither ticks nor
                // RefreshNow run another computation after this point.
                _uxPollTimer.Stop();
                Visible = false;
                RaiseStateChanged(state);
                return;
            }

            if (_isUserDismissed || !_showNormalState)
            {
                // When neither flag is set, Visible is left untouched, so a control hidden by the
                // host stays hidden.
                Visible = state != AiAgentBannerState.Normal;
            }

            // Both flags are set before the switch and before RefreshBannerSize, so the layout
            // reserves space only for the controls that are visible.
            uxActionLink.Visible = ShowsCta(state);
            uxCloseImage.Visible = IsCritical(state);

            switch (state)
            {
                case AiAgentBannerState.TokensExhausted:
                    // Uses the red background and the error icon. ApplyBorderColor then also picks
                    // the red border, because the state is already stored.
                    ApplyCriticalVisuals(s_criticalBackColor, Resources.alert_error_outline);
                    SetBannerMarkupText(BuildTokensExhaustedText());
                    uxActionLink.Text = Resources.AiAgentBannerBuyTokenPackage;
                    break;
                case AiAgentBannerState.PromotionEnded:
                    ApplyNormalVisuals();
                    // Plain text mode: the resource string is shown literally, not parsed as HTML.
                    SetBannerPlainText(Resources.AiAgentBannerPromotionEnded);
                    break;
                case AiAgentBannerState.TermsNotAccepted:
                    // Shares the alert layout with TokensExhausted but uses the blue background
                    // and info icon. Its border falls back to the skin colour.
                    ApplyCriticalVisuals(s_infoBackColor, Resources.alert_info);
                    SetBannerMarkupText(Resources.AiAgentBannerTermsNotAccepted);
                    uxActionLink.Text = Resources.AiAgentBannerGoToTerms;
                    break;
                case AiAgentBannerState.ReportDisabled:
                    ApplyDisabledVisuals();
                    // Markup mode, so a link in this resource text raises HyperlinkClick and opens
                    // the configuration window.
                    SetBannerMarkupText(Resources.AiAgentBannerDisabled);
                    break;
                // Covers Normal and any state without its own case. AgentDisabled never reaches
                // here, because it returned above.
                default:
                    ApplyNormalVisuals();
                    SetBannerMarkupText(BuildNormalText());
                    break;
            }

            // Runs after the text and link caption change, because both the label width and its
            // height depend on them.
            RefreshBannerSize();
            RaiseStateChanged(state);
        }

        private void ApplyNormalVisuals()
        {
            uxBannerPanel.Appearance.BackColor = s_normalBackColor;
            uxBannerPanel.Appearance.Options.UseBackColor = true;
            // Restores the agent logo that ApplyCriticalVisuals replaces with an alert icon.
            ApplyAgentLogo(s_normalLogoBackColor);
            ApplyBorderColor();
        }

        private void ApplyCriticalVisuals(Color backColor, byte[] alertImage)
        {
            uxBannerPanel.Appearance.BackColor = backColor;
            uxBannerPanel.Appearance.Options.UseBackColor = true;
            // The alert icon is drawn from SVG bytes and zoomed into the 32×32 image box.
            // ApplyAgentLogo switches back to Normal size mode.
            uxBannerImage.ImageBase = alertImage.ToSvgImage().ToImage();
            uxBannerImage.SizeMode = PictureBoxSizeMode.Zoom;
            uxBannerImage.BackColor = backColor;
            ApplyBorderColor();
        }

        private void ApplyDisabledVisuals()
        {
            // Takes the skin's Control colour, so this background follows the current
            // look-and-feel. It is computed only when the state is published, not when the skin
            // changes.
            Color backColor = LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.Control);
            uxBannerPanel.Appearance.BackColor = backColor;
            uxBannerPanel.Appearance.Options.UseBackColor = true;
            ApplyAgentLogo(backColor);
            ApplyBorderColor();
        }

        private void ApplyAgentLogo(Color backColor)
        {
            uxBannerImage.SizeMode = PictureBoxSizeMode.Normal;
            uxBannerImage.Image = "ai_32";
            uxBannerImage.BackColor = backColor;
        }

        private void ApplyBorderColor()
        {
            // Red only in TokensExhausted. Every other state uses the skin's ControlDark, which is
            // re-read when the style changes.
            uxBannerPanel.Appearance.BorderColor = _lastPublishedState == AiAgentBannerState.TokensExhausted
                ? s_criticalBorderColor
                : LookAndFeelHelper.GetSystemColor(LookAndFeel, SystemColors.ControlDark);
        }

        private string BuildNormalText()
        {
            // The title is always present. For example, with NormalText "Scanning invoices" the
            // label gets "<b>Title</b><br>Scanning invoices", and with an empty NormalText just
            // the bold title.
            string normal = $"<b>{Resources.AiAgentBannerNormalTitle}</b>";
            if (string.IsNullOrEmpty(_normalText))
            {
                return normal;
            }

            return normal + "<br>" + _normalText;
        }

        private string BuildTokensExhaustedText()
        {
            // Tekst hosta, a gdy pusty — komunikat wspolny.
            return !string.IsNullOrEmpty(_tokensExhaustedText)
                ? _tokensExhaustedText
                : Resources.AiAgentBannerTokensExhausted;
        }

        private void SetBannerPlainText(string text)
        {
            // HTML is switched off, so any angle brackets in the text are shown as characters.
            uxBannerLabel.AllowHtmlString = false;
            uxBannerLabel.Text = text ?? string.Empty;
        }

        private void SetBannerMarkupText(string markup)
        {
            uxBannerLabel.AllowHtmlString = true;
            uxBannerLabel.Text = markup ?? string.Empty;
        }

        /// <summary>
        /// Koryguje wysokość belki: najpierw umieszcza link i krzyżyk (prawa strona panelu),
        /// następnie ustawia szerokość treści do zwolnionego miejsca i liczy wysokość tekstu.
        /// </summary>
        private void RefreshBannerSize()
        {
            // These controls are created in InitializeComponent. The check returns early if any of
            // them is missing.
            if (uxBannerLabel == null || uxActionLink == null || uxCloseImage == null)
            {
                return;
            }

            // Horizontal layout runs first, because the measured height depends on the label width
            // it sets.
            LayoutBannerControlsHorizontally();

            // A label squeezed to zero width cannot be measured for wrapping, so the height is
            // left as it is.
            if (uxBannerLabel.Width <= 0)
            {
                return;
            }

            Font textFont = uxBannerLabel.Appearance.Font ?? Font;
            // The label may hold markup, so tags are stripped and <br> becomes a newline. The
            // measurement then counts only the visible text and its line breaks.
            string plainText = ToPlainText(uxBannerLabel.Text ?? string.Empty);
            Size proposedSize = new Size(uxBannerLabel.Width, int.MaxValue);
            Size measured = TextRenderer.MeasureText(plainText, textFont, proposedSize, TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);

            int vertical = uxBannerPanel.Padding.Vertical;
            // With Padding 5 (vertical 10) and a measured height of 26, this gives 26+10+8=44. The
            // image minimum is 32+10=42, so the height becomes 44. A single 13-pixel line gives
            // 31, so the 42 minimum wins.
            int desiredFromText = measured.Height + vertical + 8;
            int minimumFromImage = uxBannerImage.Height + vertical;
            int desiredHeight = Math.Max(MinimumSize.Height, Math.Max(desiredFromText, minimumFromImage));

            if (Height != desiredHeight)
            {
                Height = desiredHeight;
            }
        }

        private void LayoutBannerControlsHorizontally()
        {
            int left = uxBannerImage.Left;
            // Uses the image's left offset as the right margin too. With a 500-pixel panel and
            // image Left 5, the boundary starts at 495.
            int rightBoundary = uxBannerPanel.ClientSize.Width - left;

            if (IsCritical(_lastPublishedState))
            {
                // In Normal the 16-pixel cross goes to 479, and the boundary becomes 474.
                uxCloseImage.Left = rightBoundary - uxCloseImage.Width;
                rightBoundary = uxCloseImage.Left - left;
            }

            if (ShowsCta(_lastPublishedState))
            {
                // For example, a 93-pixel link sits at 495-93=402, and the boundary drops to 397.
                // With label Left 43, the label width becomes 354.
                uxActionLink.Left = rightBoundary - uxActionLink.Width;
                rightBoundary = uxActionLink.Left - left;
            }

            // Clamped to at least 1 so a very narrow panel never gets a zero or negative label
            // width.
            int labelWidth = Math.Max(1, rightBoundary - uxBannerLabel.Left);
            if (uxBannerLabel.Width != labelWidth)
            {
                uxBannerLabel.Width = labelWidth;
            }
        }

        private void UxBannerPanelOnSizeChanged(object sender, EventArgs e)
        {
            // Keeps the label inside the top and bottom padding and centres the other controls
            // vertically. With height 42 and padding 5, the label is at 5 with height 32, the
            // image at 5, the link at 14 and the cross at 13.
            int panelHeight = uxBannerPanel.ClientSize.Height;
            int padding = uxBannerPanel.Padding.Top;

            // BoundsSpecified limits the change to Y and Height. The zero X and width arguments
            // are ignored, and the horizontal layout stays with LayoutBannerControlsHorizontally.
            uxBannerLabel.SetBounds(0, padding, 0, Math.Max(1, panelHeight - 2 * padding), BoundsSpecified.Y | BoundsSpecified.Height);
            uxBannerImage.Top = (panelHeight - uxBannerImage.Height) / 2;
            uxActionLink.Top = (panelHeight - uxActionLink.Height) / 2;
            uxCloseImage.Top = (panelHeight - uxCloseImage.Height) / 2;
        }

        private static string ToPlainText(string markupText)
        {
            // Null or empty input is returned unchanged. RefreshBannerSize never passes null.
            if (string.IsNullOrEmpty(markupText))
            {
                return markupText;
            }

            string withoutBreaks = s_htmlBreakLineRegex.Replace(markupText, "\n");

            var builder = new System.Text.StringBuilder(withoutBreaks.Length);
            bool inTag = false;
            // Drops every character from '<' to the next '>'. For example, "<b>Title</b>\ntext"
            // becomes "Title\ntext". An unclosed '<' drops the rest of the string.
            foreach (char ch in withoutBreaks)
            {
                if (ch == '<')
                {
                    inTag = true;
                    continue;
                }

                if (ch == '>')
                {
                    inTag = false;
                    continue;
                }

                if (!inTag)
                {
                    builder.Append(ch);
                }
            }

            return builder.ToString();
        }

        private void UxLookAndFeelOnStyleChanged(object sender, EventArgs e)
        {
            // Only the border colour is recomputed on a skin change. Backgrounds keep the colours
            // they were given when the state was last published.
            ApplyBorderColor();
        }

        private void UxBannerLabelOnHyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            s_logger.Info($"Belka Agentow AI: klikniety link konfiguracji agenta (link='{e.Link}').");
            // The link address is only logged. Every hyperlink in the label opens the same
            // configuration window.
            OpenAiAgentsConfigurationForm();
        }

        private void UxActionLinkOnClick(object sender, EventArgs e)
        {
            // The action link is visible only for TermsNotAccepted and TokensExhausted, so the
            // else branch handles the token shop.
            if (_lastPublishedState == AiAgentBannerState.TermsNotAccepted)
            {
                // Not awaited; OpenMyAiAcceptanceAsync catches and logs its own failures.
                _ = OpenMyAiAcceptanceAsync();
            }
            else
            {
                OpenBuyTokensPackage();
            }
        }

        private async Task OpenMyAiAcceptanceAsync()
        {
            s_logger.Info("Belka Agentow AI: klikniety odnosnik do Regulaminu.");
            try
            {
                await OptimaContext.Instance.Services.AiAgentsTermsService.OpenTermsUrl();
            }
            catch (Exception exception)
            {
                s_logger.Error("Belka Agentow AI: nie udalo sie otworzyc formularza akceptacji Regulaminu.", exception);
            }
        }

        private void UxCloseImageOnClick(object sender, EventArgs e)
        {
            // Hides the control now. The flag keeps PublishState hiding it while the state stays
            // Normal, and shows it again for any other state.
            _isUserDismissed = true;
            Visible = false;
        }

        private void OpenBuyTokensPackage()
        {
            s_logger.Info("Belka Agentow AI: klikniety odnosnik do sklepu z pakietami tokenow.");
            try
            {
                // Opens the shop page through UrlRunner. Any exception is logged and not rethrown
                // to the click handler.
                new Optima.Common.Helpers.UrlRunner(OptimaContext.Instance)
                    .Run("https://shop.example/ai-agents/2-20845", "");
            }
            catch (Exception exception)
            {
                s_logger.Error("Belka Agentow AI: nie udalo sie otworzyc sklepu z pakietami tokenow.", exception);
            }
        }

        /// <summary>
        /// Otwiera okno „Sztuczna inteligencja” jako okno MDI.
        /// </summary>
        private void OpenAiAgentsConfigurationForm()
        {
            // Needs an OpForm host with a Context that has a ViewManager. When the control sits on
            // any other form, the click only logs a warning.
            OpForm host = FindForm() as OpForm;
            if (host?.Context?.ViewManager == null)
            {
                s_logger.Warn("Belka Agentow AI: nie udalo sie znalezc ViewManagera do otwarcia okna Sztuczna inteligencja.");
                return;
            }

            try
            {
                // Creates the configuration view by its view id and shows it as an MDI child of
                // the host's view manager.
                OpForm form = (OpForm)host.Context.ViewManager.CreateView(DtoViewsIds.SztucznaInteligencja_10_41_104_1648_ID);
                host.Context.ViewManager.ShowMdiChild(form);
            }
            catch (Exception exception)
            {
                s_logger.Error("Belka Agentow AI: nie udalo sie otworzyc okna Sztuczna inteligencja.", exception);
            }
        }

        private void RaiseStateChanged(AiAgentBannerState state)
        {
            // Raised for every published state, including the final AgentDisabled collapse, and
            // always on the UI thread.
            StateChanged?.Invoke(this, new AiAgentBannerStateChangedEventArgs(state));
        }

        /// <summary>
        /// Designer layout: a padded 500×42 panel fills the control. It holds the 32-pixel logo,
        /// the wrapping HTML label, the right-anchored action link and the 16-pixel close cross.
        /// The last two start hidden, and MinimumSize keeps the control at least 42 pixels high.
        /// </summary>
        private void InitializeComponent()
        {
            uxBannerPanel = new OpPanel();
            uxBannerLabel = new OpLabel();
            uxBannerImage = new OpImage();
            uxActionLink = new OpLabel();
            uxCloseImage = new OpImage();
            ((System.ComponentModel.ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)uxBannerPanel).BeginInit();
            uxBannerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)uxBannerImage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)uxCloseImage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            //
            // uxBannerPanel
            //
            uxBannerPanel.Appearance.BackColor = s_normalBackColor;
            uxBannerPanel.Appearance.Options.UseBackColor = true;
            uxBannerPanel.Appearance.Options.UseBorderColor = true;
            uxBannerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            uxBannerPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            uxBannerPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            uxBannerPanel.Controls.Add(uxCloseImage);
            uxBannerPanel.Controls.Add(uxActionLink);
            uxBannerPanel.Controls.Add(uxBannerLabel);
            uxBannerPanel.Controls.Add(uxBannerImage);
            uxBannerPanel.Dock = DockStyle.Fill;
            uxBannerPanel.Location = new System.Drawing.Point(0, 0);
            uxBannerPanel.Name = "uxBannerPanel";
            uxBannerPanel.Padding = new Padding(5);
            uxBannerPanel.Size = new System.Drawing.Size(500, 42);
            uxBannerPanel.TabIndex = 0;
            //
            // uxBannerLabel
            //
            uxBannerLabel.AllowHtmlString = true;
            uxBannerLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            uxBannerLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            uxBannerLabel.Appearance.Options.UseBackColor = true;
            uxBannerLabel.Appearance.Options.UseTextOptions = true;
            uxBannerLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            uxBannerLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            uxBannerLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            uxBannerLabel.Location = new System.Drawing.Point(43, 5);
            uxBannerLabel.Name = "uxBannerLabel";
            uxBannerLabel.Size = new System.Drawing.Size(450, 25);
            uxBannerLabel.TabIndex = 1;
            uxBannerLabel.Text = "AI agent status banner";
            //
            // uxBannerImage
            //
            uxBannerImage.BackColor = System.Drawing.Color.Transparent;
            uxBannerImage.Image = "ai_32";
            uxBannerImage.Location = new System.Drawing.Point(5, 5);
            uxBannerImage.Name = "uxBannerImage";
            uxBannerImage.Size = new System.Drawing.Size(32, 32);
            uxBannerImage.TabIndex = 0;
            uxBannerImage.TabStop = false;
            uxBannerImage.WaitOnLoad = true;
            //
            // uxActionLink
            //
            uxActionLink.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            uxActionLink.Appearance.BackColor = System.Drawing.Color.Transparent;
            uxActionLink.Appearance.ForeColor = System.Drawing.Color.FromArgb(41, 98, 255);
            uxActionLink.Appearance.Options.UseBackColor = true;
            uxActionLink.Appearance.Options.UseForeColor = true;
            uxActionLink.Cursor = System.Windows.Forms.Cursors.Hand;
            uxActionLink.Location = new System.Drawing.Point(400, 14);
            uxActionLink.Name = "uxActionLink";
            uxActionLink.Size = new System.Drawing.Size(93, 13);
            uxActionLink.TabIndex = 2;
            uxActionLink.Text = "Action";
            uxActionLink.Visible = false;
            //
            // uxCloseImage
            //
            uxCloseImage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            uxCloseImage.BackColor = System.Drawing.Color.Transparent;
            uxCloseImage.Cursor = System.Windows.Forms.Cursors.Hand;
            uxCloseImage.Location = new System.Drawing.Point(477, 13);
            uxCloseImage.Name = "uxCloseImage";
            uxCloseImage.Size = new System.Drawing.Size(16, 16);
            uxCloseImage.SizeMode = PictureBoxSizeMode.Zoom;
            uxCloseImage.TabIndex = 3;
            uxCloseImage.TabStop = false;
            uxCloseImage.Visible = false;
            //
            // OpAiAgentStatusBanner
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(uxBannerPanel);
            MinimumSize = new System.Drawing.Size(0, 42);
            Name = "OpAiAgentStatusBanner";
            Size = new System.Drawing.Size(500, 42);
            ((System.ComponentModel.ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)uxBannerPanel).EndInit();
            uxBannerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)uxBannerImage).EndInit();
            ((System.ComponentModel.ISupportInitialize)uxCloseImage).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}

/*
 * Drives a wizard form that checks an exchange key and the account and contract state of a remote
 * service, then shows either a success page or one page per failure.
 * InitializeWizardBeforeOpeningWindow must run first: it creates the presenter, runs the checks
 * and picks StartPage, and when everything passes it flags that the form need not open. OnLoad
 * later selects StartPage through ChangeVisiblePage, which hides every result page except the
 * chosen one. A forward move from either key-entry page sends the typed key through
 * GetPageAfterInit, which returns the page to go to. The ok and ok2 fields carry the latest
 * account and contract results between these steps, and several boolean flags keep the
 * page-changing handler from re-running checks.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraWizard;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Apfino;
using Optima.Common.Logic.Resources;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms
{
    [Procedure(ProcedureId.ApfinoAisCheckAccountAndServiceWizard)]
    [View(ViewId.ApfinoAisCheckAccountAndServiceWizardView)]
    public partial class ApfinoAisCheckAccountAndServiceWizardView : OpForm, IApfinoAisCheckAccountAndServiceWizardView
    {
        #region Fields

        /// <summary>
        /// Set together with Success only when the checks run before opening already pass, so the
        /// caller can skip showing the form.
        /// </summary>
        public bool DoNotOpenWindow = false;
        /// <summary>
        /// Set true when the checks pass, either before opening or on a forward move from a key
        /// page just before the form closes itself.
        /// </summary>
        public bool Success = false;
        private Boolean initializeWait = false;
        private ApfinoAisCheckAccountAndServiceWizardPresenter presenter = null;
        private ApfinoOptimaWrapper _apfinoOptimaWrapper = null;
        /// <summary>
        /// Account result (ok) and contract result (ok2) of the latest check. They are fields, not
        /// locals, so the lambda in GetPageAfterInit can assign them directly, and each later check
        /// overwrites them.
        /// </summary>
        private Boolean ok = false;
        private Boolean ok2 = false;
        /// <summary>
        /// True only while a presenter check runs. The page-changing handler lets a forward move
        /// through without a new check if it arrives during that time.
        /// </summary>
        private Boolean inCheckSecretAndAisState = false;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ApfinoAisCheckAccountAndServiceWizardView));
        /// <summary>
        /// Page that OnLoad selects: the page of the first failed check, or the OK page when every
        /// check passes. If it is left null, ChangeVisiblePage hides every listed page and selects
        /// nothing.
        /// </summary>
        public BaseWizardPage StartPage = null;
        private Boolean setExchangeKeyPageLoaded = false;
        /// <summary>
        /// Raised by OnLoad around the initial page selection, so uxWizard_SelectedPageChanging
        /// skips its key checks for that programmatic change.
        /// </summary>
        private Boolean ignoreChecking = false;
        /// <summary>
        /// Set while the page-changing handler redirects the wizard to a computed page. While it is
        /// true, the handler returns at once.
        /// </summary>
        private Boolean inAEKChange = false;

        #endregion
        #region IView Members

        /// <summary>
        /// The explicit interface members forward to the form's own Load event, Visible and Close,
        /// so the presenter can drive the form through the interface alone.
        /// </summary>
        event EventHandler IView.Load { add { base.Load += value; } remove { base.Load -= value; } }

        bool IView.Visible { get { return Visible; } }

        void IView.Close()
        {
            Close();
        }
        #endregion
        #region Constructors

        public ApfinoAisCheckAccountAndServiceWizardView()
            : base()
        {
            InitializeComponent();
        }

        public ApfinoAisCheckAccountAndServiceWizardView(ViewContext _context)
            : base(_context)
        {
            InitializeComponent();
        }
        #endregion

        #region Interface Implementations

        /// <summary>
        /// Must be called before the form is shown. It stores the wrapper, creates the presenter,
        /// and runs the state check with _checkState true, so no new key is sent.
        /// </summary>
        public void InitializeWizardBeforeOpeningWindow(ApfinoOptimaWrapper _apfinoOptimaWrapper, Boolean _showWaitWindow)
        {
            this._apfinoOptimaWrapper = _apfinoOptimaWrapper;
            this.initializeWait = _showWaitWindow;
            presenter = new ApfinoAisCheckAccountAndServiceWizardPresenter(this, this._apfinoOptimaWrapper, log);
            log.Info("Checking Account and AIS contract Wizard");
            Boolean _waitWindowLogin2;
            // On failure, StartPage receives the page for the first failed check and the method
            // returns, so the window opens on that page. On success the out value is null and is
            // replaced by the OK page.
            if (GetPageAfterInit(true, "", out _waitWindowLogin2, out StartPage))
            {
                StartPage = uxWizardPageOK;
            }
            else
                return;
            DoNotOpenWindow = true;
            Success = true;
        }

        #endregion
        #region Overriden Methods

        protected override void OnLoad(EventArgs e)
        {
            setExchangeKeyPageLoaded = true;
            ignoreChecking = true;
            base.OnLoad(e);
            ChangeVisiblePage(StartPage, true);
            ignoreChecking = false;
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Runs the checks and decides where to go. It returns true with _gotoPage null when
        /// everything passes, otherwise false with the page for the first failed step. _checkState
        /// true checks the current state without a key, and false sends _exchangeKey.
        /// _waitWindowLogin2 reports whether a key was present or accepted, and the classic branch
        /// uses it to choose a key-entry page.
        /// </summary>
        private Boolean GetPageAfterInit(Boolean _checkState, string _exchangeKey, out Boolean _waitWindowLogin2, out BaseWizardPage _gotoPage)
        {
            _waitWindowLogin2 = false;
            _gotoPage = null;
            if (_checkState)
            {
                //sprawdź stan połączenia
                try
                {
                    // With an empty key nothing is checked, so ok and ok2 keep their previous
                    // values, which are false on first use. The client-database branch then lands
                    // on its no-account page, while the classic branch goes to key entry.
                    if (!presenter.ExchangeKeyIsEmpty)
                    {
                        _waitWindowLogin2 = true;
                        // The link-end source is used when the accounting office works on the
                        // client database, and the link-begin source otherwise. The key path below
                        // makes the same choice.
                        if (_apfinoOptimaWrapper.IsAccountingOfficeOnClientDB)
                            CheckAisState(false, AisResponseSource.AisLinkEnd, out ok, out ok2);
                        else
                            CheckAisState(false, AisResponseSource.AisLinkBegin, out ok, out ok2);
                    }
                    else
                    {
                        _waitWindowLogin2 = false;
                        log.Debug("  Null secret...");
                    }
                }
                catch (Exception ex)
                {
                    // CheckAisState already catches exceptions from the presenter call, so this
                    // catch is reached by failures from ExchangeKeyIsEmpty or the wrapper
                    // property.
                    _gotoPage = uxWizardPageOtherError;
                    return false;
                }
            }
            else
            {
                Boolean showWaitWindow = false;
                AisResponseSource source = _apfinoOptimaWrapper.IsAccountingOfficeOnClientDB ? AisResponseSource.AisLinkEnd : AisResponseSource.AisLinkBegin;
                // A lambda cannot assign an out parameter, so the key result goes into this local
                // and is copied out after StartOpenWait returns.
                Boolean keyAccepted = false;

                presenter.Context.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, () =>
                {
                    CheckExchangeKeyAndAisState(_exchangeKey, showWaitWindow, source, out keyAccepted, out ok, out ok2);
                });
                _waitWindowLogin2 = keyAccepted;
            }
            // Client-database mode checks in order: the first stage's account and contract flags,
            // the client's authorization of data exchange, then a second check with the link-begin
            // source. Each failure maps to its own page.
            if (_apfinoOptimaWrapper.IsAccountingOfficeOnClientDB)
            {
                # region po BR po stronie klienta
                if (!ok)
                {
                    _gotoPage = uxWizardPageNoAccount_BROnClientDB;
                    return false;
                }
                if (!ok2)
                {
                    _gotoPage = uxWizardPageNoContract_BROnClientDB;
                    return false;
                }

                try
                {
                    // dodatkowo sprawdź czy wymiana serwisowa także jest autoryzowana przez klienta
                    if (!_apfinoOptimaWrapper.ClientAuthorizedDataExchangeWithAccountingOffice())
                    {
                        _gotoPage = uxWizardPageNoAuth_BROnClientDB;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    _gotoPage = uxWizardPageOtherError;
                    return false;
                }

                // This second check overwrites ok and ok2, so the first stage's results are gone
                // after it.
                try
                {
                    CheckAisState(true, AisResponseSource.AisLinkBegin, out ok, out ok2);
                }
                catch (Exception ex)
                {
                    _gotoPage = uxWizardPageOtherError;
                    return false;
                }
                if (!ok)
                {
                    _gotoPage = uxWizardPageNoAccount_BROnClientDB;
                    return false;
                }
                // A contract failure at this stage goes to the client-side no-contract page, not
                // the one used for the first stage.
                if (!ok2)
                {
                    _gotoPage = uxWizardPageNoContractClient_BROnClientDB;
                    return false;
                }
                # endregion
            }
            else//klasyczne połączenie
            {
                // In classic mode a missing key leads to the key-entry page on the first check,
                // and to the invalid-key page after a typed key. An account failure goes to the
                // general error page and a contract failure to the no-contract page.
                if (_checkState)
                {
                    if (_waitWindowLogin2 == false)
                    {
                        _gotoPage = uxWizardPageSetExchangeKey;
                        return false;
                    }
                    if (!ok)
                    {
                        _gotoPage = uxWizardPageOtherError;
                        return false;
                    }
                    if (!ok2)
                    {
                        _gotoPage = uxWizardPageNoContract;
                        return false;
                    }

                }
                else
                {
                    if (_waitWindowLogin2 == false)
                    {
                        // On the key path the target is made visible first, because
                        // ChangeVisiblePage may have hidden it.
                        uxWizardPageInvalidExchangeKey.Visible = true;
                        _gotoPage = uxWizardPageInvalidExchangeKey;
                        return false;
                    }
                    if (!ok)
                    {
                        uxWizardPageOtherError.Visible = true;
                        _gotoPage = uxWizardPageOtherError;
                        return false;
                    }
                    if (!ok2)
                    {
                        uxWizardPageNoContract.Visible = true;
                        _gotoPage = uxWizardPageNoContract;
                        return false;
                    }
                }
            }
            _gotoPage = null;
            return true;
        }

        /// <summary>
        /// Shows the given page and hides every other listed key and result page. For either key
        /// page it also reveals the invalid-key page and the no-contract page that matches the
        /// connection mode, so a forward move can reach them. The import page is never touched. The
        /// page is selected only when _setVisible is true and the page is not null.
        /// </summary>
        private void ChangeVisiblePage(BaseWizardPage page, Boolean _setVisible = false)
        {
            if (page != null) page.Visible = true;
            if (page != uxWizardPageSetExchangeKey) uxWizardPageSetExchangeKey.Visible = false;
            if (page != uxWizardPageInvalidExchangeKey) uxWizardPageInvalidExchangeKey.Visible = false;
            if (page != uxWizardPageNoAccount_BROnClientDB) uxWizardPageNoAccount_BROnClientDB.Visible = false;
            if (page != uxWizardPageNoContract) uxWizardPageNoContract.Visible = false;
            if (page != uxWizardPageNoContract_BROnClientDB) uxWizardPageNoContract_BROnClientDB.Visible = false;
            if (page != uxWizardPageNoAuth_BROnClientDB) uxWizardPageNoAuth_BROnClientDB.Visible = false;
            if (page != uxWizardPageNoContractClient_BROnClientDB) uxWizardPageNoContractClient_BROnClientDB.Visible = false;
            if (page != uxWizardPageTimeout) uxWizardPageTimeout.Visible = false;
            if (page != uxWizardPageOtherError) uxWizardPageOtherError.Visible = false;
            if (page != uxWizardPageAccountNotAdded_BROnClientDB) uxWizardPageAccountNotAdded_BROnClientDB.Visible = false;
            if (page != uxWizardPageAccountExpired) uxWizardPageAccountExpired.Visible = false;
            if (page != uxWizardPageAccountNotAdded) uxWizardPageAccountNotAdded.Visible = false;
            if (page != uxWizardPageAccountExpired_BROnClientDB) uxWizardPageAccountExpired_BROnClientDB.Visible = false;
            if (page != uxWizardPageOK) uxWizardPageOK.Visible = false;
            // Example: for the key-entry page in classic mode, the key-entry, invalid-key and
            // plain no-contract pages end up visible, and the client-database no-contract page
            // stays hidden.
            if ((page == uxWizardPageSetExchangeKey) || (page == uxWizardPageInvalidExchangeKey))
            {
                uxWizardPageInvalidExchangeKey.Visible = true;
                uxWizardPageNoContract.Visible = !_apfinoOptimaWrapper.IsAccountingOfficeOnClientDB;
                uxWizardPageNoContract_BROnClientDB.Visible = _apfinoOptimaWrapper.IsAccountingOfficeOnClientDB;
            }
            if (_setVisible && (page != null)) uxWizard.SelectedPage = page;
        }

        /// <summary>
        /// Marks a check as running, clears the three outs and lets the presenter fill them by ref.
        /// An exception from the presenter is swallowed, so callers see whatever values were set
        /// before it (false if none). The flag is cleared in finally on every path.
        /// </summary>
        private void CheckExchangeKeyAndAisState(string _exchangeKey, Boolean _showWaitWindow, AisResponseSource _source, out Boolean _waitWindowLogin2, out Boolean _enhancedOK, out Boolean _enhancedOK2)
        {
            inCheckSecretAndAisState = true;
            _waitWindowLogin2 = _enhancedOK2 = _enhancedOK = false;
            try
            {
                presenter.CheckExchangeKeyAndAisState(_exchangeKey, _showWaitWindow, _source, ref _waitWindowLogin2, ref _enhancedOK, ref _enhancedOK2);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                inCheckSecretAndAisState = false;
            }
        }

        /// <summary>
        /// Same pattern without a key: the caller sees false flags unless the presenter set them
        /// before returning or failing.
        /// </summary>
        private void CheckAisState(Boolean _showWaitWindow, AisResponseSource source, out Boolean _enhancedOK, out Boolean _enhancedOK2)
        {
            inCheckSecretAndAisState = true;
            _enhancedOK = _enhancedOK2 =false;
            try
            {
                presenter.CheckAisState(_showWaitWindow, source, ref _enhancedOK, ref _enhancedOK2);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                inCheckSecretAndAisState = false;
            }
        }
        #endregion
        #region Private Events Handlers

        /// <summary>
        /// Handles only forward moves from the two key pages. An empty key cancels the move and
        /// focuses the box. Otherwise the key goes to the wrapper and through GetPageAfterInit. A
        /// passing key cancels the move and closes the form; a failing key redirects the wizard by
        /// replacing e.Page. Moves in other directions or from other pages pass unchanged.
        /// </summary>
        private void uxWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (ignoreChecking || inAEKChange)
                return;
            if ((e.PrevPage == uxWizardPageSetExchangeKey) && (e.Direction == Direction.Forward))
            {
                if (String.IsNullOrEmpty(uxExchangeKey.Text))
                {
                    e.Cancel = true;
                    uxExchangeKey.Select();
                }
                else
                {
                    // If a check is already in progress, this move goes ahead without a new check.
                    if (inCheckSecretAndAisState)
                        return;
                    BaseWizardPage gotoPage = null;
                    try
                    {
                        // An exception from this call or from the check is caught below and only
                        // logged. e.Cancel stays unset, so the wizard continues to the page the
                        // event already held.
                        _apfinoOptimaWrapper.GetSecretAndClientID(uxExchangeKey.Text);
                        Boolean _waitWindowLogin2 = true;
                        if (GetPageAfterInit(false, uxExchangeKey.Text, out _waitWindowLogin2, out gotoPage))
                        {
                            inAEKChange = true;
                            // GetPageAfterInit returns true only with a null page, so a passing
                            // key ends here. The move is cancelled so no page is shown while the
                            // form closes.
                            if (gotoPage == null)
                            {
                                Success = true;
                                e.Cancel = true;
                                Close();
                                return;
                            }

                            if (!gotoPage.Visible)
                                gotoPage.Visible = true;
                            e.Page = gotoPage;
                            inAEKChange = false;
                        }
                        else
                        {
                            // The invalid-key page is assigned directly. Any other failure page is
                            // first made visible under inAEKChange.
                            if (gotoPage == uxWizardPageInvalidExchangeKey)
                                e.Page = gotoPage;
                            else
                            {
                                inAEKChange = true;
                                if (!gotoPage.Visible)
                                    gotoPage.Visible = true;
                                e.Page = gotoPage;
                                inAEKChange = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error("Błąd wizarda ApfinoAISCheckAccountAndServiceWizardView", ex);
                    }
                }
            }
            else if ((e.PrevPage == uxWizardPageInvalidExchangeKey) && (e.Direction == Direction.Forward))
            {
                if (String.IsNullOrEmpty(uxExchangeKey2.Text))
                {
                    uxExchangeKey2.Select();
                    e.Cancel = true;
                }
                else
                {
                    if (inCheckSecretAndAisState)
                        return;
                    BaseWizardPage gotoPage = null;
                    try
                    {
                        // Unlike the first branch, a wrapper failure here cancels the move,
                        // keeping the user on the invalid-key page.
                        try
                        {
                            _apfinoOptimaWrapper.GetSecretAndClientID(uxExchangeKey2.Text);
                        }
                        catch (Exception ex)
                        {
                            log.Error("Błąd wizarda ApfinoAISCheckAccountAndServiceWizardView", ex); e.Cancel = true;
                            return;
                        }
                        Boolean _waitWindowLogin2 = false;
                        if (GetPageAfterInit(false, uxExchangeKey2.Text, out _waitWindowLogin2, out gotoPage))
                        {
                            inAEKChange = true;
                            if (gotoPage == null)
                            {
                                Success = true;
                                e.Cancel = true;
                                Close();
                                return;
                            }
                            else
                            {
                                if (!gotoPage.Visible)
                                    gotoPage.Visible = true;
                                e.Page = gotoPage;
                                inAEKChange = false;
                            }
                        }
                        else
                        {

                            // A key rejected again keeps the user on this page with the box
                            // focused, instead of navigating.
                            if (gotoPage == uxWizardPageInvalidExchangeKey)
                            {
                                uxExchangeKey2.Select();
                                e.Cancel = true;
                                return;
                            }
                            inAEKChange = true;
                            if (!gotoPage.Visible)
                                gotoPage.Visible = true;
                            e.Page = gotoPage;
                            inAEKChange = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error("Błąd wizarda ApfinoAISCheckAccountAndServiceWizardView", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Puts focus in the key box of whichever key page became current, if that page is visible.
        /// For the first page the focus call is posted with BeginInvoke, so it runs after the
        /// current message processing.
        /// </summary>
        private void uxWizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            if (e.Page == uxWizardPageSetExchangeKey)
            {
                if (uxWizardPageSetExchangeKey.Visible)
                    BeginInvoke(new Action(() => uxExchangeKey.Select()));
            }
            else if (e.Page == uxWizardPageInvalidExchangeKey)
            {
                if (uxWizardPageInvalidExchangeKey.Visible)
                    uxExchangeKey2.Select();
            }
        }

        /// <summary>
        /// Opens a fixed portal page through UrlRunner. The designer wires this to the key-entry
        /// link and to most failure-page links.
        /// </summary>
        private void uxSetExchangeKey_HyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            UrlRunner ur = new UrlRunner(presenter.Context);
            ur.Run("https://app.portal.example/ext/optima/", "");
        }

        /// <summary>
        /// Opens a fixed documentation article. It is wired to one link on the invalid-key page.
        /// </summary>
        private void uxArtykulHyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            UrlRunner ur = new UrlRunner(presenter.Context);
            ur.Run("https://help.vendor.example/optima/pl/2022/index.php/dokumentacja/jak-potwierdzic-integracje/", "");
        }

        /// <summary>
        /// Opens a fixed contact page. It is wired to the other link on the invalid-key page.
        /// </summary>
        private void uxKonakt_HyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            UrlRunner ur = new UrlRunner(presenter.Context);
            ur.Run("https://portal.example/c/optima/kontakt/(?)", "");
        }


        //pomoc w jaki sposób zapisać klucz
        private void uxExchangeKeyHelp_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Wired to the links on the client-database no-contract and no-authorization pages. A
            // link whose text equals the quoted word opens a help page, and any other link opens
            // the same portal page as the key-entry links.
            String url = e.Link == "\"pomocy\"" ? "https://www.erp.vendor.example/help/optima/pl/ogolne/23/1" : "https://app.portal.example/ext/optima/";
            UrlRunner ur = new UrlRunner(presenter.Context);
            ur.Run(url, "");
        }


        /// <summary>
        /// Widths are base values passed through FontFactory.CalcWidth. Next, Finish and Cancel
        /// share one X: the form width minus CalcWidth(32) minus the button width. If CalcWidth
        /// returned its input, a 700-wide form would put them at 700 - 32 - 132 = 536.
        /// </summary>
        private int ButtonWidth { get { return FontFactory.CalcWidth(132); } }
        private int MargineWidth { get { return FontFactory.CalcWidth(30); } }
        private int NextButtonX { get { return this.Width - FontFactory.CalcWidth(32) - ButtonWidth; } }
        private int FinishButtonX { get { return this.Width - FontFactory.CalcWidth(32) - ButtonWidth; } }
        private int CancelButtonX { get { return this.Width - FontFactory.CalcWidth(32) - ButtonWidth; } }


        /// <summary>
        /// Sizes, places and labels the command buttons for the current page. Help sits at the left
        /// margin, and Next, Finish and Cancel share one right-hand spot, all at the Next button's
        /// Y. Previous appears only on the import page.
        /// </summary>
        private void uxWizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            e.HelpButton.Button.Width = this.ButtonWidth;
            e.HelpButton.Location = new Point(this.MargineWidth, e.NextButton.Button.Location.Y);

            e.PrevButton.Button.Width = this.ButtonWidth;
            e.PrevButton.Visible = e.Page == uxWizardPageImportGo;

            e.NextButton.Button.Width = this.ButtonWidth;
            e.NextButton.Location = new Point(this.NextButtonX, e.NextButton.Button.Location.Y);

            e.FinishButton.Button.Width = this.ButtonWidth;
            e.FinishButton.Location = new Point(this.FinishButtonX, e.NextButton.Button.Location.Y);

            e.CancelButton.Button.Width = this.ButtonWidth;
            // Next reads Dalej on the key pages and Zapisz on the import page. It reads Zamknij on
            // every other page, where the check below hides it anyway.
            if (e.Page == uxWizardPageSetExchangeKey || e.Page == uxWizardPageInvalidExchangeKey)
                e.NextButton.Text = ApfinoResources.Dalej;
            else if (e.Page == uxWizardPageImportGo)
                e.NextButton.Text = ApfinoResources.Zapisz;
            else
                e.NextButton.Text = ApfinoResources.Zamknij;

            // The result and error pages hide Next and Finish, which leaves Cancel as the only
            // button in that spot. The key and import pages show Next and Finish and hide Cancel.
            if (e.Page == uxWizardPageNoAccount_BROnClientDB
                || e.Page == uxWizardPageNoContract
                || e.Page == uxWizardPageNoContract_BROnClientDB
                || e.Page == uxWizardPageNoAuth_BROnClientDB
                || e.Page == uxWizardPageNoContractClient_BROnClientDB
                || e.Page == uxWizardPageTimeout
                || e.Page == uxWizardPageOtherError
                || e.Page == uxWizardPageAccountNotAdded
                || e.Page == uxWizardPageAccountNotAdded_BROnClientDB
                || e.Page == uxWizardPageAccountExpired
                || e.Page == uxWizardPageAccountExpired_BROnClientDB
                || e.Page == uxWizardPageOK)
            {
                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
            }
            else
            {
                e.NextButton.Visible = true;
                e.FinishButton.Visible = true;
            }
            e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;
            e.CancelButton.Location = new System.Drawing.Point(this.CancelButtonX, e.NextButton.Button.Location.Y);
        }

        /// <summary>
        /// Opens a fixed help page when the wizard's Help button is clicked. The designer turns
        /// that button on with HelpVisible.
        /// </summary>
        private void uxWizard_HelpClick(object sender, WizardButtonClickEventArgs e)
        {
            UrlRunner ur = new UrlRunner(presenter.Context);
            ur.Run("https://www.erp.vendor.example/help/optima/pl/ogolne/24/1", "");
        }
        #endregion
    }
}

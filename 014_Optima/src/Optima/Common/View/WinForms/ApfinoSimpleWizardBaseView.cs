/*
 * A fixed-size wizard form asks for an exchange key, checks it through the presenter and then runs
 * the overridable DoAction, which either marks the window as not to be opened or closes it. The
 * key is checked before the window shows (InitializeWizardBeforeOpeningWindowBase), on moving
 * forward from either key page, or when the form closes with reason None. WindowOpened, closing
 * and closed let DoAction and OnClosing avoid a second Close and stop the wizard moving on once
 * the form has closed. NoAuth, set by CheckAccess or HandleFailure, skips key validation and shows
 * a page where Next and Finish give way to Cancel.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraWizard;
using Optima.Common.Helpers;
using Optima.Common.Logic.Apfino;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.ViewResources;
using ApfinoService.Errors;
using log4net;

namespace Optima.Common.View.WinForms
{
  /// <summary>
  /// Bazowa klasa dla widoków bazujących na WizardzeBase pozwalająca na łatwe dodanie akcji związanej z integracją z Apfino, np. odczyt wiadomości
  /// </summary>
  public class ApfinoSimpleWizardBaseView : OpForm, IApfinoWizardView
  {
    /// <summary>
    /// Shared logger, also handed to the presenter so both write to the same logger.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(ApfinoSimpleWizardBaseView));

    /// <summary>
    /// Okno nie zostanie otwarte
    /// </summary>
    public bool DoNotOpenWindow;
    /// <summary>
    /// Set only after the presenter accepts a key; while false, OnClosing with reason None
    /// re-checks the key instead of closing.
    /// </summary>
    private bool exchangeKeyCorrect = false;

    /// <summary>
    /// Reset to 0 in both constructors and before each pre-open run; nothing in this class
    /// increases it.
    /// </summary>
    protected int m_NumberOfSuccessfullyProcessedObjects = 0;
    public int NumberOfSuccessfullyProcessedObjects
    {
      get { return m_NumberOfSuccessfullyProcessedObjects; }
    }

    protected int[] ObjectsIDs { get; set; }
    protected ApfinoOptimaWrapper apfinoOptimaWrapper = null;

    /// <summary>
    /// Flaga określająca czy IView zostało poprawnie otwarte i załadowane
    /// </summary>
    protected bool WindowOpened = false;
    /// <summary>
    /// Created only by the two-argument constructor; the parameterless one leaves it and the
    /// wrapper null.
    /// </summary>
    private ApfinoSimpleWizardBasePresenter presenter = null;
    public bool NoAuth = false;

    /// <summary>
    /// True only while OnClosing runs DoAction, so DoAction does not call Close from inside the
    /// closing form.
    /// </summary>
    protected bool closing = false;
    /// <summary>
    /// Set once a close passes through base.OnClosing; page-change handling reads it to cancel
    /// navigation after DoAction has closed the form.
    /// </summary>
    protected bool closed = false;

    private System.ComponentModel.IContainer components = null;
    private OpWizard uxWizard;
    protected WizardPage uxWizardPageSetExchangeKey;
    protected WizardPage uxWizardPageInvalidExchangeKey;
    private OpValidationProvider uxValidationProvider;
    private DevExpress.Utils.Behaviors.BehaviorManager uxBehaviorManager;
    private OpLabel opLabel1;
    private OpLabel uxDalnerixApfinoHyperlinkLabel;
    private OpLabel opLabel8;
    private OpTextBox uxExchangeKey;
    protected OpLabel uxSetExchangeKeyLabel;
    private OpLabel uxKonaktHyperlinkLabel;
    private OpLabel opLabel11;
    private OpImage opImage2;
    private OpLabel uxArtykulHyperlinkLabel;
    private OpTextBox uxExchangeKey2;
    private OpLabel uxLabel1;
    private WizardPage uxWizardFinishNeverDisplayedPage;
    protected WizardPage uxWizardPageNoAuth_BROnClientDB;
    private OpImage opImage7;
    private OpLabel opLabel15;
    private OpLabel uxNoAuth_BROnClientDB_HypelinkLabel;

    public ApfinoSimpleWizardBaseView()
    {
      DoNotOpenWindow = false;
      m_NumberOfSuccessfullyProcessedObjects = 0;
      InitializeComponent();
    }

    public ApfinoSimpleWizardBaseView(ViewContext _context, ApfinoOptimaWrapper _apfinoOptimaWrapper)
      :
      base(_context)
    {
      DoNotOpenWindow = false;
      m_NumberOfSuccessfullyProcessedObjects = 0;
      InitializeComponent();
      this.apfinoOptimaWrapper = _apfinoOptimaWrapper;
      presenter = new ApfinoSimpleWizardBasePresenter(this, this.apfinoOptimaWrapper, log);
    }

    /// <summary>
    /// Inicjalizacja widoku w przypadku gdy nie otworzy się 'okno'
    /// </summary>
    protected void InitializeWizardBeforeOpeningWindowBase(int[] _objectsIDs)
    {
      ObjectsIDs = _objectsIDs;
      m_NumberOfSuccessfullyProcessedObjects = 0;

      // With a stored key, a check on an empty entry that succeeds runs DoAction while
      // WindowOpened is still false, so the base DoAction sets DoNotOpenWindow instead of closing.
      if (!DesignModeCheck.DesignMode && !presenter.ExchangeKeyIsEmpty)
        if (presenter.CheckExchangeKey(""))
          this.DoAction();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // From here on DoAction closes the form rather than setting DoNotOpenWindow.
      WindowOpened = true;

      // NoAuth may already be set by CheckAccess or HandleFailure before loading, so the wizard
      // opens straight on the no-authorization page.
      if (NoAuth)
      {
        uxWizardPageNoAuth_BROnClientDB.Visible = true;
        uxWizard.SelectedPage = uxWizardPageNoAuth_BROnClientDB;
      }
      else uxWizardPageNoAuth_BROnClientDB.Visible = false;
    }

    /// <summary>
    /// Sprawdzanie poprawności ustawionego hasła wymiany
    /// Jest obsługa wstecz i dalej ze sprawdzaniem hasła
    /// </summary>
    private void uxWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
    {
      //tu domyslnie nie ma walidowania klucza wymiany, dla NoAuth
      if (NoAuth)
        return;

      // An empty box cancels the move and refocuses it; a rejected key leaves e.Cancel false, so
      // the wizard goes on to the next page, the invalid-key page.
      if (e.PrevPage == uxWizardPageSetExchangeKey && e.Direction == Direction.Forward)
      {
        if (String.IsNullOrEmpty(uxExchangeKey.Text))
        {
          e.Cancel = true;
          uxExchangeKey.Select();
          return;
        }

        if (presenter.CheckExchangeKey(uxExchangeKey.Text))
        {
          this.exchangeKeyCorrect = true;
          this.uxWizardPageInvalidExchangeKey.Visible = false;
          // DoAction usually closes the form, which sets closed, and the move is then cancelled;
          // if DoAction set NoAuth instead, navigation is redirected to the no-authorization page.
          this.DoAction();
          //W razie odpiecia od matki
          if (NoAuth)
          {
            uxWizardPageNoAuth_BROnClientDB.Visible = true;
            e.Page = uxWizardPageNoAuth_BROnClientDB;
          }
          else
          {
            if (closed)
              e.Cancel = true;
          }
        }
      }

      // Same flow as the first page, except that a rejected key cancels the move and keeps the
      // user on this page.
      if (e.PrevPage == uxWizardPageInvalidExchangeKey && e.Direction == Direction.Forward)
      {
        if (String.IsNullOrEmpty(uxExchangeKey2.Text))
        {
          e.Cancel = true;
          uxExchangeKey2.Select();
        }
        else if (presenter.CheckExchangeKey(uxExchangeKey2.Text))
        {
          this.exchangeKeyCorrect = true;
          this.DoAction();
          //W razie odpiecia od matki
          if (NoAuth)
          {
            uxWizardPageNoAuth_BROnClientDB.Visible = true;
            e.Page = uxWizardPageNoAuth_BROnClientDB;
          }
          else
          {
            if (closed)
              e.Cancel = true;
          }
        }
        else
        {
          e.Cancel = true;
          uxExchangeKey2.Select();
        }
      }
    }

    /// <summary>
    /// Wybór ustawionego hasła wymiany
    /// </summary>
    private void uxWizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
    {
      if (e.Page == this.uxWizardPageSetExchangeKey)
        this.BeginInvoke(new Action(() => this.uxExchangeKey.Select()));
      else
        if (e.Page == this.uxWizardPageInvalidExchangeKey)
          uxExchangeKey2.Select();
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // Only a not-yet-accepted key with close reason None takes this path: a correct key in the
      // second box runs DoAction under the closing flag, and a wrong one cancels the close.
      if (exchangeKeyCorrect == false && e is System.Windows.Forms.FormClosingEventArgs && (e as System.Windows.Forms.FormClosingEventArgs).CloseReason == System.Windows.Forms.CloseReason.None)
      {
        if (presenter.CheckExchangeKey(uxExchangeKey2.Text))
        {
          exchangeKeyCorrect = true;
          closing = true;
          if(!NoAuth)
            this.DoAction();
          closing = false;
        }
        else
        {
          e.Cancel = true;
          uxExchangeKey2.Select();
        }
      }
      else
      {
        base.OnClosing(e);
        closed = true;
      }
    }

    private void uxDalnerixApfinoHyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
    {
      UrlRunner urlRunner = new UrlRunner(presenter.Context);
      urlRunner.Run("https://portal.example", "");
    }

    private void uxArtykulHyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
    {
      UrlRunner urlRunner = new UrlRunner(presenter.Context);
      urlRunner.Run("https://help.example/docs/integration-confirmation/", "");
    }

    private void uxKonaktHyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
    {
      UrlRunner urlRunner = new UrlRunner(presenter.Context);
      urlRunner.Run("https://portal.example/contact/", "");
    }

    private void uxNoAuth_BROnClientDB_HypelinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
    {
      // A link whose value is the quoted word pomocy opens the help address; any other link opens
      // the second address.
      string link = (string)e.Link == "\"pomocy\"" ? "https://erp-help.example/help/23/1" : "https://app.portal.example/ext/";
      UrlRunner urlRunner = new UrlRunner(presenter.Context);
      urlRunner.Run(link, "");
    }

    /// <summary>
    /// Prev is hidden; Next, Finish and Cancel share one right-aligned spot, and Cancel shows only
    /// when both others are hidden, which the no-authorization page forces.
    /// </summary>
    private void uxWizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
    {
      e.HelpButton.Button.Width = WIZARD_BUTTON_CALC_WIDTH;
      e.HelpButton.Location = new Point(WIZARD_HELP_BUTTON_CALC_X, e.NextButton.Button.Location.Y);

      e.PrevButton.Visible = false;

      e.NextButton.Button.Width = WIZARD_BUTTON_CALC_WIDTH;
      e.NextButton.Location = new Point(WIZARD_NEXT_FINISH_BUTTON_CALC_X,
        e.NextButton.Button.Location.Y);

      e.FinishButton.Button.Width = WIZARD_BUTTON_CALC_WIDTH;
      e.FinishButton.Location = e.NextButton.Location;

      e.CancelButton.Button.Width = WIZARD_BUTTON_CALC_WIDTH;
      e.CancelButton.Location = e.NextButton.Location;

      e.NextButton.Text = ApfinoResources.Dalej;
      e.FinishButton.Text = ApfinoResources.Dalej;

      if (e.Page == uxWizardPageNoAuth_BROnClientDB)
      {
        e.NextButton.Visible = false;
        e.FinishButton.Visible = false;
      }

      e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;
    }

    private void uxWizard_HelpClick(object sender, WizardButtonClickEventArgs e)
    {
      UrlRunner urlRunner = new UrlRunner(presenter.Context);
      urlRunner.Run("https://erp-help.example/help/3/1", "");
    }

    /// <summary>
    /// Overrides do the real work; this base part only decides how the window ends. Under NoAuth it
    /// just logs, leaving the form open on the no-authorization page.
    /// </summary>
    protected virtual void DoAction()
    {
      if (!this.NoAuth)
      {
        if (WindowOpened == false)
          DoNotOpenWindow = true;
        else if(!closing)
          this.Close();
      }
      else
        log.Debug("NoAuth!");
    }

    /// <summary>
    /// Returns false and sets NoAuth only when the accounting office works on the client database
    /// and the client has not authorized the exchange; otherwise true.
    /// </summary>
    protected bool CheckAccess(ActionType actionType)
    {
      if (apfinoOptimaWrapper.IsAccountingOfficeOnClientDB)
      {
        if (!apfinoOptimaWrapper.ClientAuthorizedDataExchangeWithAccountingOffice())
        {
          NoAuth = true;
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// An access-denied error switches the view to NoAuth with no message; any other error is
    /// passed to the wrapper's shared handler with the presenter's context.
    /// </summary>
    protected void HandleFailure(Exception _ex, bool _doNotShowMessage = false)
    {
      if (_ex is AuthClientAccessDeniedException)
        NoAuth = true;
      else
        ApfinoOptimaWrapper.HandleApfinoException(_ex, this.presenter.Context, _doNotShowMessage);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Only three pages go into the wizard's Pages list; uxWizardFinishNeverDisplayedPage is
    /// created but never added. Both key boxes mask input with '*' and are marked required.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoSimpleWizardBaseView));
      this.uxWizard = new OpWizard();
      this.uxWizardPageSetExchangeKey = new WizardPage();
      this.opLabel1 = new OpLabel();
      this.uxDalnerixApfinoHyperlinkLabel = new OpLabel();
      this.opLabel8 = new OpLabel();
      this.uxExchangeKey = new OpTextBox();
      this.uxSetExchangeKeyLabel = new OpLabel();
      this.uxWizardPageInvalidExchangeKey = new WizardPage();
      this.uxKonaktHyperlinkLabel = new OpLabel();
      this.opLabel11 = new OpLabel();
      this.opImage2 = new OpImage();
      this.uxArtykulHyperlinkLabel = new OpLabel();
      this.uxExchangeKey2 = new OpTextBox();
      this.uxLabel1 = new OpLabel();
      this.uxWizardPageNoAuth_BROnClientDB = new WizardPage();
      this.opImage7 = new OpImage();
      this.opLabel15 = new OpLabel();
      this.uxWizardFinishNeverDisplayedPage = new WizardPage();
      this.uxBehaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
      this.uxValidationProvider = new OpValidationProvider(this.components);
      this.uxNoAuth_BROnClientDB_HypelinkLabel = new OpLabel();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).BeginInit();
      this.uxWizard.SuspendLayout();
      this.uxWizardPageSetExchangeKey.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey.Properties)).BeginInit();
      this.uxWizardPageInvalidExchangeKey.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.opImage2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey2.Properties)).BeginInit();
      this.uxWizardPageNoAuth_BROnClientDB.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.opImage7)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxBehaviorManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // uxRibbon
      // 
      this.uxRibbon.ExpandCollapseItem.Id = 0;
      this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
      this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
      this.uxRibbon.SearchEditItem.Id = -5000;
      this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      resources.ApplyResources(this.uxRibbon, "uxRibbon");
      // 
      // uxWizard
      // 
      this.uxWizard.AllowHtmlText = true;
      this.uxWizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("uxWizard.Appearance.PageTitle.Font")));
      this.uxWizard.Appearance.PageTitle.Options.UseFont = true;
      resources.ApplyResources(this.uxWizard, "uxWizard");
      this.uxWizard.Controls.Add(this.uxWizardPageSetExchangeKey);
      this.uxWizard.Controls.Add(this.uxWizardPageInvalidExchangeKey);
      this.uxWizard.Controls.Add(this.uxWizardPageNoAuth_BROnClientDB);
      this.uxWizard.HelpVisible = true;
      this.uxWizard.Name = "uxWizard";
      this.uxWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.uxWizardPageSetExchangeKey,
            this.uxWizardPageInvalidExchangeKey,
            this.uxWizardPageNoAuth_BROnClientDB});
      this.uxWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.uxWizard_SelectedPageChanged);
      this.uxWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.uxWizard_SelectedPageChanging);
      this.uxWizard.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.uxWizard_HelpClick);
      this.uxWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.uxWizard_CustomizeCommandButtons);
      // 
      // uxWizardPageSetExchangeKey
      // 
      this.uxWizardPageSetExchangeKey.Controls.Add(this.opLabel1);
      this.uxWizardPageSetExchangeKey.Controls.Add(this.uxDalnerixApfinoHyperlinkLabel);
      this.uxWizardPageSetExchangeKey.Controls.Add(this.opLabel8);
      this.uxWizardPageSetExchangeKey.Controls.Add(this.uxExchangeKey);
      this.uxWizardPageSetExchangeKey.Controls.Add(this.uxSetExchangeKeyLabel);
      resources.ApplyResources(this.uxWizardPageSetExchangeKey, "uxWizardPageSetExchangeKey");
      this.uxWizardPageSetExchangeKey.Name = "uxWizardPageSetExchangeKey";
      // 
      // opLabel1
      // 
      this.opLabel1.Appearance.Options.UseTextOptions = true;
      this.opLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.opLabel1, "opLabel1");
      this.opLabel1.Name = "opLabel1";
      // 
      // uxDalnerixApfinoHyperlinkLabel
      // 
      this.uxDalnerixApfinoHyperlinkLabel.AllowHtmlString = true;
      this.uxDalnerixApfinoHyperlinkLabel.Appearance.Options.UseTextOptions = true;
      this.uxDalnerixApfinoHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.uxDalnerixApfinoHyperlinkLabel, "uxDalnerixApfinoHyperlinkLabel");
      this.uxDalnerixApfinoHyperlinkLabel.Name = "uxDalnerixApfinoHyperlinkLabel";
      this.uxDalnerixApfinoHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
      // 
      // opLabel8
      // 
      this.opLabel8.Appearance.Options.UseTextOptions = true;
      this.opLabel8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.opLabel8, "opLabel8");
      this.opLabel8.Name = "opLabel8";
      // 
      // uxExchangeKey
      // 
      resources.ApplyResources(this.uxExchangeKey, "uxExchangeKey");
      this.uxExchangeKey.MenuManager = this.uxRibbon;
      this.uxExchangeKey.Name = "uxExchangeKey";
      this.uxExchangeKey.Properties.NullValuePrompt = resources.GetString("uxExchangeKey.Properties.NullValuePrompt");
      this.uxExchangeKey.Properties.PasswordChar = '*';
      this.uxValidationProvider.SetRequired(this.uxExchangeKey, true);
      // 
      // uxSetExchangeKeyLabel
      // 
      this.uxSetExchangeKeyLabel.Appearance.Options.UseTextOptions = true;
      this.uxSetExchangeKeyLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.uxSetExchangeKeyLabel, "uxSetExchangeKeyLabel");
      this.uxSetExchangeKeyLabel.Name = "uxSetExchangeKeyLabel";
      // 
      // uxWizardPageInvalidExchangeKey
      // 
      this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxKonaktHyperlinkLabel);
      this.uxWizardPageInvalidExchangeKey.Controls.Add(this.opLabel11);
      this.uxWizardPageInvalidExchangeKey.Controls.Add(this.opImage2);
      this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxArtykulHyperlinkLabel);
      this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxExchangeKey2);
      this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxLabel1);
      resources.ApplyResources(this.uxWizardPageInvalidExchangeKey, "uxWizardPageInvalidExchangeKey");
      this.uxWizardPageInvalidExchangeKey.Name = "uxWizardPageInvalidExchangeKey";
      // 
      // uxKonaktHyperlinkLabel
      // 
      this.uxKonaktHyperlinkLabel.AllowHtmlString = true;
      this.uxKonaktHyperlinkLabel.Appearance.Options.UseTextOptions = true;
      this.uxKonaktHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.uxKonaktHyperlinkLabel, "uxKonaktHyperlinkLabel");
      this.uxKonaktHyperlinkLabel.Name = "uxKonaktHyperlinkLabel";
      this.uxKonaktHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxKonaktHyperlinkLabel_HyperlinkClick);
      // 
      // opLabel11
      // 
      this.opLabel11.AllowHtmlString = true;
      this.opLabel11.Appearance.Options.UseTextOptions = true;
      this.opLabel11.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.opLabel11, "opLabel11");
      this.opLabel11.Name = "opLabel11";
      this.opLabel11.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
      // 
      // opImage2
      // 
      this.opImage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
      resources.ApplyResources(this.opImage2, "opImage2");
      this.opImage2.Name = "opImage2";
      this.opImage2.TabStop = false;
      // 
      // uxArtykulHyperlinkLabel
      // 
      this.uxArtykulHyperlinkLabel.AllowHtmlString = true;
      this.uxArtykulHyperlinkLabel.Appearance.Options.UseTextOptions = true;
      this.uxArtykulHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.uxArtykulHyperlinkLabel, "uxArtykulHyperlinkLabel");
      this.uxArtykulHyperlinkLabel.Name = "uxArtykulHyperlinkLabel";
      this.uxArtykulHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxArtykulHyperlinkLabel_HyperlinkClick);
      // 
      // uxExchangeKey2
      // 
      resources.ApplyResources(this.uxExchangeKey2, "uxExchangeKey2");
      this.uxExchangeKey2.MenuManager = this.uxRibbon;
      this.uxExchangeKey2.Name = "uxExchangeKey2";
      this.uxExchangeKey2.Properties.NullValuePrompt = resources.GetString("uxExchangeKey2.Properties.NullValuePrompt");
      this.uxExchangeKey2.Properties.PasswordChar = '*';
      this.uxValidationProvider.SetRequired(this.uxExchangeKey2, true);
      // 
      // uxLabel1
      // 
      this.uxLabel1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxLabel1.Appearance.Font")));
      this.uxLabel1.Appearance.Options.UseFont = true;
      this.uxLabel1.Appearance.Options.UseTextOptions = true;
      this.uxLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.uxLabel1, "uxLabel1");
      this.uxLabel1.Name = "uxLabel1";
      // 
      // uxWizardPageNoAuth_BROnClientDB
      // 
      this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.uxNoAuth_BROnClientDB_HypelinkLabel);
      this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opImage7);
      this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel15);
      resources.ApplyResources(this.uxWizardPageNoAuth_BROnClientDB, "uxWizardPageNoAuth_BROnClientDB");
      this.uxWizardPageNoAuth_BROnClientDB.Name = "uxWizardPageNoAuth_BROnClientDB";
      // 
      // opImage7
      // 
      resources.ApplyResources(this.opImage7, "opImage7");
      this.opImage7.Name = "opImage7";
      this.opImage7.TabStop = false;
      // 
      // opLabel15
      // 
      this.opLabel15.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel15.Appearance.Font")));
      this.opLabel15.Appearance.Options.UseFont = true;
      this.opLabel15.Appearance.Options.UseTextOptions = true;
      this.opLabel15.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.opLabel15, "opLabel15");
      this.opLabel15.Name = "opLabel15";
      // 
      // uxWizardFinishNeverDisplayedPage
      // 
      resources.ApplyResources(this.uxWizardFinishNeverDisplayedPage, "uxWizardFinishNeverDisplayedPage");
      this.uxWizardFinishNeverDisplayedPage.Name = "uxWizardFinishNeverDisplayedPage";
      // 
      // uxNoAuth_BROnClientDB_HypelinkLabel
      // 
      this.uxNoAuth_BROnClientDB_HypelinkLabel.AllowHtmlString = true;
      this.uxNoAuth_BROnClientDB_HypelinkLabel.Appearance.Options.UseTextOptions = true;
      this.uxNoAuth_BROnClientDB_HypelinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.uxNoAuth_BROnClientDB_HypelinkLabel, "uxNoAuth_BROnClientDB_HypelinkLabel");
      this.uxNoAuth_BROnClientDB_HypelinkLabel.Name = "uxNoAuth_BROnClientDB_HypelinkLabel";
      this.uxNoAuth_BROnClientDB_HypelinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxNoAuth_BROnClientDB_HypelinkLabel_HyperlinkClick);
      // 
      // ApfinoSimpleWizardBaseView
      // 
      this.AllowResizeToDefaultFormSize = false;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.uxWizard);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoSimpleWizardBaseView.IconOptions.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ApfinoSimpleWizardBaseView";
      this.Controls.SetChildIndex(this.uxWizard, 0);
      this.Controls.SetChildIndex(this.uxRibbon, 0);
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).EndInit();
      this.uxWizard.ResumeLayout(false);
      this.uxWizardPageSetExchangeKey.ResumeLayout(false);
      this.uxWizardPageSetExchangeKey.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey.Properties)).EndInit();
      this.uxWizardPageInvalidExchangeKey.ResumeLayout(false);
      this.uxWizardPageInvalidExchangeKey.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.opImage2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey2.Properties)).EndInit();
      this.uxWizardPageNoAuth_BROnClientDB.ResumeLayout(false);
      this.uxWizardPageNoAuth_BROnClientDB.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.opImage7)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxBehaviorManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    #region IView Members

    /// <summary>
    /// Explicit IView members forward to the form's own Load event, Close and Visible.
    /// </summary>
    event EventHandler IView.Load
    {
      add { this.Load += value; }
      remove { this.Load -= value; }
    }

    void IView.Close()
    {
      this.Close();
    }

    bool IView.Visible
    {
      get { return this.Visible; }
    }

    #endregion

    int WIZARD_BUTTON_CALC_WIDTH { get { return FontFactory.CalcWidth(132); } }
    int WIZARD_HELP_BUTTON_CALC_X { get { return FontFactory.CalcWidth(30); } }
    /// <summary>
    /// Right-aligns the shared button slot: for a form 600 wide and CalcWidth returning its
    /// argument unchanged, X = 600 - 30 - 132 = 438.
    /// </summary>
    int WIZARD_NEXT_FINISH_BUTTON_CALC_X { get { return Width - FontFactory.CalcWidth(30) - WIZARD_BUTTON_CALC_WIDTH; } }
  }
}

/*
 * Runs a dialog that changes an operator's password. The caller sets the mode flags and operator
 * data first, then Initialize fills in the signed-in operator's data when PobierajDaneOperatora is
 * set and reads two configuration values. TrySave goes through ZapiszZmianyHasla, which checks the
 * input and writes the new encoded password to CDN.Operatorzy. Each edit of the new-password box
 * reruns a strength meter, which colours three labels and sets
 * _customizeEnabledStrongPasswordFlag; both saving and field validation read that flag. Per-field
 * Validating handlers repeat most of the save checks, and the new and confirm boxes re-validate
 * each other behind the _customizeFlag guard.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Text.RegularExpressions;
using Optima.Common.View.Presenters;
using Optima.Common.View;
using Optima.Common.View.Login;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.Messages;
using SmartAssembly.Attributes;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;

namespace Optima.Common.View.WinForms.Login
{
    /// <summary>
    /// Password-change form implementing IZmienHasloView; its behaviour is set by four Boolean mode
    /// flags that must be assigned before Initialize, because UstawTrybWidoku reads them there to
    /// fill or lock the old-password field.
    /// </summary>
    [ProcedureAttribute(ProcedureId.ChangePasswordForm)]
    [ViewAttribute(ViewId.ZmienHasloView)]
    [DoNotPrune]
    [DoNotPruneType]
    public class ZmienHasloView : OpEditForm, IZmienHasloView
    {
        /// <summary>
        /// Source of Context for SQL access, message display and the password manager; it is
        /// created only by the ViewContext constructor, and every check and save below reaches the
        /// database through it.
        /// </summary>
        private ZmienHasloPresenter _presenter;
        #region Fields
        private bool _pobierajDaneOperatora;
        /// <summary>
        /// Domyślna wartość parametru PobierajDaneOperatora
        /// </summary>
        private const bool DefaultPobierajDaneOperatora = true;
        private bool _tylkoNowe;
        /// <summary>
        /// Domyślna wartość parametru TylkoNowe
        /// </summary>
        private const bool DefaultTylkoNowe = false;
        private bool _rozneHasla;
        /// <summary>
        /// Domyślna wartość parametru RozneHasła
        /// </summary>
        private const bool DefaultRozneHasla = true;
        private bool _zablokujStareHaslo;
        /// <summary>
        /// Domyślna wartość parametru ZablokujStareHasło
        /// </summary>
        private const bool DefaultZablokujStareHaslo = false;
        /// <summary>
        /// True means the new password did not meet the strong rule; it starts true, so a
        /// new-password box whose text never changed counts as not strong, and it is rewritten only
        /// by SprawdzPoziomBezpieczenstwaHasla.
        /// </summary>
        private bool _customizeEnabledStrongPasswordFlag = true;

        private String _operatorName = String.Empty;
        /// <summary>
        /// Domyślna wartość parametru OperatorName
        /// </summary>
        private const String DefaultOperatorName = "";
        /// <summary>
        /// Stored password in the Ope_Haslo format; ZapiszZmianyHasla and SprawdzZgodnoscHasla use
        /// it only when PobierajDaneOperatora is false, otherwise they read the column again from
        /// the database.
        /// </summary>
        private String _operatorHaslo = String.Empty;
        /// <summary>
        /// Domyślna wartość parametru OperatorHaslo
        /// </summary>
        private const String DefaultOperatorHaslo = "";
        /// <summary>
        /// Check value paired with the stored password; it is passed to VerifyPassword, copied into
        /// the old-password box when ZablokujStareHaslo is set, and replaced after a successful
        /// save.
        /// </summary>
        private String _operatorHasloChk = String.Empty;
        /// <summary>
        /// Domyślna wartość parametru OperatorHasloChk
        /// </summary>
        private const String DefaultOperatorHasloChk = "";

        /// <summary>
        /// Key of the CDN.Operatorzy row that is read and updated; the default 0 is replaced from
        /// the login data when PobierajDaneOperatora is true.
        /// </summary>
        private Int32 _operatorId = 0;
        /// <summary>
        /// Domyślna wartość parametru OperatorId
        /// </summary>
        private const Int32 DefaultOperatorId = 0;

        /// <summary>
        /// Configuration value 267; when above zero, saving and new-password validation both fail
        /// unless the strength meter rated the password strong.
        /// </summary>
        private Int32 _procGuardianValueMinLen;
        /// <summary>
        /// Configuration value 259; when above zero, an empty new password is rejected.
        /// </summary>
        private Int32 _procGuardianValue;

        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.OpPanel uxCurrentTab;
        private Optima.Common.View.WinForms.Controls.OpLabel uxStare_haslo_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxStare_haslo;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNowe_haslo_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxNowe_haslo;
        private Optima.Common.View.WinForms.Controls.OpLabel uxPotwierdz_haslo_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxPotwierdz_haslo;
        private Optima.Common.View.WinForms.Controls.OpPanel uxPassGroup;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWeak;
        private Optima.Common.View.WinForms.Controls.OpLabel uxMedium;
        private Optima.Common.View.WinForms.Controls.OpLabel uxStrong;
        #endregion
        #region IZmienHasloView Members
        /// <summary>
        /// <c>true</c> jeżeli IZmienHasloView ma sprawdzać i zmieniać hasło operatora w operatorze
        /// </summary>
        public Boolean PobierajDaneOperatora { get { return _pobierajDaneOperatora; } set { _pobierajDaneOperatora = value; } }
        /// <summary>
        /// <c>true</c> jeżeli IZmienHasloView ma zbierać WYŁĄCZNIE nowe hasło
        /// </summary>
        public Boolean TylkoNowe { get { return _tylkoNowe; } set { _tylkoNowe = value; } }
        /// <summary>
        /// <c>true</c> jeżeli IZmienHasloView ma sprawdzać, czy nowe hasło i stare hasło są różne
        /// </summary>
        public Boolean RozneHasla { get { return _rozneHasla; } set { _rozneHasla = value; } }
        /// <summary>
        /// <c>true</c> jeżeli IZmienHasloView ma pobierać stare hasło z przekazanej wartości a NIE pytać o nie
        /// </summary>
        public Boolean ZablokujStareHaslo { get { return _zablokujStareHaslo; } set { _zablokujStareHaslo = value; } }

        /// <summary>
        /// Pobiera i ustawia login operatora
        /// </summary>
        public String OperatorName { get { return _operatorName; } set { _operatorName = value; } }
        /// <summary>
        /// Pobiera i ustawia hasło operatora
        /// </summary>
        public String OperatorHaslo { get { return _operatorHaslo; } set { _operatorHaslo = value; } }
        /// <summary>
        /// Pobiera i ustawia hasło chk operatora
        /// </summary>
        public String OperatorHasloChk { get { return _operatorHasloChk; } set { _operatorHasloChk = value; } }
        /// <summary>
        /// Podaje wartość pola uxNowe_haslo
        /// </summary>
        public String NoweHasloText { get { return uxNowe_haslo.Text; } }
        /// <summary>
        /// Ustawia wartość pola uxStare_haslo
        /// </summary>
        public String StareHasloText { set { uxStare_haslo.Text = value; } }
        /// <summary>
        /// Pobiera i ustawia ID operatora
        /// </summary>
        public Int32 OperatorId { get { return _operatorId; } set { _operatorId = value; } }
        /// <summary>
        /// Sprawdza zgodność nowego hasła i potwierdzenia zmiany.
        /// Sprawdza warunki siły haseł.
        /// Zmienia hasło operatora o identyfikatorze OperatorId.
        /// </summary>
        /// <returns><c>true</c> jeżeli operacje wykonano poprawnie</returns>
        public Boolean TrySave()
        {
            // The interface save call delegates entirely to ZapiszZmianyHasla, so a false result
            // means a message has already been shown to the user.
            return ZapiszZmianyHasla();
        }
        #endregion
        #region View & Initialization (constructors, Dispose, Initialize, OnShown etc.)
        /// <summary>
        /// Sets the same defaults as the ViewContext constructor but creates and attaches no
        /// presenter.
        /// </summary>
        public ZmienHasloView()
        {
            InitializeComponent();

            _presenter = null;
            _pobierajDaneOperatora = DefaultPobierajDaneOperatora;
            _tylkoNowe = DefaultTylkoNowe;
            _rozneHasla = DefaultRozneHasla;
            _zablokujStareHaslo = DefaultZablokujStareHaslo;
            _operatorName = DefaultOperatorName;
            _operatorHaslo = DefaultOperatorHaslo;
            _operatorHasloChk = DefaultOperatorHasloChk;
            _operatorId = DefaultOperatorId;

            _customizeFlag = false;
        }
        /// <summary>
        /// Defaults mean: take the signed-in operator's data, ask for the old password, require the
        /// new one to differ, and do not prefill the old field.
        /// </summary>
        public ZmienHasloView(ViewContext context)
            : base(context)
        {
            InitializeComponent();

            _presenter = null;
            _pobierajDaneOperatora = DefaultPobierajDaneOperatora;
            _tylkoNowe = DefaultTylkoNowe;
            _rozneHasla = DefaultRozneHasla;
            _zablokujStareHaslo = DefaultZablokujStareHaslo;
            _operatorName = DefaultOperatorName;
            _operatorHaslo = DefaultOperatorHaslo;
            _operatorHasloChk = DefaultOperatorHasloChk;
            _operatorId = DefaultOperatorId;

            // The presenter is created after the field defaults, so presenter code that reads the
            // view sees them.
            _presenter = new ZmienHasloPresenter(this);
            AttachPresenter(_presenter);

            // Turns off analyses, printing and the save prompt on cancel, as this dialog has
            // nothing to print or analyse.
            SupportAnalyses = false;
            SupportPrinting = PrintingModes.PrintNone;
            AskToSaveOnCancel = false;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Applies the mode flags and loads operator data before the configuration values are
            // read; both steps need _presenter, so this path depends on the ViewContext
            // constructor.
            UstawTrybWidoku();
            
            // Hooked here rather than in the designer, so the strength meter only starts reacting
            // after setup.
            uxNowe_haslo.TextChanged += uxNowe_haslo_TextChange;

            // Both values are read on every Initialize; they are not cached across dialogs, so
            // configuration changes take effect the next time the form opens.
            _procGuardianValue = _presenter.Context.Data.SqlUtils.GetSqlInt(@"SELECT Kon_Wartosc FROM CDN.Konfig WHERE Kon_Lp = 0 AND Kon_Numer =259", true);
            _procGuardianValueMinLen = _presenter.Context.Data.SqlUtils.GetSqlInt(@"SELECT Kon_Wartosc FROM CDN.Konfig WHERE Kon_Lp = 0 AND Kon_Numer =267", true);
        }
        /// <summary>
        /// OnShown fires once per form, so each Validating handler is attached a single time and no
        /// field validation runs while the form is being set up.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            uxStare_haslo.Validating += new System.ComponentModel.CancelEventHandler(uxStare_haslo_Validating);
            uxNowe_haslo.Validating += new System.ComponentModel.CancelEventHandler(uxNowe_haslo_Validating);
            uxPotwierdz_haslo.Validating += new System.ComponentModel.CancelEventHandler(uxPotwierdz_haslo_Validating);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ZmienHasloView));
            this.uxCurrentTab = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxStare_haslo_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxStare_haslo = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNowe_haslo_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxNowe_haslo = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxPotwierdz_haslo_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPotwierdz_haslo = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxPassGroup = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxWeak = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxMedium = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxStrong = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCurrentTab)).BeginInit();
            this.uxCurrentTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxStare_haslo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNowe_haslo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPotwierdz_haslo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPassGroup)).BeginInit();
            this.uxPassGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxStare_haslo, resources.GetString("uxStare_haslo.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNowe_haslo, resources.GetString("uxNowe_haslo.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPotwierdz_haslo, resources.GetString("uxPotwierdz_haslo.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxCurrentTab
            // 
            this.uxCurrentTab.Controls.Add(this.uxStare_haslo_Prompt);
            this.uxCurrentTab.Controls.Add(this.uxStare_haslo);
            this.uxCurrentTab.Controls.Add(this.uxNowe_haslo_Prompt);
            this.uxCurrentTab.Controls.Add(this.uxNowe_haslo);
            this.uxCurrentTab.Controls.Add(this.uxPotwierdz_haslo_Prompt);
            this.uxCurrentTab.Controls.Add(this.uxPotwierdz_haslo);
            this.uxCurrentTab.Controls.Add(this.uxPassGroup);
            resources.ApplyResources(this.uxCurrentTab, "uxCurrentTab");
            this.uxCurrentTab.Name = "uxCurrentTab";
            // 
            // uxStare_haslo_Prompt
            // 
            resources.ApplyResources(this.uxStare_haslo_Prompt, "uxStare_haslo_Prompt");
            this.uxStare_haslo_Prompt.Name = "uxStare_haslo_Prompt";
            // 
            // uxStare_haslo
            // 
            resources.ApplyResources(this.uxStare_haslo, "uxStare_haslo");
            this.uxStare_haslo.Name = "uxStare_haslo";
            this.uxStare_haslo.Properties.MaxLength = 30;
            this.uxStare_haslo.Properties.PasswordChar = '*';
            // 
            // uxNowe_haslo_Prompt
            // 
            resources.ApplyResources(this.uxNowe_haslo_Prompt, "uxNowe_haslo_Prompt");
            this.uxNowe_haslo_Prompt.Name = "uxNowe_haslo_Prompt";
            // 
            // uxNowe_haslo
            // 
            resources.ApplyResources(this.uxNowe_haslo, "uxNowe_haslo");
            this.uxNowe_haslo.Name = "uxNowe_haslo";
            this.uxNowe_haslo.Properties.MaxLength = 30;
            this.uxNowe_haslo.Properties.PasswordChar = '*';
            // 
            // uxPotwierdz_haslo_Prompt
            // 
            resources.ApplyResources(this.uxPotwierdz_haslo_Prompt, "uxPotwierdz_haslo_Prompt");
            this.uxPotwierdz_haslo_Prompt.Name = "uxPotwierdz_haslo_Prompt";
            // 
            // uxPotwierdz_haslo
            // 
            resources.ApplyResources(this.uxPotwierdz_haslo, "uxPotwierdz_haslo");
            this.uxPotwierdz_haslo.Name = "uxPotwierdz_haslo";
            this.uxPotwierdz_haslo.Properties.MaxLength = 30;
            this.uxPotwierdz_haslo.Properties.PasswordChar = '*';
            // 
            // uxPassGroup
            // 
            this.uxPassGroup.Controls.Add(this.uxWeak);
            this.uxPassGroup.Controls.Add(this.uxMedium);
            this.uxPassGroup.Controls.Add(this.uxStrong);
            resources.ApplyResources(this.uxPassGroup, "uxPassGroup");
            this.uxPassGroup.Name = "uxPassGroup";
            // 
            // uxWeak
            // 
            this.uxWeak.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxWeak.Appearance.Font")));
            this.uxWeak.Appearance.Options.UseFont = true;
            this.uxWeak.Appearance.Options.UseTextOptions = true;
            this.uxWeak.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.uxWeak, "uxWeak");
            this.uxWeak.Name = "uxWeak";
            // 
            // uxMedium
            // 
            this.uxMedium.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxMedium.Appearance.Font")));
            this.uxMedium.Appearance.Options.UseFont = true;
            this.uxMedium.Appearance.Options.UseTextOptions = true;
            this.uxMedium.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.uxMedium, "uxMedium");
            this.uxMedium.Name = "uxMedium";
            // 
            // uxStrong
            // 
            this.uxStrong.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxStrong.Appearance.Font")));
            this.uxStrong.Appearance.Options.UseFont = true;
            this.uxStrong.Appearance.Options.UseTextOptions = true;
            this.uxStrong.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.uxStrong, "uxStrong");
            this.uxStrong.Name = "uxStrong";
            // 
            // ZmienHasloView
            // 
            this.AcceptButton = null;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxCurrentTab);
            this.Customizable = false;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ZmienHasloView";
            this.SupportAnalyses = false;
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxCurrentTab, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCurrentTab)).EndInit();
            this.uxCurrentTab.ResumeLayout(false);
            this.uxCurrentTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxStare_haslo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNowe_haslo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPotwierdz_haslo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPassGroup)).EndInit();
            this.uxPassGroup.ResumeLayout(false);
            this.uxPassGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Every keystroke in the new-password box recomputes strength, which keeps
        /// _customizeEnabledStrongPasswordFlag current for the Validating handler and the save.
        /// </summary>
        private void uxNowe_haslo_TextChange(object sender, EventArgs e)
        {
            SprawdzPoziomBezpieczenstwaHasla();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Ustawia ustawienia dla poszczególnych parametr
        /// </summary>
        /// <param name="pobierajDaneOperatora">PobierajDaneOperatora = <c>true</c> zmiany hasła operatora MA zmienić hasło w bazie danych</param>
        /// <param name="tylkoNowe">TylkoNowe = <c>true</c> użytkownikowi mają być prezentowane WYŁĄCZNIE pola nowe hasło i potwierdź</param>
        /// <param name="rozneHasla">RozneHasla = <c>true</c> sprawdza czy nowe hasło i stare hasło są takie same a jeżeli są powoduje błąd</param>
        /// <param name="zablokujStareHaslo">ZablokujStareHaslo = <c>true</c> pobiera stare haslo z przekazanej wartości </param >
        private void UstawTrybWidoku(Boolean pobierajDaneOperatora, Boolean tylkoNowe, Boolean rozneHasla, Boolean zablokujStareHaslo)
        {
            // Overwrites all four mode flags and then reapplies the view mode with them.
            _pobierajDaneOperatora = pobierajDaneOperatora;
            _tylkoNowe = tylkoNowe;
            _rozneHasla = rozneHasla;
            _zablokujStareHaslo = zablokujStareHaslo;

            UstawTrybWidoku();
        }
        /// <summary>
        /// Ustawia tryb widoku ze zmiennych:
        /// TylkoNowe
        /// ZablokujStareHaslo
        /// </summary>
        private void UstawTrybWidoku()
        {
            // Takes the login, ID and check value of the signed-in operator, overriding anything
            // the caller put in OperatorName, OperatorId or OperatorHasloChk.
            if (_pobierajDaneOperatora)
            {
                _operatorName = ((CDNBase.IParametryOperatora)_presenter.Context.LoginData.Login.OperatorParam).Akronim;
                _operatorId = _presenter.Context.LoginData.Login.OperatorID;
                _operatorHasloChk = ((CDNBase.IParametryOperatora)_presenter.Context.LoginData.Login.OperatorParam).Chk;
            }
            // Adds the operator login to the window caption after a space.
            this.Text += " " + _operatorName;

            // In the only-new mode the old-password field and its prompt are passed to Lock(true).
            if (_tylkoNowe)
            {
                uxStare_haslo.Lock(true);
                uxStare_haslo_Prompt.Lock(true);
            }
            // Checked after TylkoNowe, so when both flags are set this branch wins: the old field
            // gets the check value, is passed to Lock(false), and focus moves to the new-password
            // box.
            if (_zablokujStareHaslo)
            {
                uxStare_haslo.Text = _operatorHasloChk;
                uxStare_haslo.Lock(false);
                uxStare_haslo_Prompt.Lock(false);
                uxNowe_haslo.Focus();
            }
        }

        /// <summary>
        /// Sprawdza i ustala siłę nowego wpisywanego hasła
        /// </summary>
        private void SprawdzPoziomBezpieczenstwaHasla()
        {
            // The ranges are ASCII only, so letters with diacritics count as neither upper nor
            // lower case for the strong rule.
            Regex number = new Regex("[0-9]");
            Regex upperChar = new Regex("[A-Z]");
            Regex lowerChar = new Regex("[a-z]");
            // Only these punctuation marks count as special; for example a space, '-' or '~' alone
            // does not satisfy the special-character condition.
            char[] specialchar = { '[', ']', '\'', '.', ',', '/', '?', '\\', '"', ':', ';', '_', '@', '#', '$', '%', '&', '!', '*', ')', '(', '+', '=', '^', '}', '{', '<', '>', '|' };
            bool isNumber = number.IsMatch(uxNowe_haslo.Text);
            bool isUpperChar = upperChar.IsMatch(uxNowe_haslo.Text);
            bool isLowerChar = lowerChar.IsMatch(uxNowe_haslo.Text);
            bool isSpecialChar = !(uxNowe_haslo.Text.IndexOfAny(specialchar) == -1);

            // Strong needs all five conditions: for example "Abcdef1!" (8 characters, a digit,
            // upper, lower and '!') turns all three labels green and clears the flag.
            if (uxNowe_haslo.Text.Length >= 8 && isNumber && isUpperChar && isLowerChar && isSpecialChar)
            {
                _customizeEnabledStrongPasswordFlag= false;

                uxWeak.Text = "";
                uxWeak.Appearance.BackColor = System.Drawing.Color.Green;

                uxMedium.Text = "";
                uxMedium.Appearance.BackColor= System.Drawing.Color.Green;

                uxStrong.Text = Priteno.Common.View.WinForms.Properties.Resources.ZmienHasloView_mocne;
                uxStrong.Appearance.BackColor = System.Drawing.Color.Green;
            }
            else
            {
                // Any password that is not strong sets the flag, so with configuration value 267
                // above zero it cannot be saved.
                _customizeEnabledStrongPasswordFlag = true;
                // Length alone decides between medium and weak: "abcdefgh" is 8 characters without
                // the other classes and shows yellow medium, while "Ab1!" is 4 characters and
                // shows red weak.
                if (uxNowe_haslo.Text.Length >= 8)
                {

                    uxWeak.Text = "";
                    uxWeak.Appearance.BackColor = System.Drawing.Color.Yellow;

                    uxMedium.Text = Priteno.Common.View.WinForms.Properties.Resources.ZmienHasloView_srednie;
                    uxMedium.Appearance.BackColor = System.Drawing.Color.Yellow;

                    uxStrong.Text ="";
                    uxStrong.Appearance.BackColor = System.Drawing.Color.Empty;
                }
                else
                {
                    uxWeak.Text = Priteno.Common.View.WinForms.Properties.Resources.ZmienHasloView_slabe;
                    uxWeak.Appearance.BackColor = System.Drawing.Color.Red;

                    uxMedium.Text = "";
                    uxMedium.Appearance.BackColor = System.Drawing.Color.Empty;

                    uxStrong.Text = "";
                    uxStrong.Appearance.BackColor = System.Drawing.Color.Empty;
                }
            }
        }

        private void CustomizeInit()
        {
        }
        /// <summary>
        /// Podejmuje wszystkie niezbędne operacje razem ze sprawdzeniem zgodności haseł i sprawdzeniem, czy hasło jest wymagane
        /// i czy nowe hasło nie jest co przypadek powtórzony ze starego
        /// </summary>
        /// <returns><c>true</c> jeżeli wszystkie operacje przebiegły pomyślnie</returns>
        private Boolean ZapiszZmianyHasla()
        {
            // Checks run in a fixed order and stop at the first failure: confirmation match, empty
            // password, strength, old-password verification or reuse, and only then the write.
            if (uxNowe_haslo.Text != uxPotwierdz_haslo.Text)
            {
                _presenter.Context.MessageShower.ShowMessage(OptimaMessageId.PasswordNiezgodny);
                return false;
            }
            // Only an empty password is rejected here; when value 259 is zero an empty password
            // reaches the strength check, which still fails whenever value 267 is above zero,
            // because the flag is not cleared for it.
            if (_procGuardianValue > 0)
            {
                if (string.IsNullOrEmpty(uxNowe_haslo.Text))
                {
                    uxNowe_haslo.Focus();
                    _presenter.Context.MessageShower.ShowMessage(MessageType.Error, Priteno.Common.View.WinForms.Properties.Resources.ZmienHasloView_Administrator_zabronil_uzywania_pustych_hasel);
                    return false;
                }
                
            }
            // Relies on the flag last set by the strength meter and does not re-rate the text at
            // save time.
            if (_procGuardianValueMinLen > 0)
            {
                if(_customizeEnabledStrongPasswordFlag)
                {
                    uxNowe_haslo.Focus();
                    _presenter.Context.MessageShower.ShowMessage(OptimaMessageId.UnsecuredPassword);
                    return false;
                }
            }

            // password holds the check value and stareHasloZBazy the stored password; both go to
            // VerifyPassword together.
            String password = _operatorHasloChk; //format CHK wg ctx.GetPasswordManager
            String stareHasloZBazy = _operatorHaslo; //format CDN.Operatorzy, Ope_Haslo
            // When the operator changes their own password, the stored value is read fresh from
            // the database by _operatorId instead of coming from OperatorHaslo.
            if (_pobierajDaneOperatora) // operator zmienia swoje hasło
            {
                stareHasloZBazy = _presenter.Context.Data.SqlUtils.GetSqlString(@"SELECT Ope_Haslo FROM CDN.Operatorzy WHERE Ope_OpeId = " + _operatorId.ToString(), true);
            }
            // With the old field editable, the typed old password must verify against the stored
            // one, and the new text is then compared as plain text with the old text.
            if (!_zablokujStareHaslo)
            {
                if (!_presenter.Context.OptimaAccess.PasswordManager.VerifyPassword(stareHasloZBazy, password, uxStare_haslo.Text))
                {
                    _presenter.Context.MessageShower.ShowMessage(OptimaMessageId.OperatorZleHaslo);
                    return false;
                }
                if (_rozneHasla)
                {
                    if (uxStare_haslo.Text == uxNowe_haslo.Text)
                    {
                        _presenter.Context.MessageShower.ShowMessage(OptimaMessageId.TakiePasswordZaleHasla);
                        return false;
                    }
                }
            }
            else
            { // stare hasło zablokowane - test tylko tego, czy "nowe" hasło się nie powtarza (jeżeli wymagane)
                // With the old field prefilled, reuse is found by verifying the new text against
                // the stored password; a match means the new password equals the current one.
                if (_rozneHasla)
                {
                    if (_presenter.Context.OptimaAccess.PasswordManager.VerifyPassword(stareHasloZBazy, password, uxNowe_haslo.Text))
                    {
                        _presenter.Context.MessageShower.ShowMessage(OptimaMessageId.TakiePasswordZaleHasla);
                        return false;
                    }
                }
            }

            // tutaj hasło zakodowane zostaje ([uxNowe_haslo.Text] -> [password])
            String passwordChk = null;
            // EncodePassword returns the encoded password and fills passwordChk through the ref
            // parameter; both are written together so the pair stays consistent.
            password = _presenter.Context.OptimaAccess.PasswordManager.EncodePassword(uxNowe_haslo.Text, ref passwordChk);
            // ustawia nową wartość hasła w CDN.Operatorzy
            String sql = String.Format("UPDATE CDN.Operatorzy SET Ope_Haslo = '{0}', Ope_HasloChk = '{1}', Ope_DataZmianyHasla =  GETDATE() WHERE Ope_OpeId = {2}",
                password.Replace("'", "''"), passwordChk.Replace("'", "''"), _operatorId);
            // Single quotes are doubled before formatting because the values are embedded as SQL
            // string literals; the update also stamps the change date with GETDATE().
            _presenter.Context.Data.SqlUtils.GetSql(sql, true);
            // Runs only after the database update has been issued.
            _presenter.ChangePasswordOnSoa();
            
            // Keeps the in-memory values in step with the row just written, so a repeated save in
            // the same form compares against the new password.
            _operatorHaslo = password;
            _operatorHasloChk = passwordChk;
            // The login object's check value is updated only for the operator's own change, so it
            // matches the new row.
            if (_pobierajDaneOperatora) // operator zmienia swoje hasło
            {
                ((CDNBase.IParametryOperatora)_presenter.Context.LoginData.Login.OperatorParam).Chk = passwordChk; // uaktualnienie hasła w obiekcie operatora
            }
            return true;
        }

        /// <summary>
        /// Sprawdza zgodności hasła ze starym
        /// Wykorzystuje: PobierajDaneOperatora OperatorId OperatorHasloChk
        /// </summary>
        /// <param name="reason">Komunikat z wyjaśnieniem jeśli znaleziono niezgodność</param>
        /// <returns><c>true</c> jeżeli nie znaleziono niezgodności</returns>
        private Boolean SprawdzZgodnoscHasla(out String reason)
        {
            // Same verification as in ZapiszZmianyHasla, but the reason is returned as text for
            // the field error instead of being shown in a message box.
            String password = _operatorHasloChk; //format CHK wg ctx.GetPasswordManager
            String stareHasloZBazy = _operatorHaslo; //format CDN.Operatorzy, Ope_Haslo
            if (_pobierajDaneOperatora) // operator zmienia swoje hasło
            {
                stareHasloZBazy = _presenter.Context.Data.SqlUtils.GetSqlString(@"SELECT Ope_Haslo FROM CDN.Operatorzy WHERE Ope_OpeId = " + _operatorId.ToString(), true);
            }
            // When ZablokujStareHaslo is set there is nothing typed to verify, so validation
            // always passes.
            if (!_zablokujStareHaslo)
            {
                if (!_presenter.Context.OptimaAccess.PasswordManager.VerifyPassword(stareHasloZBazy, password, uxStare_haslo.Text))
                {
                    reason = Context.MessageManager.GetMessage(OptimaMessageId.OperatorZleHaslo).MessageText;
                    return false;
                }
            }

            // An empty reason goes with a true result; callers use the text only when the result
            // is false.
            reason = "";
            return true;
        }
        /// <summary>
        /// Cancelling keeps focus in the old-password box and attaches the reason as an error on
        /// that field.
        /// </summary>
        private void uxStare_haslo_Validating(Object sender, CancelEventArgs e)
        {
            String reason;
            if (!SprawdzZgodnoscHasla(out reason))
            {
                e.Cancel = true;
                uxStare_haslo.AppendErrorMessage(reason);
            }
        }
        /// <summary>
        /// Sprawdza warunki siły hasła
        /// </summary>
        /// <param name="reason">Komunikat z wyjaśnieniem jeśli znaleziono niezgodność</param>
        /// <returns><c>true</c> jeżeli nie znaleziono niezgodności</returns>
        private Boolean SprawdzWarunkiSilyHasla(out String reason)
        {
            // Mirrors the save checks for empty input and strength, but unlike the save it returns
            // at the first failure without checking that the confirmation matches.
            if (String.IsNullOrEmpty(uxNowe_haslo.Text))
            {
                if (_procGuardianValue > 0)
                {
                    reason = Priteno.Common.View.WinForms.Properties.Resources.ZmienHasloView_Administrator_zabronil_uzywania_pustych_hasel;
                    return false;
                }
            }
            if (_procGuardianValueMinLen > 0)
            {
                if(_customizeEnabledStrongPasswordFlag)// jeżeli minimal password lenght then strong password is needed
                {
                    reason = Context.MessageManager.GetMessage(OptimaMessageId.UnsecuredPassword).MessageText;
                    return false;
                }
            }
            // sprawdzamy czy użytkownik nie próbuje wprowadzić nowego hasła takiego samego jak jego stare
            if (_rozneHasla)
            {
                // Plain-text comparison with the old-password box; in the prefilled mode that box
                // holds the check value, not a typed password.
                if (uxStare_haslo.Text == uxNowe_haslo.Text)
                {
                    reason = Context.MessageManager.GetMessage(OptimaMessageId.TakiePasswordZaleHasla).MessageText;
                    return false;
                }
            }
            reason = "";
            return true;
        }
        /// <summary>
        /// Re-entrancy guard for the cross-validation between the new and confirm boxes; while it
        /// is true, a handler does not force validation of the other box.
        /// </summary>
        private Boolean _customizeFlag;
        private void uxNowe_haslo_Validating(Object sender, CancelEventArgs e) //password strong
        {
            String reason;
            if (!SprawdzWarunkiSilyHasla(out reason))
            {
                e.Cancel = true;
                uxNowe_haslo.AppendErrorMessage(reason);
            }
            else
            {
                // Trace: leaving a valid new box sets the guard, forces the confirm box to
                // validate, and the confirm handler sees the guard and does not bounce back; the
                // guard is then cleared.
                if (!_customizeFlag) //zabezpieczenie przed pętlą (anyway update with entering old password)
                {
                    _customizeFlag = true;
                    uxPotwierdz_haslo.ForceValidate();
                    _customizeFlag = false;
                } 
            }
        }
        /// <summary>
        /// A mismatch cancels validation of the confirm box and shows the same message that the
        /// save uses for this case.
        /// </summary>
        private void uxPotwierdz_haslo_Validating(Object sender, CancelEventArgs e)
        {
            if (uxNowe_haslo.Text != uxPotwierdz_haslo.Text)
            {
                e.Cancel = true;
                uxPotwierdz_haslo.AppendErrorMessage(Context.MessageManager.GetMessage(OptimaMessageId.PasswordNiezgodny).MessageText);
            }
            else
            {
                // After a match, the new box is forced to validate once more so that its error
                // state is refreshed, under the same guard as above.
                if (!_customizeFlag) //zabezpieczenie przed pętlą (anyway update with entering old password)
                {
                    _customizeFlag = true;
                    uxNowe_haslo.ForceValidate();
                    _customizeFlag = false;
                }
            }
        }
        #endregion
    }
}

/*
 * Edits one SMS template as a WinForms form that implements the mail-template view interface, so
 * an EdycjaSzablonuMailViewPresenter of type Targeted drives it. The context constructor builds
 * the call manager and the presenter. InitParameters stores the printout context and builds the
 * dynamic-expression helper. SetItem copies the template into the controls and then turns on
 * change tracking. The preview checkbox switches the text area between evaluated expressions and
 * the raw definition, and every text edit refreshes the counter label through the presenter. The
 * recipient properties and DefaultMKEID always return empty or zero and ignore writes.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Messages;
using Optima.Common.Logic.Utils;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Wydruki.EMail.Presenters;
using Optima.Common.View.Wydruki;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Wydruki.EMail;
using System.Collections.Generic;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Wydruki.EMail;

namespace Optima.Common.View.WinForms.SMS
{
    [Procedure(ProcedureId.SzablonSmsEdycjaView)]
    [View(ViewId.SzablonSmsEdycja)]
    public class SzablonSmsEdycjaView : OpEditForm, Optima.Common.View.Wydruki.EMail.IEdycjaSzablonuMailView, IEditView, IView
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used; SetItem and the text counter call
        /// into it.
        /// </summary>
        private readonly EdycjaSzablonuMailViewPresenter _viewPresenter;
        readonly ICallManager _callManager;
        /// <summary>
        /// Only InitParameters assigns this.
        /// </summary>
        PrintoutsContextEventArgs printoutsContextEventArgs;
        #region PrzeliczDynamicExpression

        /// <summary>
        /// Created in InitParameters; the preview handler uses it, so InitParameters has to run
        /// before preview is toggled.
        /// </summary>
        EvaluateMailDynamicExpressionsHelper _evaluteDynamicExpressionsHelper;

        #endregion

        /// <summary>
        /// When null, Initialize passes 0 to the macro menu and SetItem hides the default checkbox.
        /// </summary>
        private int? linkProcId;
        private bool addAndLink;

        /// <summary>
        /// Builds only the controls; the presenter, the call manager and the macro menu stay unset.
        /// </summary>
        public SzablonSmsEdycjaView()
        {
            _viewPresenter = null;
            _callManager = null;
            components = null;
            ZamknieteOkno = false;
            this.addAndLink = false;
            this.linkProcId = null;
            InitializeComponent();
        }

        public SzablonSmsEdycjaView(ViewContext context)
            : base(context)
        {
            _viewPresenter = null;
            _callManager = null;
            components = null;
            ZamknieteOkno = false;
            this.addAndLink = false;
            this.linkProcId = null;
            InitializeComponent();

            // Created after InitializeComponent and released in Dispose.
            _callManager = new CallManager(ViewManager, this);

            _viewPresenter = new EdycjaSzablonuMailViewPresenter(this, TemplateType.Targeted);
            AttachPresenter(_viewPresenter);
        }

        public override void Initialize()
        {
            base.Initialize();

            // Reads LinkProcId as it stands when Initialize runs.
            new InsertPrintingMacroMenu(EmailOrSms.SMS, this, uxText, this.linkProcId.GetValueOrDefault()).Run();
        }

        public ICallManager CallManager
        {
            get
            {
                return _callManager;
            }
        }

        public int? LinkProcId
        {
            get
            {
                return linkProcId;
            }

            set
            {
                linkProcId = value;
            }
        }

        public bool AddAndLink
        {
            get
            {
                return addAndLink;
            }

            set
            {
                addAndLink = value;
            }
        }

        /// <summary>
        /// The args are dereferenced at once, so they must not be null.
        /// </summary>
        public void InitParameters(PrintoutsContextEventArgs args, bool addAndLink, int? linkProcId)
        {
            printoutsContextEventArgs = args;
            this.AddAndLink = addAndLink;
            this.LinkProcId = linkProcId;
            // Shown here, but SetItem hides it again when no link id was given.
            uxDomyslny.Visible = true;
            Logic.OptimaObjectTypeInfoClass ooti = null;
            // Object type info comes from the copy manager's item only when both exist; otherwise
            // the helper receives null.
            if (printoutsContextEventArgs.SavePrintoutCopyManager != null && printoutsContextEventArgs.SavePrintoutCopyManager.PrintoutCopyItem != null)
            {
                ooti = printoutsContextEventArgs.SavePrintoutCopyManager.PrintoutCopyItem.OOTI;
            }

            _evaluteDynamicExpressionsHelper = new EvaluateMailDynamicExpressionsHelper(uxText, null, null, null, null, printoutsContextEventArgs.DynamicVariables, ooti);
        }

        public bool Domyslny
        {
            get { return uxDomyslny.Checked; }
            set { uxDomyslny.Checked = value; }
        }

		public string Do { get { return ""; } set { } }
		public string Dw { get { return ""; } set { } }
		public string Udw { get { return ""; } set { } }

		public void CheckReadonlyMode()
		{
			// Acts only in Preview mode; other modes leave editing enabled.
			if (EditMode == EditMode.Preview)
			{
				DisableEditing(false);
				//Po wywołaniu metody DisableEditing(showMessge: false) można reinicjować dane do kontrolek by nie podstępować w [strefę] trybu tylko do odczytu.
				this.ChangeTracker.Reset();
			}
		}

        public int DefaultMKEID
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Adding the same data bindings twice throws, so this runs once per form.
        /// </summary>
        public void SetItem(EMailTemplate item)
        {
            this.Item = item;

            if (item.ID == 0)
            {
                this.Text = Properties.Resources.SzablonSmsEdycjaView_Dodaj_szablon_SMS;
            }

            // Checked after the ID test, so a clone of a new item (ID 0) ends up with the clone
            // title.
            if (this.Clone)
            {
                this.Text = Properties.Resources.SzablonSmsEdycjaView_Klonuj_szablon_SMS;
            }

            uxIdZrodla.Text = item.ID.ToString();
            // Name and description are bound to the item, but the body is only copied, so edited
            // text is read back through TemplateTextContet.
            uxNazwa.DataBindings.Add("Text", item, "Name");
            uxOpisSzablonu.DataBindings.Add("Text", item, "Description");
            if (!this.LinkProcId.HasValue)
            {
                uxDomyslny.Visible = false;
            }

            uxText.Text = item.Body;
            // Author falls back from surname to code, then to a database lookup by operator ID
            // that gets a " [KNF]" suffix.
            string ope = item.OpeZalNazwisko;
            if (string.IsNullOrEmpty(ope))
                ope = item.OpeZalKod;

            if (string.IsNullOrEmpty(ope))
                ope = _viewPresenter.Context.Data.SqlUtils.GetSqlString("Select Ope_Kod FROM CDN.Operatorzy WHERE Ope_OpeId=" + item.OpeZalID.ToString(), true) + " [KNF]";

            // The modifying operator uses the same three-step fallback.
            string opeMod = item.OpeModNazwisko;
            if (string.IsNullOrEmpty(opeMod))
                opeMod = item.OpeModKod;

            if (string.IsNullOrEmpty(opeMod))
                opeMod = _viewPresenter.Context.Data.SqlUtils.GetSqlString("Select Ope_Kod FROM CDN.Operatorzy WHERE Ope_OpeId=" + item.OpeModID.ToString(), true) + " [KNF]";

            uxOpe.Text = ope;
            uxOpeMod.Text = opeMod;
            // "d" gives the short date pattern of the current culture.
            uxUtworzono.Text = item.TS_Zal.ToString("d");
            uxModyfikacja.Text = item.TS_Mod.ToString("d");
            uxLinkList.DataSource = item.LinkPaths;
            uxNazwa.Focus();

            // Tracking is switched on only after every field is filled.
            uxChangeTrackingProvider.SetTrackChanges(uxNazwa, true);
            uxChangeTrackingProvider.SetTrackChanges(uxText, true);
            uxChangeTrackingProvider.SetTrackChanges(uxOpisSzablonu, true);
            uxChangeTrackingProvider.SetTrackChanges(uxDomyslny, true);
        }

        public string TemplateTextContet
        {
            get
            {
                return uxText.Text;
            }
            set
            {
                uxText.Text = value;
            }
        }

        public void BladBlokadaEdycji(string Operator)
		{
            // The message shows the operator who holds the lock.
            ViewManager.ShowMessage(MessageType.Error, string.Format(Properties.Resources.SzablonSmsEdycjaView_Szablon_zostal_zablokowany_do_edycji_przez_operatora_0_Moze_go_edytowac_ten_operator, Operator));
		}

		public bool OstrzezenieBlokadaEdycji(string Operator)
        {
            // Returns true only for a positive answer; the operator name fills two placeholders.
            return ViewManager.ShowMessage(MessageType.Question, string.Format(Properties.Resources.SzablonSmsEdycjaView_Szablon_zostal_zablokowany_do_edycji_przez_operatora_0_operator_nie_bedzie_mogl_zapisac, Operator, Operator)).IsPositive();
        }

        private bool zamknieteOkno = false;
        /// <summary>
        /// When set before the form appears, OnShown closes it right after showing.
        /// </summary>
        public bool ZamknieteOkno
        {
			get { return zamknieteOkno; }
			set { zamknieteOkno = value; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (ZamknieteOkno) Close();
		}

		private void uxPreview_CheckedChanged(object sender, EventArgs e)
        {
            if (uxPreview.Checked)
            {
                _evaluteDynamicExpressionsHelper.Evaluate(true);
            }
            else
            {
                _evaluteDynamicExpressionsHelper.RestoreDefinition();
            }
        }

        private void uxText_EditValueChanged(object sender, EventArgs e)
        {
            // The presenter builds the label text from the whole current text on every change.
            uxPozostalo.Text = _viewPresenter.TextCounterDescription(uxText.Text);
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The call manager is released through an IDisposable cast and is skipped when it was
            // never created.
            if (disposing && _callManager != null)
            {
                ((IDisposable)_callManager).Dispose();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private IContainer components;
        private OpTextBox uxNazwa;
        private OpLabel uxNazwa_Label;
        private OpTextBox uxIdZrodla;
        private OpLabel opLabel3;
        private OpTextBox uxOpisSzablonu;
        private OpLabel opLabel1;
        private OpTextBox uxOpe;
        private OpLabel uxAutor_Label;
        private OpLabel uxWersja_Label;
        private OpTabControl uxTabControl;
        private OpTabPage uxTabPage1;
        private OpTextBox uxModyfikacja;
        private OpTextBox uxUtworzono;
        private OpTextBox uxOpeMod;
        private OpCheckBox uxPreview;
        private OpListBox uxLinkList;
        private OpCheckBox uxDomyslny;
        private OpTabPage uxTabPage2;
        private OpTextArea uxText;
        private OpLabel uxPozostalo;

        /// <summary>
        /// The resource keys uxTresc and opTabPage1 differ from the field names uxText and
        /// uxTabPage2. The name field is required with at most 20 characters, and the description
        /// allows at most 50.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(SzablonSmsEdycjaView));
            this.uxTabControl = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxTabPage1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxText = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxPozostalo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDomyslny = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxPreview = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxUtworzono = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxModyfikacja = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxOpe = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxOpeMod = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWersja_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxAutor_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxOpisSzablonu = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxIdZrodla = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNazwa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNazwa_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxTabPage2 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxLinkList = new Optima.Common.View.WinForms.Controls.OpListBox();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).BeginInit();
            this.uxTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDomyslny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDomyslny.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUtworzono.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModyfikacja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpeMod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpisSzablonu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZrodla.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).BeginInit();
            this.uxTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxLinkList)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStandardRibbonPageGroup
            // 
            this.uxStandardRibbonPageGroup.Visible = false;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOpe, resources.GetString("uxOpe.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOpeMod, resources.GetString("uxOpeMod.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTabControl, resources.GetString("uxTabControl.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOpisSzablonu, resources.GetString("uxOpisSzablonu.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNazwa, resources.GetString("uxNazwa.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            this.uxRibbon.PageAnimationLength = 0;
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxTabPage1;
            this.uxTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTabPage1,
            this.uxTabPage2});
            // 
            // uxTabPage1
            // 
            this.uxTabPage1.Controls.Add(this.uxText);
            this.uxTabPage1.Controls.Add(this.uxPozostalo);
            this.uxTabPage1.Controls.Add(this.uxDomyslny);
            this.uxTabPage1.Controls.Add(this.uxPreview);
            this.uxTabPage1.Controls.Add(this.uxUtworzono);
            this.uxTabPage1.Controls.Add(this.uxModyfikacja);
            this.uxTabPage1.Controls.Add(this.uxOpe);
            this.uxTabPage1.Controls.Add(this.uxOpeMod);
            this.uxTabPage1.Controls.Add(this.uxWersja_Label);
            this.uxTabPage1.Controls.Add(this.uxAutor_Label);
            this.uxTabPage1.Controls.Add(this.opLabel1);
            this.uxTabPage1.Controls.Add(this.uxOpisSzablonu);
            this.uxTabPage1.Controls.Add(this.opLabel3);
            this.uxTabPage1.Controls.Add(this.uxIdZrodla);
            this.uxTabPage1.Controls.Add(this.uxNazwa);
            this.uxTabPage1.Controls.Add(this.uxNazwa_Label);
            resources.ApplyResources(this.uxTabPage1, "uxTabPage1");
            this.uxTabPage1.Name = "uxTabPage1";
            // 
            // uxText
            // 
            resources.ApplyResources(this.uxText, "uxTresc");
            this.uxText.MenuManager = this.uxRibbon;
            this.uxText.Name = "uxTresc";
            this.uxText.EditValueChanged += new System.EventHandler(this.uxText_EditValueChanged);
            // 
            // uxPozostalo
            // 
            resources.ApplyResources(this.uxPozostalo, "uxPozostalo");
            this.uxPozostalo.Name = "uxPozostalo";
            // 
            // uxDomyslny
            // 
            resources.ApplyResources(this.uxDomyslny, "uxDomyslny");
            this.uxDomyslny.MenuManager = this.uxRibbon;
            this.uxDomyslny.Name = "uxDomyslny";
            this.uxDomyslny.Properties.Caption = resources.GetString("uxDomyslny.Properties.Caption");
            // 
            // uxPreview
            // 
            resources.ApplyResources(this.uxPreview, "uxPreview");
            this.uxPreview.MenuManager = this.uxRibbon;
            this.uxPreview.Name = "uxPreview";
            this.uxPreview.Properties.Caption = resources.GetString("uxPreview.Properties.Caption");
            this.uxPreview.CheckedChanged += new System.EventHandler(this.uxPreview_CheckedChanged);
            // 
            // uxUtworzono
            // 
            resources.ApplyResources(this.uxUtworzono, "uxUtworzono");
            this.uxUtworzono.MenuManager = this.uxRibbon;
            this.uxUtworzono.Name = "uxUtworzono";
            this.uxUtworzono.Properties.ReadOnly = true;
            // 
            // uxModyfikacja
            // 
            resources.ApplyResources(this.uxModyfikacja, "uxModyfikacja");
            this.uxModyfikacja.MenuManager = this.uxRibbon;
            this.uxModyfikacja.Name = "uxModyfikacja";
            this.uxModyfikacja.Properties.ReadOnly = true;
            // 
            // uxOpe
            // 
            resources.ApplyResources(this.uxOpe, "uxOpe");
            this.uxOpe.MenuManager = this.uxRibbon;
            this.uxOpe.Name = "uxOpe";
            this.uxOpe.Properties.ReadOnly = true;
            // 
            // uxOpeMod
            // 
            resources.ApplyResources(this.uxOpeMod, "uxOpeMod");
            this.uxOpeMod.MenuManager = this.uxRibbon;
            this.uxOpeMod.Name = "uxOpeMod";
            this.uxOpeMod.Properties.ReadOnly = true;
            // 
            // uxWersja_Label
            // 
            resources.ApplyResources(this.uxWersja_Label, "uxWersja_Label");
            this.uxWersja_Label.Name = "uxWersja_Label";
            // 
            // uxAutor_Label
            // 
            resources.ApplyResources(this.uxAutor_Label, "uxAutor_Label");
            this.uxAutor_Label.Name = "uxAutor_Label";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxOpisSzablonu
            // 
            resources.ApplyResources(this.uxOpisSzablonu, "uxOpisSzablonu");
            this.uxOpisSzablonu.MenuManager = this.uxRibbon;
            this.uxOpisSzablonu.Name = "uxOpisSzablonu";
            this.uxOpisSzablonu.Properties.MaxLength = 50;
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // uxIdZrodla
            // 
            resources.ApplyResources(this.uxIdZrodla, "uxIdZrodla");
            this.uxIdZrodla.MenuManager = this.uxRibbon;
            this.uxIdZrodla.Name = "uxIdZrodla";
            this.uxIdZrodla.Properties.ReadOnly = true;
            // 
            // uxNazwa
            // 
            resources.ApplyResources(this.uxNazwa, "uxNazwa");
            this.uxNazwa.MenuManager = this.uxRibbon;
            this.uxNazwa.Name = "uxNazwa";
            this.uxNazwa.Properties.MaxLength = 20;
            this.uxValidationProvider.SetRequired(this.uxNazwa, true);
            // 
            // uxNazwa_Label
            // 
            resources.ApplyResources(this.uxNazwa_Label, "uxNazwa_Label");
            this.uxNazwa_Label.Name = "uxNazwa_Label";
            // 
            // uxTabPage2
            // 
            this.uxTabPage2.Controls.Add(this.uxLinkList);
            this.uxTabPage2.Name = "opTabPage1";
            resources.ApplyResources(this.uxTabPage2, "opTabPage1");
            this.uxTabPage2.TabContextId = 2;
            // 
            // uxLinkList
            // 
            resources.ApplyResources(this.uxLinkList, "uxLinkList");
            this.uxLinkList.Name = "uxLinkList";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "SzablonSmsEdycjaView";
            StartupField = uxNazwa;
            this.SupportAnalyses = false;
            this.SupportPrinting = PrintingModes.None;
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).EndInit();
            this.uxTabPage1.ResumeLayout(false);
            this.uxTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDomyslny.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDomyslny)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUtworzono.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModyfikacja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpeMod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpisSzablonu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZrodla.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).EndInit();
            this.uxTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxLinkList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        /// <summary>
        /// The explicit interface members below pass straight through to the base form's events,
        /// visibility and Close.
        /// </summary>
        event EventHandler IEditView.Shown
        {
            add
            {
                base.Shown += value;
            }

            remove
            {
                base.Shown -= value;
            }
        }

        event EventHandler IView.Load
        {
            add
            {
                base.Load += value;
            }

            remove
            {
                base.Load -= value;
            }
        }

        bool IView.Visible
        {
            get
            {
                return base.Visible;
            }
        }

        void IView.Close()
        {
            base.Close();
        }
    }
}

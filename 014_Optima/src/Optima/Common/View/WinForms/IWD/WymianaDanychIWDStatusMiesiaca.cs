/*
 * Lets the user pick a month and view or change whether it is open or closed ("Zaksiegowany"),
 * along with its closing date, through a presenter that loads the statuses, reads the stored state
 * and saves changes. The context constructor creates the presenter, Initialize preselects the
 * previous month and fills the status list, and OnShown loads the stored state and sets which
 * editors are read-only. Afterwards, each change of month reloads that state, while changes of
 * status or date only recompute editability and the accept button. The fields IstniejacyMiesiac
 * and IstniejacaDataZamkniecia hold the loaded state, and ZBlokujPrzyciski compares the editors
 * against them.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Drawing;
using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.IWD
{
    [ViewAttribute(ViewId.IWDStatusMiesiaca), Procedure(ProcedureId.IWDStatusMiesiaca)]
    public class WymianaDanychIWDStatusMiesiaca : OpRibbonForm, IWymianaDanychIWDStatusMiesiacaView, IView
    {
        private WymianaDanychIWDStatusMiesiacaPresenter Presenter;
        /// <summary>
        /// Status as loaded by UstawDateIMiesiac; it is the baseline that ZBlokujPrzyciski and
        /// UstawDataZamkn compare the dropdown against.
        /// </summary>
        private IWDStatusZamkniecieMiesiaca IstniejacyMiesiac;
        private DateTime IstniejacaDataZamkniecia;
        /// <summary>
        /// Stays false until OnShown has set up the editors, so month changes made earlier, such as
        /// the one in Initialize, do not query the presenter.
        /// </summary>
        private bool _init;

        private IContainer components;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private OpButton uxAcceptButton;
        private OpValidationProvider uxValidationProvider;
        private OpMonthEdit uxMiesiac;
        private OpLabel opLabel2;
        private OpDateEdit uxDataZamkn;
        private OpLabel opLabel1;
        private OpLabel uxDefDokKPLabel;
        private OpDropDown uxStatus;
        private OpLabel uxDescriptionLabel;
        private OpHeader uxHeader;
        private OpPanel opPanel1;

        /// <summary>
        /// Leaves Presenter null, so Initialize, OnShown and the handlers, which all use Presenter
        /// or its state, only work after the context constructor.
        /// </summary>
        public WymianaDanychIWDStatusMiesiaca()
        {
            InitializeComponent();
        }
        public WymianaDanychIWDStatusMiesiaca(ViewContext context) : base(context)
        {
            InitializeComponent();
            Presenter = new WymianaDanychIWDStatusMiesiacaPresenter(this);
        }
        public override void Initialize()
        {
            base.Initialize();
            uxMiesiac.EditValue = DateTime.Today.AddMonths(-1);
            uxStatus.DataSource = Presenter.LadujStatusy();
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            ZBlokujPrzyciski();
            // Bounds the date editor below by the database's current date rather than the local
            // clock.
            uxDataZamkn.Properties.MinValue = Presenter.Context.Data.SqlUtils.GetSqlToday();
            _init = true;
            UstawDateIMiesiac();
            UstawStatus();
            UstawDataZamkn();
        }

        private void uxStatus_SelectedIndexChanged(object a, EventArgs b)
        {
            UstawDataZamkn();
            ZBlokujPrzyciski();
        }

        private void uxDataZamkn_AfterEditValueChanged(object a, EventArgs b)
        {
            ZBlokujPrzyciski();
        }

        private void UstawStatus()
        {
            uxStatus.ReadOnly = UstawDateIMiesiac_IstniejacySaMozliwoscEdycji();
        }

        private void UstawDataZamkn()
        {
            // Going back to the loaded status restores the loaded date; choosing any other status
            // proposes today.
            bool staraWartosc = (StatusWybranegoMiesiaca_pobierzZkontrolki == IstniejacyMiesiac);
            uxDataZamkn.EditValue = staraWartosc ? IstniejacaDataZamkniecia : DateTime.Today;
            // EditValue is set first because the Otwarty/MinValue test reads the editor back, so
            // an open month with no stored date stays read-only.
            uxDataZamkn.ReadOnly =
                (StatusWybranegoMiesiaca_pobierzZkontrolki == IWDStatusZamkniecieMiesiaca.Zaksiegowany)
                || (StatusWybranegoMiesiaca_pobierzZkontrolki == IWDStatusZamkniecieMiesiaca.Otwarty &&
                    DataZamkniecia_pobierzZKontrolki == DateTime.MinValue)
                || UstawDateIMiesiac_IstniejacySaMozliwoscEdycji();
        }

        /// <summary>
        /// Returns true when the chosen month is the current month or later, which locks both
        /// editors. Months are compared as Year*12+Month, so December of one year and January of
        /// the next differ by exactly one.
        /// </summary>
        private bool UstawDateIMiesiac_IstniejacySaMozliwoscEdycji()
        {
            DateTime date = DateTime.Today;
            return (uxMiesiac.Year * 12 + uxMiesiac.Month >= date.Year * 12 + date.Month);
        }

        private void ZBlokujPrzyciski()
        {
            // The button is unlocked only when the status or the date differs from what was
            // loaded, so saving unchanged values is not possible.
            bool zmieniono = (StatusWybranegoMiesiaca_pobierzZkontrolki != IstniejacyMiesiac)
                             || (DataZamkniecia_pobierzZKontrolki != IstniejacaDataZamkniecia);
            uxAcceptButton.Lock(!zmieniono);
        }

        private void uxMiesiac_AfterEditValueChanged_1(object a, EventArgs b)
        {
            if (_init)
            {
                UstawDateIMiesiac();
                UstawStatus();
                UstawDataZamkn();
                ZBlokujPrzyciski();
            }
        }

        private void uxAcceptButton_Click(object a, EventArgs b)
        {
            // Dropdown index 1 maps to closed (Zaksiegowany) and index 0 to open, matching
            // UstawDateIMiesiac and the status property; the form closes only when the presenter
            // reports success.
            if (Presenter.SaveChanges((DateTime)uxMiesiac.EditValue, uxStatus.SelectedIndex == 1, (DateTime)uxDataZamkn.EditValue))
            {
                Close();
            }
        }

        private void UstawDateIMiesiac()
        {
            bool zamknMies;
            DateTime dataZamkn;
            Presenter.GetZamknMies((DateTime)uxMiesiac.EditValue, out zamknMies, out dataZamkn);
            // The presenter only gives a closed flag and a date; the flag is mapped to the two
            // statuses, and the dropdown index is set to match.
            IstniejacyMiesiac = zamknMies ? IWDStatusZamkniecieMiesiaca.Zaksiegowany : IWDStatusZamkniecieMiesiaca.Otwarty;
            IstniejacaDataZamkniecia = dataZamkn;
            uxStatus.SelectedIndex = zamknMies ? 1 : 0;
            uxDataZamkn.EditValue = dataZamkn;
        }

        private IWDStatusZamkniecieMiesiaca StatusWybranegoMiesiaca_pobierzZkontrolki
        {
            get
            {
                return uxStatus.SelectedIndex == 1 ? IWDStatusZamkniecieMiesiaca.Zaksiegowany : IWDStatusZamkniecieMiesiaca.Otwarty;
            }
        }
        private DateTime DataZamkniecia_pobierzZKontrolki
        {
            get
            {
                return ((DateTime)uxDataZamkn.EditValue);
            }
        }

        private void uxDescriptionLabel_HyperlinkClick(object a, DevExpress.Utils.HyperlinkClickEventArgs b)
        {
            // Links from the HTML description label are opened through UrlRunner; an empty link is
            // ignored.
            if (!string.IsNullOrEmpty(b.Link))
            {
                var url = new UrlRunner(Presenter.Context);
                url.Run(b.Link, "");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets AllowNullInput to false on the date editor, which keeps the cast to DateTime in
        /// DataZamkniecia_pobierzZKontrolki from meeting an empty value. The editor also starts
        /// read-only until UstawDataZamkn decides otherwise.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WymianaDanychIWDStatusMiesiaca));
            uxRibbonPageGroup = new OpRibbonPageGroup();
            uxImageList = new OpImageListFromGlobalResource(components);
            uxAcceptButton = new OpButton();
            uxValidationProvider = new OpValidationProvider(components);
            uxStatus = new OpDropDown();
            uxMiesiac = new OpMonthEdit();
            uxDefDokKPLabel = new OpLabel();
            opLabel1 = new OpLabel();
            uxDataZamkn = new OpDateEdit();
            opLabel2 = new OpLabel();
            uxDescriptionLabel = new OpLabel();
            uxHeader = new OpHeader();
            opPanel1 = new OpPanel();
            ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)uxHotKeyProvider).BeginInit();
            ((ISupportInitialize)uxRibbon).BeginInit();
            ((ISupportInitialize)uxImageList).BeginInit();
            ((ISupportInitialize)uxValidationProvider).BeginInit();
            ((ISupportInitialize)uxStatus.Properties).BeginInit();
            ((ISupportInitialize)uxMiesiac).BeginInit();
            ((ISupportInitialize)uxDataZamkn.Properties).BeginInit();
            ((ISupportInitialize)uxDataZamkn.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)uxHeader).BeginInit();
            ((ISupportInitialize)opPanel1).BeginInit();
            SuspendLayout();
            // 
            // uxRibbonToolsPage
            // 
            uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { uxRibbonPageGroup });
            resources.ApplyResources(uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxAcceptButton, resources.GetString("uxAcceptButton.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxStatus, resources.GetString("uxStatus.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxMiesiac, resources.GetString("uxMiesiac.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxDataZamkn, resources.GetString("uxDataZamkn.StatusMessage"));
            // 
            // uxRibbon
            // 
            uxRibbon.ExpandCollapseItem.Id = 0;
            uxRibbon.GroupAnimationLength = 0;
            uxRibbon.Images = uxImageList;
            uxRibbon.LargeImages = uxImageList;
            uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxAcceptButton
            // 
            resources.ApplyResources(uxAcceptButton, "uxAcceptButton");
            uxAcceptButton.DialogResult = DialogResult.OK;
            uxAcceptButton.Image = "";
            uxAcceptButton.Name = "uxAcceptButton";
            uxAcceptButton.Click += new EventHandler(uxAcceptButton_Click);
            // 
            // uxStatus
            // 
            resources.ApplyResources(uxStatus, "uxStatus");
            uxStatus.Name = "uxStatus";
            uxStatus.PersistenceMode = ControlSettingPersistenceMode.Always;
            uxStatus.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("uxStatus.Properties.Buttons")) });
            uxStatus.Properties.DropDownRows = 10;
            uxValidationProvider.SetRequired(uxStatus, true);
            uxStatus.SelectedIndexChanged += new EventHandler(uxStatus_SelectedIndexChanged);
            // 
            // uxMiesiac
            // 
            resources.ApplyResources(uxMiesiac, "uxMiesiac");
            uxMiesiac.ContainerControl = this;
            uxMiesiac.Name = "uxMiesiac";
            uxMiesiac.AfterEditValueChanged += new EventHandler(uxMiesiac_AfterEditValueChanged_1);
            // 
            // uxDefDokKPLabel
            // 
            resources.ApplyResources(uxDefDokKPLabel, "uxDefDokKPLabel");
            uxDefDokKPLabel.Name = "uxDefDokKPLabel";
            // 
            // opLabel1
            // 
            resources.ApplyResources(opLabel1, "opLabel1");
            opLabel1.Name = "opLabel1";
            // 
            // uxDataZamkn
            // 
            resources.ApplyResources(uxDataZamkn, "uxDataZamkn");
            uxDataZamkn.MenuManager = uxRibbon;
            uxDataZamkn.Name = "uxDataZamkn";
            uxDataZamkn.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            uxDataZamkn.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("uxDataZamkn.Properties.Buttons")) });
            uxDataZamkn.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("uxDataZamkn.Properties.CalendarTimeProperties.Buttons")) });
            uxDataZamkn.Properties.ReadOnly = true;
            uxDataZamkn.AfterEditValueChanged += new EventHandler(uxDataZamkn_AfterEditValueChanged);
            // 
            // opLabel2
            // 
            resources.ApplyResources(opLabel2, "opLabel2");
            opLabel2.Name = "opLabel2";
            // 
            // uxDescriptionLabel
            // 
            uxDescriptionLabel.AllowHtmlString = true;
            resources.ApplyResources(uxDescriptionLabel, "uxDescriptionLabel");
            uxDescriptionLabel.Name = "uxDescriptionLabel";
            uxDescriptionLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(uxDescriptionLabel_HyperlinkClick);
            // 
            // uxHeader
            // 
            resources.ApplyResources(uxHeader, "uxHeader");
            uxHeader.Appearance.BackColor = Color.FromArgb(255, 255, 255);
            uxHeader.Appearance.Options.UseBackColor = true;
            uxHeader.ContainerControl = this;
            uxHeader.Name = "uxHeader";
            // 
            // opPanel1
            // 
            resources.ApplyResources(opPanel1, "opPanel1");
            opPanel1.Name = "opPanel1";
            // 
            // WymianaDanychIWDStatusMiesiaca
            // 
            AcceptButton = uxAcceptButton;
            resources.ApplyResources(this, "$this");
            Controls.Add(opPanel1);
            Controls.Add(uxHeader);
            Controls.Add(uxDescriptionLabel);
            Controls.Add(opLabel2);
            Controls.Add(uxDataZamkn);
            Controls.Add(opLabel1);
            Controls.Add(uxDefDokKPLabel);
            Controls.Add(uxStatus);
            Controls.Add(uxMiesiac);
            Controls.Add(uxAcceptButton);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            IconOptions.Icon = (Icon)resources.GetObject("WymianaDanychIWDStatusMiesiaca.IconOptions.Icon");
            MaximizeBox = false;
            MinimumSize = Size;
            Name = "WymianaDanychIWDStatusMiesiaca";
            Controls.SetChildIndex(uxAcceptButton, 0);
            Controls.SetChildIndex(uxRibbon, 0);
            Controls.SetChildIndex(uxMiesiac, 0);
            Controls.SetChildIndex(uxStatus, 0);
            Controls.SetChildIndex(uxDefDokKPLabel, 0);
            Controls.SetChildIndex(opLabel1, 0);
            Controls.SetChildIndex(uxDataZamkn, 0);
            Controls.SetChildIndex(opLabel2, 0);
            Controls.SetChildIndex(uxDescriptionLabel, 0);
            Controls.SetChildIndex(uxHeader, 0);
            Controls.SetChildIndex(opPanel1, 0);
            ((ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)uxHotKeyProvider).EndInit();
            ((ISupportInitialize)uxRibbon).EndInit();
            ((ISupportInitialize)uxImageList).EndInit();
            ((ISupportInitialize)uxValidationProvider).EndInit();
            ((ISupportInitialize)uxStatus.Properties).EndInit();
            ((ISupportInitialize)uxMiesiac).EndInit();
            ((ISupportInitialize)uxDataZamkn.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)uxDataZamkn.Properties).EndInit();
            ((ISupportInitialize)uxHeader).EndInit();
            ((ISupportInitialize)opPanel1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// These explicit IView members pass the form's own Load, Visible and Close through to the
        /// view interface.
        /// </summary>
        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible { get { return base.Visible; } }

        void IView.Close()
        {
            base.Close();
        }
    }
}

/*
 * Shows a dialog with four check boxes whose states are read from and saved through the
 * presenter's accounting-database counterparty card methods. On load, the form fills the boxes
 * from the presenter and looks up a help address. Clicking the hyperlink in the description label
 * opens that address. The accept button writes the box states back and closes the form.
 */
using DevExpress.Utils;
using Optima.Common.Help;
using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Components;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.IWD
{
    [Procedure(ProcedureId.Empty_ExportDataForModernizationTheAccounting)]
    [View((ViewId)1954)]
    public class WymianaDanychIWDWydrukiDlaKlientowView : OpRibbonForm, IWymianaDanychIWDWydrukiDlaKlientowView
    {
        /// <summary>
        /// Set only in the context constructor; it serves both the read and the save of the flags
        /// and supplies the context for help lookup.
        /// </summary>
        WymianaDanychIWDWydrukiDlaKlientowPresenter _presenter;
        IWDStatusZamkniecieMiesiaca _iwdStatusZamkniecieMiesiaca;
        DateTime _dataWydruku;
        /// <summary>
        /// Help page address, filled in OnLoad and opened from the description label's hyperlink.
        /// </summary>
        string _url;

        IContainer components;
        OpRibbonPageGroup uxRibbonPageGroup;
        OpImageListFromGlobalResource uxImageList;
        OpButton uxAcceptButton;
        OpValidationProvider uxValidationProvider;
        OpLabel uxDescriptionLabel;
        OpHeader uxHeader;
        OpCheckBox uxDeklaracje;
        OpCheckBox uxRejestrVatZakupu;
        OpCheckBox uxRejestrVatSprzedazy;
        OpCheckBox uxZapisyKsiegowe;
        OpPanel opPanel1;

        public WymianaDanychIWDWydrukiDlaKlientowView()
        {
            InitializeComponent();
        }

        public WymianaDanychIWDWydrukiDlaKlientowView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            _presenter = new WymianaDanychIWDWydrukiDlaKlientowPresenter(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Calling the base first raises Load to its subscribers, including those added through
            // IView.Load, before the boxes are filled.
            base.OnLoad(e);

            AktualizujWybraneOpcje();
            PobierzAdresStronyPomocy();
        }

        void AktualizujWybraneOpcje()
        {
            bool useZapisyKsiegowe;
            bool useRejestrVatSprzedazy;
            bool useRejestrVatZakupu;
            bool useDeklaracje;

            // The four out flags arrive in this order, and each is copied to its matching box
            // below.
            _presenter.ReadDataFromAccountingDbCounterpartyCard(out useZapisyKsiegowe, out useRejestrVatSprzedazy, out useRejestrVatZakupu, out useDeklaracje);

            uxZapisyKsiegowe.Checked = useZapisyKsiegowe;
            uxRejestrVatSprzedazy.Checked = useRejestrVatSprzedazy;
            uxRejestrVatZakupu.Checked = useRejestrVatZakupu;
            uxDeklaracje.Checked = useDeklaracje;
        }

        void uxAcceptButton_Click(object sender, EventArgs e)
        {
            // The arguments keep the same order the read returns, so each box maps back to itself
            // on the next load.
            _presenter.SaveDataToAccountingDbCounterpartyCard(
                uxZapisyKsiegowe.Checked,
                uxRejestrVatSprzedazy.Checked,
                uxRejestrVatZakupu.Checked,
                uxDeklaracje.Checked);

            Close();
        }

        void uxLinkHelp_Click(object sender, HyperlinkClickEventArgs e)
        {
            UrlRunner runner = new UrlRunner(_presenter.Context);
            runner.Run(_url, String.Empty);
        }

        void PobierzAdresStronyPomocy()
        {
            HelpUrlProvider help = new HelpUrlProvider(_presenter.Context.Version);
            // The address depends on the context's version; the ids passed are fixed.
            _url = help.GetById(22, 1);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base call handles the rest of the
            // form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WymianaDanychIWDWydrukiDlaKlientowView));
            uxRibbonPageGroup = new OpRibbonPageGroup();
            uxImageList = new OpImageListFromGlobalResource(components);
            uxAcceptButton = new OpButton();
            uxValidationProvider = new OpValidationProvider(components);
            uxDescriptionLabel = new OpLabel();
            uxHeader = new OpHeader();
            uxZapisyKsiegowe = new OpCheckBox();
            uxRejestrVatSprzedazy = new OpCheckBox();
            uxRejestrVatZakupu = new OpCheckBox();
            uxDeklaracje = new OpCheckBox();
            opPanel1 = new OpPanel();
            ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)uxHotKeyProvider).BeginInit();
            ((ISupportInitialize)uxRibbon).BeginInit();
            ((ISupportInitialize)uxImageList).BeginInit();
            ((ISupportInitialize)uxValidationProvider).BeginInit();
            ((ISupportInitialize)uxHeader).BeginInit();
            ((ISupportInitialize)uxZapisyKsiegowe).BeginInit();
            ((ISupportInitialize)uxZapisyKsiegowe.Properties).BeginInit();
            ((ISupportInitialize)uxRejestrVatSprzedazy).BeginInit();
            ((ISupportInitialize)uxRejestrVatSprzedazy.Properties).BeginInit();
            ((ISupportInitialize)uxRejestrVatZakupu).BeginInit();
            ((ISupportInitialize)uxRejestrVatZakupu.Properties).BeginInit();
            ((ISupportInitialize)uxDeklaracje).BeginInit();
            ((ISupportInitialize)uxDeklaracje.Properties).BeginInit();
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
            uxStatusMessageProvider.SetStatusMessage(uxHeader, resources.GetString("uxHeader.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxZapisyKsiegowe, resources.GetString("uxZapisyKsiegowe.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxRejestrVatSprzedazy, resources.GetString("uxRejestrVatSprzedazy.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxRejestrVatZakupu, resources.GetString("uxRejestrVatZakupu.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxDeklaracje, resources.GetString("uxDeklaracje.StatusMessage"));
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
            uxRibbonPageGroup.CaptionButtonVisible = DefaultBoolean.False;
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
            // uxDescriptionLabel
            // 
            uxDescriptionLabel.AllowHtmlString = true;
            resources.ApplyResources(uxDescriptionLabel, "uxDescriptionLabel");
            uxDescriptionLabel.Name = "uxDescriptionLabel";
            uxDescriptionLabel.HyperlinkClick += new HyperlinkClickEventHandler(uxLinkHelp_Click);
            // 
            // uxHeader
            // 
            resources.ApplyResources(uxHeader, "uxHeader");
            uxHeader.Appearance.BackColor = Color.FromArgb(255, 255, 255);
            uxHeader.Appearance.Options.UseBackColor = true;
            uxHeader.ContainerControl = this;
            uxHeader.Name = "uxHeader";
            // 
            // uxZapisyKsiegowe
            // 
            resources.ApplyResources(uxZapisyKsiegowe, "uxZapisyKsiegowe");
            uxZapisyKsiegowe.Name = "uxZapisyKsiegowe";
            uxZapisyKsiegowe.Properties.AutoWidth = true;
            uxZapisyKsiegowe.Properties.Caption = resources.GetString("uxZapisyKsiegowe.Properties.Caption");
            // 
            // uxRejestrVatSprzedazy
            // 
            resources.ApplyResources(uxRejestrVatSprzedazy, "uxRejestrVatSprzedazy");
            uxRejestrVatSprzedazy.Name = "uxRejestrVatSprzedazy";
            uxRejestrVatSprzedazy.Properties.AutoWidth = true;
            uxRejestrVatSprzedazy.Properties.Caption = resources.GetString("uxRejestrVatSprzedazy.Properties.Caption");
            // 
            // uxRejestrVatZakupu
            // 
            resources.ApplyResources(uxRejestrVatZakupu, "uxRejestrVatZakupu");
            uxRejestrVatZakupu.Name = "uxRejestrVatZakupu";
            uxRejestrVatZakupu.Properties.AutoWidth = true;
            uxRejestrVatZakupu.Properties.Caption = resources.GetString("uxRejestrVatZakupu.Properties.Caption");
            // 
            // uxDeklaracje
            // 
            resources.ApplyResources(uxDeklaracje, "uxDeklaracje");
            uxDeklaracje.Name = "uxDeklaracje";
            uxDeklaracje.Properties.AutoWidth = true;
            uxDeklaracje.Properties.Caption = resources.GetString("uxDeklaracje.Properties.Caption");
            // 
            // opPanel1
            // 
            resources.ApplyResources(opPanel1, "opPanel1");
            opPanel1.Name = "opPanel1";
            // 
            // WymianaDanychIWDWydrukiDlaKlientowView
            // 
            AcceptButton = uxAcceptButton;
            resources.ApplyResources(this, "$this");
            Controls.Add(opPanel1);
            Controls.Add(uxDeklaracje);
            Controls.Add(uxRejestrVatZakupu);
            Controls.Add(uxRejestrVatSprzedazy);
            Controls.Add(uxZapisyKsiegowe);
            Controls.Add(uxHeader);
            Controls.Add(uxDescriptionLabel);
            Controls.Add(uxAcceptButton);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            IconOptions.Icon = (Icon)resources.GetObject("WymianaDanychIWDWydrukiDlaKlientowView.IconOptions.Icon");
            MaximizeBox = false;
            MinimumSize = Size;
            Name = "WymianaDanychIWDWydrukiDlaKlientowView";
            Controls.SetChildIndex(uxAcceptButton, 0);
            Controls.SetChildIndex(uxRibbon, 0);
            Controls.SetChildIndex(uxDescriptionLabel, 0);
            Controls.SetChildIndex(uxHeader, 0);
            Controls.SetChildIndex(uxZapisyKsiegowe, 0);
            Controls.SetChildIndex(uxRejestrVatSprzedazy, 0);
            Controls.SetChildIndex(uxRejestrVatZakupu, 0);
            Controls.SetChildIndex(uxDeklaracje, 0);
            Controls.SetChildIndex(opPanel1, 0);
            ((ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)uxHotKeyProvider).EndInit();
            ((ISupportInitialize)uxRibbon).EndInit();
            ((ISupportInitialize)uxImageList).EndInit();
            ((ISupportInitialize)uxValidationProvider).EndInit();
            ((ISupportInitialize)uxHeader).EndInit();
            ((ISupportInitialize)uxZapisyKsiegowe.Properties).EndInit();
            ((ISupportInitialize)uxZapisyKsiegowe).EndInit();
            ((ISupportInitialize)uxRejestrVatSprzedazy.Properties).EndInit();
            ((ISupportInitialize)uxRejestrVatSprzedazy).EndInit();
            ((ISupportInitialize)uxRejestrVatZakupu.Properties).EndInit();
            ((ISupportInitialize)uxRejestrVatZakupu).EndInit();
            ((ISupportInitialize)uxDeklaracje.Properties).EndInit();
            ((ISupportInitialize)uxDeklaracje).EndInit();
            ((ISupportInitialize)opPanel1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region IView

        /// <summary>
        /// These explicit members forward to the form's own Load, Visible and Close, so code that
        /// holds only the IView interface drives this form.
        /// </summary>
        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible
        {
            get { return Visible; }
        }

        void IView.Close()
        {
            Close();
        }

        #endregion
    }
}

/*
 * Shows the signing certificates in a grid and lets the user pick one, view its details or rename
 * its friendly name. OnLoad takes the list from ExternalSourceX509Certificates when it is set,
 * otherwise from the presenter, and wraps each certificate in a SigningCertificate. All grid
 * columns are unbound, so CustomUnboundColumnData supplies every cell value and sends edited
 * friendly names to the presenter. Row editing is switched on only while the rename editor is
 * open. The choose button and the menu's select item both store the focused row in Certificate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.Enums;
using Optima.Common.Logic.Certificates;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Klasa do wyboru certyfikatu do podpisu cyfrowego.
    /// </summary>
    [View(ViewId.WyborCertyfikatuView)]
    [Procedure(ProcedureId.WyborCertyfikatu)]
    public class WyborCertyfikatuView : OpFormWithHeader, IWyborCertyfikatuView
	{
        /// <summary>
        /// Created only by the ViewContext constructor; the parameterless constructor leaves it
        /// null, so loading the form or renaming needs the context constructor.
        /// </summary>
        private readonly WyborCertyfikatuPresenter _presenter;

        /// <summary>
        /// Set only when OnLoad hid a friendly-name column that was visible, so OnFormClosing
        /// restores that change and nothing else.
        /// </summary>
        private bool _allIsChanged;

        /// <summary>
        /// Zwraca obiekt wybranego certyfiaktu cyfrowego.
        /// </summary>
        public SigningCertificate Certificate { get; private set; }

        /// <summary>
        /// Zwraca lub ustawia tytuł okna.
        /// </summary>
        public string Title 
        {
            // The window title is the form's own Text.
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Zwraca lub ustawia opis głównej etykiety.
        /// </summary>
        public string Description 
        {
            get { return uxDescriptionLabel.Text; }
            set { uxDescriptionLabel.Text = value; }
        }

        /// <summary>
        /// Zwraca lub ustawia informację, czy użytkownik jest w stanie zmienić nazwę certyfikatu
        /// .</summary>
        public bool CanChangeFriendlyName
        {
            // A value set here before the form loads is overridden in OnLoad when an external list
            // is supplied.
            get { return uxChangeFriendlyNameButton.Visible; }
            set { uxChangeFriendlyNameButton.Visible = value; }
        }

        /// <summary>
        /// Zwraca lub ustawia listę certyfikatów x509 z pominięciem domyślnego źródła - certyfikaty z lokalnego magazynu, które pozyskane są z pliku XML _CdnCertyfikaty.xml
        /// </summary>
        public List<X509Certificate2> ExternalSourceX509Certificates { get; set; }

        CertificatesSource IWyborCertyfikatuView.CertificatesSource
        {
            // Any non-null external list counts as an external source (the card), even an empty one.
            get { return ExternalSourceX509Certificates != null ? CertificatesSource.PKOBPCryptographicCard : CertificatesSource.WindowsStore; }
        }

        /// <summary>
        /// Not read by the form itself; passed unchanged to DisplayCertificateDetails together with
        /// ExchangeAndLogFilesFolder.
        /// </summary>
        public int SaveExchangeFiles { get; set; }

        public string ExchangeAndLogFilesFolder { get; set; }

        /// <summary>
        /// Konstruktor domyślny.
        /// </summary>
        public WyborCertyfikatuView()
		{
            _allIsChanged = false;
            this.InitializeComponent();
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public WyborCertyfikatuView(ViewContext context)
            : base(context)
        {
            _allIsChanged = false;
            this.InitializeComponent();

            // The presenter receives this form as its view.
            _presenter = new WyborCertyfikatuPresenter(this);
            // Cleared so that InitDescriptionLabel hides the label unless Description is set
            // before the form loads.
            this.uxDescriptionLabel.Text = string.Empty;
        }

        #region Event handling

	    protected override void OnLoad(EventArgs e)
	    {
	        // base.OnLoad raises Load, so handlers attached through IView.Load run before the
	        // external list is read below; properties set there still take effect.
	        base.OnLoad(e);
            // początkowa inicjalizacja gridu
            IEnumerable<X509Certificate2> certificates = ExternalSourceX509Certificates ?? _presenter.GetCertificates();
            var signingCertificateCollection = new List<SigningCertificate>();
            signingCertificateCollection = certificates.Select(c => new SigningCertificate(c)).ToList();

            // With no rows the three action buttons are disabled, so Certificate can't be set and
            // stays null.
            this.uxCertificatesGrid.DataSource = signingCertificateCollection;
            if (!signingCertificateCollection.Any())
            {
                this.uxChangeFriendlyNameButton.Enabled = false;
                this.uxShowCertificateDetailsButton.Enabled = false;
                this.uxChooseButton.Enabled = false;
            }

            // Runs after Description may have been set, since its layout depends on whether the
            // label has text.
            this.InitDescriptionLabel();
            this.InitCertificatesGrid();

            // Any non-null list counts, even an empty one.
            if (ExternalSourceX509Certificates != null)
            {
                this.uxChangeFriendlyNameButton.Visible = false;
                // Flags only a column that was actually visible, so closing never shows a column
                // that was hidden in the designer.
                if (this.uxFriendlyNameColumn.Visible)
                {
                    this.uxFriendlyNameColumn.Visible = false;
                    this._allIsChanged = true;
                }
            }
            
	    }



	    protected override void OnFormClosing(FormClosingEventArgs e)
	    {
            // Undoes the hiding done in OnLoad before the base closing logic runs.
            if (this._allIsChanged)
                this.uxFriendlyNameColumn.Visible = true;
	        base.OnFormClosing(e);
	    }

        /// <summary>
        /// Only the issued-to column gets an icon: one image when the certificate has a private
        /// key, another when it has none, and none at all when HasPrivateKey is null.
        /// </summary>
        private void uxCertificatesGridView_CustomCellImage(object sender, CustomCellIconEventArgs e)
        {
            // Ustawienie odpowiedniej ikony dla wystawcy certyfikatu.
            SigningCertificate certificate;
            if (e.Column == this.uxIssuedToColumn && (certificate = this.uxCertificatesGridView.GetRow(e.RowHandle) as SigningCertificate) != null && certificate.HasPrivateKey != null)
            {
                e.Image = certificate.HasPrivateKey.Value ? Properties.Resources.cert_private_key_16.ToBitmap() : Properties.Resources.cert_no_private_key16.ToBitmap();
            }
        }

        /// <summary>
        /// Unbound columns have no bound field, so the grid calls this for every read and every
        /// write of a cell.
        /// </summary>
        private void uxCertificatesGridView_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            var certificate = e.Row as SigningCertificate;
            if (certificate == null)
                return;

            string value;
            if (e.IsGetData)
            {
                if (e.Column == this.uxIssuedToColumn)
                {
                    e.Value = certificate.Subject;
                }
                else if (e.Column == this.uxIssuedByColumn)
                {
                    e.Value = certificate.Issuer;
                }
                else if (e.Column == this.uxExpirationDateColumn)
                {
                    e.Value = certificate.ExpirationDate;
                }
                else if (e.Column == this.uxFriendlyNameColumn)
                {
                    e.Value = certificate.FriendlyName;
                }
            }
            else if (e.IsSetData)
            {
                // Only the friendly-name column is writable; a null or non-string value is
                // ignored, while an empty string is still passed to the presenter.
                if (e.Column == this.uxFriendlyNameColumn && (value = e.Value as string) != null)
                {
                    this._presenter.ChangeCertificateFriendlyName(certificate, value);
                }
            }
        }

        private void uxShowCertificateDetailsButton_Click(object sender, EventArgs e)
        {
            // With no focused row nothing happens.
            var certificate = this.uxCertificatesGridView.GetFocusedRow() as SigningCertificate;
            if (certificate != null)
            {
                // The thumbprint is passed along with the certificate source and the external
                // list, the same inputs the grid's rows came from.
                this._presenter.CertificateHelper.DisplayCertificateDetails(certificate.Thumbprint, this.Handle, ((IWyborCertyfikatuView)this).CertificatesSource, this.ExternalSourceX509Certificates, SaveExchangeFiles, ExchangeAndLogFilesFolder);
            }
        }

        /// <summary>
        /// Editing is allowed first, then the column is focused and the editor is opened;
        /// ShowEditor only creates ActiveEditor when the row and column allow editing.
        /// </summary>
        private void uxChangeFriendlyNameButton_Click(object sender, EventArgs e)
        {
            // Subscribed before the editor opens, so closing it by any route (Enter, Escape, focus
            // loss) locks the grid again.
            this.uxCertificatesGridView.HiddenEditor += this.OnHiddenEditor;
            this.uxCertificatesGridView.OptionsBehavior.AllowEditRows = true;
            this.uxFriendlyNameColumn.OptionsColumn.AllowEdit = true;
            this.uxCertificatesGridView.FocusedColumn = this.uxFriendlyNameColumn;
            this.uxCertificatesGridView.Focus();
            this.uxCertificatesGridView.ShowEditor();
            // Removing before adding keeps a single subscription if the button is clicked
            // repeatedly.
            this.uxCertificatesGridView.ActiveEditor.KeyDown -= this.OnEditorKeyDown;
            this.uxCertificatesGridView.ActiveEditor.KeyDown += this.OnEditorKeyDown;
        }

        /// <summary>
        /// Unsubscribes itself, so each rename click locks the grid again only once.
        /// </summary>
        private void OnHiddenEditor(object sender, EventArgs e)
        {
            this.uxCertificatesGridView.HiddenEditor -= this.OnHiddenEditor;
            this.uxCertificatesGridView.OptionsBehavior.AllowEditRows = false;
            this.uxFriendlyNameColumn.OptionsColumn.AllowEdit = false;
        }

        /// <summary>
        /// Enter commits the edit: CloseEditor posts the value, which reaches
        /// CustomUnboundColumnData as a set, and also hides the editor, which raises HiddenEditor.
        /// </summary>
        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.uxCertificatesGridView.ActiveEditor.KeyDown -= this.OnEditorKeyDown;
                this.uxCertificatesGridView.CloseEditor();
                this.uxCertificatesGridView.UpdateCurrentRow();
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form closes with OK even when no row is focused
        /// and Certificate ends up null.
        /// </summary>
        private void uxChooseButton_Click(object sender, EventArgs e)
        {
            this.Certificate = this.uxCertificatesGridView.GetFocusedRow() as SigningCertificate;
        }

        #endregion

        #region Grid and Layout settings

        /// <summary>
        /// Gives the grid all vertical space the label doesn't use. Example: panel 300, label 20
        /// and grid 200, each with margins 3+3, total 232, so the grid grows by 68 to 268; with no
        /// label the grid becomes 300-3-3 = 294.
        /// </summary>
        private void InitDescriptionLabel()
        {
            if (String.IsNullOrEmpty(uxDescriptionLabel.Text))
            {
                this.uxDescriptionLabel.Visible = false;
                this.uxCertificatesGrid.Height = uxFlowLayoutPanel.Height - uxCertificatesGrid.Margin.Top - uxCertificatesGrid.Margin.Bottom;
            }
            else
            {
                var height = this.uxDescriptionLabel.Height +
                        this.uxDescriptionLabel.Margin.Top + this.uxDescriptionLabel.Margin.Bottom +
                        this.uxCertificatesGrid.Height +
                        this.uxCertificatesGrid.Margin.Top + this.uxCertificatesGrid.Margin.Bottom;

                var rest = uxFlowLayoutPanel.Height - height;

                this.uxCertificatesGrid.Height += rest;
            }
        }

        /// <summary>
        /// The grid is a read-only list here; the rename path enables editing only on the view, for
        /// one column and only temporarily.
        /// </summary>
        private void InitCertificatesGrid()
        {
            this.uxCertificatesGrid.AddingEnabled = false;
            this.uxCertificatesGrid.AddingSerialEnabled = false;
            this.uxCertificatesGrid.EditingEnabled = false;
            this.uxCertificatesGrid.DeletingEnabled = false;
            this.uxCertificatesGrid.CloningEnabled = false;

            this.uxCertificatesGrid.BeforePopupMenu += this.OnGridOpening;
        }

        /// <summary>
        /// Runs each time the context menu opens, so the remove-then-add keeps a single Click
        /// handler on the select item.
        /// </summary>
        private void OnGridOpening(object sender, Optima.Common.View.WinForms.Controls.Infrastructure.MenuEventArgs eventArgs)
        {
            eventArgs.AddItem.Visible = false;
            eventArgs.AddSerialItem.Visible = false;
            eventArgs.DeleteItem.Visible = false;
            eventArgs.EditItem.Visible = false;
            eventArgs.SelectItem.Enabled = true;
            eventArgs.SelectItem.Click -= this.OnSelect;
            eventArgs.SelectItem.Click += this.OnSelect;
        }

        private void OnSelect(object sender, EventArgs args)
        {
            // PerformClick reuses the button's handler and DialogResult, so a menu selection
            // behaves the same as pressing the button.
            this.uxChooseButton.PerformClick();
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WyborCertyfikatuView));
            this.uxChangeFriendlyNameRepositoryItem = new Optima.Common.View.WinForms.Controls.Infrastructure.OpTextBoxRepositoryItem();
            this.uxDescriptionLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCertificatesGrid = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxCertificatesGridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxIssuedToColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxIssuedByColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxExpirationDateColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxFriendlyNameColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxShowCertificateDetailsButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxChangeFriendlyNameButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxChooseButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxFlowLayoutPanel = new global::Priteno.Common.View.WinForms.Controls.OpFlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxChangeFriendlyNameRepositoryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCertificatesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCertificatesGridView)).BeginInit();
            this.uxFlowLayoutPanel.SuspendLayout();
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
            // uxChangeFriendlyNameRepositoryItem
            // 
            this.uxChangeFriendlyNameRepositoryItem.Name = "uxChangeFriendlyNameRepositoryItem";
            // 
            // uxDescriptionLabel
            // 
            resources.ApplyResources(this.uxDescriptionLabel, "uxDescriptionLabel");
            this.uxDescriptionLabel.Name = "uxDescriptionLabel";
            // 
            // uxCertificatesGrid
            // 
            resources.ApplyResources(this.uxCertificatesGrid, "uxCertificatesGrid");
            this.uxCertificatesGrid.ContainerControl = this;
            this.uxCertificatesGrid.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxCertificatesGrid.MainView = this.uxCertificatesGridView;
            this.uxCertificatesGrid.MenuManager = this.uxRibbon;
            this.uxCertificatesGrid.Name = "uxCertificatesGrid";
            this.uxCertificatesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxCertificatesGridView});
            // 
            // uxCertificatesGridView
            // 
            this.uxCertificatesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxIssuedToColumn,
            this.uxIssuedByColumn,
            this.uxExpirationDateColumn,
            this.uxFriendlyNameColumn});
            this.uxCertificatesGridView.GridControl = this.uxCertificatesGrid;
            this.uxCertificatesGridView.Name = "uxCertificatesGridView";
            this.uxCertificatesGridView.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.Inplace;
            this.uxCertificatesGridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.uxCertificatesGridView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxCertificatesGridView.OptionsView.ShowFooter = false;
            this.uxCertificatesGridView.OptionsView.ShowGroupPanel = false;
            this.uxCertificatesGridView.CustomCellImage += new System.EventHandler<Optima.Common.View.WinForms.Controls.GridViews.CustomCellIconEventArgs>(this.uxCertificatesGridView_CustomCellImage);
            this.uxCertificatesGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.uxCertificatesGridView_CustomUnboundColumnData);
            // 
            // uxIssuedToColumn
            // 
            resources.ApplyResources(this.uxIssuedToColumn, "uxIssuedToColumn");
            this.uxIssuedToColumn.FieldName = "uxIssuedToColumn";
            this.uxIssuedToColumn.Name = "uxIssuedToColumn";
            this.uxIssuedToColumn.OptionsColumn.AllowCustomImage = true;
            this.uxIssuedToColumn.UnboundDataType = typeof(string);
            // 
            // uxIssuedByColumn
            // 
            resources.ApplyResources(this.uxIssuedByColumn, "uxIssuedByColumn");
            this.uxIssuedByColumn.FieldName = "uxIssuedByColumn";
            this.uxIssuedByColumn.Name = "uxIssuedByColumn";
            this.uxIssuedByColumn.UnboundDataType = typeof(string);
            // 
            // uxExpirationDateColumn
            // 
            resources.ApplyResources(this.uxExpirationDateColumn, "uxExpirationDateColumn");
            this.uxExpirationDateColumn.FieldName = "uxExpirationDateColumn";
            this.uxExpirationDateColumn.Name = "uxExpirationDateColumn";
            this.uxExpirationDateColumn.UnboundDataType = typeof(DateTime);
            // 
            // uxFriendlyNameColumn
            // 
            resources.ApplyResources(this.uxFriendlyNameColumn, "uxFriendlyNameColumn");
            this.uxFriendlyNameColumn.ColumnEdit = this.uxChangeFriendlyNameRepositoryItem;
            this.uxFriendlyNameColumn.FieldName = "uxFriendlyNameColumn";
            this.uxFriendlyNameColumn.Name = "uxFriendlyNameColumn";
            this.uxFriendlyNameColumn.UnboundDataType = typeof(string);
            // 
            // uxShowCertificateDetailsButton
            // 
            resources.ApplyResources(this.uxShowCertificateDetailsButton, "uxShowCertificateDetailsButton");
            this.uxShowCertificateDetailsButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxShowCertificateDetailsButton.Name = "uxShowCertificateDetailsButton";
            this.uxShowCertificateDetailsButton.Click += new System.EventHandler(this.uxShowCertificateDetailsButton_Click);
            // 
            // uxChangeFriendlyNameButton
            // 
            resources.ApplyResources(this.uxChangeFriendlyNameButton, "uxChangeFriendlyNameButton");
            this.uxChangeFriendlyNameButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxChangeFriendlyNameButton.Name = "uxChangeFriendlyNameButton";
            this.uxChangeFriendlyNameButton.Click += new System.EventHandler(this.uxChangeFriendlyNameButton_Click);
            // 
            // uxChooseButton
            // 
            resources.ApplyResources(this.uxChooseButton, "uxChooseButton");
            this.uxChooseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxChooseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxChooseButton.Name = "uxChooseButton";
            this.uxChooseButton.Click += new System.EventHandler(this.uxChooseButton_Click);
            // 
            // uxFlowLayoutPanel
            // 
            resources.ApplyResources(this.uxFlowLayoutPanel, "uxFlowLayoutPanel");
            this.uxFlowLayoutPanel.Controls.Add(this.uxDescriptionLabel);
            this.uxFlowLayoutPanel.Controls.Add(this.uxCertificatesGrid);
            this.uxFlowLayoutPanel.Name = "uxFlowLayoutPanel";
            // 
            // WyborCertyfikatuView
            // 
            this.AcceptButton = this.uxChooseButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxChooseButton);
            this.Controls.Add(this.uxChangeFriendlyNameButton);
            this.Controls.Add(this.uxShowCertificateDetailsButton);
            this.Controls.Add(this.uxFlowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Image = Optima.Common.View.WinForms.Properties.Resources._000optima32;
            this.MaximizeBox = false;
            this.Name = "WyborCertyfikatuView";
            this.Controls.SetChildIndex(this.uxFlowLayoutPanel, 0);
            this.Controls.SetChildIndex(this.uxShowCertificateDetailsButton, 0);
            this.Controls.SetChildIndex(this.uxChangeFriendlyNameButton, 0);
            this.Controls.SetChildIndex(this.uxChooseButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxChangeFriendlyNameRepositoryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCertificatesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCertificatesGridView)).EndInit();
            this.uxFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region IWyborCertyfikatuView Members

        /// <summary>
        /// IView's Load is forwarded to the form's own Load event, which is raised from
        /// base.OnLoad.
        /// </summary>
        event EventHandler IView.Load
        {
            add { base.Load += value; }
            remove { base.Load -= value; }
        }

        bool IView.Visible
        {
            get { return Visible; }
        }

        /// <summary>
        /// Explicit implementation so callers holding IView close the form through the standard
        /// Form.Close.
        /// </summary>
        void IView.Close()
        {
            base.Close();
        }
        #endregion

        #region UI Controls

        private IContainer components = null;
        private OpLabel uxDescriptionLabel;
        private OpListGrid uxCertificatesGrid;
        private OpGridListView uxCertificatesGridView;
        private OpGridColumn uxIssuedToColumn;
        private OpGridColumn uxIssuedByColumn;
        private OpGridColumn uxExpirationDateColumn;
        private OpGridColumn uxFriendlyNameColumn;
        private OpButton uxChooseButton;
        private OpButton uxChangeFriendlyNameButton;
        private OpButton uxShowCertificateDetailsButton;
        private Controls.Infrastructure.OpTextBoxRepositoryItem uxChangeFriendlyNameRepositoryItem;
        private global::Priteno.Common.View.WinForms.Controls.OpFlowLayoutPanel uxFlowLayoutPanel;
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here, and only when called from Dispose rather
            // than from a finalizer.
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion

    }
}

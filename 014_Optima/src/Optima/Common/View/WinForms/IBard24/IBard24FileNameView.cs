namespace Optima.Common.View.WinForms.IBard24
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Optima.Common.DataAccess.Logistyka.Resources;
    using Optima.Common.Helpers;
    using Optima.Common.Logic.IBard24;
    using Optima.Common.View.WinForms.Controls;
    using Optima.Common.View.IBard24;
    using Optima.Common.View.IBard24.Interfaces;
    using DevExpress.Utils;

    /// <summary>
    /// Dialog służący do wprowadzania nazwy pliku do eksportu
    /// </summary>
    [View(ViewId.IBard24FileName)]
    [Procedure(ProcedureId.None)]
    public class IBard24FileNameView : OpForm, IIBard24FileNameView
    {
        #region Private fields

        /// <summary>
        /// Pełna ścieżka do folderu z programem w odpowiedniej wersji
        /// </summary>
        private readonly string ibard24FolderName;

        /// <summary>
        /// Presenter przypisany do widoku
        /// </summary>
        private readonly IBard24FileNamePresenter presenter;
        /// <summary>
        /// Wskaźnik, czy wprowadzona nazwa pliku jest unikalna.
        /// </summary>
        private bool isUniqueFileName = false;

        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.OpButton uxOkButton;
        private Optima.Common.View.WinForms.Controls.OpButton uxCancelButton;
        private Optima.Common.View.WinForms.Controls.OpPanel uxMainPanel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxPlik_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxPlik;
        private Optima.Common.View.WinForms.Controls.OpLabel uxInfoFileLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxInfoFolderLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxIBard24PathLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxFileNameLabel;
        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Konstruktor klasy <see cref="IBard24FileNameView"/>
        /// </summary>
        public IBard24FileNameView()
        {
            InitializeComponent(); // Wymagane dla obsługi projektanta Windows Forms
            // The designer path has no presenter and no folder name.
            this.presenter = null;
        }

        /// <summary>
        /// Konstruktor klasy <see cref="IBard24FileNameView"/>
        /// </summary>
        /// <param name="context">Kontekst widoku</param>
        /// <param name="iBard24FolderName">Pełna ścieżka do folderu z programem w odpowiedniej wersji</param>
        public IBard24FileNameView(ViewContext context, string iBard24FolderName)
            : base(context)
        {
            InitializeComponent(); // Wymagane dla obsługi projektanta Windows Forms
            this.ibard24FolderName = iBard24FolderName;
            // The presenter is built after InitializeComponent, so the controls exist before it
            // receives the view.
            this.presenter = new IBard24FileNamePresenter(this);
            isUniqueFileName = false;
        }

        #endregion Constructors

        #region View Members

        /// <summary>
        /// Metoda wywoływana natychmiast po utworzeniu widoku.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Handlers are attached here rather than in the constructor, so they exist only once
            // Initialize has run.
            this.Closing += new System.ComponentModel.CancelEventHandler(this.IBard24FileName_FormClosing);
            uxPlik.Validating += new CancelEventHandler(UxPlik_Validating);
        }

        /// <summary>
        /// Metoda o obsługę zamykania okna
        /// </summary>
        /// <param name="sender">Kontrolka, która wywołała zdarzenie</param>
        /// <param name="e">Przekazywane argumenty</param>
        private void IBard24FileName_FormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only a Cancel result closes the form unconditionally. Any other result closes it
            // only if the last validation of uxPlik set isUniqueFileName to true. Until then the
            // flag stays false from construction.
            if (DialogResult != DialogResult.Cancel)
                e.Cancel = !this.isUniqueFileName;
        }

        /// <summary>
        /// Metoda wywoływana po załadowaniu okna
        /// </summary>
        /// <param name="e">Przekazywane argumenty</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // At load the four labels are filled with the message text, the current file name and
            // the folder.
            this.SetInfoMessage(true);
        }

        /// <summary>
        /// Metoda wywoływana po pierwszym wyświetleniu okna
        /// </summary>
        /// <param name="e">Przekazywane argumenty</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The parameterless constructor leaves the folder null, so a view built that way
            // reaches this branch too. Null and empty are handled alike.
            if (this.ibard24FolderName.IsNullOrEmpty())
            {
                // The message is shown before Close so the user learns why the dialog disappears
                // right after appearing.
                this.ViewManager.ShowMessage(OptimaMessageId.E11_NIE_ZNALEZIONO_SCIEZKI_IBARD24);
                this.Close();
            }
        }

        /// <summary>
        /// Metoda ustawiająca komunikaty
        /// </summary>
        /// <param name="isValid">Wskaźnik, czy plik o podanej nazwie istnieje w katalogu.</param>
        private void SetInfoMessage(bool isValid)
        {
            // All four labels change together. False clears every one of them, so no partial
            // message is left on screen.
            this.uxInfoFileLabel.Text = isValid ? CrmResources.IBard24FileNameView_SetInfoMessage_Plik_o_nazwie_ : string.Empty;
            this.uxFileNameLabel.Text = isValid ? this.FileName : string.Empty;
            this.uxInfoFolderLabel.Text = isValid ? CrmResources.IBard24FileNameView_SetInfoMessage_Już_znajduje_się_w_katalogu : string.Empty;
            this.uxIBard24PathLabel.Text = isValid ? ibard24FolderName : string.Empty;
        }

        /// <summary>
        /// Metoda wykorzystywana przy obsłudze zdarzenia Validating z uxPlik.
        /// </summary>
        /// <param name="sender">Kontrolka, która wywołała zdarzenie</param>
        /// <param name="e">Przekazywane argumenty</param>
        private void UxPlik_Validating(object sender, CancelEventArgs e)
        {
            var fileNameWithoutPath = this.uxPlik.Text;
            // The predicate result goes straight into e.Cancel. A true result keeps focus in
            // uxPlik, shows the existing-file message and leaves the name unaccepted. Only false
            // accepts the name.
            e.Cancel = this.TestFileNamet(IBard24Path.Combine(this.ibard24FolderName, fileNameWithoutPath));
            this.SetInfoMessage(e.Cancel);
            // The closing handler reads this flag, so it always reflects the most recent
            // validation of the typed name.
            this.isUniqueFileName = !e.Cancel;
        }
        /// <summary>
        /// Metoda służąca do ustawiania nazwy pliku do wyświetlenia po przejściu do następnego kroku.
        /// </summary>
        /// <param name="fileName">Nazwa pliku do wyświetlenia.</param>
        public void SetFileName(string fileName)
        {
            // Setting the text does not run validation, so isUniqueFileName keeps its earlier
            // value until focus leaves uxPlik again.
            this.uxPlik.Text = fileName;
        }

        /// <summary>
        /// Właściwość służąca do odczytu / ustawiania nazwy pliku z pasku w formularzu. Właściwość używana
        /// także przez sam formularz po wciśnięciu przycisku OK.
        /// </summary>
        public string FileName
        {
            get { return this.uxPlik.Text; }
            set { this.uxPlik.Text = value; }
        }

        /// <summary>
        /// Predykat służący do sprawdzania czy nazwa pliku jest unikalna
        /// </summary>
        private GetIsValidDelegate checkIfFileNameIsUnique;

        /// <summary>
        /// Gets or sets  Predykat służący do sprawdzania czy nazwa pliku jest unikalna
        /// </summary>
        public GetIsValidDelegate CheckIfFileNameIsUnique
        {
            get { return this.checkIfFileNameIsUnique; }
            set { this.checkIfFileNameIsUnique = value; }
        }

        /// <summary>
        /// Metoda służąca do testowania unikalności przekazanej nazwy pliku
        /// </summary>
        /// <param name="fileName">Obiekt zawierający pełną nazwę pliku, którego unikalności należy sprawdzić.</param>
        private bool TestFileNamet(string fileName)
        {
            // With no predicate assigned, true is returned, which the validating handler treats
            // the same as a taken name.
            bool isValid = true;
            if (this.CheckIfFileNameIsUnique != null)
            {
                // The wait cursor covers the predicate call, which may take a while, and is reset
                // afterwards.
                this.Cursor = Cursors.WaitCursor;
                isValid = this.CheckIfFileNameIsUnique(fileName);
                this.Cursor = Cursors.Default;
            }
            return isValid;
        }
        #endregion View Members

        #region Helper Methods

        /// <summary>
        /// Releases the unmanaged resources used by the form and
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to
        /// release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container may be null when nothing was added to it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Helper Methods

        #region AutoGeneratedCode

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(IBard24FileNameView));
			this.uxOkButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxCancelButton = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxMainPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
			this.uxIBard24PathLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxFileNameLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxInfoFolderLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxInfoFileLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxPlik_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.uxPlik = new Optima.Common.View.WinForms.Controls.OpTextBox();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).BeginInit();
			this.uxMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxPlik.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxPlik, resources.GetString("uxPlik.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
			this.uxRibbon.SearchEditItem.Id = -5000;
			this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxOkButton
			// 
			resources.ApplyResources(this.uxOkButton, "uxOkButton");
			this.uxOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxOkButton.Image = "Wybor32";
			this.uxOkButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxOkButton.ImageOptions.Image")));
			this.uxOkButton.Name = "uxOkButton";
			// 
			// uxCancelButton
			// 
			resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
			this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxHotKeyProvider.SetHotKey(this.uxCancelButton, System.Windows.Forms.Keys.Escape);
			this.uxCancelButton.Image = "Anuluj32";
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.Name = "uxCancelButton";
			// 
			// uxMainPanel
			// 
			resources.ApplyResources(this.uxMainPanel, "uxMainPanel");
			this.uxMainPanel.Controls.Add(this.uxIBard24PathLabel);
			this.uxMainPanel.Controls.Add(this.uxFileNameLabel);
			this.uxMainPanel.Controls.Add(this.uxInfoFolderLabel);
			this.uxMainPanel.Controls.Add(this.uxInfoFileLabel);
			this.uxMainPanel.Controls.Add(this.uxPlik_Prompt);
			this.uxMainPanel.Controls.Add(this.uxPlik);
			this.uxMainPanel.Name = "uxMainPanel";
			// 
			// uxIBard24PathLabel
			// 
			this.uxIBard24PathLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxIBard24PathLabel.Appearance.Font")));
			this.uxIBard24PathLabel.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxIBard24PathLabel, "uxIBard24PathLabel");
			this.uxIBard24PathLabel.Name = "uxIBard24PathLabel";
			// 
			// uxFileNameLabel
			// 
			this.uxFileNameLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxFileNameLabel.Appearance.Font")));
			this.uxFileNameLabel.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxFileNameLabel, "uxFileNameLabel");
			this.uxFileNameLabel.Name = "uxFileNameLabel";
			// 
			// uxInfoFolderLabel
			// 
			this.uxInfoFolderLabel.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxInfoFolderLabel, "uxInfoFolderLabel");
			this.uxInfoFolderLabel.Name = "uxInfoFolderLabel";
			// 
			// uxInfoFileLabel
			// 
			this.uxInfoFileLabel.Appearance.Options.UseFont = true;
			resources.ApplyResources(this.uxInfoFileLabel, "uxInfoFileLabel");
			this.uxInfoFileLabel.Name = "uxInfoFileLabel";
			// 
			// uxPlik_Prompt
			// 
			resources.ApplyResources(this.uxPlik_Prompt, "uxPlik_Prompt");
			this.uxPlik_Prompt.Name = "uxPlik_Prompt";
			// 
			// uxPlik
			// 
			resources.ApplyResources(this.uxPlik, "uxPlik");
			this.uxPlik.Name = "uxPlik";
			this.uxPlik.Properties.MaxLength = 214;
			// 
			// IBard24FileNameView
			// 
			this.AcceptButton = this.uxOkButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = uxCancelButton;
			this.Controls.Add(this.uxMainPanel);
			this.Controls.Add(this.uxOkButton);
			this.Controls.Add(this.uxCancelButton);
			this.EnableUserCustomizationByDefault = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("IBard24FileNameView.IconOptions.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "IBard24FileNameView";
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxOkButton, 0);
			this.Controls.SetChildIndex(this.uxMainPanel, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).EndInit();
			this.uxMainPanel.ResumeLayout(false);
			this.uxMainPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxPlik.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        #region IIBard24FileNameView Members

        /// <summary>
        /// Zdarzenie Load - jako wrapper metody OnLoad
        /// </summary>
        event EventHandler IView.Load
        {
            // The explicit IView members forward to the form's own Load, Visible and Close.
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        /// <summary>
        /// Właściwość Visible - jako wrapper wlasciwosci Visible
        /// </summary>
        bool IView.Visible
        {
            get { return this.Visible; }
        }

        /// <summary>
        /// Metoda Close - jako wrapper na wlasciwosc Close
        /// </summary>
        void IView.Close()
        {
            this.Close();
        }

        #endregion
    }
}

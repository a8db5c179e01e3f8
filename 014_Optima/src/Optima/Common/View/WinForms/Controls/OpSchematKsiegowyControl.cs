/*
 * User control for choosing a SchematItem from a drop-down that SchematKsiegowyDataSource fills
 * for a document type and subtype; the chosen item's Nazwa is mirrored in a read-only text box.
 * The type and subtype are set as properties, which the designer also sees as DokumentTyp and
 * DokumentPodTyp. On load they are pushed into a presenter created on first use, and the list is
 * bound after that. A SchematId assigned before binding is kept in a field and selected once the
 * list exists. ReadOnly toggles the drop-down and the label and raises ReadOnlyChanged.
 */
using System;
using System.ComponentModel;
using Optima.Common.View.Common;
using Optima.Common.View.Presenters.Lookups;

namespace Optima.Common.View.WinForms.Controls
{
    [Designer(typeof(OpSchematKsiegowyControlDesigner))]
    [ToolboxItem(true)]
    public class OpSchematKsiegowyControl : OpUserControl, IReadOnlySupport
    {
        #region Fields
        protected SchematKsiegowyDataSource presenter;
        protected SchematKsiegowyDataSource.TypDokumentu schematTyp;
        protected long schematPodTyp;
        /// <summary>
        /// Holds the requested schema id so it can be selected again after Initialize binds the
        /// drop-down's data source.
        /// </summary>
        protected long? schematId;
        protected bool readOnly;
        private static readonly object ReadOnlyChangedEvent = new object();
        private System.ComponentModel.IContainer components = null;
        private OpDropDown uxSchematksiegowyDropDown;
        private OpTextBox uxSchematksiegowyTextBox;
        private OpLabel uxSchematksiegowyLabel;
        #endregion
        public OpSchematKsiegowyControl()
            : base()
        {
                presenter = null;
                schematPodTyp = 0;
                schematId = null;
                readOnly = false;
                AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();

            // Keeps the name text box in step with every selection change of the drop-down.
            uxSchematksiegowyDropDown.SelectedValueChanged += new System.EventHandler(uxSchematksiegowyDropDown_SelectedValueChanged);

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The list is bound only when the control loads, so the type and subtype that the
            // designer or the caller set before that point are the ones used.
            Initialize(SchematTyp, SchematPodTyp);
        }

        public void Initialize(SchematKsiegowyDataSource.TypDokumentu ADokumentTyp, long ADokumentPodTyp)
        {
            // Skipped at design time, so the designer neither creates the presenter nor queries
            // data.
            if (DesignModeCheck.DesignMode == false)
            {
                this.Presenter.Typ = ADokumentTyp;
                this.Presenter.PodTyp = ADokumentPodTyp;
                this.uxSchematksiegowyDropDown.DataSource = this.Presenter.DataSource();
                // Applies again a schema id stored before binding; the presenter now exists, so
                // the SchematId setter turns the id into the drop-down's selection.
                if (this.schematId.HasValue)
                    this.SchematId = this.schematId.Value;
            }
        }

        public SchematKsiegowyDataSource Presenter
        {
            // Created on first access and then reused, so Initialize and SchematId share one
            // instance.
            get { return this.presenter ?? (this.presenter = new SchematKsiegowyDataSource()); }
        }
        #region Controls
        public OpLabel SchematksiegowyLabel
        {
            get
            {
                return this.uxSchematksiegowyLabel;
            }
        }

        public OpDropDown SchematksiegowyDropDown
        {
            get
            {
                return this.uxSchematksiegowyDropDown;
            }
        }

        public OpTextBox SchematksiegowyTextBox
        {
            get
            {
                return this.uxSchematksiegowyTextBox;
            }
        }
        #endregion

        /// <summary>
        /// Typ dokumentu (np e_op_DokumentTraNag)
        /// </summary>
        public SchematKsiegowyDataSource.TypDokumentu SchematTyp
        {
            get { return this.schematTyp; }
            set { this.schematTyp = value; }
        }

        /// <summary>
        /// Podtyp dokumentu (np dla typu "e_op_DokumentVatNag" typ zarej sprzedaży/zakupu {1, 2}" 
        /// </summary>
        public long SchematPodTyp
        {
            get { return this.schematPodTyp; }
            set { this.schematPodTyp = value; }
        }

        /// <summary>
        /// Designer-facing alias of SchematTyp in the KH category; both properties read and write
        /// the same field.
        /// </summary>
        [Description("Typ dokumentu, np e_op_DokumentTraNag")]
        [DefaultValue(SchematKsiegowyDataSource.TypDokumentu.Brak)]
		[Category("KH")]
        public SchematKsiegowyDataSource.TypDokumentu DokumentTyp
        {
            get { return this.SchematTyp; }
            set { this.SchematTyp = value; }
        }

        [Category("KH")]
        [Description("Pod typ dokumentu, np dla typu e_op_DokumentVatNag {1,2} czyli rejestr sprzedaży lub zakupu")]
		[DefaultValue(0)]
        public long DokumentPodTyp
        {
            get { return this.SchematPodTyp; }
            set { this.SchematPodTyp = value; }
        }

        public SchematItem SelectedItem
        {
            // Returns null when nothing is selected or the selection is not a SchematItem.
            get { return this.uxSchematksiegowyDropDown.SelectedItem as SchematItem; }
            set {  }
        }

        public long SchematId
        {
            get
            {
                // Reflects only the drop-down, not an id still waiting in schematId; 0 means no
                // selection.
                var selectedSchemat = this.uxSchematksiegowyDropDown.SelectedItem as SchematItem;
                if (selectedSchemat != null)
                {
                    return selectedSchemat.ID;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.schematId = value;
                // Reads the field rather than Presenter, so before the list is bound the value is
                // only stored; Initialize applies it later.
                if (this.presenter != null)
                {
                    this.uxSchematksiegowyDropDown.SelectedItem = this.presenter.SchematItemFromId(value);
                }
            }
        }
        public string DziennikSymbol
        {
            get
            {
                var selectedSchemat = this.uxSchematksiegowyDropDown.SelectedItem as SchematItem;
                if (selectedSchemat != null)
                {
                    return selectedSchemat.Dziennik;
                }
                else
                {
                    // Returns an empty string, not null, when nothing is selected.
                    return "";
                }
            }
        }
        private void uxSchematksiegowyDropDown_SelectedValueChanged(object sender, EventArgs e)
        {
            SchematItem item = this.uxSchematksiegowyDropDown.SelectedItem as SchematItem;
            this.uxSchematksiegowyTextBox.Text = item != null ? item.Nazwa : string.Empty;
        }

        #region IReadOnlySupport Members
        [Description("Tryb tylko do odczytu został zmieniony.")]
        [Category("Behavior")]
        public event EventHandler ReadOnlyChanged
        {
            // Handlers are kept in the component's shared Events list, keyed by a static object.
            add { base.Events.AddHandler(ReadOnlyChangedEvent, value); }
            remove { base.Events.RemoveHandler(ReadOnlyChangedEvent, value); }
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            var handler = base.Events[ReadOnlyChangedEvent] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu.")]
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
                // Acts only on a real change, so assigning the same value raises no event.
                if (this.readOnly != value)
                {
                    this.uxSchematksiegowyDropDown.ReadOnly = value;
                    this.SchematksiegowyLabel.Enabled = !value;
                    // The text box stays read-only in both modes because it only mirrors the
                    // selected item's Nazwa.
                    this.uxSchematksiegowyTextBox.ReadOnly = true;

                    this.readOnly = value;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Creates the three child controls and applies their layout from resources. The work sits
        /// inside BeginInit/EndInit and SuspendLayout/ResumeLayout so that layout is computed once
        /// at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpSchematKsiegowyControl));
            this.uxSchematksiegowyDropDown = new OpDropDown();
            this.uxSchematksiegowyTextBox = new OpTextBox();
            this.uxSchematksiegowyLabel = new OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSchematksiegowyDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSchematksiegowyTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSchematksiegowyDropDown
            // 
            resources.ApplyResources(this.uxSchematksiegowyDropDown, "uxSchematksiegowyDropDown");
            this.uxSchematksiegowyDropDown.Name = "uxSchematksiegowyDropDown";
            this.uxSchematksiegowyDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSchematksiegowyDropDown.Properties.Buttons"))))});
            // 
            // uxSchematksiegowyTextBox
            // 
            resources.ApplyResources(this.uxSchematksiegowyTextBox, "uxSchematksiegowyTextBox");
            this.uxSchematksiegowyTextBox.Name = "uxSchematksiegowyTextBox";
            this.uxSchematksiegowyTextBox.Properties.ReadOnly = true;
            // 
            // uxSchematksiegowyLabel
            // 
            resources.ApplyResources(this.uxSchematksiegowyLabel, "uxSchematksiegowyLabel");
            this.uxSchematksiegowyLabel.Name = "uxSchematksiegowyLabel";
            // 
            // OpSchematKsiegowyControl
            // 
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxSchematksiegowyLabel);
            this.Controls.Add(this.uxSchematksiegowyTextBox);
            this.Controls.Add(this.uxSchematksiegowyDropDown);
            this.Name = "OpSchematKsiegowyControl";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSchematksiegowyDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSchematksiegowyTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

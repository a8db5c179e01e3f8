/*
 * Combines a country-code drop-down and a number text box into one NIP entry control. One binding
 * source binds the two editors to the NIPKraj and NipE members of the CDNHeal.INumerNIP object
 * assigned through Nip. After load, a change in either editor forces validation of the other; this
 * cross-validation is skipped while RefreshNip reloads the object. COM exceptions raised while
 * writing a binding become error messages, looked up through the context taken from
 * ContainerControl. Country codes the user picks are collected for the MRU mechanism, and codes
 * passed to SetMruItems are sorted to the top of the drop-down list.
 */
namespace Optima.Common.View.WinForms.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Optima.Common.View.Common;
    using Optima.Common.View.MRU;
    using Optima.Common.View.WinForms.Common;
    using Optima.Common.View.WinForms.Components;
    using Optima.Common.View.WinForms.Controls.GridViews;
    using Optima.Common.View.WinForms.Controls.Infrastructure;
    using Optima.Common.View.WinForms.Controls.Inner;
    using Optima.Common.View.WinForms.Design.Designers;
    using Optima.ResourceService.OpConst;

    /// <summary>
    /// Kontrolka służąca do wprowadzania numeru NIP.
    /// </summary>
    [Designer(typeof(OpNipControlDesigner))]
    [ToolboxItem(true)]
    public class OpNipControl : OpUserControl, IReadOnlySupport, INipControl, IMruControl
    {
        /// <summary>
        /// Used both as the editor's DefaultMaxLength and as the DefaultValue attribute of
        /// NipMaxLength, so the designer treats 13 as the unchanged value.
        /// </summary>
        private const int DefaultNipMaxLength = 13;

        /// <summary>
        /// Identity keys for the handlers stored in the component's Events list, so each event
        /// costs no field until a handler is attached.
        /// </summary>
        private static readonly object NipNumberChangedPrivateKey = new object();
        private static readonly object ReadOnlyChangedPrivateKey = new object();

        /// <summary>
        /// Country codes the user has chosen in this control, in the order chosen; GetMruItems
        /// returns this live list, and repeated choices are added again.
        /// </summary>
        private readonly IList<string> mruList = new List<string>();
        private ViewContext viewContext = null;
        /// <summary>
        /// Only replaced by a non-null value through the Nip setter, so after the first assignment
        /// it stays non-null.
        /// </summary>
        private CDNHeal.INumerNIP nip = null;
        /// <summary>
        /// The last message text produced by SetError; both editors share it, and ClearError
        /// removes this text from the country drop-down.
        /// </summary>
        private string errorMessage = null;
        /// <summary>
        /// Nesting counter for RefreshNip; while it is above zero, the AfterEditValueChanged
        /// handlers skip their cross-validation.
        /// </summary>
        private int inOperationState = 0;
        private bool readOnly;

        private IContainer components = null;
        private OpInnerFlowLayoutPanel flowLayoutPanel;
        private OpInnerTextBox numerNIPTextBox;
        private OpInnerLabel label;
        private OpBindingSource numerNipBindingSource;
        private OpValidationProvider validationProvider;
        private OpInnerDropDownGrid kodKrajuDropDown;
        private OpGridLookupListView kodKrajuGridView;
        private OpGridColumn kodKrajuColumnSkrot;
        private OpGridColumn kodKrajuColumnNazwa;

        /// <summary>
        /// Tworzy nową instancję kontrolki.
        /// </summary>
        public OpNipControl()
        {
            // The MaxLength default must be set on the editor's properties after
            // InitializeComponent has created the text box.
            this.InitializeComponent();
            this.AutoSize = true;
            this.Label.DefaultText = ViewResources.OpNipResources.Label;
            this.numerNIPTextBox.Properties.DefaultMaxLength = DefaultNipMaxLength;
            this.NipMaxLength = DefaultNipMaxLength;
        }

        /// <inheritdoc/>
        protected override Padding DefaultMargin => OptimaLayout.EmptyMargin;

        /// <summary>
        /// Zdarzenie o zmianie wartości numeru NIP.
        /// </summary>
        public event EventHandler NipNumberChanged
        {
            add => Events.AddHandler(NipNumberChangedPrivateKey, value);
            remove => Events.RemoveHandler(NipNumberChangedPrivateKey, value);
        }

        /// <summary>
        /// Zdarzenie o zmianie zawartości kraju.
        /// </summary>
        public event EventHandler CountryCodeChanged
        {
            // Handlers are attached directly to the drop-down, so the sender they receive is the
            // drop-down, not this control.
            add => this.kodKrajuDropDown.EditValueChanged += value;
            remove => this.kodKrajuDropDown.EditValueChanged -= value;
        }

        /// <summary>
        /// Obiekt przechowujący biznesowe dane numeru NIP.
        /// </summary>
        [Browsable(false)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNHeal.INumerNIP Nip
        {
            get => this.nip;

            set
            {
                // A null value is ignored, so the previous object and its binding stay in place.
                if (value != null)
                {
                    // A new object becomes the binding source's data source, which rebinds both
                    // editors. Assigning the same instance again only reloads the editors through
                    // RefreshNip.
                    if (!ReferenceEquals(nip, value))
                    {
                        this.nip = value;
                        this.numerNipBindingSource.DataSource = value;
                    }
                    else
                    {
                        RefreshNip();
                    }
                }
            }
        }

        /// <summary>
        /// Etykieta zawierająca tekst "NIP"
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public OpInnerLabel Label => this.label;

        /// <summary>
        /// Lista z kodami krajów.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerDropDownGrid KodDropDown => this.kodKrajuDropDown;

        /// <summary>
        /// Edytor wprowadzania liczbowej części numeru NIP.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerTextBox NumerEditor => this.numerNIPTextBox;

        /// <summary>
        /// Maksymalna długość numeru NIP.
        /// </summary>
        [Category("NIP")]
        [Description("Maksymalna długość numeru NIP")]
        [DefaultValue(DefaultNipMaxLength)]
        public int NipMaxLength
        {
            // Reads and writes the text box's MaxLength directly; the control keeps no copy of its
            // own.
            get => this.numerNIPTextBox.Properties.MaxLength;
            set => this.numerNIPTextBox.Properties.MaxLength = value;
        }

        private bool IsInState => inOperationState > 0;

        /// <summary>
        /// Pobiera lub ustawia wartość sugerująca, czy edytowany control jest dostosowywany
        /// do rozmiaru informacji zawartej w tłach control'a.
        /// </summary>
        /// <returns>
        /// Wartość <c>true</c>, jeżeli control jest dostosowywany do rozmiaru swojej informacji; w przeciwnym wypadku <c>false</c>.
        /// Zmiana tej wartości powoduje wyzwolenie zdarzenia
        ///                 <see cref="E:System.Windows.Forms.Control.AutoSizeChanged"></see>
        /// </returns>
        [DefaultValue(true)]
        public override bool AutoSize
        {
            get => base.AutoSize;
            set => base.AutoSize = value;
        }

        /// <summary>
        /// Pobiera lub ustawia kontener control'i wyświetlających komunikaty o błędach.
        /// </summary>
        /// <value>The message container control.</value>
        public override ContainerControl ContainerControl
        {
            get => base.ContainerControl;

            set
            {
                base.ContainerControl = value;
                // viewContext is needed by SetError to turn COM error codes into message text, so
                // binding errors can only be reported after a container that is IContextable has
                // been assigned.
                if (value is IContextable)
                {
                    viewContext = (value as IContextable).Context;
                }

                // The binding source gets the same container, replacing the control itself, which
                // InitializeComponent set.
                this.numerNipBindingSource.ContainerControl = value;
            }
        }

        /// <summary>
        /// Podnosi zdarzenie Load.
        /// </summary>
        /// <param name="e">Dane zdarzenia.</param>
        /// <remarks>
        /// Użycie metody OnLoad umożliwa klasom pochodnym
        /// obsługę zdarzenia Load bez konieczności jawnego wiązania się z delegatem. Metoda OnLoad definiuje proces obsługi zdarzenia dla zdarzenia Load. Zawsze powinna zostać wywołana metoda OnLoad w klasie bazowej, tak
        /// aby rejestrowani obsługujący zdarzenie delegaci zostali poinformowani o tym zdarzeniu.
        /// <para/>
        /// Klasy pochodne
        /// mogą obsługiwać nawet miejsce wystąpienia zdarzenia, nie wywołując metody OnLoad klasy bazowej. W celu przechwycenia zdarzenia Load należy przesłonić metodę OnLoad.
        /// </remarks>
        protected override void OnLoad(EventArgs e)
        {
            // The country list is loaded here rather than in the constructor, so the drop-down is
            // only filled once the control actually loads.
            CountryList countryList = new CountryList();
            this.kodKrajuDropDown.DataSource = countryList.Countries;

            base.OnLoad(e);

            // Handlers are attached after base.OnLoad, so loading does not trigger
            // cross-validation.
            this.kodKrajuDropDown.AfterEditValueChanged += this.KodKrajuDropDown_AfterEditValueChanged;
            this.numerNIPTextBox.AfterEditValueChanged += this.NipE_AfterEditValueChanged;

            // Index 0 is the Text binding added in InitializeComponent: NipE for the text box and
            // NIPKraj for the drop-down. Each editor has exactly that one binding.
            Binding nipEBinding = this.numerNIPTextBox.DataBindings[0];
            nipEBinding.BindingComplete += this.NipE_ControlBindingComplete;
            Binding countryBinding = this.kodKrajuDropDown.DataBindings[0];
            countryBinding.BindingComplete += this.XKrajKod_ControlBindingComplete;
        }

        private void NipE_ControlBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            // Only writes from the editor into the INumerNIP object are handled; reads from the
            // source are ignored.
            if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate)
            {
                if (e.BindingCompleteState == BindingCompleteState.Exception)
                {
                    // Exceptions other than COMException leave the editor without an error
                    // message.
                    if (e.Exception is System.Runtime.InteropServices.COMException)
                    {
                        this.SetError(this.numerNIPTextBox, ((System.Runtime.InteropServices.COMException)e.Exception).ErrorCode);
                    }
                }
                else if (e.BindingCompleteState == BindingCompleteState.Success)
                {
                    // After the number is accepted, the country binding is written as well, so the
                    // object receives the drop-down's current value too.
                    this.numerNIPTextBox.ErrorText = string.Empty;
                    this.kodKrajuDropDown.WriteDataBindingValue();
                }
            }
        }

        private void XKrajKod_ControlBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate)
            {
                if (e.BindingCompleteState == BindingCompleteState.Exception)
                {
                    if (e.Exception is System.Runtime.InteropServices.COMException)
                    {
                        this.SetError(this.kodKrajuDropDown, ((System.Runtime.InteropServices.COMException)e.Exception).ErrorCode);
                    }
                }
                else if (e.BindingCompleteState == BindingCompleteState.Success)
                {
                    // Removes the last stored message from the drop-down. The error text of the
                    // number editor is cleared separately, by emptying ErrorText.
                    this.ClearError(this.kodKrajuDropDown);
                }
            }
        }

        private void ClearError(IErrorControl control)
        {
            // Nothing is removed if SetError has not produced a message yet.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                control.RemoveErrorMessage(errorMessage);
            }
        }

        private void SetError(IErrorControl control, int errorCode)
        {
            // errorMessage is overwritten on every error, so ClearError can remove only the most
            // recent one.
            errorMessage = this.viewContext.MessageManager.GetMessage(errorCode).MessageText;
            control.SetErrorMessage(errorMessage);
        }

        private void KodKrajuDropDown_AfterEditValueChanged(object sender, EventArgs e)
        {
            // While RefreshNip resets the current item, both editors change together, so
            // validating one against the other at that point is skipped.
            if (this.IsInState)
            {
                return;
            }

            // A new country can change whether the number is valid, so the number editor is
            // validated again.
            this.numerNIPTextBox.ForceValidate();
        }

        private void NipE_AfterEditValueChanged(object sender, EventArgs e)
        {
            if (this.IsInState)
            {
                return;
            }

            // A new number can change whether the country code is valid, so the drop-down is
            // validated again.
            this.kodKrajuDropDown.ForceValidate();
        }

        private void RaiseNipNumberChanged()
        {
            ((EventHandler)this.Events[NipNumberChangedPrivateKey])?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Odświeża numer NIP.
        /// </summary>
        public void RefreshNip()
        {
            // The counter is raised around ResetCurrentItem so the edit-value handlers fired by
            // the reload return early.
            inOperationState++;
            try
            {
                this.numerNipBindingSource.ResetCurrentItem();
            }
            finally
            {
                inOperationState--;
            }

            // Checking the counter again means a nested call leaves the final validation of both
            // editors to the outermost call.
            if (!IsInState)
            {
                this.kodKrajuDropDown.ForceValidate();
                this.numerNIPTextBox.ForceValidate();
            }
        }

        private void KrajKod_Validated(object sender, EventArgs e)
        {
            // Only user edits count: a value loaded through binding or set during forced
            // validation is not recorded as recently used.
            if (this.kodKrajuDropDown.IsModified)
            {
                if (!this.kodKrajuDropDown.IsForceValidating)
                {
                    string nowaZawartosc = this.kodKrajuDropDown.Text;
                    if (!string.IsNullOrEmpty(nowaZawartosc))
                    {
                        // Duplicates are kept: choosing "DE" twice adds "DE" twice.
                        this.mruList.Add(nowaZawartosc);
                    }
                }
            }
        }

        private void XKrajKod_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            // If either row is not an OpConstKraj, the event stays unhandled and the grid's
            // default comparison is used.
            OpConstKraj p = e.RowObject1 as OpConstKraj;
            if (p == null)
            {
                return;
            }

            OpConstKraj u = e.RowObject2 as OpConstKraj;
            if (u == null)
            {
                return;
            }

            string s1 = this.GetSortKeyFor(p);
            string s2 = this.GetSortKeyFor(u);
            // The keys begin with the MRU position, so recently used codes come first. Within the
            // same position, rows compare by Rodzaj and then by Skrot, ignoring case.
            e.Result = string.Compare(s1, s2, StringComparison.InvariantCultureIgnoreCase);
            e.Handled = true;
        }

        /// <summary>
        /// Tworzy klucz sortowania dla podanej instancji kraju.
        /// </summary>
        /// <param name="kraj">Kraj.</param>
        /// <returns>Klucz sortowania.</returns>
        private string GetSortKeyFor(IOpConstKraj kraj)
        {
            // A row with no code gets the key "0". This sorts before every other key, because "0"
            // is a prefix of "0_…" and digits sort below any later position.
            if (string.IsNullOrEmpty(kraj.Skrot))
            {
                return "0";
            }

            // With mruListItems = ["DE","FR"], a country "FR" gets index 1 and the key
            // "1_{Rodzaj}_FR", and an unlisted code gets index 2. SetMruItems keeps at most five
            // items, so the index is one digit and string order matches numeric order.
            int topIndex = Array.IndexOf(this.mruListItems, kraj.Skrot);
            if (topIndex < 0)
            {
                topIndex = this.mruListItems.Length;
            }

            return $"{topIndex}_{kraj.Rodzaj}_{kraj.Skrot}";
        }

        private void KodKrajuGridView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // Only row handles from 1 through the number of MRU items are made bold; handle 0 and
            // negative handles are left unchanged.
            if (e.RowHandle <= 0)
            {
                return;
            }

            if (e.RowHandle > this.mruListItems.Length)
            {
                return;
            }

            // Pogrubia ostatnio używane pozycje.
            e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// Set only by SetMruItems and read by the sort and styling handlers of the drop-down grid.
        /// </summary>
        private string[] mruListItems;

        /// <inheritdoc/>
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            add => this.Events.AddHandler(ReadOnlyChangedPrivateKey, value);
            remove => this.Events.RemoveHandler(ReadOnlyChangedPrivateKey, value);
        }

        /// <inheritdoc/>
        /// <param name="e">Parametry zdarzenia.</param>
        protected void OnReadOnlyChanged(EventArgs e)
        {
            // Handlers are read from the Events list under the same key that the ReadOnlyChanged
            // accessors use.
            if (this.Events[ReadOnlyChangedPrivateKey] is EventHandler rch)
            {
                rch(this, e);
            }
        }

        /// <inheritdoc/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            get => this.readOnly;

            set
            {
                // Assigning the current value again changes nothing and raises no ReadOnlyChanged.
                if (ReadOnly != value)
                {
                    this.readOnly = value;
                    // A read-only control drops out of the tab order; setting it editable again
                    // restores TabStop.
                    this.TabStop = !value; // taka sensowna zależność
                    // Both inner editors follow the control's state, so neither can be edited on
                    // its own while it is read-only.
                    this.kodKrajuDropDown.ReadOnly = value;
                    this.numerNIPTextBox.ReadOnly = value;
                    this.OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Zwraca wartość, wskazująca czy kontrolka używa leniwego skalowania
        /// wszystkich nowo wstawianych kontrolek (metoda <see cref="OpUserControl.ScaleItem(Control)"/>).
        /// </summary>
        protected override bool LazyScale => true;

        /// <summary>
        /// Explicit interface members expose both editors as IEditValueControl without adding more
        /// public members.
        /// </summary>
        IEditValueControl INipControl.CountryCodeControl => this.KodDropDown;

        IEditValueControl INipControl.NipValueControl => this.NumerEditor;

        /// <summary>
        /// Kontekst listy ostatnio używanych wartości.
        /// </summary>
        public MruContext MruContext => MruContext.CountryCode;

        /// <summary>
        /// Ustawia ostatnio używane kody krajów (maksymalnie pięć).
        /// </summary>
        /// <param name="items">Ostatnio używane wartości.</param>
        public void SetMruItems(IEnumerable<string> items)
        {
            // Keeps only the first five codes, in the order given, as an array for the sort and
            // style handlers.
            this.mruListItems = items.Take(5).ToArray();
        }

        /// <summary>
        /// Zwraca kody krajów wybrane w kontrolce.
        /// </summary>
        /// <returns>Wybrane wartości.</returns>
        public IEnumerable<string> GetMruItems()
        {
            return this.mruList;
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // The container owns the binding source and validation provider created in
            // InitializeComponent.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls. The drop-down's Text is bound to NIPKraj and the text box's
        /// Text to NipE, with DataSource set only to the interface type until Nip supplies an
        /// object. The grid's sort and row-style handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpNipControl));
            this.flowLayoutPanel = new OpInnerFlowLayoutPanel();
            this.label = new OpInnerLabel();
            this.kodKrajuDropDown = new OpInnerDropDownGrid();
            this.numerNipBindingSource = new OpBindingSource(this.components);
            this.kodKrajuGridView = new OpGridLookupListView();
            this.kodKrajuColumnSkrot = new OpGridColumn();
            this.kodKrajuColumnNazwa = new OpGridColumn();
            this.numerNIPTextBox = new OpInnerTextBox();
            this.validationProvider = new OpValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)this.uxStatusMessageProvider).BeginInit();
            this.flowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.kodKrajuDropDown.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numerNipBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.kodKrajuGridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numerNIPTextBox.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.validationProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.kodKrajuDropDown, resources.GetString("uxKodKraju.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.numerNIPTextBox, resources.GetString("uxNumerNIP.StatusMessage"));
            // 
            // uxFlowLayoutPanel
            // 
            resources.ApplyResources(this.flowLayoutPanel, "uxFlowLayoutPanel");
            this.flowLayoutPanel.Controls.Add(this.label);
            this.flowLayoutPanel.Controls.Add(this.kodKrajuDropDown);
            this.flowLayoutPanel.Controls.Add(this.numerNIPTextBox);
            this.flowLayoutPanel.Name = "uxFlowLayoutPanel";
            // 
            // uxNIPLabel
            // 
            resources.ApplyResources(this.label, "uxNIPLabel");
            this.label.Name = "uxNIPLabel";
            // 
            // uxKodKraju
            // 
            this.kodKrajuDropDown.DataBindings.Add(new Binding("Text", this.numerNipBindingSource, "NIPKraj", true));
            resources.ApplyResources(this.kodKrajuDropDown, "uxKodKraju");
            this.kodKrajuDropDown.Name = "uxKodKraju";
            this.kodKrajuDropDown.Properties.DisplayMember = "Skrot";
            this.kodKrajuDropDown.Properties.PopupView = this.kodKrajuGridView;
            this.kodKrajuDropDown.Properties.ValueMember = "Skrot";
            this.kodKrajuDropDown.Properties.View = this.kodKrajuGridView;
            this.kodKrajuDropDown.Validated += new EventHandler(this.KrajKod_Validated);
            // 
            // numerNipBindingSource
            // 
            this.numerNipBindingSource.ContainerControl = this;
            this.numerNipBindingSource.DataSource = typeof(CDNHeal.INumerNIP);
            // 
            // uxKodKrajuGridView
            // 
            this.kodKrajuGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
            {
                this.kodKrajuColumnSkrot,
                this.kodKrajuColumnNazwa,
            });
            this.kodKrajuGridView.Name = "uxKodKrajuGridView";
            this.kodKrajuGridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.kodKrajuGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.KodKrajuGridView_RowCellStyle);
            this.kodKrajuGridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.XKrajKod_CustomColumnSort);
            // 
            // uxKodKrajuColumnSkrot
            // 
            resources.ApplyResources(this.kodKrajuColumnSkrot, "uxKodKrajuColumnSkrot");
            this.kodKrajuColumnSkrot.FieldName = "Skrot";
            this.kodKrajuColumnSkrot.Name = "uxKodKrajuColumnSkrot";
            this.kodKrajuColumnSkrot.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // uxKodKrajuColumnNazwa
            // 
            resources.ApplyResources(this.kodKrajuColumnNazwa, "uxKodKrajuColumnNazwa");
            this.kodKrajuColumnNazwa.FieldName = "NazwaPL";
            this.kodKrajuColumnNazwa.Name = "uxKodKrajuColumnNazwa";
            // 
            // uxNumerNIP
            // 
            this.numerNIPTextBox.DataBindings.Add(new Binding("Text", this.numerNipBindingSource, "NipE", true));
            resources.ApplyResources(this.numerNIPTextBox, "uxNumerNIP");
            this.numerNIPTextBox.Name = "uxNumerNIP";
            this.numerNIPTextBox.Properties.ValidateOnEnterKey = true;
            // 
            // OpNipControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "OpNipControl";
            ((System.ComponentModel.ISupportInitialize)this.uxStatusMessageProvider).EndInit();
            this.flowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.kodKrajuDropDown.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numerNipBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.kodKrajuGridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numerNIPTextBox.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.validationProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * A WinForms user control that edits a currency together with its exchange rate, using a currency
 * dropdown, a rate-type dropdown, numerator and denominator spin editors, an equation label and a
 * quote date. It works in two modes. When an IGrupaWaluty is attached through CurrencyGroup, each
 * editor change is written into that group, and the editors are then reloaded from it with
 * blockSetGroupFields set so the reload does not write back. Without a group, the editors follow
 * their own data bindings, and BindingComplete handlers re-read or fetch rates after each write to
 * the data source. Changing the currency or rate type decides which rate editors are shown, and a
 * rates-out-of-range COMException from a binding is held and shown one timer tick later.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CDNBase;
using CDNHeal;
using DevExpress.XtraEditors.Controls;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Messages;
using Optima.Common.View.MRU;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Design.Controls;
using Optima.Common.View.WinForms.Design.Designers;
using OptimaRes = Optima.Common.View.WinForms.Properties.Resources;

using OpCurrencyBaseDesigner = Priteno.Common.View.WinForms.Design.Designers.OpCurrencyBaseDesigner;
using OpDateEditUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpDateEditUnreparentable;
using OpDropDownCurrency = Priteno.Common.View.WinForms.Controls.OpDropDownCurrency;
using OpDropDownCurrencyUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpDropDownCurrencyUnreparentable;
using OpDropDownExchangeType = Priteno.Common.View.WinForms.Controls.OpDropDownExchangeType;
using OpDropDownExchangeTypeUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpDropDownExchangeTypeUnreparentable;
using OpLabelUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpLabelUnreparentable;
using OpSpinUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable;
namespace Optima.Common.View.WinForms.Controls
{
  /// <summary>
  /// Kontrolka dla pola waluty. Reprezentuje je: dropdown dla waluty,
  /// typu kursu, kursu licznika, kursu mianownika, labela z wzorem przeliczenia,
  /// daty ostatniego notowania.
  /// </summary>
  [ToolboxItem(true)]
  [Designer(typeof(OpCurrencyBaseDesigner))]
  public class OpCurrencyBase : OpUserControl, ISessionView, IEditValueControl, IEditValueView, Optima.Common.INamedValue, IReadOnlySupport, IMruControl
  {
    #region fields
    /// <summary>
    /// Assigned only through the Session property, which the initializer passed to Init is expected
    /// to fill through the ISessionView overload.
    /// </summary>
    private IAdoSession session;
    /// <summary>
    /// Cached by the Context getter once a hosting form provides one.
    /// </summary>
    private ViewContext context;
    /// <summary>
    /// The attached group. While it is non-null, editor changes are pushed into it and the editors
    /// are reloaded from it by ReadCurrencyGroupFields.
    /// </summary>
    private IGrupaWaluty grupaWaluty;
    /// <summary>
    /// Mówi, czy ma nie być odczytywany kurs z systemu dla waluty systemowej.
    /// </summary>
    private bool niePobierajNotWalSys;
    /// <summary>
    /// Wyłącza zapis zmian do grupy waluty.
    /// </summary>
    bool blockSetGroupFields = false;
    /// <summary>
    /// Widoczność kontrolek daty kursu.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    bool dataKurVisible = false;
    /// <summary>
    /// Czy kurs pochodzi z bindowania.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    bool exchangeRateFromBinding = false;
    /// <summary>
    /// One-shot flag. The first UpdateNumeratorText call that has a currency also runs
    /// UpdateControlsVisibility, so the rate editors' read-only state is set even if the rate type
    /// never raises its own change event.
    /// </summary>
    bool androidOperation = false;
    /// <summary>
    /// Tryb tylko do odczytu.
    /// </summary>
    bool readOnly;
    /// <summary>
    /// Możliwość użycia kursu spoza zakresów.
    /// </summary>
    bool AllowInvalidRate = false;
    /// <summary>
    /// Used only to defer the out-of-range rate message out of the BindingComplete handler. Its one
    /// millisecond interval makes it fire on the next timer message.
    /// </summary>
    private readonly System.Windows.Forms.Timer exchangeTimer;
    /// <summary>
    /// The exception waiting to be shown on the next timer tick. Only the last one stored before
    /// the tick is shown.
    /// </summary>
    private COMException pendingException;
    #endregion

    #region static fields
    /// <summary>
    /// Key into the Component.Events list for ReadOnlyChanged handlers.
    /// </summary>
    static readonly object EventReadOnlyChanged = new object();
    #endregion

    #region initialize
    /// <summary>
    /// Inicjalizuje OpCurrencyBase
    /// </summary>
    public OpCurrencyBase()
    {
      // The designer-created child editors must exist before the status messages and event
      // handlers below are attached to them.
      InitializeComponent();
      blockSetGroupFields = false;
      androidOperation = false;
      AllowInvalidRate = false;
      // The timer is started by BindingComplete and stopped in its own Tick handler, so each start
      // shows at most one message.
      exchangeTimer = new System.Windows.Forms.Timer { Interval = 1 };
      pendingException = null;
      exchangeTimer.Tick += ExchangeTimer_Tick;
      uxStatusMessageProvider.SetStatusMessage(uxCurrency, OptimaRes.OpCurrency_Symbol);
      uxStatusMessageProvider.SetStatusMessage(uxExchangeType, OptimaRes.OpCurrency_Type);
      uxStatusMessageProvider.SetStatusMessage(uxDenominator, OptimaRes.OpCurrency_Denominator);
      uxStatusMessageProvider.SetStatusMessage(uxNumerator, OptimaRes.OpCurrency_Numerator);
      // These go through the properties, which only store the flags. Nothing is shown or hidden
      // here.
      DataKurVisible = true;
      ExchangeRateFromBinding = true;
      uxCurrency.CurrencyChanged += new System.EventHandler(uxCurrency_CurrencyChanged);
      uxExchangeType.ExchangeTypeChanged += new System.EventHandler(uxExchangeType_ExchangeTypeChanged);
      // The numerator also has HandleSpinOnInvalidRate on EditValueChanged, attached in
      // InitializeComponent. Both the range handling and the group update run on each numerator
      // change.
      uxDenominator.EditValueChanged += new System.EventHandler(uxDenominator_EditValueChanged);
      uxNumerator.EditValueChanged += new System.EventHandler(uxNumerator_EditValueChanged);
      uxExchangeDate.EditValueChanged += new System.EventHandler(uxExchangeDate_EditValueChanged);
      // The currency dropdown's binding collection gets both handlers. A binding to the "Waluta"
      // field therefore gets the out-of-range exception handler, and every binding on the
      // currency, date or rate type gets the rate refresh handler.
      uxCurrency.DataBindings.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(DataBindings_CollectionChanged);
      uxExchangeDate.DataBindings.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(DataBindings_NoCurrencyCollectionChanged);
      uxExchangeType.DataBindings.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(DataBindings_NoCurrencyCollectionChanged);
      uxCurrency.DataBindings.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(DataBindings_NoCurrencyCollectionChanged);
    }
    #endregion

    #region implementation
    /// <summary>
    /// Default Margins
    /// </summary>
    protected override Padding DefaultMargin
    {
      get
      {
        // Shared margin for editors, so this composite control lines up with single editors in
        // layouts.
        return OptimaLayout.DefaultEditorMargin;
      }
    }

    /// <summary>
    /// The scripting context for this form.
    /// </summary>
    protected ViewContext Context
    {
      get
      {
        // Looked up lazily because the form is known only after the control is parented. The value
        // stays null, and the lookup is retried, while no hosting form implements IContextable.
        if (context == null)
        {
          IContextable parent = this.FindForm() as IContextable;
          if (parent != null)
            context = parent.Context;

        }
        return context;
      }
    }

    /// <summary>
    /// Grupa waluty.
    /// </summary>
    /// <value>IGrupaWaluty</value>
    [Browsable(false)]
    [Category("Currency")]
    [Description("Grupa waluty zawierająca walutę, typ kursu waluty, kurs licznika i mianownika")]
    [Bindable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IGrupaWaluty CurrencyGroup
    {
      get { return grupaWaluty; }
      set
      {
        // This is reference comparison, so assigning the same group again does not reload the
        // editors. Assigning null skips the reload, because ReadCurrencyGroupFields returns at
        // once, and the editors keep their current values.
        if (grupaWaluty != value)
        {
          grupaWaluty = value;
          ReadCurrencyGroupFields();
        }
      }
    }

    ///<summary>
    ///Czy w dropie mają być waluty nieaktywne
    ///</summary>
    [Category("Currency")]
    [Description("Czy w dropie mają być waluty nieaktywne")]
    [DefaultValue(false)]
    [Browsable(true)]
    public bool ShowInactiveCurrencies
    {
      // Forwarded straight to the currency dropdown, which builds the list.
      get { return uxCurrency.ShowInactiveCurrencies; }
      set { uxCurrency.ShowInactiveCurrencies = value; }
    }
    #endregion

    #region Implementation Of ISessionView
    /// <summary>
    /// Implementacja metody <see cref="ISessionView.Init"/>.
    /// </summary>
    /// <param name="initializer">Obiekt inicjalizujący.</param>
    public override void Init(Optima.Common.View.Presenters.IInitializer initializer)
    {
      // The cast selects the ISessionView overload of the initializer's Init, instead of one for
      // the base control type.
      initializer.Init((ISessionView)this);
    }

    /// <summary>
    /// Implementacja właściwości <see cref="ISessionView.Session"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IAdoSession Session
    {
      get { return this.session; }
      set { this.session = value; }
    }
    #endregion
    #region IMruControl Members
    /// <summary>
    /// In MRU context the control has MostUrgentlyUsed items
    /// </summary>
    public MruContext MruContext
    {
      // This control always stores its most-recently-used items under the currency context.
      get { return MruContext.Currency; }
    }

    /// <summary>
    /// Sets the collection of MRU items.
    /// </summary>
    /// <param name="items">The items.</param>
    public void SetMruItems(IEnumerable<string> items)
    {
      // MRU items are kept only by the currency dropdown.
      uxCurrency.SetMruItems(items);
    }

    /// <summary>
    /// Returns collection of MRU items.
    /// </summary>
    /// <returns>Collection of items to store.</returns>
    public IEnumerable<string> GetMruItems()
    {
      return uxCurrency.GetMruItems();
    }
    #endregion


    #region Przykowane Kontrolki

    /// <summary>
    /// Implementacja właściwości <see cref="OpCurrency.LabelCurrency"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OpLabel LabelCurrency
    {
      get { return this.uxCurrencyLabel; }
    }

    /// <summary>
    /// Implementacja właściwości <see cref="OpCurrency.DropDownCurrency"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OpDropDownCurrency DropDownCurrency
    {
      get
      {
        return this.uxCurrency;
      }
    }

    /// <summary>
    /// Implementacja właściwości <see cref="OpCurrency.DropDownExchangeType"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OpDropDownExchangeType DropDownExchangeType
    {
      get
      {
        return this.uxExchangeType;
      }
    }

    /// <summary>
    /// Implementacja właściwości <see cref="OpCurrency.SpinDenominator"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OpSpin SpinDenominator
    {
      get
      {
        return this.uxDenominator;
      }
    }

    /// <summary>
    /// Implementacja właściwości <see cref="OpCurrency.LabelEquation"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OpLabel LabelEquation
    {
      get
      {
        return this.uxEquation;
      }
    }

    /// <summary>
    /// Implementacja właściwości <see cref="OpCurrency.SpinNumerator"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OpSpin SpinNumerator
    {
      get
      {
        return this.uxNumerator;
      }
    }

    /// <summary>
    /// Implementacja właściwości <see cref="OpCurrency.LabelDateNotation"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OpLabel LabelDateExchange
    {
      get
      {
        return this.uxDateLabel;
      }
    }

    /// <summary>
    /// Implementacja właściwości <see cref="OpCurrency.DateNotation"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OpDateEdit DateExchange
    {
      get
      {
        return this.uxExchangeDate;
      }
    }

    /// <summary>
    /// Widoczność informacji o kursie.
    /// </summary>
    [DefaultValue(true)]
    [Category("Behavior")]
    [Browsable(true)]
    public bool DataKurVisible
    {
      // Only stored. It takes effect on the next RepVisibility or UpdateControlsVisibility call,
      // for example through UpdateCtrls.
      get { return dataKurVisible; }
      set { dataKurVisible = value; }
    }

    /// <summary>
    /// Mówi, czy kurs walut ma pochodzić z bindowania.
    /// </summary>
    [Browsable(true)]
    [DefaultValue(true)]
    [Category("Behavior")]
    public bool ExchangeRateFromBinding
    {
      // Read by NoCurrencyBindingComplete. When true, the rate spins re-read their bound values;
      // when false, a quote is fetched from the currency for the chosen date and type.
      get { return this.exchangeRateFromBinding; }
      set { this.exchangeRateFromBinding = value; }
    }

    /// <summary>
    /// Wynik z komponentu
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public IGrupaWaluty Result
    {
      get
      {
        // Each read creates a new GrupaWalutyClass. Nothing from the editors or the attached group
        // is copied into it.
        IGrupaWaluty result = new GrupaWalutyClass();
        return result;
      }
    }

    /// <summary>
    /// Mówi, czy ma nie być odczytywany kurs z systemu dla waluty systemowej.
    /// </summary>
    public bool NiePobierajNotWalSys
    {
      // Write-only. When set, NoCurrencyBindingComplete fetches no quote while the system currency
      // is selected.
      set { niePobierajNotWalSys = value; }
    }
    #endregion
    #region Metawersja

    /// <summary>
    /// Odświeża Formatki.
    /// </summary>
    public void UpdateCtrls()
    {
      // Has an effect only once a rate type with a non-zero id is selected.
      UpdateControlsVisibility();
    }
    #endregion

    #region Obsługa Eventów
    /// <summary>
    /// Handler body for a currency change. It re-reads the other editors' bindings, recomputes
    /// visibility, and then pushes the currency into the attached group.
    /// </summary>
    private void UpdateNumeratorText()
    {
      // A cleared currency leaves visibility and the group untouched.
      if (uxCurrency.Currency != null)
      {
        // The bound values are pulled first so the visibility checks below see the rate type that
        // goes with the new currency.
        ReadBindingFields();
        bool dontShowControls = uxExchangeType.UndefinedExchangeTypeSelected;
        bool systemCurrencyNotSelected = SystemCurrencyNotSelected();
        RepVisibility(systemCurrencyNotSelected, dontShowControls);
        // The denominator shows the foreign currency symbol only when the rate editors are
        // visible.
        if (systemCurrencyNotSelected && !dontShowControls)
        {
          uxDenominator.Properties.CurrencySymbol = uxCurrency.Currency.Symbol;
        }
        if (!androidOperation)
        {
          androidOperation = true;
          UpdateControlsVisibility();
        }
        // Without a group, or while ReadCurrencyGroupFields is loading the editors, the currency
        // stays only in the editors and bindings.
        if (grupaWaluty == null || blockSetGroupFields)
          return;
        // If the group rejects the currency with a COMException, the message is shown and the
        // editors are still reloaded. This puts back whatever the group holds.
        try
        {
          grupaWaluty.Waluta = uxCurrency.Currency as Waluta;
        }
        catch (COMException ex)
        {
          Context.ViewManager.ShowMessage(ex.ErrorCode, ex.Message, ex.ToString());
        }
        // Reloads every editor from the group, because the group can change the other rate fields
        // when its currency changes.
        ReadCurrencyGroupFields();
      }
    }

    /// <summary>
    /// The rate type is shown for any foreign currency. The spins and equation also need a defined
    /// rate type, and the date also needs DataKurVisible. For example, with the system currency
    /// selected, every control but the currency dropdown and its label is hidden.
    /// </summary>
    private void RepVisibility(bool systemCurrencyNotSelected, bool dontShowControls)
    {
      uxExchangeType.Visible = systemCurrencyNotSelected;
      uxDenominator.Visible = systemCurrencyNotSelected && !dontShowControls;
      uxEquation.Visible = systemCurrencyNotSelected && !dontShowControls;
      uxNumerator.Visible = systemCurrencyNotSelected && !dontShowControls;
      uxDateLabel.Visible = systemCurrencyNotSelected && DataKurVisible && !dontShowControls;
      uxExchangeDate.Visible = systemCurrencyNotSelected && DataKurVisible && !dontShowControls;
      // This is the only place VisibilityOfControlsChanged is raised. UpdateControlsVisibility
      // changes visibility without raising it.
      OnVisibilityOfControlsChanged(EventArgs.Empty);
    }

    /// <summary>
    /// /Reaguj na zmiany w kontrolce
    /// </summary>
    private void UpdateControlsVisibility()
    {
      // An id of 0 means no rate type is chosen yet. In that case nothing is changed, not even the
      // group.
      if (uxExchangeType.ExchangeTypeId != 0)
      {
        bool dontShowControls = uxExchangeType.UndefinedExchangeTypeSelected;
        bool systemCurrencyNotSelected = SystemCurrencyNotSelected();
        // Unlike RepVisibility, this leaves uxExchangeType.Visible as it is.
        uxEquation.Visible = uxNumerator.Visible =
          uxDenominator.Visible =
          !dontShowControls &&
          systemCurrencyNotSelected;
        uxDateLabel.Visible =
          uxExchangeDate.Visible =
          !dontShowControls &&
          DataKurVisible &&
          systemCurrencyNotSelected;
        // The rate spins are editable only for the hand-entered rate type. Other types take their
        // rate from a quote or a binding.
        if (!dontShowControls)
        {
          bool HandExchangeTypeSelected = uxExchangeType.HandExchangeTypeSelected;
          // In read-only mode, the ReadOnly setter has already locked the spins, and this must not
          // unlock them.
          if (!readOnly)
          {
            uxDenominator.Properties.ReadOnly = !HandExchangeTypeSelected;
            uxNumerator.Properties.ReadOnly = !HandExchangeTypeSelected;
          }
        }

        // When ReadCurrencyGroupFields sets the rate type and the dropdown raises its change
        // event, this guard is set, so only the visibility above is updated.
        if (grupaWaluty == null || blockSetGroupFields)
          return;
        try
        {
          grupaWaluty.TypKursuWaluty = uxExchangeType.ExchangeType as TypKursuWaluty;
        }
        catch (COMException ex)
        {
          Context.ViewManager.ShowMessage(ex.ErrorCode, ex.Message, ex.ToString());
        }
        // Reloaded because assigning the rate type to the group can change its rates and date.
        ReadCurrencyGroupFields();
      }
    }

    /// <summary>
    /// W grupie obsługa zmiany wybranego mianownika.
    /// </summary>
    protected virtual void DenominatorChanged()
    {
      // Same guard as the other change handlers, so a reload from the group does not write its own
      // values back.
      if (grupaWaluty == null || blockSetGroupFields)
        return;
      // Convert.ToInt32 turns a null edit value into 0. The designer limits the denominator editor
      // to whole numbers from 1 to 99999.
      grupaWaluty.KursM = Convert.ToInt32(uxDenominator.EditValue);
      ReadCurrencyGroupFields();
    }

    /// <summary>
    /// W grupie obsługa zmiany wybranego licznika.
    /// </summary>
    protected virtual void NumeratorChanged()
    {
      if (grupaWaluty == null || blockSetGroupFields)
        return;
      // The numerator is stored as a double in the group, while the editor works in decimal.
      grupaWaluty.KursL = Convert.ToDouble(uxNumerator.EditValue);
      ReadCurrencyGroupFields();
    }

    /// <summary>
    /// W grupie obsługa zmiany wybranego daty notowania.
    /// </summary>
    protected virtual void ExchangeDateChanged()
    {
      if (grupaWaluty == null || blockSetGroupFields)
        return;
      // Convert.ToDateTime would turn null into DateTime.MinValue. The date editor is set up to
      // refuse null input.
      grupaWaluty.DataKur = Convert.ToDateTime(uxExchangeDate.EditValue);
      ReadCurrencyGroupFields();
    }

    /// <summary>
    /// W grupie Ustawia pola klasy.
    /// </summary>
    public virtual void ReadCurrencyGroupFields()
    {
      // With no group there is nothing to read, so the editors keep their values.
      if (grupaWaluty == null) return;
      // Each assignment below can fire an editor change event. The flag makes those handlers skip
      // writing to the group, which would otherwise write each half-loaded value back and recurse.
      blockSetGroupFields = true;
      try
      {
        // The currency is loaded first because the following fields depend on it. The currency
        // change handler also re-reads bindings and visibility.
        uxCurrency.Currency = grupaWaluty.Waluta;
        uxExchangeType.ExchangeType = grupaWaluty.TypKursuWaluty;
        uxDenominator.EditValue = grupaWaluty.KursM;
        uxNumerator.EditValue = grupaWaluty.KursL;
        uxExchangeDate.EditValue = grupaWaluty.DataKur;
      }
      finally
      {
        // This is cleared even when a getter or editor throws, so later user edits still reach the
        // group.
        blockSetGroupFields = false;
      }
    }

    /// <summary>
    /// Pulls the current data-source values into the editors, leaving the currency dropdown out,
    /// without writing anything back.
    /// </summary>
    void ReadBindingFields()
    {
      uxExchangeType.ReadDataBindingValue();
      uxExchangeDate.ReadDataBindingValue();
      uxDenominator.ReadDataBindingValue();
      uxNumerator.ReadDataBindingValue();
    }


    /// <summary>
    /// Sets or gets currency identificator.
    /// </summary>
    public object EditValue
    {
      // The control's edit value is the currency dropdown's value. The rate fields are reached
      // only through CurrencyGroup or the child editors' own bindings.
      get { return uxCurrency.EditValue; }
      set { uxCurrency.EditValue = value; }
    }

    /// <summary>
    /// Handlers are attached to the currency dropdown itself, so they fire for currency changes
    /// only, not for rate, type or date edits.
    /// </summary>
    public event EventHandler EditValueChanged
    {
      add { uxCurrency.EditValueChanged += value; }
      remove { uxCurrency.EditValueChanged -= value; }
    }

    /// <summary>
    /// Also forwarded to the currency dropdown.
    /// </summary>
    [Description("Po zmianie EditValue")]
    [Category("Data")]
    public event EventHandler AfterEditValueChanged
    {
      add { this.uxCurrency.AfterEditValueChanged += value; }
      remove { this.uxCurrency.AfterEditValueChanged -= value; }
    }

    /// <summary>
    /// Zdarzenie blokady.
    /// </summary>
    [Category("Behavior")]
    [Description("Tryb tylko do odczytu został zmieniony.")]
    public event EventHandler ReadOnlyChanged
    {
      add { Events.AddHandler(EventReadOnlyChanged, value); }
      remove { Events.RemoveHandler(EventReadOnlyChanged, value); }
    }

    /// <summary>
    /// Wywołuje zdarzenie <see cref="ReadOnlyChanged"/>.
    /// </summary>
    /// <param name="e">Obiekt przechowujący argumenty.</param>
    protected void OnReadOnlyChanged(EventArgs e)
    {
      // Handlers are stored in the shared Events list under EventReadOnlyChanged rather than in a
      // delegate field.
      EventHandler eh = Events[EventReadOnlyChanged] as EventHandler;
      if (eh != null)
        eh(this, e);
    }

    /// <summary>
    /// Określa, czy tylko do odczytu.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual bool ReadOnly
    {
      get
      {
        return readOnly;
      }
      set
      {
        // Setting the same value again does nothing and raises no event.
        if (ReadOnly == value)
          return;
        readOnly = value;
        // A read-only control is skipped when tabbing.
        TabStop = !value;
        // Child editors that understand IReadOnlySupport get the flag directly. The rest, such as
        // the labels, are locked with the LockRecursive extension.
        foreach (Control control in Controls)
        {
          if (control is IReadOnlySupport)
            (control as IReadOnlySupport).ReadOnly = value;
          else
            control.LockRecursive(readOnly);
        }

        OnReadOnlyChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    /// Runs before each numerator change and decides whether HandleSpinOnInvalidRate should replace
    /// the value.
    /// </summary>
    private void ValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
    {
      // Typed text may use '.' as the decimal separator. It is rewritten to the current culture's
      // separator before parsing, so "0.5" parses as 0.5 in a culture that uses a comma.
      decimal newValue = e.NewValue is string ?
        decimal.Parse(e.NewValue.ToString().Replace(".", System.Windows.Forms.Application.CurrentCulture.NumberFormat.NumberDecimalSeparator),
          System.Windows.Forms.Application.CurrentCulture.NumberFormat) :
        Convert.ToDecimal(e.NewValue);

      // The designer sets the numerator minimum to 0.0001. The flag is set when the new value is
      // 0, or when it moves to that minimum from 0. A null old value counts as 0, because
      // Convert.ToDecimal(null) is 0.
      AllowInvalidRate = newValue == decimal.Zero || (newValue == this.uxNumerator.Properties.MinValue && Convert.ToDecimal(e.OldValue) == decimal.Zero);
    }

    /// <summary>
    /// Runs after a numerator change that ValueChanging flagged, and forces the rate to 0.0001.
    /// </summary>
    private void HandleSpinOnInvalidRate(object sender, EventArgs e)
    {
      if (AllowInvalidRate)
      {
        // The flag is cleared before the assignment, because setting EditValue can run
        // ValueChanging and this handler again.
        AllowInvalidRate = false;
        uxNumerator.EditValue = 0.0001;
      }
    }

    private void HandleUpSpinOnInvalidRate(object sender, SpinEventArgs e)
    {
      // Spinning down is cancelled while the numerator is exactly 1.0000. Spinning up is always
      // left to the editor, so the spin buttons never take the rate below 1.
      e.Handled = !e.IsSpinUp && Convert.ToDecimal(uxNumerator.EditValue) == 1.0000M;
    }

    /// <summary>
    /// Attaches the out-of-range exception handler only to bindings of the currency dropdown whose
    /// field is "Waluta".
    /// </summary>
    private void DataBindings_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
    {
      Binding binding = e.Element as Binding;
      if (binding != null && binding.BindingMemberInfo.BindingField == "Waluta")
      {
        if (e.Action == System.ComponentModel.CollectionChangeAction.Add)
        {
          binding.BindingComplete += new BindingCompleteEventHandler(BindingComplete);
        }
        else if (e.Action == System.ComponentModel.CollectionChangeAction.Remove)
        {
          // Removal works with a new delegate, because delegates with the same target and method
          // compare equal.
          binding.BindingComplete -= new BindingCompleteEventHandler(BindingComplete);
        }
      }
    }

    /// <summary>
    /// Attaches the rate refresh handler to every binding added to the currency, date or rate-type
    /// editors, and detaches it on removal.
    /// </summary>
    private void DataBindings_NoCurrencyCollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
    {
      Binding binding = e.Element as Binding;
      if (binding != null)
      {
        if (e.Action == System.ComponentModel.CollectionChangeAction.Add)
        {
          binding.BindingComplete += new BindingCompleteEventHandler(NoCurrencyBindingComplete);
        }
        else if (e.Action == System.ComponentModel.CollectionChangeAction.Remove)
        {
          binding.BindingComplete -= new BindingCompleteEventHandler(NoCurrencyBindingComplete);
        }
      }
    }

    /// <summary>
    /// Refreshes the rate spins after a bound value has been written to the data source. This is
    /// the binding-driven path, used when no group is attached or a group reload is in progress.
    /// </summary>
    private void NoCurrencyBindingComplete(object sender, BindingCompleteEventArgs e)
    {
      // Only successful writes from a control to the source count here. Reads from the source and
      // failed writes are ignored.
      if (e.BindingCompleteState == BindingCompleteState.Success
        && e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate &&
        (grupaWaluty == null || blockSetGroupFields))
      {
        // A refresh is needed only for a defined rate type that is neither the undefined type nor
        // the hand-entered one. Hand-entered rates keep what the user typed.
        if (uxExchangeType.ExchangeTypeId != 0)
        {
          if (!uxExchangeType.UndefinedExchangeTypeSelected && !uxExchangeType.HandExchangeTypeSelected)
          {
            if (exchangeRateFromBinding)
            {
              // The data source is expected to have recomputed the rate, so the spins re-read it.
              // This needs each spin to have at least one binding.
              uxNumerator.DataBindings[0].ReadValue();
              uxDenominator.DataBindings[0].ReadValue();
            }
            else
            {
              // With NiePobierajNotWalSys set and the system currency selected, the rates are left
              // unchanged.
              if (niePobierajNotWalSys && !SystemCurrencyNotSelected())
              {
              }
              else
              {
                // Gets the quote for the selected currency, the date in the date editor and the
                // selected rate type. A missing currency or a non-TypKursuWaluty rate type would
                // make this throw.
                Notowanie notowanie = uxCurrency.Currency.PobierzNotowanie(uxExchangeDate.DateTime, (TypKursuWaluty)uxExchangeType.ExchangeType);
                uxNumerator.EditValue = notowanie.KursLM.KursL;
                uxDenominator.EditValue = notowanie.KursLM.KursM;
                // The fetched rates are shown and also pushed into the data source, since setting
                // EditValue in code does not write a binding back by itself.
                uxNumerator.DataBindings[0].WriteValue();
                uxDenominator.DataBindings[0].WriteValue();
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Handles exceptions from the "Waluta" binding. Only a COMException with the
    /// rates-exceeding-range code is handled, and every other outcome is left to the binding.
    /// </summary>
    private void BindingComplete(object sender, BindingCompleteEventArgs e)
    {
      if (e.BindingCompleteState == System.Windows.Forms.BindingCompleteState.Exception)
      {
        var comEx = e.Exception as COMException;
        if (comEx != null && comEx.ErrorCode == OptimaMessageId.InnerError_RatesExceedingTheRange.ToErrorCode())
        {
          // Clearing Cancel keeps the binding operation from being cancelled, so the
          // rates-out-of-range error does not reject the currency.
          e.Cancel = false;
          //Pokaż komunikat tylko gdy wartość nie została wpisana ręcznie.
          if (e.OnPropertyChanged())
          {
            // The message is shown from the timer tick, after this binding event has returned, and
            // not inside it.
            pendingException = comEx;
            exchangeTimer.Start();
            //Zmiana danych binginowych bez Write'a.
            // gdy grupa waluty istnieje.
            if (grupaWaluty != null)
              ReadCurrencyGroupFields();
            else
            {
              // Without a group, the other editors take their values straight from the data source
              // without a WriteValue. This shows what the source kept after the error.
              uxExchangeType.ReadDataBindingValue();
              uxDenominator.ReadDataBindingValue();
              uxNumerator.ReadDataBindingValue();
              uxExchangeDate.ReadDataBindingValue();
            }
          }
          else
          {
            // When the condition above does not hold and there is no group, only the currency
            // dropdown is refreshed from its source.
            if (grupaWaluty == null)
              uxCurrency.ReadDataBindingValue();
          }
        }
      }
    }

    /// <summary>
    /// Shows the out-of-range message that BindingComplete deferred.
    /// </summary>
    private void ExchangeTimer_Tick(object sender, EventArgs e)
    {
      // The timer is stopped first, so a message box that pumps messages cannot trigger a second
      // tick for the same error.
      exchangeTimer.Stop();
      // If nothing was stored, the generic rates-out-of-range message is shown instead.
      if (pendingException == null)
        Context.ViewManager.ShowMessage(OptimaMessageId.InnerError_RatesExceedingTheRange);
      else
        Context.ViewManager.ShowMessage(pendingException);
      // Cleared so the next error starts fresh.
      pendingException = null;
    }

    /// <summary>
    /// Each change in a child editor goes to an overridable method, or to the shared update logic,
    /// so derived controls can change how the group is updated.
    /// </summary>
    private void uxCurrency_CurrencyChanged(object sender, EventArgs e)
    {
      UpdateNumeratorText();
    }

    private void uxExchangeType_ExchangeTypeChanged(object sender, EventArgs e)
    {
      UpdateControlsVisibility();
    }

    private void uxDenominator_EditValueChanged(object sender, EventArgs e)
    {
      DenominatorChanged();
    }

    private void uxNumerator_EditValueChanged(object sender, EventArgs e)
    {
      NumeratorChanged();
    }

    private void uxExchangeDate_EditValueChanged(object sender, EventArgs e)
    {
      ExchangeDateChanged();
    }

    #endregion

    /// <summary>
    /// Returns true, if currency is different from system currency.
    /// </summary>
    /// <returns></returns>
    public bool SystemCurrencyNotSelected()
    {
      // This is an ordinal, case-sensitive comparison of the dropdown's displayed text with the
      // system currency symbol. It is true when the text differs, including when the dropdown is
      // empty.
      return OptimaContext.Instance.OptimaAccess.SystemCurrencySymbol != uxCurrency.Text;
    }

    /// <summary>
    /// Raised only from RepVisibility, meaning after a currency change, so containers can rearrange
    /// around the editors that are shown.
    /// </summary>
    [Category("Behavior")]
    [Description("Zmieniono widoczność kontrolek")]
    public event System.EventHandler VisibilityOfControlsChanged
    {
      add { Events.AddHandler(EventVisibilityOfControlsChanged, value); }
      remove { Events.RemoveHandler(EventVisibilityOfControlsChanged, value); }
    }
    /// <summary>
    /// Key into the Events list for VisibilityOfControlsChanged handlers.
    /// </summary>
    static readonly object EventVisibilityOfControlsChanged = new object();

    protected void OnVisibilityOfControlsChanged(EventArgs e)
    {
      EventHandler eh = Events[EventVisibilityOfControlsChanged] as EventHandler;
      if (eh != null)
        eh(this, e);
    }

    /// <summary>
    /// Always opts this control into the base class's lazy scaling.
    /// </summary>
    protected override bool LazyScale
    {
      get
      {
        return true;
      }
    }

    #region IEditValueView Members

    /// <summary>
    /// Gives IEditValueView the control's own Visible value, not that of a child editor.
    /// </summary>
    bool IEditValueView.Visible { get { return this.Visible; } }

    #endregion

    #region INamedValue Members

    /// <summary>
    /// Reports the control's Name to INamedValue.
    /// </summary>
    string Optima.Common.INamedValue.Name { get { return base.Name; } }

    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        // The timer is not in the components container, so it is disposed here separately.
        exchangeTimer.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    protected OpLabelUnreparentable uxCurrencyLabel;
    protected OpDropDownCurrencyUnreparentable uxCurrency;
    protected OpDropDownExchangeTypeUnreparentable uxExchangeType;
    protected OpSpinUnreparentable uxDenominator;
    protected OpLabelUnreparentable uxEquation;
    protected OpSpinUnreparentable uxNumerator;
    protected OpDateEditUnreparentable uxExchangeDate;
    protected OpLabelUnreparentable uxDateLabel;

    /// <summary>
    /// Designer layout. The denominator is a whole number from 1 to 99999 with up to five
    /// characters. The numerator has up to 13 characters, a minimum of 0.0001 and the range and
    /// spin handlers attached. The date editor does not accept null.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpCurrencyBase));
      this.uxCurrencyLabel = new OpLabelUnreparentable();
      this.uxCurrency = new OpDropDownCurrencyUnreparentable();
      this.uxExchangeType = new OpDropDownExchangeTypeUnreparentable();
      this.uxDenominator = new OpSpinUnreparentable();
      this.uxEquation = new OpLabelUnreparentable();
      this.uxNumerator = new OpSpinUnreparentable();
      this.uxDateLabel = new OpLabelUnreparentable();
      this.uxExchangeDate = new OpDateEditUnreparentable();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCurrency.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxDenominator.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxNumerator.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // uxCurrencyLabel
      // 
      resources.ApplyResources(this.uxCurrencyLabel, "uxCurrencyLabel");
      this.uxCurrencyLabel.Name = "uxCurrencyLabel";
      // 
      // uxCurrency
      // 
      this.uxCurrency.ContainerControl = this;
      resources.ApplyResources(this.uxCurrency, "uxCurrency");
      this.uxCurrency.Name = "uxCurrency";
      // 
      // uxExchangeType
      // 
      this.uxExchangeType.ContainerControl = this;
      resources.ApplyResources(this.uxExchangeType, "uxExchangeType");
      this.uxExchangeType.Name = "uxExchangeType";
      this.uxExchangeType.Properties.DropDownRows = 5;
      // 
      // uxDenominator
      // 
      resources.ApplyResources(this.uxDenominator, "uxDenominator");
      this.uxDenominator.Name = "uxDenominator";
      this.uxDenominator.Properties.IsFloatValue = false;
      this.uxDenominator.Properties.Mask.EditMask = resources.GetString("uxDenominator.Properties.Mask.EditMask");
      this.uxDenominator.Properties.MaxLength = 5;
      this.uxDenominator.Properties.MaxValue = new decimal(new int[] { 99999, 0, 0, 0 });
      this.uxDenominator.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // uxEquation
      // 
      resources.ApplyResources(this.uxEquation, "uxEquation");
      this.uxEquation.Name = "uxEquation";
      // 
      // uxNumerator
      // 
      resources.ApplyResources(this.uxNumerator, "uxNumerator");
      this.uxNumerator.Name = "uxNumerator";
      this.uxNumerator.Properties.Mask.EditMask = resources.GetString("uxNumerator.Properties.Mask.EditMask");
      this.uxNumerator.Properties.MaxLength = 13;
      this.uxNumerator.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 262144 });
      this.uxNumerator.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.HandleUpSpinOnInvalidRate);
      this.uxNumerator.EditValueChanged += new System.EventHandler(this.HandleSpinOnInvalidRate);
      this.uxNumerator.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.ValueChanging);
      // 
      // uxDateLabel
      // 
      resources.ApplyResources(this.uxDateLabel, "uxDateLabel");
      this.uxDateLabel.Name = "uxDateLabel";
      // 
      // uxExchangeDate
      // 
      resources.ApplyResources(this.uxExchangeDate, "uxExchangeDate");
      this.uxExchangeDate.Name = "uxExchangeDate";
      this.uxExchangeDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
      // 
      // OpCurrencyBase
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.uxExchangeDate);
      this.Controls.Add(this.uxDateLabel);
      this.Controls.Add(this.uxNumerator);
      this.Controls.Add(this.uxEquation);
      this.Controls.Add(this.uxDenominator);
      this.Controls.Add(this.uxExchangeType);
      this.Controls.Add(this.uxCurrency);
      this.Controls.Add(this.uxCurrencyLabel);
      this.Name = "OpCurrencyBase";
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxCurrency.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxDenominator.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxNumerator.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

  }
}

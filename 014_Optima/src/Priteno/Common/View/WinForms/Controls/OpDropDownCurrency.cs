/*
 * A WinForms drop-down editor for currency symbols, built on OpDropDown. InitData reads the active
 * symbols from the configuration service, adding the inactive ones when ShowInactiveCurrencies is
 * set, and passes them to DataSource. SetValue then reorders that list so the system currency and
 * recently used symbols come first, at most five in all, shown in bold. Currency maps the current
 * text back to an IWaluta through a lazily built dictionary over the currency collection loaded
 * with the session. Validation rejects typed inactive symbols that are not offered, and each
 * modified value that resolves to a currency is added to the MRU list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CDNBase;
using CDNHeal;
using DevExpress.XtraEditors.Properties;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Optima.Common.View.MRU;
using Optima.Common.View.Presenters;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.ViewResources;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpDropDown = Optima.Common.View.WinForms.Controls.OpDropDown;
using IFilterElementControlWithRegisterChangedsTurnedOffOption = Optima.Common.View.WinForms.Controls.Infrastructure.IFilterElementControlWithRegisterChangedsTurnedOffOption;
using PritenoContext = Optima.Common.Logic.OptimaContext;
namespace Priteno.Common.View.WinForms.Controls
{
    /// <summary>
    /// Wersja OpDropDown wyspecjalizowana do tworzenia edytorów walut.
    /// Zawiera duży zestaw właściwości do konfigurowania.
    /// </summary>
    public class OpDropDownCurrency : OpDropDown, IInitialableView, ISessionView, IFilterElementControlWithRegisterChangedsTurnedOffOption, IMruControl
    {
        private ContainerControl _containerControl;
        private IAdoSession _session;
        /// <summary>
        /// Cache of the currency collection built by Waluty; both the Session setter (after control
        /// creation) and InitData set it back to null.
        /// </summary>
        private IWaluta[] _waluty;
        private IWaluta _currency;
        private readonly string _defaultTooltipText;
        private bool _showDefaultCurrency;
        private bool _showInactiveCurrencies;
        /// <summary>
        /// Inactive currency symbols read in InitData; while null, OnValidating rejects nothing.
        /// </summary>
        private string[] _symboleWalutInactive;
        /// <summary>
        /// Symbol-to-currency map built on the first Currency lookup that misses the cache; for a
        /// duplicate symbol the later currency overwrites the earlier one.
        /// </summary>
        private IDictionary<string, IWaluta> _symboleWalutDictionary;
        /// <summary>
        /// True only while InitData selects the default currency, exposed through
        /// RegisterChangesTurnedOff.
        /// </summary>
        private bool _registerChangesTurnedOff;
        /// <summary>
        /// The first flag is set once the EditValueChanged handler is attached; the second once
        /// InitData has run, which makes RefreshDataIfNeeded a one-time call.
        /// </summary>
        private bool _itemIndexChangedRegistered, _checkFormatDefined;
        private bool _controlAlreadyCreated;
        private EventHandler _currencyChanged;
        /// <summary>
        /// Symbols confirmed in this control, returned by GetMruItems; duplicates are kept.
        /// </summary>
        private readonly IList<string> _mruList;
        /// <summary>
        /// Items supplied through SetMruItems, read by SetValue when it orders the list.
        /// </summary>
        private IEnumerable<string> _mruItems;

        #region Constructors
        public OpDropDownCurrency()
        {
            _defaultTooltipText = Optima.Common.View.WinForms.Properties.Resources.OpCurrency_Symbol;
            _showDefaultCurrency = true;
            _showInactiveCurrencies = false;
            _symboleWalutInactive = null;
            _registerChangesTurnedOff = false;
            _itemIndexChangedRegistered = false;
            _checkFormatDefined = false;
            _controlAlreadyCreated = false;
            _mruList = new List<string>();
            _mruItems = null;

            // ShouldSerializeToolTip compares against this value, so the designer only saves a
            // changed tooltip.
            base.ToolTip = _defaultTooltipText;
        }
        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Czy w dropie ma być waluta systemowa
        /// </summary>
        [Browsable(true)]
        [Category("Currency")]
        [System.ComponentModel.Description("Czy w dropie ma być waluta systemowa")]
        [DefaultValue(true)]
        public bool ShowDefaultCurrency
        {
            get { return _showDefaultCurrency; }
            set
            {
                _showDefaultCurrency = value;
                // Reassigning Session runs its setter again, which reloads the list through
                // InitData once the handler is registered.
                if (_session != null)
                    Session = _session;
            }
        }

        /// <summary>
        /// Czy w dropie mają być waluty nieaktywne
        /// </summary>
        [Browsable(true), Category("Currency")]
        [DefaultValue(false)]
        [System.ComponentModel.Description("Czy w dropie mają być waluty nieaktywne")]
        public bool ShowInactiveCurrencies
        {
            get { return _showInactiveCurrencies; }
            set
            {
                // No reload here; the new value only matters at the next InitData or SetValue.
                _showInactiveCurrencies = value;
            }
        }

        [Bindable(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Category("Currency")]
        [System.ComponentModel.Description("Waluta")]
        public new IWaluta Currency
        {
            get
            {
                // Returns null in design mode, on empty text, or when the "all" item is shown and
                // selected.
                if (DesignModeCheck.DesignMode || String.IsNullOrEmpty(Text) ||
                    (Properties.ShowAllItem && (Properties.AllItemText == this.Text)))
                    return null;
                else if (_currency != null && _currency.Symbol == Text)
                    return _currency;
                else
                {
                    // Building the map reads Waluty, which loads the collection through the
                    // current session.
                    if (_symboleWalutDictionary == null)
                    {
                        _symboleWalutDictionary = new Dictionary<string, IWaluta>();
                        foreach (IWaluta waluta in Waluty)
                        {
                            _symboleWalutDictionary[waluta.Symbol] = waluta;
                        }
                    }
                    // Text that matches no known symbol returns null and leaves _currency
                    // unchanged.
                    if (_symboleWalutDictionary.ContainsKey(Text))
                    {
                        _currency = _symboleWalutDictionary[Text];
                        return _currency;
                    }
                    else
                        return null;
                }
            }
            set
            {
                // Assigning an equal value does nothing and raises no event.
                if (!object.Equals(value, _currency) && !DesignModeCheck.DesignMode)
                {
                    // Makes sure the item list is populated before a symbol is selected in it.
                    RefreshDataIfNeeded();
                    _currency = value;

                    if (value == null)
                        this.EditValue = null;
                    else
                    {
                        //Podswietlanie na czerwono waluty nieaktywnej
                        if (CommonExtensions.Condition(value.Nieaktualizowana))
                            this.Text = value.Symbol;
                        else
                            this.SelectedItem = value.Symbol;
                    }

                    OnCurrencyChanged(EventArgs.Empty);
                }
            }
        }
        #endregion Public properties

        #region Labeled events

        /// <summary>
        /// Uruchamia zdarzenie  
        /// </summary>
        /// <param name="e">Zmienna typu <see cref="EventArgs">EventArgs</see> zawierająca dane zdarzenia </param>
        public virtual void OnCurrencyChanged(EventArgs e)
        {
            // Does nothing when there are no subscribers.
            _currencyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Zdarzenie zmiany waluty
        /// </summary>
        public event EventHandler CurrencyChanged
        {
            add => _currencyChanged += value;
            remove => _currencyChanged -= value;
        }

        #endregion Labeled events

        #region Overrides
        /// <summary>
        /// Sesja połączenia z bazą danych ADO.NET.
        /// Wykorzystuję do pobierania wartości walut i inicjalizacji danych.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAdoSession Session
        {
            get { return _session; }
            set
            {
                // Assignments are ignored in design mode.
                if (!DesignModeCheck.DesignMode)
                {
                    _session = value;
                    // Only after the control exists are the cached currencies and map dropped, so
                    // the next lookup reloads them from the new session.
                    if (_controlAlreadyCreated)
                    {
                        _waluty = null;
                        if (_symboleWalutDictionary != null)
                        {
                            _symboleWalutDictionary.Clear();
                            _symboleWalutDictionary = null;
                        }
                    }
                    // Before the handler is registered, loading is left to
                    // RegisterValueChangedHandler.
                    if (_itemIndexChangedRegistered)
                    {
                        InitData();
                    }
                }
            }
        }

        /// <summary>
        /// Implementacja metody Init interfejsu na rzecz inicjalizowania edytora przez Presenter.
        /// </summary>
        /// <param name="initializer">Obiekt odpowiedzialny za inicjalizację</param>
        public void Init(IInitializer initializer)
        {
            // Initialisation is delegated to the initializer, which receives this editor.
            initializer.Init(this);
        }

        public bool RegisterChangesTurnedOff
        {
            get { return _registerChangesTurnedOff; }
        }

        public MruContext MruContext => Optima.Common.View.MRU.MruContext.Currency;

        public void SetMruItems(IEnumerable<string> items)
        {
            _mruItems = items;
        }

        public IEnumerable<string> GetMruItems()
        {
            return _mruList;
        }
        #endregion Overrides

        #region IErrorControl wiring

        [Browsable(false)]
        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                base.Site = value;
                // The container control is found from the new site, and the setter below registers
                // this editor with it.
                this.ContainerControl = Optima.Common.View.WinForms.Components.ContainerControlFinder.GetContainerControl(value);
            }
        }

        [Browsable(false)]
        public ContainerControl ContainerControl
        {
            get { return _containerControl; }
            set
            {
                _containerControl = value;
                // Only containers that implement ICanSupportInitializeView are told about this
                // editor.
                var cav = value as ICanSupportInitializeView;
                if (cav != null)
                {
                    cav.Register(this);
                }
            }
        }
        #endregion IErrorControl wiring

        [Bindable(false)]
        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                base.EditValue = value;
            }
        }

        public override object DataSource
        {
            // Only the setter is overridden, so every assignment, including the one in InitData,
            // goes through SetValue.
            set { SetValue(value); }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The flag is set before registration, so later Session assignments clear the caches.
            _controlAlreadyCreated = true;
            RegisterValueChangedHandler();
        }

        protected override void ForceLoadItems()
        {
            base.ForceLoadItems();
            // Either this or OnCreateControl may come first; RegisterValueChangedHandler runs its
            // body only once.
            RegisterValueChangedHandler();
        }

        private void RegisterValueChangedHandler()
        {
            if (!_itemIndexChangedRegistered)
            {
                _itemIndexChangedRegistered = true;
                // Data is loaded before subscribing, so the default selection made in InitData
                // does not raise CurrencyChanged through the handler.
                RefreshDataIfNeeded();
                base.EditValueChanged += OpDropDownCurrency_EditValueChanged;
            }
        }

        private IEnumerable<IWaluta> Waluty
        {
            get
            {
                if (_waluty == null)
                {
                    // Loads the "CDN.Waluty" collection for the current session and copies it into
                    // an array, kept until it is reset.
                    var wykazWalut = new OptimaComLoader(_session, "CDN.Waluty");
                    _waluty = CollectionHelper.CreateArray<IWaluta>(wykazWalut.Collection);
                }
                return _waluty;
            }
        }

        protected override System.Drawing.Size DefaultSize { get { return new System.Drawing.Size(53, 20); } }

        private bool ShouldSerializeToolTip()
        {
            return ToolTip != _defaultTooltipText;
        }

        #region IErrorControl componet

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);

            // A value is invalid only when it is typed text (a custom item), non-empty, inactive
            // currencies are hidden, and the text is in the inactive list.
            var itemInvalid = SelectedItemType == OpDropDownItemType.Custom &&
                              !String.IsNullOrEmpty(this.Text) && !ShowInactiveCurrencies &&
                              _symboleWalutInactive != null &&
                              _symboleWalutInactive.Contains(this.Text);

            if (itemInvalid)
            {
                // Cancelling keeps the focus in the editor, and the error message is appended to
                // the control.
                e.Cancel = true;
                this.AppendErrorMessage(ViewResources.OpDropDownCurrencyResources.NotUpdatableCurrency);
            }
        }

        #endregion

        protected override void OnValidated(EventArgs e)
        {
            // Only modified values are recorded; text that resolves to no currency yields an empty
            // string and adds nothing.
            if (IsModified)
            {
                string newText = this.Currency == null ? string.Empty : this.Currency.Symbol;
                if (!String.IsNullOrEmpty(newText))
                {
                    _mruList.Add(newText);
                }
            }
            base.OnValidated(e);
        }

        private void RefreshDataIfNeeded()
        {
            // _checkFormatDefined is never reset, so this runs InitData at most once; the Session
            // setter calls InitData directly.
            if (!_checkFormatDefined)
                InitData();
        }

        private void InitData()
        {
            if (!DesignModeCheck.DesignMode)
            {
                // The currency cache is cleared so the next lookup reloads it.
                _waluty = null;
                _checkFormatDefined = true;

                var context = PritenoContext.Instance;
                var config = context.ConfigService;
                _symboleWalutInactive = config.SymboleWalutNieaktywnych;

                string defaultCurrency = context.OptimaAccess.SystemCurrencySymbol;

                // Copying leaves the configured array untouched; the list is sorted only when
                // inactive symbols are added, otherwise it keeps the configured order.
                List<string> symbolList = new List<string>(config.SymboleWalut);
                if (ShowInactiveCurrencies)
                {
                    symbolList.AddRange(_symboleWalutInactive);
                    symbolList.Sort();
                }

                // Goes through SetValue, which removes items from symbolList and prepends the bold
                // block.
                this.DataSource = symbolList;

                _registerChangesTurnedOff = true;
                // The default is preselected only when ShowDefaultCurrency is set and no "all"
                // item is shown.
                if (ShowDefaultCurrency && !Properties.ShowAllItem)
                {
                    this.SelectedItem = defaultCurrency;
                }
                _registerChangesTurnedOff = false;

            }
        }

        private void SetValue(object value)
        {
            // Sources that are not string lists are passed to the base unchanged.
            var symbolSource = value as IList<string>;
            if (symbolSource == null)
                base.DataSource = value;
            else
            {
                var context = PritenoContext.Instance;
                string defaultCurrency = context.OptimaAccess.SystemCurrencySymbol;
                // The system currency is taken out of the source so it can appear at most once, at
                // the top.
                symbolSource.RemoveIfContains(defaultCurrency);

                var mru = new List<string>();
                if (ShowDefaultCurrency)
                {
                    mru.Add(defaultCurrency);
                }
                if (_mruItems != null)
                {
                    foreach (var item in _mruItems)
                    {
                        // An MRU item is moved only while the block has fewer than five entries,
                        // it is not the default, and RemoveIfContains reports it was in the
                        // source. Example: source [EUR, PLN, USD, GBP], default PLN, MRU [USD,
                        // PLN, CHF] gives block [PLN, USD].
                        if (mru.Count < 5 && item != defaultCurrency && symbolSource.RemoveIfContains(item))
                        {
                            mru.Add(item);
                        }
                    }
                }
                // The leading block is drawn bold; in the example above the count is 2.
                this.Properties.BoldItemsCount = mru.Count;          

                if (ShowInactiveCurrencies)
                {
                    // Inactive symbols are coloured red when they are shown.
                    foreach (var symbol in context.ConfigService.SymboleWalutNieaktywnych)
                    {
                        Properties.SetCustomItemColor(symbol, System.Drawing.Color.Red);
                    }
                }

                // The block comes first, then the rest of the source in order; the example gives
                // [PLN, USD, EUR, GBP].
                base.DataSource = mru.Concat(symbolSource).ToArray();
            }
        }

        /// <summary>
        /// Every edit-value change, whether by selection or by typing, raises CurrencyChanged.
        /// </summary>
        void OpDropDownCurrency_EditValueChanged(object sender, EventArgs e)
            => OnCurrencyChanged(EventArgs.Empty);
    }
}

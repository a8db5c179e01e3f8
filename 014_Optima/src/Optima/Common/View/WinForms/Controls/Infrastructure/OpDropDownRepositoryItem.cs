/*
 * Configures the OpDropDown editor as a DevExpress combo-box repository item whose list can start
 * with up to three special entries (empty, new, all), each an OpDropDownEntry with its own text
 * and edit value. The DataSource setter turns tables, views, dictionaries and complex-value
 * collections into an OpDropDownDataSource and loads its active keys, with display text resolved
 * by GetDisplayTextForValue. DoParseEditValue maps raw edit values back to special entries and
 * records selectedEntry, which GetDisplayText shows ahead of everything else; the Begin/End flag
 * methods change how parsing and text lookup behave. Picking the new entry can open a modal view
 * through ShowNewItemView, or typed text can raise NewItem, while previousSelectedItem lets the
 * earlier selection be put back. A static constructor registers the editor type with the
 * DevExpress editor registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Editors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;
using Optima.Common.View.ViewResources;

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using OpDropDownDataSource = Priteno.Common.View.WinForms.Controls.Infrastructure.OpDropDownDataSource;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using Optima.Common.Proxy;
using Optima.Common.Helpers;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Repozytorium edytora <see cref="OpDropDown"/> z listą wartości do wyboru. Lista może zawierać elementy specjalne,
    /// które mają odpowiednie wartości edycji <see cref="AllItemEditValue"/> lub <see cref="EmptyItemEditValue"/> lub <see cref="NewItemEditValue"/>.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpDropDownRepositoryItem : RepositoryItemComboBox, IGridColumnRepositoryItem
    {
        /// <summary>
        /// Domyślna wartość dla OpDropDownRepositoryItem <see cref="OpDropDownRepositoryItem.NewItemEditValue"/>
        /// </summary>
        public const object NewItemDefaultValue = null;
        /// <summary>
        /// Domyślna wartość dla OpDropDownRepositoryItem <see cref="OpDropDownRepositoryItem.AllItemEditValue"/>
        /// </summary>
        public const object AllItemDefaultValue = null;
        /// <summary>
        /// Domyślna wartość dla OpDropDownRepositoryItem  <see cref="OpDropDownRepositoryItem.EmptyItemEditValue"/>
        /// </summary>
        public const object EmptyItemDefaultValue = null;

        /// <summary>
        /// Zdarzenie pokazania widoku po wybraniu nowego elementu.
        /// </summary>
        [Category("Behavior")]
        [Description("Zdarzenie pokazania widoku po wybraniu nowego elementu")]
        public event EventHandler<ViewShowEventArgs> NewItemViewShowing
        {
            // Handlers live in the component's Events list under a static key, which is what lets
            // Assign copy them to another repository item by key.
            add { this.Events.AddHandler(EventNewItemViewShowing, value); }

            remove { this.Events.RemoveHandler(EventNewItemViewShowing, value); }
        }

        protected virtual void OnNewItemViewShowing(ViewShowEventArgs e)
        {
            // A handler is called only when one of the expected delegate type is stored under the
            // key; with no subscribers nothing happens.
            if (this.Events[EventNewItemViewShowing] is EventHandler<ViewShowEventArgs> handler)
                handler(this, e);
        }

        /// <summary>
        /// Zdarzenie zamknięcia widoku po wybraniu nowego elementu.
        /// </summary>
        [Category("Behavior")]
        [Description("Zdarzenie zamknięcia widoku po wybraniu nowego elementu")]
        public event EventHandler<ViewCloseEventArgs> NewItemViewClosed
        {
            add { this.Events.AddHandler(EventNewItemViewClosed, value); }

            remove { this.Events.RemoveHandler(EventNewItemViewClosed, value); }
        }

        protected virtual void OnNewItemViewClosed(ViewCloseEventArgs e)
        {
            if (this.Events[EventNewItemViewClosed] is EventHandler<ViewCloseEventArgs> handler)
                handler(this, e);
        }

        /// <summary>
        /// Zdarzenie po wprowadzeniu wartości, której nie ma na liście.
        /// </summary>
        [Category("Behavior")]
        [Description("Zdarzenie po wprowadzeniu wartości, której nie ma na liście")]
        public event EventHandler<NewDropDownItemEventArgs> NewItem
        {
            add { this.Events.AddHandler(EventNewItem, value); }

            remove { this.Events.RemoveHandler(EventNewItem, value); }
        }

        /// <summary>
        /// NewItem is raised only from TryRaiseNewItem, which reads back the Cancel flag of these
        /// arguments after the handlers run.
        /// </summary>
        protected virtual void OnNewItem(NewDropDownItemEventArgs e)
        {
            if (this.Events[EventNewItem] is EventHandler<NewDropDownItemEventArgs> handler)
                handler(this, e);
        }
        #region Var

        /// <summary>
        /// Each static object is a key for one event in the Events list and is shared by every
        /// instance of this class.
        /// </summary>
        private static readonly object EventNewItemViewShowing = new object();
        private static readonly object EventNewItemViewClosed = new object();
        private static readonly object EventNewItem = new object();

        /// <summary>
        /// The three special entries are made once per repository item and reused; ShowItem inserts
        /// and removes these same instances, and Contains and Remove work on them. New and All take
        /// their text from view resources, Empty has empty text, and all three start with a null
        /// value.
        /// </summary>
        private readonly OpDropDownEntry _newItem = new OpDropDownEntry(OpDropDownItemType.New, ViewResources.OpDropDown.NewItemText, null);
        private readonly OpDropDownEntry _allItem = new OpDropDownEntry(OpDropDownItemType.All, ViewResources.CommonViewResources.AllItems, null);
        private readonly OpDropDownEntry _emptyItem = new OpDropDownEntry(OpDropDownItemType.Empty, string.Empty, null);
        private readonly ErrorTextHelper _errorTextHelper;

        /// <summary>
        /// selectedEntry holds the special entry picked during parsing and wins in GetDisplayText;
        /// previousSelectedItem is the owner's selection captured at the start of every
        /// DoParseEditValue and is what OldItemSelect restores.
        /// </summary>
        internal OpDropDownEntry selectedEntry;
        internal object previousSelectedItem;

        private bool _showEmptyItem;
        private bool _showAllItem;
        private bool _showNewItem;
        /// <summary>
        /// _parseSelection is set between BeginParseSelection and EndParseSelection,
        /// _keepSelectedEntry lets one later parse keep selectedEntry, and _suppressLookup turns
        /// off mapping to special entries and text lookup.
        /// </summary>
        private bool _parseSelection;
        private bool _keepSelectedEntry;
        private bool _suppressLookup;

        private OpDropDownDataSource _dropDownDataSource;
        private string _inactiveProperty;
        private object _inactiveValue;
        private ViewId _newItemViewId;
        private bool _immediatelyShowNewItemView;

        private object _valueWithEmptyText;
        private bool _useValueWithEmptyText;
        private bool _trimControlInputInStandardTextEditStyle;

        private bool _customDisplay;

        /// <summary>
        /// Becomes true when DataSource is given a recognized type and false when it is not.
        /// </summary>
        private bool _isDataSourceLoaded;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _newItemRestoreOldValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _trimNewItemValue;

        /// <summary>
        /// Blocks a second call into ShowNewItemView while a new-item view is open; cleared when
        /// that form closes or the attempt ends without showing.
        /// </summary>
        private bool _showingNewItemView;
        /// <summary>
        /// Number of list rows, counted after the visible special entries, that
        /// RaiseDropDownCustomDrawItem draws in bold.
        /// </summary>
        private int _boldItemsCount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _drawEditorButtonBackground = true;
        #endregion
        #region Properties

        /// <summary>
        /// Czy używać wartości edycji dla której tekst kontrolki jest pusty
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Localizable(true)]
        [Description("Czy używać wartości edycji dla której tekst kontrolki jest pusty")]
        public bool UseValueWithEmptyText
        {
          get { return _useValueWithEmptyText; }
          set
          {
            if (_useValueWithEmptyText != value)
            {
              _useValueWithEmptyText = value;
            }
          }
        }

        /// <summary>
        /// Wartość edycji dla której tekst kontrolki jest pusty
        /// </summary>
        [DefaultValue(null)]
        [Category("Behavior")]
        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        [Editor(typeof(UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Localizable(true)]
        [Description("Wartość edycji dla której tekst kontrolki jest pusty")]
        [RefreshProperties(RefreshProperties.All)]
        public object ValueWithEmptyText
        {
            get { return _valueWithEmptyText; }
            set
            {
                if (_valueWithEmptyText != value)
                {
                    _valueWithEmptyText = value;
                    // Giving a non-null value also turns UseValueWithEmptyText on, while setting
                    // null leaves that flag as it was. The != test compares references, so a newly
                    // boxed equal value still gets assigned.
                    if (value != null)
                    {
                        _useValueWithEmptyText = true;
                    }
                }
            }
        }

        /// <summary>
        /// Czy usuwać puste znaki z końca wpisu, gdy TextEditStyle == Standard
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Czy usuwać puste znaki z końca wpisu, gdy TextEditStyle == Standard")]
        public bool TrimControlInputInStandardTextEditStyle
        {
            get { return _trimControlInputInStandardTextEditStyle; }
            set { _trimControlInputInStandardTextEditStyle = value; }
        }

        /// <summary>
        /// Czy usuwać puste znaki z początku i końca wartości w zdarzeniu NewItem
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Czy usuwać puste znaki z początku i końca wartości w zdarzeniu NewItem")]
        public bool TrimNewItemValue
        {
            get => _trimNewItemValue;
            set => _trimNewItemValue = value;
        }

        /// <summary>
        /// Czy odpalać widok NewItemView natychmiast po wybraniu nowego elementu zamiast dopiero po walidacji
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Czy odpalać widok NewItemView natychmiast po wybraniu nowego " +
              "elementu zamiast dopiero po walidacji")]
        public bool ImmediatelyShowNewItemView
        {
            get { return _immediatelyShowNewItemView; }
            set { _immediatelyShowNewItemView = value; }
        }

        /// <summary>
        /// Czy po wybraniu nowego elementu ustawiać z powrotem poprzednio wybraną zwykłą wartość
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy po wybraniu nowego elementu ustawiać z powrotem " +
              "poprzednio wybraną zwykłą wartość")]
        public bool NewItemRestoreOldValue
        {
            get => _newItemRestoreOldValue;
            set => _newItemRestoreOldValue = value;
        }

        /// <summary>
        /// Id widoku odpalaneg po wybraniu nowego elementu.
        /// </summary>
        [DefaultValue(ViewId.None)]
        [Category("Behavior")]
        [Description("Id widoku odpalaneg po wybraniu nowego elementu")]
        public ViewId NewItemView
        {
            get { return _newItemViewId; }
            set
            {
                if (_newItemViewId != value)
                {
                    _newItemViewId = value;
                }
            }
        }

        /// <summary>
        /// Wartość edycji dla elementu pustego.
        /// </summary>
        [DefaultValue(null)]
        [Category("Behavior")]
        [Localizable(true)]
        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        [Editor(typeof(UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Wartość edycji dla elementu pustego")]
        public object EmptyItemEditValue
        {
            // Reads and writes the Value of the shared _emptyItem, so a change shows at once in an
            // entry already present in Items.
            get { return _emptyItem.Value; }
            set
            {
                if (_emptyItem.Value != value)
                    _emptyItem.Value = value;
            }
        }

        /// <summary>
        /// Czy pokazywać element pusty.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy pokazywać element pusty")]
        public bool ShowEmptyItem
        {
            get { return _showEmptyItem; }
            set
            {
                if (_showEmptyItem != value)
                {
                    _showEmptyItem = value;
                    // Brings Items in line with the new flag by inserting the empty entry at its
                    // fixed position or removing it.
                    ShowItem(OpDropDownItemType.Empty);
                }
            }
        }

        /// <summary>
        /// Wartość edycji dla elementu 'Nowy'.
        /// </summary>
        [DefaultValue(null)]
        [Category("Behavior")]
        [Localizable(true)]
        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        [Editor(typeof(UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Wartość edycji dla elementu 'Nowy'")]
        public object NewItemEditValue
        {
            get { return _newItem.Value; }
            set
            {
                if (_newItem.Value != value)
                    _newItem.Value = value;
            }
        }

        /// <summary>
        /// Tekst wyświetlany dla elementu 'Nowy'.
        /// </summary>
        [Category("Behavior")]
        [Localizable(true)]
        [Description("Tekst wyświetlany dla elementu 'Nowy'")]
        public string NewItemText
        {
            get { return _newItem.Text; }
            set
            {
                if (_newItem.Text != value)
                    _newItem.Text = value;
            }
        }

        /// <summary>
        /// Czy pokazywać element 'Nowy'.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy pokazywać element 'Nowy'")]
        public bool ShowNewItem
        {
            get { return _showNewItem; }
            set
            {
                if (_showNewItem != value)
                {
                    _showNewItem = value;
                    // Inserts or removes the new entry; its index depends on whether the empty
                    // entry is also shown.
                    ShowItem(OpDropDownItemType.New);
                }
            }
        }

        /// <summary>
        /// Wartość edycji dla elementu 'Wszystkie'.
        /// </summary>
        [DefaultValue(null)]
        [Category("Behavior")]
        [Localizable(true)]
        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        [Editor(typeof(UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Wartość edycji dla elementu 'Wszystkie'")]
        public object AllItemEditValue
        {
            get { return _allItem.Value; }
            set
            {
                if (_allItem.Value != value)
                    _allItem.Value = value;
            }
        }

        /// <summary>
        /// Tekst wyświetlany dla elementu 'Wszystkie'.
        /// </summary>
        [Category("Behavior")]
        [Localizable(true)]
        [Description("Tekst wyświetlany dla elementu 'Wszystkie'")]
        public string AllItemText
        {
            get { return _allItem.Text; }
            set
            {
                if (_allItem.Text != value)
                    _allItem.Text = value;
            }
        }

        /// <summary>
        /// Czy pokazywać element 'Wszystkie'.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy pokazywać element 'Wszystkie'")]
        public bool ShowAllItem
        {
            get { return _showAllItem; }
            set
            {
                if (_showAllItem != value)
                {
                    _showAllItem = value;
                    // Inserts or removes the all entry, which sits after any visible empty and new
                    // entries.
                    ShowItem(OpDropDownItemType.All);
                }
            }
        }

        /// <summary>
        /// Wartość InactiveProperty, dla której element jest nieaktywny.
        /// </summary>
        [DefaultValue(1)]
        [Description("Wartość InactiveProperty, dla której element jest nieaktywny")]
        [Editor(typeof(UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        public object InactiveValue
        {
            get { return _inactiveValue; }
            set { _inactiveValue = value; }
        }

        /// <summary>
        /// Nazwa właściwości określającej nieaktywność elementu
        /// </summary>
        [DefaultValue("")]
        [Description("Nazwa właściwości określającej nieaktywność elementu")]
        public string InactiveProperty
        {
            get { return _inactiveProperty; }
            set { _inactiveProperty = value; }
        }
        /// <summary>
        /// Czy rysować tło przycisku
        /// </summary>
        [DefaultValue(true)]
        [Description("Czy rysować tło przycisku")]
        public bool DrawEditorButtonBackground
        {
            get => _drawEditorButtonBackground;
            set => _drawEditorButtonBackground = value;
        }
        #endregion

        /// <summary>
        /// Designer serialization pattern: the text is written out only when it differs from the
        /// resource default, and the Reset method puts that default back.
        /// </summary>
        private bool ShouldSerializeAllItemText()
        {
            return AllItemText != ViewResources.CommonViewResources.AllItems;
        }

        private void ResetAllItemText()
        {
            AllItemText = ViewResources.CommonViewResources.AllItems;
        }

        private bool ShouldSerializeNewItemText()
        {
            return NewItemText != ViewResources.OpDropDown.NewItemText;
        }

        private void ResetNewItemText()
        {
            NewItemText = ViewResources.OpDropDown.NewItemText;
        }


        /// <summary>
        /// Editors made from this item get OpMaskProperties in place of the stock mask settings.
        /// </summary>
        protected override MaskProperties CreateMaskProperties()
        {
            return new OpMaskProperties();
        }

        /// <summary>
        /// Items is an OpDropDownItemCollection bound to this item; SetDisplayFormat and
        /// GetOpItemCollection cast Items to that type.
        /// </summary>
        protected override ComboBoxItemCollection CreateItemCollection()
        {
            return new OpDropDownItemCollection(this);
        }

        /// <summary>
        /// Object placed in Items for a special element. ToString gives the text so the list shows
        /// it, while the IConvertible members convert Value, so Convert.ToInt32 on an entry whose
        /// Value is 5 returns 5, and on a null Value returns 0.
        /// </summary>
        internal class OpDropDownEntry : IConvertible
        {
            private readonly OpDropDownItemType _type;
            private string _text;
            private object _value;

            public OpDropDownEntry(OpDropDownItemType type, string text, object value)
            {
                _value = null;
                _type = type;
                _text = text;
                _value = value;
            }

            public object Value
            {
                get { return _value; }
                set { _value = value; }
            }

            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }

            /// <summary>
            /// Fixed at construction; ShowItem, GetItemType and the collection-changed handler use
            /// it to tell the three special entries apart.
            /// </summary>
            public OpDropDownItemType Type
            {
                get { return _type; }
            }

            public override string ToString()
            {
                return _text;
            }

            /// <summary>
            /// Lets an entry be used where an OpDropDownItemType is expected; the entry must not be
            /// null, as its field is read directly.
            /// </summary>
            public static implicit operator OpDropDownItemType(OpDropDownEntry item)
            {
                return item._type;
            }

            public TypeCode GetTypeCode()
            {
                return TypeCode.Object;
            }

            public bool ToBoolean(IFormatProvider provider)
            {
                return Convert.ToBoolean(Value);
            }

            public byte ToByte(IFormatProvider provider)
            {
                return Convert.ToByte(Value);
            }

            public char ToChar(IFormatProvider provider)
            {
                return Convert.ToChar(Value);
            }

            public DateTime ToDateTime(IFormatProvider provider)
            {
                return Convert.ToDateTime(Value);
            }

            public decimal ToDecimal(IFormatProvider provider)
            {
                return Convert.ToDecimal(Value);
            }

            public double ToDouble(IFormatProvider provider)
            {
                return Convert.ToDouble(Value);
            }

            public short ToInt16(IFormatProvider provider)
            {
                return Convert.ToInt16(Value);
            }

            public int ToInt32(IFormatProvider provider)
            {
                return Convert.ToInt32(Value);
            }

            public long ToInt64(IFormatProvider provider)
            {
                return Convert.ToInt64(Value);
            }

            public sbyte ToSByte(IFormatProvider provider)
            {
                return Convert.ToSByte(Value);
            }

            public float ToSingle(IFormatProvider provider)
            {
                return Convert.ToSingle(Value);
            }

            public string ToString(IFormatProvider provider)
            {
                return Convert.ToString(Value);
            }

            /// <summary>
            /// Unlike the other conversions, this one passes the format provider on to
            /// Convert.ChangeType.
            /// </summary>
            public object ToType(Type conversionType, IFormatProvider provider)
            {
                return Convert.ChangeType(Value, conversionType, provider);
            }

            public ushort ToUInt16(IFormatProvider provider)
            {
                return Convert.ToUInt16(Value);
            }

            public uint ToUInt32(IFormatProvider provider)
            {
                return Convert.ToUInt32(Value);
            }

            public ulong ToUInt64(IFormatProvider provider)
            {
                return Convert.ToUInt64(Value);
            }
        }

        /// <summary>
        /// A non-null delegate switches CustomDisplay on and a null one switches it off; either way
        /// the collection receives the delegate for its own formatting.
        /// </summary>
        protected internal void SetDisplayFormat(GetDisplayValueDelegate displayDelegate)
        {
            CustomDisplay = displayDelegate != null;
            ((OpDropDownItemCollection)Items).SetDisplayFormat(displayDelegate);

        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal bool CustomDisplay
        {
            get => _customDisplay;
            set => _customDisplay = value;
        }

        /// <inheritdoc />
        [DefaultValue(TextEditStyles.HideTextEditor)]
        public override TextEditStyles TextEditStyle
        {
            get => base.TextEditStyle;
            set => base.TextEditStyle = value;
        }

        /// <inheritdoc />
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            // Display text is chosen in order: the text of a selected special entry; then, with
            // CustomDisplay on, the description of the edit value if it is recognized, or else of
            // the owner's RealEditValue; and finally the base combo-box text.
            if (selectedEntry != null)
                return selectedEntry.Text;

            if (CustomDisplay)
            {
                // The check uses the unwrapped real item, but the description is then asked for
                // with the original edit value.
                if (editValue != null && CanGetItemDescription(editValue.GetRealItem()))
                    return Items.GetItemDescription(editValue);
                OpDropDown dropDown = OwnerEdit;
                if (dropDown != null && dropDown.RealEditValue != null && CanGetItemDescription(dropDown.RealEditValue.GetRealItem()))
                    return Items.GetItemDescription(dropDown.RealEditValue);
            }
            return base.GetDisplayText(format, editValue);
        }

  


        /// <summary>
        /// Sprawdza czy dana wartość wychodzi poza DataSource.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected internal bool IsValueInactive(object value)
        {
            // Null or DBNull values and a missing data source count as active; otherwise the data
            // source decides using the unwrapped real item.
            if (_dropDownDataSource != null && !value.IsNullOrDBNull())
                return _dropDownDataSource.IsValueInactive(value.GetRealItem());
            return false;
        }

        /// <summary>
        /// Dane umieszczane w kontrolce. Mogą być różnego typu.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get
            {
                return _dropDownDataSource;
            }
            set
            {
                // The update brackets clearing and reloading, and Items.Clear also takes out the
                // special entries along with the old data.
                BeginUpdate();
                Items.Clear();

                _isDataSourceLoaded = true;
                _dropDownDataSource = null;
                // Type checks run in order: IDictionary and the generic complex-value collection
                // must come before the plain ICollection test, since those types are also
                // ICollections. Tables and views use column indexes 0 and 1 and get
                // InactiveProperty and InactiveValue, so those two must be set before DataSource.
                if (value is OpDropDownDataSource)
                    _dropDownDataSource = (OpDropDownDataSource)value;
                else if (value is DataTable)
                    _dropDownDataSource = OpDropDownDataSource.Create((DataTable)value, 0, 1, InactiveProperty, InactiveValue);
                else if (value is DataView)
                    _dropDownDataSource = OpDropDownDataSource.Create((DataView)value, 0, 1, InactiveProperty, InactiveValue);
                else if (value is System.Collections.IDictionary)
                    _dropDownDataSource = OpDropDownDataSource.Create((System.Collections.IDictionary)value, InactiveProperty, InactiveValue);
                else if (value is ICollection<Optima.Common.Helpers.IComplexValue>)
                    _dropDownDataSource = OpDropDownDataSource.Create((ICollection<Optima.Common.Helpers.IComplexValue>)value);
                else if (value is System.Collections.ICollection)
                    Items.AddRange((System.Collections.ICollection)value);
                else
                {
                    // Null or any other type leaves the list empty, no data source and the loaded
                    // flag false.
                    _isDataSourceLoaded = false;
                }

                if (_dropDownDataSource != null)
                {
                    // Only the data-source paths call LoadItems, which also installs
                    // GetDisplayTextForValue as the display format.
                    LoadItems();
                }
                EndUpdate();
            }
        }

        /// <summary>
        /// Czy DataSource jest załadowany do RepositoryItemu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDataSourceLoaded
        {
            get { return _isDataSourceLoaded; }
        }

        /// <summary>
        /// Recognizes a value if Items contains it, else if the data source has it as a key, else,
        /// for an IIdentity, if some key has the same ID.
        /// </summary>
        protected bool CanGetItemDescription(object editValue)
        {
            bool result = Items.Contains(editValue);
            if (!result && _dropDownDataSource != null)
            {
                result = _dropDownDataSource.ContainsKey(editValue);
                if (!result && editValue is CDNBase.IIdentity)
                {
                    // W przypadku pobierania wartości asynchronicznie, wartości w kontrolce mogą znajdować się w nowych
                    // instancjach obiektów (np. z konwertera). Zatem Contains bez przerbaki nie służy do determinowania
                    // czy element należy rzycować jako wartość poza datasource
                    int id = ((CDNBase.IIdentity)editValue).ID;
                    // A value with ID 7 that is a different instance from the key with ID 7 fails
                    // both Contains checks but matches here, so the result is true.
                    object element = _dropDownDataSource.Keys.OfType<CDNBase.IIdentity>().FirstOrDefault(d => d.ID == id);
                    result = element != null;
                }
            }
            return result;
        }

        protected override void RaiseCustomDisplayText(DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // Object.Equals treats two nulls as equal and compares boxed values by type and
            // content, so with ValueWithEmptyText set to int 0 an edit value of int 0 shows blank
            // while long 0 does not. Handlers in the base raise still see the blanked text and can
            // change it.
            if (UseValueWithEmptyText && Equals(e.Value, ValueWithEmptyText))
            {
                e.DisplayText = string.Empty;
            }
            base.RaiseCustomDisplayText(e);
        }

        /// <inheritdoc />
        public override void Assign(RepositoryItem item)
        {
            // Items are cleared first so the list ends up built from the source's data and this
            // item's own flags.
            Items.Clear();
            base.Assign(item);
            OpDropDownRepositoryItem t = item as OpDropDownRepositoryItem;
            if (t != null)
            {
                // The source's special entries are different instances from this item's own, so
                // any of them in Items are taken out; the Show setters below then insert this
                // item's own entries.
                RemoveDefaultItem(t._emptyItem);
                RemoveDefaultItem(t._newItem);
                RemoveDefaultItem(t._allItem);

                // Inactive settings are copied before DataSource because the DataSource setter
                // passes them into OpDropDownDataSource.Create. When the source holds an
                // OpDropDownDataSource, its getter returns that object and both items then use the
                // same instance.
                InactiveProperty = t.InactiveProperty;
                InactiveValue = t.InactiveValue;
                if (t.DataSource != null)
                    DataSource = t.DataSource;

                // The Show flags are applied after the data load, so ShowItem puts the special
                // entries at the front ahead of the loaded data.
                ShowAllItem = t.ShowAllItem;
                AllItemText = t.AllItemText;
                AllItemEditValue = t.AllItemEditValue;

                ShowEmptyItem = t.ShowEmptyItem;
                EmptyItemEditValue = t.EmptyItemEditValue;

                ShowNewItem = t.ShowNewItem;
                NewItemEditValue = t.NewItemEditValue;
                NewItemText = t.NewItemText;

                NewItemView = t.NewItemView;
                ImmediatelyShowNewItemView = t.ImmediatelyShowNewItemView;
                ValueWithEmptyText = t.ValueWithEmptyText;
                UseValueWithEmptyText = t.UseValueWithEmptyText;

                BoldItemsCount = t.BoldItemsCount;
                TrimNewItemValue = t.TrimNewItemValue;

                // Handlers are copied by event key, so both repository items call the same
                // subscribers.
                Events.AddHandler(EventAfterEditValueChanged, t.Events[EventAfterEditValueChanged]);
                Events.AddHandler(EventNewItemViewShowing, t.Events[EventNewItemViewShowing]);
                Events.AddHandler(EventNewItemViewClosed, t.Events[EventNewItemViewClosed]);
                Events.AddHandler(EventNewItem, t.Events[EventNewItem]);
            }
        }

        private void RemoveDefaultItem(OpDropDownEntry item)
        {
            if (Items.Contains(item))
                Items.Remove(item);
        }

        protected override object DoParseEditValue(object val, out bool handled)
        {
            // OwnerEdit is read every time, so parsing expects an OpDropDown owner.
            previousSelectedItem = OwnerEdit.SelectedItemCore;
            // An entry parses to its Value; only inside a parse-selection bracket is it also
            // remembered as selectedEntry, and the keep flag lets the next raw-value parse keep
            // it.
            if (val != null && val is OpDropDownEntry)
            {
                OpDropDownEntry item = (OpDropDownEntry)val;
                val = item.Value;
                if (_parseSelection)
                {
                    selectedEntry = item;
                    this._keepSelectedEntry = true;
                }
            }
            else if(!_suppressLookup)
            {
                // A raw value equal to a visible special entry's edit value is parsed again as
                // that entry, checked in the order All, Empty, New. With all edit values left null
                // and both ShowAllItem and ShowEmptyItem on, null parses as the all entry.
                if (ShowAllItem && Equals(val, AllItemEditValue))
                {
                    return DoParseEditValue(_allItem, out handled);
                }
                if (ShowEmptyItem && Equals(val, EmptyItemEditValue))
                {
                    return DoParseEditValue(_emptyItem, out handled);
                }
                // The new entry is matched only for a non-null value.
                if (ShowNewItem && Equals(val, NewItemEditValue) && val != null)
                {
                    return DoParseEditValue(_newItem, out handled);
                }
                else if (!(selectedEntry != null && Equals(selectedEntry.Value, val)) || !_keepSelectedEntry)
                {
                    selectedEntry = null;
                }
                _keepSelectedEntry = false;
            }
            else if(val is string && TextEditStyle == TextEditStyles.Standard && TrimControlInputInStandardTextEditStyle)
            {
                val = ((string)val).TrimEndControlInput();
            }
            return base.DoParseEditValue(val, out handled);
        }

        protected override void OnItems_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            // If a special entry is removed while its Show flag is still on, ShowItem puts it
            // straight back at its fixed index, so it stays in the list until the flag is turned
            // off.
            OpDropDownEntry item = e.Element as OpDropDownEntry;
            if (item != null && e.Action == System.ComponentModel.CollectionChangeAction.Remove)
            {
                if (IsItemVisible(item.Type))
                {
                    ShowItem(item.Type);
                }
            }
            base.OnItems_CollectionChanged(sender, e);
        }

        private void ShowItem(OpDropDownItemType type)
        {
            // Nothing happens in design mode, so special entries are not added to Items there.
            if (!DesignModeCheck.DesignMode)
            {
                OpDropDownEntry item = GetStaticItemByType(type);
                bool isVisible = IsItemVisible(type);

                if (isVisible && !Items.Contains(item))
                {
                    // The index assumes that any earlier special entries are already in place;
                    // RefreshSpecialItems therefore goes Empty, New, All.
                    Items.Insert(GetSpecialItemIndex(type), item);
                }
                else if (!isVisible && Items.Contains(item))
                {
                    Items.Remove(item);
                }
            }
        }

        internal void RefreshSpecialItems()
        {
            ShowItem(OpDropDownItemType.Empty);
            ShowItem(OpDropDownItemType.New);
            ShowItem(OpDropDownItemType.All);
        }

        /// <summary>
        /// The empty entry is at 0, the new entry after it, and the all entry after both. With
        /// Empty and All shown but New hidden, Empty is 0, New is -1 and All is 1; any other type
        /// gets the first data index, here 2, or -1 when Items holds no more than 2 rows.
        /// </summary>
        internal int GetSpecialItemIndex(OpDropDownItemType type)
        {
            switch (type)
            {
                case OpDropDownItemType.All:
                    return ShowAllItem ? Convert.ToInt32(ShowEmptyItem) + Convert.ToInt32(ShowNewItem) : -1;

                case OpDropDownItemType.New:
                    return ShowNewItem ? Convert.ToInt32(ShowEmptyItem) : -1;

                case OpDropDownItemType.Empty:
                    return ShowEmptyItem ? 0 : -1;

                default:
                    int result = Convert.ToInt32(ShowAllItem) + Convert.ToInt32(ShowEmptyItem) + Convert.ToInt32(ShowNewItem);
                    return result < Items.Count ? result : -1;
            }
        }

        private bool IsItemVisible(OpDropDownItemType type)
        {
            switch (type)
            {
                case OpDropDownItemType.All:
                    return ShowAllItem;

                case OpDropDownItemType.New:
                    return ShowNewItem;

                case OpDropDownItemType.Empty:
                    return ShowEmptyItem;

                default:
                    return true;
            }
        }

        private OpDropDownEntry GetStaticItemByType(OpDropDownItemType type)
        {
            switch (type)
            {
                case OpDropDownItemType.All:
                    return _allItem;

                case OpDropDownItemType.New:
                    return _newItem;

                case OpDropDownItemType.Empty:
                    return _emptyItem;

                default:
                    return null;
            }
        }
        /// <summary>
        /// Zwraca typ aktualnie wybranego elementu.
        /// </summary>
        public OpDropDownItemType GetSelectedItemType()
        {
            // selectedEntry takes priority over the owner's SelectedItem; anything that is not an
            // OpDropDownEntry counts as Custom.
            return GetItemType(selectedEntry ?? OwnerEdit.SelectedItem);
        }

        internal OpDropDownItemType GetItemType(object item)
        {
            OpDropDownEntry staticItem = item as OpDropDownEntry;
            return staticItem != null ? staticItem.Type : OpDropDownItemType.Custom;
        }

        /// <summary>
        /// These are plain flags rather than counters, so after nested Begin calls the first End
        /// clears the flag.
        /// </summary>
        internal void BeginParseSelection()
        {
            _parseSelection = true;
        }

        internal void EndParseSelection()
        {
            _parseSelection = false;
        }

        internal void BeginSuppressLookup()
        {
            _suppressLookup = true;
        }

        internal void EndSuppressLookup()
        {
            _suppressLookup = false;
        }

        internal object FindEntryByText(string text, object editValue)
        {
            // With lookup suppressed no text is mapped to an entry.
            if (!_suppressLookup)
            {
                // Text maps to a special entry only when nothing is selected and the edit value is
                // null; the empty entry matches empty text.
                if (selectedEntry == null && editValue == null)
                {
                    if (ShowAllItem && Equals(text, AllItemText))
                        return _allItem;
                    if (ShowEmptyItem && Equals(text, string.Empty))
                        return _emptyItem;
                    if (ShowNewItem && Equals(text, NewItemText))
                        return _newItem;
                }
                // Otherwise the current special entry is returned if its text equals the typed
                // text, and null in every other case.
                if (selectedEntry != null && Equals(selectedEntry.Text, text))
                {
                    return selectedEntry;
                }
            }
            return null;
        }

        /// <summary>
        /// Lets internal callers raise the base menu event directly, skipping any override.
        /// </summary>
        internal void RaiseBeforeShowMenuBase(BeforeShowMenuEventArgs args)
        {
            base.RaiseBeforeShowMenu(args);
        }
        /// <summary>
        /// Załadowanie elementów z datasource.
        /// </summary>
        private void LoadItems()
        {
            // Only ActiveKeys go into the visible list, while display lookups below use
            // ContainsKey and Keys on the data source.
            Items.AddRange(_dropDownDataSource.ActiveKeys);
            SetDisplayFormat(GetDisplayTextForValue);
        }

        internal string GetDisplayTextForValue(object item)
        {
            // Special entries, and any value when there is no data source, use their own ToString.
            if (item is OpDropDownEntry || _dropDownDataSource == null)
                return item.ToString();

            // Lookup order: the item as a key, then its unwrapped real item, then for an IIdentity
            // the first key with the same ID; if all of these fail, the real item's own text is
            // returned.
            if (_dropDownDataSource.ContainsKey(item))
            {
                return _dropDownDataSource[item].Value.ToString();
            }
            else
            {
                item = item.GetRealItem();
                if (_dropDownDataSource.ContainsKey(item))
                {
                    return _dropDownDataSource[item].Value.ToString();
                }
                if (item is CDNBase.IIdentity)
                {
                    int id = ((CDNBase.IIdentity)item).ID;
                    item = _dropDownDataSource.Keys.OfType<CDNBase.IIdentity>().FirstOrDefault(d => d.ID == id);
                    if (item != null)
                    {
                        return _dropDownDataSource[item].Value.ToString();
                    }
                }
                // This is reached with null only when the ID search found nothing, and then the
                // text is empty.
                return item == null ? string.Empty : item.ToString();
            }
        }

        internal bool IsNewItemSelected()
        {
            return GetSelectedItemType() == OpDropDownItemType.New;
        }

        internal bool ShowNewItemView()
        {
            bool showNewItemViewShown = false;
            // Runs only when a view id is set and no new-item view is already open.
            if (NewItemView != 0 && !_showingNewItemView)
            {
                // Copied now because each DoParseEditValue call overwrites previousSelectedItem,
                // and parsing can run while the view is open.
                object oldEditValue = previousSelectedItem;
                try
                {
                    OpForm parent = this.OwnerEdit.FindForm() as OpForm;
                    if (parent != null)
                    {
                        ViewManager manager = parent.Context.ViewManager;
                        IView newView = manager.CreateView(this.NewItemView);

                        using (ViewShowEventArgs showArgs = new ViewShowEventArgs(newView))
                        {
                            _showingNewItemView = true;
                            this.OnNewItemViewShowing(showArgs);
                            // The created view is cast to OpForm; if the cast fails, the finally
                            // block still restores the old selection.
                            OpForm newForm = (OpForm)newView;
                            // The |= keeps the flag true after the form has been shown once, even
                            // when it later hides on closing.
                            newForm.VisibleChanged += (sender, e) =>
                            {
                                showNewItemViewShown |= newForm.Visible;
                            };
                            if (!showArgs.Cancel)
                            {
                                DialogResult result = DialogResult.None;
                                // FormClosed records the dialog result for the ViewClosed handler
                                // and for the check after ShowModal, and frees the reentry guard.
                                newForm.FormClosed += delegate
                                {
                                    result = newForm.DialogResult;
                                    this._showingNewItemView = false;
                                };
                                newForm.ViewClosed += (sender, e) =>
                                {
                                    OnNewItemViewClosed(new ViewCloseEventArgs(newView, result));
                                };
                                
                                // The result is read after this call; it holds the form's dialog
                                // result only if FormClosed has already run, and otherwise stays
                                // None.
                                manager.ShowModal(parent, newForm);

                                // A cancelled dialog counts as not shown, so the caller gets false
                                // and the old selection is restored.
                                if (result == DialogResult.Cancel)
                                {
                                    showNewItemViewShown = false;
                                    _showingNewItemView = false;
                                }
                            }
                            else
                            {
                                _showingNewItemView = false;
                            }
                        }
                    }
                }
                finally
                {
                    // If the view was never shown, was cancelled, or NewItemRestoreOldValue is
                    // set, the selection from before the parse is pushed back into the owner and
                    // its text refreshed.
                    if (!showNewItemViewShown || this.NewItemRestoreOldValue)
                    {
                        this.OldItemSelect(true, oldEditValue);
                    }
                    if (!showNewItemViewShown)
                        _showingNewItemView = false;
                }
            }
            return showNewItemViewShown;
        }

        internal bool TryRaiseNewItem()
        {
            // Only string edit values, which is what typed text yields, can raise NewItem; other
            // values return false.
            string text = ((BaseEdit)this.OwnerEdit)?.EditValue as string;
            if (text != null)
            {
                if (this.TrimNewItemValue)
                {
                    text = text.Trim();
                }

                // Text that is empty after optional trimming, or already in Items, raises nothing;
                // with TrimNewItemValue on, " abc " is checked and reported as "abc". The return
                // value is the handlers' Cancel flag.
                if (!string.IsNullOrEmpty(text) && !this.Items.Contains(text))
                {
                    NewDropDownItemEventArgs args = new NewDropDownItemEventArgs(text);
                    this.OnNewItem(args);
                    return args.Cancel;
                }
            }
            return false;
        }

        /// <summary>
        /// Raises the edit value changing event.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs" /> instance containing the event data.</param>
        protected override void RaiseEditValueChanging(ChangingEventArgs e)
        {
            base.RaiseEditValueChanging(e);
            // When a handler cancels the change, selectedEntry is reset from previousSelectedItem
            // without touching the owner control.
            if (((CancelEventArgs)e).Cancel)
                OldItemSelect();
        }

        private void OldItemSelect(bool with = false, object showNewItemViewShown = null)
        {
            // The second parameter holds the item to restore; when null, previousSelectedItem is
            // used. selectedEntry becomes that item if it is an entry, and null otherwise.
            object item = showNewItemViewShown ?? this.previousSelectedItem;
            this.selectedEntry = item as OpDropDownEntry;
            // Only with the first argument true, and with an owner present, is the item pushed
            // into the owner and its display text refreshed.
            if (with && this.OwnerEdit != null)
            {
                this.OwnerEdit.SelectedItem = item;
                this.OwnerEdit.RefreshDisplayText();
            }
        }

        /// <summary>
        /// Właściciel edytora, przeważnie OpDropDown.
        /// </summary>
        [Browsable(false)]
        public new OpDropDown OwnerEdit
        {
            // Returns null when the owner is missing or is not an OpDropDown.
            get { return base.OwnerEdit as OpDropDown; }
        }

        [DefaultValue(false)]
        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            set
            {
                base.ReadOnly = value;
                // Runs after the base change so the owner's tab stop matches the new read-only
                // state.
                ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
            }
        }

        /// <inheritdoc />
        [DefaultValue(true)]
        public override bool ValidateOnEnterKey
        {
            get { return base.ValidateOnEnterKey; }
            set { base.ValidateOnEnterKey = value; }
        }

        internal OpDropDownItemCollection GetOpItemCollection()
        {
            return Items as OpDropDownItemCollection;
        }

        protected override void RaiseSelectedIndexChanged(System.EventArgs e)
        {
            base.RaiseSelectedIndexChanged(e);
            // After the base event, the owner is asked to refresh its filtering with false; an
            // owner must be present.
            OwnerEdit.RaiseRefreshFiltering(false);
        }

        /// <summary>
        /// Zdarzenie wywołane chwilę po ustawieniu nowej wartości kontrolki.
        /// </summary>
        public event EventHandler AfterEditValueChanged
        {
            add { this.Events.AddHandler(EventAfterEditValueChanged, value); }

            remove { this.Events.RemoveHandler(EventAfterEditValueChanged, value); }
        }

        private static readonly object EventAfterEditValueChanged = new object();

        /// <summary>
        /// Metoda wykonującza chwilę po ustawieniu nowej wartości kontrolki.
        /// </summary>
        public void OnAfterEditValueChanged(EventArgs e)
        {
            // Unlike the other events here, the sender passed to handlers is the owner editor, not
            // the repository item.
            if ((this.Events[EventAfterEditValueChanged] is EventHandler handler))
                handler(OwnerEdit, e);
        }

        /// <summary>
        /// Raises the edit value changed event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected override void RaiseEditValueChangedCore(EventArgs e)
        {
            base.RaiseEditValueChangedCore(e);
            // Raised right after the base edit-value-changed event, so these handlers run after
            // the standard subscribers.
            OnAfterEditValueChanged(e);
        }

        internal bool GetNullInputAllowed()
        {
            // Makes the protected base setting readable for internal callers.
            return base.IsNullInputAllowed;
        }

        /// <summary>
        /// Liczba pogrubionych elementów na na rozwijanej liście.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(0)]
        [Description("Liczba pogrubionych elementów na na rozwijanej liście")]
        public int BoldItemsCount
        {
            get => _boldItemsCount;
            set => _boldItemsCount = value;
        }

        /// <inheritdoc />
        protected override void RaiseDropDownCustomDrawItem(ListBoxDrawItemEventArgs e)
        {
            // Bold rows start after the visible special entries. With All and Empty shown and
            // BoldItemsCount 3, rows 2, 3 and 4 are bold.
            int boldItemsStart = 0;
            boldItemsStart += ShowAllItem ? 1 : 0;
            boldItemsStart += ShowEmptyItem ? 1 : 0;
            boldItemsStart += ShowNewItem ? 1 : 0;
            if (e.Index >= boldItemsStart && e.Index < (BoldItemsCount + boldItemsStart))
            {
                // A new bold Font is created each time a bold row is drawn.
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }

            // Colors are looked up by the drawn item through the dictionary's Equals and hash
            // code, and applied before the base raise so handlers can still change them.
            if (_itemColors.TryGetValue(e.Item, out Color itemColor))
            {
                e.Appearance.ForeColor = itemColor;
            }
            base.RaiseDropDownCustomDrawItem(e);
        }

        IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit { get; set; }

        private readonly IDictionary<object, System.Drawing.Color> _itemColors = new Dictionary<object, System.Drawing.Color>();

        /// <summary>
        /// Setting a color again for the same item replaces the old one; entries are only added or
        /// overwritten, never removed here.
        /// </summary>
        public void SetCustomItemColor(object item, System.Drawing.Color color)
        {
            _itemColors[item] = color;
        }

        /// <summary>
        /// Dodanie niestandardowej obsługi podczas rysowania elementu edytora.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpDropDownRepositoryItem_CustomDrawButton(object sender, CustomDrawButtonEventArgs e)
        {
            // When background drawing is off, the button is drawn without background and marked
            // handled so the default painting is skipped.
            if (!DrawEditorButtonBackground)
            {
                e.Info.DrawBackground = false;
                e.Painter.DrawObject(e.Info);
                e.Handled = true;
            }
        }

        static OpDropDownRepositoryItem()
        {
            // The static constructor runs once, before the type is first used, so the editor is
            // registered before any instance exists.
            Register();
        }

        /// <inheritdoc />
        public OpDropDownRepositoryItem()
        {
            // These starting values match the DefaultValue attributes: InactiveValue 1,
            // HideTextEditor style, Enter-key validation and standard-style trimming on.
            _customDisplay = false;
            _showNewItem = false;
            _showAllItem = false;
            _showEmptyItem = false;

            _dropDownDataSource = null;
            _inactiveProperty = String.Empty;
            _inactiveValue = 1;
            _newItemViewId = 0;
            _immediatelyShowNewItemView = false;

            _valueWithEmptyText = null;
            _useValueWithEmptyText = false;
            _isDataSourceLoaded = false;
            _newItemRestoreOldValue = false;
            TextEditStyle = TextEditStyles.HideTextEditor;
            ValidateOnEnterKey = true;
            _trimControlInputInStandardTextEditStyle = true;
            _trimNewItemValue = false;
            _boldItemsCount = 0;
            // The helper is given this item and is reattached whenever the owner editor changes.
            _errorTextHelper = new ErrorTextHelper(this);

            // The item subscribes to its own button draw event so DrawEditorButtonBackground takes
            // effect.
            this.CustomDrawButton += OpDropDownRepositoryItem_CustomDrawButton;
        }

        /// <inheritdoc />
        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();
            // Called after the base update so the helper reattaches to the new owner.
            _errorTextHelper.Retatch();
        }

        public static void Register()
        {
            // Ties the name "OpDropDown" to the editor, repository item, view info and painter
            // types; EditorTypeName returns the same name, and the two must agree for the registry
            // to find this editor.
            EditorRegistrationInfo.Default.Editors.Add(
                new  DevExpress.XtraEditors.Registrator.EditorClassInfo(
                    "OpDropDown",
                    typeof(OpDropDown),
                    typeof(OpDropDownRepositoryItem),
                    typeof(OpDropDownViewInfo),
                    new OpButtonEditPainter(),
                    true,
                    DevExpress.XtraEditors.Registrator.EditImageIndexes.ComboBoxEdit,
                    typeof(DevExpress.Accessibility.ComboBoxEditAccessible)
                ));
        }

        /// <inheritdoc />
        public override string EditorTypeName
        {
            get { return "OpDropDown"; }
        }
    }
}

/*
 * Defines two DevExpress repository items, one for a date editor and one for a multi-column
 * drop-down, and registers each with its editor, view-info and painter types in DevExpress's
 * global editor registry from its static constructor. Both re-attach an error-text helper whenever
 * the owning editor changes. Both raise an extra AfterEditValueChanged event after the base
 * EditValueChanged event and copy its handlers in Assign. The date item treats empty, out-of-range
 * and null-date values as null and manages an extra spin button. The drop-down item can keep free
 * text that is not in the data source, held in nonExistingInput, and it suppresses change events
 * while it clears the edit value itself.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Helpers;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors.Registrator;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.Utils;

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    [UserRepositoryItem("Register")]
    public class OpDateEditRepositoryItem : RepositoryItemDateEdit, IGridColumnRepositoryItem
    {
        private static readonly DateTime defaultMinValue = DateTimeExtensions.DefaultMinValue;
        private static readonly DateTime defaultMaxValue = DateTimeExtensions.DefaultMaxValue;
        internal DateTime NullDateValue = DateTimeExtensions.NullDateTime;

        private readonly ErrorTextHelper errorTextHelper;

        /// <summary>
        /// Keys into the inherited Events handler list, so handlers are stored per item rather than
        /// per instance field.
        /// </summary>
        private static readonly object eventAfterEditValueChanged = new object();
        private static readonly object eventDateReadOnlyChanged = new object();
        private EditorButton spinButton;
        private SpinStyles spinStyle = SpinStyles.Horizontal;
        private bool showSpin = true;

        /// <summary>
        /// Starts unset; whatever sets it goes through the IGridColumnRepositoryItem interface.
        /// </summary>
        IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit { get; set; } = null;

        static OpDateEditRepositoryItem()
        {
            Register();
        }

        public OpDateEditRepositoryItem()
        {
            errorTextHelper = new ErrorTextHelper(this);
            // NullDate is set from the instance field here, so a change to NullDateValue made
            // after construction does not reach NullDate.
            NullDate = NullDateValue;
            MinValue = defaultMinValue;
            MaxValue = defaultMaxValue;
            VistaDisplayMode = DefaultBoolean.True;
            // At this point the button list decides the outcome: UpdateSpinButtons does nothing
            // when there are no buttons, in design mode or while loading, and EndInit calls it
            // again once loading ends.
            UpdateSpinButtons();
        }

        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();
            errorTextHelper.Retatch();
        }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpDateEdit", typeof(OpDateEdit), typeof(OpDateEditRepositoryItem), typeof(OpDateEditViewInfo), new OpButtonEditPainter(),
                true, EditImageIndexes.DateEdit, typeof(PopupEditAccessible)));
        }

        public override string EditorTypeName
        {
            get
            {
                return "OpDateEdit";
            }
        }

        /// <summary>
        /// This and RemoveValueChangedHandler use the same key that RaiseValueChanged reads, so the
        /// handlers added here are the ones RaiseValueChanged calls.
        /// </summary>
        internal void AddValueChangedHandler(EventHandler value)
        {
            Events.AddHandler(eventDateReadOnlyChanged, value);
        }

        internal void RemoveValueChangedHandler(EventHandler value)
        {
            Events.RemoveHandler(eventDateReadOnlyChanged, value);
        }

        protected override MaskProperties CreateMaskProperties()
        {
            return new OpDateEditMaskProperties();
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var itemEx = item as OpDateEditRepositoryItem;
            if (itemEx != null)
            {
                // Adds the source item's whole AfterEditValueChanged delegate chain, so handlers
                // on a template item also fire on the copy.
                Events.AddHandler(eventAfterEditValueChanged, itemEx.Events[eventAfterEditValueChanged]);
                ShowSpin = itemEx.ShowSpin;
                // The source's spin index is looked up in this item's own Buttons, so the copy
                // reuses the button at that position instead of creating a second spin button.
                if (itemEx.ShowSpin && itemEx.SpinButtonIndex >= 0)
                {
                    spinButton = Buttons[itemEx.SpinButtonIndex];
                }
                else
                {
                    UpdateSpinButtons();
                }
            }
        }

        protected override bool IsNullInputAllowed
        {
            get
            {
                // An explicit True or False wins; with Default, null input is allowed only when
                // the owner is an OpDateEdit, so an item with no owner, such as one inside a grid,
                // does not allow it.
                switch (AllowNullInput)
                {
                    case DefaultBoolean.True:
                        return true;
                    case DefaultBoolean.False:
                        return false;
                }

                return OwnerEdit != null;
            }
        }

        internal bool GetNullInputAllowed()
        {
            return IsNullInputAllowed;
        }

        protected override bool IsNullValue(object editValue)
        {
            // A DateTime counts as null when it is outside MinValue to MaxValue or IsNullDate
            // holds for it. For example, with the default MinValue of 1900/01/02 the NullDate
            // 1899/12/30 is out of range and is treated as null.
            return (base.IsNullValue(editValue) || string.Empty.Equals(editValue)) || (editValue is DateTime && (!((DateTime)editValue).Between(MinValue, MaxValue) || ((DateTime)editValue).IsNullDate()));
        }

        [DefaultValue(typeof(DateTime), "1899/12/30")]
        public override object NullDate
        {
            get { return base.NullDate; }
            set { base.NullDate = value; }
        }

        public bool IsVistaDisplayMode() { return base.IsVistaDisplayMode(); }


        public bool IsNullValue(DateTime dateTime)
        {
            return this.IsNullValue((object)dateTime);
        }

        [Category("Behavior")]
        [Description("Gets or sets the editor's maximum value.")]
        [DefaultValue(typeof(DateTime), "2100/12/30 23:59:59")]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime MaxValue
        {
            get { return base.MaxValue; }
            // Setters pass values through ToDayEnd and ToDayStart, so the stored bound can differ
            // from the value assigned.
            set { base.MaxValue = value.ToDayEnd(); }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Category("Behavior")]
        [Description("Gets or sets the editor's minimum value.")]
        [DefaultValue(typeof(DateTime), "1900/01/02")]
        public DateTime MinValue
        {
            get { return base.MinValue; }
            set { base.MinValue = value.ToDayStart(); }
        }

        /// <summary>
        /// True only when null input is allowed for this item and the value also passes
        /// IsNullValue.
        /// </summary>
        public bool AllowNullValue(object value)
        {
            return IsNullInputAllowed && IsNullValue(value);
        }

        protected internal DateTime CorrectValue(DateTime dateTime) { return base.CorrectValue(dateTime); }

        [Browsable(false)]
        public OpDateEdit OwnerEdit
        {
            get { return base.OwnerEdit as OpDateEdit; }
        }

        [DefaultValue(false)]
        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            set
            {
                base.ReadOnly = value;
                ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
            }
        }

        /// <summary>
        /// Always true, so the base disables buttons when the editor is read-only; IsButtonEnabled
        /// adds the same read-only rule for the spin button.
        /// </summary>
        protected override bool ForceDisableButtonOnReadOnly { get { return true; } }
        protected internal bool IsNowReadOnly { get { return base.IsNowReadOnly; } }

        protected override object DoParseEditValue(object val, out bool handled)
        {
            var result = base.DoParseEditValue(val, out handled);

            // Empty strings and DBNull become NullDate only when the base parser has not already
            // handled the value.
            if (!handled)
            {
                if ((val is string && string.IsNullOrEmpty((string)val)) || val is DBNull)
                {
                    result = NullDate;
                }
            }

            return result;
        }

        protected override void RaiseCustomDisplayText(CustomDisplayTextEventArgs e)
        {
            // jeśli data jest spoza minimum/maksimum to domyślnie wyświetla jakieś strania rzeczy
            // dlatego tu robimy korekte jeśli jesteśmy w trybie in place
            if (e.Value is DateTime)
            {
                DateTime dt = (DateTime)e.Value;
                // The check uses the fixed default bounds, not the configured MinValue and
                // MaxValue, and excludes the bounds themselves; the base call below still lets
                // event handlers replace the empty text.
                if ((InPlace && !dt.IsBetweenExclusive(defaultMinValue, defaultMaxValue)))
                {
                    e.DisplayText = string.Empty;
                }
            }

            base.RaiseCustomDisplayText(e);
        }

        protected bool InPlace
        {
            get
            {
                // Having no OpDateEdit owner also counts as in-place.
                return OwnerEdit == null || OwnerEdit.InplaceType == InplaceType.Grid;
            }
        }

        [DefaultValue(DefaultBoolean.True)]
        public override DefaultBoolean VistaDisplayMode
        {
            get
            {
                return base.VistaDisplayMode;
            }
            set
            {
                base.VistaDisplayMode = value;
            }
        }


        [DXCategory("Appearance")]
        [DefaultValue(CalendarView.Classic)]
        [SmartTagProperty("Calendar View", "", SmartTagActionType.CloseAfterExecute)]
        public CalendarView CalendarView
        {
            get { return base.CalendarView; }
            set { base.CalendarView = value; }
        }

        public event EventHandler AfterEditValueChanged
        {
            add
            {
                Events.AddHandler(eventAfterEditValueChanged, value);
            }
            remove
            {
                Events.RemoveHandler(eventAfterEditValueChanged, value);
            }
        }

        public void OnAfterEditValueChanged(EventArgs e)
        {
            // The delegate is read fresh on each call, so handlers added or removed through the
            // event accessors take effect on the next raise.
            EventHandler handler = Events[eventAfterEditValueChanged] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected override void RaiseEditValueChangedCore(EventArgs e)
        {
            // Ordinary EditValueChanged handlers run first and AfterEditValueChanged handlers run
            // after them, so later code sees what earlier handlers did.
            base.RaiseEditValueChangedCore(e);
            OnAfterEditValueChanged(e);
        }


        [Category("Appearance")]
        [Description("Czy pokazywać przyciski spin")]
        [DefaultValue(true)]
        public bool ShowSpin
        {
            get { return showSpin; }
            set
            {
                // Skips the rebuild when the value does not change.
                if (showSpin != value)
                {
                    showSpin = value;
                    UpdateSpinButtons();
                }
            }
        }

        [Browsable(false)]
        public int SpinButtonIndex
        {
            get
            {
                // Returns -1 while the spin button has not been created or is not in Buttons.
                return Buttons.IndexOf(spinButton);
            }
        }

        [Browsable(false)]
        [DefaultValue(SpinStyles.Horizontal)]
        public SpinStyles SpinStyle
        {
            get
            {
                return spinStyle;
            }
            set
            {
                spinStyle = value;
            }
        }

        internal void RaiseValueChanged()
        {
            EventHandler hanlder = Events[eventDateReadOnlyChanged] as EventHandler;
            if (hanlder != null)
                hanlder(this, EventArgs.Empty);
        }

        private void UpdateSpinButtons()
        {
            // BeginUpdate and EndUpdate batch the button-list changes.
            if (!DesignModeCheck.DesignMode && !IsLoading && Buttons.Count > 0)
            {
                BeginUpdate();
                CreateStepButton();
                spinButton.Visible = showSpin;
                EndUpdate();
            }
        }

        private void CreateStepButton()
        {
            // The button is created only once and reused on every later call.
            if (spinButton == null)
            {
                spinButton = new EditorButton
                {
                    IsDefaultButton = true,
                    Kind = ButtonPredefines.Up,
                    Visible = false,
                };
            }
            // The Contains check keeps repeated calls from adding the button twice; when it is
            // added, any Combo button moves to the left side.
            if (!Buttons.Contains(spinButton))
            {
                Buttons.Add(spinButton);
                var btnLeft = Buttons.OfType<EditorButton>().FirstOrDefault(b => b.Kind == ButtonPredefines.Combo);
                if (btnLeft != null)
                    btnLeft.IsLeft = true;
            }
        }

        protected override bool IsButtonEnabled(EditorButton button)
        {
            var result = base.IsButtonEnabled(button);

            // The spin button is additionally disabled whenever ReadOnly is true, even if the base
            // would enable it.
            if (result && button == spinButton)
            {
                result = !ReadOnly;
            }

            return result;
        }

        public override void EndInit()
        {
            base.EndInit();
            UpdateSpinButtons();
        }

        /// <summary>
        /// Returns the base enablement only, without the spin-button read-only rule applied in
        /// IsButtonEnabled.
        /// </summary>
        internal bool enabledButtonTest(EditorButton a) => base.IsButtonEnabled(a);
    }

    [Editor(typeof(Optima.Common.View.WinForms.Design.Editors.OpDropDownColumnInfoCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class OpDropDownColumnInfoCollection : LookUpColumnInfoCollection
    {
        /// <summary>
        /// Makes new columns, including those added in the designer, of type
        /// OpMultiColumnDropDownColumnInfo.
        /// </summary>
        public override LookUpColumnInfo CreateColumn()
        {
            return new OpMultiColumnDropDownColumnInfo();
        }
    }

    [UserRepositoryItem("Register")]
    public class OpMultiColumnDropDownRepositoryItem : RepositoryItemLookUpEdit, IGridColumnRepositoryItem
    {
        private readonly ErrorTextHelper errorTextHelper;

        /// <summary>
        /// nonExistingInput holds the free text currently shown. lastNoExistingInput is that text
        /// as last recorded, and RaiseEditValueChangedCore compares the two. The two flags are set
        /// only while the item changes the edit value itself.
        /// </summary>
        private bool acceptNonExistingValues = false;
        private string nonExistingInput = string.Empty;
        private string lastNoExistingInput = string.Empty;
        private bool doNotAcceptNonExisting = false;
        private bool ignoreProcessNewValue = false;
        private static readonly object eventAfterEditValueChanged = new object();

        IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit { get; set; } = null;

        static OpMultiColumnDropDownRepositoryItem()
        {
            Register();
        }

        public OpMultiColumnDropDownRepositoryItem()
        {
            errorTextHelper = new ErrorTextHelper(this);
            NullText = string.Empty;
        }

        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();
            errorTextHelper.Retatch();
        }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpMultiColumnDropDown", typeof(OpMultiColumnDropDown), typeof(OpMultiColumnDropDownRepositoryItem), typeof(OpMultiColumnDropDownViewInfo), new OpButtonEditPainter(),
                true, EditImageIndexes.LookUpEdit, typeof(PopupEditAccessible)));
        }

        public override string EditorTypeName
        {
            get
            {
                return "OpMultiColumnDropDown";
            }
        }

        [Localizable(true)]
        [DXCategory("Data")]
        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpDropDownColumnInfoCollection Columns
        {
            // Depends on CreateColumns returning an OpDropDownColumnInfoCollection; otherwise this
            // is null.
            get { return base.Columns as OpDropDownColumnInfoCollection; }
        }

        [Browsable(false)]
        public OpMultiColumnDropDown OwnerEdit
        {
            get { return base.OwnerEdit as OpMultiColumnDropDown; }
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var itemEx = item as OpMultiColumnDropDownRepositoryItem;
            if (itemEx != null)
            {
                Events.AddHandler(eventAfterEditValueChanged, itemEx.Events[eventAfterEditValueChanged]);
            }
        }

        [DefaultValue(false)]
        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            set
            {
                base.ReadOnly = value;
                ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
            }
        }

        protected override object DoParseEditValue(object val, out bool handled)
        {
            var result = base.DoParseEditValue(val, out handled);

            // TrimEndControlInput is applied only to string results in Standard text-edit style.
            if (result is string && TextEditStyle == TextEditStyles.Standard)
            {
                result = ((string)result).TrimEndControlInput();
            }

            return result;
        }

        protected override LookUpColumnInfoCollection CreateColumns()
        {
            return new OpDropDownColumnInfoCollection();
        }

        protected override MaskProperties CreateMaskProperties()
        {
            return new OpMaskProperties();
        }

        /// <summary>
        /// Matches the empty NullText set by the constructor, so the designer writes NullText only
        /// when it is not empty.
        /// </summary>
        protected override bool ShouldSerializeNullText()
        {
            return !string.IsNullOrEmpty(NullText);
        }

        public event EventHandler AfterEditValueChanged
        {
            add
            {
                Events.AddHandler(eventAfterEditValueChanged, value);
            }
            remove
            {
                Events.RemoveHandler(eventAfterEditValueChanged, value);
            }
        }

        public void OnAfterEditValueChanged(EventArgs e)
        {
            EventHandler handler = Events[eventAfterEditValueChanged] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        protected override void RaiseEditValueChangedCore(EventArgs e)
        {
            // && binds tighter than ||, so events are suppressed during internal clears, or when
            // free text is accepted, the owner's value is null or free text exists, and that text
            // equals the last recorded text. For example, with "abc" both current and recorded
            // nothing is raised; after the user types "abcd" the two differ and the event fires.
            var doNotRaiseEvent =
                doNotAcceptNonExisting ||
                AcceptNonExistingValues && (OwnerEdit != null && OwnerEdit.EditValue == null || !string.IsNullOrEmpty(nonExistingInput)) && nonExistingInput == lastNoExistingInput;

            if (!doNotRaiseEvent)
            {
                base.RaiseEditValueChangedCore(e);
                OnAfterEditValueChanged(e);
            }
        }

        [Category("Behavior")]
        [Description("Czy akceptować wartości nieistniejące w źródle danych?")]
        [DefaultValue(false)]
        public bool AcceptNonExistingValues
        {
            get
            {
                return acceptNonExistingValues;
            }
            set
            {
                if (value != acceptNonExistingValues)
                {
                    // The text is cleared before the flag is turned off, because
                    // TrySetNonExistingValue does nothing unless AcceptNonExistingValues is still
                    // true.
                    if (!value)
                    {
                        TrySetNonExistingValue(string.Empty);
                    }

                    acceptNonExistingValues = value;
                }
            }
        }

        internal bool HasNonExistingText()
        {
            return !string.IsNullOrEmpty(nonExistingInput);
        }

        internal bool TrySetNonExistingValue(string value)
        {
            // Returns false, changing nothing, when free text is not accepted or the text is
            // unchanged.
            if (AcceptNonExistingValues && nonExistingInput != value)
            {
                nonExistingInput = value;
                if (OwnerEdit != null)
                {
                    if (OwnerEdit.EditValue != null)
                    {
                        // The flag suppresses the change event caused by clearing the value; the
                        // single event for the new text is raised below.
                        doNotAcceptNonExisting = true;
                        OwnerEdit.EditValue = null;
                        doNotAcceptNonExisting = false;
                    }

                    OwnerEdit.SetSearchText(value);
                }

                // Raised before UpdateLastNonExisting records the new text, so the comparison in
                // RaiseEditValueChangedCore still sees a difference and lets the event through.
                RaiseEditValueChanged(EventArgs.Empty);
                UpdateLastNonExisting();

                return true;
            }

            return false;
        }

        internal void CaptureOwnerText()
        {
            // Only when the owner holds a real value and free text was already stored is the value
            // dropped silently and the owner's current Text taken as the new free text.
            if (OwnerEdit != null && OwnerEdit.EditValue != null && HasNonExistingText())
            {
                doNotAcceptNonExisting = true;
                OwnerEdit.EditValue = null;
                doNotAcceptNonExisting = false;

                nonExistingInput = OwnerEdit.Text;
            }
        }

        private void UpdateLastNonExisting()
        {
            // Recording is skipped during the reset in RaiseProcessNewValue and while the owner
            // suppresses edit-value changes, so the next real change is still seen as new text.
            if (!ignoreProcessNewValue && (OwnerEdit == null || !OwnerEdit.IsEditValueChangeSuppressed()))
            {
                lastNoExistingInput = nonExistingInput;
            }
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            // A null value with stored free text shows that text, unless an owner exists and its
            // display text is not valid.
            if ((OwnerEdit == null || OwnerEdit.IsDisplayTextValid) && IsNullValue(editValue) && HasNonExistingText())
            {
                return nonExistingInput;
            }

            return base.GetDisplayText(format, editValue);
        }

        protected override void RaiseCustomDisplayText(CustomDisplayTextEventArgs e)
        {
            base.RaiseCustomDisplayText(e);

            // Runs after the base handlers, so for a null value the free text overrides their
            // display text; any non-null value discards the stored free text.
            if (AcceptNonExistingValues)
            {
                if (e.Value == null && !string.IsNullOrEmpty(nonExistingInput))
                {
                    e.DisplayText = nonExistingInput;
                }
                else
                {
                    nonExistingInput = string.Empty;
                }

                UpdateLastNonExisting();
            }
        }

        protected override void RaiseProcessNewValue(ProcessNewValueEventArgs e)
        {
            if (AcceptNonExistingValues)
            {
                var value = e.DisplayValue.ToString();
                if (!string.IsNullOrEmpty(value) && value != nonExistingInput)
                {
                    nonExistingInput = value;

                    // Clears a value equal to the typed string so it is not kept as though it came
                    // from the data source.
                    if (OwnerEdit.EditValue as string == value)
                    {
                        OwnerEdit.EditValue = null;
                    }

                    if (OwnerEdit.EditValue != null)
                    {
                        // Resetting lastNoExistingInput ensures the change event raised by
                        // clearing the value is not suppressed, and ignoreProcessNewValue stops
                        // that event's display-text pass from recording the text.
                        ignoreProcessNewValue = true;
                        lastNoExistingInput = string.Empty;
                        OwnerEdit.EditValue = null;
                        ignoreProcessNewValue = false;
                    }
                    else
                    {
                        // With the value already null, clearing it would raise no event, so the
                        // change is raised directly.
                        RaiseEditValueChanged(EventArgs.Empty);
                    }
                }

                // Marks the typed value as processed here whether or not the text changed, so the
                // base handling is not called.
                e.Handled = true;
            }
            else
            {
                // When free text is not accepted, any stored text is dropped and the base handling
                // runs.
                nonExistingInput = string.Empty;
                base.RaiseProcessNewValue(e);
            }
        }
    }
}

/*
 * A composite date-range editor: two inner date editors, "from" and "to", sit with their labels in
 * a flow panel and are exposed as LowerBound and HigherBound. Each change is first snapped to the
 * start or end of its day in OnBoundChanging. Whenever the "to" date falls below the "from" date,
 * AdjustBound moves the opposite bound, and handlers of AdjustingBounds may redirect or cancel
 * that move. Value changes made from code are corrected in EditValueChanged; user edits are
 * corrected during Validating, which then writes both data bindings while the bound setters are
 * muted. Each editor's popup menu gains quick-range items (today, week, month, year) the first
 * time it opens, and read-only state, error display and saved default settings are forwarded to
 * the inner editors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DateRangeDesigners;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary> Kontrolka pozwalajaca na wprowadzenie zakresu dat </summary>
    [Designer(typeof(DateRangeEditDesigner))]
    [ToolboxItem(true)]
    public partial class OpDateRangeEdit : OpUserControl, IReadOnlySupport, IErrorControl, IPersistDefaultSettings
    {
        /// <summary>
        /// Keys only need a unique identity; handlers are stored in the component's Events list
        /// under them.
        /// </summary>
        private static readonly object BoundsChangedEventKey = new object();
        private static readonly object AdjustingBoundsEventKey = new object();
        private static readonly object ReadOnlyChangedEventKey = new object();

        /// <summary>
        /// Names of the bindable bound properties, used as DataBindings keys after validation; the
        /// sequence is reversed when the higher bound was the one adjusted, so the adjusted bound
        /// is always written first.
        /// </summary>
        [Localizable(false)]
        private static readonly IEnumerable<string> BoundMembers = new[] { "LowerBound", "HigherBound" };

        /// <summary>
        /// Backing value for ReadOnly; the inner editors are updated only through that setter.
        /// </summary>
        private bool isReadOnly;

        /// <summary> Initializes a new instance of the <see cref="OpDateRangeEdit"/> class. </summary>
        public OpDateRangeEdit()
        {
            // Fields are set before InitializeComponent so that event handlers wired there already
            // see menu options enabled and bound updates allowed.
            isReadOnly = false;
            xtraDateMenuOptions = true;
            labelAppereance = RangeLabelAppereance.Default;
            boundsUpdateEnabled = true;

            menuItems = null;
            InitializeComponent();
            // Matches the DefaultValue attribute on PersistenceMode, so by default nothing is
            // remembered.
            PersistenceMode = ControlSettingPersistenceMode.Never;
            // Outside the designer, the "to" editor uses ToRangeNullDateTime as its null marker
            // and starts with that value, so the range opens with no upper limit
            // (IsPositiveInfinity is true and no bound correction happens).
            if (!DesignModeCheck.DesignMode)
            {
                var date = DateTimeExtensions.ToRangeNullDateTime;

                this.uxToDate.Properties.NullDateTime = date;
                this.uxToDate.Properties.NullDate = date;
                this.uxToDate.EditValue = date;
            }
        }

        /// <summary>
        /// Two pixels left and right, one pixel top and bottom.
        /// </summary>
        protected override Padding DefaultMargin
        {
            get { return new Padding(2, 1, 2, 1); }
        }

        #region Range Events

        #region BoundsChanged

        /// <summary> Zdarzenie zmiany spanu </summary>
        [Description("Zmiana zakresu")]
        [Category("Range")]
        public event EventHandler<EventArgs> BoundsChanged
        {
            add { Events.AddHandler(BoundsChangedEventKey, value); }
            remove { Events.RemoveHandler(BoundsChangedEventKey, value); }
        }

        /// <summary> Wywolanie handlera zdarzenia <see cref="BoundsChanged"/> </summary>
        protected virtual void OnBoundsChanged()
        {
            // Raised from uxDate_EditValueChanged after every value change of either editor,
            // including changes made by AdjustBound itself.
            var eh = (EventHandler<EventArgs>)Events[BoundsChangedEventKey];

            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        #endregion

        #region AdjustingBounds

        /// <summary> Zdarzenie korygowania zakresu dat gdy jest on niepoprawny </summary>
        [Description("Zdarzenie korygowania zakresu dat gdy jest on niepoprawny")]
        [Category("Range")]
        public event EventHandler<AdjustingDateBoundEventArgs> AdjustingBounds
        {
            add { Events.AddHandler(AdjustingBoundsEventKey, value); }
            remove { Events.RemoveHandler(AdjustingBoundsEventKey, value); }
        }

        /// <summary> Wywolanie handlera zdarzenia <see cref="AdjustingBounds"/> </summary>
        /// <param name="args">Argumenty korygowania</param>
        protected virtual void OnAdjustingBounds(AdjustingDateBoundEventArgs args)
        {
            // Handlers receive the proposed correction and may change its bound, values or Cancel
            // flag; AdjustBound reads the same object back after this returns.
            var eh = (EventHandler<AdjustingDateBoundEventArgs>)Events[AdjustingBoundsEventKey];

            if (eh != null)
            {
                eh(this, args);
            }
        }

        #endregion

        #endregion

        #region Appereance

        /// <summary>
        /// A flags value; hidden from designer serialization, and label texts are rebuilt only when
        /// the value actually changes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Editor(typeof(FlagEnumUiEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Zarządza wyglądem labeli")]
        [DefaultValue(RangeLabelAppereance.Default)]
        public RangeLabelAppereance LabelAppereance
        {
            get
            {
                return labelAppereance;
            }
            set
            {
                if (labelAppereance != value)
                {
                    labelAppereance = value;
                    UpdateLabelTexts();
                }
            }
        }

        /// <summary>
        /// Overwrites whatever LabelFrom and LabelTo were set to, using the localized patterns.
        /// </summary>
        private void UpdateLabelTexts()
        {
            fromLabel.Text = FormatLabel(OpRangeEditResources.From);
            toLabel.Text = FormatLabel(OpRangeEditResources.To);
        }

        /// <summary>
        /// The pattern's placeholder receives the colon resource, or nothing when WithoutColon is
        /// set; the text is lowercased unless UpperCase is set. For a pattern such as "From{0}"
        /// with a colon resource ":", Default gives "from:", while WithoutColon plus UpperCase
        /// gives "From".
        /// </summary>
        private string FormatLabel(string pattern)
        {
            var text = string.Format(pattern,
                LabelAppereance.ContainsFlag(RangeLabelAppereance.WithoutColon) ? string.Empty : OpRangeEditResources.Colon);

            if (!LabelAppereance.ContainsFlag(RangeLabelAppereance.UpperCase))
            {
                text = text.ToLower();
            }

            return text;
        }

        /// <summary>
        /// Read every time a date popup opens, so a change takes effect at the next popup without
        /// rebuilding the menu items.
        /// </summary>
        [Category("Behavior")]
        [Description("Czy wyświetlać opcje \"Dzisiaj\"|\"Ten ...\" w menu.")]
        [DefaultValue(true)]
        public bool XtraDateMenuOptions
        {
            get { return xtraDateMenuOptions; }
            set { xtraDateMenuOptions = value; }
        }

        [Category("Range")]
        [Description("Zmiana dolnego ograniczenia zakresu")]
        public event EventHandler LowerBoundChanged
        {
            // Handlers are attached straight to the inner editor, so the sender they see is that
            // editor, not this control.
            add { uxFromDate.DateTimeChanged += value; }
            remove { uxFromDate.DateTimeChanged -= value; }
        }

        [Category("Range")]
        [Description("Zmiana górnego ograniczenia zakresu")]
        public event EventHandler HigherBoundChanged
        {
            add { uxToDate.DateTimeChanged += value; }
            remove { uxToDate.DateTimeChanged -= value; }
        }

        [Category("Range")]
        [Description("Maksymalna wartość")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Max
        {
            // The getter reads only the "to" editor; the setter keeps both editors' limits equal,
            // and a value equal to the current one is skipped.
            get { return uxToDate.Properties.MaxValue; }
            set
            {
                if (Max != value)
                {
                    uxToDate.Properties.MaxValue = value;
                    uxFromDate.Properties.MaxValue = value;
                }
            }
        }

        /// <summary> Minimalna wartość </summary>
        [Category("Range")]
        [Description("Minimalna wartość")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Min
        {
            // The getter reads only the "from" editor; the setter writes the same minimum to both
            // editors.
            get { return uxFromDate.Properties.MinValue; }
            set
            {
                if (Min != value)
                {
                    uxFromDate.Properties.MinValue = value;
                    uxToDate.Properties.MinValue = value;
                }
            }
        }

        /// <summary> Dolna wartość zakresu dat </summary>
        [Bindable(true)]
        [Category("Range")]
        [Description("Dolna wartość zakresu dat")]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime LowerBound
        {
            get { return uxFromDate.DateTime; }
            // While RunWithoutBoundUpdates is active, assignments (including those coming back
            // from data binding) are ignored, so writing bindings cannot push stale values into
            // the editor.
            set { if (boundsUpdateEnabled) uxFromDate.DateTime = value; }
        }

        /// <summary> Górna wartość zakresu dat </summary>
        [Bindable(true)]
        [Category("Range")]
        [Description("Górna wartość zakresu dat")]
        [RefreshProperties(RefreshProperties.All)]
        public DateTime HigherBound
        {
            get { return uxToDate.DateTime; }
            set { if (boundsUpdateEnabled) uxToDate.DateTime = value; }
        }

        /// <summary> Pole informujące do jakiej daty dotyczy zakres.</summary>
        [Localizable(true)]
        [DefaultValue("od:")]
        [RefreshProperties(RefreshProperties.All)]
        public string LabelFrom
        {
            // Plain pass-through to the label; a later LabelAppereance change replaces this text.
            get { return fromLabel.Text; }
            set { fromLabel.Text = value; }
        }

        [Localizable(true)]
        [DefaultValue("do:")]
        [RefreshProperties(RefreshProperties.All)]
        public string LabelTo
        {
            get { return toLabel.Text; }
            set { toLabel.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(30)]
        [RefreshProperties(RefreshProperties.All)]
        public int LabelFromWidth
        {
            // Width of the label in front of the "from" editor, in pixels.
            get { return fromLabel.Width; }
            set { fromLabel.Width = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(17)]
        [RefreshProperties(RefreshProperties.All)]
        public int LabelToWidth
        {
            get { return toLabel.Width; }
            set { toLabel.Width = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(0)]
        [RefreshProperties(RefreshProperties.All)]
        public int FromToSpace
        {
            // Width of the empty spacer label between the "from" editor and the "to" label.
            get { return uxPanelSpace.Width; }
            set { uxPanelSpace.Width = value; }
        }

        /// <summary>
        /// Exposes the inner editor; Content serialization lets the designer save its properties as
        /// part of this control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerDateEdit FromDate
        {
            get { return uxFromDate; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerDateEdit ToDate
        {
            get { return uxToDate; }
        }

        #region Designer

        /// <summary>
        /// The designer finds these ShouldSerialize/Reset pairs by name; a property is saved and
        /// shown as changed only when it differs from the listed default.
        /// </summary>
        private bool ShouldSerializeMax()
        {
            return Max != DateTimeExtensions.DefaultMaxValue;
        }

        private void ResetMax()
        {
            Max = DateTimeExtensions.DefaultMaxValue;
        }

        private bool ShouldSerializeMin()
        {
            return Min != DateTimeExtensions.DefaultMinValue;
        }

        private void ResetMin()
        {
            Min = DateTimeExtensions.DefaultMinValue;
        }

        /// <summary>
        /// The bounds count as default when they hold DateTimeExtensions.NullDateTime, and Reset
        /// puts that value back.
        /// </summary>
        private bool ShouldSerializeLowerBound()
        {
            return LowerBound != DateTimeExtensions.NullDateTime;
        }

        private void ResetLowerBound()
        {
            LowerBound = DateTimeExtensions.NullDateTime;
        }

        private bool ShouldSerializeHigherBound()
        {
            return HigherBound != DateTimeExtensions.NullDateTime;
        }

        private void ResetHigherBound()
        {
            HigherBound = DateTimeExtensions.NullDateTime;
        }

        #endregion

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both editors' popup menus get the BeforePopup handler once the control loads; the
            // quick-range items themselves are created on the first popup.
            RemoveMenuItems(FromDate);
            RemoveMenuItems(ToDate);
        }

        #region SetRange

        /// <summary>
        /// The "from" editor is assigned again last; see the note below. If the old "to" date was
        /// before today, the first assignment already pulls "to" up to the end of today through
        /// uxDate_EditValueChanged.
        /// </summary>
        public void SetToday()
        {
            uxFromDate.DateTime = DateTimeExtensions.Today;
            uxToDate.DateTime = DateTimeExtensions.ToDayEnd(DateTimeExtensions.Today);
            // żeby się przełączyło do wszystkich zmienionych "modified"
            uxFromDate.DateTime = DateTimeExtensions.Today;
        }

        public void SetThisWeek()
        {
            // Seven calendar days from ToWeekStart(today): the start at midnight through the end
            // of the sixth day after it.
            DateTime thisWeekStart = DateTimeExtensions.ToWeekStart(DateTimeExtensions.Today);
            uxFromDate.DateTime = thisWeekStart;
            uxToDate.DateTime = DateTimeExtensions.ToDayEnd(thisWeekStart.AddDays(6));
            // żeby się przełączyło do wszystkich zmienionych "modified"
            uxFromDate.DateTime = thisWeekStart;

        }

        public void SetThisMonth()
        {

            // The first day of the current month at midnight; adding one month and subtracting one
            // day gives that month's last day (28, 29, 30 or 31), taken to its end.
            var newFrom = new DateTime(DateTimeExtensions.Today.Year, DateTimeExtensions.Today.Month, 1, 0, 0, 0);

            uxFromDate.DateTime = newFrom;

            DateTime toDate = newFrom.AddMonths(1).AddDays(-1);
            uxToDate.DateTime = DateTimeExtensions.ToDayEnd(toDate);

            // żeby się przełączyło do wszystkich zmienionych "modified"
            uxFromDate.DateTime = newFrom;
        }

        public void SetThisYear()
        {
            // The first of January at midnight through the end of 31 December of the same year.
            var newFrom = new DateTime(DateTimeExtensions.Today.Year, 1, 1, 0, 0, 0);
            uxFromDate.DateTime = newFrom;

            DateTime toDate = newFrom.AddYears(1).AddDays(-1);
            uxToDate.DateTime = DateTimeExtensions.ToDayEnd(toDate);

            // żeby się przełączyło do wszystkich zmienionych "modified"
            uxFromDate.DateTime = newFrom;
        }

        #endregion

        /// <summary>
        /// Uses the application's working date from GlobalVariables, not DateTimeExtensions.Today
        /// as the menu actions do. When the flag is false, the range becomes the first day of the
        /// working month through the working date; when true, both bounds are left untouched.
        /// </summary>
        public void InitializeOnLoad(bool _isTurnedOn)
        {
            var now = OptimaContext.Instance.OptimaAccess.GlobalVariables.Today;
            DateTime newFrom = new DateTime(now.Year, now.Month, 1);

            // Inicjalizujemy dolna granice dat na naglowku raportu na pierwszy dzien miesiaca dnia pracy
            if (!_isTurnedOn)
                LowerBound = newFrom;

            // Inicjalizujemy gorna granice dat na naglowku raportu na ustawiony dzien pracy
            if (!_isTurnedOn)
                HigherBound = now;
        }

        #region RecalculateSize

        internal void ResizeToChildren()
        {
            // The control takes exactly the size of the panel's visible children, so hidden labels
            // shrink it.
            Size = uxMainPanel.GetVisibleChildrenSize();
        }

        #endregion

        #region Menu

        private void RemoveMenuItems(IDXMenuSupport dateEdit)
        {
            // Only subscribes to BeforePopup; nothing is removed from the menu here.
            dateEdit.Menu.BeforePopup += new EventHandler(OnDateMenuBeforePopup);
        }

        /// <summary> Słownik menu z akcjami </summary>
        private IDictionary<DXPopupMenu, IEnumerable<DXMenuItem>> menuItems;

        /// <summary>
        /// Runs for both editors' popups, and one dictionary entry is kept for each popup menu. The
        /// four items are created and appended only the first time that menu opens, so repeated
        /// popups never add duplicates.
        /// </summary>
        private void OnDateMenuBeforePopup(object sender, EventArgs e)
        {
            var popup = (DXPopupMenu)sender;
            if (menuItems == null)
            {
                menuItems = new Dictionary<DXPopupMenu, IEnumerable<DXMenuItem>>();
            }

            if (!menuItems.ContainsKey(popup))
            {
                menuItems[popup] = new[] {
                    new DXMenuItem(Properties.Resources.Dzisiaj, new EventHandler(OnTodayMenuItemClick)) { BeginGroup = true },
                    new DXMenuItem(Properties.Resources.Ten_tydzien, new EventHandler(OnThisWeekMenuItemClick)),
                    new DXMenuItem(Properties.Resources.Ten_miesiac, new EventHandler(OnThisMonthMenuItemClick)),
                    new DXMenuItem(Properties.Resources.Ten_rok, new EventHandler(OnThisYearMenuItemClick))
                };

                menuItems[popup].ForEach(i => popup.Items.Add(i));
            }

            // Refreshed on every popup: items are disabled when the control or either inner editor
            // is read-only, and hidden when XtraDateMenuOptions is false.
            menuItems[popup].ForEach(i =>
            {
                i.Enabled = !ReadOnly && !AreEditorsReadOnly();
                i.Visible = XtraDateMenuOptions;
            });
        }

        /// <summary> Reakcja na zmianę wartości w którejś z kontrolek </summary>
        /// <param name="sender">Kontrolka typu <see cref="OpInnerDateEdit"/></param>
        /// <param name="e">Parametr nie wykorzystywany</param>
        private void uxDate_EditValueChanged(object sender, System.EventArgs e)
        {
            // IsModified is false for values set from code (menu actions, bound setters,
            // AdjustBound), so those are corrected at once; a value the user is still typing is
            // corrected later in uxDate_Validating.
            var editor = (BaseEdit)sender;
            if (!editor.IsModified)
            {
                TryAdjustBound(GetBoundToAdjust(sender));
            }

            // powiadomienie zainteresowanych o zmianie
            OnBoundsChanged();
        }

        #endregion

        /// <summary> Reakcja na walidację wewnętrzej kontrolki </summary>
        /// <param name="sender">Kontrolka typu <see cref="OpInnerDateEdit"/></param>
        /// <param name="e">Argumenty walidacji</param>
        private void uxDate_Validating(object sender, CancelEventArgs e)
        {
            // Validating adjusts the opposite bound, then writes both bindings with the adjusted
            // one first, muting the bound setters so values flowing back from the data source do
            // not overwrite the editors.
            if (ShouldAdjustBound)
            {
                var bound = GetBoundToAdjust(sender);
                TryAdjustBound(bound);
                RunWithoutBoundUpdates(() => WriteBindings(bound == Bound.Lower ? BoundMembers : BoundMembers.Reverse()));
            }

            // Re-raises the inner editor's validation as this control's own Validating with the
            // same arguments, so a handler that cancels it also cancels the inner editor.
            this.OnValidating(e);
        }

        /// <summary> Zapisz wartości skojarzonych wbindowań </summary>
        /// <param name="Members">Wbindowania do zapisania</param>
        private void WriteBindings(IEnumerable<string> Members)
        {
            // Members without a binding are skipped; WriteValue pushes the control's current
            // property value into the data source.
            foreach (var Member in Members)
            {
                var binding = DataBindings[Member];
                if (binding != null)
                {
                    binding.WriteValue();
                }
            }
        }

        /// <summary>
        /// The flag is restored in finally, so an exception while writing bindings still leaves the
        /// setters working; RefreshDataBindings runs only after the flag is back on.
        /// </summary>
        private void RunWithoutBoundUpdates(Action calcMethod)
        {
            boundsUpdateEnabled = false;
            try
            {
                calcMethod.Invoke();
            }
            finally
            {
                boundsUpdateEnabled = true;
                this.RefreshDataBindings();
            }
        }

        /// <summary> Ustalenie ograniczenia do skorygowania </summary>
        /// <param name="sender">Obiekt modyfikujący</param>
        /// <returns>Ograniczenie do skorygowania</returns>
        private Bound GetBoundToAdjust(object sender)
        {
            // An edit in the "from" editor moves the upper bound; an edit from any other sender
            // moves the lower bound.
            return sender == FromDate ? Bound.Higher : Bound.Lower;
        }

        /// <summary>
        /// Wykonaj korygowanie w sytuacji, gdy aktualne ograniczenie zostało jest wykraczajace poza wyznaczony zakres
        /// </summary>
        /// <param name="bound">Ograniczenie do skorygowania</param>
        private void TryAdjustBound(Bound bound)
        {
            // Re-checks the inversion so the EditValueChanged path makes no changes when the range
            // is open or already ordered.
            if (ShouldAdjustBound)
            {
                AdjustBound(bound);
            }
        }

        /// <summary> Wykonaj korygowanie ograniczenia dat </summary>
        /// <param name="bound">Ograniczenie do skorygowania</param>
        protected virtual void AdjustBound(Bound bound)
        {
            // The proposal copies the other bound onto the one being adjusted. When "to" goes
            // below "from", the lower bound becomes the start of the "to" day; when "from" goes
            // above "to", the upper bound becomes the end of the "from" day. For example, setting
            // "from" to day 10 while "to" is day 5 proposes day 10, 23:59:59.
            bool isLowerAdjustBound = bound == Bound.Lower;
            var adjustRange = new AdjustingDateBoundEventArgs(
                    bound,
                    isLowerAdjustBound ? HigherBound.ToDayStart() : LowerBound,
                    isLowerAdjustBound ? HigherBound : LowerBound.ToDayEnd(),
                    isLowerAdjustBound ? uxFromDate.Properties.NullDate : uxToDate.Properties.NullDate);
            OnAdjustingBounds(adjustRange);
            if (!adjustRange.Cancel)
            {
                // The bound is read back from the arguments, because a handler may switch which
                // bound gets corrected.
                isLowerAdjustBound = adjustRange.AdjustingBound == Bound.Lower;
                var adjustRangeValue = isLowerAdjustBound ? adjustRange.LowerBound : adjustRange.HigherBound;
                var isValueDateTime = adjustRangeValue is DateTime;
                var dateTime = DateTime.Now;
                // Handler values are untyped: a DateTime is snapped to the start or end of its
                // day, while any other value is written unchanged as the editor's EditValue.
                if (isValueDateTime)
                {
                    dateTime = (DateTime)adjustRangeValue;
                }
                if (isLowerAdjustBound)
                {
                    uxFromDate.EditValue = isValueDateTime ? ((DateTime)adjustRangeValue).ToDayStart() : adjustRangeValue;
                }
                else
                {
                    uxToDate.EditValue = isValueDateTime ? ((DateTime)adjustRangeValue).ToDayEnd() : adjustRangeValue;
                }
            }
        }

        /// <summary> Sprawdź czy należy dokonać korekty </summary>
        protected virtual bool ShouldAdjustBound
        {
            get
            {
                // An empty end on either side counts as an open range and is never corrected;
                // equal bounds are accepted, so only a strictly earlier "to" triggers a
                // correction.
                return !IsNegativeInfinity && !IsPositiveInfinity &&
                       uxToDate.DateTime < uxFromDate.DateTime;
            }
        }

        protected bool IsNegativeInfinity
        {
            // True when the "from" editor holds its own null value, meaning the range has no lower
            // limit.
            get { return uxFromDate.Properties.IsNullValue(uxFromDate.DateTime); }
        }

        protected bool IsPositiveInfinity
        {
            get { return uxToDate.Properties.IsNullValue(uxToDate.DateTime); }
        }

        /// <summary> Chwyć zmianę partycji daty każdej z wewnętrznej kontrolki </summary>
        /// <param name="sender">Kontrolka, która prowokuje zmianę</param>
        /// <param name="e">Argumenty zmiany</param>
        private void uxDate_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // The sender is compared with FromDate, so the "to" editor and any other sender are
            // treated as the upper bound.
            OnBoundChanging(e, sender == FromDate);
        }

        /// <summary> Przesłonięcie metody dla przygotowania przed zmianą wartości </summary>
        /// <param name="e">Argumenty zmiany wartości</param>
        /// <param name="lower">Ograniczenie, które modyfikowane</param>
        protected virtual void OnBoundChanging(ChangingEventArgs e, bool lower)
        {
            // A DateTime is snapped to 00:00 of its day for the lower bound and to the end of the
            // day for the upper bound. Values that the "to" editor treats as null are left as they
            // are, so the open-end marker is not shifted, and non-DateTime values pass through
            // unchanged.
            if (e.NewValue is DateTime)
            {
                var date = (DateTime)e.NewValue;
                if (!uxToDate.Properties.IsNullValue(date))
                {
                    e.NewValue = lower ? date.ToDayStart() : date.ToDayEnd();
                }
            }
        }

        // menu

        private void OnTodayMenuItemClick(object sender, EventArgs e)
        {
            // Each menu item acts on the whole range, whichever editor's popup it was chosen from.
            SetToday();
        }

        private void OnThisWeekMenuItemClick(object sender, EventArgs e)
        {
            SetThisWeek();
        }

        private void OnThisMonthMenuItemClick(object sender, EventArgs e)
        {
            SetThisMonth();
        }

        private void OnThisYearMenuItemClick(object sender, EventArgs e)
        {
            SetThisYear();
        }

        public string SQLCondition()
        {
            // Only the date part of each value is formatted; the upper bound is taken to the end of its day.
            const string condition = @"BETWEEN CONVERT(DATETIME, '{0:yyyy-MM-dd}', 120) AND CONVERT(DATETIME, '{1:yyyy-MM-dd} 23:59:59.997', 121)";
            // Produces only the BETWEEN clause, to be placed after a column expression. Styles 120
            // and 121 are SQL Server's ODBC canonical formats, and a null EditValue formats as
            // empty text inside the quotes.
            return string.Format(condition, FromDate.EditValue, ToDate.EditValue);
        }

        public (DateTime, DateTime) GetDateRage()
        {
            // Unboxes EditValue directly; this throws when an editor holds null or a value that is
            // not a DateTime.
            return ((DateTime)FromDate.EditValue, (DateTime)ToDate.EditValue);
        }

        public void SetDateRage((DateTime start, DateTime end) value)
        {
            // Start is assigned first, so if the old end is earlier it is briefly pulled up to the
            // end of the start's day before being overwritten. If the given end is before the
            // start, the start is then moved down to the start of the end's day.
            FromDate.EditValue = value.start;
            ToDate.EditValue = value.end;
        }

        #region IReadOnlySupport Members

        /// <summary>
        /// Zdarzenie zmiany trybu tylko do odczytu 
        /// </summary>
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            add { base.Events.AddHandler(ReadOnlyChangedEventKey, value); }
            remove { base.Events.RemoveHandler(ReadOnlyChangedEventKey, value); }
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            // Raised only when at least one handler is registered.
            if (base.Events[ReadOnlyChangedEventKey] is EventHandler eh) eh(this, e);
        }

        [Category("Behavior")]
        [Description("Tryb tylko do odczytu.")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            // Pushes the value to both editors, stops tabbing into the control while read-only,
            // and raises ReadOnlyChanged only on an actual change.
            get { return isReadOnly; }
            set
            {
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    uxFromDate.ReadOnly = value;
                    uxToDate.ReadOnly = value;

                    TabStop = !isReadOnly;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        private bool AreEditorsReadOnly()
        {
            // Checks the editors' own settings, so menu items are also disabled when an inner
            // editor was made read-only directly, without going through ReadOnly.
            return uxFromDate.Properties.ReadOnly || uxToDate.Properties.ReadOnly;
        }
        #endregion

        #region IErrorControl Members
        /// <summary>
        /// Errors are shown and read only on the "from" editor; the "to" editor never displays this
        /// text or icon.
        /// </summary>
        string IErrorControl.ErrorText
        {
            get { return FromDate.ErrorText; }
            set { FromDate.ErrorText = value; }
        }

        Image IErrorControl.ErrorIcon
        {
            get { return FromDate.ErrorIcon; }
            set { FromDate.ErrorIcon = value; }
        }

        event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            // Only invalid-value events of the "from" editor reach subscribers.
            add { uxFromDate.InvalidValue += value; }
            remove { uxFromDate.InvalidValue -= value; }
        }

        #endregion

        #region IPersistDefaultSettings Members

        /// <summary>
        /// Backing value for XtraDateMenuOptions; the constructor sets it to true to match its
        /// DefaultValue.
        /// </summary>
        bool xtraDateMenuOptions;
        /// <summary>
        /// Właściwość opcjonalna, pozwalająca ustalić szczegóły zapamiętywania ustawień.
        /// </summary>
        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        public ControlSettingPersistenceMode PersistenceMode { get; set; }

        public void SaveDefaultSettings(IControlSettings settings)
        {
            // Stored as tick counts under the same names as the bound properties, so the exact
            // date and time round-trip.
            settings["LowerBound"] = LowerBound.Ticks.ToString();
            settings["HigherBound"] = HigherBound.Ticks.ToString();
        }

        public void LoadDefaultSettings(IControlSettings settings)
        {
            // The current bound is the fallback when nothing is stored. A stored value that the
            // editor treats as null is replaced with that editor's NullDateTime, so an open end
            // stays recognized as open. Assigning through the setters means these values are
            // ignored while bindings are being written.
            var lowerBound = settings.GetDateTime("LowerBound", LowerBound);
            if (uxFromDate.Properties.IsNullValue(lowerBound)) lowerBound = uxFromDate.Properties.NullDateTime;
            LowerBound = lowerBound;

            var hagherBound = settings.GetDateTime("HigherBound", HigherBound);
            if (uxToDate.Properties.IsNullValue(hagherBound)) hagherBound = uxToDate.Properties.NullDateTime;
            HigherBound = hagherBound;
        }

        protected override bool LazyScale
        {
            get { return true; }
        }

        #endregion IPersistDefaultSettings Members
        /// <summary>
        /// False only inside RunWithoutBoundUpdates; the bound setters check it.
        /// </summary>
        bool boundsUpdateEnabled;
        /// <summary>
        /// Backing value for LabelAppereance; set to Default in the constructor without rebuilding
        /// the label texts.
        /// </summary>
        RangeLabelAppereance labelAppereance;
        #region ToString

        public string DateRangeToString()
        {
            // Both dates in the current culture's short date format, joined by a hyphen with the
            // times dropped; an open end prints its null DateTime.
            return $"{FromDate.DateTime.ToShortDateString()}-{ToDate.DateTime.ToShortDateString()}";
        }

        #endregion
    }
}

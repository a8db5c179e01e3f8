// Stands in for the DevExpress value editors: DateEdit (calendar popup), TimeEdit/SpinEdit (spin buttons), CalcEdit, MemoEdit,
// MemoExEdit, PopupContainerEdit, ColorEdit and HyperLinkEdit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Repository items hold each editor's settings, and the editors read them through their
    /// Properties, so Min/MaxValue set on a repository item reach its owner's Clamp when text is
    /// parsed and when a popup closes. Typed text goes through ParseTextToValue, where blank text
    /// usually becomes null and text that does not parse keeps the current EditValue. Popup editors
    /// build their form in CreatePopupForm, and the form's ResultValue becomes the new value on an
    /// accepted close. Spin editors step their value from the spin buttons, the wheel or the arrow
    /// keys, and a Spin handler that sets Handled stops the step.
    /// </summary>
    public enum CalendarView { Default, Classic, Vista, TouchUI, Fluent }
    public enum VistaCalendarViewStyle { Default, MonthView, YearView, YearsGroupView, CenturyView, QuarterView }

    public partial class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        private DateTime minValue = DateTime.MinValue, maxValue = DateTime.MinValue;

        public RepositoryItemDateEdit()
        {
            CalendarTimeProperties = new RepositoryItemTimeEdit();
            VistaTimeProperties = CalendarTimeProperties;
            Mask.MaskType = MaskType.DateTime;
            Mask.EditMask = "d";
            DisplayFormat.FormatType = FormatType.DateTime;
            DisplayFormat.FormatString = "d";
            EditFormat.FormatType = FormatType.DateTime;
            EditFormat.FormatString = "d";
        }

        public override string EditorTypeName => "DateEdit";
        [Browsable(false)] public new DateEdit OwnerEdit => base.OwnerEdit as DateEdit;
        public virtual object NullDate { get; set; }
        public DateTime MinValue { get => minValue; set { minValue = value; OnMinMaxChanged(); } }
        public DateTime MaxValue { get => maxValue; set { maxValue = value; OnMinMaxChanged(); } }
        protected virtual void OnMinMaxChanged() => OwnerEdit?.OnMinMaxChangedInternal();
        public virtual DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DefaultBoolean ShowToday { get; set; }
        public bool ShowClear { get; set; }
        public bool ShowWeekNumbers { get; set; }
        public DefaultBoolean ShowOk { get; set; }
        public CalendarView CalendarView { get; set; }
        public VistaCalendarViewStyle VistaCalendarViewStyle { get; set; }
        /// <summary>The date the editor treats as empty (callers read and set it as a DateTime).</summary>
        public DateTime NullDateTime { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemTimeEdit CalendarTimeProperties { get; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemTimeEdit VistaTimeProperties { get; }
        public DevExpress.Utils.DefaultBoolean CalendarTimeEditing { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; } = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

        protected internal override bool IsNullValue(object editValue) => base.IsNullValue(editValue) || NullDate != null && Equals(editValue, NullDate) || editValue is DateTime d && d == DateTime.MinValue;
        public bool IsNullValue(DateTime value) => IsNullValue((object)value);

        /// <summary>The value kept inside Min/MaxValue (an unset bound is no bound).</summary>
        protected DateTime CorrectValue(DateTime value) => Clamp(value);
        protected internal DateTime Clamp(DateTime value)
        {
            if (minValue != DateTime.MinValue && value < minValue) return minValue;
            if (maxValue != DateTime.MinValue && value > maxValue) return maxValue;
            return value;
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemDateEdit source)) return;
            // Only the bounds, NullDate, the two Vista flags, ShowToday, ShowClear, CalendarView
            // and the time properties are copied, so ShowWeekNumbers, ShowOk, CalendarTimeEditing,
            // FirstDayOfWeek and VistaCalendarViewStyle keep the target's own values; DevExpress
            // Assign copies all of an item's settings.
            minValue = source.minValue; maxValue = source.maxValue; NullDate = source.NullDate; VistaDisplayMode = source.VistaDisplayMode; VistaEditTime = source.VistaEditTime;
            ShowToday = source.ShowToday; ShowClear = source.ShowClear; CalendarView = source.CalendarView; CalendarTimeProperties.Assign(source.CalendarTimeProperties);
        }
    }

    public partial class RepositoryItemBaseSpinEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "BaseSpinEdit";
        protected override ButtonPredefines DefaultButtonKind => ButtonPredefines.SpinUp;
        public SpinStyles SpinStyle { get; set; }
        public bool AllowFocusedAppearance { get; set; }
        public override void CreateDefaultButton() { Buttons.Add(new EditorButton(ButtonPredefines.SpinUp)); Buttons.Add(new EditorButton(ButtonPredefines.SpinDown)); }
    }
    public enum SpinStyles { Vertical, Horizontal }

    public partial class RepositoryItemTimeEdit : RepositoryItemBaseSpinEdit
    {
        public RepositoryItemTimeEdit()
        {
            Mask.MaskType = MaskType.DateTime;
            Mask.EditMask = "T";
            DisplayFormat.FormatType = FormatType.DateTime;
            DisplayFormat.FormatString = "T";
            EditFormat.FormatType = FormatType.DateTime;
            EditFormat.FormatString = "T";
        }
        public override string EditorTypeName => "TimeEdit";
        public string EditMask { get => Mask.EditMask; set { Mask.EditMask = value; DisplayFormat.FormatString = value; EditFormat.FormatString = value; } }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
        public TimeEditStyle TimeEditStyle { get; set; }
        public bool UseMaskAsDisplayFormat { get => Mask.UseMaskAsDisplayFormat; set => Mask.UseMaskAsDisplayFormat = value; }
        public DefaultBoolean ShowPopupButtons { get; set; }
    }
    public enum TimeEditStyle { SpinButtons, TouchUI }

    public partial class RepositoryItemSpinEdit : RepositoryItemBaseSpinEdit
    {
        private decimal minValue, maxValue, increment = 1m;
        private bool isFloatValue = true;

        public RepositoryItemSpinEdit()
        {
            Mask.MaskType = MaskType.Numeric;
            Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        }
        public override string EditorTypeName => "SpinEdit";
        [Browsable(false)] public new SpinEdit OwnerEdit => base.OwnerEdit as SpinEdit;
        public decimal MinValue { get => minValue; set { minValue = value; OnMinMaxChanged(); } }
        public decimal MaxValue { get => maxValue; set { maxValue = value; OnMinMaxChanged(); } }
        public decimal Increment { get => increment; set => increment = value; }
        public bool IsFloatValue { get => isFloatValue; set { isFloatValue = value; if (!value && string.IsNullOrEmpty(Mask.EditMask)) Mask.EditMask = "N00"; } }
        public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }
        public bool AllowNullInputValue { get; set; }
        protected virtual void OnMinMaxChanged() => OwnerEdit?.OnMinMaxChangedInternal();

        /// <summary>The value kept inside Min/MaxValue (no bounds when both are 0).</summary>
        protected internal decimal Clamp(decimal value)
        {
            if (minValue == 0 && maxValue == 0) return value;
            return Math.Max(minValue, Math.Min(maxValue, value));
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemSpinEdit source)) return;
            minValue = source.minValue; maxValue = source.maxValue; increment = source.increment; isFloatValue = source.isFloatValue;
        }
    }

    public partial class RepositoryItemCalcEdit : RepositoryItemPopupBase
    {
        public RepositoryItemCalcEdit() { Mask.MaskType = MaskType.Numeric; Appearance.TextOptions.HAlignment = HorzAlignment.Far; }
        public override string EditorTypeName => "CalcEdit";
        public int Precision { get; set; } = 6;
        public bool ShowCloseButton { get; set; }
    }

    public partial class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public RepositoryItemMemoEdit() { AutoHeight = false; }
        public override string EditorTypeName => "MemoEdit";
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemMemoEdit source)) return;
            ScrollBars = source.ScrollBars; WordWrap = source.WordWrap; AcceptsReturn = source.AcceptsReturn; AcceptsTab = source.AcceptsTab;
        }
    }

    public partial class RepositoryItemBlobBaseEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "BlobBaseEdit";
        public bool ShowIcon { get; set; } = true;
        public bool ShowOkButton { get; set; } = true;
    }

    public partial class RepositoryItemMemoExEdit : RepositoryItemBlobBaseEdit
    {
        public override string EditorTypeName => "MemoExEdit";
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
    }

    public partial class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        private static readonly object queryResultValue = new object(), queryDisplayText = new object(), queryPopupValue = new object();
        public override string EditorTypeName => "PopupContainerEdit";
        public PopupContainerControl PopupControl { get; set; }
        public bool CloseOnLostFocusPopup { get; set; } = true;
        public bool ShowPopupCloseButtonFlag { get; set; }
        public event QueryResultValueEventHandler QueryResultValue { add => Events.AddHandler(queryResultValue, value); remove => Events.RemoveHandler(queryResultValue, value); }
        public event QueryDisplayTextEventHandler QueryDisplayText { add => Events.AddHandler(queryDisplayText, value); remove => Events.RemoveHandler(queryDisplayText, value); }
        public event QueryResultValueEventHandler QueryPopUpValue { add => Events.AddHandler(queryPopupValue, value); remove => Events.RemoveHandler(queryPopupValue, value); }
        protected internal virtual void RaiseQueryResultValue(QueryResultValueEventArgs e) => (Events[queryResultValue] as QueryResultValueEventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaiseQueryDisplayText(QueryDisplayTextEventArgs e) => (Events[queryDisplayText] as QueryDisplayTextEventHandler)?.Invoke(EventSender, e);

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var text = base.GetDisplayText(format, editValue);
            var e = new QueryDisplayTextEventArgs(editValue, text);
            RaiseQueryDisplayText(e);
            return e.DisplayText;
        }
    }

    public partial class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "ColorEdit";
        public virtual bool StoreColorAsInteger { get; set; }
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowWebColors { get; set; } = true;
        public bool ShowCustomColors { get; set; } = true;
        public ColorText ColorText { get; set; }
        public Color[] CustomColors { get; set; }
        protected virtual string GetColorDisplayText(Color color) => color.IsEmpty ? string.Empty : color.IsNamedColor ? color.Name : "#" + color.ToArgb().ToString("X8");
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            Color c = editValue is Color col ? col : editValue is int i ? Color.FromArgb(i) : Color.Empty;
            if (c.IsEmpty) return base.GetDisplayText(format, editValue);
            var e = new CustomDisplayTextEventArgs(editValue, GetColorDisplayText(c));
            RaiseCustomDisplayText(e);
            return e.DisplayText;
        }
    }
    public enum ColorText { Native, Integer }

    public partial class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        private static readonly object openLink = new object();
        public override string EditorTypeName => "HyperLinkEdit";
        public string Caption { get; set; }
        public Color LinkColor { get; set; } = Color.Blue;
        public bool SingleClick { get; set; }
        public Image Image { get; set; }
        public DefaultBoolean ShowBrowser { get; set; }
        public event OpenLinkEventHandler OpenLink { add => Events.AddHandler(openLink, value); remove => Events.RemoveHandler(openLink, value); }
        protected internal virtual void RaiseOpenLink(OpenLinkEventArgs e) => (Events[openLink] as OpenLinkEventHandler)?.Invoke(EventSender, e);
        public override string GetDisplayText(FormatInfo format, object editValue) =>
            !string.IsNullOrEmpty(Caption) ? Caption : base.GetDisplayText(format, editValue);
    }


    public partial class QueryResultValueEventArgs : EventArgs
    {
        public QueryResultValueEventArgs() { }
        public QueryResultValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }
    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);
}

namespace DevExpress.XtraEditors
{
    /// <summary>A date editor: the date typed in the text box or picked in a MonthCalendar popup.</summary>
    public partial class DateEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "DateEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties => base.Properties as RepositoryItemDateEdit;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DateTime
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }
        public DateTime? DateTimeOffsetValue => EditValue as DateTime?;

        /// <summary>
        /// The popup here is a WinForms MonthCalendar, so the CalendarView, VistaDisplayMode,
        /// ShowClear and ShowWeekNumbers settings change nothing on screen, whereas DevExpress
        /// draws its own calendar that follows them.
        /// </summary>
        protected override PopupBaseForm CreatePopupForm() => new PopupDateEditForm(this);

        protected override void UpdateEditValueOnClose(PopupCloseMode closeMode, bool acceptValue, object newValue, object oldValue)
        {
            if (acceptValue && newValue is DateTime d) newValue = Properties.Clamp(d);
            base.UpdateEditValueOnClose(closeMode, acceptValue, newValue, oldValue);
        }

        protected override object ParseTextToValue(string text)
        {
            var v = base.ParseTextToValue(text);
            return v is DateTime d ? (object)Properties.Clamp(d) : v is string s && s.Trim().Length == 0 ? null : v is string ? EditValue : v;
        }
        protected override bool AllowSpin => true;
    }

    /// <summary>Base of the editors with spin buttons (SpinUp/SpinDown buttons, Up/Down keys and the wheel step the value).</summary>
    public partial class BaseSpinEdit : PopupBaseEdit
    {
        public BaseSpinEdit() { if (Properties.Buttons.Count == 0) Properties.CreateDefaultButton(); }
        public override string EditorTypeName => "BaseSpinEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemBaseSpinEdit Properties => base.Properties as RepositoryItemBaseSpinEdit;
        protected override bool AllowSpin => true;

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            base.OnClickButton(buttonInfo);
            var kind = buttonInfo.Button.Kind;
            if (kind == ButtonPredefines.SpinUp || kind == ButtonPredefines.SpinRight || kind == ButtonPredefines.Plus) OnSpin(new SpinEventArgs(true));
            else if (kind == ButtonPredefines.SpinDown || kind == ButtonPredefines.SpinLeft || kind == ButtonPredefines.Minus) OnSpin(new SpinEventArgs(false));
        }

        protected override void OnMouseWheelCore(MouseEventArgs e)
        {
            base.OnMouseWheelCore(e);
            if (Focused && e.Delta != 0) OnSpin(new SpinEventArgs(e.Delta > 0));
        }
    }

    /// <summary>A time editor: the time part of a DateTime, stepped by a minute with the spin buttons.</summary>
    public partial class TimeEdit : BaseSpinEdit
    {
        public override string EditorTypeName => "TimeEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTimeEdit Properties => base.Properties as RepositoryItemTimeEdit;
        [Browsable(false)]
        public DateTime Time { get => EditValue is DateTime d ? d : EditValue is TimeSpan t ? DateTime.MinValue.Add(t) : DateTime.MinValue; set => EditValue = value; }

        protected override void OnSpin(SpinEventArgs e)
        {
            Properties.RaiseSpin(e);
            if (e.Handled || Properties.ReadOnly) return;
            // The step is always one second when the mask contains an "s" and one minute
            // otherwise, whatever the caret position; a DevExpress TimeEdit spins the part of the
            // time under the caret (hours, minutes or seconds).
            var step = (Properties.EditMask ?? string.Empty).Contains("s") ? TimeSpan.FromSeconds(1) : TimeSpan.FromMinutes(1);
            Time = Time.Add(e.IsSpinUp ? step : -step);
            IsModified = true;
            e.Handled = true;
        }
        protected override object ParseTextToValue(string text)
        {
            var v = base.ParseTextToValue(text);
            if (v is DateTime d) return EditValue is DateTime old ? old.Date + d.TimeOfDay : (object)(DateTime.MinValue + d.TimeOfDay);
            return v is string s && s.Trim().Length == 0 ? null : v is string ? EditValue : v;
        }
    }

    /// <summary>A number editor: typed, or stepped by Increment with the spin buttons, the arrow keys or the wheel.</summary>
    public partial class SpinEdit : BaseSpinEdit
    {
        public SpinEdit() { EditValue = 0m; }
        public override string EditorTypeName => "SpinEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEdit Properties => base.Properties as RepositoryItemSpinEdit;

        [Bindable(true)]
        public decimal Value
        {
            get { try { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture); } catch (Exception) { return 0m; } }
            set => EditValue = Properties.Clamp(Properties.IsFloatValue ? value : Math.Round(value));
        }

        protected override void OnSpin(SpinEventArgs e)
        {
            Properties.RaiseSpin(e);
            if (e.Handled || Properties.ReadOnly) return;
            Value += e.IsSpinUp ? Properties.Increment : -Properties.Increment;
            IsModified = true;
            e.Handled = true;
        }

        protected override object ParseTextToValue(string text)
        {
            var v = base.ParseTextToValue(text);
            if (v is decimal d) return Properties.Clamp(Properties.IsFloatValue ? d : Math.Round(d));
            if (v is string s && s.Trim().Length == 0) return Properties.AllowNullInput == DefaultBoolean.True ? null : (object)0m;
            return v is string ? EditValue : v;
        }
    }

    /// <summary>A number editor with a calculator popup.</summary>
    public partial class CalcEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "CalcEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCalcEdit Properties => base.Properties as RepositoryItemCalcEdit;
        [Bindable(true)]
        public decimal Value
        {
            get { try { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture); } catch (Exception) { return 0m; } }
            set => EditValue = value;
        }
        protected override PopupBaseForm CreatePopupForm() => new PopupCalcEditForm(this);
        protected override object ParseTextToValue(string text)
        {
            var v = base.ParseTextToValue(text);
            return v is string s && s.Trim().Length == 0 ? null : v is string ? EditValue : v;
        }
    }

    /// <summary>A multi-line text editor.</summary>
    public partial class MemoEdit : TextEdit, DevExpress.XtraEditors.Controls.IAutoHeightControl
    {
        private EventHandler heightChanged;
        private int lastHeight;
        public MemoEdit()
        {
            MaskBox.Multiline = true;
            ApplyProperties();
            lastHeight = Height;
        }
        bool DevExpress.XtraEditors.Controls.IAutoHeightControl.SupportsAutoHeight => true;
        /// <summary>Raised when the editor's height changes (WinForms SizeChanged with another height).</summary>
        event EventHandler DevExpress.XtraEditors.Controls.IAutoHeightControl.HeightChanged { add => heightChanged += value; remove => heightChanged -= value; }
        int DevExpress.XtraEditors.Controls.IAutoHeightControl.CalcHeight(DevExpress.Utils.Drawing.GraphicsCache cache, int width) =>
            ViewInfo is DevExpress.XtraEditors.ViewInfo.IHeightAdaptable info ? info.CalcHeight(cache, width) : Height;
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Height == lastHeight) return;
            lastHeight = Height;
            heightChanged?.Invoke(this, EventArgs.Empty);
        }
        public override string EditorTypeName => "MemoEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties => base.Properties as RepositoryItemMemoEdit;
        protected override Size DefaultSize => new Size(100, 96);
        public string[] Lines { get => MaskBox.Lines; set => Text = string.Join(Environment.NewLine, value ?? new string[0]); }
        protected override bool AllowSpin => false;
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Properties == null || MaskBox == null || !MaskBox.Multiline) return;
            MaskBox.ScrollBars = Properties.ScrollBars;
            MaskBox.WordWrap = Properties.WordWrap;
            MaskBox.AcceptsReturn = Properties.AcceptsReturn;
            MaskBox.AcceptsTab = Properties.AcceptsTab;
        }
    }

    public partial class BlobBaseEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "BlobBaseEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemBlobBaseEdit Properties => base.Properties as RepositoryItemBlobBaseEdit;
    }

    /// <summary>A one-line text editor whose popup shows the whole text in a multi-line box.</summary>
    public partial class MemoExEdit : BlobBaseEdit
    {
        public override string EditorTypeName => "MemoExEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoExEdit Properties => base.Properties as RepositoryItemMemoExEdit;
        protected override PopupBaseForm CreatePopupForm() => new MemoExPopupForm(this);
    }

    /// <summary>An editor whose popup shows a PopupContainerControl; QueryResultValue handlers give the value on close.</summary>
    public partial class PopupContainerEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "PopupContainerEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupContainerEdit Properties => base.Properties as RepositoryItemPopupContainerEdit;
        public event QueryResultValueEventHandler QueryResultValue { add => Properties.QueryResultValue += value; remove => Properties.QueryResultValue -= value; }
        public event QueryDisplayTextEventHandler QueryDisplayText { add => Properties.QueryDisplayText += value; remove => Properties.QueryDisplayText -= value; }
        protected override PopupBaseForm CreatePopupForm() => new PopupContainerForm(this);
        protected override void UpdateEditValueOnClose(PopupCloseMode closeMode, bool acceptValue, object newValue, object oldValue)
        {
            if (acceptValue)
            {
                var e = new QueryResultValueEventArgs(EditValue);
                Properties.RaiseQueryResultValue(e);
                newValue = e.Value;
            }
            base.UpdateEditValueOnClose(closeMode, acceptValue, newValue, oldValue);
        }
        protected override object ParseTextToValue(string text) => EditValue;
    }

    /// <summary>The panel a PopupContainerEdit shows in its popup.</summary>
    [ToolboxItem(true)]
    public partial class PopupContainerControl : PanelControl
    {
        public PopupContainerControl() { Visible = false; }
        public PopupContainerEdit OwnerEdit { get; internal set; }
    }

    /// <summary>A colour editor: a colour dialog opens from the button.</summary>
    public partial class ColorEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "ColorEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemColorEdit Properties => base.Properties as RepositoryItemColorEdit;
        public Color Color
        {
            get => EditValue is Color c ? c : EditValue is int i ? Color.FromArgb(i) : Color.Empty;
            set => EditValue = Properties.StoreColorAsInteger ? (object)value.ToArgb() : value;
        }
        protected override void DoShowPopup()
        {
            // A button click opens the Windows colour dialog, so ShowSystemColors, ShowWebColors,
            // ShowCustomColors and CustomColors have no effect; DevExpress opens its own palette
            // popup with tabs for these colour sets.
            using (var dlg = new ColorDialog { Color = Color, FullOpen = true })
            {
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) { Color = dlg.Color; IsModified = true; }
            }
        }
        protected override object ParseTextToValue(string text)
        {
            if (text.Trim().Length == 0) return null;
            try
            {
                var c = text.StartsWith("#") ? Color.FromArgb(int.Parse(text.Substring(1), NumberStyles.HexNumber)) : Color.FromName(text);
                if (c.A == 0 && !c.IsKnownColor && !text.StartsWith("#")) return EditValue;
                return Properties.StoreColorAsInteger ? (object)c.ToArgb() : c;
            }
            catch (Exception) { return EditValue; }
        }
    }

    /// <summary>A link editor: the text is a link opened by a click (OpenLink handlers may take over).</summary>
    public partial class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit() { MaskBox.Cursor = Cursors.Hand; }
        public override string EditorTypeName => "HyperLinkEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemHyperLinkEdit Properties => base.Properties as RepositoryItemHyperLinkEdit;
        public event OpenLinkEventHandler OpenLink { add => Properties.OpenLink += value; remove => Properties.OpenLink -= value; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Properties.SingleClick || Properties.ReadOnly) ShowBrowser(EditValue);
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (!Properties.SingleClick && !Properties.ReadOnly) ShowBrowser(EditValue);
        }
        public virtual void ShowBrowser(object linkValue)
        {
            var e = new OpenLinkEventArgs(linkValue);
            Properties.RaiseOpenLink(e);
            if (e.Handled || e.EditValue == null) return;
            try { Process.Start(new ProcessStartInfo(e.EditValue.ToString()) { UseShellExecute = true }); }
            catch (Exception) { }
        }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (MaskBox != null && Properties != null) MaskBox.ForeColor = Properties.LinkColor;
        }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The popup of a DateEdit: a MonthCalendar (a click on a day picks it).</summary>
    public partial class PopupDateEditForm : PopupBaseForm
    {
        public PopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit)
        {
            Calendar = new PopupCalendarControl { MaxSelectionCount = 1, ShowToday = true };
            Calendar.DateSelected += (s, e) => { picked = true; OwnerEdit.ClosePopup(); };
            Controls.Add(Calendar);
        }
        private bool picked;
        public PopupCalendarControl Calendar { get; }
        public new DateEdit OwnerEdit => (DateEdit)base.OwnerEdit;
        public override bool AllowAccept => picked;
        public override void ShowPopupForm()
        {
            picked = false;
            var p = OwnerEdit.Properties;
            if (p.MinValue != DateTime.MinValue) Calendar.MinDate = p.MinValue;
            if (p.MaxValue != DateTime.MinValue) Calendar.MaxDate = p.MaxValue;
            var value = OwnerEdit.EditValue is DateTime d ? d : DateTime.Today;
            Calendar.UpdateTodayDate();
            try { Calendar.SetDate(value); } catch (ArgumentException) { }
            Size = new Size(Calendar.Width + Padding.Horizontal, Calendar.Height + Padding.Vertical);
            Calendar.Location = new Point(Padding.Left, Padding.Top);
            base.ShowPopupForm();
        }
        public override object ResultValue
        {
            get
            {
                var old = OwnerEdit.EditValue is DateTime d ? d.TimeOfDay : TimeSpan.Zero;
                return Calendar.SelectionStart.Date + old;
            }
        }
        public override void ProcessKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) picked = true;
            base.ProcessKeyDown(e);
        }
    }

    /// <summary>The month calendar of a date popup; "today" comes from GetTodayDate (TodayDate when set).</summary>
    public class PopupCalendarControl : MonthCalendar
    {
        private DateTime todayDate = DateTime.MinValue;
        /// <summary>The day shown as today (DateTime.MinValue: the system date).</summary>
        public new DateTime TodayDate { get => todayDate; set { todayDate = value; UpdateTodayDate(); } }
        protected virtual DateTime GetTodayDate() => todayDate == DateTime.MinValue ? DateTime.Today : todayDate;
        /// <summary>Shows GetTodayDate as the calendar's today.</summary>
        public void UpdateTodayDate()
        {
            try { base.TodayDate = GetTodayDate().Date; } catch (ArgumentException) { }
        }
        protected override void OnCreateControl() { base.OnCreateControl(); UpdateTodayDate(); }
    }

    public partial class VistaPopupDateEditForm : PopupDateEditForm
    {
        public VistaPopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit) { }
    }

    /// <summary>The kinds of calculator keys.</summary>
    public enum CalcButtonType
    {
        None, Digit0, Digit1, Digit2, Digit3, Digit4, Digit5, Digit6, Digit7, Digit8, Digit9, Decimal, Sign, Back,
        Addition, Subtraction, Multiplication, Division, Equals, C, CE, OK
    }

    /// <summary>A calculator key (a Button that knows which key it is).</summary>
    public class CalculatorButton : Button
    {
        public CalculatorButton(CalcButtonType buttonType, string text) { ButtonType = buttonType; Text = text; TabStop = false; Margin = new Padding(1); }
        public CalcButtonType ButtonType { get; }
    }

    /// <summary>The popup of a CalcEdit: a display and the calculator keys (direct children of the form); a key pressed on the
    /// keyboard is remembered in fKeyPushedButton and clicked when the key is released.</summary>
    public partial class PopupCalcEditForm : PopupBaseForm
    {
        private static readonly (CalcButtonType type, string text)[] layout =
        {
            (CalcButtonType.Digit7, "7"), (CalcButtonType.Digit8, "8"), (CalcButtonType.Digit9, "9"), (CalcButtonType.Division, "/"),
            (CalcButtonType.Digit4, "4"), (CalcButtonType.Digit5, "5"), (CalcButtonType.Digit6, "6"), (CalcButtonType.Multiplication, "*"),
            (CalcButtonType.Digit1, "1"), (CalcButtonType.Digit2, "2"), (CalcButtonType.Digit3, "3"), (CalcButtonType.Subtraction, "-"),
            (CalcButtonType.Digit0, "0"), (CalcButtonType.Decimal, "."), (CalcButtonType.Equals, "="), (CalcButtonType.Addition, "+"),
            (CalcButtonType.C, "C"), (CalcButtonType.CE, "CE"), (CalcButtonType.Sign, "\u00b1"), (CalcButtonType.Back, "\u2190"),
        };
        private readonly TextBox display = new TextBox { ReadOnly = true, TextAlign = HorizontalAlignment.Right, TabStop = false };
        private readonly List<CalculatorButton> buttons = new List<CalculatorButton>();
        private bool buttonsCreated;
        private decimal accumulator, current;
        private CalcButtonType pendingOp;
        private bool newEntry = true;
        /// <summary>The key pressed on the keyboard, clicked on key up.</summary>
        protected CalcButtonType fKeyPushedButton;

        public PopupCalcEditForm(PopupBaseEdit ownerEdit) : base(ownerEdit)
        {
            Size = new Size(180, 190);
            Controls.Add(display);
            Layout += (s, e) => ArrangeButtons();
        }

        public decimal Value => current;
        /// <summary>The number the calculator shows.</summary>
        public decimal DisplayValue => current;
        public new CalcEdit OwnerEdit => base.OwnerEdit as CalcEdit;
        public override object ResultValue => current;

        /// <summary>Puts the calculator keys on the form.</summary>
        protected virtual void CreateCalcButtons()
        {
            foreach (var b in buttons) { Controls.Remove(b); b.Dispose(); }
            buttons.Clear();
            foreach (var (type, text) in layout)
            {
                var b = new CalculatorButton(type, text);
                b.Click += (s, e) => ProcessButtonClick((CalculatorButton)s);
                buttons.Add(b);
                Controls.Add(b);
            }
            buttonsCreated = true;
            ArrangeButtons();
        }

        private void ArrangeButtons()
        {
            display.SetBounds(Padding.Left + 2, Padding.Top + 2, ClientSize.Width - Padding.Horizontal - 4, display.Height);
            int top = display.Bottom + 2, w = (ClientSize.Width - Padding.Horizontal - 4) / 4, h = Math.Max(20, (ClientSize.Height - top - Padding.Bottom - 2) / 5);
            var calcButtons = Controls.OfType<CalculatorButton>().ToList();
            for (int i = 0; i < calcButtons.Count; i++) calcButtons[i].SetBounds(Padding.Left + 2 + i % 4 * w, top + i / 4 * h, w, h);
        }

        protected static bool IsNumber(CalcButtonType type) => type >= CalcButtonType.Digit0 && type <= CalcButtonType.Digit9;

        /// <summary>The key of a kind on the form (null when there is none).</summary>
        protected CalculatorButton GetButton(CalcButtonType type) => Controls.OfType<CalculatorButton>().FirstOrDefault(b => b.ButtonType == type);

        /// <summary>Does what the key does.</summary>
        protected virtual void ProcessButtonClick(CalculatorButton button)
        {
            if (button != null) Press(button.ButtonType);
        }

        public override void ShowPopupForm()
        {
            if (!buttonsCreated) CreateCalcButtons();
            current = base.OwnerEdit.EditValue == null || base.OwnerEdit.EditValue is DBNull ? 0m : Convert.ToDecimal(base.OwnerEdit.EditValue, CultureInfo.CurrentCulture);
            accumulator = 0; pendingOp = CalcButtonType.None; newEntry = true; fKeyPushedButton = CalcButtonType.None;
            SetDisplayText(current, false);
            base.ShowPopupForm();
        }

        protected virtual void SetDisplayText(decimal val, bool convert)
        {
            current = val;
            display.Text = val.ToString(CultureInfo.CurrentCulture);
        }

        private void Press(CalcButtonType type)
        {
            switch (type)
            {
                case CalcButtonType.C: accumulator = 0; pendingOp = CalcButtonType.None; newEntry = true; SetDisplayText(0, false); return;
                case CalcButtonType.CE: newEntry = true; SetDisplayText(0, false); return;
                case CalcButtonType.Sign: SetDisplayText(-current, false); return;
                case CalcButtonType.Back:
                    var t = display.Text.Length > 1 ? display.Text.Substring(0, display.Text.Length - 1) : "0";
                    if (decimal.TryParse(t, NumberStyles.Number, CultureInfo.CurrentCulture, out var bs)) SetDisplayText(bs, false);
                    return;
                case CalcButtonType.OK: Compute(); base.OwnerEdit.ClosePopup(); return;
                case CalcButtonType.Equals: Compute(); newEntry = true; return;
                case CalcButtonType.Addition: case CalcButtonType.Subtraction: case CalcButtonType.Multiplication: case CalcButtonType.Division:
                    Compute(); pendingOp = type; accumulator = current; newEntry = true; return;
                case CalcButtonType.None: return;
            }
            var text = newEntry ? string.Empty : display.Text;
            newEntry = false;
            text += type == CalcButtonType.Decimal ? CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator : (type - CalcButtonType.Digit0).ToString(CultureInfo.InvariantCulture);
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out var v)) { display.Text = text; SetDisplayText(v, false); display.Text = text; }
        }

        private void Compute()
        {
            switch (pendingOp)
            {
                case CalcButtonType.Addition: SetDisplayText(accumulator + current, false); break;
                case CalcButtonType.Subtraction: SetDisplayText(accumulator - current, false); break;
                case CalcButtonType.Multiplication: SetDisplayText(accumulator * current, false); break;
                case CalcButtonType.Division: if (current != 0) SetDisplayText(accumulator / current, false); break;
            }
            pendingOp = CalcButtonType.None;
        }

        private static CalcButtonType KeyCharToButton(char c)
        {
            if (char.IsDigit(c)) return CalcButtonType.Digit0 + (c - '0');
            switch (c)
            {
                case '+': return CalcButtonType.Addition;
                case '-': return CalcButtonType.Subtraction;
                case '*': return CalcButtonType.Multiplication;
                case '/': return CalcButtonType.Division;
                case '=': return CalcButtonType.Equals;
                case '.': case ',': return CalcButtonType.Decimal;
                case '\b': return CalcButtonType.Back;
                default: return CalcButtonType.None;
            }
        }

        public override void ProcessKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { Compute(); }
            else if (e.KeyCode == Keys.Delete) { fKeyPushedButton = CalcButtonType.CE; e.Handled = true; return; }
            base.ProcessKeyDown(e);
        }
        public override void ProcessKeyPress(KeyPressEventArgs e)
        {
            var type = KeyCharToButton(e.KeyChar);
            if (type != CalcButtonType.None) { fKeyPushedButton = type; e.Handled = true; }
        }
        public override void ProcessKeyUp(KeyEventArgs e)
        {
            var pushed = fKeyPushedButton;
            fKeyPushedButton = CalcButtonType.None;
            if (pushed != CalcButtonType.None) ProcessButtonClick(GetButton(pushed));
            base.ProcessKeyUp(e);
        }
        protected override void OnKeyPress(KeyPressEventArgs e) { ProcessKeyPress(e); base.OnKeyPress(e); }
    }

    /// <summary>The popup of a MemoExEdit: the whole text in a multi-line box.</summary>
    public partial class MemoExPopupForm : CustomBlobPopupForm
    {
        private MemoEdit memo;
        public MemoExPopupForm(MemoExEdit ownerEdit) : base(ownerEdit) { Size = new Size(Math.Max(ownerEdit.Width, 200), 150); }
        /// <summary>The text area of the popup, made by CreateMemoEdit on first use.</summary>
        public MemoEdit Memo
        {
            get
            {
                if (memo == null)
                {
                    memo = CreateMemoEdit() ?? new MemoEdit();
                    memo.Dock = DockStyle.Fill;
                    Controls.Add(memo);
                    memo.BringToFront();
                }
                return memo;
            }
        }
        protected virtual MemoEdit CreateMemoEdit() => new MemoEdit();
        public override void ShowPopupForm() { Memo.Text = Convert.ToString(OwnerEdit.EditValue); Memo.Properties.ReadOnly = OwnerEdit.Properties.ReadOnly; base.ShowPopupForm(); }
        public override object ResultValue => Memo.Text;
        public override void ProcessKeyDown(KeyEventArgs e) { if (e.KeyCode == Keys.Enter && !e.Control) return; base.ProcessKeyDown(e); }
    }

    /// <summary>The popup of a PopupContainerEdit: it shows the edit's PopupControl.</summary>
    public partial class PopupContainerForm : PopupBaseSizeableForm
    {
        public PopupContainerForm(PopupContainerEdit ownerEdit) : base(ownerEdit) { }
        public new PopupContainerEdit OwnerEdit => (PopupContainerEdit)base.OwnerEdit;
        public override void ShowPopupForm()
        {
            var control = OwnerEdit.Properties.PopupControl;
            if (control != null)
            {
                control.OwnerEdit = OwnerEdit;
                if (control.Parent != this) { control.Parent = this; control.Location = new Point(Padding.Left, Padding.Top); }
                control.Visible = true;
                Size = new Size(Math.Max(control.Width, OwnerEdit.Width) + Padding.Horizontal, control.Height + Padding.Vertical);
                control.Dock = DockStyle.Fill;
            }
            base.ShowPopupForm();
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);
}

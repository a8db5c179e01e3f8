// Stands in for DevExpress check/choice editors: CheckEdit (hosts a CheckBox), RadioGroup (hosts RadioButtons), PictureEdit (hosts a
// PictureBox), ProgressBarControl (hosts a ProgressBar) and ZoomTrackBarControl (hosts a TrackBar).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        private static readonly object checkedChanged = new object(), checkStateChanged = new object(), queryCheckStateByValue = new object(), queryValueByCheckState = new object();
        private string caption = string.Empty;
        private CheckStyles checkStyle = CheckStyles.Standard;
        private int radioGroupIndex = -1;

        public override string EditorTypeName => "CheckEdit";
        [Browsable(false)] public new CheckEdit OwnerEdit => base.OwnerEdit as CheckEdit;
        [Localizable(true)] public virtual string Caption { get => caption; set { caption = value ?? string.Empty; OnPropertiesChanged(); } }
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public CheckStyles CheckStyle { get => checkStyle; set { checkStyle = value; OnPropertiesChanged(); } }
        public int RadioGroupIndex { get => radioGroupIndex; set { radioGroupIndex = value; OnPropertiesChanged(); } }
        public HorzAlignment GlyphAlignment { get; set; }
        public bool FullFocusRect { get; set; }
        public bool GlyphVerticalAlignment { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public Image PictureGrayed { get; set; }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public DefaultBoolean AllowHtmlString { get; set; }

        public event EventHandler CheckedChanged { add => Events.AddHandler(checkedChanged, value); remove => Events.RemoveHandler(checkedChanged, value); }
        public event EventHandler CheckStateChanged { add => Events.AddHandler(checkStateChanged, value); remove => Events.RemoveHandler(checkStateChanged, value); }
        protected internal virtual void RaiseCheckedChanged(EventArgs e) => (Events[checkedChanged] as EventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaiseCheckStateChanged(EventArgs e) => (Events[checkStateChanged] as EventHandler)?.Invoke(EventSender, e);

        /// <summary>The check state a value stands for.</summary>
        public virtual CheckState GetStateByValue(object value)
        {
            if (Equals(value, ValueChecked) || value is bool b && b && ValueChecked is bool) return CheckState.Checked;
            if (Equals(value, ValueUnchecked) || value is bool b2 && !b2 && ValueUnchecked is bool) return CheckState.Unchecked;
            if (AllowGrayed && (Equals(value, ValueGrayed) || value == null || value is DBNull)) return CheckState.Indeterminate;
            return CheckState.Unchecked;
        }
        public virtual object GetValueByState(CheckState state) =>
            state == CheckState.Checked ? ValueChecked : state == CheckState.Indeterminate ? ValueGrayed : ValueUnchecked;

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var state = GetStateByValue(editValue);
            var text = Localizer.Active.GetLocalizedString(state == CheckState.Checked ? StringId.CheckChecked : state == CheckState.Indeterminate ? StringId.CheckIndeterminate : StringId.CheckUnchecked);
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText;
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemCheckEdit source)) return;
            caption = source.caption; ValueChecked = source.ValueChecked; ValueUnchecked = source.ValueUnchecked; ValueGrayed = source.ValueGrayed; AllowGrayed = source.AllowGrayed;
            checkStyle = source.checkStyle; radioGroupIndex = source.radioGroupIndex; GlyphAlignment = source.GlyphAlignment;
        }
    }

    public partial class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
        public Color SvgColorChecked { get; set; }
        public Color SvgColorUnchecked { get; set; }
    }
    public enum CheckBoxStyle { Default, CheckBox, Radio, SvgCheckBox1, SvgRadio1, SvgToggle1, SvgStar1, SvgHeart1, Custom }

    public partial class RepositoryItemRadioGroup : RepositoryItem
    {
        private static readonly object selectedIndexChanged = new object();

        public RepositoryItemRadioGroup()
        {
            Items = CreateItemCollection();
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }
        public override string EditorTypeName => "RadioGroup";
        [Browsable(false)] public new RadioGroup OwnerEdit => base.OwnerEdit as RadioGroup;
        protected virtual RadioGroupItemCollection CreateItemCollection() => new RadioGroupItemCollection();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RadioGroupItemCollection Items { get; }
        public int Columns { get; set; }
        public bool EnableFocusRect { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public int ItemHorzAlignment { get; set; }
        public event EventHandler SelectedIndexChanged { add => Events.AddHandler(selectedIndexChanged, value); remove => Events.RemoveHandler(selectedIndexChanged, value); }
        protected internal virtual void RaiseSelectedIndexChanged(EventArgs e) => (Events[selectedIndexChanged] as EventHandler)?.Invoke(EventSender, e);
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var item = Items.GetItemByValue(editValue);
            if (item == null) return base.GetDisplayText(format, editValue);
            var e = new CustomDisplayTextEventArgs(editValue, item.Description);
            RaiseCustomDisplayText(e);
            return e.DisplayText;
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemRadioGroup source)) return;
            Items.Assign(source.Items); Columns = source.Columns; EnableFocusRect = source.EnableFocusRect; ItemsLayout = source.ItemsLayout;
        }
    }
    public enum RadioGroupItemsLayout { Default, Column, Flow }

    public partial class RepositoryItemPictureEdit : RepositoryItem
    {
        public override string EditorTypeName => "PictureEdit";
        public PictureSizeMode SizeMode { get; set; } = PictureSizeMode.Clip;
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool ShowMenu { get; set; } = true;
        public PictureStoreMode PictureStoreMode { get; set; }
        public bool ShowScrollBars { get; set; }
        public bool ShowZoomSubMenu { get; set; }
        public DefaultBoolean ShowCameraMenuItem { get; set; }
        public double ZoomPercent { get; set; } = 100;
    }
    public enum PictureStoreMode { Default, Image, ByteArray }

    public partial class RepositoryItemProgressBar : RepositoryItem
    {
        public override string EditorTypeName => "ProgressBarControl";
        [Browsable(false)] public new ProgressBarControl OwnerEdit => base.OwnerEdit as ProgressBarControl;
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; } = true;
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        /// <summary>
        /// With PercentView on, this stub appends "%" to the raw edit value and does not scale it
        /// to the Minimum–Maximum range, as DevExpress does. For example, with Minimum 0, Maximum
        /// 200 and a value of 50, this gives "50%", where DevExpress shows "25%". The two agree
        /// only for the default 0–100 range.
        /// </summary>
        public override string GetDisplayText(FormatInfo format, object editValue) => editValue == null ? string.Empty : Convert.ToString(editValue) + (PercentView ? "%" : string.Empty);
    }
    public enum ProgressViewStyle { Broken, Solid }

    public partial class RepositoryItemTrackBar : RepositoryItem
    {
        public override string EditorTypeName => "TrackBarControl";
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public int SmallChange { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public TickStyle TickStyle { get; set; }
    }

    public partial class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
    {
        public override string EditorTypeName => "ZoomTrackBarControl";
        public int Middle { get; set; } = 5;
        public bool ScrollThumbStyle { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A check box: the CheckBox it hosts sets Checked/CheckState and EditValue (ValueChecked/ValueUnchecked/ValueGrayed).</summary>
    [DefaultEvent("CheckedChanged")]
    public partial class CheckEdit : BaseEdit
    {
        private readonly CheckBox box;
        private readonly RadioButton radio;
        private bool syncing;

        public CheckEdit()
        {
            box = new CheckBox { Dock = DockStyle.Fill, AutoCheck = false, UseMnemonic = true, BackColor = Color.Transparent };
            radio = new RadioButton { Dock = DockStyle.Fill, AutoCheck = false, Visible = false, BackColor = Color.Transparent };
            foreach (var c in new Control[] { box, radio })
            {
                c.Click += (s, e) => { Toggle(); OnClick(e); };
                c.KeyDown += (s, e) => OnKeyDown(e);
                c.KeyUp += (s, e) => OnKeyUp(e);
                c.KeyPress += (s, e) => OnKeyPress(e);
                c.MouseDown += (s, e) => OnMouseDown(e);
                c.MouseUp += (s, e) => OnMouseUp(e);
                c.MouseEnter += (s, e) => OnMouseEnter(e);
                c.MouseLeave += (s, e) => OnMouseLeave(e);
                Controls.Add(c);
            }
            SetEditValueCore(Properties.ValueUnchecked);
            ApplyProperties();
        }

        public override string EditorTypeName => "CheckEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties => base.Properties as RepositoryItemCheckEdit;
        protected override Size DefaultSize => new Size(75, 19);
        protected internal override Control[] GetInnerControls() => new Control[] { box, radio };
        private ButtonBase Active => IsRadio ? (ButtonBase)radio : box;
        private bool IsRadio => Properties.CheckStyle == CheckStyles.Radio;

        public event EventHandler CheckedChanged { add => Properties.CheckedChanged += value; remove => Properties.CheckedChanged -= value; }
        public event EventHandler CheckStateChanged { add => Properties.CheckStateChanged += value; remove => Properties.CheckStateChanged -= value; }

        [Bindable(true), DefaultValue(false)]
        public bool Checked { get => CheckState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        [DefaultValue(CheckState.Unchecked)]
        public CheckState CheckState { get => Properties.GetStateByValue(EditValue); set => EditValue = Properties.GetValueByState(value); }
        [Localizable(true)]
        public override string Text { get => Properties.Caption; set => Properties.Caption = value; }

        /// <summary>A click: the next state (radio items only check, and uncheck the others of their group).</summary>
        public virtual void Toggle()
        {
            if (Properties.ReadOnly || !Enabled) return;
            if (IsRadio) { if (!Checked) Checked = true; }
            else if (Properties.AllowGrayed)
                CheckState = CheckState == CheckState.Unchecked ? CheckState.Checked : CheckState == CheckState.Checked ? CheckState.Indeterminate : CheckState.Unchecked;
            else Checked = !Checked;
            IsModified = true;
        }

        protected override void OnEditValueChanged()
        {
            var wasChecked = box.CheckState;
            UpdateBox();
            base.OnEditValueChanged();
            Properties.RaiseCheckStateChanged(EventArgs.Empty);
            Properties.RaiseCheckedChanged(EventArgs.Empty);
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (Control c in Parent.Controls)
                    if (c != this && c is CheckEdit other && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex && other.Checked) other.Checked = false;
        }
        protected override void OnEditValueSetSilently() => UpdateBox();
        /// <summary>Shows the check state of the edit value again.</summary>
        public void CheckChanged() { UpdateBox(); Invalidate(); }

        private void UpdateBox()
        {
            if (syncing || box == null) return;
            syncing = true;
            try
            {
                var state = CheckState;
                box.CheckState = state;
                radio.Checked = state == CheckState.Checked;
            }
            finally { syncing = false; }
        }

        protected internal override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        private void ApplyProperties()
        {
            if (box == null || Properties == null) return;
            box.Visible = !IsRadio;
            radio.Visible = IsRadio;
            box.Text = radio.Text = Properties.Caption;
            box.ThreeState = Properties.AllowGrayed;
            box.CheckAlign = radio.CheckAlign = Properties.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            box.TextAlign = radio.TextAlign = ContentAlignment.MiddleLeft;
            UpdateBox();
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (Active.CanFocus) Active.Focus(); }
        public override bool Focused => base.Focused || box.Focused || radio.Focused;
        protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); box.ForeColor = radio.ForeColor = ForeColor; }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); box.Font = radio.Font = Font; }
        protected override void OnPaint(PaintEventArgs e) { }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.Space) { Toggle(); e.Handled = true; }
        }
        protected override bool ProcessMnemonic(char charCode)
        {
            if (CanSelect && IsMnemonic(charCode, Properties.Caption)) { Focus(); Toggle(); return true; }
            return base.ProcessMnemonic(charCode);
        }
    }

    /// <summary>A group of radio buttons, one per item; the chosen item's Value is the EditValue.</summary>
    public partial class RadioGroup : BaseEdit
    {
        private readonly TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, BackColor = Color.Transparent };
        private readonly List<RadioButton> buttons = new List<RadioButton>();
        private bool syncing;

        public RadioGroup()
        {
            Controls.Add(panel);
            Padding = new Padding(2);
            RebuildItems();
        }

        public override string EditorTypeName => "RadioGroup";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemRadioGroup Properties => base.Properties as RepositoryItemRadioGroup;
        protected internal override Control[] GetInnerControls() => buttons.ToArray();
        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get => Properties.Items.GetItemIndexByValue(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
        }

        protected override void OnEditValueChanged()
        {
            UpdateChecks();
            base.OnEditValueChanged();
            Properties.RaiseSelectedIndexChanged(EventArgs.Empty);
        }
        protected override void OnEditValueSetSilently() => UpdateChecks();

        private void UpdateChecks()
        {
            syncing = true;
            try { int index = SelectedIndex; for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == index; }
            finally { syncing = false; }
        }

        protected internal override void OnPropertiesChanged()
        {
            if (panel != null && Properties != null && (buttons.Count != Properties.Items.Count || Changed())) RebuildItems();
            else foreach (var b in buttons) b.Enabled = Enabled && !Properties.ReadOnly && ((RadioGroupItem)b.Tag).Enabled;
            base.OnPropertiesChanged();
        }

        private bool Changed()
        {
            for (int i = 0; i < buttons.Count; i++) if (buttons[i].Tag != Properties.Items[i] || buttons[i].Text != Properties.Items[i].Description) return true;
            return false;
        }

        private void RebuildItems()
        {
            if (Properties == null) return;
            panel.SuspendLayout();
            panel.Controls.Clear();
            foreach (var b in buttons) b.Dispose();
            buttons.Clear();
            int count = Properties.Items.Count;
            int columns = Properties.Columns > 0 ? Properties.Columns : Math.Max(1, count);
            int rows = Math.Max(1, (count + columns - 1) / columns);
            panel.ColumnCount = columns;
            panel.RowCount = rows;
            panel.ColumnStyles.Clear();
            panel.RowStyles.Clear();
            for (int c = 0; c < columns; c++) panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / columns));
            for (int r = 0; r < rows; r++) panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / rows));
            for (int i = 0; i < count; i++)
            {
                var item = Properties.Items[i];
                var rb = new RadioButton { Text = item.Description, Tag = item, Dock = DockStyle.Fill, AutoCheck = false, Enabled = item.Enabled && !Properties.ReadOnly, Visible = item.Visible };
                int index = i;
                rb.Click += (s, e) => { if (!Properties.ReadOnly && !syncing) { SelectedIndex = index; IsModified = true; } OnClick(e); };
                rb.KeyDown += (s, e) => OnKeyDown(e);
                rb.KeyPress += (s, e) => OnKeyPress(e);
                buttons.Add(rb);
                panel.Controls.Add(rb, i % columns, i / columns);
            }
            panel.ResumeLayout();
            UpdateChecks();
            UpdateToolTip();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            int i = Math.Max(0, SelectedIndex);
            if (i < buttons.Count && buttons[i].CanFocus) buttons[i].Focus();
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly || buttons.Count == 0) return;
            int i = SelectedIndex;
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right) { SelectedIndex = Math.Min(buttons.Count - 1, i + 1); e.Handled = true; }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left) { SelectedIndex = Math.Max(0, i - 1); e.Handled = true; }
            if (e.Handled) { IsModified = true; int s = SelectedIndex; if (s >= 0) buttons[s].Focus(); }
        }
        protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); foreach (var b in buttons) b.ForeColor = ForeColor; }
    }

    /// <summary>An image editor: the PictureBox it hosts shows EditValue (an Image or the bytes of one).</summary>
    public partial class PictureEdit : BaseEdit
    {
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Fill, BackColor = Color.Transparent };

        public PictureEdit()
        {
            Controls.Add(picture);
            picture.Click += (s, e) => OnClick(e);
            picture.DoubleClick += (s, e) => OnDoubleClick(e);
            picture.MouseDown += (s, e) => OnMouseDown(e);
            picture.MouseUp += (s, e) => OnMouseUp(e);
            picture.MouseMove += (s, e) => OnMouseMove(e);
            VScrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
            VScrollBar.ValueChanged += (s, e) => { if (picture.Dock == DockStyle.None) picture.Top = -VScrollBar.Value; };
            Controls.Add(VScrollBar);
            ApplySizeMode();
        }
        /// <summary>The vertical scroll bar shown when an unscaled picture is taller than the editor.</summary>
        protected internal VScrollBar VScrollBar { get; }
        private void UpdateScrollBar()
        {
            if (VScrollBar == null) return; // a layout while the constructor is still adding the controls
            var img = picture.Image;
            bool scroll = img != null && picture.SizeMode != PictureBoxSizeMode.StretchImage && picture.SizeMode != PictureBoxSizeMode.Zoom && img.Height > ClientSize.Height;
            VScrollBar.Visible = scroll;
            if (scroll)
            {
                picture.Dock = DockStyle.None;
                picture.SetBounds(0, -Math.Min(VScrollBar.Value, img.Height), Math.Max(0, ClientSize.Width - VScrollBar.Width), img.Height);
                VScrollBar.Maximum = img.Height;
                VScrollBar.LargeChange = Math.Max(1, ClientSize.Height);
            }
            else { VScrollBar.Value = 0; picture.Dock = DockStyle.Fill; }
        }
        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); UpdateScrollBar(); }
        public override string EditorTypeName => "PictureEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPictureEdit Properties => base.Properties as RepositoryItemPictureEdit;
        protected internal override Control[] GetInnerControls() => new Control[] { picture };

        [Browsable(false)]
        public Image Image
        {
            get => picture.Image;
            set => EditValue = Properties.PictureStoreMode == PictureStoreMode.ByteArray && value != null ? (object)ToBytes(value) : value;
        }

        private static byte[] ToBytes(Image image)
        {
            using (var ms = new MemoryStream()) { image.Save(ms, System.Drawing.Imaging.ImageFormat.Png); return ms.ToArray(); }
        }

        protected override void OnEditValueChanged() { ShowValue(); base.OnEditValueChanged(); }
        protected override void OnEditValueSetSilently() => ShowValue();

        private void ShowValue()
        {
            switch (EditValue)
            {
                case Image img: picture.Image = img; break;
                case byte[] bytes when bytes.Length > 0:
                    try { picture.Image = Image.FromStream(new MemoryStream(bytes)); } catch (ArgumentException) { picture.Image = null; }
                    break;
                default: picture.Image = null; break;
            }
            UpdateScrollBar();
        }

        protected internal override void OnPropertiesChanged() { ApplySizeMode(); base.OnPropertiesChanged(); }
        private void ApplySizeMode()
        {
            if (Properties == null) return;
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Stretch: picture.SizeMode = PictureBoxSizeMode.StretchImage; break;
                // Squeeze maps to the same PictureBox Zoom mode as Zoom, so a picture smaller than
                // the editor is enlarged here. In DevExpress, Squeeze shows such a picture at its
                // own size and shrinks only a picture that does not fit.
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: picture.SizeMode = PictureBoxSizeMode.Zoom; break;
                default: picture.SizeMode = Properties.PictureAlignment == ContentAlignment.MiddleCenter ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Normal; break;
            }
        }

        public void LoadImage()
        {
            using (var dlg = new OpenFileDialog { Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.ico|All files|*.*" })
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) { Image = Image.FromFile(dlg.FileName); IsModified = true; }
        }
        public void SaveImage()
        {
            if (picture.Image == null) return;
            using (var dlg = new SaveFileDialog { Filter = "PNG|*.png|Bitmap|*.bmp|JPEG|*.jpg" })
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK) picture.Image.Save(dlg.FileName);
        }
        public void CutImage() { CopyImage(); if (!Properties.ReadOnly) EditValue = null; }
        public void CopyImage() { if (picture.Image != null) Clipboard.SetImage(picture.Image); }
        public void PasteImage() { if (!Properties.ReadOnly && Clipboard.ContainsImage()) Image = Clipboard.GetImage(); }
    }

    /// <summary>A progress bar: the ProgressBar it hosts shows Position between Properties.Minimum and Maximum.</summary>
    public partial class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill };

        public ProgressBarControl() { Controls.Add(bar); SetEditValueCore(0); ApplyRange(); TabStop = false; }
        public override string EditorTypeName => "ProgressBarControl";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemProgressBar Properties => base.Properties as RepositoryItemProgressBar;
        protected internal override Control[] GetInnerControls() => new Control[] { bar };

        public int Position
        {
            get { try { return Convert.ToInt32(EditValue); } catch (Exception) { return Properties.Minimum; } }
            set => EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value));
        }
        /// <summary>The position under the WinForms bar's name (callers set both).</summary>
        [Browsable(false)] public int Value { get => Position; set => Position = value; }
        public event EventHandler PositionChanged;
        public void Increment(int value) => Position += value;
        public void PerformStep() => Position += Properties.Step;
        public void Reset() => Position = Properties.Minimum;

        protected override void OnEditValueChanged() { ApplyRange(); base.OnEditValueChanged(); PositionChanged?.Invoke(this, EventArgs.Empty); }
        protected internal override void OnPropertiesChanged() { ApplyRange(); base.OnPropertiesChanged(); }
        private void ApplyRange()
        {
            if (Properties == null) return;
            bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.Step = Properties.Step;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Position));
        }
    }

    public partial class MarqueeProgressBarControl : ProgressBarControl { }

    /// <summary>A zoom slider: the TrackBar it hosts sets Value.</summary>
    public partial class ZoomTrackBarControl : BaseEdit
    {
        private readonly TrackBar bar = new TrackBar { Dock = DockStyle.Fill, TickStyle = TickStyle.None };
        public ZoomTrackBarControl()
        {
            Controls.Add(bar);
            SetEditValueCore(0);
            bar.ValueChanged += (s, e) => { if (bar.Value != Value) { EditValue = bar.Value; IsModified = true; } };
            ApplyRange();
        }
        public override string EditorTypeName => "ZoomTrackBarControl";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemZoomTrackBar Properties => base.Properties as RepositoryItemZoomTrackBar;
        protected internal override Control[] GetInnerControls() => new Control[] { bar };
        public int Value { get { try { return Convert.ToInt32(EditValue); } catch (Exception) { return 0; } } set => EditValue = value; }
        public event EventHandler ValueChanged;
        protected override void OnEditValueChanged() { ApplyRange(); base.OnEditValueChanged(); ValueChanged?.Invoke(this, EventArgs.Empty); }
        protected internal override void OnPropertiesChanged() { ApplyRange(); base.OnPropertiesChanged(); }
        private void ApplyRange()
        {
            if (Properties == null) return;
            // The hosted TrackBar runs linearly from Minimum to Maximum, and Properties.Middle is
            // not applied. In the DevExpress zoom track bar, the Middle value sits at the centre
            // of the track.
            bar.Minimum = Properties.Minimum; bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.SmallChange = Properties.SmallChange; bar.LargeChange = Properties.LargeChange;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Value));
        }
    }
}

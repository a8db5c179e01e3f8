// Stands in for DevExpress.XtraEditors.TextEdit and RepositoryItemTextEdit: a text editor hosting a TextBox (the mask box).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Data.Mask;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTextEdit : RepositoryItem
    {
        private static readonly object beforeShowMenu = new object(), spin = new object();
        private MaskProperties mask;
        private int maxLength;
        private char passwordChar;
        private bool useSystemPasswordChar;
        private CharacterCasing characterCasing;
        private string nullValuePrompt = string.Empty;

        public RepositoryItemTextEdit()
        {
            mask = CreateMaskProperties();
            mask.RepositoryItem = this;
            mask.AfterChange += (s, e) => OnMaskChanged();
            MaskSettings = new MaskSettings(mask);
        }

        public override string EditorTypeName => "TextEdit";
        [Browsable(false)] public new TextEdit OwnerEdit => base.OwnerEdit as TextEdit;

        protected virtual MaskProperties CreateMaskProperties() => new MaskProperties();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual MaskProperties Mask => mask;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MaskSettings MaskSettings { get; }
        protected virtual bool UseMaskBox => true;
        internal bool UseMaskBoxInternal => UseMaskBox;
        protected virtual void OnMaskChanged() { OwnerEdit?.UpdateMaskManager(); OnPropertiesChanged(); }
        protected virtual MaskManager CreateMaskManager(MaskProperties mask) => mask.CreateDefaultMaskManager();
        internal MaskManager CreateMaskManagerInternal() => CreateMaskManager(Mask);

        [DefaultValue(0)] public virtual int MaxLength { get => maxLength; set { maxLength = Math.Max(0, value); OnPropertiesChanged(); } }
        [DefaultValue('\0')] public virtual char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        [DefaultValue(false)] public virtual bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        [DefaultValue(CharacterCasing.Normal)] public virtual CharacterCasing CharacterCasing { get => characterCasing; set { characterCasing = value; OnPropertiesChanged(); } }
        [DefaultValue(""), Localizable(true)] public virtual string NullValuePrompt { get => nullValuePrompt; set { nullValuePrompt = value ?? string.Empty; OnPropertiesChanged(); } }
        [DefaultValue(false)] public virtual bool NullValuePromptShowForEmptyValue { get; set; }
        [DefaultValue(false)] public virtual bool ShowNullValuePromptWhenFocused { get; set; }
        [DefaultValue(false)] public virtual bool ValidateOnEnterKey { get; set; }
        [DefaultValue(true)] public virtual bool HideSelection { get; set; } = true;
        public virtual bool AllowMouseWheelChange { get; set; }
        /// <summary>
        /// In this stub UseReadOnlyAppearance, XlsxFormatString, TextAlignment, AdvancedModeOptions
        /// and UseAdvancedMode only store a value and nothing shown reads them, so they change
        /// neither the look nor the behaviour; in DevExpress, UseReadOnlyAppearance decides whether
        /// a read-only editor gets the read-only appearance.
        /// </summary>
        public DefaultBoolean UseReadOnlyAppearance { get; set; }
        public string XlsxFormatString { get; set; }
        public HorzAlignment TextAlignment { get; set; }
        public DefaultBoolean AdvancedModeOptions { get; set; }
        public DefaultBoolean UseAdvancedMode { get; set; }

        public event BeforeShowMenuEventHandler BeforeShowMenu { add => Events.AddHandler(beforeShowMenu, value); remove => Events.RemoveHandler(beforeShowMenu, value); }
        public event SpinEventHandler Spin { add => Events.AddHandler(spin, value); remove => Events.RemoveHandler(spin, value); }
        public virtual void RaiseBeforeShowMenu(BeforeShowMenuEventArgs e) => (Events[beforeShowMenu] as BeforeShowMenuEventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaiseSpin(SpinEventArgs e) => (Events[spin] as SpinEventHandler)?.Invoke(EventSender, e);

        /// <summary>Turns the typed text into a value: a number or date for those masks, else the text.</summary>
        protected override object DoParseEditValue(object val, out bool handled)
        {
            handled = false;
            if (!(val is string s)) return val;
            var culture = Mask.Culture ?? CultureInfo.CurrentCulture;
            switch (Mask.MaskType)
            {
                case MaskType.Numeric:
                    handled = true;
                    if (s.Trim().Length == 0) return null;
                    return decimal.TryParse(s.Replace(culture.NumberFormat.CurrencySymbol, string.Empty).Trim(), NumberStyles.Number, culture, out var d) ? (object)d : val;
                case MaskType.DateTime:
                case MaskType.DateTimeAdvancingCaret:
                    handled = true;
                    if (s.Trim().Length == 0) return null;
                    return DateTime.TryParse(s, culture, DateTimeStyles.AllowWhiteSpaces, out var dt) ? (object)dt : val;
            }
            return val;
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (Mask.UseMaskAsDisplayFormat && Mask.DisplayFormatString != null && editValue is IFormattable f && (format == null || format == DisplayFormat))
            {
                var text = f.ToString(Mask.DisplayFormatString, Mask.Culture ?? CultureInfo.CurrentCulture);
                var e = new CustomDisplayTextEventArgs(editValue, text);
                RaiseCustomDisplayText(e);
                return e.DisplayText;
            }
            return base.GetDisplayText(format, editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemTextEdit source)) return;
            Mask.Assign(source.Mask);
            maxLength = source.maxLength; passwordChar = source.passwordChar; useSystemPasswordChar = source.useSystemPasswordChar;
            characterCasing = source.characterCasing; nullValuePrompt = source.nullValuePrompt; NullValuePromptShowForEmptyValue = source.NullValuePromptShowForEmptyValue;
            ShowNullValuePromptWhenFocused = source.ShowNullValuePromptWhenFocused; ValidateOnEnterKey = source.ValidateOnEnterKey; HideSelection = source.HideSelection;
            UseReadOnlyAppearance = source.UseReadOnlyAppearance; XlsxFormatString = source.XlsxFormatString;
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A text editor: a TextBox (the mask box) inside, the value parsed from the text as the user types.</summary>
    public partial class TextEdit : BaseEdit
    {
        private static ImageList menuImageList;
        private readonly TextBoxMaskBox maskBox;
        private bool updatingText;
        private string lastText = string.Empty;

        public TextEdit()
        {
            maskBox = CreateMaskBoxInstance();
            maskBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            maskBox.Dock = DockStyle.Fill;
            Padding = new Padding(3, 3, 2, 2);
            Controls.Add(maskBox);
            HookMaskBox();
            UpdateMaskManager();
            ApplyProperties();
        }

        public override string EditorTypeName => "TextEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties => base.Properties as RepositoryItemTextEdit;
        protected override Size DefaultSize => new Size(100, 20);

        /// <summary>The TextBox the editor hosts.</summary>
        [Browsable(false)] public TextBoxMaskBox MaskBox => maskBox;
        /// <summary>Whether the text shown stands for the edit value (lookups check it against their rows).</summary>
        [Browsable(false)] public virtual bool IsDisplayTextValid => true;
        protected virtual TextBoxMaskBox CreateMaskBoxInstance() => new TextBoxMaskBox(this);
        protected internal override Control[] GetInnerControls() => new Control[] { maskBox };
        /// <summary>
        /// This stub fills the list with six blank 16x16 bitmaps, so the Undo, Cut, Copy, Paste and
        /// Delete items of the text menu show empty icons, unlike DevExpress, whose text menu shows
        /// a real image for each of these commands.
        /// </summary>
        protected static ImageList MenuImageList
        {
            get
            {
                if (menuImageList == null)
                {
                    menuImageList = new ImageList();
                    for (int i = 0; i < 6; i++) menuImageList.Images.Add(new Bitmap(16, 16));
                }
                return menuImageList;
            }
        }

        public event SpinEventHandler Spin { add => Properties.Spin += value; remove => Properties.Spin -= value; }

        #region mask box hooks
        private void HookMaskBox()
        {
            maskBox.TextChanged += (s, e) => OnMaskBox_ValueChanged(s, e);
            maskBox.KeyDown += (s, e) => OnKeyDown(e);
            maskBox.KeyUp += (s, e) => OnKeyUp(e);
            maskBox.KeyPress += (s, e) => OnKeyPress(e);
            maskBox.Click += (s, e) => OnClick(e);
            maskBox.DoubleClick += (s, e) => OnDoubleClick(e);
            maskBox.MouseDown += (s, e) => OnMouseDown(Translate(e));
            maskBox.MouseUp += (s, e) => { OnMouseUp(Translate(e)); if (e.Button == MouseButtons.Right) ShowMenu(e.Location); };
            maskBox.MouseMove += (s, e) => OnMouseMove(Translate(e));
            maskBox.MouseWheel += (s, e) => OnMouseWheel(Translate(e));
            maskBox.MouseEnter += (s, e) => OnMouseEnter(e);
            maskBox.MouseLeave += (s, e) => OnMouseLeave(e);
            maskBox.GotFocus += (s, e) => OnMaskBoxGotFocus();
            maskBox.LostFocus += (s, e) => OnMaskBoxLostFocus();
        }

        private MouseEventArgs Translate(MouseEventArgs e) =>
            new MouseEventArgs(e.Button, e.Clicks, e.X + maskBox.Left, e.Y + maskBox.Top, e.Delta);

        public override bool Focused => base.Focused || maskBox.Focused;
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (maskBox.CanFocus) maskBox.Focus();
        }
        protected virtual void OnMaskBoxGotFocus() => UpdateDisplayText();
        protected virtual void OnMaskBoxLostFocus() { if (!ContainsFocus) UpdateDisplayText(); }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.Enter && Properties.ValidateOnEnterKey) { DoValidate(); }
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !e.Alt && AllowSpin)
            {
                OnSpin(new SpinEventArgs(e.KeyCode == Keys.Up));
                e.Handled = true;
            }
            if (e.Handled) e.SuppressKeyPress = true;
        }
        protected virtual bool AllowSpin => Properties.Mask.MaskType == MaskType.DateTime || Properties.Mask.MaskType == MaskType.DateTimeAdvancingCaret;

        /// <summary>Up/Down (and the wheel) move a date mask by a day; Spin handlers may take over.</summary>
        protected virtual void OnSpin(SpinEventArgs e)
        {
            Properties.RaiseSpin(e);
            if (e.Handled || Properties.ReadOnly) return;
            var manager = maskBox.Manager;
            if (manager == null) return;
            manager.SetInitialEditValue(EditValue);
            if (e.IsSpinUp ? manager.SpinUp() : manager.SpinDown())
            {
                maskBox.Text = manager.DisplayText;
                maskBox.SelectionStart = maskBox.Text.Length;
                e.Handled = true;
            }
        }
        #endregion

        #region text <-> value
        internal void UpdateMaskManager() => maskBox?.UpdateManager(Properties?.UseMaskBoxInternal == true ? CreateMaskManagerFromEditor() : null);

        /// <summary>The user changed the text: the parsed text becomes the value.</summary>
        protected virtual void OnMaskBoxTextChanged()
        {
            if (updatingText) return;
            base.OnTextChanged(EventArgs.Empty);
            if (Properties.ReadOnly) return;
            var text = maskBox.Text;
            if (text == lastText) return;
            lastText = text;
            object value;
            try { value = ParseTextToValue(text); }
            catch (Exception) { value = text; }
            if (value is string && text.Length == 0 && Properties.IsNullValue(EditValue)) return;
            SetValueFromText(value);
            IsModified = true;
        }

        /// <summary>The value for a text the user typed (parsed by the ParseEditValue handlers and the mask).</summary>
        protected virtual object ParseTextToValue(string text) => ExtractParsedValue(new ConvertEditValueEventArgs(text));

        protected void SetValueFromText(object value)
        {
            updatingText = true;
            try { EditValue = value; }
            finally { updatingText = false; }
        }

        protected override void OnEditValueChanged()
        {
            if (!updatingText) UpdateDisplayText();
            base.OnEditValueChanged();
        }
        protected override void OnEditValueSetSilently() => UpdateDisplayText();
        protected override void OnEditValueChangingCanceled() => UpdateDisplayText();

        /// <summary>Shows the value's text: the edit format while focused, the display format otherwise.</summary>
        protected internal virtual void UpdateDisplayText()
        {
            if (updatingText) return;
            var focused = maskBox.Focused;
            string text;
            if (Properties.IsNullValue(EditValue)) text = focused ? string.Empty : Properties.NullText;
            else text = Properties.GetDisplayText(focused && !Properties.EditFormat.IsEmpty ? Properties.EditFormat : Properties.DisplayFormat, EditValue);
            SetMaskBoxText(text);
        }

        protected void SetMaskBoxText(string text)
        {
            text = text ?? string.Empty;
            if (maskBox.Text == text) { lastText = text; return; }
            updatingText = true;
            try { maskBox.Text = text; lastText = text; }
            finally { updatingText = false; }
            base.OnTextChanged(EventArgs.Empty);
        }

        protected override void ParseEditorValue()
        {
            if (Properties.ReadOnly) return;
            var text = maskBox.Text;
            if (text == Properties.GetDisplayText(Properties.DisplayFormat, EditValue) && !IsModified) return;
            var value = ParseTextToValue(text);
            if (value is string && Properties.Mask.MaskType == MaskType.Numeric && text.Trim().Length > 0)
                throw new FormatException(text);
            if (!Equals(value, EditValue)) SetValueFromText(value);
        }

        [Bindable(true), Localizable(true)]
        public override string Text
        {
            get => maskBox.Text;
            set
            {
                value = value ?? string.Empty;
                if (maskBox.Text == value && Equals(EditValue, value)) return;
                EditValue = value;
                SetMaskBoxText(value);
            }
        }

        public override string DisplayText => maskBox.Text;
        #endregion

        #region selection and clipboard
        [Browsable(false)] public int SelectionStart { get => maskBox.SelectionStart; set => maskBox.SelectionStart = value; }
        [Browsable(false)] public int SelectionLength { get => maskBox.SelectionLength; set => maskBox.SelectionLength = value; }
        [Browsable(false)] public string SelectedText { get => maskBox.SelectedText; set => maskBox.SelectedText = value; }
        [Browsable(false)] public bool CanUndo => maskBox.CanUndo;
        public void Select(int start, int length) => maskBox.Select(start, length);
        public override void SelectAll() => maskBox.SelectAll();
        public override void DeselectAll() => maskBox.DeselectAll();
        public void Copy() => maskBox.Copy();
        public void Cut() { if (!Properties.ReadOnly) maskBox.Cut(); }
        public void Paste() { if (!Properties.ReadOnly) maskBox.Paste(); }
        public void Undo() { if (!Properties.ReadOnly) maskBox.Undo(); }
        public void ClearUndo() => maskBox.ClearUndo();
        public void ScrollToCaret() => maskBox.ScrollToCaret();
        public int GetLineFromCharIndex(int index) => maskBox.GetLineFromCharIndex(index);
        public int GetFirstCharIndexFromLine(int line) => maskBox.GetFirstCharIndexFromLine(line);
        public Point GetPositionFromCharIndex(int index) => maskBox.GetPositionFromCharIndex(index);
        public int GetCharIndexFromPosition(Point pt) => maskBox.GetCharIndexFromPosition(pt);
        #endregion

        #region menu
        /// <summary>The editor's text menu: Undo, Cut, Copy, Paste, Delete, Select All.</summary>
        protected virtual DXPopupMenu CreateMenu()
        {
            var menu = new DXPopupMenu();
            var readOnly = Properties.ReadOnly;
            menu.Items.Add(new DXMenuItemTextEdit(StringId.TextEditMenuUndo, (s, e) => Undo(), MenuImageList.Images[0]) { Enabled = !readOnly && CanUndo });
            menu.Items.Add(new DXMenuItemTextEdit(StringId.TextEditMenuCut, (s, e) => Cut(), MenuImageList.Images[1]) { Enabled = !readOnly && SelectionLength > 0, BeginGroup = true });
            menu.Items.Add(new DXMenuItemTextEdit(StringId.TextEditMenuCopy, (s, e) => Copy(), MenuImageList.Images[2]) { Enabled = SelectionLength > 0 && Properties.PasswordChar == '\0' });
            menu.Items.Add(new DXMenuItemTextEdit(StringId.TextEditMenuPaste, (s, e) => Paste(), MenuImageList.Images[3]) { Enabled = !readOnly && Clipboard.ContainsText() });
            menu.Items.Add(new DXMenuItemTextEdit(StringId.TextEditMenuDelete, (s, e) => { if (!readOnly) SelectedText = string.Empty; }, MenuImageList.Images[4]) { Enabled = !readOnly && SelectionLength > 0 });
            menu.Items.Add(new DXMenuItemTextEdit(StringId.TextEditMenuSelectAll, (s, e) => SelectAll(), (Image)null) { Enabled = Text.Length > 0, BeginGroup = true });
            return menu;
        }

        protected virtual void ShowMenu(Point location)
        {
            if (maskBox.ContextMenu != null || maskBox.ContextMenuStrip != null || Properties.ContextMenu != null || Properties.ContextMenuStrip != null) return;
            var menu = CreateMenu();
            if (menu == null) return;
            if (ExtraMenu != null && ExtraMenu.Items.Count > 0)
                foreach (DXMenuItem item in ExtraMenu.Items) if (!(item is DXMenuItemTextEdit)) menu.Items.Add(item);
            var e = new BeforeShowMenuEventArgs(menu, location);
            Properties.RaiseBeforeShowMenu(e);
            if (menu.Items.Count > 0) menu.ShowPopup(maskBox, e.Location);
        }
        #endregion

        #region settings
        protected internal override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        /// <summary>Puts the settings on the TextBox.</summary>
        protected virtual void ApplyProperties()
        {
            var p = Properties;
            if (p == null || maskBox == null) return;
            maskBox.ReadOnly = p.ReadOnly || IsTextEditorReadOnly;
            maskBox.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            maskBox.UseSystemPasswordChar = p.UseSystemPasswordChar;
            maskBox.PasswordChar = p.PasswordChar;
            maskBox.CharacterCasing = p.CharacterCasing;
            maskBox.HideSelection = p.HideSelection;
            maskBox.Mask.Assign(p.Mask);
            maskBox.TextAlign = p.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right
                : p.Appearance.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            maskBox.Enabled = p.Enabled;
            // A transparent appearance (the parent's background shows through) leaves the text box's own colour: a TextBox refuses it.
            if (p.Appearance.Options.UseBackColor && !p.Appearance.BackColor.IsEmpty && p.Appearance.BackColor.A == 255) maskBox.BackColor = p.Appearance.BackColor;
            if (p.Appearance.Options.UseForeColor) maskBox.ForeColor = p.Appearance.ForeColor;
            if (p.ContextMenuStrip != null) maskBox.ContextMenuStrip = p.ContextMenuStrip;
            if (p.ContextMenu != null) maskBox.ContextMenu = p.ContextMenu;
        }
        protected virtual bool IsTextEditorReadOnly => false;

        protected override void OnBackColorChanged(EventArgs e) { base.OnBackColorChanged(e); if (maskBox != null && BackColor.A == 255) maskBox.BackColor = BackColor; }
        protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); if (maskBox != null) maskBox.ForeColor = ForeColor; }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); ApplyProperties(); }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (Properties != null && Properties.AutoHeight && !maskBox.Multiline && (specified & BoundsSpecified.Height) != 0)
                height = Math.Max(height, FontHeight + Padding.Vertical + 2);
            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion
    }
}

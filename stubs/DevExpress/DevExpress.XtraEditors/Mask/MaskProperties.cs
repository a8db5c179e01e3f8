// Stands in for DevExpress.XtraEditors.Mask: mask settings of a text editor, and the mask box (the TextBox the editor hosts).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, TimeSpan, TimeSpanAdvancingCaret, Custom }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class MaskProperties
    {
        private MaskType maskType = MaskType.None;
        private string editMask = string.Empty;
        private char placeHolder = '_';
        private bool? fAllowNullInput;
        private bool useMaskAsDisplayFormat;

        public MaskProperties() { }
        public MaskProperties(MaskProperties source) : this() { Assign(source); }

        public event EventHandler AfterChange;
        public event CancelEventHandler BeforeChange;

        [Browsable(false)] public RepositoryItemTextEdit RepositoryItem { get; internal set; }

        [DefaultValue(MaskType.None), RefreshProperties(RefreshProperties.All)]
        public virtual MaskType MaskType { get => maskType; set { if (maskType == value) return; if (!RaiseBeforeChange()) return; maskType = value; RaiseAfterChange(); } }
        [DefaultValue(""), Localizable(true)]
        public virtual string EditMask { get => editMask; set { value = value ?? string.Empty; if (editMask == value) return; if (!RaiseBeforeChange()) return; editMask = value; RaiseAfterChange(); } }
        [DefaultValue('_')]
        public virtual char PlaceHolder { get => placeHolder; set { placeHolder = value; RaiseAfterChange(); } }
        [DefaultValue(false)]
        public virtual bool UseMaskAsDisplayFormat { get => useMaskAsDisplayFormat; set { useMaskAsDisplayFormat = value; RaiseAfterChange(); } }
        [DefaultValue(true)] public virtual bool SaveLiteral { get; set; } = true;
        [DefaultValue(true)] public virtual bool ShowPlaceHolders { get; set; } = true;
        [DefaultValue(true)] public virtual bool IgnoreMaskBlank { get; set; } = true;
        [DefaultValue(true)] public virtual bool BeepOnError { get; set; }
        public virtual AutoCompleteType AutoComplete { get; set; }
        public virtual CultureInfo Culture { get; set; }
        internal bool? AllowNullInputSetting { get => fAllowNullInput; set => fAllowNullInput = value; }

        protected virtual bool ShouldSerializeMaskType() => maskType != MaskType.None;
        protected virtual void ResetMaskType() => MaskType = MaskType.None;
        protected virtual bool ShouldSerializeEditMask() => editMask.Length != 0;
        protected virtual void ResetEditMask() => EditMask = string.Empty;

        protected bool RaiseBeforeChange()
        {
            var e = new CancelEventArgs();
            BeforeChange?.Invoke(this, e);
            return !e.Cancel;
        }
        protected void RaiseAfterChange() => AfterChange?.Invoke(this, EventArgs.Empty);

        public virtual void Assign(MaskProperties source)
        {
            if (source == null) return;
            maskType = source.maskType; editMask = source.editMask; placeHolder = source.placeHolder; useMaskAsDisplayFormat = source.useMaskAsDisplayFormat;
            SaveLiteral = source.SaveLiteral; ShowPlaceHolders = source.ShowPlaceHolders; IgnoreMaskBlank = source.IgnoreMaskBlank; BeepOnError = source.BeepOnError;
            AutoComplete = source.AutoComplete; Culture = source.Culture; fAllowNullInput = source.fAllowNullInput;
            RaiseAfterChange();
        }

        public virtual MaskManager CreateDefaultMaskManager()
        {
            var culture = Culture ?? CultureInfo.CurrentCulture;
            switch (maskType)
            {
                case MaskType.Numeric: return new NumericMaskManager(editMask, culture);
                case MaskType.DateTime:
                case MaskType.DateTimeAdvancingCaret: return new DateTimeMaskManager(editMask, maskType == MaskType.DateTimeAdvancingCaret, culture, fAllowNullInput ?? IgnoreMaskBlank);
                case MaskType.RegEx: return new RegExpMaskManager(editMask, false, AutoComplete != AutoCompleteType.None, ShowPlaceHolders, placeHolder, culture);
                case MaskType.Regular:
                // Simple and Regular masks get a regular-expression manager in this stub, while
                // DevExpress reads them in its own mask syntax, not as regular expressions.
                case MaskType.Simple: return new RegExpMaskManager(editMask, false, false, ShowPlaceHolders, placeHolder, culture);
                // TimeSpan and TimeSpanAdvancingCaret masks get no manager in this stub, so
                // nothing checks their input; DevExpress builds a time-span manager for them.
                default: return null;
            }
        }

        /// <summary>The display format a mask implies (numeric and date masks are .NET format strings).</summary>
        internal string DisplayFormatString =>
            maskType == MaskType.Numeric || maskType == MaskType.DateTime || maskType == MaskType.DateTimeAdvancingCaret ? editMask : null;
    }

    /// <summary>The Properties.MaskSettings key/value form of the mask settings.</summary>
    public partial class MaskSettings
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly MaskProperties mask;
        internal MaskSettings(MaskProperties mask) { this.mask = mask; }

        public Type MaskManagerType { get; set; }
        public string MaskExpression { get => Get<string>("mask"); set => Set("mask", value); }

        public void Set(string key, object value)
        {
            values[key] = value;
            switch (key.ToLowerInvariant())
            {
                case "mask": mask.EditMask = value as string ?? string.Empty; break;
                case "placeholder": if (value is char c) mask.PlaceHolder = c; break;
                case "showplaceholders": if (value is bool b) mask.ShowPlaceHolders = b; break;
                case "isautocomplete": if (value is bool a) mask.AutoComplete = a ? AutoCompleteType.Default : AutoCompleteType.None; break;
                case "allowblankinput": if (value is bool ab) mask.IgnoreMaskBlank = ab; break;
                case "maskmanagertype":
                    MaskManagerType = value as Type;
                    if (MaskManagerType == typeof(RegExpMaskManager)) mask.MaskType = MaskType.RegEx;
                    else if (MaskManagerType == typeof(NumericMaskManager)) mask.MaskType = MaskType.Numeric;
                    else if (MaskManagerType == typeof(DateTimeMaskManager)) mask.MaskType = MaskType.DateTime;
                    break;
            }
        }
        public T Get<T>(string key) => values.TryGetValue(key, out var v) && v is T t ? t : default(T);
    }

    /// <summary>The TextBox inside a TextEdit; it follows the editor's mask settings when the user types.</summary>
    [ToolboxItem(false)]
    public partial class MaskBox : TextBox
    {
        private MaskManager manager;

        public MaskBox() { }

        public MaskProperties Mask { get; } = new MaskProperties();
        public MaskManager Manager => manager;
        public string MaskBoxText { get => Text; set => Text = value; }
        public object EditValue { get; private set; }

        /// <summary>Sets the value and the text shown for it.</summary>
        public virtual void SetEditValue(object editValue, string editText, bool resetUndo)
        {
            EditValue = editValue;
            if (Text != editText) Text = editText ?? string.Empty;
            if (resetUndo) ClearUndo();
        }

        protected internal void UpdateManager(MaskManager newManager) => manager = newManager;

        public static string GetClipboardText(object owner)
        {
            try { return Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty; }
            catch (Exception) { return string.Empty; }
        }

        /// <summary>Rejects typed characters a numeric or regular-expression mask cannot take.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // This stub only lets a typed character through or rejects it by testing the resulting
            // text, and pasting or deleting is not checked. The DevExpress mask box has the
            // manager edit the text itself, filling placeholders and literals and moving the
            // caret.
            if (e.Handled || char.IsControl(e.KeyChar) || manager == null || ReadOnly) return;
            var newText = Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength);
            if (!manager.IsAcceptable(newText))
            {
                e.Handled = true;
                if (Mask.BeepOnError) System.Media.SystemSounds.Beep.Play();
            }
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Mask;

    [ToolboxItem(false)]
    public partial class TextBoxMaskBox : MaskBox
    {
        /// <summary>The text the box shows.</summary>
        public string MaskBoxText => Text;
        public TextBoxMaskBox(TextEdit ownerEdit) { OwnerEdit = ownerEdit; BorderStyle = BorderStyle.None; }
        public TextEdit OwnerEdit { get; }
    }
}

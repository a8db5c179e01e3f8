// Stands in for DevExpress.Data.Mask: mask managers that check typed text against a mask and turn it into a value.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Mask
{
    public partial class MaskChangingEventArgs : CancelEventArgs
    {
        public MaskChangingEventArgs(object newValue) { NewValue = newValue; }
        public object NewValue { get; set; }
    }
    public delegate void MaskChangingEventHandler(object sender, MaskChangingEventArgs e);

    /// <summary>Holds the text and value being edited under a mask.</summary>
    public abstract partial class MaskManager
    {
        protected MaskManager() { }

        public event EventHandler EditTextChanged;
        public event MaskChangingEventHandler EditTextChanging;

        public abstract string DisplayText { get; }
        public virtual string GetCurrentEditText() => DisplayText;
        public abstract object GetCurrentEditValue();
        public abstract void SetInitialEditText(string initialEditText);
        public abstract void SetInitialEditValue(object initialEditValue);
        public virtual bool IsAcceptable(string text) => true;
        public virtual bool IsFinal => true;
        public virtual bool IsMatch => true;
        public virtual bool SpinUp() => false;
        public virtual bool SpinDown() => false;
        public virtual bool CanUndo => false;
        public virtual bool Undo() => false;

        protected virtual bool RaiseEditTextChanging(object newEditValue)
        {
            var e = new MaskChangingEventArgs(newEditValue);
            EditTextChanging?.Invoke(this, e);
            return !e.Cancel;
        }
        protected void RaiseEditTextChanged() => EditTextChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A text mask given as a regular expression: typed text must remain a possible start of a match.</summary>
    public partial class RegExpMaskManager : MaskManager
    {
        private readonly Regex full;
        private string text = string.Empty;

        public RegExpMaskManager(string regExp, bool reverseDfa, bool isAutoComplete, bool isOptimistic, bool showPlaceHolders, char anySymbolHolder, CultureInfo managerCultureInfo)
            : this(regExp, reverseDfa, isAutoComplete, showPlaceHolders, anySymbolHolder, managerCultureInfo) { }
        /// <summary>
        /// This stub ignores reverseDfa, isAutoComplete, showPlaceHolders, anySymbolHolder and the
        /// culture, and the longer constructor drops isOptimistic, so no placeholders are shown and
        /// nothing is auto-completed. DevExpress honours these settings for a regular-expression
        /// mask.
        /// </summary>
        public RegExpMaskManager(string regExp, bool reverseDfa, bool isAutoComplete, bool showPlaceHolders, char anySymbolHolder, CultureInfo managerCultureInfo)
        {
            Expression = regExp ?? string.Empty;
            try { full = new Regex("^(?:" + Expression + ")$", RegexOptions.CultureInvariant); }
            catch (ArgumentException) { full = null; }
        }

        public string Expression { get; }
        public override string DisplayText => text;
        public override object GetCurrentEditValue() => text;
        public override void SetInitialEditText(string initialEditText) => text = initialEditText ?? string.Empty;
        public override void SetInitialEditValue(object initialEditValue) => text = initialEditValue?.ToString() ?? string.Empty;
        public override bool IsMatch => full == null || full.IsMatch(text);

        /// <summary>Accepts text that matches, or that some continuation could make match (checked by trying common completions).</summary>
        public override bool IsAcceptable(string candidate)
        {
            if (full == null || string.IsNullOrEmpty(candidate) || full.IsMatch(candidate)) return true;
            try
            {
                // A prefix test: the expression with every later part optional is approximated by matching the
                // candidate against the start of the pattern with a lazy tail.
                return Regex.IsMatch(candidate, "^(?:" + Expression + ")", RegexOptions.CultureInvariant) || PrefixMatches(candidate);
            }
            catch (ArgumentException) { return true; }
        }

        private bool PrefixMatches(string candidate)
        {
            foreach (var tail in new[] { "0", "00", "000", "a", "A", "1", "11", "1111", "-", ".", "0000000000" })
                if (full.IsMatch(candidate + tail)) return true;
            return false;
        }
    }

    /// <summary>A numeric mask given as a .NET numeric format ("n2", "d", "c", ...).</summary>
    public partial class NumericMaskManager : MaskManager
    {
        private readonly CultureInfo culture;
        private string text = string.Empty;

        public NumericMaskManager(string formatString, CultureInfo culture) { FormatString = formatString ?? string.Empty; this.culture = culture ?? CultureInfo.CurrentCulture; }
        public string FormatString { get; }
        public override string DisplayText => text;
        public override object GetCurrentEditValue() => TryParse(text, out var d) ? (object)d : null;
        public override void SetInitialEditText(string initialEditText) => text = initialEditText ?? string.Empty;
        public override void SetInitialEditValue(object initialEditValue)
        {
            if (initialEditValue == null || initialEditValue is DBNull) { text = string.Empty; return; }
            try { text = Convert.ToDecimal(initialEditValue, culture).ToString(FormatString, culture); }
            catch (Exception) { text = initialEditValue.ToString(); }
        }

        internal bool TryParse(string s, out decimal value) =>
            decimal.TryParse((s ?? string.Empty).Replace(culture.NumberFormat.CurrencySymbol, string.Empty).Trim(), NumberStyles.Number, culture, out value);

        /// <summary>
        /// This stub checks only which characters appear, not their order, count or the format
        /// string, so "1-2..3" passes. DevExpress keeps the typed text in the shape of the numeric
        /// format.
        /// </summary>
        public override bool IsAcceptable(string candidate)
        {
            var nf = culture.NumberFormat;
            foreach (var ch in candidate)
                if (!char.IsDigit(ch) && ch != '-' && ch != '+' && !nf.NumberDecimalSeparator.Contains(ch.ToString()) && !nf.NumberGroupSeparator.Contains(ch.ToString())
                    && ch != ' ' && ch != '\u00a0' && ch != '.' && ch != ',' && !nf.CurrencySymbol.Contains(ch.ToString()) && ch != '%') return false;
            return true;
        }
    }

    /// <summary>A date/time mask given as a .NET date format ("d", "g", "HH:mm", ...).</summary>
    public partial class DateTimeMaskManager : MaskManager
    {
        private readonly CultureInfo culture;
        private string text = string.Empty;

        /// <summary>
        /// isOperatorMask and allowNull are kept or ignored here without affecting parsing or
        /// display. Text that fails to parse gives null from GetCurrentEditValue whatever AllowNull
        /// says.
        /// </summary>
        public DateTimeMaskManager(string mask, bool isOperatorMask, CultureInfo culture, bool allowNull)
        {
            Mask = string.IsNullOrEmpty(mask) ? "d" : mask; this.culture = culture ?? CultureInfo.CurrentCulture; AllowNull = allowNull;
        }
        public string Mask { get; }
        public bool AllowNull { get; }
        public override string DisplayText => text;
        public override object GetCurrentEditValue() =>
            DateTime.TryParse(text, culture, DateTimeStyles.AllowWhiteSpaces, out var d) ? (object)d : null;
        public override void SetInitialEditText(string initialEditText) => text = initialEditText ?? string.Empty;
        public override void SetInitialEditValue(object initialEditValue) =>
            text = initialEditValue is DateTime d ? d.ToString(Mask, culture) : initialEditValue?.ToString() ?? string.Empty;
        public override bool SpinUp() => Spin(1);
        public override bool SpinDown() => Spin(-1);
        /// <summary>
        /// This stub moves the whole date by whole days. When the text does not parse, it shows
        /// today, because Today minus days is stepped back by days. DevExpress instead steps the
        /// date or time part the caret is in.
        /// </summary>
        private bool Spin(int days)
        {
            var value = GetCurrentEditValue() as DateTime? ?? DateTime.Today.AddDays(-days);
            text = value.AddDays(days).ToString(Mask, culture);
            RaiseEditTextChanged();
            return true;
        }
    }
}

// Stands in for DevExpress.XtraEditors.DXErrorProvider: an error provider with error kinds (over System.Windows.Forms.ErrorProvider)
// and a validation provider that checks controls against rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }
    public enum ConditionOperator { None, Equals, NotEquals, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, BeginsWith, EndsWith, Contains, NotContains, Like, NotLike, IsBlank, IsNotBlank, AnyOf, NotAnyOf }
    public enum CompareControlOperator { None, Equals, NotEquals, Less, Greater, GreaterOrEqual, LessOrEqual }
    public enum ValidationMode { Default, Auto, Manual }

    public partial class GetErrorIconEventArgs : EventArgs
    {
        public GetErrorIconEventArgs(ErrorType errorType) { ErrorType = errorType; }
        public ErrorType ErrorType { get; }
        public Image ErrorIcon { get; set; }
    }
    public delegate void GetErrorIconEventHandler(GetErrorIconEventArgs e);

    public partial class ErrorInfo
    {
        public ErrorInfo() { }
        public ErrorInfo(string errorText, ErrorType errorType) { ErrorText = errorText; ErrorType = errorType; }
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; }
    }

    public interface IDXDataErrorInfo
    {
        void GetPropertyError(string propertyName, ErrorInfo info);
        void GetError(ErrorInfo info);
    }

    /// <summary>Shows an error icon with a tool tip beside each control that has an error.</summary>
    [ProvideProperty("Error", typeof(Control))]
    public partial class DXErrorProvider : Component, IExtenderProvider, ISupportInitialize
    {
        private static readonly Dictionary<ErrorType, Image> icons = new Dictionary<ErrorType, Image>();
        private readonly Dictionary<Control, ErrorInfo> errors = new Dictionary<Control, ErrorInfo>();
        private readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) : this() { container?.Add(this); }
        public DXErrorProvider(ContainerControl parentControl) : this() { ContainerControl = parentControl; }

        /// <summary>Lets handlers give the icon for an error kind.</summary>
        public static event GetErrorIconEventHandler GetErrorIcon;

        public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }
        /// <summary>
        /// DataSource and the binding calls go straight to the WinForms ErrorProvider here, which
        /// reads errors through IDataErrorInfo, so objects that give errors only through
        /// IDXDataErrorInfo show none in this stub, unlike DevExpress's DXErrorProvider, which
        /// reads that interface.
        /// </summary>
        public object DataSource { get => provider.DataSource; set => provider.DataSource = value; }
        public string DataMember { get => provider.DataMember; set => provider.DataMember = value; }
        public bool HasErrors => errors.Values.Any(e => !string.IsNullOrEmpty(e.ErrorText));

        /// <summary>The icon for an error kind (a handler's icon, else a drawn one).</summary>
        public static Image GetErrorIconInternal(ErrorType errorType)
        {
            var e = new GetErrorIconEventArgs(errorType);
            GetErrorIcon?.Invoke(e);
            if (e.ErrorIcon != null) return e.ErrorIcon;
            if (errorType == ErrorType.None) return null;
            lock (icons)
            {
                if (!icons.TryGetValue(errorType, out var image)) icons[errorType] = image = DrawIcon(errorType);
                return image;
            }
        }

        /// <summary>
        /// This stub draws each icon as a coloured circle with "i" or "!", while DevExpress ships
        /// built-in images for its error kinds.
        /// </summary>
        private static Image DrawIcon(ErrorType type)
        {
            var color = type == ErrorType.Warning ? Color.Orange : type == ErrorType.Information ? Color.RoyalBlue : type >= ErrorType.User1 ? Color.DarkOrange : Color.Red;
            var bmp = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bmp))
            using (var b = new SolidBrush(color))
            using (var f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.FillEllipse(b, 1, 1, 14, 14);
                g.DrawString(type == ErrorType.Information ? "i" : "!", f, Brushes.White, 4, 1);
            }
            return bmp;
        }

        public bool CanExtend(object extendee) => extendee is Control && !(extendee is Form);

        [DefaultValue("")] public string GetError(Control control) => control != null && errors.TryGetValue(control, out var e) ? e.ErrorText ?? string.Empty : string.Empty;
        public ErrorType GetErrorType(Control control) => control != null && errors.TryGetValue(control, out var e) ? e.ErrorType : ErrorType.None;
        public void SetError(Control control, string errorText) => SetError(control, errorText, ErrorType.Default);
        public virtual void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(errorText) || errorType == ErrorType.None) errors.Remove(control);
            else errors[control] = new ErrorInfo(errorText, errorType);
            if (control is BaseEdit edit)
            {
                edit.ErrorIcon = string.IsNullOrEmpty(errorText) ? null : GetErrorIconInternal(errorType);
                edit.ErrorText = errorText ?? string.Empty;
                return;
            }
            var icon = string.IsNullOrEmpty(errorText) ? null : GetErrorIconInternal(errorType) as Bitmap;
            // A WinForms ErrorProvider has a single Icon for every control it marks, so in this
            // stub setting an error on one non-BaseEdit control changes the icon beside all of
            // them, while DevExpress shows each control the icon of its own error kind.
            if (icon != null) provider.Icon = Icon.FromHandle(icon.GetHicon());
            provider.SetError(control, errorText ?? string.Empty);
        }
        public void SetIconAlignment(Control control, ErrorIconAlignment value) => provider.SetIconAlignment(control, value);
        public ErrorIconAlignment GetIconAlignment(Control control) => provider.GetIconAlignment(control);
        public void SetIconPadding(Control control, int padding) => provider.SetIconPadding(control, padding);
        public void ClearErrors()
        {
            foreach (var c in errors.Keys.ToList()) SetError(c, string.Empty, ErrorType.None);
            provider.Clear();
        }
        public void UpdateBinding() => provider.UpdateBinding();
        public void BindToDataAndErrors(object dataSource, string dataMember) => provider.BindToDataAndErrors(dataSource, dataMember);
        public void BeginInit() { }
        public void EndInit() { }
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A validation rule: checks a control's value; when it fails, the provider shows ErrorText with ErrorType.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract partial class ValidationRuleBase
    {
        private string errorText = "Invalid value";
        protected ValidationRuleBase() { }
        [Localizable(true)] public string ErrorText { get => errorText; set => errorText = value; }
        [DefaultValue(ErrorType.Default)] public ErrorType ErrorType { get; set; } = ErrorType.Default;
        [DefaultValue(false)] public bool CaseSensitive { get; set; }
        public abstract bool Validate(Control control, object value);
    }

    public partial class ValidationRule : ValidationRuleBase
    {
        public ValidationRule() { }
        public ValidationRule(string name) { Name = name; }
        public string Name { get; set; }
        public override bool Validate(Control control, object value) => true;
    }

    /// <summary>Checks the value against one or two values (or a list) with an operator.</summary>
    public partial class ConditionValidationRule : ValidationRule
    {
        public ConditionValidationRule() { }
        public ConditionValidationRule(string name) : base(name) { }
        public ConditionValidationRule(string name, ConditionOperator op) : this(name) { ConditionOperator = op; }
        public ConditionValidationRule(string name, ConditionOperator op, ICollection values) : this(name, op) { Values = new ArrayList(values); }
        public ConditionValidationRule(string name, ConditionOperator op, object value) : this(name, op) { Value1 = value; }
        public ConditionValidationRule(string name, ConditionOperator op, object value1, object value2) : this(name, op, value1) { Value2 = value2; }
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public IList Values { get; set; } = new ArrayList();
        public override bool Validate(Control control, object value) => ValidationHelper.Validate(value, ConditionOperator, Value1, Value2, Values, CaseSensitive);
    }

    /// <summary>Compares the value with another control's value.</summary>
    public partial class CompareAgainstControlValidationRule : ValidationRule
    {
        public CompareAgainstControlValidationRule() { }
        public CompareAgainstControlValidationRule(string name) : base(name) { }
        public CompareAgainstControlValidationRule(string name, Control control) : this(name) { Control = control; }
        public CompareAgainstControlValidationRule(string name, Control control, CompareControlOperator compareOperator) : this(name, control) { CompareControlOperator = compareOperator; }
        public Control Control { get; set; }
        public CompareControlOperator CompareControlOperator { get; set; }
        public override bool Validate(Control control, object value) =>
            ValidationHelper.Validate(value, CompareControlOperator, ValidationHelper.GetControlValue(Control), null, null, CaseSensitive);
    }

    /// <summary>A rule that checks its value against other controls: the designer hands it the form's controls.</summary>
    public interface IValidatingControlCollection
    {
        ICollection Controls { get; set; }
    }

    public static partial class ValidationHelper
    {
        internal static object GetControlValue(Control control) => control is BaseEdit e ? e.EditValue : control?.Text;

        public static bool Validate(object value, CompareControlOperator op, object compareValue, object value2, ICollection values, bool caseSensitive)
        {
            switch (op)
            {
                case CompareControlOperator.Equals: return Validate(value, ConditionOperator.Equals, compareValue, null, null, caseSensitive);
                case CompareControlOperator.NotEquals: return Validate(value, ConditionOperator.NotEquals, compareValue, null, null, caseSensitive);
                case CompareControlOperator.Less: return Validate(value, ConditionOperator.Less, compareValue, null, null, caseSensitive);
                case CompareControlOperator.Greater: return Validate(value, ConditionOperator.Greater, compareValue, null, null, caseSensitive);
                case CompareControlOperator.GreaterOrEqual: return Validate(value, ConditionOperator.GreaterOrEqual, compareValue, null, null, caseSensitive);
                case CompareControlOperator.LessOrEqual: return Validate(value, ConditionOperator.LessOrEqual, compareValue, null, null, caseSensitive);
                default: return true;
            }
        }

        private static bool IsBlank(object v) => v == null || v is DBNull || v is string s && s.Trim().Length == 0;

        /// <summary>Compares numbers as numbers, dates as dates and everything else as text.</summary>
        private static int Compare(object a, object b, bool caseSensitive)
        {
            if (a == null || b == null) return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            try
            {
                if (a is IConvertible && b is IConvertible && IsNumber(a) && IsNumber(b))
                    return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
                if (a is DateTime da && b is DateTime db) return da.CompareTo(db);
                if (a.GetType() == b.GetType() && a is IComparable c) return c.CompareTo(b);
            }
            catch (Exception) { }
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), !caseSensitive, CultureInfo.CurrentCulture);
        }
        private static bool IsNumber(object o) => o is int || o is long || o is short || o is byte || o is decimal || o is double || o is float || o is uint || o is ulong || o is ushort;

        private static bool Like(string text, string pattern, bool caseSensitive)
        {
            var regex = "^" + System.Text.RegularExpressions.Regex.Escape(pattern ?? string.Empty).Replace("%", ".*").Replace("_", ".").Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(text ?? string.Empty, regex, caseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        public static bool Validate(object value, ConditionOperator op, object value1, object value2, ICollection values, bool caseSensitive)
        {
            var comparison = caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            var text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            var t1 = Convert.ToString(value1, CultureInfo.CurrentCulture) ?? string.Empty;
            switch (op)
            {
                case ConditionOperator.None: return true;
                case ConditionOperator.IsBlank: return IsBlank(value);
                case ConditionOperator.IsNotBlank: return !IsBlank(value);
                case ConditionOperator.Equals: return Compare(value, value1, caseSensitive) == 0;
                case ConditionOperator.NotEquals: return Compare(value, value1, caseSensitive) != 0;
                case ConditionOperator.Less: return !IsBlank(value) && Compare(value, value1, caseSensitive) < 0;
                case ConditionOperator.Greater: return !IsBlank(value) && Compare(value, value1, caseSensitive) > 0;
                case ConditionOperator.LessOrEqual: return !IsBlank(value) && Compare(value, value1, caseSensitive) <= 0;
                case ConditionOperator.GreaterOrEqual: return !IsBlank(value) && Compare(value, value1, caseSensitive) >= 0;
                case ConditionOperator.Between: return !IsBlank(value) && Compare(value, value1, caseSensitive) >= 0 && Compare(value, value2, caseSensitive) <= 0;
                case ConditionOperator.NotBetween: return IsBlank(value) || Compare(value, value1, caseSensitive) < 0 || Compare(value, value2, caseSensitive) > 0;
                case ConditionOperator.BeginsWith: return text.StartsWith(t1, comparison);
                case ConditionOperator.EndsWith: return text.EndsWith(t1, comparison);
                case ConditionOperator.Contains: return text.IndexOf(t1, comparison) >= 0;
                case ConditionOperator.NotContains: return text.IndexOf(t1, comparison) < 0;
                case ConditionOperator.Like: return Like(text, t1, caseSensitive);
                case ConditionOperator.NotLike: return !Like(text, t1, caseSensitive);
                case ConditionOperator.AnyOf: return values != null && values.Cast<object>().Any(v => Compare(value, v, caseSensitive) == 0);
                case ConditionOperator.NotAnyOf: return values == null || !values.Cast<object>().Any(v => Compare(value, v, caseSensitive) == 0);
                default: return true;
            }
        }
    }

    public partial class ValidationFailedEventArgs : EventArgs
    {
        public ValidationFailedEventArgs(Control invalidControl, string errorText) { InvalidControl = invalidControl; ErrorText = errorText; }
        public Control InvalidControl { get; }
        public string ErrorText { get; }
    }
    public delegate void ValidationFailedEventHandler(object sender, ValidationFailedEventArgs e);
    public partial class ValidationSucceededEventArgs : EventArgs
    {
        public ValidationSucceededEventArgs(Control validControl) { ValidControl = validControl; }
        public Control ValidControl { get; }
    }
    public delegate void ValidationSucceededEventHandler(object sender, ValidationSucceededEventArgs e);

    /// <summary>Checks controls against their rules (on Validate, or when focus leaves them in Auto mode) and shows the errors.</summary>
    [ProvideProperty("ValidationRule", typeof(Control))]
    public partial class DXValidationProvider : Component, IExtenderProvider, ISupportInitialize
    {
        private readonly Dictionary<Control, ValidationRuleBase> rules = new Dictionary<Control, ValidationRuleBase>();
        private readonly HashSet<Control> invalid = new HashSet<Control>();
        private readonly DXErrorProvider errorProvider = new DXErrorProvider();
        private int initCount;

        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) : this() { container?.Add(this); }
        public DXValidationProvider(ContainerControl parentControl) : this() { Owner = parentControl; }

        public ContainerControl Owner { get; set; }
        public ValidationMode ValidationMode { get; set; } = ValidationMode.Default;
        protected virtual bool CanAutoValidate => ValidationMode == ValidationMode.Auto;
        protected bool IsLoading => initCount > 0;

        public event ValidationFailedEventHandler ValidationFailed;
        public event ValidationSucceededEventHandler ValidationSucceeded;

        public virtual bool CanExtend(object extendee) => extendee is Control && !(extendee is Form);

        public virtual ValidationRuleBase GetValidationRule(Control control) => control != null && rules.TryGetValue(control, out var r) ? r : null;
        public virtual void SetValidationRule(Control control, ValidationRuleBase rule)
        {
            if (control == null) return;
            var had = rules.ContainsKey(control);
            if (rule == null) { rules.Remove(control); if (had) control.Validating -= OnControlValidating; RemoveControlError(control); return; }
            rules[control] = rule;
            if (!had) control.Validating += OnControlValidating;
        }

        private void OnControlValidating(object sender, CancelEventArgs e) { if (CanAutoValidate && !IsLoading) Validating(sender, e); }

        /// <summary>The check made when focus leaves a control in Auto mode.</summary>
        protected virtual void Validating(object sender, CancelEventArgs e)
        {
            if (sender is Control c) Validate(c);
        }

        public IList<Control> GetInvalidControls() => invalid.ToList();
        public Control[] InvalidControls => invalid.ToArray();

        public bool Validate()
        {
            bool ok = true;
            foreach (var c in rules.Keys.ToList()) ok &= Validate(c);
            return ok;
        }

        /// <summary>False for controls that are not checked now (hidden or disabled ones).</summary>
        protected virtual bool CanValidateControl(Control control) => control != null && control.Visible && control.Enabled;

        public bool Validate(Control control)
        {
            var rule = GetValidationRule(control);
            if (rule == null || !CanValidateControl(control)) return true;
            var value = control is BaseEdit e ? e.EditValue : control.Text;
            if (rule.Validate(control, value))
            {
                RemoveControlError(control);
                ValidationSucceeded?.Invoke(this, new ValidationSucceededEventArgs(control));
                return true;
            }
            SetControlError(control, rule.ErrorText, rule.ErrorType);
            ValidationFailed?.Invoke(this, new ValidationFailedEventArgs(control, rule.ErrorText));
            return false;
        }

        public virtual void RemoveControlError(Control control)
        {
            invalid.Remove(control);
            errorProvider.SetError(control, string.Empty, ErrorType.None);
        }
        protected virtual void SetControlError(Control control, string errorText, ErrorType errorType)
        {
            invalid.Add(control);
            errorProvider.SetError(control, errorText, errorType);
        }

        public void RemoveControlErrors() { foreach (var c in invalid.ToList()) RemoveControlError(c); }

        void ISupportInitialize.BeginInit() => initCount++;
        void ISupportInitialize.EndInit() { if (initCount > 0) initCount--; }
        public void BeginInit() => ((ISupportInitialize)this).BeginInit();
        public void EndInit() => ((ISupportInitialize)this).EndInit();

        protected override void Dispose(bool disposing)
        {
            if (disposing) { foreach (var c in rules.Keys) c.Validating -= OnControlValidating; rules.Clear(); errorProvider.Dispose(); }
            base.Dispose(disposing);
        }
    }
}

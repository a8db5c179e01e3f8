// Stands in for DevExpress.Utils.FormatInfo: a format type and string that turn values into display text.
using System;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.Utils
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class FormatInfo
    {
        private string formatString = string.Empty;
        private FormatType formatType = FormatType.None;
        private int lockCount;

        public FormatInfo() { }
        public FormatInfo(IComponentLoading owner) { }

        public static FormatInfo Empty => new FormatInfo();

        public event EventHandler Changed;

        public FormatType FormatType { get => formatType; set { if (formatType == value) return; formatType = value; OnChanged(); } }
        public string FormatString { get => formatString; set { value = value ?? string.Empty; if (formatString == value) return; formatString = value; OnChanged(); } }
        public IFormatProvider Format { get; set; }
        public virtual bool IsEmpty => formatType == FormatType.None && string.IsNullOrEmpty(formatString) && Format == null;
        protected virtual bool ShouldSerializeFormatString() => !string.IsNullOrEmpty(formatString);
        protected virtual bool ShouldSerializeFormatType() => formatType != FormatType.None;
        protected virtual void ResetFormatString() => FormatString = string.Empty;
        protected virtual void ResetFormatType() => FormatType = FormatType.None;

        protected virtual void OnChanged() { if (lockCount == 0) Changed?.Invoke(this, EventArgs.Empty); }
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (--lockCount <= 0) { lockCount = 0; OnChanged(); } }

        public virtual void Assign(FormatInfo info)
        {
            if (info == null) return;
            BeginUpdate();
            formatType = info.formatType; formatString = info.formatString; Format = info.Format;
            EndUpdate();
        }

        public virtual void Reset()
        {
            BeginUpdate();
            formatType = FormatType.None; formatString = string.Empty; Format = null;
            EndUpdate();
        }

        public bool IsEquals(FormatInfo info) =>
            info != null && info.formatType == formatType && info.formatString == formatString && Equals(info.Format, Format);

        /// <summary>The display text of a value: the format string applied when the type calls for it, else the value's text.</summary>
        public virtual string GetDisplayText(object val)
        {
            if (val == null || val is DBNull) return string.Empty;
            if (formatType != FormatType.None && !string.IsNullOrEmpty(formatString))
            {
                try
                {
                    var pattern = formatString.Contains("{") ? formatString : "{0:" + formatString + "}";
                    return string.Format(Format ?? CultureInfo.CurrentCulture, pattern, val);
                }
                catch (FormatException) { }
            }
            return val is IFormattable f ? f.ToString(null, Format ?? CultureInfo.CurrentCulture) : val.ToString();
        }

        public override string ToString() => formatString;
    }

    public interface IComponentLoading
    {
        bool IsLoading { get; }
    }
}

// Stands in for DevExpress.Utils.Controls.BaseOptions and DevExpress.Utils.OptionsLayoutBase: option sets that raise Changed when a value changes.
using System;
using System.ComponentModel;

namespace DevExpress.Utils.Controls
{
    public partial class BaseOptionChangedEventArgs : EventArgs
    {
        public BaseOptionChangedEventArgs() : this(string.Empty, null, null) { }
        public BaseOptionChangedEventArgs(string name, object oldValue, object newValue) { Name = name; OldValue = oldValue; NewValue = newValue; }
        public string Name { get; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void BaseOptionChangedEventHandler(object sender, BaseOptionChangedEventArgs e);

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class BaseOptions : IDisposable
    {
        private int updateCount;
        private bool changedWhileLocked;

        public BaseOptions() { }
        public BaseOptions(IPropertiesChangedListener listener) { }

        public event BaseOptionChangedEventHandler Changed;
        /// <summary>The same notification for subclasses that forward it under their own event.</summary>
        protected event BaseOptionChangedEventHandler ChangedCore { add => Changed += value; remove => Changed -= value; }

        protected bool IsLockUpdate => updateCount > 0;

        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate()
        {
            if (updateCount == 0 || --updateCount > 0) return;
            if (changedWhileLocked) { changedWhileLocked = false; OnChanged(new BaseOptionChangedEventArgs()); }
        }
        public virtual void CancelUpdate() { if (updateCount > 0) updateCount--; }

        protected virtual void RaiseOnChanged(BaseOptionChangedEventArgs e)
        {
            if (IsLockUpdate) { changedWhileLocked = true; return; }
            OnChanged(e);
        }
        protected void OnChanged(string option, object oldValue, object newValue) => RaiseOnChanged(new BaseOptionChangedEventArgs(option, oldValue, newValue));
        /// <summary>Raises Changed for a boolean option that has just taken newValue.</summary>
        protected void BooleanChanged(string option, bool newValue) => OnChanged(option, !newValue, newValue);
        protected virtual void OnChanged(BaseOptionChangedEventArgs e) => Changed?.Invoke(this, e);

        /// <summary>Copies the public read/write properties of the same type.</summary>
        public virtual void Assign(BaseOptions options)
        {
            if (options == null) return;
            BeginUpdate();
            try
            {
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(this))
                {
                    if (p.IsReadOnly) continue;
                    var source = TypeDescriptor.GetProperties(options)[p.Name];
                    if (source == null || source.PropertyType != p.PropertyType) continue;
                    p.SetValue(this, source.GetValue(options));
                }
                changedWhileLocked = true;
            }
            finally { EndUpdate(); }
        }

        public virtual void Reset() { }
        public virtual void Dispose() { }
        public virtual bool ShouldSerialize() => true;
        public override string ToString() => string.Empty;
    }

    public interface IPropertiesChangedListener { }
}

namespace DevExpress.Utils
{
    using DevExpress.Utils.Controls;

    /// <summary>Which parts of a control's layout are saved and restored.</summary>
    public partial class OptionsLayoutBase : BaseOptions
    {
        private string layoutVersion = string.Empty;
        public OptionsLayoutBase() { }
        public static OptionsLayoutBase FullLayout => new OptionsLayoutBase();
        [DefaultValue("")]
        public string LayoutVersion { get => layoutVersion; set { var old = layoutVersion; layoutVersion = value ?? string.Empty; OnChanged("LayoutVersion", old, layoutVersion); } }
        public override void Assign(BaseOptions options)
        {
            base.Assign(options);
            if (options is OptionsLayoutBase l) layoutVersion = l.layoutVersion;
        }
    }
}

// BindingCanceller and BeforeUpdateEventArgs: missing from the first commit; written from their callers
// (BindingExtensions.OnBeforeDataSourceUpdate/OnBeforeControlUpdate and the BeforeUpdateEventHandler delegate).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// The value a binding is about to write; setting Cancel keeps the value already held.
    /// </summary>
    public class BeforeUpdateEventArgs : CancelEventArgs
    {
        public BeforeUpdateEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    /// <summary>
    /// Asks the handler before the binding writes into the object (DataSourceUpdate, on Parse) or into
    /// the control (ControlUpdate, on Format). A cancelled write puts back the value the target holds.
    /// Dispose detaches it from the binding.
    /// </summary>
    public class BindingCanceller : IDisposable
    {
        private readonly Binding binding;
        private readonly BeforeUpdateEventHandler handler;
        private readonly BindingCompleteContext context;

        public BindingCanceller(Binding binding, BeforeUpdateEventHandler handler, BindingCompleteContext context)
        {
            this.binding = binding;
            this.handler = handler;
            this.context = context;
            if (context == BindingCompleteContext.DataSourceUpdate)
                binding.Parse += OnConvert;
            else
                binding.Format += OnConvert;
        }

        private void OnConvert(object sender, ConvertEventArgs e)
        {
            var args = new BeforeUpdateEventArgs(e.Value);
            handler(binding, args);
            if (args.Cancel)
                e.Value = TargetValue();
        }

        private object TargetValue()
        {
            if (context == BindingCompleteContext.DataSourceUpdate)
            {
                BindingManagerBase manager = binding.BindingManagerBase;
                PropertyDescriptor member = manager == null ? null : manager.GetItemProperties().Find(binding.BindingMemberInfo.BindingField, true);
                return member == null || manager.Count == 0 ? null : member.GetValue(manager.Current);
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(binding.Control).Find(binding.PropertyName, true);
            return property == null ? null : property.GetValue(binding.Control);
        }

        public void Dispose()
        {
            if (context == BindingCompleteContext.DataSourceUpdate)
                binding.Parse -= OnConvert;
            else
                binding.Format -= OnConvert;
        }
    }
}

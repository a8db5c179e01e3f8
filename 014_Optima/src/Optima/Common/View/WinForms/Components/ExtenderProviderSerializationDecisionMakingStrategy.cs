using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Stands in for the extender-provider value store the providers and extenders of this layer
    /// are built on (declared nowhere in the sources; written from its callers). It keeps one value
    /// per extended control, answers the designer's ShouldSerialize/Reset questions against the
    /// default value, and forgets a control once it is disposed.
    /// </summary>
    public class ExtenderProviderSerializationDecisionMakingStrategy<TControl, TValue> : IDisposable
    {
        private readonly Dictionary<TControl, TValue> values = new Dictionary<TControl, TValue>();
        private readonly Func<TControl, TValue> defaultValueProvider;
        private readonly TValue valueIfIgnored;
        private readonly bool ignoreElseDefault;
        private readonly bool unsetGetsProviderValue = true;
        private int initCount;

        /// <param name="ignoreValue">The value that means "nothing set": it is not serialized and,
        /// with <paramref name="ignoreElseDefault"/>, setting it drops the control's entry.</param>
        /// <param name="ignoreElseDefault">When true, setting the default value drops the control's entry
        /// instead of keeping it.</param>
        /// <param name="valueIfIgnored">Value of a control that holds none, when it differs from
        /// <paramref name="ignoreValue"/> (left at its default, ignoreValue is used).</param>
        public ExtenderProviderSerializationDecisionMakingStrategy(TValue ignoreValue = default(TValue), bool ignoreElseDefault = false, TValue valueIfIgnored = default(TValue))
        {
            this.ignoreElseDefault = ignoreElseDefault;
            this.valueIfIgnored = EqualityComparer<TValue>.Default.Equals(valueIfIgnored, default(TValue)) ? ignoreValue : valueIfIgnored;
        }

        /// <param name="defaultValueProvider">Gives the default value of each control.</param>
        public ExtenderProviderSerializationDecisionMakingStrategy(Func<TControl, TValue> defaultValueProvider)
            : this(default(TValue), true, default(TValue))
        {
            this.defaultValueProvider = defaultValueProvider;
        }

        /// <param name="defaultValueProvider">Gives the default value of each control.</param>
        /// <param name="ignoreElseDefault">As in the first constructor.</param>
        /// <param name="unsetGetsProviderValue">When true, GetValue of a control that holds none gives the provider's
        /// value; when false it gives default(TValue) and the provider only decides what is serialized (the pair of
        /// valueIfIgnored in the first constructor).</param>
        public ExtenderProviderSerializationDecisionMakingStrategy(Func<TControl, TValue> defaultValueProvider, bool ignoreElseDefault, bool unsetGetsProviderValue)
            : this(default(TValue), ignoreElseDefault, default(TValue))
        {
            this.defaultValueProvider = defaultValueProvider;
            this.unsetGetsProviderValue = unsetGetsProviderValue;
        }

        /// <summary>Controls that hold a value, with that value.</summary>
        public Dictionary<TControl, TValue> Values
        {
            get { return values; }
        }

        /// <summary>Controls keyed by their value (one control per value).</summary>
        public IDictionary<TValue, TControl> Controls
        {
            get
            {
                var result = new Dictionary<TValue, TControl>();
                foreach (var pair in values)
                {
                    if (pair.Value != null)
                        result[pair.Value] = pair.Key;
                }
                return result;
            }
        }

        protected bool IsInitializing
        {
            get { return initCount > 0; }
        }

        public TValue DefaultValue(TControl control)
        {
            return defaultValueProvider != null ? defaultValueProvider(control) : valueIfIgnored;
        }

        public bool HasValue(TControl control)
        {
            return control != null && values.ContainsKey(control);
        }

        public TValue GetValue(TControl control)
        {
            TValue value;
            if (control != null && values.TryGetValue(control, out value))
                return value;
            return unsetGetsProviderValue ? DefaultValue(control) : default(TValue);
        }

        public void SetValue(TControl control, TValue value)
        {
            if (control == null)
                return;
            if (ignoreElseDefault && EqualityComparer<TValue>.Default.Equals(value, DefaultValue(control)))
            {
                ResetValue(control);
                return;
            }
            if (!values.ContainsKey(control) && control is IComponent component)
                component.Disposed += OnControlDisposed;
            values[control] = value;
        }

        public bool ShouldSerializeValue(TControl control)
        {
            TValue value;
            return control != null && values.TryGetValue(control, out value)
                && !EqualityComparer<TValue>.Default.Equals(value, DefaultValue(control));
        }

        public void ResetValue(TControl control)
        {
            if (control == null || !values.Remove(control))
                return;
            if (control is IComponent component)
                component.Disposed -= OnControlDisposed;
        }

        public TControl[] GetControlsForValue(TValue value)
        {
            return values.Where(pair => EqualityComparer<TValue>.Default.Equals(pair.Value, value)).Select(pair => pair.Key).ToArray();
        }

        public bool TryGetControl(TValue value, out TControl control)
        {
            foreach (var pair in values)
            {
                if (EqualityComparer<TValue>.Default.Equals(pair.Value, value))
                {
                    control = pair.Key;
                    return true;
                }
            }
            control = default(TControl);
            return false;
        }

        public virtual void BeginInit()
        {
            initCount++;
        }

        public virtual void EndInit()
        {
            if (initCount > 0)
                initCount--;
        }

        private void OnControlDisposed(object sender, System.EventArgs e)
        {
            if (sender is TControl control)
                ResetValue(control);
        }

        public virtual void Dispose()
        {
            foreach (var control in values.Keys.ToList())
                ResetValue(control);
        }

        /// <summary>
        /// Hands each held control to releaseControl (e.g. to detach the provider's handlers), then resets them as Dispose() does.
        /// </summary>
        public void Dispose(Action<TControl> releaseControl)
        {
            foreach (var control in values.Keys.ToList())
                releaseControl(control);
            Dispose();
        }
    }
}

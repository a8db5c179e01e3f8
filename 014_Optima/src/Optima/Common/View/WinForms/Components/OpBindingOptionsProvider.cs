/*
 * Extends editable WinForms controls with three design-time properties: AutoDisable,
 * BindingErrorAction and SuspendControlUpdateOnDataSourceUpdateException. AutoDisable is kept as
 * membership in a list. Turning it on hooks the control's binding collection and every binding in
 * it, so that a failed read from the data source into the control locks the control and its
 * children. The other two properties only store per-control values in strategy objects that also
 * decide designer serialization, and nothing in this class acts on them. Dispose detaches the
 * BindingComplete handlers of every control still in the AutoDisable list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Components
{
    [ProvideProperty("SuspendControlUpdateOnDataSourceUpdateException", typeof(Control))]
    [ProvideProperty("BindingErrorAction", typeof(Control))]
    [ProvideProperty("AutoDisable", typeof(Control))]
    public class OpBindingOptionsProvider : Component, IExtenderProvider
    {
        /// <summary>
        /// Controls with AutoDisable on; being in the list is the property value. SetAutoDisable
        /// only adds on a change, so each control appears at most once.
        /// </summary>
        private readonly List<Control> _autoDisableExtender = new List<Control>();

        /// <summary>
        /// Stores per-control BindingErrorAction values and decides what the designer writes out;
        /// the get, set, reset and should-serialize methods for that property all delegate here.
        /// </summary>
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<Control, BindingErrorAction> _bindingErrorActionExtender =
            new ExtenderProviderSerializationDecisionMakingStrategy<Control, BindingErrorAction>(BindingErrorAction.ShowIcon, false);

        /// <summary>
        /// Same role as the field above, for the suspend-update flag with a bool value.
        /// </summary>
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<Control, bool> _suspendExtender =
            new ExtenderProviderSerializationDecisionMakingStrategy<Control, bool>(true, false);

        /// <summary>
        /// Only objects that are both a Control and an IEditValueView, and are not marked
        /// IInsensitiveToExtenderProvider, get these properties in the designer.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return extendee is IEditValueView && extendee is Control && !(extendee is IInsensitiveToExtenderProvider);
        }

        public OpBindingOptionsProvider()
        {
        }

        public OpBindingOptionsProvider(IContainer container)
        {
            // Adding itself to the container lets the container dispose this provider along with
            // the form's other components.
            container.Add(this);
        }

        [Description("Czy kontrolka ma zostać automatycznie zablokowana w przypadku wyjątku przy pobieraniu wartości pola ze źródła danych")]
        [DefaultValue(false)]
        [DisplayName("AutoDisable")]
        [Category("Data")]
        public bool GetAutoDisable(Control control)
        {
            // Linear lookup; a control that was never set returns false, which matches the
            // DefaultValue.
            return _autoDisableExtender.Contains(control);
        }

        [DefaultValue(false)]
        public void SetAutoDisable(Control control, bool autoDisable)
        {
            var current = GetAutoDisable(control);
            // Acting only on a change keeps each handler attached once; for example, calling with
            // true twice adds and subscribes only on the first call.
            if (autoDisable != current)
            {
                if (autoDisable)
                {
                    _autoDisableExtender.Add(control);
                    // Watching the collection lets bindings added after this point also receive
                    // the BindingComplete handler.
                    control.DataBindings.CollectionChanged += OnDataBindingsCollectionChanged;
                    AutoDisableRegisterCommon(control.DataBindings, true);
                }
                else
                {
                    _autoDisableExtender.Remove(control);
                    control.DataBindings.CollectionChanged -= OnDataBindingsCollectionChanged;
                    AutoDisableRegisterCommon(control.DataBindings, false);
                }
            }
        }

        /// <summary>
        /// Attaches or detaches OnBindingComplete on every binding currently in the collection;
        /// detaching from a binding that lacks the handler has no effect.
        /// </summary>
        private void AutoDisableRegisterCommon(ControlBindingsCollection bindings, bool register)
        {
            foreach (Binding binding in bindings)
            {
                if (register)
                {
                    binding.BindingComplete += OnBindingComplete;
                }
                else
                {
                    binding.BindingComplete -= OnBindingComplete;
                }
            }
        }

        private void OnDataBindingsCollectionChanged(object sender, CollectionChangeEventArgs args)
        {
            var bindings = sender as ControlBindingsCollection;
            // Detaching from all bindings before attaching again leaves each binding in the
            // collection with exactly one handler, including bindings that were already hooked
            // before the change.
            AutoDisableRegisterCommon(bindings, false);
            AutoDisableRegisterCommon(bindings, true);
        }

        /// <summary>
        /// Reacts only to an exception state when reading from the data source into the control
        /// (BindingCompleteContext.ControlUpdate). The control and its
        /// children are locked read-only.
        /// </summary>
        private void OnBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteState == BindingCompleteState.Exception
                && e.BindingCompleteContext == BindingCompleteContext.ControlUpdate)
            {
                var control = e.Binding.Control;
                ControlReadOnlyExtensions.LockRecursive(control, true);
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the BindingComplete handlers are detached here, then base disposal runs.
            foreach (var control in _autoDisableExtender)
            {
                AutoDisableRegisterCommon(control.DataBindings, false);
            }
            base.Dispose(disposing);
        }

        #region BindingErrorAction
        [DisplayName("BindingErrorAction")]
        [Category("Data")]
        [Description("Akcja wykonywana przy błędzie bindingu")]
        public BindingErrorAction GetBindingErrorAction(Control control)
        {
            // Delegates to the strategy, which decides the value returned for a control that was
            // never set.
            return _bindingErrorActionExtender.GetValue(control);
        }

        public void SetBindingErrorAction(Control control, BindingErrorAction action)
        {
            _bindingErrorActionExtender.SetValue(control, action);
        }

        /// <summary>
        /// Found by the designer through the Reset naming convention and used by the property
        /// grid's reset command, so private access is enough.
        /// </summary>
        private void ResetBindingErrorAction(Control control)
        {
            _bindingErrorActionExtender.ResetValue(control);
        }

        /// <summary>
        /// Found by the designer through the ShouldSerialize naming convention to decide whether
        /// the value goes into generated code.
        /// </summary>
        private bool ShouldSerializeBindingErrorAction(Control control)
        {
            return _bindingErrorActionExtender.ShouldSerializeValue(control);
        }
        #endregion

        #region SuspendControlUpdateOnDataSourceUpdateException
        [DisplayName("SuspendControlUpdateOnDataSourceUpdateException")]
        [Category("Data")]
        [Description("Czy po wyjątku bindingu na wpisywanie wartości do kontrolki, zawiesić ponowne odczytywanie jej wartości dopóki wartość w kontrolce nie zostanie poprawiona")]
        public bool GetSuspendControlUpdateOnDataSourceUpdateException(Control control)
        {
            // Delegates like the BindingErrorAction getter; the flag is only stored here.
            return _suspendExtender.GetValue(control);
        }

        public void SetSuspendControlUpdateOnDataSourceUpdateException(Control control, bool value)
        {
            _suspendExtender.SetValue(control, value);
        }

        private void ResetSuspendControlUpdateOnDataSourceUpdateException(Control control)
        {
            _suspendExtender.ResetValue(control);
        }

        private bool ShouldSerializeSuspendControlUpdateOnDataSourceUpdateException(Control control)
        {
            return _suspendExtender.ShouldSerializeValue(control);
        }
        #endregion


    }
}

/*
 * Tracks WinForms binding views and gives each failed binding an error state until a later update
 * of that binding succeeds. Register subscribes to each view's BindingComplete, DataError and
 * Disposed events. Failures are passed on through the BindingError event. HandleBindingException,
 * given the failure and a message, records the first failure of a binding in the errors
 * dictionary. It hooks the control's Validating and InvalidValue events and may freeze control
 * updates. A later successful BindingComplete for that binding goes to ConfirmValidUpdate, which
 * unhooks those events, restores the update mode and removes the error text.
 */
namespace Optima.Common.View.WinForms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using Helpers;
    using Optima.Common.Helpers;
    using Optima.Common.Messages;
    using Optima.Common.View.WinForms.Common;
    using Optima.Common.View.WinForms.Controls;
    using Optima.Common.View.WinForms.Components;

    public class BindingManager : IBindingManager
    {
        /// <summary>
        /// Not readonly because Dispose clears it; while it is null, no message-box action ever
        /// shows a message.
        /// </summary>
        private ViewManager viewManager;
        private readonly OpBindingOptionsProvider optionsProvider;
        private readonly List<IBindingView> registeredBindingViews;
        /// <summary>
        /// A key is present only while its binding is in the error state with handlers attached;
        /// IsErrorUnmanaged treats a missing key as a first failure.
        /// </summary>
        private readonly Dictionary<Binding, BindingErrorState> errors;

        /// <summary>
        /// Leaves viewManager null, so every message-box action only decides cancellation and never
        /// displays anything.
        /// </summary>
        internal BindingManager(OpBindingOptionsProvider optionsProvider)
        {
            this.registeredBindingViews = new List<IBindingView>();
            this.errors = new Dictionary<Binding, BindingErrorState>();
            this.optionsProvider = optionsProvider;
        }

        public BindingManager(ViewManager viewManager, OpBindingOptionsProvider optionsProvider)
            : this(optionsProvider)
        {
            this.viewManager = viewManager;
        }

        public event EventHandler<BindingCompleteEventArgs> BindingError;

        /// <summary>
        /// Each call adds the view and subscribes all three handlers; the list does not check for a
        /// view that is already present.
        /// </summary>
        public void Register(IBindingView bindingView)
        {
            this.registeredBindingViews.Add(bindingView);
            bindingView.BindingComplete += this.BindingViewBindingComplete;
            bindingView.DataError += this.BindingViewDataError;
            bindingView.Disposed += this.BindingViewDisposed;
        }

        /// <summary>
        /// The view is already being disposed, so it is unregistered with false to avoid disposing
        /// it a second time.
        /// </summary>
        private void BindingViewDisposed(object sender, EventArgs e)
        {
            var bindingView = (IBindingView)sender;
            this.UnregisterBindingView(bindingView, false);
        }

        private void UnregisterBindingView(IBindingView bindingView, bool disposeBindingView)
        {
            // Unhooked before the optional Dispose so that disposing the view here does not come
            // back through BindingViewDisposed.
            bindingView.Disposed -= this.BindingViewDisposed;
            if (disposeBindingView)
            {
                bindingView.Dispose();
            }

            this.registeredBindingViews.Remove(bindingView);
            bindingView.BindingComplete -= this.BindingViewBindingComplete;
            bindingView.DataError -= this.BindingViewDataError;
        }

        public void SaveAllPendingChanges()
        {
            this.registeredBindingViews.ForEach(o => o.EndEdit());
        }

        public void RefreshBindings()
        {
            this.registeredBindingViews.ForEach(o => o.ResetCurrentItem());
        }

        public void ResetBindings()
        {
            this.registeredBindingViews.ForEach(o => o.ResetBindings());
        }

        /// <summary>
        /// A ValidationCancelException has Cancel cleared first, so it skips BindingError and
        /// instead clears any recorded error as if the update had succeeded. Other exceptions with
        /// Cancel set raise BindingError. A non-exception completion clears recorded state only
        /// when SuccesfullUpdate reports success.
        /// </summary>
        private void BindingViewBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteState == BindingCompleteState.Exception)
            {
                if (e.Exception is ValidationCancelException)
                {
                    e.Cancel = false; //Nie traktuj tego jako wyjatku
                }

                if (e.Cancel)
                {
                    this.ConfirmNotValidUpdate(e);
                }

                if (!e.Cancel && this.errors.ContainsKey(e.Binding))
                {
                    this.ConfirmValidUpdate(e.Binding);
                }
            }
            else if (e.SuccesfullUpdate() && this.errors.ContainsKey(e.Binding))
            {
                this.ConfirmValidUpdate(e.Binding);
            }
        }

        /// <summary>
        /// DataError is only reported through BindingError; the wrapped args carry a null Binding,
        /// so nothing is added to errors from this path.
        /// </summary>
        private void BindingViewDataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            this.ConfirmNotValidUpdate(new BindingCompleteEventArgs(
                null, BindingCompleteState.DataError, BindingCompleteContext.DataSourceUpdate, e.Exception.Message, e.Exception));
        }

        /// <summary>
        /// With no subscribers the failure is dropped silently.
        /// </summary>
        private void ConfirmNotValidUpdate(BindingCompleteEventArgs e)
        {
            if (this.BindingError != null)
            {
                this.BindingError(this, e);
            }
        }

        public void SuspendBinding()
        {
            this.SuspendBinding(BindingContext.All);
        }

        public void ResumeBinding()
        {
            this.ResumeBinding(BindingContext.All);
        }

        public void SuspendBinding(BindingContext bindingContext)
        {
            this.registeredBindingViews.ForEach(b => b.SuspendBinding(bindingContext));
        }

        public void ResumeBinding(BindingContext bindingContext)
        {
            this.registeredBindingViews.ForEach(b => b.ResumeBinding(bindingContext));
        }

        /// <summary>
        /// Acts only when the update failed and is still cancelled. For example, the first failure
        /// of a binding goes through HandleUnhandledBindingException, which always asks for a
        /// message box. Each later failure, while the key remains, only reapplies the configured
        /// action without forcing the message box.
        /// </summary>
        public void HandleBindingException(BindingCompleteEventArgs e, string message)
        {
            var binding = e.Binding;
            if (!e.UnSuccesfullUpdate() || !e.Cancel)
            {
                return;
            }

            if (this.IsErrorUnmanaged(e))
            {
                this.HandleUnhandledBindingException(binding, message, e.BindingCompleteContext);
            }
            else
            {
                this.HandleErrorMessageOnBindingException(binding, message, false);
            }
        }

        /// <summary>
        /// Returns whether validation should stay cancelled. Ignore gives false and ShowIcon gives
        /// true. For example, ShowMessageBoxAndIgnore with showMessageBoxAlways false shows nothing
        /// and returns true &amp; !true = false. ShowMessageBox with showMessageBoxAlways true and
        /// a view manager shows the error and returns true.
        /// </summary>
        private bool HandleErrorMessageOnBindingException(Binding binding, string message, bool showMessageBoxAlways)
        {
            var control = binding.Control;
            var errorControl = control as IErrorControl;

            var bindingErrorAction = this.optionsProvider.GetBindingErrorAction(control);
            // A control that cannot show an icon falls back to the message-box action.
            if (errorControl == null && bindingErrorAction == BindingErrorAction.ShowIcon)
            {
                bindingErrorAction = BindingErrorAction.ShowMessageBox;
            }
            var cancel = true;

            switch (bindingErrorAction)
            {
                case BindingErrorAction.Ignore:
                    cancel = false;
                    break;

                case BindingErrorAction.ShowIcon:
                    this.SetControlErrorMessage(errorControl, message);
                    break;
                case BindingErrorAction.ShowMessageBox:
                case BindingErrorAction.ShowMessageBoxAlways:
                case BindingErrorAction.ShowMessageBoxAndIgnore:
                case BindingErrorAction.ShowMessageBoxAlwaysAndIgnore:
                    // Plain ShowMessageBox and ShowMessageBoxAndIgnore display only when the
                    // caller forces it, as on a first failure.
                    if ((showMessageBoxAlways || bindingErrorAction.In(BindingErrorAction.ShowMessageBoxAlways, BindingErrorAction.ShowMessageBoxAlwaysAndIgnore)) 
                        && viewManager!=null)
                    {
                        this.viewManager.ShowMessage(MessageType.Error, message);
                    }

                    cancel &= !bindingErrorAction.In(BindingErrorAction.ShowMessageBoxAndIgnore, BindingErrorAction.ShowMessageBoxAlwaysAndIgnore);
                    break;
            }

            return cancel;
        }

        private void SetControlErrorMessage(IErrorControl errorControl, string message)
        {
            // Skipping text already present keeps repeated failures from stacking the same message
            // on the control.
            if (errorControl != null && !errorControl.ErrorText.Contains(message))
            {
                errorControl.SetErrorMessage(message);
            }
        }

        private bool IsErrorUnmanaged(BindingCompleteEventArgs e)
        {
            return !this.errors.ContainsKey(e.Binding);
        }

        /// <summary>
        /// The validating and invalid-value handlers are created once and stored in the state.
        /// ConfirmValidUpdate must unsubscribe these same delegate instances, and fresh lambdas
        /// would not match the subscribed ones. The current ControlUpdateMode is saved so it can be
        /// restored later.
        /// </summary>
        private void HandleUnhandledBindingException(Binding binding, string message, BindingCompleteContext context)
        {
            var control = binding.Control;
            var errorDescription = new BindingErrorState(
                binding: binding,
                errorMessage: message,
                validating: (o, e) => this.BindingCancelEventHandler(binding, e),
                invalidValueHandler: (o, e) => this.ControlErrorEventHandler(o, e, binding),
                bindingContext: context,
                originalDataSourceUpdateMode: binding.ControlUpdateMode);
            var errorControl = control as IErrorControl;

            this.errors[binding] = errorDescription;
            control.BindingContextChanged += this.OnControlBindingContextChanged;
            control.Validating += errorDescription.GetValidatingHandler();
            if (errorControl != null)
            {
                errorControl.InvalidValue += errorDescription.GetInvalidValueHandler();
            }

            // With Never, the control stops being refreshed from the data source, so the value the
            // user typed stays visible while the error is outstanding.
            if (context == BindingCompleteContext.DataSourceUpdate && this.optionsProvider.GetSuspendControlUpdateOnDataSourceUpdateException(control))
            {
                binding.ControlUpdateMode = ControlUpdateMode.Never;
            }

            this.HandleErrorMessageOnBindingException(binding, message, true);
        }

        /// <summary>
        /// Requires the binding to be in errors, since the indexer throws otherwise. The update
        /// mode is restored only for DataSourceUpdate, the only context in which
        /// HandleUnhandledBindingException may have changed it.
        /// </summary>
        private void ConfirmValidUpdate(Binding binding)
        {
            var errorDescription = this.errors[binding];
            var control = binding.Control;
            var errorControl = control as IErrorControl;

            control.BindingContextChanged -= this.OnControlBindingContextChanged;
            control.Validating -= errorDescription.GetValidatingHandler();
            if (errorDescription.GetContext() == BindingCompleteContext.DataSourceUpdate)
            {
                binding.ControlUpdateMode = errorDescription.GetUpdateMode();
            }

            if (errorControl != null)
            {
                errorControl.InvalidValue -= errorDescription.GetInvalidValueHandler();
                errorControl.RemoveErrorMessage(errorDescription.GetErrorText());
            }

            this.errors.Remove(binding);
        }

        /// <summary>
        /// Runs on the control's Validating event while the binding is in error. A binding that is
        /// no longer active just has its state cleared. With DataSourceUpdateMode.Never, validation
        /// pushes no value, so no BindingComplete will clear the error. The action is therefore
        /// reapplied here, and it can keep validation cancelled.
        /// </summary>
        private void BindingCancelEventHandler(Binding binding, CancelEventArgs e)
        {
            if (!binding.IsBinding)
            {
                //Control nie ma ustawionego binding, nie wymagamy przy nim reakcji
                ConfirmValidUpdate(binding);
            }
            else if (binding.DataSourceUpdateMode == DataSourceUpdateMode.Never)
            {
                // OR-ing keeps a cancel set by any earlier Validating handler.
                e.Cancel |=
                    this.HandleErrorMessageOnBindingException(
                        binding, this.errors[binding].GetErrorText(), false);
            }
        }

        /// <summary>
        /// For the recorded message or the generic localized invalid-value text, it sets NoAction
        /// to suppress the editor's own handling and clears its ErrorText. It skips this when the
        /// control's action is ShowMessageBoxAlways.
        /// </summary>
        private void ControlErrorEventHandler(object sender, InvalidValueExceptionEventArgs e, Binding binding)
        {
            var action = this.optionsProvider.GetBindingErrorAction((Control)sender);
            var errorControl = sender as IErrorControl;

            if (e.ErrorText.In(this.errors[binding].GetErrorText(), Localizer.Active.GetLocalizedString(StringId.InvalidValueText))
                && action!=BindingErrorAction.ShowMessageBoxAlways)
            {
                e.ExceptionMode = ExceptionMode.NoAction;
                if (errorControl != null)
                {
                    errorControl.ErrorText = string.Empty;
                }
            }
        }

        /// <summary>
        /// Hooked only while the binding is in error; it re-reads the bound value whenever the
        /// control's binding context changes.
        /// </summary>
        private void OnControlBindingContextChanged(object sender, EventArgs e)
        {
            ((Control)sender).ReadDataBindingValue();
        }

        public void Dispose()
        {
            // Iterates a copy because UnregisterBindingView removes each view from the list; every
            // registered view is disposed here.
            this.registeredBindingViews.ToArray().ForEach(b => this.UnregisterBindingView(b, true));
            this.viewManager = null;
        }

        /// <summary>
        /// A null control may always change; otherwise only ShowMessageBoxAlways forbids it.
        /// </summary>
        public bool CanChangeControl(Control control)
        {
            if (control != null)
            {
                var action = this.optionsProvider.GetBindingErrorAction(control);

                return action != BindingErrorAction.ShowMessageBoxAlways;
            }

            return true;
        }

        /// <summary>
        /// Per-binding record holding the exact delegates subscribed, the message shown, the
        /// failure context and the ControlUpdateMode to restore.
        /// </summary>
        private class BindingErrorState
        {
            private readonly Binding binding;
            private readonly string errorMessage;
            private readonly CancelEventHandler validating;
            private readonly InvalidValueExceptionEventHandler invalidValueHandler;
            private readonly BindingCompleteContext bindingContext;
            private readonly ControlUpdateMode originalDataSourceUpdateMode;

            public BindingErrorState(Binding binding, string errorMessage, CancelEventHandler validating, InvalidValueExceptionEventHandler invalidValueHandler, BindingCompleteContext bindingContext, ControlUpdateMode originalDataSourceUpdateMode)
            {
                this.binding = binding;
                this.errorMessage = errorMessage;
                this.validating = validating;
                this.invalidValueHandler = invalidValueHandler;
                this.bindingContext = bindingContext;
                this.originalDataSourceUpdateMode = originalDataSourceUpdateMode;
            }

            public InvalidValueExceptionEventHandler GetInvalidValueHandler()
            {
                return this.invalidValueHandler;
            }

            public ControlUpdateMode GetUpdateMode()
            {
                return this.originalDataSourceUpdateMode;
            }

            public BindingCompleteContext GetContext()
            {
                return this.bindingContext;
            }

            public CancelEventHandler GetValidatingHandler()
            {
                return this.validating;
            }

            public string GetErrorText()
            {
                return this.errorMessage;
            }

            public Binding GetBinding()
            {
                return this.binding;
            }
        }
    }
}

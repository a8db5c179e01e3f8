/*
 * Contract for a disposable view bound to data through a CurrencyManager. It raises
 * binding-complete, after-binding and data-error events. It can end the current edit, reset the
 * current item or all bindings, and suspend or resume binding.
 */
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
    public interface IBindingView : IDisposable
    {
        event EventHandler Disposed;
        event BindingCompleteEventHandler BindingComplete;
        event BindingCompleteEventHandler AfterBindingComplete;
        event BindingManagerDataErrorEventHandler DataError;

        CurrencyManager CurrencyManager { get; }
        void EndEdit();
        void ResetCurrentItem();
        /// <summary>
        /// Takes the flags enum, so one call can cover several directions at once, for example
        /// BindingContext.All.
        /// </summary>
        void SuspendBinding(BindingContext bindingContext);
        void ResumeBinding(BindingContext bindingContext);
        void ResetBindings();
    }
}

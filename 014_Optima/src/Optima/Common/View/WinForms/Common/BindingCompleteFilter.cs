using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// Each method wraps a handler in a new delegate that forwards the same sender and args only
    /// when its check on the BindingCompleteEventArgs passes. Because the wrapper is a new
    /// delegate, unsubscribing needs the returned delegate, not the original handler. A null
    /// handler gives a wrapper that does nothing.
    /// </summary>
    public static class BindingCompleteFilter
    {
        /// <summary>
        /// Fires event handler only when data source update takes place.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnSuccessfullDataSourceUpdate(BindingCompleteEventHandler handler)
        {
            // The handler is null-checked on every event, not once when the wrapper is built.
            return (o, e) => { if (e.SuccesfullDataSourceUpdate()) if (handler != null) handler(o, e); };
        }

        /// <summary>
        /// Filters Data source updates from Control.PropertyChanged updates. 
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler SuccesfullDataSourceUpdateOnPropertyChanged(
            BindingCompleteEventHandler handler)
        {
            return (o, e) =>
            {
                // Same check as OnSuccessfullDataSourceUpdate, but events for which OnValidated()
                // is true are dropped. The handler therefore sees only successful data source
                // updates not reported as validation.
                if (e.SuccesfullDataSourceUpdate() && !e.OnValidated())
                    if (handler != null)
                        handler(o, e);
            };
        }

        /// <summary>
        /// Fires event handler only when control's update takes place.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnSuccessfullControlUpdate(BindingCompleteEventHandler handler)
        {
            return (o, e) => { if (e.SuccesfullControlUpdate()) if (handler != null) handler(o, e); };
        }

        /// <summary>
        /// Fires event handler only when error on control's update occured.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnErrorControlUpdate(BindingCompleteEventHandler handler)
        {
            return (o, e) => { if (e.ErrorControlUpdate()) if (handler != null) handler(o, e); };
        }

        /// <summary>
        /// Fires event handler only when error on data source update occured.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnErrorDataSourceUpdate(BindingCompleteEventHandler handler)
        {
            return (o, e) => { if (e.ErrorDataSourceUpdate()) if (handler != null) handler(o, e); };
        }

        /// <summary>
        /// Fires event handler only when event is indeterminate data source update.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnIndeterminateDataSourceUpdate(BindingCompleteEventHandler handler)
        {
            return (o, e) =>
            {
                if (e.IndeterminateDataSourceUpdate())
                    if (handler != null)
                        handler(o, e);
            };
        }

        /// <summary>
        /// Fires event handler only when event is indeterminate control update.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnIndeterminateControlUpdate(BindingCompleteEventHandler handler)
        {
            return (o, e) => { if (e.IndeterminateControlUpdate()) if (handler != null) handler(o, e); };
        }

        /// <summary>
        /// Fires event handler only when control or data source update takes place.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnSuccesfullUpdate(BindingCompleteEventHandler handler)
        {
            return (o, e) => { if (e.SuccesfullUpdate()) if (handler != null) handler(o, e); };
        }

        /// <summary>
        /// Fires event handler only when unsuccesfull update takes place.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnUnSuccesfullUpdate(BindingCompleteEventHandler handler)
        {
            return (o, e) => { if (e.UnSuccesfullUpdate()) if (handler != null) handler(o, e); };
        }

        /// <summary>
        /// Fires event handler when validation event (validating or validated) is envoked.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnValidated(BindingCompleteEventHandler handler)
        {
            return (o, e) => { if (e.OnValidated()) if (handler != null) handler(o, e); };
        }

        /// <summary>
        /// Fires event handler when property changed (validating, validated, property changed) is envoked.
        /// </summary>
        /// <param name="handler">BindingCompleteEventHandler to be called.</param>
        /// <returns>New handler to be used.</returns>
        public static BindingCompleteEventHandler OnPropertyChanged(BindingCompleteEventHandler handler)
        {
            return (o, e) => { if (e.OnPropertyChanged()) if (handler != null) handler(o, e); };
        }
    }
}

/*
 * Classifies a WinForms BindingCompleteEventArgs by its context (a push from control to data
 * source, or from data source to control) and by its outcome state, so binding-complete handlers
 * can branch with one call. The success and error checks combine both properties, while the
 * Indeterminate checks look only at the context. OnValidated and OnPropertyChanged tell which
 * trigger caused a data-source push, and fall back to searching the call stack when the binding
 * mode alone cannot say.
 */
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common
{
    public static class BindingCompleteExtensions
    {
        public static bool SuccesfullDataSourceUpdate(this BindingCompleteEventArgs e)
        {
            return e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate &&
                   e.BindingCompleteState == BindingCompleteState.Success;
        }

        public static bool SuccesfullControlUpdate(this BindingCompleteEventArgs e)
        {
            return e.BindingCompleteContext == BindingCompleteContext.ControlUpdate &&
                   e.BindingCompleteState == BindingCompleteState.Success;
        }

        public static bool ErrorControlUpdate(this BindingCompleteEventArgs e)
        {
            // Exception and DataError both count as errors; any other state, such as Success,
            // makes this false.
            return e.BindingCompleteContext == BindingCompleteContext.ControlUpdate &&
                   e.BindingCompleteState.In(BindingCompleteState.Exception, BindingCompleteState.DataError);
        }

        public static bool ErrorDataSourceUpdate(this BindingCompleteEventArgs e)
        {
            return e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate &&
                   e.BindingCompleteState.In(BindingCompleteState.Exception, BindingCompleteState.DataError);
        }

        public static bool IndeterminateDataSourceUpdate(this BindingCompleteEventArgs e)
        {
            // True for any data-source update whatever its state, successful or failed.
            return e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate;
        }

        public static bool IndeterminateControlUpdate(this BindingCompleteEventArgs e)
        {
            return e.BindingCompleteContext == BindingCompleteContext.ControlUpdate;
        }

        public static bool SuccesfullUpdate(this BindingCompleteEventArgs e)
        {
            return e.BindingCompleteState == BindingCompleteState.Success;
        }

        public static bool UnSuccesfullUpdate(this BindingCompleteEventArgs e)
        {
            return e.BindingCompleteState.In(BindingCompleteState.Exception, BindingCompleteState.DataError);
        }

        public static bool OnValidated(this BindingCompleteEventArgs e)
        {
            // A data-source push on a binding that updates on validation answers true at once. For
            // a control update OnPropertyChanged returns true, so this yields false. Every other
            // case is the opposite of the stack search in OnPropertyChanged.
            if (e.BindingCompleteContext != BindingCompleteContext.ControlUpdate
                && e.Binding.DataSourceUpdateMode == DataSourceUpdateMode.OnValidation)
                return true;
            else
                return !OnPropertyChanged(e);
        }

        public static bool OnPropertyChanged(this BindingCompleteEventArgs e)
        {
            // Any control update, and any binding that updates on validation, answers true without
            // looking further. In the remaining cases the mode does not reveal the trigger, so the
            // current call stack is searched.
            if (e.BindingCompleteContext == BindingCompleteContext.ControlUpdate
                || e.Binding.DataSourceUpdateMode == DataSourceUpdateMode.OnValidation)
                return true;
            else
            {
                var trace = new System.Diagnostics.StackTrace();
                var frames = trace.GetFrames();
                if (frames != null)
                {
                    // Frames run from the innermost call outward, so the nearer of the two handler
                    // names decides. If neither name appears, or no frames are available, the
                    // result is false.
                    foreach (var frame in frames)
                    {
                        var methodName = frame.GetMethod().Name;
                        if (methodName == "Target_Validated")
                            return false;
                        if (methodName == "Target_PropertyChanged")
                            return true;
                    }
                }
            }
            return false;
        }
    }
}

// ExceptionHelper: declared nowhere in the first commit; written from its callers (OpBandedGridView, OpGridSublistView,
// GridValidationHandler, OpTreeSublist), which ask it whether an invalid cell value deserves a message and hand it an invalid row's
// exception when the row's message is to be shown.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;

namespace Optima.Common.View.WinForms.Common
{
    public static class ExceptionHelper
    {
        /// <summary>
        /// An invalid value is worth a message only when the error carries a text.
        /// </summary>
        public static bool ShowInvalidValueMessage(InvalidValueExceptionEventArgs e)
        {
            return e != null && !string.IsNullOrEmpty(e.ErrorText);
        }

        /// <summary>
        /// The grid shows the row's error (its text, else the exception's message) and keeps the row focused.
        /// </summary>
        public static void OnInvalidRowException(InvalidRowExceptionEventArgs e)
        {
            if (string.IsNullOrEmpty(e.ErrorText) && e.Exception != null)
                e.ErrorText = e.Exception.Message;
            e.ExceptionMode = ExceptionMode.DisplayError;
        }

        /// <summary>
        /// The tree-list form of <see cref="OnInvalidRowException"/> (OpTreeSublist): the node's error
        /// (its text, else the exception's message) is shown and the node stays in edit.
        /// </summary>
        public static void OnInvalidNodeException(DevExpress.XtraTreeList.InvalidNodeExceptionEventArgs e)
        {
            if (string.IsNullOrEmpty(e.ErrorText) && e.Exception != null)
                e.ErrorText = e.Exception.Message;
            e.ExceptionMode = ExceptionMode.DisplayError;
        }
    }
}

/*
 * Converts between WinForms DialogResult and ViewResult by matching member names, and classifies
 * dialog results as positive or negative.
 */
using Optima.Common.Logic.Messages;

namespace Optima.Common.View.WinForms
{
    using System.Windows.Forms;
    using Optima.Common.Helpers;

    public static class DialogResultExtensions
    {
        /// <summary>
        /// Unlisted values map to None, as do unlisted values going the other way in
        /// ToDialogResult.
        /// </summary>
        public static ViewResult ToViewResult(this DialogResult dialogResult)
        {
            switch (dialogResult)
            {
                case DialogResult.Abort:
                    return ViewResult.Abort;
                case DialogResult.Cancel:
                    return ViewResult.Cancel;
                case DialogResult.Ignore:
                    return ViewResult.Ignore;
                case DialogResult.No:
                    return ViewResult.No;
                case DialogResult.None:
                    return ViewResult.None;
                case DialogResult.OK:
                    return ViewResult.OK;
                case DialogResult.Retry:
                    return ViewResult.Retry;
                case DialogResult.Yes:
                    return ViewResult.Yes;
                default:
                       return ViewResult.None;
            }
        }

        public static DialogResult ToDialogResult(this ViewResult viewResult)
        {
            switch (viewResult)
            {
                case ViewResult.Abort:
                    return DialogResult.Abort;
                case ViewResult.Cancel:
                    return DialogResult.Cancel;
                case ViewResult.Ignore:
                    return DialogResult.Ignore;
                case ViewResult.No:
                    return DialogResult.No;
                case ViewResult.None:
                    return DialogResult.None;
                case ViewResult.OK:
                    return DialogResult.OK;
                case ViewResult.Retry:
                    return DialogResult.Retry;
                case ViewResult.Yes:
                    return DialogResult.Yes;
                default:
                    return DialogResult.None;
            }
        }

        /// <summary>
        /// Only OK and Yes count as positive.
        /// </summary>
        public static bool IsPositive(this DialogResult viewResult)
        {
            return viewResult.In(DialogResult.OK, DialogResult.Yes);
        }

        /// <summary>
        /// Abort, Cancel and No count as negative; Ignore, Retry and None are neither positive nor
        /// negative.
        /// </summary>
        public static bool IsNegative(this DialogResult viewResult)
        {
            return viewResult.In(DialogResult.Abort, DialogResult.Cancel, DialogResult.No);
        }
    }
}

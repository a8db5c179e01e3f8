/*
 * Classifies ViewResult values as positive or negative answers and converts each to the
 * MessageButtons member of the same name.
 */
using System;
using Optima.Common.Helpers;
using Optima.Common.Messages;

namespace Optima.Common.Logic.Messages
{
    public static class ViewResultExtensions
    {
        public static bool IsPositive(this ViewResult viewResult)
        {
            // Passes OK and Yes to In; Ignore, Retry and None are passed to neither this nor the
            // IsNegative call.
            return viewResult.In(ViewResult.OK, ViewResult.Yes);
        }

        public static bool IsNegative(this ViewResult viewResult)
        {
            return viewResult.In(ViewResult.Abort, ViewResult.Cancel, ViewResult.No);
        }

        public static MessageButtons ToMessageButtons(this ViewResult viewResult)
        {
            switch (viewResult)
            {
                case ViewResult.Abort:
                    return MessageButtons.Abort;
                case ViewResult.Cancel:
                    return MessageButtons.Cancel;
                case ViewResult.Ignore:
                    return MessageButtons.Ignore;
                case ViewResult.No:
                    return MessageButtons.No;
                case ViewResult.None:
                    return MessageButtons.None;
                case ViewResult.OK:
                    return MessageButtons.OK;
                case ViewResult.Retry:
                    return MessageButtons.Retry;
                case ViewResult.Yes:
                    return MessageButtons.Yes;
                // Any value outside the eight named members, such as an undefined integer cast to
                // ViewResult, throws ArgumentException naming the viewResult parameter.
                default:
                    throw new ArgumentException("Unknown ViewResult value " + viewResult + " in Optima.Common.Logic.Messages.ToMessageButtons method", "viewResult");
            }
        }
    }
}

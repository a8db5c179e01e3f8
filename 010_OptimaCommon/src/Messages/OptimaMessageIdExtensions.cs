/*
 * Converts between OptimaMessageId values and int error codes by shifting with fixed offsets in
 * unchecked arithmetic, and marks which ids are shown to the user.
 */
using System;

namespace Optima.Common.Messages
{
    public static class OptimaMessageIdExtensions
    {
        public static int ToErrorCode(this OptimaMessageId optimaMessageId)
        {
            return unchecked((int)((int)optimaMessageId - 2147155968L));
        }

        public static OptimaMessageId? ToOptimaMessageId(this int errorCode)
        {
            if (errorCode < 0)
            {
                // Only negative codes are shifted; the long result is truncated to int without
                // overflow checks, and a code still zero or negative gives null.
                errorCode = unchecked((int)(errorCode - 2147811328L));
            }

            if (errorCode > 0)
            {
                try
                {
                    return (OptimaMessageId)errorCode;
                }
                catch (InvalidCastException)
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        public static bool ShouldShowMessage(this OptimaMessageId optimaMessageId)
        {
            // RECORD_NOT_FOUND and RECORD_ZERO are the two ids not shown.
            return optimaMessageId != OptimaMessageId.RECORD_NOT_FOUND && optimaMessageId != OptimaMessageId.RECORD_ZERO;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Security;
using App.Strings;

namespace AutoLogonTokens
{
    /// <summary>
    /// Helpers that walk an exception chain.
    /// </summary>
    internal static class ExceptionMessages
    {
        #region Public Methods and Operators

        // Texts of the same hidden string table as StringDecoder.
        public static String SSO_AcquiredAuthTokenSingleUseIsIncorrect => throw StringDecoder.Hidden(nameof(SSO_AcquiredAuthTokenSingleUseIsIncorrect));
        public static String SSO_AcquiredSSOSessionIsIncorrect => throw StringDecoder.Hidden(nameof(SSO_AcquiredSSOSessionIsIncorrect));
        public static String SSO_AcquiredSSOSessionUserInfoIsIncorrect => throw StringDecoder.Hidden(nameof(SSO_AcquiredSSOSessionUserInfoIsIncorrect));

        /// <summary>
        /// Joins the messages of an exception and its inner exceptions.
        /// </summary>
        /// <param name="ex">
        /// The exception.
        /// </param>
        /// <returns>
        /// The joined messages.
        /// </returns>
        public static String FlattenMessages(Exception ex)
        {
            // Each message, outermost first, is followed by the same separator, including after
            // the last one.
            String text = String.Empty;

            foreach (Exception ex2 in ex.GetInnerExceptions())
            {
                text = text + ex2.Message + StringDecoder.GetString11();
            }

            return text;
        }

        /// <summary>
        /// Enumerates the exception and its inner exceptions.
        /// </summary>
        /// <param name="exception">
        /// The exception.
        /// </param>
        /// <returns>
        /// The exception followed by its inner exceptions.
        /// </returns>
        public static IEnumerable<Exception> GetInnerExceptions(this Exception exception)
        {
            // Thrown on the first enumeration, not at the call, because this is an iterator
            // method.
            if (exception == null)
            {
                throw new ArgumentNullException(StringDecoder.GetString97());
            }

            Exception item = exception;
            yield return item;
            // Stops at the first null InnerException, so the outer exception is always yielded
            // once.
            while ((item = item.InnerException) != null)
            {
                yield return item;
            }
        }

        #endregion
    }
}

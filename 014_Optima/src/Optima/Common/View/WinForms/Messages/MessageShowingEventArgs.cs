/*
 * Carries the optional numeric identifier and the text of a message about to be shown, passed
 * read-only to MessageShowing handlers such as the activity logger.
 */
using System;

namespace Optima.Common.View.WinForms.Messages
{
    #region MessageShowingEventArgs
    public class MessageShowingEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Nullable, so a message can be reported without an identifier.
        /// </summary>
        private readonly int? messageId;
        private readonly string messageText;

        #endregion

        #region Constructor

        public MessageShowingEventArgs(int? messageId, string messageText)
        {
            this.messageId = messageId;
            this.messageText = messageText;
        }

        #endregion

        #region Properties

        public int? MessageId
        {
            get { return messageId; }
        }

        public string MessageText
        {
            get { return messageText; }
        }

        #endregion
    }
    #endregion
}

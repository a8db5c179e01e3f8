/*
 * Carries a message id and its parameters to the GetMessageText handlers of
 * OptimaMessageException, which write the resolved text back into MessageText for the exception to
 * read.
 */
using System;

namespace Optima.Common.Exceptions
{
    public class MessageTextEventArgs : EventArgs
    {
        #region Fields

        private readonly OptimaMessageId optimaMessageId_;
        private readonly MessageParameter[] parameters_;
        private string messageText_;

        #endregion

        #region Constructor

        /// <summary>
        /// Internal, so only code in this assembly creates it; MessageText starts empty, and that
        /// is what the exception gets if no handler sets it.
        /// </summary>
        internal MessageTextEventArgs(OptimaMessageId optimaMessageId, params MessageParameter[] parameters)
        {
            this.messageText_ = string.Empty;
            this.optimaMessageId_ = optimaMessageId;
            this.parameters_ = parameters;
        }

        #endregion

        #region Properties

        public MessageParameter[] Parameters
        {
            get
            {
                return this.parameters_;
            }
        }

        public OptimaMessageId OptimaMessageId
        {
            get
            {
                return this.optimaMessageId_;
            }
        }

        public string MessageText
        {
            get
            {
                return this.messageText_;
            }

            set
            {
                this.messageText_ = value;
            }
        }

        #endregion
    }
}

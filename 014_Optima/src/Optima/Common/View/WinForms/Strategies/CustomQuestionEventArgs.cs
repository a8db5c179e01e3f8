/*
 * Carries a question raised by a form or user control, as text and a message id, together with an
 * Ask flag that handlers can read or change.
 */
using System;


namespace Optima.Common.View.WinForms.Strategies
{
    /// <summary>
    /// Allows re-throwing custom defined questions by forms and user controls.
    /// </summary>
    public class CustomQuestionEventArgs : EventArgs
    {
        private string question;
        private OptimaMessageId messageId;
        private bool ask;


        #region Properties
        public OptimaMessageId MessageId
        {
            get { return this.messageId; }
            set { this.messageId = value; }
        }

        public string Question
        {
            get { return this.question; }
            set { this.question = value; }
        }

        public bool Ask
        {
            get { return this.ask; }
            set { this.ask = value; }
        }
        #endregion


        /// <summary>
        /// Defaults are an empty question, OptimaMessageId.None and Ask set to true, so the
        /// question is asked unless a handler clears the flag.
        /// </summary>
        public CustomQuestionEventArgs() : base()
        {
            this.question = string.Empty;
            this.messageId = OptimaMessageId.None;
            this.ask = true;
        }
    }
}

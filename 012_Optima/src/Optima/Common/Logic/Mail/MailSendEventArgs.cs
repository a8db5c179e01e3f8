/*
 * Carries the result of a mail send: the message, whether sending succeeded and an error text, all
 * set once in the constructor because every setter is private.
 */
using System;
using System.Net.Mail;

namespace Optima.Common.Logic.Mail
{
    public class MailSendEventArgs : EventArgs
    {
        private MailMessage message;
        private bool succeeded;
        private string error;

        /// <summary>
        /// Values are stored as given with no checks, so a null message or error text stays null.
        /// </summary>
        public MailSendEventArgs(MailMessage mailMessage, bool sendSucceded, string errorMessage)
        {
            ErrorMessage = errorMessage;
            MailMessage = mailMessage;
            SendSucceded = sendSucceded;
        }

        public MailMessage MailMessage
        {
            get { return message; }
            private set { message = value; }
        }

        public bool SendSucceded
        {
            get { return succeeded; }
            private set { succeeded = value; }
        }

        public string ErrorMessage
        {
            get { return error; }
            private set { error = value; }
        }
    }
}

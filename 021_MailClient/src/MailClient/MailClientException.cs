/*
 * COM-visible exception used as a mail result object: the parameterless constructor sets Error to
 * 0, the message-and-inner-exception constructor sets it to 1, and the text, SMTP status,
 * refused-recipient and extra-data properties carry the details.
 */
using System;
using System.Runtime.InteropServices;

namespace MailClient {
    [Guid("44BAAC77-5E41-4023-B775-A1730B5BBADB")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMailClientException))]
    [ComVisible(true)]
    public class MailClientException : Exception, IMailClientException {
        public MailClientException() {
            this.Error = 0;
        }
        public MailClientException(string message, Exception innerException) : base(message, innerException) {
            this.Error = 1;
        }
        public int Error { get; set; }
        public string ErrorText { get; set; }
        public string StatusCode { get; set; }
        public string FailedRecipient { get; set; }
        public object OtherExceptionData { get; set; }
    }
}

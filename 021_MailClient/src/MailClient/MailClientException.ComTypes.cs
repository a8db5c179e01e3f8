using System;
using System.Runtime.InteropServices;

namespace MailClient
{
    /// <summary>
    /// Dual interface, so hosts may call members by DispId. The numbers and the Guid must stay
    /// fixed.
    /// </summary>
    [ComVisible(true), Guid("43DB7F09-5F36-4fe2-B94E-CA31164F9D14")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMailClientException
	{
		[DispId(1)]
		string					ErrorText{get; set;}

		[DispId(2)]
		string					StatusCode{get; set;}

		[DispId(3)]
		string					FailedRecipient{get; set;}

		[DispId(4)]
		int						Error{get; set;}

		[DispId(5)]
		object					OtherExceptionData{get; set;}
	}

    /// <summary>
    /// Values cross COM as plain integers, so existing numbers must not change. 0 means success.
    /// </summary>
    [ComVisible(true)]
    public enum MailClientExceptionType
    {
        /// <summary>
        /// No error.
        /// </summary>
        MailClientSuccess = 0,

        /// <summary>
        /// MailSender couldn't send message to all recipients.
        /// </summary>
        MailSenderFailedRecipient = 1,

        /// <summary>
        /// Server certifcate is not accepted or the certificate used is not accepted by the server or is not propper format.
        /// </summary>
        CertificateAuthenticationException = 2,

        /// <summary>
        /// MailReceiver failed.
        /// </summary>
        MailReceiverFailed = 3,

        /// <summary>
        /// A received message could not be parsed; it is handed on as a plain-text error message.
        /// </summary>
        MailParseExc = 4,
    }
}

/*
 * Converts a System.Net.Mail MailMessage into the MAPI parameter Message type. ToMapiMessage
 * copies body and subject and resolves the sender through GetSender. It then appends recipients in
 * To, CC, Bcc order, each tagged with its ConnectionTarget, and finally the attachments, while
 * ToMapiRecipient and ToMapiAttachment do the mapping for each item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace MailMapiConversion
{
    internal static class MapiMessageExtensions
    {
        internal static Optima.Common.Logic.Mail.MapiParameters.Message ToMapiMessage(this MailMessage m)
        {
            var message = new Optima.Common.Logic.Mail.MapiParameters.Message
            {
                Body = m.Body,
                Subject = m.Subject,
                Sender = GetSender(m)
            };
            message.Recipients.AddRange(m.To.Select(address => address.ToMapiRecipient(ConnectionTarget.To)));
            message.Recipients.AddRange(m.CC.Select(address => address.ToMapiRecipient(ConnectionTarget.Cc)));
            message.Recipients.AddRange(m.Bcc.Select(address => address.ToMapiRecipient(ConnectionTarget.Bcc)));
            message.Attatchments.AddRange(m.Attachments.Select(attachment => attachment.ToMapiAttachment()));

            return message;
        }

        /// <summary>
        /// From wins over Sender; when both are null an empty Recipient is returned instead of
        /// null.
        /// </summary>
        private static Optima.Common.Logic.Mail.MapiParameters.Recipient GetSender(MailMessage mail)
        {
            if (mail.From != null)
            {
                return mail.From.ToMapiRecipient(ConnectionTarget.Unknown);
            }
            else if (mail.Sender != null)
            {
                return mail.Sender.ToMapiRecipient(ConnectionTarget.Unknown);
            }

            return new Optima.Common.Logic.Mail.MapiParameters.Recipient();
        }

        /// <summary>
        /// Name falls back to the address when DisplayName is null or empty, so an address without
        /// a display name uses its address text as the name; Type stores the enum as its integer
        /// value.
        /// </summary>
        internal static Optima.Common.Logic.Mail.MapiParameters.Recipient ToMapiRecipient(this MailAddress mail, ConnectionTarget type)
        {
            return new Optima.Common.Logic.Mail.MapiParameters.Recipient
            {
                Address = mail.Address,
                Name = !string.IsNullOrEmpty(mail.DisplayName) ? mail.DisplayName : mail.Address,
                Type = (int)type
            };
        }

        /// <summary>
        /// Only file-backed attachments get a path: when ContentStream is a FileStream its Name is
        /// used, while any other stream, such as a MemoryStream, yields an empty path.
        /// </summary>
        internal static Optima.Common.Logic.Mail.MapiParameters.Attachment ToMapiAttachment(this Attachment attachment)
        {
            return new Optima.Common.Logic.Mail.MapiParameters.Attachment
            {
                Name = attachment.Name,
                Path = attachment.ContentStream is System.IO.FileStream stream ? stream.Name : string.Empty
            };
        }
    }
}

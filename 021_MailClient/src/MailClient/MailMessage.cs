/*
 * Defines the COM-visible message contract IMailMessage, the BodyType enum it uses, and
 * MailMessage, a property bag implementing it. Every member except BodyWithoutHTML is plain
 * storage. BodyWithoutHTML is computed from Body and ContentType on each read, so it reflects
 * later changes to either.
 */
using System;
using System.Runtime.InteropServices;

namespace MailClient
{
    /// <summary>
    /// Represents message BodyType.
    /// </summary>
    /// <example>
    /// <code>
    /// BodyType bt = BodyType.HTML;
    /// </code>
    /// </example>
    [ComVisible(true)]
    public enum BodyType
    {
        /// <summary>
        /// Form:HTML.
        /// </summary>
        HTML = 1,

        /// <summary>
        /// Form:Text.
        /// </summary>
        PLAIN = 2,

        /// <summary>
        /// Form:RTF(Rich Text Formated Body).
        /// </summary>
        RTF = 3,
    }

    /// <summary>
    /// Dispatch ids 1 to 24 form the COM contract that MailMessage implements; BodyWithoutHTML is
    /// its only read-only member.
    /// </summary>
    [ComVisible(true), Guid("CF428EA1-9C6B-4b8c-A09A-22E059055100")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMailMessage
    {
        [DispId(1)]
        string From { get; set; }
        [DispId(2)]
        string To { get; set; }
        [DispId(3)]
        string Cc { get; set; }
        [DispId(4)]
        string Bcc { get; set; }
        [DispId(5)]
        string Body { get; set; }
        [DispId(6)]
        string Topic { get; set; }
        [DispId(7)]
        DateTime Received { get; set; }
        [DispId(8)]
        DateTime Sent { get; set; }
        [DispId(9)]
        string DispositionNotification { get; set; }
        [DispId(10)]
        Priority MsgPriority { get; set; }
        [DispId(11)]
        IMailAttachment[] Attachments { get; set; }
        [DispId(12)]
        string ServerMsgID { get; set; }
        [DispId(13)]
        BodyType ContentType { get; set; }
        [DispId(14)]
        int Size { get; set; }
        [DispId(15)]
        string ReplyTo { get; set; }
        [DispId(16)]
        string FromEMail { get; set; }
        [DispId(17)]
        string BodyWithoutHTML { get; }
        [DispId(18)]
        int ID { get; set; }
        [DispId(19)]
        string UIDL { get; set; }
        [DispId(20)]
        int DigitalSignType { get; set; }
        [DispId(21)]
        string DigitalSignSignature { get; set; }
        [DispId(22)]
        string ImapIdentity { get; set; }
        [DispId(23)]
        int IsDraft { get; set; }
        [DispId(24)]
        int HeaderOnly { get; set; }
    }
}

namespace MailClient
{
    /// <summary>
    /// A received message as the receivers hand it to the host (built by MailReceiverBase from the parsed mail).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMailMessage))]
    public class MailMessage : IMailMessage
    {
        /// <summary>
        /// These auto-properties do no validation. A new instance has null strings,
        /// DateTime.MinValue dates, zero numbers, MsgPriority Normal, and a ContentType of 0, which
        /// matches no BodyType member.
        /// </summary>
        public string From { get; set; }
        public string To { get; set; }
        public string Cc { get; set; }
        public string Bcc { get; set; }
        public string Body { get; set; }
        public string Topic { get; set; }
        public DateTime Received { get; set; }
        public DateTime Sent { get; set; }
        public string DispositionNotification { get; set; }
        public Priority MsgPriority { get; set; }
        public IMailAttachment[] Attachments { get; set; }
        public string ServerMsgID { get; set; }
        public BodyType ContentType { get; set; }
        public int Size { get; set; }
        public string ReplyTo { get; set; }
        public string FromEMail { get; set; }
        public int ID { get; set; }
        public string UIDL { get; set; }
        public int DigitalSignType { get; set; }
        public string DigitalSignSignature { get; set; }
        public string ImapIdentity { get; set; }
        public int IsDraft { get; set; }
        public int HeaderOnly { get; set; }

        /// <summary>The body as plain text: an HTML body without its markup (line breaks kept, entities decoded).</summary>
        public string BodyWithoutHTML
        {
            get
            {
                // A null body, or any type other than HTML (PLAIN, RTF or an unset 0), is returned
                // exactly as stored and untrimmed.
                if (Body == null || ContentType != BodyType.HTML)
                    return Body;
                // Script and style elements are removed together with their content. The
                // backreference makes each match end at a closing tag of the same name, Singleline
                // lets the match span lines, and the lazy .*? stops at the first such close.
                // Without this step the tag pass below would leave the script text behind.
                string text = System.Text.RegularExpressions.Regex.Replace(Body, @"<(script|style)\b.*?</\1\s*>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                // Line-ending tags become CRLF before the other tags are stripped, so paragraphs,
                // divs and table rows stay on separate lines; for example, "<p>A&amp;B</p><br/>C"
                // becomes "<p>A&amp;B" CRLF CRLF "C".
                text = System.Text.RegularExpressions.Regex.Replace(text, @"<br\s*/?>|</p\s*>|</div\s*>|</tr\s*>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Every remaining tag is removed, so the example becomes "A&amp;B" CRLF CRLF "C".
                text = System.Text.RegularExpressions.Regex.Replace(text, @"<[^>]*>", "");
                // Entities are decoded only after the tags are gone, so text written as &lt;b&gt;
                // stays as a literal <b> instead of being stripped; the example ends as "A&B" CRLF
                // CRLF "C", and Trim removes whitespace at both ends.
                return System.Net.WebUtility.HtmlDecode(text).Trim();
            }
        }
    }
}

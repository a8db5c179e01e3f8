/*
 * Describes a mail message for XML serialization: subject, body, sender and the lists of
 * recipients and attachments. The constructor gives every member an empty value, so none starts
 * null.
 */
namespace Optima.Common.Logic.Mail.MapiParameters
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot("Message")]
    public class Message
    {
        public Message()
        {
            this.Subject = string.Empty;
            this.Body = string.Empty;
            this.Sender = new Recipient();
            this.recipients = new List<Recipient>();
            this.attatchments = new List<Attachment>();
        }

        public string Subject { get; set; }
        public string Body { get; set; }

        [XmlElement]
        public Recipient Sender { get; set; }

        /// <summary>
        /// The lists have no setter; XmlSerializer fills them by adding to the instances created in
        /// the constructor.
        /// </summary>
        [XmlArray]
        public List<Recipient> Recipients
        {
            get
            {
                return recipients;
            }
        }

        [XmlArray]
        public List<Attachment> Attatchments
        {
            get
            {
                return attatchments;
            }
        }

        private readonly List<Attachment> attatchments;
        private readonly List<Recipient> recipients;
    }
}

// Stands in for the LumiSoft.Net mail address types the mail classes use (mailbox, mailbox list, address list, the
// Received field); addresses are parsed and written by MimeKit.
using System;
using System.Collections;
using System.Collections.Generic;
using MimeKit;

namespace LumiSoft.Net.Mail
{
    /// <summary>A mailbox: display name and address.</summary>
    public class Mail_t_Mailbox
    {
        public Mail_t_Mailbox(string displayName, string address)
        {
            if (address == null)
                throw new ArgumentNullException("address");
            DisplayName = displayName;
            Address = address;
        }

        public string DisplayName { get; private set; }

        public string Address { get; private set; }

        /// <summary>Parses one mailbox ("Name &lt;address&gt;" or a bare address); throws ParseException otherwise.</summary>
        public static Mail_t_Mailbox Parse(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            MailboxAddress mailbox = MailboxAddress.Parse(value);
            return new Mail_t_Mailbox(string.IsNullOrEmpty(mailbox.Name) ? null : mailbox.Name, mailbox.Address);
        }

        internal MailboxAddress ToMimeKit()
        {
            return new MailboxAddress(DisplayName ?? "", Address);
        }

        /// <summary>"Name" &lt;address&gt;, or the address alone.</summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(DisplayName))
                return Address;
            try
            {
                return ToMimeKit().ToString();
            }
            catch (ParseException)
            {
                return "\"" + DisplayName.Replace("\"", "\\\"") + "\" <" + Address + ">";
            }
        }
    }

    public class Mail_t_MailboxList : IEnumerable<Mail_t_Mailbox>
    {
        private readonly List<Mail_t_Mailbox> m_pList = new List<Mail_t_Mailbox>();

        public int Count
        {
            get { return m_pList.Count; }
        }

        public Mail_t_Mailbox this[int index]
        {
            get { return m_pList[index]; }
        }

        public void Add(Mail_t_Mailbox value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            m_pList.Add(value);
        }

        public void Clear()
        {
            m_pList.Clear();
        }

        public string ToString(string separator)
        {
            return string.Join(separator, m_pList);
        }

        public override string ToString()
        {
            return ToString(",");
        }

        public IEnumerator<Mail_t_Mailbox> GetEnumerator()
        {
            return m_pList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>An address list (To, Cc, Reply-To); the mailboxes of a group are listed in it.</summary>
    public class Mail_t_AddressList : Mail_t_MailboxList
    {
        internal static Mail_t_AddressList FromMimeKit(InternetAddressList list)
        {
            Mail_t_AddressList result = new Mail_t_AddressList();
            foreach (MailboxAddress mailbox in list.Mailboxes)
                result.Add(new Mail_t_Mailbox(string.IsNullOrEmpty(mailbox.Name) ? null : mailbox.Name, mailbox.Address));
            return result;
        }
    }

    /// <summary>A Received field: its time is the date after the last ';'.</summary>
    public class Mail_h_Received
    {
        internal Mail_h_Received(DateTime time)
        {
            Time = time;
        }

        public DateTime Time { get; private set; }
    }
}

// Stands in for the LumiSoft.Net IMAP types MailReceiverImap and ImapMatchMailbox use: sequence sets, FETCH items
// and their responses, STATUS and LIST responses, message flags, SEARCH keys and the client exception.
using System;
using System.Collections.Generic;
using System.IO;

namespace LumiSoft.Net.IMAP
{
    /// <summary>A server status response (its code, NO/BAD, and text).</summary>
    public class IMAP_r_ServerStatus
    {
        /// <summary>
        /// Null code or text is stored as an empty string, so StatusCode, ResponseText and the
        /// exception message built from them never hold null.
        /// </summary>
        public IMAP_r_ServerStatus(string responseCode, string responseText)
        {
            ResponseCode = responseCode ?? "";
            ResponseText = responseText ?? "";
        }

        public string ResponseCode { get; private set; }
        public string ResponseText { get; private set; }
    }

    public class IMAP_ClientException : Exception
    {
        /// <summary>
        /// The response must not be null, because its members are read while the base message is
        /// built. The message is the code, a space and the text: code "NO" and text "Mailbox not
        /// found" give "NO Mailbox not found", and an empty code leaves a leading space.
        /// </summary>
        public IMAP_ClientException(IMAP_r_ServerStatus response) : base(response.ResponseCode + " " + response.ResponseText)
        {
            Response = response;
        }

        /// <summary>
        /// Wraps the pair in a server status first, so a null code or text becomes an empty string
        /// through that constructor.
        /// </summary>
        public IMAP_ClientException(string responseCode, string responseText) : this(new IMAP_r_ServerStatus(responseCode, responseText))
        {
        }

        public IMAP_r_ServerStatus Response { get; private set; }

        /// <summary>NO or BAD (empty for an error the client found).</summary>
        public string StatusCode
        {
            // Reads through to the wrapped status, so it is empty, never null, when the code was
            // missing.
            get { return Response.ResponseCode; }
        }

        public string ResponseText
        {
            get { return Response.ResponseText; }
        }
    }

    /// <summary>An untagged server response.</summary>
    public abstract class IMAP_r_u
    {
    }

    /// <summary>A STATUS response.</summary>
    public class IMAP_r_u_Status : IMAP_r_u
    {
        /// <summary>
        /// Values are stored as given, with no range checks on the count or the two numbers.
        /// </summary>
        public IMAP_r_u_Status(string folderName, int messagesCount, long uidNext, long folderUid)
        {
            FolderName = folderName;
            MessagesCount = messagesCount;
            UidNext = uidNext;
            FolderUid = folderUid;
        }

        public string FolderName { get; private set; }
        public int MessagesCount { get; private set; }
        public long UidNext { get; private set; }

        /// <summary>The folder's UIDVALIDITY.</summary>
        public long FolderUid { get; private set; }
    }

    /// <summary>A LIST response.</summary>
    public class IMAP_r_u_List : IMAP_r_u
    {
        /// <summary>
        /// The attribute array is kept by reference, not copied, so later changes the caller makes
        /// to it show through FolderAttributes.
        /// </summary>
        public IMAP_r_u_List(string folderName, char hierarchyDelimiter, string[] folderAttributes)
        {
            FolderName = folderName;
            HierarchyDelimiter = hierarchyDelimiter;
            FolderAttributes = folderAttributes;
        }

        public string FolderName { get; private set; }
        public char HierarchyDelimiter { get; private set; }

        /// <summary>Attributes as the server names them ("\Noselect", "\Sent" ...).</summary>
        public string[] FolderAttributes { get; private set; }
    }

    /// <summary>A FETCH response: the items asked for (null where not asked).</summary>
    public class IMAP_r_u_Fetch : IMAP_r_u
    {
        /// <summary>
        /// Only the sequence number is set here; the item properties have internal setters, are
        /// filled inside this assembly, and stay null for items that were not asked for.
        /// </summary>
        public IMAP_r_u_Fetch(int seqNo)
        {
            SeqNo = seqNo;
        }

        public int SeqNo { get; private set; }
        public IMAP_t_Fetch_r_i_Uid UID { get; internal set; }
        public IMAP_t_Fetch_r_i_Flags Flags { get; internal set; }
        public IMAP_t_Fetch_r_i_X_GM_MSGID X_GM_MSGID { get; internal set; }
        public IMAP_t_Fetch_r_i_Rfc822Header Rfc822Header { get; internal set; }
        public IMAP_t_Fetch_r_i_Body[] Body { get; internal set; }
    }

    public class IMAP_t_Fetch_r_i_Uid
    {
        public IMAP_t_Fetch_r_i_Uid(long uid)
        {
            UID = uid;
        }

        public long UID { get; private set; }
    }

    public class IMAP_t_Fetch_r_i_Flags
    {
        /// <summary>
        /// The flag set is kept by reference, so this item and any other holder share one instance.
        /// </summary>
        public IMAP_t_Fetch_r_i_Flags(IMAP_t_MsgFlags flags)
        {
            Flags = flags;
        }

        public IMAP_t_MsgFlags Flags { get; private set; }
    }

    public class IMAP_t_Fetch_r_i_X_GM_MSGID
    {
        public IMAP_t_Fetch_r_i_X_GM_MSGID(ulong msgID)
        {
            MsgID = msgID;
        }

        public ulong MsgID { get; private set; }
    }

    /// <summary>RFC822.HEADER: the raw header bytes.</summary>
    public class IMAP_t_Fetch_r_i_Rfc822Header
    {
        public IMAP_t_Fetch_r_i_Rfc822Header(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }

    /// <summary>BODY[section]: the raw bytes of the section (the whole message for BODY[]).</summary>
    public class IMAP_t_Fetch_r_i_Body
    {
        public IMAP_t_Fetch_r_i_Body(string section, Stream stream)
        {
            Section = section;
            Stream = stream;
        }

        public string Section { get; private set; }
        public Stream Stream { get; private set; }
    }

    /// <summary>Message flags.</summary>
    public class IMAP_t_MsgFlags
    {
        public const string Seen = "\\Seen";
        public const string Answered = "\\Answered";
        public const string Flagged = "\\Flagged";
        public const string Deleted = "\\Deleted";
        public const string Draft = "\\Draft";
        public const string Recent = "\\Recent";

        /// <summary>
        /// Keeps flags in the order given; duplicates are not removed, and Contains ignores case.
        /// </summary>
        private readonly List<string> m_pFlags = new List<string>();

        /// <summary>
        /// A call with no arguments or an explicit null array both give an empty set.
        /// </summary>
        public IMAP_t_MsgFlags(params string[] flags)
        {
            if (flags != null)
                m_pFlags.AddRange(flags);
        }

        /// <summary>Parses a space-separated flag list ("\Seen \Draft").</summary>
        public static IMAP_t_MsgFlags Parse(string value)
        {
            // Trim strips parentheses and spaces only at the two ends, so "(\Seen \Draft)" becomes
            // "\Seen \Draft" and splits into two flags; null or "()" gives an empty set. Only
            // spaces separate flags, not tabs.
            return new IMAP_t_MsgFlags((value ?? "").Trim('(', ')', ' ').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public bool Contains(string flag)
        {
            // Ordinal, case-insensitive match: "\seen" counts as Seen.
            return m_pFlags.Exists(f => string.Equals(f, flag, StringComparison.OrdinalIgnoreCase));
        }

        public string[] ToArray()
        {
            // Returns a new array, so callers cannot change the stored flags through it.
            return m_pFlags.ToArray();
        }

        public override string ToString()
        {
            // Space-joined with no parentheses, which Parse reads back into the same flags.
            return string.Join(" ", m_pFlags);
        }
    }

    /// <summary>A sequence set: "n", "n:m", "n:*", comma-separated.</summary>
    public class IMAP_t_SeqSet
    {
        private IMAP_t_SeqSet(List<KeyValuePair<long, long>> ranges, string text)
        {
            // The original text is kept alongside the ranges, so ToString returns the input as
            // written, not a rebuilt form of the ranges.
            Items = ranges.ToArray();
            m_Text = text;
        }

        private readonly string m_Text;

        /// <summary>The ranges (start, end); an end of long.MaxValue stands for "*".</summary>
        public KeyValuePair<long, long>[] Items { get; private set; }

        public static IMAP_t_SeqSet Parse(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // Each comma-separated item becomes one range. For "5:3,7,9:*" the ranges are (3,5),
            // (7,7) and (9, long.MaxValue): a single number is its own start and end, and Min/Max
            // put reversed bounds in order.
            List<KeyValuePair<long, long>> ranges = new List<KeyValuePair<long, long>>();
            foreach (string item in value.Split(','))
            {
                // Only the first two colon parts are read, so "1:2:3" gives the range (1,2); an
                // empty item, as from a trailing comma, fails in ParseBound.
                string[] bounds = item.Split(':');
                long start = ParseBound(bounds[0]);
                long end = bounds.Length > 1 ? ParseBound(bounds[1]) : start;
                // Because "*" maps to long.MaxValue, "*:4" is stored as (4, long.MaxValue).
                ranges.Add(new KeyValuePair<long, long>(Math.Min(start, end), Math.Max(start, end)));
            }
            return new IMAP_t_SeqSet(ranges, value);
        }

        private static long ParseBound(string value)
        {
            // Surrounding whitespace is allowed, so " 3 " reads as 3.
            value = value.Trim();
            if (value == "*")
                return long.MaxValue;
            long bound;
            // Non-numbers, zero and negative values throw, since IMAP sequence numbers and UIDs
            // start at 1.
            if (!long.TryParse(value, out bound) || bound < 1)
                throw new ArgumentException("Invalid IMAP sequence-set value '" + value + "'.");
            return bound;
        }

        public override string ToString()
        {
            return m_Text;
        }
    }

    /// <summary>A FETCH data item to ask for.</summary>
    public abstract class IMAP_t_Fetch_i
    {
    }

    /// <summary>
    /// These item classes have no members; the type alone tells which FETCH item is requested.
    /// </summary>
    public class IMAP_t_Fetch_i_Uid : IMAP_t_Fetch_i
    {
    }

    public class IMAP_t_Fetch_i_Flags : IMAP_t_Fetch_i
    {
    }

    public class IMAP_t_Fetch_i_X_GM_MSGID : IMAP_t_Fetch_i
    {
    }

    public class IMAP_t_Fetch_i_Rfc822Header : IMAP_t_Fetch_i
    {
    }

    /// <summary>BODY.PEEK[] (the whole message, leaving \Seen unset).</summary>
    public class IMAP_t_Fetch_i_BodyPeek : IMAP_t_Fetch_i
    {
    }

    /// <summary>A SEARCH key.</summary>
    public abstract class IMAP_Search_Key
    {
    }

    /// <summary>HEADER field value: the field contains the value.</summary>
    public class IMAP_Search_Key_Header : IMAP_Search_Key
    {
        /// <summary>
        /// Field name and value are stored as given, without checks for null or empty.
        /// </summary>
        public IMAP_Search_Key_Header(string fieldName, string value)
        {
            FieldName = fieldName;
            Value = value;
        }

        public string FieldName { get; private set; }
        public string Value { get; private set; }
    }

    /// <summary>TEXT value: the header or body contains the value.</summary>
    public class IMAP_Search_Key_Text : IMAP_Search_Key
    {
        public IMAP_Search_Key_Text(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    /// <summary>Keys that must all match.</summary>
    public class IMAP_Search_Key_Group : IMAP_Search_Key
    {
        /// <summary>
        /// The list itself never changes identity; keys are added to it in place, and an empty
        /// group holds no keys.
        /// </summary>
        private readonly List<IMAP_Search_Key> m_pKeys = new List<IMAP_Search_Key>();

        /// <summary>
        /// Returns the live list, not a copy, so callers build the group by adding to it directly.
        /// </summary>
        public List<IMAP_Search_Key> Keys
        {
            get { return m_pKeys; }
        }
    }
}

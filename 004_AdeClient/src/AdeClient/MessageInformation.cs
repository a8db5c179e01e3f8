/*
 * Holds the details of one message entry as a COM-visible object implementing IMessageInformation.
 * It is either filled property by property after the default constructor or built from a
 * UserSrv.MessageInfo. In that case the fields are copied over, the direction is converted by name
 * into the local Direction enum, and the delivery status is turned into a fixed display string
 * that can depend on that direction.
 */
#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;

namespace AdeClient
{
    /// <summary>
    /// Klasa przechowuje informacje o pojedyńczej pozycji w pliku.
    /// </summary>
    [Guid("CBE1EA7E-F26B-4434-B029-E60B1A914F78")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class MessageInformation : IMessageInformation
    {
        #region IMessageInformation Members

        /// <summary>
        /// Backing fields for the IMessageInformation properties. With the default constructor they
        /// keep their defaults: null strings, zero numbers, DateTime.MinValue, and the Direction
        /// value equal to zero.
        /// </summary>
        int _id;
        string _from;
        string _to;
        string _type;
        string _status;
        string _operator;
        long _size;
        DateTime _date;
        Direction _dir;

        /// <summary>
        /// Konstruktor domyślny.
        /// </summary>
        public MessageInformation()
        { }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public MessageInformation(UserSrv.MessageInfo info)
        {
            Id = (int)info.Id;
            From = info.From;
            To = info.To;
            Type = info.Type;
            Operator = info.Operator;
            Size = info.Size;
            Date = info.Date;
            // Direction is mapped by member name, so each name in the service's direction enum
            // must also exist in Direction, or Enum.Parse throws ArgumentException. This must run
            // before the status switch, which reads Dir.
            Dir = (Direction)Enum.Parse(typeof(Direction), info.Direction.ToString());

            switch (info.Status)
            {
                case UserSrv.MessageStatus.Delivered:
                    Status = "tak"; break;
                case UserSrv.MessageStatus.NotYetDelivered:
                    Status = "nie"; break;
                case UserSrv.MessageStatus.PartiallyDelivered:
                    // Partial delivery shows as "częściowo" only for outgoing messages. For any
                    // other direction the same service status shows as "błąd".
                    Status = (Dir == Direction.Outgoing) ? "częściowo" : "błąd"; break;
                case UserSrv.MessageStatus.Deleted:
                    Status = "skasowano"; break;
                case UserSrv.MessageStatus.Rejected:
                    Status = "odrzucono"; break;
                // Any status not listed above falls back to "---", so this constructor never
                // leaves Status null.
                default:
                    Status = "---";
                    break;
            }
        }

        /// <summary>
        /// <see cref="IMessageInformation">IMessageInformation Interface</see>.
        /// </summary>
        public int Id
        {
            // All properties are plain pass-throughs with no validation. A caller can overwrite
            // values set by the constructor, including a Status that then no longer matches Dir.
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// <see cref="IMessageInformation">IMessageInformation Interface</see>.
        /// </summary>
        public string From
        {
            get { return _from; }
            set { _from = value; }
        }


        /// <summary>
        /// <see cref="IMessageInformation">IMessageInformation Interface</see>.
        /// </summary>
        public string To
        {
            get { return _to; }
            set { _to = value; }
        }



        /// <summary>
        /// <see cref="IMessageInformation">IMessageInformation Interface</see>.
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }


        /// <summary>
        /// <see cref="IMessageInformation">IMessageInformation Interface</see>.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }



        /// <summary>
        /// <see cref="IMessageInformation">IMessageInformation Interface</see>.
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }


        /// <summary>
        /// <see cref="IMessageInformation">IMessageInformation Interface</see>.
        /// </summary>
        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }


        /// <summary>
        /// <see cref="IMessageInformation">IMessageInformation Interface</see>.
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }


        /// <summary>
        /// <see cref="IMessageInformation">IMessageInformation Interface</see>.
        /// </summary>
        public Direction Dir
        {
            get { return _dir; }
            set { _dir = value; }
        }

        #endregion
    }
}

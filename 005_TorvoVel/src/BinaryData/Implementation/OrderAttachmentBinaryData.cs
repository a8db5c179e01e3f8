/*
 * Links an order to a binary-data record and keeps the attachment type as a plain int that
 * HasAttachmentType reads as flags.
 */
using TorvoVel.Enums;
using System;

namespace TorvoVel.BinaryData.Implementation
{
    public class OrderAttachmentBinaryData : IOrderAttachmentBinaryData
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public int BinaryDataId { get; set; }
        public int AttachmentType { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? SyncShopDate { get; set; }

        public IBinaryData BinaryData { get; set; }

        public bool HasAttachmentType(AttachmentType type)
        {
            // A stored 3 contains both a type valued 1 and one valued 2; a zero-valued type always
            // yields true.
            return ((Enums.AttachmentType)AttachmentType).HasFlag(type);
        }
    }
}

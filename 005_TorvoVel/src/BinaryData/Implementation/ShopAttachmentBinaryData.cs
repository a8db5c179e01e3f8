/*
 * Extends BinaryData with shop-attachment ids and type values; the parameterless constructor marks
 * the record as BinaryDataTypes.Other, while the copy constructor copies only ids and type values.
 */
using TorvoVel.Enums;

namespace TorvoVel.BinaryData.Implementation
{
    public class ShopAttachmentBinaryData : BinaryData, IShopAttachmentBinaryData
    {
        public int? ShopAttachmentId { get; set; }
        public int OfferAttachmentBinaryDataId { get; set; }
        public int? AttachmentType { get; set; }
        public int? AttachmentTypes { get; set; }
        public string ShopAttachmentForeignId { get; set; }

        public ShopAttachmentBinaryData() : base()
        {
            BinaryDataType = BinaryDataTypes.Other;
        }

        /// <summary>
        /// Throws ArgumentNullException for null. Only Id and the four attachment id and type
        /// fields are copied; file data and ShopAttachmentForeignId keep their defaults, and
        /// BinaryDataType is not set to Other here, so it holds the enum's zero value.
        /// </summary>
        public ShopAttachmentBinaryData(IShopAttachmentBinaryData other)
        {
            if (other == null)
                throw new System.ArgumentNullException("other");

            Id = other.Id;
            ShopAttachmentId = other.ShopAttachmentId;
            OfferAttachmentBinaryDataId = other.OfferAttachmentBinaryDataId;
            AttachmentType = other.AttachmentType;
            AttachmentTypes = other.AttachmentTypes;
        }
    }
}

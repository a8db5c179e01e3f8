/*
 * Extends IBinaryData with two nullable int attachment type fields, a required int offer
 * attachment id and a nullable shop attachment id.
 */
using TorvoVel.Enums;

namespace TorvoVel.BinaryData
{
    public interface IShopAttachmentBinaryData : IBinaryData
    {
        int? AttachmentType { get; set; }
        int? AttachmentTypes { get; set; }
        int OfferAttachmentBinaryDataId { get; set; }
        int? ShopAttachmentId { get; set; }
    }
}

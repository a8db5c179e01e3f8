/*
 * Enum with no named members; only its default value 0 has meaning.
 */
namespace TorvoVel.Shipment
{
    public enum LabelImageFormatPelrotra
    {
    }
}

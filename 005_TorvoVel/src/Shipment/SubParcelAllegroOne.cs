/*
 * Holds one sub-parcel of this carrier's shipment: optional dimensions, weight, description, a
 * declared amount stored as a string, currency and type. It is linked to its courier data through
 * CourierDataAllegroOneId.
 */
namespace TorvoVel.Shipment;

public class SubParcelAllegroOne
{
    public int? Id { get; set; }
    public int? CourierDataAllegroOneId { get; set; }
    public int? Height { get; set; }
    public int? Width { get; set; }
    public int? Depth { get; set; }
    /// <summary>
    /// Weight exists both as float and as decimal. They are separate properties that are not kept
    /// in sync, so a reader must know which one was filled.
    /// </summary>
    public float? Weight { get; set; }
    public decimal? WeightDecimal { get; set; }
    public string Description { get; set; }
    public string Amount { get; set; }
    public string Currency { get; set; }
    public string Type { get; set; }
}

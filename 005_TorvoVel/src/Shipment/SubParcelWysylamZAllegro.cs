/*
 * Holds one sub-parcel of this carrier's shipment: optional height, width and length, weight and
 * type. It is linked to its courier data through CourierDataWysylamZAllegroId.
 */
namespace TorvoVel.Shipment;

public class SubParcelWysylamZAllegro
{
    public int? Id { get; set; }
    public int? CourierDataWysylamZAllegroId { get; set; }
    public int? Height { get; set; }
    public int? Width { get; set; }
    public int? Length { get; set; }
    /// <summary>
    /// The float and decimal weights are independent properties; setting one leaves the other
    /// unchanged.
    /// </summary>
    public float? Weight { get; set; }
    public decimal? WeightDecimal { get; set; }
    public string Type { get; set; }
}

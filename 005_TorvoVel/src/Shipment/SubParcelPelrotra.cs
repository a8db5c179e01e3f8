namespace TorvoVel.Shipment;

/// <summary>
/// Sub-parcel of an Pelrotra shipment; Weight is required while the dimensions are optional.
/// </summary>
public class SubParcelPelrotra
{
    public int? Id { get; set; }
    public int? CourierDataPelrotraId { get; set; }
    public string Type { get; set; }
    public decimal Weight { get; set; }
    public int? LengthD { get; set; }
    public int? HeightW { get; set; }
    public int? WidthS { get; set; }
    public string ContentDescription { get; set; }
    public string Reference { get; set; }
}

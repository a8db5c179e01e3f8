/*
 * One sub-parcel. Every field is nullable, including Id and the parent link, so it can exist
 * without either.
 */
namespace TorvoVel.Shipment.Implementation
{
    public class SubParcelFedex
    {
        public int? Id { get; set; }
        public int? CourierDataFedExId { get; set; }
        public string Type { get; set; }
        public bool? NonStandardShape { get; set; }
        public int? SizeX { get; set; }
        public int? SizeY { get; set; }
        public int? SizeZ { get; set; }
        public double? Weight { get; set; }
    }
}

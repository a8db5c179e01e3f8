/*
 * Holds one package's delivery data for this carrier. It stores a primary and an alternative
 * destination code, recipient contact details and the box size, and links to its package by
 * PackageId.
 */
namespace TorvoVel.Shipment;

public class CourierDataPaczkaWRuchu : ICourierDataPaczkaWRuchu
{
    public string DestinationCode { get; set; }
    public string AlternativeDestinationCode { get; set; }
    public string PhoneNumber { get; set; }
    public string Email { get; set; }
    public string Name { get; set; }
    public int Id { get; set; }
    public int PackageId { get; set; }
    public string BoxSize { get; set; }
}

/*
 * Shipment details for a storage document: city, contact first and last name, email and delivery
 * name.
 */
namespace TorvoVel.Document.DocumentStorage
{
    public interface IDocumentStorageShipment
    {
        string City { get; set; }
        string ContactFirstName { get; set; }
        string ContactLastName { get; set; }
        string Email { get; set; }
        string ErpDeliveryName { get; set; }
    }
}

/*
 * Receiver contact with email, phone, first name and last name.
 */
namespace TorvoVel.Shipment.Implementation
{
    public class Receiver : IReceiver
    {
        public string Email { get; set; }
        public string Phone { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}

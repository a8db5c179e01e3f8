namespace TorvoVel.Customer.Implementation
{
    /// <summary>
    /// Osoba odpowiedzialna za kontrachenta.
    /// </summary>
    public class TradeManager : ITradeManager
    {
        /// <summary>
        /// Short tag for the manager; the remaining fields are contact details, and any of them may
        /// be null.
        /// </summary>
        public string Acronym { get; set; }

        /// <summary>
        /// Id reprezentacji binarnej, jeżeli dotyczy.
        /// </summary>
        public int? BinaryDataId { get; set; }

        /// <summary>
        /// LinkedIn, Skype itp.
        /// </summary>
        public string Communicator { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        /// <summary>
        /// Id w systemie - na razie tylko w IMessage.
        /// </summary>
        public int? ForeignId { get; set; }

        /// <summary>
        /// Local id, set apart from ForeignId.
        /// </summary>
        public int? Id { get; set; }

        public string LastName { get; set; }


        public string MobilePhoneNumber { get; set; }

        public string  PhoneNumber { get; set; }
    }
}

/*
 * Customer record holding a main address, code, three name lines, VAT number, prefix and payer
 * flag, login, e-invoice flag and optional origin, type and status.
 */
using TorvoVel.Enums;

namespace TorvoVel.Customer
{
    public interface ICustomer
    {
        ICustomerAddress AddressMain { get; set; }
        string Code { get; set; }
        CustomerOrigins? CustomerOrigin { get; set; }
        CustomerTypes? CustomerType { get; set; }
        string Description { get; set; }
        bool? EInvoice { get; set; }
        int? Id { get; set; }
        string Login { get; set; }
        string Name1 { get; set; }
        string Name2 { get; set; }
        string Name3 { get; set; }
        /// <summary>
        /// Null is distinct from UnsetOrDefault, the zero value, so an unassigned status differs
        /// from an explicit default.
        /// </summary>
        CustomerStatuses? Status { get; set; }
        string VatNumber { get; set; }
        string VatNumberPrefix { get; set; }
        bool? VatPayer { get; set; }
    }
}

// Stands in for Dalnerix.Optima.Devices.Interfaces' payment operation (what the ERP asks a payment terminal to do).
namespace Dalnerix.Optima.Devices.Interfaces
{
    public enum PaymentKindEnum
    {
        Payment,
        Refund
    }

    public class PaymentOperation
    {
        public PaymentKindEnum PaymentKind { get; set; }
        /// <summary>Gross amount.</summary>
        public decimal Value { get; set; }
    }
}

/*
 * Result for AddReservationCommand; it keeps the counterparty and item names and passes them,
 * counterparty first, as the success message arguments.
 */
using AiAssistantParameters;

namespace ReservationModels
{
    internal class ReservationInput : FormattedCommandResult
    {
        private string _CustomerName;
        private string _ItemName;
        public string GetCustomerName() { return this._CustomerName; }
        public void SetCustomerName(string value) { this._CustomerName = value; }
        public string GetItemName() { return this._ItemName; }
        public void SetItemName(string value) { this._ItemName = value; }
        protected override object[] SuccessArguments () => new object[] { this.GetCustomerName() , this.GetItemName() };
    }
}

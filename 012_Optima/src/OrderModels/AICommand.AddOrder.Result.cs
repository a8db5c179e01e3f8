/*
 * Result for AddOrderCommand; it stores the requested item name and supplies it as the single
 * success message argument.
 */
using AiAssistantParameters;

namespace OrderModels
{
    internal class OrderInput : FormattedCommandResult
    {
        private string _TowarNazwa;
        public string GetItemName() { return this._TowarNazwa; }
        public void SetItemName(string value) { this._TowarNazwa = value; }
        protected override object[] SuccessArguments() => new object[] { this.GetItemName() };
    }
}

/*
 * Holds the document number and name that AddInvoiceCommand sets, and passes them, number first,
 * as the success message arguments.
 */
using AiAssistantParameters;

namespace InvoiceModels2
{
    internal class InvoiceResult : FormattedCommandResult
    {
        private string _Number;
        private string _Name;
        public string GetNumber() { return this._Number; }
        public void SetNumber(string value) { this._Number = value; }
        public string GetName() { return this._Name; }
        public void SetName(string value) { this._Name = value; }
        protected override object[] SuccessArguments() => new object[] { this.GetNumber(), this.GetName() };
    }
}

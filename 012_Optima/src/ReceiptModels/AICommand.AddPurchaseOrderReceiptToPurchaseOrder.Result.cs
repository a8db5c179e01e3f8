/*
 * Holds a purchase order number, which is the single success message argument of this command
 * result.
 */
using AiAssistantParameters;

namespace ReceiptModels
{
    internal class PurchaseOrderReceiptInput : FormattedCommandResult
    {
        private string _ZamowienieNumer;
        public string GetPurchaseOrderNumber() { return this._ZamowienieNumer; }
        public void SetPurchaseOrderNumber(string value) { this._ZamowienieNumer = value; }
        protected override object[] SuccessArguments () => new object[] { this.GetPurchaseOrderNumber() };
    }
}

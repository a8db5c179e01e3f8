/*
 * Holds a NIP string and supplies it as the only success message argument.
 */
using AiAssistantParameters;

namespace TaxIdModels
{
    internal class TaxIdInput : FormattedCommandResult
    {
        private string _NIP;
        public string NIP { get { return this._NIP; } set { this._NIP = value; } }
        protected override object[] SuccessArguments() => new object[] { this.NIP };
    }
}

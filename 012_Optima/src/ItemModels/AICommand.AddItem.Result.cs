/*
 * Result for AddItemCommand; it holds the created item's name as the only success message
 * argument.
 */
using AiAssistantParameters;

namespace ItemModels
{
    internal class ItemInput : FormattedCommandResult
    {
        private string _Nazwa;
        public string Nazwa { get { return this._Nazwa; } set { this._Nazwa = value; } }
        protected override object[] SuccessArguments () => new object[] { this.Nazwa };
    }
}

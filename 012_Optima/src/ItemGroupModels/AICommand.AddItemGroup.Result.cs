/*
 * Carries the code and name of a created group. SuccessArguments passes them, code first, as the
 * success message arguments of this FormattedCommandResult.
 */
using AiAssistantParameters;

namespace ItemGroupModels
{
    internal class ItemGroupResult : FormattedCommandResult
    {
        private string _Kod;
        private string _Nazwa;
        public string GetCode() { return this._Kod; }
        public void SetCode(string value) { this._Kod = value; }
        public string GetName() { return this._Nazwa; }
        public void SetName(string value) { this._Nazwa = value; }
        protected override object[] SuccessArguments() => new object[] { this.GetCode() , this.GetName() };
    }
}

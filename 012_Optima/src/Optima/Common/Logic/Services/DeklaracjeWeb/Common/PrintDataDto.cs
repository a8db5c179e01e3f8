/*
 * Builds the print payload from a DocumentInfo: the printer name is copied, and the filled
 * declaration text is parsed into a JSON token. The input model's JSON is copied when a model
 * exists.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    public class PrintDataDto : DataSerializer
    {
        public string PrinterName { get; set; }
        public object FilledForm { get; set; }
        public object DeclarationData { get; set; }

        public PrintDataDto(DocumentInfo _dokumentInfo)
        {
			PrinterName = _dokumentInfo.PrinterName;
            if (_dokumentInfo.FilledDeclaration != null)
            {
                // A null FilledDeclaration leaves FilledForm null; malformed text makes
                // JToken.Parse throw.
                FilledForm = Newtonsoft.Json.Linq.JToken.Parse(_dokumentInfo.FilledDeclaration);
            }
            if (_dokumentInfo.InputDataModel != null)
            {
                DeclarationData = _dokumentInfo.InputDataModel.JSON;
            }
        }
    }
}

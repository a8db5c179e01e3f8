/*
 * Builds the export payload from a DocumentInfo by copying the file path and the input model's
 * JSON. It parses the filled declaration text into a JSON token, so it serializes as nested JSON
 * rather than as a quoted string.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    public class ExportDataDto : DataSerializer
    {
        public string Filepath { get; set; }
        public object FilledForm { get; set; }
        public object DeclarationData { get; set; }

        public ExportDataDto(DocumentInfo _dokumentInfo)
        {
            Filepath = _dokumentInfo.FilePath;

            if (_dokumentInfo.FilledDeclaration != null) 
            {
                // JToken.Parse throws on malformed JSON, so bad filled-declaration text makes the
                // constructor fail.
                FilledForm = Newtonsoft.Json.Linq.JToken.Parse(_dokumentInfo.FilledDeclaration);                
            }
            if (_dokumentInfo.InputDataModel != null)
            {
                DeclarationData = _dokumentInfo.InputDataModel.JSON;
            }
        }
    }
}

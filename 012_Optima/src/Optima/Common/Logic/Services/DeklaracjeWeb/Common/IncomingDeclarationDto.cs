/*
 * Builds the payload that sends a declaration to the declaration service from a DocumentInfo. The
 * constructor first sets System from whichever ErpInfo flag is set. It then copies the document's
 * data, parsing the filled declaration text into a JSON token. It flags read-only, submit, print
 * and navigation settings. Construction fails when no known ERP flag is set.
 */
using Optima.ERP;

namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    public class IncomingDeclarationDto : DataSerializer
    {
        public object FilledDeclaration { get; set; }
        public object DeclarationData { get; set; }
        public int DeclarationId { get; set; }
        public bool ReadOnlyDeclaration { get; set; }
        public SystemType System { get; set; }
        public string PrinterName { get; set; }
        public bool InstantSubmit { get; set; }
        public bool DocumentChanged { get; set; }
        public NavigationButtons NavigationButtons { get; set; }

        public IncomingDeclarationDto(DocumentInfo _dokumentInfo)
        {
            // Flags are tested in this fixed order and the first true one wins.
            if (ErpInfo.IsOptima)
            {
                System = SystemType.OPTIMA;
            }
            else if (ErpInfo.IsAltum)
            {
                System = SystemType.ALTUM;
            }
            else if (ErpInfo.IsXL)
            {
                System = SystemType.XL;
            }
            else if (ErpInfo.IsEnterprise)
            {
                System = SystemType.Enterprise;
            }
            else
            {
                // The global:: prefix is required because the System property of this class hides
                // the System namespace inside it.
                throw new global::System.ArgumentOutOfRangeException();
            }

            // Always 1 here, whatever the document, so the id does not come from DocumentInfo.
            DeclarationId = 1;
            // Both the model and its JSON are checked, so a model with null JSON leaves
            // DeclarationData null.
            if ((_dokumentInfo.InputDataModel != null) && (_dokumentInfo.InputDataModel.JSON != null)) {
				DeclarationData = _dokumentInfo.InputDataModel.JSON;
			}
            if (_dokumentInfo.FilledDeclaration != null)
            {
                FilledDeclaration = Newtonsoft.Json.Linq.JToken.Parse(_dokumentInfo.FilledDeclaration);
            }
            ReadOnlyDeclaration = _dokumentInfo.ReadOnly;
            // InstantSubmit arrives as a number; any nonzero value becomes true.
            InstantSubmit = _dokumentInfo.InstantSubmit != 0;
            PrinterName = _dokumentInfo.PrinterName;
            DocumentChanged = _dokumentInfo.DocumentChanged;
            NavigationButtons = _dokumentInfo.NavigationButtons;
        }
    }
}

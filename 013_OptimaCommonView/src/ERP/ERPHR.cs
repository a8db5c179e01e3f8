using System.Resources;

namespace Optima.ERP
{
    /// <summary>
    /// The product's texts the database wizards read by name (ERPHR.resx); product names go through ErpResources.
    /// </summary>
    public class ERPHR
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("Optima.ERP.ERPHR", typeof(ERPHR).Assembly);

        public string GetString(string name)
        {
            return resourceManager.GetString(name);
        }

        public string FormatErpName(string text)
        {
            return ErpResources.FormatErpName(text);
        }
    }
}

/*
 * Lists offer templates and shows whether each is the logged-in operator's default.
 */
using Optima.Common.DataAccess.Properties;

namespace Optima.Common.DataAccess.Handel
{
    public class JDPSzablonyListaDataProvider : ListDataProviderBase
    {

        public JDPSzablonyListaDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "OfdSza_OfdSzaId";
            AddFields("OfdSza_Nazwa", "OfdSza_Systemowy");
            // OfdSD_OfdSDId is NULL when the LEFT join found no default row for this operator,
            // which selects the No resource text.
            AddExpression(string.Format("CASE WHEN OfdSD_OfdSDId IS NULL THEN '{0}' ELSE '{1}' END", Resources.YesNoString_No, Resources.YesNoString_Yes), "Domyslny");
        }

        protected override string From
        {
            get
            {
                // The operator id is read each time From is built.
                return @"CDN.OfertySzablony A LEFT JOIN CDN.OfertySzablonyDomyslne ON OfdSza_OfdSzaId = OfdSD_OfdSzaId AND OfdSD_OpeId=" +  Context.LoginData.OperatorId;
            }
        }
    }
}

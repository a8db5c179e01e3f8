
/*
 * Lists organisations from CDN.OrganizacjePP, aliased A, with their KRS number, name and town,
 * keyed by OrgPP_OrgPPID. No row filter is added here.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    public class OrganizacjePPDataProvider : ListDataProviderBase
    {
        public OrganizacjePPDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "OrgPP_OrgPPID";
            AddFields(new string[] {
                "OrgPP_NumerKRS",
                "OrgPP_Nazwa",
                "OrgPP_Miejscowosc"
            });
        }

        protected override string From
        {
            get { return "CDN.OrganizacjePP A"; }
        }
    }
}

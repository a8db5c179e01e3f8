// The debt-collection create-account wizard's screen and procedure numbers (014 ApfinoDebtcollectionCreateAccountWizardView
// casts them to ViewId/ProcedureId): no file gives their values, so they sit on the reserved range from -1001.
namespace Optima.Common.View
{
    public enum ViewsIds
    {
        ApfinoDebtCollectionCreateAccountWizardView = -1001,
    }

    public enum ApfinoCreateAccountProcedure
    {
        EditViewApfinoDebtCollectionCreateAccountWizardView = -1001,
    }
}

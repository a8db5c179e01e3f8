// iKsiegowosc24Helper (declared nowhere in the first commit; IWD/IWDUIHelper asks it): the iKsiegowosc24 section (office clients
// list, mailbox with the office's clients, its configuration page) belongs to an accounting-office installation, as the
// neighbouring 013 checks read it (IKsiegowosc24SyncEligibility, BetterflyHelper: AccountOfficeHelper.IsAccountingOffice).
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms
{
    public static class iKsiegowosc24Helper
    {
        public static bool SectionVisible(OptimaContext optimaContext)
        {
            return new AccountOfficeHelper(optimaContext).IsAccountingOffice;
        }
    }
}

/*
 * Checks the SQL WHERE text that VaNListaVat7DataProvider builds from UpdateVAT7Filter arguments.
 * The data context is an MsSqlDataContext over a mocked IOptimaAccess, and the tests read only the
 * Where string.
 */
using Moq;
using Optima.Common;
using Optima.Common.DataAccess.Ksiegowosc;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Xunit;

namespace OptimaCommonDataAccess.Tests
{
    public class VatDeclarationListTests
    {
        [Fact]
        public void Vat7Filter_PurchaseKindGroupsBecomeInLists()
        {
            var context = new MsSqlDataContext(new Mock<IOptimaAccess>().Object, new OpDbSecureConnectionInfo("Data Source=.;Initial Catalog=Konfig"));
            var list = new VaNListaVat7DataProvider(context, 1);

            // Purchases (type 1), all deductions (3), purchase kinds of group 8, every register.
            list.UpdateVAT7Filter(false, false, false, 2026, 11, 1, 3, 8, 666, 2, 10, 2, 2, 2, 2, 10, "", 0, 0, false, false);
            // Group 8 expands to the purchase kinds 1, 4, 2, 7 in that order. The pattern allows
            // an optional closing bracket after the column name and an optional space after each
            // comma, so quoting or spacing changes do not fail it.
            Assert.Matches(@"VaT_RodzajZakupu\]? IN \(1, ?4, ?2, ?7\)", list.Where);

            list.UpdateVAT7Filter(false, false, false, 2026, 11, 1, 3, 9, 666, 2, 10, 2, 2, 2, 2, 10, "", 0, 0, false, false);
            Assert.Matches(@"VaT_RodzajZakupu\]? IN \(3, ?5, ?6\)", list.Where);
        }

        [Fact]
        public void Vat7Filter_FirstItemCategoryMatchesTheItemCategory()
        {
            var context = new MsSqlDataContext(new Mock<IOptimaAccess>().Object, new OpDbSecureConnectionInfo("Data Source=.;Initial Catalog=Konfig"));
            var list = new VaNListaVat7DataProvider(context, 1);

            // Category 5, matched on the first item category only.
            list.UpdateVAT7Filter(false, false, false, 2026, 11, 1, 3, 10, 666, 2, 10, 2, 2, 2, 2, 10, "", 0, 5, true, false);
            Assert.Matches(@"VaT_KatID\]? = 5", list.Where);
            // With the first-item-category flag set, the filter names only the VaT_ column, and
            // any VaN_KatID in the text fails this.
            Assert.DoesNotMatch(@"VaN_KatID", list.Where);
        }
    }
}

using System.Linq;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The joined tables of a customized list (UserTableInfoCollection): each keeps its own index, from which its
    /// join alias (UsrA, UsrB, ...) is made.
    /// </summary>
    public class UserTableInfoCollectionTests
    {
        [Fact]
        public void RemovingATableAfterAReorderKeepsTheIndexesDistinct()
        {
            var tables = new UserTableInfoCollection();
            tables.Add(new UserTableInfo { Index = 1, Name = "CDN.Kontrahenci", JoinCondition = "UsrA.Knt_KntId = Knt_KntId" });
            tables.Add(new UserTableInfo { Index = 2, Name = "CDN.Towary", JoinCondition = "UsrB.Twr_TwrId = Twr_TwrId" });
            tables.Add(new UserTableInfo { Index = 3, Name = "CDN.Magazyny", JoinCondition = "UsrC.Mag_MagId = Mag_MagId" });

            tables[2].Index = 1;
            tables.RemoveAt(0);

            Assert.Equal(new[] { 1, 2 }, tables.Select(table => table.Index).OrderBy(index => index));
        }
    }
}

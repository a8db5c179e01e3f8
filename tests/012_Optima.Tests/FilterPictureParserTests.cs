/*
 * Turns picture strings into Mask objects with PictureParser. It also stores a filter in the
 * registry through RegistryFilterMapper and removes the key in finally.
 */
using Optima.Common.Logic.Filters.Parser;
using Xunit;

namespace Optima.Tests012
{
    public class FilterPictureParserTests
    {
        [Fact]
        public void NumericPictureGivesSignedNumberMask()
        {
            Mask mask = new PictureParser().Parse("@n-14.2");

            Assert.Equal(MaskType.Numeric, mask.MaskType);
            Assert.True(mask.AllowNegativeValues);
            Assert.Equal(14, mask.MaxLength);
            // Ten # positions, one 0, the point and two decimals make the 14 characters. The
            // section after the semicolon is the negative pattern that AllowNegativeValues
            // permits.
            Assert.Equal("##########0.00;-##########0.00", mask.Value);
        }

        [Fact]
        public void DatePictureWithSeparatorAndUnknownNumber()
        {
            Assert.Equal("dd-MM-yyyy", new PictureParser().Parse("@d6-").Value);
            // An unknown date picture number throws ArgumentException instead of returning a mask.
            Assert.Throws<System.ArgumentException>(() => new PictureParser().Parse("@d99"));
        }

        [Fact]
        public void FirstFilterOfAListIsStoredInTheRegistry()
        {
            string listName = "Test" + System.Guid.NewGuid().ToString("N");
            // The key is built from the application root, the Wspólne\Filtry branch,
            // ProcedureId.None and the list name, the same two values the mapper is constructed
            // with.
            string subKey = Optima.ERP.ErpResources.ApplicationRegistryPathRoot + @"\Wspólne\Filtry\" + Optima.Common.ProcedureId.None + @"\" + listName;
            try
            {
                var filter = new Optima.Common.Logic.Filters.Filter { Name = "Mój filtr", SymbolicExpression = "[Kod] = 'A'", SQLExpression = "Kod = 'A'" };
                new Optima.Common.Logic.Filters.Repository.RegistryFilterMapper(Optima.Common.ProcedureId.None, listName).Insert(filter);

                // Insert sets Lp to 1 for the first filter of a new list, and the name is stored
                // under Filtr1_Nazwa, so the value names follow Lp.
                Assert.Equal(1, filter.Lp);
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey))
                    Assert.Equal("Mój filtr", key.GetValue("Filtr1_Nazwa"));
            }
            finally
            {
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(subKey, false);
            }
        }
    }
}

using Optima.Common.View;
using Optima.Common.View.WinForms.Lookups;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// A lookup type fills the in-place lookup's properties from the lookup registry.
    /// </summary>
    public class LookupRegistryTests
    {
        [Fact]
        public void CentrumLookupTypeFillsEachPropertyInItsPlace()
        {
            using (var lookup = new OpLookupInPlace())
            {
                lookup.DefaultLookupType = LookupType.Centrum;

                Assert.Equal("CNT_AdresWezla", lookup.DisplayField3);
                Assert.Equal(ViewId.Centrum, lookup.ListViewId);
                Assert.Equal("Nieaktywny", lookup.InactiveProperty);
            }
        }
    }
}

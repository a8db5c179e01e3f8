using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The resources list checks one item by its text; with no name given the first item is checked.
    /// </summary>
    public class OpResourcesCheckedListBoxControlTests
    {
        [Fact]
        public void NoNameChecksTheFirstItem()
        {
            using (var list = new OpResourcesCheckedListBoxControl())
            {
                list.Items.Add("Sala A");
                list.Items.Add("Sala B");

                list.CheckOnlyOneItem(null);

                Assert.True(list.GetItemChecked(0));
                Assert.False(list.GetItemChecked(1));
                Assert.False(list.IsInAutoCheckMode);
            }
        }
    }
}

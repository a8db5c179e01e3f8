using Moq;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Lookups;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The in-place lookup of a list column checks the column's cells through the column's list.
    /// </summary>
    public class OpLookupInPlaceTests
    {
        private class Item
        {
            public int Nieaktywny { get; set; }
        }

        [Fact]
        public void AfterLoadAnInactiveItemInItsColumnIsRejected()
        {
            var list = new Mock<IEditableDataViewer>();
            var column = new Mock<IListColumn>();
            column.SetupGet(c => c.DataViewer).Returns(list.Object);
            using (var lookup = new OpLookupInPlace())
            {
                lookup.InactiveValuesSupportEnabled = true;
                lookup.InactiveProperty = "Nieaktywny";
                lookup.InactiveValueErrorText = "Element jest nieaktywny";
                lookup.Column = column.Object;
                // As the contained view's Load runs it, once the view is initialized.
                lookup.OnLoad();

                var cell = new ValidateListColumnValueEventArgs(null, column.Object, new Item { Nieaktywny = 1 }, null);
                list.Raise(l => l.ValidateColumnValue += null, cell);

                Assert.False(cell.Valid);
                Assert.Equal("Element jest nieaktywny", cell.ErrorText);
            }
        }
    }
}

using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The currency editor takes its format, length and range from its designer settings.
    /// </summary>
    public class OpCurrencyEditTests
    {
        [Fact]
        public void EditorUsesTheDesignerFormatLengthAndRange()
        {
            using (var edit = new OpCurrencyEdit())
            {
                Assert.Equal("n2", edit.Properties.EditFormat.FormatString);
                Assert.Equal(14, edit.Properties.MaxLength);
                Assert.Equal(999999999999.99m, edit.Properties.MaxValue);
                Assert.Equal(-999999999999.99m, edit.Properties.MinValue);
            }
        }
    }
}

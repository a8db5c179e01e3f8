using Optima.Common.View.WinForms;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// A configuration panel without a presenter saves itself.
    /// </summary>
    public class OpConfigEditControlTests
    {
        [Fact]
        public void SaveWithoutClosingReportsTheViewStaysOpen()
        {
            // Shift+Save asks to save and keep the panel open (requestClose false).
            using (var panel = new OpConfigEditControl())
            {
                bool? viewClosed = null;
                panel.Saved += (sender, e) => viewClosed = e.ViewClosed;

                Assert.True(panel.PerformSave(false));

                Assert.False(viewClosed);
            }
        }
    }
}

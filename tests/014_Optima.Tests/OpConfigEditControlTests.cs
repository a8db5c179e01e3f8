using Optima.Common;
using Optima.Common.View.WinForms;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// A configuration panel without a presenter saves itself.
    /// </summary>
    public class OpConfigEditControlTests
    {
        // A real panel names its procedure; the constructor logs it when info logging is on.
        [Procedure(ProcedureId.MsgPrinted)]
        private class Panel : OpConfigEditControl { }

        [Fact]
        public void SaveWithoutClosingReportsTheViewStaysOpen()
        {
            // Shift+Save asks to save and keep the panel open (requestClose false).
            using (var panel = new Panel())
            {
                bool? viewClosed = null;
                panel.Saved += (sender, e) => viewClosed = e.ViewClosed;

                Assert.True(panel.PerformSave(false));

                Assert.False(viewClosed);
            }
        }
    }
}

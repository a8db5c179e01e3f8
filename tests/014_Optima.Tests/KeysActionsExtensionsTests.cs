using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The key helpers tell which action a keystroke stands for.
    /// </summary>
    public class KeysActionsExtensionsTests
    {
        [Fact]
        public void DigitKeyIsNoNavigationButAnArrowWithShiftIs()
        {
            Assert.False(Keys.D5.IsNavigation());
            Assert.True((Keys.Shift | Keys.Left).IsNavigation());
        }
    }
}

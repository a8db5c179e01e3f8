/*
 * Checks that ReadOnlyChanged handlers read the ReadOnly value that has just been set, once on and
 * once off.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The image drop-down announces a read-only change once the new mode is in place.
    /// </summary>
    public class OpImageDropDownTests
    {
        [Fact]
        public void ReadOnlyChangedHandlersReadTheNewMode()
        {
            using (var form = new Form())
            {
                // The drop-down is not in its own using; it is disposed with the form that
                // contains it.
                var dropDown = new OpImageDropDown();
                form.Controls.Add(dropDown);
                form.Show();
                var seen = new List<bool>();
                // The handler reads ReadOnly from the sender, so it records the old value if the
                // event is raised before the new mode is stored.
                dropDown.ReadOnlyChanged += (sender, e) => seen.Add(((OpImageDropDown)sender).ReadOnly);
                dropDown.ReadOnly = true;
                dropDown.ReadOnly = false;
                Assert.Equal(new[] { true, false }, seen);
            }
        }
    }
}

using System;
using DevExpress.XtraBars;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Components;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// Menu clicks that tell their subscribers what was asked for.
    /// </summary>
    public class MenuClickEventArgsTests
    {
        [Fact]
        public void PopupMenuItemWithAParameterPassesItToTheRequest()
        {
            using (var menu = new OpPopupMenu { ParameterActionEnabled = true })
            {
                var item = new BarButtonItem();
                menu.SetParameter(item, "faktury");
                object requested = null;
                menu.ParameterActionRequested += (sender, e) => requested = (e as ValueEventArgs<object>)?.Value;

                item.PerformClick();

                Assert.Equal("faktury", requested);
            }
        }
    }
}

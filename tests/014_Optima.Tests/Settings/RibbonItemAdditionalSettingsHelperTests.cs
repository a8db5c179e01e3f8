/*
 * Builds a ribbon whose one page holds one group holding one button, then drives
 * RibbonItemAdditionalSettingsHelper with successive lists of read-only names. The button stays
 * disabled while either its group or its page is listed, and it is enabled again only when neither
 * is.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Settings.Common;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The administrator's read-only settings disable a ribbon page's or group's items and give them back when lifted.
    /// </summary>
    public class RibbonItemAdditionalSettingsHelperTests
    {
        [Fact]
        public void AGroupLiftedFromTheSettingsStaysDisabledWhileItsPageIsStillReadOnly()
        {
            using (var form = new Form())
            using (var ribbon = new OpRibbon())
            {
                var button = new BarButtonItem { Name = "uxButton" };
                ribbon.Items.Add(button);
                var group = new RibbonPageGroup { Name = "uxGroup" };
                group.ItemLinks.Add(button);
                var page = new RibbonPage { Name = "uxPage" };
                page.Groups.Add(group);
                ribbon.Pages.Add(page);
                // The lists below name the page and group by their Name values, so these must
                // match.
                var helper = new RibbonItemAdditionalSettingsHelper(ribbon, form);

                helper.ApplyRibbonItemAvailabilitySettings(new List<string> { "uxPage", "uxGroup" });
                Assert.False(button.Enabled);

                // Only the group is lifted. The page is still listed and covers the button, so the
                // button stays disabled.
                helper.ApplyRibbonItemAvailabilitySettings(new List<string> { "uxPage" });
                Assert.False(button.Enabled);

                // An empty list lifts everything, and the button is enabled again.
                helper.ApplyRibbonItemAvailabilitySettings(new List<string>());
                Assert.True(button.Enabled);
            }
        }
    }
}

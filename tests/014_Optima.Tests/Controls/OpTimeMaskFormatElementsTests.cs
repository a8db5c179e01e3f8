using System;
using System.Globalization;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Infrastructure.Masks;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The duration edit with days shows the whole days of the span, as its editor and its typing count them.
    /// </summary>
    public class OpTimeMaskFormatElementsTests
    {
        [Fact]
        public void ADurationShowsItsElapsedDays()
        {
            var item = new OpTimeSpanEditRepositoryItem { AllowDayInput = true };
            var manager = new OpTimeSpanMaskManager(item.EditMask, true, CultureInfo.GetCultureInfo("pl-PL"), true, false, item);
            manager.SetInitialEditValue(new TimeSpan(1, 2, 30, 0));
            Assert.Equal("1.02:30", manager.DisplayText);
        }
    }
}

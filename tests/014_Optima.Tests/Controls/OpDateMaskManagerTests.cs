using System;
using System.Globalization;
using Optima.Common.View.WinForms.Controls.Infrastructure.Masks;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The date edit's mask: a spin moves the whole date by one day, the edit's range correction (processSpin) keeps the
    /// spun date inside the range, and one undo goes back to the date before a run of spins.
    /// </summary>
    public class OpDateMaskManagerTests
    {
        private static readonly DateTime Max = new DateTime(2026, 3, 31);

        private static OpDateMaskManager DateOf(DateTime value)
        {
            var manager = new OpDateMaskManager("yyyy-MM-dd", false, CultureInfo.GetCultureInfo("pl-PL"), true, false,
                d => d > Max ? Max : d);
            manager.SetInitialEditValue(value);
            return manager;
        }

        [Fact]
        public void SpinMovesByADayAndUndoReturnsToTheDateBeforeTheRun()
        {
            var manager = DateOf(new DateTime(2026, 2, 27));
            Assert.True(manager.SpinUp());
            Assert.True(manager.SpinUp());
            Assert.Equal(new DateTime(2026, 3, 1), manager.GetCurrentEditValue());
            Assert.True(manager.Undo());
            Assert.Equal(new DateTime(2026, 2, 27), manager.GetCurrentEditValue());
        }

        [Fact]
        public void SpinPastTheRangeEndStaysOnIt()
        {
            var manager = DateOf(Max);
            Assert.True(manager.SpinUp());
            Assert.Equal(Max, manager.GetCurrentEditValue());
            Assert.True(manager.SpinDown());
            Assert.Equal(Max.AddDays(-1), manager.GetCurrentEditValue());
        }
    }
}

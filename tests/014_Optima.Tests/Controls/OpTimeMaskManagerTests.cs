using System;
using System.Globalization;
using Optima.Common.View.WinForms.Controls.Infrastructure.Masks;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The time edit's mask: spinning the minutes past the hour carries into the hour, and with quarter spinning the
    /// minutes move to the next or previous full quarter.
    /// </summary>
    public class OpTimeMaskManagerTests
    {
        private static OpTimeMaskManager MinutesOf(DateTime value, bool spinRoundQuaters)
        {
            var manager = new OpTimeMaskManager("HH:mm", false, CultureInfo.GetCultureInfo("pl-PL"), false, false, spinRoundQuaters);
            manager.SetInitialEditValue(value);
            Assert.True(manager.CursorRight());
            return manager;
        }

        [Fact]
        public void MinutesCarryIntoTheHourAndSpinByQuartersWhenAsked()
        {
            var plain = MinutesOf(new DateTime(2026, 1, 5, 10, 59, 0), false);
            Assert.True(plain.SpinUp());
            Assert.Equal("11:00", plain.DisplayText);
            Assert.True(plain.SpinDown());
            Assert.Equal("10:59", plain.DisplayText);

            var quarters = MinutesOf(new DateTime(2026, 1, 5, 10, 50, 0), true);
            Assert.True(quarters.SpinUp());
            Assert.Equal("11:00", quarters.DisplayText);
            Assert.True(quarters.SpinDown());
            Assert.Equal("10:45", quarters.DisplayText);
        }
    }
}

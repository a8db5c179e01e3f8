using System;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The date filter restores a stored value (DateFilterEditValue) into its day, month and year spins.
    /// </summary>
    public class OpDateFilterTests
    {
        [Fact]
        public void RestoredDayIsCheckedAgainstTheRestoredMonth()
        {
            using (var filter = new OpDateFilter())
            {
                filter.EditValue = new DateFilterEditValue(2024, 4, 1, new DateTime(2024, 4, 1), new DateTime(2024, 4, 30), DateFilterType.Day);

                // The 31st of January, restored while the spins still show April (30 days).
                filter.EditValue = new DateFilterEditValue(2024, 1, 31, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), DateFilterType.Day);

                var value = (DateFilterEditValue)filter.EditValue;
                Assert.Equal(new DateTime(2024, 1, 31), new DateTime(value.Year, value.Month, value.Day));
            }
        }
    }
}

using System;
using Optima.Common.Enums;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The date/time spin keeps its value at the precision of its interval kind (a month spin holds the 1st of a month).
    /// </summary>
    public class OpDateTimeSpinTests
    {
        [Fact]
        public void ValueIsCutToTheIntervalKindAndNarrowingTheKindCutsTheShownValue()
        {
            using (var spin = new OpDateTimeSpin())
            {
                spin.Value = new DateTime(2024, 5, 17, 14, 25, 9);
                Assert.Equal(new DateTime(2024, 5, 1), spin.Value);

                spin.Properties.IntervalKind = DateTimeInterval.Minute;
                spin.Value = new DateTime(2024, 5, 17, 14, 25, 9);
                Assert.Equal(new DateTime(2024, 5, 17, 14, 25, 0), spin.Value);

                spin.Properties.IntervalKind = DateTimeInterval.Year;
                Assert.Equal(new DateTime(2024, 1, 1), spin.Value);
            }
        }
    }
}

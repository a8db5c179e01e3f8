using System.Windows.Forms;
using Priteno.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The decimal range edit closes a reversed range onto one value; a range in order, or with an end at 0 counted
    /// as open, is left as it is.
    /// </summary>
    public class OpRangeEditTests
    {
        [Fact]
        public void AReversedRangeIsClosedButAnOpenEndIsLeft()
        {
            using (var range = new OpRangeEdit())
            {
                range.LowerBound = 5;
                range.HigherBound = 10;
                Assert.Equal(5m, range.LowerBound);

                range.LowerBound = 20;
                Assert.Equal(range.LowerBound, range.HigherBound);
                Assert.Contains(range.LowerBound, new[] { 10m, 20m });

                range.Treat0AsPositiveInfinity = true;
                range.HigherBound = 0;
                Assert.Equal(0m, range.HigherBound);
                Assert.NotEqual(0m, range.LowerBound);
            }
        }

        [Fact]
        public void ALowerBoundTypedAboveTheUpperIsClosedWhenTheEditorIsLeft()
        {
            using (var form = new Form())
            using (var range = new OpRangeEdit())
            {
                form.Controls.Add(range);
                range.HigherBound = 10;

                // While the user types, the correction waits for the editor's validation.
                range.FromSpin.IsModified = true;
                range.FromSpin.EditValue = 20m;
                form.ValidateChildren();

                Assert.Equal(10m, range.LowerBound);
                Assert.Equal(10m, range.HigherBound);
            }
        }
    }
}

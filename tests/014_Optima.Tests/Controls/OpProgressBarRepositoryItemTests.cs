/*
 * Attaches two progress sources to one OpProgressBarRepositoryItem. It then checks that the End of
 * the first, raised after the second was attached, does not stop the item from following the
 * second. Source is a settable IProgress: SetMax raises DefinitionChanged, Finish raises End, and
 * the other members do nothing.
 */
using System;
using Optima.Common.Logic.Log;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The progress bar's properties follow the source last attached, also before the bar has an editor.
    /// </summary>
    public class OpProgressBarRepositoryItemTests
    {
        private sealed class Source : IProgress
        {
            public int Min { get; set; }
            public int Max { get; set; } = 100;
            public int Step { get; set; } = 1;
            public int Position { get; set; }
            public bool AdvanceInTime { get; set; }
            public bool Visible { get; set; } = true;
            public bool DoEvents => false;
            public bool MoveProgress { get; set; }
            public void ToEnd() { }
            public void ToStart() { }
            public void Progress() { }
            public event EventHandler DefinitionChanged;
            public event EventHandler PositionChanged;
            public event EventHandler End;
            public void SetMax(int max) { Max = max; DefinitionChanged?.Invoke(this, EventArgs.Empty); }
            public void Finish() => End?.Invoke(this, EventArgs.Empty);
        }

        [Fact]
        public void TheEndOfAnEarlierSourceDoesNotDetachTheLaterOne()
        {
            var item = new OpProgressBarRepositoryItem();
            var first = new Source();
            var second = new Source();
            item.Attatch(first);
            // This second call makes second the source the item follows.
            item.Attatch(second);
            first.Finish();
            second.SetMax(50);
            // A Maximum of 50 shows the item still handles second's DefinitionChanged after first
            // has ended.
            Assert.Equal(50, item.Maximum);
        }
    }
}

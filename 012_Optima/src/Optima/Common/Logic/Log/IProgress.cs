/*
 * Progress bar model: a Min–Max range with Step and Position, calls that jump to either end or
 * advance, and events for definition, position and end.
 */
using System;

namespace Optima.Common.Logic.Log
{
    public interface IProgress
    {
        int Min { get; set; }
        int Max { get; set; }
        int Step { get; set; }
        int Position { get; set; }
        bool AdvanceInTime { get; set; }
        bool Visible { get; set; }
        bool DoEvents { get; }

        void ToEnd();
        void ToStart();
        void Progress();

        event EventHandler DefinitionChanged;
        event EventHandler PositionChanged;
        event EventHandler End;
        bool MoveProgress { get; set; }
    }
}

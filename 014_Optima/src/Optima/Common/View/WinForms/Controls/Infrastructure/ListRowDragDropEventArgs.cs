using System;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Przyjmuje indeks wiersza grid źródłowego i docelowego Drag'n'Drop
    /// </summary>
    public class ListRowDragDropEventArgs: System.EventArgs
    {
        /// <summary>
        /// Both indexes are stored as passed, with no range check, and cannot be changed
        /// afterwards.
        /// </summary>
        private readonly int dragSourceIndex;
        private readonly int dropTargetIndex;

        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public ListRowDragDropEventArgs(int dragSourceIndex, int dropTargetIndex)
        {
            this.dragSourceIndex = dragSourceIndex;
            this.dropTargetIndex = dropTargetIndex;
        }
        
        /// <summary>
        /// Indeks wiersza źródłowego
        /// </summary>
        public int DragSourceIndex => dragSourceIndex;

        /// <summary>
        /// Indeks wiersza docelowego
        /// </summary>
        public int DropTargetIndex => dropTargetIndex;
    }
}

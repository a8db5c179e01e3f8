using System;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Dane dotyczące zdarzenie <see cref="IMultiSelectionListControl.MultiSelectionChanged"/>.
    /// </summary>
    public class ListControlMultiSelectionChangedEventArgs : EventArgs
    {
        private ListControlMultiSelectionChangeType changeType;
        private int[] affectedRows;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="changeType">Rodzaj zmiany stanu zaznaczenia.</param>
        /// <exception cref="ArgumentException">Jeśli <paramref name="changeType"/> jest równy <see cref="ListControlMultiSelectionChangeType.Select"/> lub <see cref="ListControlMultiSelectionChangeType.Unselect"/>.</exception>
        public ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType changeType)
        {
            // Select and Unselect require the row list, so this form rejects them.
            affectedRows = null;
            if (changeType == ListControlMultiSelectionChangeType.Select ||
                changeType == ListControlMultiSelectionChangeType.Unselect)
            {
                throw new ArgumentException("Affected rows must be specified for Select/Unselect change type.", "changeType");
            }
            this.changeType = changeType;
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="changeType">Rodzaj zmiany stanu zaznaczenia.</param>
        /// <param name="affectedRows">Identyfikatory zmienionych wierszy.</param>
        /// <exception cref="ArgumentException">Jeśli <paramref name="changeType"/> nie jest równy <see cref="ListControlMultiSelectionChangeType.Select"/> lub <see cref="ListControlMultiSelectionChangeType.Unselect"/>.</exception>
        public ListControlMultiSelectionChangedEventArgs(ListControlMultiSelectionChangeType changeType, params int[] affectedRows)
        {
            // Only Select and Unselect may carry rows. The array is stored as given: it is not
            // copied, and null is not checked.
            this.affectedRows = null;
            if (changeType != ListControlMultiSelectionChangeType.Select &&
                changeType != ListControlMultiSelectionChangeType.Unselect)
            {
                throw new ArgumentException("Affected rows cannot be specified for change type other than Select/Unselect.");
            }
            this.changeType = changeType;
            this.affectedRows = affectedRows;
        }

        /// <summary>
        /// Wyczerpujący lub przyrostowy rodzaj zmiany stanu zaznaczenia.
        /// </summary>
        /// <value><see cref="ListControlMultiSelectionChangeType.Select"/> lub <see cref="ListControlMultiSelectionChangeType.Unselect"/> lub <see cref="ListControlMultiSelectionChangeType.Exhaustive"/>.</value>
        public ListControlMultiSelectionChangeType ChangeType
        {
            get { return changeType; }
        }

        /// <summary>
        /// Identyfikatory zmienionych wierszy.
        /// </summary>
        /// <value>
        /// Zmienone wiersze lub <b>null</b>, jeśli <see cref="ChangeType"/> jest równy <see cref="ListControlMultiSelectionChangeType.Exhaustive"/>.
        /// </value>
        public int[] AffectedRows
        {
            // The array held by these arguments is returned, so changes made through it are
            // visible to other handlers.
            get { return affectedRows; }
        }
    }
}

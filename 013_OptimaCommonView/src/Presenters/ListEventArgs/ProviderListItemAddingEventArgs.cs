/*
 * Arguments for adding a row to a data-provider list. The row is passed to the base as the list
 * item and kept as Row, and a CheckItemVisibility flag starts true and can be changed by handlers.
 */
using System.Data;

namespace Optima.Common.View.Presenters.ListEventArgs
{
		public class ProviderListItemAddingEventArgs : BasicListItemAddingEventArgs
		{
				#region Fields
				private readonly DataRow _row;
				private bool _checkItemVisibility;
				#endregion
				#region Constructors
				public ProviderListItemAddingEventArgs(IEditByKeyView editView, AddCause addCause, ListAddMode addMode, DataRow row, bool addingSerial)
					: base(editView, addCause, addMode, row, addingSerial)
				{
					// The default is true, so visibility is checked unless a handler clears it.
					_checkItemVisibility = true;
						_row = row;
				}
				#endregion
				#region Properties
				public DataRow Row { get { return _row; } }
        /// <summary>
        /// Hides the base EditView with a read-only cast to IEditByKeyView, which is the type the
        /// constructor accepts.
        /// </summary>
        public new IEditByKeyView EditView { get { return (IEditByKeyView)base.EditView; } }
				/// <summary>
				/// Sprawdzanie ListAccessRule.ItemVisible, czy obiekt jest wyświetlany na liście.
				/// </summary>
				public bool CheckItemVisibility 
				{
						get { return _checkItemVisibility; }
						set { _checkItemVisibility = value; }
				}
				#endregion
		}
}

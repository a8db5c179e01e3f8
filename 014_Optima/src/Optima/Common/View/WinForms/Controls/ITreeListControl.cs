using Optima.Common.View.Common;

namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Tree list selection can cover whole subtrees. Use TreeSelectionInfo to save and restore it
	/// across reloads.
	/// </summary>
	public interface ITreeListControl : IListControl
	{
		/// <summary>
		/// Gets the current key and all descendant keys.
		/// </summary>
		object[] GetCurrentAndDescendantKeys();

		/// <summary>
		/// Gets the extended selection information.
		/// </summary>
		TreeSelectionInfo GetExtendedSelectionInfo();

		/// <summary>
		/// Restores the selection.
		/// </summary>
		void RestoreSelection(TreeSelectionInfo selectionInfo);
	}
}

/*
 * Writes a single cell value, addressed by node id and column id.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
	public interface ITreeListData
	{
		void SetValue(int nodeId, object columnId, object value);
	}
}

/*
 * Single callback that handles one OpTreeListColumn at a time.
 */
using Optima.Common.View.WinForms.Controls;

namespace TreeListColumns;

internal interface ITreeListColumnHandler
{
	void HandleColumn(OpTreeListColumn pColumn);
}

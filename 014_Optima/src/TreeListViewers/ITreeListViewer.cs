/*
 * Extends IDataViewer with the top visible node, its index and the page size.
 */
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls;

namespace TreeListViewers;

internal interface ITreeListViewer : IDataViewer
{
	TreeListNode TopVisibleNode { get; }

	int TopVisibleNodeIndex { get; }

	int PageSize { get; }
}

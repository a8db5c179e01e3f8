/*
 * Defines the event data for choosing the mouse cursor over a grid cell. The hit-test result, the
 * cell's raw value and the cell's display text are read-only. Cursor and UseCustomCursor can be
 * written, so a handler can hand its choice back through the same object.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using AutoScroll;
using CheckboxGrid;
using RowSelection;
using DataViewerCore;
using GroupKeeping;
using GridViewContracts;
using PartialSummaryViews;

using IGroupKeepingSource = GroupKeeping.IGroupKeepingSource;
using IRowSelectionViewer = RowSelection.IRowSelectionViewer;
namespace Optima.Common.View.WinForms.Controls.GridViews {
	public abstract partial class OpGridViewBase : GridView, IServerModeListDataViewer, IListDataViewer, IDataViewer, IMasterViewer, IDetailViewer, IRowSelectionViewer, ISelectionDataViewer, IGroupKeepingSource, IPartialSummaryViewer, ISummaryHost, IMultiSelectionDataViewer, IEditableDataViewer, IListItemManipulationDataViewer, ISuspendUpdate, ICustomMenuItemsControl, ICheckboxGridView, IGridViewFacade, IExportableComponent, IChangeableDisplayMode, ICustomizableUnboundListViewer, IAutoScrollable {

		public partial class CustomCursorInGridCellEventArgs : EventArgs {
			/// <summary>
			/// GridHitInfo is the DevExpress hit-test result: the grid element, row and column
			/// under the pointer.
			/// </summary>
			public GridHitInfo HitInfo => hitInfo;

			public object CellValue => cellValue;
			public string CellDisplayText => cellDisplayText;
			/// <summary>
			/// Stored as given with no null check, so a handler may set it before or after
			/// UseCustomCursor.
			/// </summary>
			public Cursor Cursor { get => cursor; set => cursor = value; }
			/// <summary>
			/// A plain flag kept apart from Cursor; setting one does not change the other.
			/// </summary>
			public bool UseCustomCursor { get => useCustomCursor; set => useCustomCursor = value; }
		}
	}
}

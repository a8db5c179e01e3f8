/*
 * Facade over a DevExpress grid view that covers columns, filtering, layout persistence, data
 * controller lifetime, print and export hooks, selection, and mail serial sending menu state. Many
 * members come as pairs whose names imply a before-and-after order: Begin/EndRefreshData,
 * Suspend/ResumeDataRefresh, OnBefore/OnAfterPrint, OnBefore/OnAfterExport,
 * Destroy/RecreateDataController, and BeforeRestoreGridLayout/OnLayoutRestored. Several properties
 * are write-only and act as one-way settings pushed into the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using GridViewBehaviors;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.SettingItems;
using Grid.Models;

namespace GridViewContracts;

internal interface IGridViewFacade
{
	DevExpress.Data.Filtering.CriteriaOperator ActiveFilterCriteria { get; }

	bool AllowColumnCustomization { get; set; }

	bool AllowSortByFirstColumnWhenNoSorting { get; }

	GridColumnCollection Columns { get; }

	string GridLayout { get; set; }

	GridViewController Handler { get; }

	string IncrementalText { get; set; }

	bool IsInitialized { get; }

	bool IsLookupView { get; }

	bool LayoutStoreSortInfo { get; }

	bool ViewShowAutoFilterRow { get; set; }

	bool LayoutStoreShowAutoFilterRow { get; }

	/// <summary>
	/// This property is write-only, so callers can record a filter here but cannot read it back
	/// through this contract.
	/// </summary>
	ViewFilter LastValidFilter { set; }

	object SortData { get; }

	GridViewInfo ViewInfo { get; }

	bool ImmitateLevelDefault { set; }

	void ApplyColumnChoiceSetting(bool pIsvisible);

	DevExpress.Data.Filtering.CriteriaOperator CreateAutoFilterCriterion(GridColumn column, AutoFilterCondition condition, object val, string text);

	GridColumn CreateNewColumn();

	void DestroyDataController();

	GridColumn[] GetReallyVisibleColumns();

	/// <summary>
	/// Appends the row's text to the supplied StringBuilder instead of returning a string.
	/// </summary>
	void GetDataRowText(StringBuilder buffer, int rowHandle);

	object GetItem(int pIndex);

	/// <summary>
	/// GetRowHandle, GetDataSourceRowIndex and SetCurrentRow all take int positions, so check which
	/// index space each one expects before passing one method's result to another.
	/// </summary>
	int GetRowHandle(int pIndex);

	int GetDataSourceRowIndex(int rowIndex);

	bool SetCurrentRow(int rowIndex);

	Image GetRowCellCustomImage(int rowHandle, int visibleIndex);

	HorzAlignment GetRowCellDefaultAlignment(int rowHandle, GridColumn column, HorzAlignment defValue);

	RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column);

	void HideColumnCustomization();

	void RaiseFieldNamesChanged(bool pChanged, ICollection<string> pAddedFields, ICollection<string> pRemovedFields);

	void RecreateDataController();

	void Refresh(bool pReload);

	void RefreshAutoFilterRow();

	void RestoreActiveFilter();

	void OnBeforePrint();

	void OnAfterPrint();

	void OnBeforeExport();

	void OnAfterExport();

	void CheckColumnSorting();

	/// <summary>
	/// Accepts another IGridViewFacade as the source to synchronize from.
	/// </summary>
	void SynchronizeHandler(IGridViewFacade sourceHandler);

	/// <summary>
	/// Layout round-trips as a string through this method and SetLayoutSettings, alongside the
	/// GridLayout property.
	/// </summary>
	string GetLayoutSettings();

	void SetLayoutSettings(string layoutSettings);

	void TryRestoreLayout();

	event PopupMenuShowingEventHandler PopupMenuShowing;

	event EventHandler ColumnFilterChanged;

	ViewTypeVisibilityItem ViewType { get; }

	string GetDefaultGridLayout();

	ICollection<GridColumn> CustomizableColumns { get; }

	string Name { get; }

	void SetLazyColumnVisibilitySettings(List<SettingListColumnName> pLazyColumnNames, bool pVisible);

	bool IsLastVisibleColumn(GridColumn pColumn);

	/// <summary>
	/// This property is nullable, so it has three states: true, false and not set.
	/// </summary>
	bool? LastVisibleColumnAllowShowHide { get; }

	void BeginRefreshData();

	void EndRefreshData();

	/// <summary>
	/// Read-only companion to the BeginRefreshData and EndRefreshData pair.
	/// </summary>
	bool IsRefreshingData { get; }

	event EventHandler<ColumnStateEventArgs> BeforeSetMenuItemAvailability;

	void SuspendDataRefresh();

	void ResumeDataRefresh();

	/// <summary>
	/// Read-only companion to the SuspendDataRefresh and ResumeDataRefresh pair.
	/// </summary>
	bool NeedsRefreshOnResume { get; }

	void SaveSelection();

	void RestoreSelection();

	/// <summary>
	/// These two setters mirror the ones on IMailSerialSendingView, though the second one is named
	/// here without the Accessible suffix.
	/// </summary>
	bool MailSerialSendingAccessible { set; }

	bool MailSerialSendingRepresentative { set; }

	DevExpress.Data.BaseGridController DataController { get; }

	bool IsDataSourceChanging { get; set; }

	event EventHandler<MailSerialSendTypeEventArgs> MailSerialSendingClick;

	void BeforeRestoreGridLayout(string pGridLayout);

	void OnLayoutRestored();

	int DataRowCount { get; }

	void SetFocusedRowAfterDataSourceChanged();

	IDictionary<string, Type> GetFilterColumnTypes();

	void UpdateColumnFilterModeInServerMode(GridColumn pColumn);

	void UpdateNumericColumnAutoFilterCondition(GridColumn pColumn);

	void UpdateColumnsGroupCaptions();

	void RemoveColumnWhenReady(GridColumn pColumn);

	/// <summary>
	/// Being nullable lets an unset factor stay distinct from any number, including 1.0.
	/// </summary>
	float? ColumnWidthScalingFactor { get; set; }
}

/*
 * Puts grid selection, focus and row-item lookup behind one contract. Nearly every query takes the
 * DevExpress BaseView to act on, so one implementer can serve several views. Items, rows and keys
 * are passed as plain object, which leaves their concrete types to the implementer. Several
 * methods come as overload pairs whose longer form adds a flag for rows whose key is not found.
 */
using System;
using Events;

namespace GridSelection;

internal interface IGridSelectionBridge
{
	/// <summary>
	/// Subscription goes through an explicit method pair rather than a C# event, so callers
	/// unsubscribe through RemoveSelectionChangedHandler.
	/// </summary>
	void AddSelectionChangedHandler(EventHandler<PayloadEventArgs> pHandler);

	void RemoveSelectionChangedHandler(EventHandler<PayloadEventArgs> pHandler);

	/// <summary>
	/// This getter and the setter below stand in for a single read-write property.
	/// </summary>
	bool GetSelectionAllowed();

	void SetSelectionAllowed(bool pValue);

	object GetRowItem(object pRow, bool pReturnGridDataRowWhenNotFound, DevExpress.XtraGrid.Views.Base.BaseView pView);

	void SetRowItem(object pRow, DevExpress.XtraGrid.Views.Base.BaseView pView);

	object GetFocusedItem(DevExpress.XtraGrid.Views.Base.BaseView pView);

	bool HasFocusedItem(DevExpress.XtraGrid.Views.Base.BaseView pView);

	object GetPropertyValue(object pItem, object pPropertyNames);

	object ResolveItemValue(object pItem, object pTable);

	bool HasSelection(DevExpress.XtraGrid.Views.Base.BaseView pView);

	/// <summary>
	/// The shorter overload omits the not-found flag and leaves that choice to the implementation.
	/// </summary>
	object[] GetSelectedItems(object pItems, DevExpress.XtraGrid.Views.Base.BaseView pView);

	object[] GetSelectedItems(object pItems, DevExpress.XtraGrid.Views.Base.BaseView pView, bool pReturnGridRowsWhenKeyNotFound);

	object[] GetCheckedItems(object pRows, DevExpress.XtraGrid.Views.Base.BaseView pView);

	object[] GetCheckedItems(object pRows, DevExpress.XtraGrid.Views.Base.BaseView pView, bool pReturnGridDataRowWhenKeyNotFound);

	bool SetCurrentItemByKey(object pItems, object pKey, DevExpress.XtraGrid.Views.Base.BaseView pView);

	void SetCurrentItemByIndex(int pIndex, DevExpress.XtraGrid.Views.Base.BaseView pView);

	void SetCurrentItemHandle(int pRowHandle, DevExpress.XtraGrid.Views.Base.BaseView pView);

	/// <summary>
	/// pFuncSetValue takes an object and returns an int, and how it is applied is left to the
	/// implementer.
	/// </summary>
	void SortAndSelectItems(object pRow, DevExpress.XtraGrid.Views.Base.BaseView pView, object[] pKeys, bool pReturnGridDataRowWhenKeyNotFound, Func<object, int> pFuncSetValue);

	void ReloadItems();

	void RefreshData(object pItems, DevExpress.XtraGrid.Views.Base.BaseView pView, bool pSaveSelection, bool pSaveSelectionUseGridRows);

	/// <summary>
	/// The six-argument overload adds parent items and a flag for whether they are included.
	/// </summary>
	void RefreshData(object pItems, DevExpress.XtraGrid.Views.Base.BaseView pView, bool pSaveSelection, bool pSaveSelectionUseGridRows, object pParentItems, bool pParentItemsInclude);

	/// <summary>
	/// Save and restore form a pair that takes matching items, view and grid-rows flag arguments.
	/// </summary>
	void SaveSelection(object pItems, DevExpress.XtraGrid.Views.Base.BaseView pView, bool pSaveSelectionUseGridRows);

	void RestoreSelection(object pItems, DevExpress.XtraGrid.Views.Base.BaseView pView, bool pRestoreSelectionUseGridRows);

	void ApplyItemSelection(object pItems, DevExpress.XtraGrid.Views.Base.BaseView pView);

	void UpdateItemSelection(object pItems, DevExpress.XtraGrid.Views.Base.BaseView pView, bool pSaveSelection, bool pSaveSelectionUseGridRows);
}

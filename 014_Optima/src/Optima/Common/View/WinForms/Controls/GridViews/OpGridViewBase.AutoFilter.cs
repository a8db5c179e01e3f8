/*
 * Extends the DevExpress grid view with custom handling for the footer selection checkbox, unbound
 * column values, row appearance, context menus and the auto-filter row editors. Unbound cell
 * values follow one of three paths: a customizable user column handler, a format string filled
 * from properties of the list item, or the checkbox state held in selectedRowHandles and
 * invertedSelectionMode. RaisePopupMenuShowing assembles clear-filter, row, summary, grouping and
 * reset-layout items, then raises its own before-popup event ahead of the base event. Menu items
 * are created on first request and cached in fields, so each getter returns the same instance
 * afterwards. Several data controller overrides consult behaviorHandler, skipping work while a
 * layout is being restored and notifying it around controller recreation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.GridSupport;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.ViewResources;

using DataViewerFieldNamesChangedEventArgs = Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs;
namespace Optima.Common.View.WinForms.Controls.GridViews
{
	/// <summary>
	/// bazowy widok siatki
	/// </summary>
	public abstract partial class OpGridViewBase : DevExpress.XtraGrid.Views.Grid.GridView, IServerModeListDataViewer, IListDataViewer, IDataViewer, IMasterViewer, IDetailViewer, RowSelection.IRowSelectionViewer, ISelectionDataViewer, GroupKeeping.IGroupKeepingSource, PartialSummaryViews.IPartialSummaryViewer, DataViewerCore.ISummaryHost, IMultiSelectionDataViewer, IEditableDataViewer, IListItemManipulationDataViewer, ISuspendUpdate, ICustomMenuItemsControl, CheckboxGrid.ICheckboxGridView, GridViewContracts.IGridViewFacade, IExportableComponent, IChangeableDisplayMode, ICustomizableUnboundListViewer, AutoScroll.IAutoScrollable
	{
		/// <summary>
		/// true jeżeli wskazany punkt znajduje się w polu wyboru w stopce
		/// </summary>
		protected bool InFooterCheckBox(GridHitInfo hitInfo)
		{
			// Only footer cell hits are tested, and the box is placed at the left edge of the
			// whole footer bounds, one pixel in from its X.
			if (hitInfo.HitTest == GridHitTest.FooterCell)
			{
				// With SummariesForSelectedRows the square is half the footer height at y offset
				// 1, otherwise the footer height minus 2 at offset 2. Example: a footer at (0,100)
				// that is 40 high gives (1,101,20,20) in the first case and (1,102,38,38) in the
				// second.
				int yoffset = SummariesForSelectedRows ? 1 : 2;
				var cell = ViewInfo.FooterInfo.Bounds;
				var size = SummariesForSelectedRows ? cell.Height / 2 : cell.Height - 2;
				Rectangle rect = new Rectangle(cell.X + 1, cell.Y + yoffset, size, size);
				return rect.Contains(hitInfo.HitPoint);
			}

			return false;
		}

		/// <summary>
		/// repozytorium do checkbox w stopce 
		/// </summary>
		protected OpCheckBoxRepositoryItem GetFooterCheckBoxRepositoryItem()
		{
			// Created on first use and kept in checkBoxEditor, so every later call returns the
			// same repository item.
			if (checkBoxEditor == null)
			{
				checkBoxEditor = new OpCheckBoxRepositoryItem();
			}

			return checkBoxEditor;
		}

		/// <summary>
		/// custom unbound column data
		/// </summary>
		protected override void RaiseCustomUnboundColumnData(CustomColumnDataEventArgs e)
		{
			// User columns are read through the unbound list data handler only when reading data
			// for an existing row of a visible user column on a control that allows unbound
			// customization. The returned value then adjusts the column's unbound type. This
			// branch does not call the base method; the other branch does.
			if (e.IsGetData && e.Row != null && e.Column is IUserColumn { IsUserColumn: true, Visible: true } && GridControl is ICustomizableUnboundListControl { CanCustomizeUnbound: true })
			{
				e.Value = GetUnboundListDataHandler().GetCellValue(e.Column.FieldName, e.Row);
				UpdateUnboundColumnType(e.Column, e.Value);
			}
			else
			{
				/*pobierz formatowanie wyświetlania*/
				var formatString = e.Column.DisplayFormat.FormatString;

				/*tworzenie dynamicznie elementów zapisywanych w nieniezbudowanej (Unbound) kolumnie bazując na wybranych innych kolumnach*/
				if (e.IsGetData && !string.IsNullOrEmpty(formatString) && e.Column.UnboundType == UnboundColumnType.String && DataSource is IList)
				{
					// ListSourceRowIndex indexes the data source list itself, not the view, so
					// sorting and filtering do not change which item is read.
					object listItem = (DataSource as IList)[e.ListSourceRowIndex];

					if (listItem != null)
					{
						/*specify names of properties source by comma or spaces*/
						var fields = (e.Column as OpGridColumn).FormatFields.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
						// FormatFields is split on commas and spaces with empty entries dropped,
						// so "Name, City" yields two fields that fill {0} and {1} in order.
						var count = fields.Length;
						object[] parameters = null;

						if (count > 0)
						{
							parameters = new object[count];

							/*typowany pobór wartości dla poszczególnych parametrów*/
							if (DataSource is ITypedList)
							{
								// When the data source describes its own properties, names are
								// looked up case-sensitively (ignoreCase is false). A missing
								// property contributes an empty string instead of failing.
								PropertyDescriptorCollection props = ((DataSource as ITypedList).GetItemProperties(null));
								PropertyDescriptor property;

								for (int i = 0; i < count; i++)
								{
									property = props.Find(fields[i], false);
									parameters[i] = property == null ? string.Empty : property.GetValue(listItem);
								}
							}
							else
							{
								/*pobór wartości metodą bez rzutowania na typ*/
								var type = listItem.GetType();
								PropertyInfo info;

								for (int i = 0; i < count; i++)
								{
									// Otherwise reflection on the item's runtime type is used, and
									// a missing property again contributes an empty string.
									info = type.GetProperty(fields[i]);
									parameters[i] = info == null ? string.Empty : info.GetValue(listItem, null);
								}
							}
						}

						// With no fields the format string is shown unchanged and string.Format is
						// not called, so braces in it are not interpreted.
						if (count == 0)
						{
							e.Value = formatString;
						}
						else
						{
							// A placeholder index at or beyond the number of fields makes
							// string.Format throw a FormatException.
							e.Value = string.Format(formatString, parameters);
						}
					}
				}

				/*obłsuga checkbox*/
				if (IsCheckBoxColumn(e.Column))
				{
					// Selection is kept per view row handle, so the list index is converted first.
					// Rows without a valid handle are neither read nor written.
					int viewRowHandle = GetRowHandle(e.ListSourceRowIndex);
					if (IsValidRowHandle(viewRowHandle))
					{
						if (e.IsGetData)
						{
							// In normal mode selectedRowHandles lists checked rows; in inverted
							// mode it lists unchecked ones. The cell value is the integer 1 or 0.
							if (!invertedSelectionMode)
							{
								e.Value = selectedRowHandles.Contains(viewRowHandle) ? 1 : 0;
							}
							else
							{
								e.Value = selectedRowHandles.Contains(viewRowHandle) ? 0 : 1;
							}
						}
						else
						{
							// When the grid writes a value, it is unboxed as bool, so the editor
							// must supply a boolean.
							ChangeRowSelection(viewRowHandle, (bool)e.Value, true);
						}
					}
				}

				/*dla typu int sortowanie zdefiniowace wg kolumny DataSourceOrder*/
				if (e.IsGetData && e.Column is OpGridColumn { ShowValueAsDataSourceOrder: true })
				{
					// Shows the one-based position in the data source, so list index 0 displays 1.
					// This runs after the format step, so for such a column it replaces any
					// formatted value.
					e.Value = e.ListSourceRowIndex + 1;
				}

				// The base event is raised last, so its subscribers see the values set above.
				base.RaiseCustomUnboundColumnData(e);
			}
		}

		/// <summary>
		/// zdarzenie podmiany pola dane FieldNames
		/// </summary>
		/// <param name="fieldNamesAdded">pola dodane</param>
		/// <param name="shownFieldNames">pola pokazywane z powrotem</param>
		/// <param name="hiddenFieldNames">pola właśnie ukrywane</param>
		protected virtual void RaiseFieldNamesChanged(bool fieldNamesAdded, ICollection<string> shownFieldNames, ICollection<string> hiddenFieldNames)
		{
			// The handler is stored in the component's Events list under ListenerKey06. When no
			// one has subscribed, no event arguments are created.
			EventHandler<DataViewerFieldNamesChangedEventArgs> handler = (EventHandler<DataViewerFieldNamesChangedEventArgs>)Events[ListenerKey06];
			if (handler != null)
			{
				handler(this, new DataViewerFieldNamesChangedEventArgs(fieldNamesAdded)
				{
					ShownFieldNames = shownFieldNames,
					HiddenFieldNames = hiddenFieldNames
				});
			}
		}

		/// <summary>
		/// popup filtra kolumny
		/// </summary>
		/// <param name="filterPopup">popup filtra</param>
		protected override void RaiseFilterPopupEvent(FilterPopup filterPopup)
		{
			/*międzynarodowość*/
			if (filterPopup is CheckedColumnFilterPopup checkedColumnFilterPopup)
			{
				((RepositoryItemCheckedComboBoxEdit)checkedColumnFilterPopup.Item).SelectAllItemCaption = OpGridViewResources.CheckFilterSelectAll;
			}

			// The select-all caption of checked filter popups is replaced before this call, so
			// base subscribers already see the resource text.
			base.RaiseFilterPopupEvent(filterPopup);
		}

		/// <summary>
		/// styl wiersza
		/// </summary>
		/// <param name="rowHandle">widok wyświetlania wiersza</param>
		/// <param name="state">stan wiersza</param>
		/// <param name="appearance">appearance</param>
		/// <param name="highPriority">przydział dostępu do zmiany określonych właściwości</param>
		/// <returns>zestaw zdefiniowanych opcji <see cref="AppearanceObject"/></returns>
		protected override AppearanceObject RaiseGetRowStyle(int rowHandle, GridRowCellState state, AppearanceObject appearance, out bool highPriority)
		{
			// The base appearance is cloned, so the changes below leave the object returned by the
			// base untouched. highPriority is passed through from the base unchanged.
			AppearanceObject obj = (AppearanceObject)(base.RaiseGetRowStyle(rowHandle, state, appearance, out highPriority).Clone());

			// Data rows and the new-item row are styled from their item. A null style from the
			// handlers falls back to ListRowStyle.Normal.
			if (IsDataRow(rowHandle) || IsNewItemRow(rowHandle))
			{
				object item = GetItem(rowHandle);
				ListRowStyleEventArgs e = new ListRowStyleEventArgs(item, rowHandle, state);
				RaiseRowStyle(e);
				(e.Style ?? ListRowStyle.Normal).Apply(obj);

				// Applied after the row style, so with customGroupRowPaint the white background
				// overrides any colour the style set.
				if (customGroupRowPaint)
				{
					obj.BackColor = Color.White;
				}
			}
			else if (IsGroupRow(rowHandle))
			{
				// Group rows carry no item, so the arguments hold null. They go through
				// RaiseGroupRowStyle, which, unlike RaiseRowStyle, does not stop on a null item.
				ListRowStyleEventArgs e = new ListRowStyleEventArgs(null, rowHandle, state);
				RaiseGroupRowStyle(e);
				(e.Style ?? ListRowStyle.Normal).Apply(obj);
			}

			// The filter row style is applied last, so it wins over anything set above.
			if (IsFilterRow(rowHandle))
			{
				ListRowStyle.FilterRow.Apply(obj);
			}

			return obj;
		}

		/// <summary>
		/// wywołuje zdarzenie RowStyle
		/// </summary>
		/// <param name="e">argumenty</param>
		protected virtual void RaiseRowStyle(ListRowStyleEventArgs e)
		{
			// When a row has no item, subscribers are not called and the caller falls back to
			// ListRowStyle.Normal.
			if (e.Item == null)
			{
				return;
			}

			EventHandler<ListRowStyleEventArgs> handler = (EventHandler<ListRowStyleEventArgs>)Events[EventRowStyle];
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// wywołuje zdarzenie GroupRowStyle
		/// </summary>
		/// <param name="e">argumenty</param>
		protected virtual void RaiseGroupRowStyle(ListRowStyleEventArgs e)
		{
			((EventHandler<ListRowStyleEventArgs>)Events[ListenerKey02])?.Invoke(this, e);
		}

		/// <summary>
		/// aktualizacja układu
		/// </summary>
		/// <param name="e">argumenty</param>
		protected override void RaiseLayoutUpgrade(DevExpress.Utils.LayoutUpgradeEventArgs e)
		{
			// The base upgrade runs only while the behavior handler is not restoring a layout. The
			// column visible indexes are restored first.
			if (!behaviorHandler.IsRestoringLayout())
			{
				behaviorHandler.RestoreColumnVisibleIndexes();
				base.RaiseLayoutUpgrade(e);
			}
		}

		/// <summary>
		/// wyświetlanie menu kontekstopwego
		/// </summary>
		/// <param name="e"></param>
		protected override void RaisePopupMenuShowing(PopupMenuShowingEventArgs e)
		{
			// Auto-filter menus go straight to the base, with no custom items and no before-popup
			// event.
			if (e.MenuType == GridMenuType.AutoFilter)
			{
				base.RaisePopupMenuShowing(e);
				return;
			}

			// A GridViewMenu is created when the grid supplies none, so custom items can still be
			// added for hit areas without a default menu.
			if (e.Menu == null)
				e.Menu = new DevExpress.XtraGrid.Menu.GridViewMenu(this);

			DXMenuItemCollection menu = e.Menu.Items;
			GridHitTest hitTest = e.HitInfo.HitTest;
			OpGridColumn column = e.HitInfo.Column as OpGridColumn;

			// wyłączenie domyślnego menu dla kolumny typu checkbox
			if (IsCheckBoxColumn(e.HitInfo.Column) && (e.MenuType == GridMenuType.Column || e.MenuType == GridMenuType.Summary))
			{
				// Only the default items are removed for checkbox column header and summary menus;
				// the custom items below may still be added.
				e.Menu.Items.Clear();
			}

			// Clear filter is offered on column header menus, except when the filter button itself
			// was clicked, and on any menu opened over the filter row.
			if ((e.MenuType == GridMenuType.Column && hitTest != GridHitTest.ColumnFilterButton) ||
				this.IsFilterRow(e.HitInfo.RowHandle))
			{
				AddClearFilterMenuItem(menu);
			}

			if (e.MenuType == GridMenuType.Column || e.MenuType == GridMenuType.Group)
				AdjustContextMenuItems(menu, e.HitInfo.Column);

			// dodanie dostępnych operacji dla linii w siatce
			switch (hitTest)
			{
				case GridHitTest.Row:
				case GridHitTest.RowCell:
				case GridHitTest.RowDetail:
				case GridHitTest.EmptyRow:
					{
						// Row operations are added for data areas only, never for the filter row
						// or group rows.
						if (!IsFilterRow(e.HitInfo.RowHandle) && !IsGroupRow(e.HitInfo.RowHandle))
						{
							AddRowMenuItems(menu, e.HitInfo.RowHandle);
						}
					}
					break;
			}

			// With DisableDefaultMenu set, the summary, grouping and reset-layout items are
			// skipped, but the clear-filter and row items above are still present.
			if (!OptionsMenu.DisableDefaultMenu)
			{
				if (hitTest == GridHitTest.FooterCell)
				{
					behaviorHandler.UpdateSummaryMenuItems(menu, column, false);
					this.AddCopySummaryMenuItem(e, menu);
				}
				else if (hitTest == GridHitTest.GroupFooter)
				{
					behaviorHandler.UpdateSummaryMenuItems(menu, column, true);
					AddSummaryMenuItems(e, menu);
				}
				else if ((hitTest == GridHitTest.RowCell || hitTest == GridHitTest.Row) && !this.IsFilterRow(e.HitInfo.RowHandle))
				{
					AddGroupMenuItems(menu);
					// The sort column item is added only for group rows, and only when clearing
					// grouping is allowed.
					if (IsGroupRow(e.HitInfo.RowHandle) && OptionsCustomization.AllowClearGrouping)
					{
						AddSortColumnMenuItem(e, menu);
					}
				}

				if (!OptionsCustomization.AllowGroup)
				{
					// Runs after the hit-specific items have been added, so it acts on the menu as
					// built so far.
					this.RemoveDefaultMenuItems(menu);
				}

				AddSummaryMenuItems(menu, hitTest);

				// dodaje opcję resetowania układu siatki 
				if (!DesignModeCheck.DesignMode && OptionsBehavior.AllowResetLayout)
				{
					AddResetLayoutMenuItem(menu);
				}
			}

			// Raised after all items are in place and before the base event, so ListenerKey09
			// subscribers see the full menu and can still change it.
			this.OnBeforePopupMenu(this.CreateMenuEventArgs(e.Menu));

			// uruchomienie zdarzenia
			base.RaisePopupMenuShowing(e);
		}

		/// <summary>
		/// wybranie odpowiedniego repozytorium
		/// </summary>
		/// <param name="cell">komórka dla której wywoływany jest request</param>
		/// <returns>repozytorium edytora wierza</returns>
		protected override RepositoryItem RequestCellEditor(GridCellInfo cell)
		{
			// The base editor is kept unless the cell is in the filter row and outside a checkbox
			// column.
			RepositoryItem repositoryItem = base.RequestCellEditor(cell);

			if (IsFilterRow(cell.RowHandle) && !IsCheckBoxColumn(cell.Column))
			{
				// A drop-down editor registered for the column in dropDownEditors comes first.
				// Otherwise, when the base returned the cell's current editor, the column's own
				// ColumnEdit replaces it, unless that is an in-place lookup editor.
				if (dropDownEditors.TryGetValue((OpGridColumn)cell.Column, out OpDropDownRepositoryItem autoFilteRepositoried))
					repositoryItem = autoFilteRepositoried;
				else if (repositoryItem == cell.Editor)
					if (cell.Column.ColumnEdit != null && !(cell.Column.ColumnEdit is OpLookupInPlaceEditRepositoryItem))
						repositoryItem = cell.Column.ColumnEdit;

				// Every filter row editor returned here gets the clear-filter menu hook.
				// Resubscribing on each request is harmless because SubscribeEditingEvents removes
				// handlers before adding them.
				SubscribeEditingEvents(repositoryItem);
			}
			return repositoryItem;
		}

		/// <summary>
		/// on popup menu
		/// </summary>
		protected virtual void OnBeforePopupMenu(MenuEventArgs e)
		{
			var handler = Events[ListenerKey09] as EventHandler<MenuEventArgs>;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// zmiana pola kolumny
		/// </summary>
		protected override void SetColumnFieldName(GridColumn column, string newValue)
		{
			// The base sets the field name first, so the server-mode configuration and the numeric
			// auto-filter condition read the new name.
			base.SetColumnFieldName(column, newValue);
			ConfigureServerModeColumn((OpGridColumn)column);
			UpdateNumericColumnAutoFilterCondition(column);
		}

		/// <summary>
		/// synchronizacja kontrolera danych
		/// </summary>
		protected override void SynchronizeDataController()
		{
			// A null behaviorHandler does not block synchronization; only an active layout restore
			// suppresses it.
			if (behaviorHandler == null || !behaviorHandler.IsRestoringLayout())
			{
				base.SynchronizeDataController();
			}
		}

		/// <summary>
		/// dodatkowa walidacja dla immediate update filter
		/// </summary>
		protected override void OnFilterRowValueChanging(GridColumn column, object _value)
		{
			// The value is stored before the base call, so IsAllowImmediateUpdateAutoFilter, which
			// reads customData, judges the value being entered.
			customData = _value;
			base.OnFilterRowValueChanging(column, customData);
			// When the column has no immediate auto-filter update, or the value is not allowed,
			// the active editor is validated at once.
			if (!(column != null && column.OptionsFilter.ImmediateUpdateAutoFilter) ||
				!IsAllowImmediateUpdateAutoFilter(column))
			{
				ActiveEditor.DoValidate();
			}
		}

		/// <summary>
		/// walidacja immediate update filter - dodatkowa walidacja chroniąca datę edycji
		/// </summary>
		protected override bool IsAllowImmediateUpdateAutoFilter(GridColumn column)
		{
			// Allowed when the base allows it, when the value is null, or when it is a DateTime
			// within the date editor's limits. Any other value the base rejects stays rejected.
			return base.IsAllowImmediateUpdateAutoFilter(column) ||
				customData == null ||
				(customData is DateTime &&
				IsAllowImmediateUpdateDate(column, (DateTime)customData));
		}

		private bool IsAllowImmediateUpdateDate(GridColumn column, DateTime dateTime)
		{
			// Uses the editor shown in the auto-filter row for this column. Without a date editor
			// the IsValidDate helper decides; with one, the date must lie between the editor's
			// MinValue and MaxValue as Between defines it.
			var repositoryItem = GetRowCellRepositoryItem(DevExpress.XtraGrid.GridControl.AutoFilterRowHandle, column) as RepositoryItemDateEdit;
			return repositoryItem == null ? dateTime.IsValidDate() : dateTime.Between(repositoryItem.MinValue, repositoryItem.MaxValue);
		}

		/// <summary>
		/// Odtwarzanie danych wiersza przy inicjizacji modelu danych
		/// </summary>
		protected override void InitializeDataController()
		{
			// Keeping the focused row on update is turned off before the base creates the
			// controller.
			if (behaviorHandler != null)
				behaviorHandler.DisableKeepFocusedRowOnUpdate();

			base.InitializeDataController();
		}

		/// <summary>
		/// Odtwarzanie danych wiersza przy odtwarzaniu modelu danych
		/// </summary>
		protected override void RecreateDataController()
		{
			// The handler is told before and after the controller is recreated, so it carries its
			// state across the swap.
			if (behaviorHandler != null)
				behaviorHandler.BeforeDataControllerChange();

			base.RecreateDataController();

			if (behaviorHandler != null)
				behaviorHandler.AfterDataControllerChange();
		}

		/// <summary>
		/// odświeża rekordy w trybie server mode
		/// </summary>
		protected void RefreshServerModeRows()
		{
			// Only a ServerModeGridDataAdapter source has its cache reset; any other source makes
			// this a no-op.
			var adapter = DataSource as GridSupport.ServerModeGridDataAdapter;
			if (adapter != null)
				adapter.ResetCache();
		}

		/// <summary>
		/// remove column
		/// </summary>
		protected void RemoveColumnWhenReady(GridColumn column)
		{
			// Before the view info is ready, the column is queued in groupedColumns, skipping
			// duplicates, and OnViewInfoReady removes it later.
			if (IsViewInfoReady)
				Columns.Remove(column);
			else
				this.groupedColumns.AddIfNotContains(column);
		}

		/// <summary>
		/// column view info ready
		/// </summary>
		protected internal void OnViewInfoReady()
		{
			// Queued columns are removed and the list cleared, so each queued column is removed
			// once.
			foreach (var column in groupedColumns)
				Columns.Remove(column);
			groupedColumns.Clear();
		}

		/// <summary>
		/// Tworzy menu podręczne z dodatkowego koszyka
		/// </summary>
		protected DXMenuItemCollection GetCustomMenuItems()
		{
			// The collection is created once, owned by a new DXPopupMenu, and the same instance is
			// returned afterwards.
			if (menuItems == null)
			{
				DevExpress.Utils.Menu.DXPopupMenu baseMenu = new DevExpress.Utils.Menu.DXPopupMenu();
				menuItems = new DXMenuItemCollection(baseMenu);
			}

			return menuItems;
		}

		/// <summary>
		/// menu item dodania do zaznaczenia
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuItem GetAddToSelectionMenuItem()
		{
			if (showColumnsMenuItem == null)
			{
				showColumnsMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.Select, new EventHandler(OnSelectAllMenuClicked));
				// Space has no modifier, so the Keys value is cast to Shortcut.
				showColumnsMenuItem.Shortcut = (Shortcut)Keys.Space;
			}

			return showColumnsMenuItem;
		}

		/// <summary>
		/// menu item select all
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuItem GetSelectAllMenuItem()
		{
			// Cached like the other items; the first call wires OnCheckboxSelectAllClicked with
			// Ctrl+A.
			if (sortAscMenuItem == null)
			{
				sortAscMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.SelectAll, new EventHandler(OnCheckboxSelectAllClicked));
				sortAscMenuItem.Shortcut = Shortcut.CtrlA;
			}
			return sortAscMenuItem;
		}

		/// <summary>
		/// odwrócenie zaznaczenia
		/// </summary>
		/// <returns></returns>
		protected DevExpress.Utils.Menu.DXMenuItem GetInvertSelectionMenuItem()
		{
			if (sortDescMenuItem == null)
			{
				sortDescMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.InvertSelection, new EventHandler(OnInvertSelectionClicked));
				sortDescMenuItem.Shortcut = Shortcut.CtrlR;
			}
			return sortDescMenuItem;
		}

		/// <summary>
		/// menu item unselect all
		/// </summary>
		/// <returns></returns>
		protected DevExpress.Utils.Menu.DXMenuItem GetUnselectAllMenuItem()
		{
			if (clearSortMenuItem == null)
			{
				clearSortMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.UnselectAll, new EventHandler(OnCheckboxUnselectAllClicked));
				clearSortMenuItem.Shortcut = Shortcut.CtrlO;
			}
			return clearSortMenuItem;
		}

		/// <summary>
		/// menu item copy row
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuItem GetCopyRowMenuItem()
		{
			if (groupByMenuItem == null)
			{
				groupByMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.CopyRow, new EventHandler(OnCopyRowClicked));
				groupByMenuItem.Shortcut = Shortcut.CtrlShiftC;
			}
			return groupByMenuItem;
		}

		/// <summary>
		/// menu item copy cell
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuItem GetCopyCellMenuItem()
		{
			if (clearGroupMenuItem == null)
			{
				clearGroupMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.CopyCell, OnCopyCellClicked);
				// BeginGroup places a separator before this item.
				clearGroupMenuItem.BeginGroup = true;
				clearGroupMenuItem.Shortcut = Shortcut.CtrlC;
			}
			return clearGroupMenuItem;
		}

		/// <summary>
		/// menu item wysyłania maila seryjnego
		/// </summary>
		/// <returns></returns>
		protected DevExpress.Utils.Menu.DXMenuItem GetMailSerialSendingMenuItem()
		{
			// The submenu is built once, so doubleClickPending is read only on the first call, and
			// later changes to it do not rebuild the menu.
			if (summaryMenu == null)
			{
				summaryMenu = new DevExpress.Utils.Menu.DXSubMenuItem(OpPrintingResources.MailSerialSender);
				if (doubleClickPending)
				{
					// Three submenus are built, each holding personalized and plain items. They
					// are added in the order all, contractors, representatives.
					var outbox = new DevExpress.Utils.Menu.DXSubMenuItem(OpPrintingResources.SerialSendContractors);
					var inbox = new DevExpress.Utils.Menu.DXSubMenuItem(OpPrintingResources.SerialSendRepresentatives);
					var allContactor = new DevExpress.Utils.Menu.DXSubMenuItem(OpPrintingResources.SerialSendAll);
					// The flag pairs are representative=false/contractor=true, true/false and
					// true/true.
					AddPersonalizedNonPersonalizedContractorsItems(false, true, outbox);
					AddPersonalizedNonPersonalizedContractorsItems(true, false, inbox);
					AddPersonalizedNonPersonalizedContractorsItems(true, true, allContactor);
					summaryMenu.Items.Add(allContactor);
					summaryMenu.Items.Add(outbox);
					summaryMenu.Items.Add(inbox);
				}
				else
					AddPersonalizedNonPersonalizedContractorsItems(false, true, summaryMenu);
			}

			return summaryMenu;
		}

		private void AddPersonalizedNonPersonalizedContractorsItems(bool representative, bool contractor, DevExpress.Utils.Menu.DXSubMenuItem parent)
		{
			// Each call creates its own context bound to this view, so the two items in one
			// submenu share flags and separate submenus do not.
			MailSerialSendContext context = new MailSerialSendContext();
			context.SendRepresentative = representative;
			context.SendFromCurrentList = contractor;
			context.View = this;

			DevExpress.Utils.Menu.DXMenuItem personalized = new DevExpress.Utils.Menu.DXMenuItem(OpPrintingResources.PersonalizedMail);
			DevExpress.Utils.Menu.DXMenuItem nonPersonalized = new DevExpress.Utils.Menu.DXMenuItem(OpPrintingResources.NonPersonalizedMail);

			personalized.Click += new EventHandler(context.SendPersonalizedMail);
			nonPersonalized.Click += new EventHandler(context.SendPlainMail);

			parent.Items.Add(personalized);
			parent.Items.Add(nonPersonalized);
		}

		/// <summary>
		/// menu expand all	
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuItem GetExpandAllDetailsMenuItem()
		{
			if (copyMenuItem == null)
			{
				copyMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.ExpandAllDetails, new EventHandler(OnExpandAllDetailsClicked));
				copyMenuItem.BeginGroup = true;
			}
			return copyMenuItem;
		}

		/// <summary>
		/// menu collapse all
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuItem GetCollapseAllDetailsMenuItem()
		{
			if (exportMenuItem == null)
			{
				exportMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.CollapseAllDetails, new EventHandler(OnCollapseAllDetailsClicked));
			}
			return exportMenuItem;
		}

		/// <summary>
		/// menu copy all total summaries
		/// </summary>
		/// <returns></returns>
		protected DevExpress.Utils.Menu.DXMenuItem GetCopyAllTotalSummariesMenuItem()
		{
			if (filterMenuItem == null)
			{
				filterMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.CopyAllSummaries, new EventHandler(OnCopyTotalSummariesClicked));
			}
			return filterMenuItem;
		}

		/// <summary>
		/// menu clear filters
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuItem GetClearFilterMenuItem()
		{
			if (showFindPanelMenuItem == null)
			{
				showFindPanelMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.ClearFilter);
				showFindPanelMenuItem.Image = ResourceManager.GetImage("Czysc16");
				showFindPanelMenuItem.Click += new EventHandler(OnClearFilterClicked);
			}
			return showFindPanelMenuItem;
		}

		/// <summary>
		/// menu show\hide footer
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuCheckItem GetShowSummariesMenuItem()
		{
			if (showFooterMenuItem == null)
			{
				// The checked state is copied once, when the item is created, from
				// OptionsView.ShowFooter.
				showFooterMenuItem = new DevExpress.Utils.Menu.DXMenuCheckItem(OpGridViewResources.ShowFooter, OptionsView.ShowFooter);
				showFooterMenuItem.CheckedChanged += new EventHandler(OnShowFooterChanged);
				showFooterMenuItem.Image = ResourceManager.GetImage("Suma16");
			}

			return showFooterMenuItem;
		}

		/// <summary>
		/// menu show\hide group footers
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuCheckItem GetShowGroupSummariesMenuItem()
		{
			if (showGroupPanelMenuItem == null)
			{
				// Checked when group footers are set to VisibleAlways at creation time.
				showGroupPanelMenuItem = new DevExpress.Utils.Menu.DXMenuCheckItem(OpGridViewResources.ShowGroupFooters, OptionsView.GroupFooterShowMode == GroupFooterShowMode.VisibleAlways);
				showGroupPanelMenuItem.CheckedChanged += new EventHandler(OnGroupFooterModeChanged);
				showGroupPanelMenuItem.Image = ResourceManager.GetImage("Suma16");
			}

			return showGroupPanelMenuItem;
		}

		/// <summary>
		/// menu summarySelectedRowsOnly
		/// </summary>
		/// <returns></returns>
		protected DevExpress.Utils.Menu.DXMenuCheckItem GetSummariesForSelectedRowsMenuItem()
		{
			if (summariesForSelectedRowsMenuItem == null)
			{
				// The initial checked state comes from SummariesForSelectedRows when the item is
				// first built.
				summariesForSelectedRowsMenuItem = new DevExpress.Utils.Menu.DXMenuCheckItem(OpGridViewResources.SelectedOnly, this.SummariesForSelectedRows);
				summariesForSelectedRowsMenuItem.CheckedChanged += new EventHandler(OnSummariesForSelectedRowsChanged);
				summariesForSelectedRowsMenuItem.Image = ResourceManager.GetImage("Sumaplatn16");
			}
			return summariesForSelectedRowsMenuItem;
		}

		/// <summary>
		/// reset layout menu
		/// </summary>
		protected DevExpress.Utils.Menu.DXMenuItem GetResetLayoutMenuItem()
		{
			if (clearFilterMenuItem == null)
			{
				clearFilterMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.ResetLayout, new EventHandler(OnResetLayoutClicked));
				clearFilterMenuItem.BeginGroup = true;
			}
			return clearFilterMenuItem;
		}

		private bool FilterRowVisible
		{
			// The filter row counts as visible whenever topRowIndex is above zero.
			get { return topRowIndex > 0; }
		}

		private void SubscribeEditingEvents(RepositoryItem repositoryItem)
		{
			RepositoryItemTextEdit textEdit = repositoryItem as RepositoryItemTextEdit;
			if (textEdit != null)
			{
				// Each handler is removed before it is added, so repeated editor requests never
				// attach it twice.
				textEdit.BeforeShowMenu -= this.OnClearFilterSubMenuBeforeShow;
				textEdit.BeforeShowMenu += this.OnClearFilterSubMenuBeforeShow;
				textEdit.Disposed -= this.TextEdit_Disposed;
				textEdit.Disposed += this.TextEdit_Disposed;
			}
		}

		private void TextEdit_Disposed(object sender, EventArgs e)
		{
			// On disposal both handlers are detached, so the disposed repository item no longer
			// calls into this view.
			RepositoryItemTextEdit textEdit = (RepositoryItemTextEdit)sender;
			textEdit.BeforeShowMenu -= this.OnClearFilterSubMenuBeforeShow;
			textEdit.Disposed -= this.TextEdit_Disposed;
		}
	}
}

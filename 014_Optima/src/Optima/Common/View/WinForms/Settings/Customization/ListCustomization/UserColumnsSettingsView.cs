/*
 * Lets the user edit a list's extra columns and extra joined tables, in two grids bound straight
 * to the ColumnsInfo and TablesInfo collections of a ListCustomizationInfo. Every ListChanged
 * raised by those collections pushes the new column or join expressions into the data provider,
 * rebuilds the list of available fields and refreshes the read-only text of the resulting query.
 * Fields can be dragged from the field list onto the columns grid, where the new row's data
 * expression or description is filled from the dragged name. Saving with close runs a syntax test
 * when expressions changed and then asks about Visible/Available changes, while Cancel puts the
 * provider's original expressions back. Settings can be exported to XML and imported from it, and
 * an import is rolled back when the merged query fails the syntax test.
 */
using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
using UserColumnsSettingsViewResources = Priteno.Common.View.WinForms.ViewResources.UserColumnsSettingsViewResources;
namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
	using Optima.Common.DataAccess;
	using Optima.Common.DataAccess.DataBase;
	using Optima.Common.Logic.Log;
	using Optima.Common.Messages;
	using Optima.Common.View;
	using Optima.Common.View.Presenters;
	using Optima.Common.View.Presenters.ListEventArgs;
	using Optima.Common.View.Presenters.Settings;
	using Optima.Common.View.Settings;
	using Priteno.Common.View.WinForms.ViewResources;
	using Optima.Common.View.WinForms.Controls;
	using Optima.Common.View.WinForms.Controls.GridViews;
	using Optima.Common.View.WinForms.Controls.Infrastructure;
	using Optima.Common.View.WinForms.Controls.Ribbon;
	using Optima.Common.View.WinForms.Properties;
	using Optima.Common.View.WinForms.Sublists;
	using Optima.Common.View.WinForms.ViewResources;
	using Optima.Common.View.WinForms.Settings.View;
	using Optima.Common.View.WinForms.Components;
	using System;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using System.ComponentModel;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.Utils.Menu;
	using Optima.Common.SqlValidator;
	using Optima.Common.Exceptions;
	using TextEditorMenus;
	/// <summary>
	/// Widok ustawień użytkownika dla listy.
	/// </summary>
	[View(ViewId.UserColumnsSettingsView)]
	[Procedure(ProcedureId.SetUserColumns)]
	public class UserColumnsSettingsView : OpEditForm, IUserColumnsSettingsView
	{
		#region Fields

		/// <summary>
		/// Porównywarka ciągów znaków niezależna od kultury.
		/// </summary>
		private readonly CompareInfo comparer = CultureInfo.InvariantCulture.CompareInfo;

		/// <summary>
		/// Null when the parameterless constructor is used; otherwise created in the constructor
		/// and attached in Initialize.
		/// </summary>
		private readonly UserColumnsSettingsPresenter presenter;
		/// <summary>
		/// Width of the current-columns group as laid out by the designer, restored when the
		/// default-tables group is shown again.
		/// </summary>
		private readonly Size originalUserColumnsGroupSize;
		/// <summary>
		/// Width the current-columns group takes when the default-tables group is hidden, computed
		/// once in the constructor.
		/// </summary>
		private readonly Size maximizedUserColumnsGridGroupSize;

		/// <summary>
		/// The customization being edited. Import replaces it through the ListCustomizationInfo
		/// setter, which moves the ListChanged subscriptions to the new instance.
		/// </summary>
		private ListCustomizationInfo originalListCustomizationInfo;
		/// <summary>
		/// Receives every custom column and join expression, builds the field lists and queries,
		/// and runs the syntax and load tests.
		/// </summary>
		private readonly ICustomizableListDataProvider defListDataProvider;
		/// <summary>
		/// Passed unchanged to every provider call that builds a field list or a query.
		/// </summary>
		private readonly string[] currentNonCustomizedFieldNames;
		/// <summary>
		/// Kolekcja wyrażeń kolumn użytkownika.
		/// </summary>
		private IEnumerable<CustomColumnExpression> customColumnExpressions = new CustomColumnExpression[] { };
		/// <summary>
		/// Column expressions as they stood at construction; OnCancelled re-adds exactly these to
		/// the provider.
		/// </summary>
		private readonly IEnumerable<CustomColumnExpression> originalColumnExpressions;
		private string tablesExpression = string.Empty;
		/// <summary>
		/// Join expression as it stood at construction; OnCancelled gives it back to the provider.
		/// </summary>
		private readonly string defaultTablesExpression;
		/// <summary>
		/// Cache for GetCurrentFrom. An empty string means "not loaded", and FillTablesSublist
		/// empties it whenever the joins change.
		/// </summary>
		private string defFrom = string.Empty;
		/// <summary>
		/// Snapshot of Visible per column instance, taken in the constructor and compared on save.
		/// </summary>
		private Dictionary<UserColumnInfo, bool> originalVisible;
		/// <summary>
		/// Snapshot of Available per column instance, taken together with originalVisible.
		/// </summary>
		private Dictionary<UserColumnInfo, bool> originalAvailable;
		/// <summary>
		/// Null until the first save with close. DisplayAvailableChangesMessage rebuilds it and
		/// empties it if the user answers No.
		/// </summary>
		private List<UserColumnInfo> changedVisibleColumns;
		private List<UserColumnInfo> changedAvailableColumns;
		/// <summary>
		/// Set by any change to the columns or tables collections. A passed syntax test or a
		/// successful customized load test clears it. OnSave only runs the syntax test while it is
		/// set.
		/// </summary>
		private bool expressionChanged = false;
		/// <summary>
		/// Created on first use by ColumnStyle and reused for every context menu afterwards.
		/// </summary>
		private DXMenuItem columnStyle = null;
		/// <summary>
		/// Distinct field names from the last FillFieldsList call; GetCurrentFields turns them into
		/// ColumnInfo objects for the style dialog.
		/// </summary>
		private string[] customColumnsNames = new string[] { };
		/// <summary>
		/// Field name taken from the field list on mouse down. It is read when a drag starts and
		/// when the dropped row's cell is filled.
		/// </summary>
		private string dragField = string.Empty;
		/// <summary>
		/// True only while a drop is adding its new row, so that the CellEditing handler copies
		/// dragField into the cell.
		/// </summary>
		private bool fieldDropping = false;
		/// <summary>
		/// Built once in the constructor and added to the context menu of every expression editor
		/// that opens one.
		/// </summary>
		private DXSubMenuItem standardDynamicVariablesMenu;
		private DXSubMenuItem filterDynamicVariablesMenu;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Tworzy nową instancję klasy.
		/// </summary>
		public UserColumnsSettingsView()
		{
			// Designer-only path: no presenter, provider or customization is set, so no data
			// member may be used on this instance.
			presenter = null;
			InitializeComponent();
		}

		/// <summary>
		/// Tworzy nową instancję klasy.
		/// </summary>
		/// <param name="context">Kontekst wykonania widoku.</param>
		/// <param name="listCustomizationInfo">Informacja o ustawieniach użytkownika dla listy.</param>
		/// <param name="dataProvider">Dostawca danych.</param>
		/// <param name="currentNonCustomizedFieldNames">Bieżące niedostosowane nazwy pól.</param>
		/// <exception cref="ArgumentNullException">Gdy <paramref name="listCustomizationInfo"/>, <paramref name="dataProvider"/> lub <paramref name="currentNonCustomizedFieldNames"/> jest <see langword="null"/>.</exception>
		public UserColumnsSettingsView(
			ViewContext context,
			ListCustomizationInfo listCustomizationInfo,
			ICustomizableListDataProvider dataProvider,
			string[] currentNonCustomizedFieldNames)
			: base(context)
		{
			// All three arguments are checked before any control is created, so a bad call fails
			// without building the form.
			if (listCustomizationInfo == null)
			{
				throw new ArgumentNullException("listCustomizationInfo");
			}
			if (dataProvider == null)
			{
				throw new ArgumentNullException("dataProvider");
			}
			if (currentNonCustomizedFieldNames == null)
			{
				throw new ArgumentNullException("currentNonCustomizedFieldNames");
			}

			// Must run before the next lines, which read the designer sizes and positions of the
			// groups.
			InitializeComponent();
			uxUserColumnsSublist.GridView.AlwaysAddInvalidValue = true;
			// Stored before UpdateGroupsVisibility, which may already change this size.
			originalUserColumnsGroupSize = uxCurrentColumnsGroup.Size;
			// The width reaches from the left edge of the current-columns group to the right edge
			// of the default-tables group. Example: columns group at X=10, tables group at X=300
			// with width 280 gives 300+280-10 = 570; the height is kept.
			maximizedUserColumnsGridGroupSize = new Size(uxDefaultTablesGroup.Location.X + uxDefaultTablesGroup.Width - uxCurrentColumnsGroup.Location.X, uxCurrentColumnsGroup.Height);
			// Applies the initial state of the show-default-tables check box before the form is
			// shown.
			UpdateGroupsVisibility();

			presenter = new UserColumnsSettingsPresenter(this);

			this.originalListCustomizationInfo = listCustomizationInfo;
			this.defListDataProvider = dataProvider;
			this.currentNonCustomizedFieldNames = currentNonCustomizedFieldNames;

			// Both originals are taken before any subscription, so that no edit can be in them.
			originalColumnExpressions = listCustomizationInfo.ColumnsInfo.GetColumnExpressions();
			defaultTablesExpression = listCustomizationInfo.TablesInfo.GetTablesExpression();

			// Snapshot of Visible/Available before any edit, used later to find what changed.
			StoreOriginalVisibleAvailable();
			SubscribeEvents();
			// Hooks ListChanged on the collections, so every later grid edit refreshes the
			// provider and the query text.
			SubscribeColumnsListEvents();
			// Builds the dynamic-variable submenus once here; the editors' popup handlers add them
			// later.
			SetStandardDynamicVariableMenu();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Informacja o ustawieniach użytkownika dla listy.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ListCustomizationInfo ListCustomizationInfo
		{
			get { return originalListCustomizationInfo; }
			set
			{
				// Setting the same instance does nothing. Otherwise the old collections are
				// unhooked before the switch. The grids are not rebound here, so callers follow
				// with FillGrids.
				if (value == originalListCustomizationInfo) return;
				UnsubscribeColumnsListEvents();
				originalListCustomizationInfo = value;
				SubscribeColumnsListEvents();
			}
		}

		/// <summary>
		/// Lista zmienionych kolumn dla parametru Visible.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<UserColumnInfo> ChangedVisibleColumns 
		{
			// Null until OnSave with close has run DetectChangedVisibleAvailable.
			get { return changedVisibleColumns; }
		}

		/// <summary>
		/// Lista zmienionych kolumn dla parametru Available.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<UserColumnInfo> ChangedAvailableColumns 
		{
			get { return changedAvailableColumns; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Inicjalizuje widok.
		/// </summary>
		public override void Initialize()
		{
			// The presenter is attached before base initialization.
			AttachPresenter(presenter);
			base.Initialize();
		}

		/// <summary>
		/// Zwalnia wykorzystywane przez siebie zasoby.
		/// </summary>
		/// <param name="disposing">Wartość <c>true</c>, gdy zwalniane są również zasoby zarządzane.</param>
		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                // Unhooks the collections of the instance currently held, which after an import is
                // the merged one.
                if (components != null) components.Dispose();
                UnsubscribeColumnsListEvents();
                UnsubscribeEvents();
                saveFileDialog.Dispose();
                openFileDialog.Dispose();
            }
			base.Dispose(disposing);
		}

		/// <summary>
		/// Zdarzenie załadowania widoku.
		/// </summary>
		/// <param name="e">Parametr zdarzenia.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Shows the provider's default FROM clause read-only, as it stands without the user's
			// joins.
			uxDefaultTablesTextArea.Text = defListDataProvider.GetDefaultFrom(currentNonCustomizedFieldNames);
			// The display-format drop-down offers every value of DisplayFormatTypeExtended.
			uxUserColumnsDisplayFormatTypeDropDownRepositoryItem.DataSource = Enum.GetValues(typeof(DisplayFormatTypeExtended));
			// Binding and the first push of expressions to the provider happen on load, not in the
			// constructor.
			FillGrids();
			// The style button starts read-only exactly when the sublist's edit button is
			// read-only.
			uxColumnStyleButton.ReadOnly = uxUserColumnsSublist.EditButton.ReadOnly;
		}

		/// <summary>
		/// Zdarzenie zapisywania danych. Wolane w ramach zdarzenia kliknięcia przycisku OK.
		/// </summary>
		/// <param name="requestClose">Czy wymagane jest zamknięcie widoku.</param>
		/// <returns>Czy udało się poprawnie zapisać dane</returns>
		protected override bool OnSave(bool requestClose)
		{
			// Checks run only when the save closes the form. A failed syntax test returns false
			// and keeps the form open; unchanged expressions skip the test.
			if (requestClose)
			{
				if (expressionChanged)
				{
					bool validSyntax = InternalTestSyntax(false);
					if (validSyntax == false) return false;
				}

				// The user's answer only decides whether the changed-column lists are kept; the
				// save goes on either way.
				DisplayAvailableChangesMessage();
			}

			return base.OnSave(requestClose);
		}

		/// <summary>
		/// Zdarzenie wywoływane po anulowaniu edycji - w ramach zdarzenia kliknięcia przycisku Anuluj.
		/// </summary>
		public override void OnCancelled()
		{
			// Order matters: the edited expressions are removed first, then the original join and
			// the original column expressions are put back.
			defListDataProvider.RemoveCustomExpressions();
			defListDataProvider.CustomJoinExpressions = defaultTablesExpression;
			defListDataProvider.AddCustomExpressions(originalColumnExpressions);

			base.OnCancelled();
		}

        #region Drag & Drop

        private void ListBoxMouseDown(object sender, MouseEventArgs e)
		{
			// Any left click records the item under the cursor. A click on empty space yields a
			// null or non-string item, so dragField becomes null and the move handler starts no
			// drag.
			if (e.Button == MouseButtons.Left)
			{
				OpListBox list = sender as OpListBox;
				if (list != null)
				{
					int index = list.IndexFromPoint(e.Location);
					dragField = list.GetItem(index) as string;
				}
			}
		}

		private void ListBoxMouseMove(object sender, MouseEventArgs e)
		{
			// A drag starts only while the left button is held and a field name was picked on
			// mouse down.
			if (e.Button == MouseButtons.Left && !string.IsNullOrEmpty(dragField))
			{
				OpListBox list = sender as OpListBox;
				if (list != null)
				{
					list.DoDragDrop(dragField, DragDropEffects.Copy);
				}
			}
		}

		private void UserColumnsSublistControl_GridViewDragOver(object sender, DragEventArgs e)
		{
			// The grid accepts every drag as a copy, whatever the data.
			e.Effect = DragDropEffects.Copy;
		}

		private void UserColumnsSublistControl_GridViewDragDrop(object sender, DragEventArgs e)
		{
			// The flag is set only for the length of AddNewItem; CellEditing uses it to tell a
			// drop from a normal edit.
			fieldDropping = true;
			uxUserColumnsSublist.SublistManager.AddNewItem(dragField);
			fieldDropping = false;
		}

		#endregion Drag & Drop

		#region Columns

		/// <summary>
		/// Zdarzenie usunięcia elementu w bieżącej liście użytkownika.
		/// </summary>
		/// <param name="sender">Obiekt wywołujący.</param>
		/// <param name="e">Parametry zdarzenia.</param>
		private void uxUserColumnsSublist_ItemsDeleting(object sender, ComSublistItemsDeletingEventArgs e)
		{
			// Rows are removed from ColumnsInfo directly, so ListChanged refreshes the provider
			// and the query. Handled is set afterwards, and a cancelled delete leaves the list and
			// the selection as they are.
			if (!e.Cancel)
			{
				foreach (UserColumnInfo item in (object[]) e.Items)
				{
					ListCustomizationInfo.ColumnsInfo.Remove(item);
				}

				uxUserColumnsSublist.GridView.CheckboxUnselectAllRows();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Zdarzenie usunięcia elementu w liście tabel użytkownika.
		/// </summary>
		/// <param name="sender">Obiekt wywołujący.</param>
		/// <param name="e">Parametry zdarzenia.</param>
		private void uxUserTablesSublist_ItemsDeleting(object sender, ComSublistItemsDeletingEventArgs e)
		{
			// Same pattern as the columns list: removal from TablesInfo raises ListChanged, which
			// rebuilds the join expression.
			if (!e.Cancel)
			{
				foreach (UserTableInfo item in (object[]) e.Items)
				{
					ListCustomizationInfo.TablesInfo.Remove(item);
				}

				uxUserTablesSublist.GridView.CheckboxUnselectAllRows();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Runs only during a drop, and fills whichever cell is being initialized, data expression
		/// or description, from the dragged field name.
		/// </summary>
		private void CellEditing(SublistCellEditingEventArgs e)
		{
			if (OpGridColumn.ColumnEquals(e.Column, uxUserColumnsDataExpressionColumn))
			{
				((UserColumnInfo) e.Item).DataExpression = dragField;
			}
			else if (OpGridColumn.ColumnEquals(e.Column, uxUserColumnsDescriptionColumn))
			{
				// The description is taken from the first table in the configuration database that
				// has this column and whose name occurs in the current FROM text. Example: column
				// found in tables A and B, with only B in the FROM, gives B's description. The
				// match is a case-insensitive substring test.
				var columnName = dragField;

				foreach (TableInfo table in presenter.Context.Data.DatabasesInfo.GetDatabaseInfo(defListDataProvider.ConfigDb).Tables)
				{
					var column = table.FindColumn(columnName);

					// GetCurrentFrom is called once per table, but it reads the provider only when
					// its cache is empty.
					if (column == null || comparer.IndexOf(GetCurrentFrom(), table.Name, CompareOptions.IgnoreCase) < 0) continue;

					((UserColumnInfo) e.Item).Description = column.Description;

					break;
				}
			}
		}

		private string GetCurrentFrom()
		{
			// Lazy cache. If the provider itself returns an empty string, the call is repeated
			// every time.
			if (string.IsNullOrEmpty(defFrom))
			{
				defFrom = defListDataProvider.GetCurrentFrom(currentNonCustomizedFieldNames);
			}
			return defFrom;
		}

		#endregion Columns

		#region Grids

		private void ColumnStyleButtonClick(object sender, EventArgs e)
		{
			ValuesStyles();
		}

		private ColumnInfo[] GetCurrentFields()
		{
			// The result has the same length and order as customColumnsNames, with one entry per
			// name.
			var list = new ColumnInfo[customColumnsNames.Length];

			for (var i = 0; i < customColumnsNames.Length; i++)
			{
				var col = customColumnsNames[i];
				list[i] = GetFieldDbColumnInfo(col);
			}
			return list;
		}

		/// <summary>
		/// Looks in the tables of the configuration database first and in its views only when no
		/// table has the field.
		/// </summary>
		private ColumnInfo GetFieldDbColumnInfo(string field)
		{
			ColumnInfo info = null;
			foreach (TableInfo table in presenter.Context.Data.DatabasesInfo.GetDatabaseInfo(defListDataProvider.ConfigDb).Tables)
			{
				info = table.FindColumn(field);
				if (info != null) break;
			}
			if (info == null)
				foreach (ViewInfo view in presenter.Context.Data.DatabasesInfo.GetDatabaseInfo(defListDataProvider.ConfigDb).Views)
				{
					info = view.FindColumn(field);
					if (info != null) break;
				}
			// Never returns null: an unknown field gets a bare ColumnInfo carrying only its name.
			return info ?? new ColumnInfo { Name = field };
		}

		/// <summary>
		/// Uzupełnia siatki o bieżące wartości.
		/// </summary>
		private void FillGrids()
		{
			// The grids are bound to the live collections, so grid edits change the customization
			// object itself.
			uxUserColumnsSublist.Grid.DataSource = ListCustomizationInfo.ColumnsInfo;
			uxUserTablesSublist.Grid.DataSource = ListCustomizationInfo.TablesInfo;
			// Pushes the column expressions, then the join expression, which also refills the
			// field list, and finally rebuilds the query text from both.
			UpdateSelectQuery();
			FillTablesSublist();
			FillFieldsList();
			UpdateResultQuery();
		}

		#endregion Grids

		#region State Helpers

		private void StoreOriginalVisibleAvailable()
		{
			// Keys are the column instances themselves, so only columns present at construction
			// are tracked.
			originalVisible = new Dictionary<UserColumnInfo, bool>(originalListCustomizationInfo.ColumnsInfo.Count);
			originalAvailable = new Dictionary<UserColumnInfo, bool>(originalListCustomizationInfo.ColumnsInfo.Count);

			foreach (var column in originalListCustomizationInfo.ColumnsInfo)
			{
				originalVisible[column] = column.Visible;
				originalAvailable[column] = column.Available;
			}
		}

		private void DetectChangedVisibleAvailable()
		{
			// New lists on every call. Columns added after construction have no snapshot entry,
			// and TryGetValue skips them.
			changedVisibleColumns = new List<UserColumnInfo>();
			changedAvailableColumns = new List<UserColumnInfo>();

			foreach (var column in originalListCustomizationInfo.ColumnsInfo)
			{
				bool orig;
				if (!changedVisibleColumns.Contains(column) && originalVisible.TryGetValue(column, out orig) && orig != column.Visible)
				{
					changedVisibleColumns.Add(column);
				}
				if (!changedAvailableColumns.Contains(column) && originalAvailable.TryGetValue(column, out orig) && orig != column.Available)
				{
					changedAvailableColumns.Add(column);
				}
			}
		}

		private void DisplayAvailableChangesMessage()
		{
			DetectChangedVisibleAvailable();

			if (ChangedVisibleColumns.Count > 0 || ChangedAvailableColumns.Count > 0)
			{
				// Union removes duplicate captions. Example: Visible changed on A, Available
				// changed on A and B gives "A, B" and the multi-column message; a single caption
				// uses the single-column text.
				var changed = ChangedVisibleColumns.Select(col => col.Caption).Union(ChangedAvailableColumns.Select(col => col.Caption)).ToList();
				string message;
				if (changed.Count == 1)
				{
					message = string.Format(UserColumnsSettingsViewResources.DefaultVisibleAvailableChangedSingle, changed[0]);
				}
				else
				{
					var columnsNamesList = string.Join(", ", changed);
					message = string.Format(UserColumnsSettingsViewResources.DefaultVisibleAvailableChangedMulti, columnsNamesList);
				}
				// Any answer other than Yes clears both lists, so ChangedVisibleColumns and
				// ChangedAvailableColumns read as empty afterwards.
				if (Context.ViewManager.ShowMessage(MessageType.YesNo, message) != DialogResult.Yes)
				{
					changedVisibleColumns.Clear();
					changedAvailableColumns.Clear();
				}
			}
		}

		#endregion State Helpers

		#region Fields List

		private void ColumnsListChanged(object sender, ListChangedEventArgs e)
		{
			// Column edits change the SELECT part only; the join expression and field list stay as
			// they are.
			expressionChanged = true;
			UpdateSelectQuery();
			UpdateResultQuery();
		}

		private void TablesListChanged(object sender, ListChangedEventArgs e)
		{
			expressionChanged = true;
			// The spin editor for table order never goes below 1. Example: 0 tables gives max 1, 3
			// tables give max 3; the minimum is set to 1 by the designer.
			uxUserTablesIndexSpinRepositoryItem.MaxValue = Math.Max(ListCustomizationInfo.TablesInfo.Count, 1);
			FillTablesSublist();
			UpdateResultQuery();
		}

		private void UpdateSelectQuery()
		{
			// The provider receives the expressions from the current ColumnsInfo on every change.
			customColumnExpressions = ListCustomizationInfo.ColumnsInfo.GetColumnExpressions();
			defListDataProvider.UpdateCustomExpressions(customColumnExpressions);
			FillDataExpressionRepository();
		}

		private void FillDataExpressionRepository()
		{

			// A blank UserColumnInfo is put first so that the style-by-column drop-down can offer
			// an empty choice.
			List<UserColumnInfo> data = ListCustomizationInfo.ColumnsInfo.ToList();
			data.Insert(0, new UserColumnInfo());
			uxUserColumnsStyleByColumnDropDownRepositoryItem.DataSource = data;
		}

		private void FillTablesSublist()
		{
			// A new join expression is pushed to the provider before the field list is read, so
			// joined tables' fields appear in it.
			tablesExpression = ListCustomizationInfo.TablesInfo.GetTablesExpression();
			defListDataProvider.CustomJoinExpressions = tablesExpression;

			// Emptying the cache makes the next GetCurrentFrom read the FROM text with the new
			// joins.
			defFrom = string.Empty;

			FillFieldsList();
		}

		private void UpdateResultQuery()
		{
			uxResultQueryTextArea.Text = defListDataProvider.GetCustomizedSelectQuery(currentNonCustomizedFieldNames);
		}

		private void FillFieldsList()
		{
			IEnumerable<string> allFields;
			// A DbException from the customized field query, for example from a broken join
			// expression, falls back to the field names without customization.
			try
			{
				allFields = defListDataProvider.GetAllFieldNamesCustomized(currentNonCustomizedFieldNames);
			}
			catch (DbException)
			{
				allFields = defListDataProvider.GetAllFieldNames(currentNonCustomizedFieldNames);
			}
			// The list box shows the sorted list with any duplicates. customColumnsNames holds the
			// distinct names. Example: B, A, A shows as A, A, B and stores A, B.
			var rr = allFields.ToList();
			rr.Sort();
			uxCurrentColumnsList.DataSource = rr;

			customColumnsNames = rr.Distinct().ToArray();
		}

		#endregion Fields List

		#region Subscribe & Unsubscribe

		private void SubscribeColumnsListEvents()
		{
			// With no customization attached there is nothing to hook, and the call does nothing.
			if (ListCustomizationInfo != null)
			{
				ListCustomizationInfo.TablesInfo.ListChanged += TablesListChanged;
				ListCustomizationInfo.ColumnsInfo.ListChanged += ColumnsListChanged;
			}
		}

		private void UnsubscribeColumnsListEvents()
		{
			if (ListCustomizationInfo != null)
			{
				ListCustomizationInfo.TablesInfo.ListChanged -= TablesListChanged;
				ListCustomizationInfo.ColumnsInfo.ListChanged -= ColumnsListChanged;
			}
		}

		private void SubscribeEvents()
        {
            // Handlers for the Duplicate action of both sublists, removed again in Dispose.
            uxUserColumnsSublist.SublistManager.AfterCloneItem += uxUserColumnsSublist_AfterCloneItem;
            uxUserTablesSublist.SublistManager.AfterCloneItem += uxUserTablesSublist_AfterCloneItem;
        }

		private void UnsubscribeEvents()
        {
            uxUserColumnsSublist.SublistManager.AfterCloneItem -= uxUserColumnsSublist_AfterCloneItem;
            uxUserTablesSublist.SublistManager.AfterCloneItem -= uxUserTablesSublist_AfterCloneItem;
        }

        /// <summary>
        /// Zdarzenie, w którym wykonywane są operacje związane z duplikowaniem obiektu listy dodatkowych kolumn.
        /// </summary>
        /// <param name="sender">Obiekt wywołujący.</param>
        /// <param name="e">Parametry zdarzenia.</param>
        private void uxUserColumnsSublist_AfterCloneItem(object sender, SublistCloneItemEventArgs e)
        {
            // ClonedItem is the source row and CurrentItem the new row. Values are copied into the
            // new row and its editor is refreshed.
            var originalItem = e.ClonedItem as UserColumnInfo;
            var clonedItem = uxUserColumnsSublist.SublistManager.CurrentItem as UserColumnInfo;
            if (originalItem != null && clonedItem != null)
            {
                clonedItem.Assign(originalItem);
                FocusOnEditableColumns(uxUserColumnsSublist);
            }
        }

        /// <summary>
        /// Zdarzenie, w którym wykonywane są operacje związane z duplikowaniem obiektu listy dodatkowych tabel.
        /// </summary>
        /// <param name="sender">Obiekt wywołujący.</param>
        /// <param name="e">Parametry zdarzenia.</param>
        private void uxUserTablesSublist_AfterCloneItem(object sender, SublistCloneItemEventArgs e)
        {
            var originalItem = e.ClonedItem as UserTableInfo;
            var clonedItem = uxUserTablesSublist.SublistManager.CurrentItem as UserTableInfo;
            if (originalItem != null && clonedItem != null)
            {
                // Same handling as the columns sublist, with the table-row Assign overload.
                clonedItem.Assign(originalItem, false);
                FocusOnEditableColumns(uxUserTablesSublist);
            }
        }

		#endregion Subscribe & Unsubscribe

		#region Maximize

		private void UpdateGroupsVisibility()
		{
			AnchorProportions proportions = new AnchorProportions();
			// The current proportions are copied so that only HorizontalStretch changes.
			proportions.Assign(advancedAnchorer.GetAnchorProportions(uxCurrentColumnsGroup));

			// Checked shows the default tables with the columns group at half width; unchecked
			// hides them and stretches the columns group over the full width.
			if (uxShowDefaultTables.Checked)
			{
				uxCurrentColumnsGroup.Size = originalUserColumnsGroupSize;
				proportions.HorizontalStretch = 50;
				uxDefaultTablesGroup.Visible = true;
			}
			else
			{
				uxCurrentColumnsGroup.Size = maximizedUserColumnsGridGroupSize;
				proportions.HorizontalStretch = 100;
				uxDefaultTablesGroup.Visible = false;
			}

			// Proportions are set before UpdateBounds so that the new width is computed from them.
			advancedAnchorer.SetAnchorProportions(uxCurrentColumnsGroup, proportions);
			advancedAnchorer.UpdateBounds(uxCurrentColumnsGroup);
		}

		#endregion Maximize

		#region Focus on Editable Columns


        /// <summary>
        /// Metoda ustawia fokus na edytowalnej komórce siatki.
        /// </summary>
        /// <param name="sublist">Siatka.</param>
        private static void FocusOnEditableColumns(OpGridBasedSublistControl sublist)
        {
            // Acts only while a cell editor is open. It reloads the editor from the row and puts
            // the caret after the text.
            if (sublist.GridView.ActiveEditor != null && sublist.GridView.IsEditing)
            {
                sublist.GridView.RefreshEditor(true);

                var textEdit = sublist.GridView.ActiveEditor as TextEdit;
                if (textEdit != null)
                    textEdit.SelectionStart = textEdit.Text.Length;
            }
        }

		#endregion Focus on Editable Columns

		#region CustomColumns

		private void ValuesStyles()
		{
			// No focused column row means no dialog. The dialog gets the row's style collection
			// and the ColumnInfo of every current field.
			UserColumnInfo userColumnInfo = uxUserColumnsSublist.GridView.GetFocusedRow() as UserColumnInfo;
			if (userColumnInfo == null) return;
			using (var userColumnStyleView = new UserColumnStyleView(Context, userColumnInfo.Styles, GetCurrentFields()))
			{
				Context.ViewManager.ShowDialog(this, userColumnStyleView);
			}
		}

		private DXMenuItem ColumnStyle()
		{
			// The item is built on first call and the same instance is returned after that.
			return columnStyle ?? (columnStyle = new DXMenuItem(
				UserColumnsSettingsViewResources.ColumnsSublistValueStyleMenuItem,
				ColumnStyleButtonClick, Resources.Cechy16));
		}

		private void uxUserColumnsSublist_GridViewCustomSublistMenuItems(object sender, CustomSublistMenuItemsEventArgs e)
		{
			// The style entry is offered only when the row is not being edited, and is disabled
			// when the edit button is read-only.
			if (!uxUserColumnsSublist.GridView.IsCurrentRowEditing)
			{
				ColumnStyle().Enabled = !uxUserColumnsSublist.EditButton.ReadOnly;
				e.Items.Add(ColumnStyle());
			}
		}

		private void uxUserColumnsSublist_EditButtonReadOnlyChanged(object sender, EventArgs e)
		{
			// Keeps the style button's read-only state equal to the edit button's.
			uxColumnStyleButton.ReadOnly = uxUserColumnsSublist.EditButton.ReadOnly;
		}

		private void uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			UserColumnInfo userColumnInfo = uxUserColumnsSublist.GridView.GetFocusedRow() as UserColumnInfo;
			if (userColumnInfo == null) return;
			// The dialog starts with the row's current format type and string; only OK writes both
			// back and reopens the cell editor.
			var displayFormatEditView = new UserColumnDisplayFormatEditView(Context, userColumnInfo.DisplayFormatType, userColumnInfo.DisplayFormatString);
			if (Context.ViewManager.ShowDialog(this, displayFormatEditView) == DialogResult.OK)
			{
				userColumnInfo.DisplayFormatType = displayFormatEditView.FormatType;
				userColumnInfo.DisplayFormatString = displayFormatEditView.FormatString;
				uxUserColumnsSublist.GridView.ShowEditor();
			}
		}

		#endregion CustomColumns

		#region Validation
		private void uxUserColumnsSublist_GridViewValidateColumnValue(object sender, ValidateListColumnValueEventArgs e)
		{
			// A row may not take its style from a column whose style chain already holds this row.
			// Example: row X chooses Y while Y's TotalStyleByColumns contains X's alias, so the
			// value is rejected with Y's caption.
			if (e.Column == uxUserColumnsStyleByColumn)
			{
				// An open editor's value is preferred to the stored one, so the check sees what is
				// being typed; an empty choice is always accepted.
				string column = ((e.Editor != null ? e.Editor.EditValue : e.Value) as string);
				if (!string.IsNullOrEmpty(column))
				{
					// Here e.Item carries the row handle, which is turned back into the column
					// row.
					UserColumnInfo currentRow = uxUserColumnsSublist.GridView.GetRow((int) e.Item) as UserColumnInfo;
					if (currentRow != null)
					{
						// The chosen value is an alias (the drop-down's ValueMember), so the
						// target row is found by Alias.
						UserColumnInfo dataRow = this.ListCustomizationInfo.ColumnsInfo.FirstOrDefault(info => info.Alias == column);
						if (dataRow != null && dataRow.TotalStyleByColumns.Contains(currentRow.Alias))
						{
							string errorMessage = string.Format(UserColumnsSettingsViewResources.ColumnStyleAlreadyUsed, dataRow.Caption);
							e.ErrorText = errorMessage;
							e.Valid = false;
						}
					}
				}
			}
			else if (e.Column == uxUserColumnsDataExpressionColumn)
			{
				string message;
				if (!IsExpressionValid(e, out message))
				{
					e.ErrorText = message;
					e.Valid = false;
				}
			}
		}

		private void uxUserTablesSublist_GridViewValidateColumnValue(object sender, ValidateListColumnValueEventArgs e)
		{
			// Both join and full expression columns are checked, other table columns are not.
			if (e.Column == uxUserTablesJoinExpressionColumn || e.Column == uxUserTablesFullExpressionColumn)
			{
				string message;
				if (!IsExpressionValid(e, out message))
				{
					e.ErrorText = message;
					e.Valid = false;
				}
			}
		}

		private bool IsExpressionValid(ValidateListColumnValueEventArgs e, out string err)
		{
			err = null;
			// An open editor's value is preferred to the stored one, as in the column validation.
			string expression = ((e.Editor != null ? e.Editor.EditValue : e.Value) as string);
			string errorMessage;

			if (SqlValidator.ValidateSqlQuery(expression, out errorMessage))
			{
				return true;
			}
			else
			{
				// The exception is created only for its formatted message text; it is not thrown.
				err = new OptimaMessageException(OptimaMessageId.ErrorInSqlExpression,
					new MessageParameter(MessageParameters.Message, errorMessage)).Message;
				return false;
			}
		}

		#endregion Validation
		#region Syntax

		/// <summary>
		/// Only a DbException becomes a warning and false; other exceptions go to the caller.
		/// Success clears expressionChanged, and display chooses whether a confirmation is shown.
		/// </summary>
		private bool InternalTestSyntax(bool display)
		{
			bool success = false;
			try
			{
				defListDataProvider.TestCustomizedQuerySyntax(currentNonCustomizedFieldNames);
				success = true;
			}
			catch (DbException x)
			{
				Context.ViewManager.ShowMessage(MessageType.Warning, x.Message, UserColumnsSettingsViewResources.SqlError, MessageButtons.OK);
			}
			if (success)
			{
				if (display)
				{
					Context.ViewManager.ShowMessage(MessageType.Information, UserColumnsSettingsViewResources.QueryCorrect);
				}
				expressionChanged = false;

				return true;
			}
			return false;
		}

		private void uxTestSyntax_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// An explicit test always reports success to the user.
			InternalTestSyntax(true);
		}

		#endregion Syntax

		#region Performance

		/// <summary>
		/// Clicked the test expression button.
		/// </summary>
		/// <param name="sender">The object triggering event.</param>
		/// <param name="e">The method arguments</param>
		private void uxTestExpressionButton_Click(object sender, EventArgs e)
		{
			TestPerformance();
		}

		/// <summary>
		/// Clicked the test performance popup item.
		/// </summary>
		/// <param name="sender">The object triggering event.</param>
		/// <param name="e">The method arguments</param>
		private void uxTestPerformance_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			TestPerformance();
		}

		private void TestPerformance()
		{
            // The test runs as log work: the log calls RunPerformanceTest, and the progress window
            // closes itself at the end.
            var log = presenter.Context.LogManager.Start(UserColumnsSettingsViewResources.PerformanceChecking);
			log.Advise(RunPerformanceTest);

			presenter.Context.LogManager.OpenProgress(log, this, OpenProgressOptions.Default | OpenProgressOptions.AutoClose);
		}

		/// <summary>
		/// Runs the default query and then the customized query. A failure in the first does not
		/// stop the second, and each error goes into its own log level.
		/// </summary>
		private void RunPerformanceTest(ILog log)
		{
			log.OpenLevel(UserColumnsSettingsViewResources.PerformanceChecking);
            var stopwatch = new StopWatcher();
			try
			{
				stopwatch.Start();
				defListDataProvider.TestLoadDefaultData(currentNonCustomizedFieldNames);
				stopwatch.Stop();

				string time = FormatElapsedSeconds(stopwatch.Elapsed.TotalSeconds);
				log.Append(EventType.Information, string.Format(UserColumnsSettingsViewResources.PerformanceCheckingDefaultQuery, time));
			}
			catch (DbException x)
			{
				log.OpenLevel(UserColumnsSettingsViewResources.PerformanceCheckingDefaultQuerySqlError);
				log.Append(x);
				log.CloseLevel(LogCloseLevelType.Success);
			}

			try
			{
				stopwatch.Start();
				defListDataProvider.TestLoadCustomizedData(currentNonCustomizedFieldNames);
				stopwatch.Stop();
				
				// Only a customized load that succeeds clears expressionChanged, so a later save
				// skips the syntax test.
				expressionChanged = false;
				string time = FormatElapsedSeconds(stopwatch.Elapsed.TotalSeconds);
				log.Append(EventType.Information, string.Format(UserColumnsSettingsViewResources.PerformanceCheckingCustomQuery, time));
			}
			catch (DbException x)
			{
				log.OpenLevel(UserColumnsSettingsViewResources.PerformanceCheckingCustomQuerySqlError);
				log.Append(x);
				log.CloseLevel(LogCloseLevelType.Success);
			}

			// Closes all levels still open, including the one opened at the start.
			log.CloseLevels(LogCloseLevelType.Success);
		}

		private static string FormatElapsedSeconds(double value)
		{
			// Convert.ToInt32 rounds to the nearest integer, halves to even. Example: 0.4 and 0.5
			// give 0, shown as "<1"; 0.7 gives 1; 2.5 gives 2.
			int valueInt = Convert.ToInt32(value);
			return valueInt > 0
				? valueInt.ToString(CultureInfo.InvariantCulture)
				: "<1";
		}

        #endregion

        #region Import / Export

        private void ExportButton_Click(object sender, EventArgs e)
        {
            // Export is refused unless the current query passes the syntax test; the test's own
            // warning comes before the error message.
            if (InternalTestSyntax(false) == false)
            {
                Context.ViewManager.ShowMessage(MessageType.Error, UserColumnsSettingsViewResources.ExportSyntaxError);
                return;
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The whole current customization is written as XML, replacing any existing file.
                string data = ListCustomizationInfo.ToXml();
                File.WriteAllText(saveFileDialog.FileName, data);
            }
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            // Nothing changes unless a file is chosen.
            if (openFileDialog.ShowDialog() != DialogResult.OK) return;

            string data = File.ReadAllText(openFileDialog.FileName);
            ListCustomizationInfo fileSettings = ListCustomizationInfo.FromXml(data);
            // A file made for another context, procedure or sublist needs a Yes from the user.
            // Settings that match on all three are applied without asking.
            if (fileSettings.ContextId != ListCustomizationInfo.ContextId ||
                fileSettings.ProcedureId != ListCustomizationInfo.ProcedureId ||
                fileSettings.SublistName != ListCustomizationInfo.SublistName)
            {
                string message;
                // The wording depends on how the file's list can be named: by sublist name first,
                // then by context when the list uses contexts, otherwise by procedure only. An
                // unknown procedure id gets a generic message.
                if (Enum.IsDefined(typeof(ProcedureId), fileSettings.ProcedureId))
                {
                    var uiName = presenter.Context.ProcedureInfoManager.GetProcedure(fileSettings.ProcedureId).UiName;
                    if (!string.IsNullOrEmpty(fileSettings.SublistName))
                    {
                        message = string.Format(UserColumnsSettingsViewResources.ImportAnotherSublist,
                                                uiName, fileSettings.SublistName);
                    }
                    else if (fileSettings.IsContextable)
                    {
                        message = string.Format(UserColumnsSettingsViewResources.ImportAnotherListWithContext,
                                                uiName, fileSettings.ContextId);
                    }
                    else
                    {
                        message = string.Format(UserColumnsSettingsViewResources.ImportAnotherList, uiName);
                    }
                }
                else
                {
                    message = UserColumnsSettingsViewResources.ImportUnknownList;
                }

                if (Context.ViewManager.ShowMessage(MessageType.YesNo, message) != DialogResult.Yes) return;
            }

            // Kept so that a failed import can be undone by putting this exact instance back.
            ListCustomizationInfo originalListInfo = this.ListCustomizationInfo;
            // The file is merged into a clone, so the current settings stay untouched until the
            // merged result is chosen.
            ListCustomizationInfo mergedListInfo = originalListInfo.Clone();
            mergedListInfo.Merge(fileSettings);
            ListCustomizationInfo = mergedListInfo;

            // The merged settings must be bound and pushed to the provider before the syntax test
            // can check them.
            FillGrids();
            if (InternalTestSyntax(false) == false)
            {
                Context.ViewManager.ShowMessage(MessageType.Error, UserColumnsSettingsViewResources.ImportSyntaxError);
                // The original instance goes back through the setter, and FillGrids pushes its
                // expressions to the provider again.
                ListCustomizationInfo = originalListInfo;
                FillGrids();
            }
        }

		#endregion Import / Export

		#region Tables Grid

		private void FullExpressionMaximiseControls(object sender, EventArgs e)
		{
			// Runs whenever the show-default-tables check box changes.
			UpdateGroupsVisibility();
		}

		private void uxUserColumnsSublist_GridViewCellEditing(object sender, SublistCellEditingEventArgs e)
		{
			// The dropped field name is copied only during a drop, never for a normal edit.
			if (fieldDropping && !string.IsNullOrEmpty(dragField))
			{
				CellEditing(e);
			}
			// A click on Visible is cancelled for rows that are not Available, so an unavailable
			// column cannot be shown.
			if (e.Context == SublistCellEditingContext.ClickEdit &&
			    OpGridColumn.ColumnEquals(e.Column, uxUserColumnsVisibleColumn) &&
			    !((UserColumnInfo) e.Item).Available)
			{
				e.Cancel = true;
			}
		}

		private void uxUserColumnsSublist_GridViewRowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			if (OpGridColumn.ColumnEquals(e.Column, uxUserColumnsVisibleColumn))
			{
				// Unavailable rows get the read-only style in the Visible cell, the same rows
				// whose Visible clicks CellEditing cancels.
				var item = uxUserColumnsSublist.GridView.GetRow(e.RowHandle) as UserColumnInfo;
				if (item != null && !item.Available)
				{
					ListRowStyle style = ListRowStyle.ReadOnlyCell;
					style.Apply(e.Appearance);
				}
			}
		}

		private void uxUserColumnAvailableChecked_CheckedChanged(object sender, EventArgs e)
		{
			// Commits the Available check box at once, so the row's value is current for the
			// Visible checks without leaving the cell.
			uxUserColumnsSublist.GridView.PostEditor();
		}

		#endregion Tables Grid

		#region Menu & Expression

		private void ShowStandardDynamicVariablesMenu()
		{
			// Reads the names once; the submenu is disabled when there are none. Each entry is an
			// item that inserts its text.
			IEnumerable<string> standardDynamicVariables = defListDataProvider.GetStandardDynamicVariableNames();
			string[] tabDynamicVariables = standardDynamicVariables as string[] ?? standardDynamicVariables.ToArray();
			standardDynamicVariablesMenu = new DXSubMenuItem(UserColumnsSettingsViewResources.StandardDynamicVariables)
			{
				BeginGroup = true,
				Enabled = tabDynamicVariables.Length > 0
			};

			// One insert item per name, in the order the provider returns them.
			foreach (string var in tabDynamicVariables)
			{
				standardDynamicVariablesMenu.Items.Add(new InsertTextMenuItem(var));
			}
		}

		private void ShowDynamicFilterVariablesMenu()
		{
			// Same pattern as the standard variables, without a group separator before the
			// submenu.
			IEnumerable<string> filterDynamicVariables = defListDataProvider.GetFilterDynamicVariableNames();
			string[] columnDynamicVariables = filterDynamicVariables as string[] ?? filterDynamicVariables.ToArray();

			filterDynamicVariablesMenu = new DXSubMenuItem(UserColumnsSettingsViewResources.FilterDynamicVariables)
			{
				Enabled = columnDynamicVariables.Length > 0
			};

			foreach (string var in columnDynamicVariables)
                filterDynamicVariablesMenu.Items.Add(new InsertTextMenuItem(var));
        }

		private void SetStandardDynamicVariableMenu()
		{
			// Each submenu is built only if it does not exist yet, so repeated calls create no
			// duplicates.
			if (standardDynamicVariablesMenu == null)
			{
				ShowStandardDynamicVariablesMenu();
			}
			if (filterDynamicVariablesMenu == null)
			{
				ShowDynamicFilterVariablesMenu();
			}
		}

        /// <summary>
        /// The same two submenu instances are shared by every editor. They are added to a menu only
        /// once, and all their items are pointed at the editor that opens the menu.
        /// </summary>
        private void AddDynamicVariablesInTextOperation(DXMenuItemCollection menuCollection, TextEdit editor)
        {
            if (!menuCollection.Contains(standardDynamicVariablesMenu))
            {
                menuCollection.Add(standardDynamicVariablesMenu);
            }

            foreach (InsertTextMenuItem itemMenu in standardDynamicVariablesMenu.Items)
                itemMenu.SetTextEditor(editor);

            if (!menuCollection.Contains(filterDynamicVariablesMenu))
                menuCollection.Add(filterDynamicVariablesMenu);

            foreach (InsertTextMenuItem itemMenu in filterDynamicVariablesMenu.Items)
                itemMenu.SetTextEditor(editor);
        }

        private void UserColumnsSublistSetSublistEntityType_PopupBeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
        {
            // The sender is the text editor whose menu is opening, so its insert items target that
            // editor.
            AddDynamicVariablesInTextOperation(e.Menu.Items, (TextEdit) sender);
        }

        private void UserColumnsSublistSetFullExpression_PopupBeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
        {
            AddDynamicVariablesInTextOperation(e.Menu.Items, (TextEdit)sender);
        }

        private void UserColumnsSublistSetDisplayFormatString_PopupBeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
        {
            AddDynamicVariablesInTextOperation(e.Menu.Items, (TextEdit)sender);
        }

        #endregion Menu & Expression

		#endregion Methods

		#region Component Designer generated code

		/// <summary>
		/// Container for designer components; disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private OpGroup uxCurrentColumnsGroup;
		private OpGroup uxDefaultTablesGroup;
		private OpGroup uxUserColumnsGroup;
		private OpGroup uxUserTablesGroup;
		private OpGroup uxResultQueryGroup;
		private OpPanel uxMainPanel;
		private OpListBox uxCurrentColumnsList;
		private OpTextArea uxDefaultTablesTextArea;
		private OpGridBasedSublistControl uxUserColumnsSublist;
		private OpGridBasedSublistControl uxUserTablesSublist;
		private OpTextArea uxResultQueryTextArea;
		private OpRibbonButton uxTestSyntaxPopupItem;
		private OpRibbonButton uxTestPerformancePopupItem;
		private OpDropDownButton uxTestExpressionButton;
		private OpPopupMenu uxTestExpressionPopupMenu;
		private OpGridColumn uxUserTablesNameColumn;
		private OpGridColumn uxUserTablesJoinExpressionColumn;
		private OpGridColumn uxUserTablesFullExpressionColumn;
		/// <summary>
		/// Keeps each group at set proportions of the panel; UpdateGroupsVisibility changes the
		/// current-columns group's stretch at run time.
		/// </summary>
		private OpAdvancedAnchorer advancedAnchorer;
		private OpGridColumn uxUserTablesIndexColumn;
		/// <summary>
		/// The designer sets both limits to 1; TablesListChanged raises the maximum to the number
		/// of tables.
		/// </summary>
		private OpSpinRepositoryItem uxUserTablesIndexSpinRepositoryItem;
		private OpGridColumn uxUserColumnsCaptionColumn;
		private OpGridColumn uxUserColumnsDataExpressionColumn;
		private OpGridColumn uxUserColumnsDisplayFormatTypeColumn;
		private OpGridColumn uxUserColumnsDisplayFormatStringColumn;
		private OpGridColumn uxUserColumnsVisibleColumn;
		private OpGridColumn uxUserColumnsAvailableColumn;
		private OpGridColumn uxUserColumnsDescriptionColumn;
		private OpListValidationProvider uxListValidationProvider;
		private OpDropDownRepositoryItem uxUserColumnsDisplayFormatTypeDropDownRepositoryItem;
		private OpCheckBoxRepositoryItem uxUserColumnsAvailableColumnCheckBoxRepositoryItem;
		private OpButton uxExportButton;
		private OpButton uxImportButton;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private OpTextBoxRepositoryItem uxUserTablesNameColumnTextBoxRepositoryItem;
		private OpTextBoxRepositoryItem uxUserTablesJoinExpressionColumnTextBoxRepositoryItem;
		private OpTextBoxRepositoryItem uxUserColumnsCaptionColumnTextBoxRepositoryItem;
		private OpTextBoxRepositoryItem uxUserColumnsDescriptionColumnTextBoxRepositoryItem;
		private OpCheckBox uxShowDefaultTables;
		private OpCheckBoxRepositoryItem uxUserColumnsVisibleColumnCheckBoxRepositoryItem;
		private OpDropDownTextEditRepositoryItem uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem;
		private OpButton uxColumnStyleButton;
		private OpGridColumn uxUserColumnsStyleByColumn;
		private OpMultiColumnDropDownRepositoryItem uxUserColumnsStyleByColumnDropDownRepositoryItem;
		private OpButtonEditRepositoryItem uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem;

		/// <summary>
		/// Builds the controls and wires the handlers used above: drag and drop on the field list
		/// and the columns grid, cell editing, validation, style and deletion on both grids,
		/// duplicate handling, the dynamic-variable menus on the expression editors, the test
		/// drop-down, and import and export.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(UserColumnsSettingsView));
			this.uxUserColumnsSublist = new OpGridBasedSublistControl();
			this.uxColumnStyleButton = new OpButton();
			this.uxUserColumnsDisplayFormatTypeDropDownRepositoryItem = new OpDropDownRepositoryItem();
			this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem = new OpCheckBoxRepositoryItem();
			this.uxUserColumnsCaptionColumnTextBoxRepositoryItem = new OpTextBoxRepositoryItem();
			this.uxUserColumnsDescriptionColumnTextBoxRepositoryItem = new OpTextBoxRepositoryItem();
			this.uxUserColumnsVisibleColumnCheckBoxRepositoryItem = new OpCheckBoxRepositoryItem();
			this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem = new OpDropDownTextEditRepositoryItem();
			this.uxUserColumnsStyleByColumnDropDownRepositoryItem = new OpMultiColumnDropDownRepositoryItem();
			this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem = new OpButtonEditRepositoryItem();
			this.uxUserColumnsCaptionColumn = new OpGridColumn();
			this.uxUserColumnsDataExpressionColumn = new OpGridColumn();
			this.uxUserColumnsDisplayFormatTypeColumn = new OpGridColumn();
			this.uxUserColumnsDisplayFormatStringColumn = new OpGridColumn();
			this.uxUserColumnsVisibleColumn = new OpGridColumn();
			this.uxUserColumnsAvailableColumn = new OpGridColumn();
			this.uxUserColumnsStyleByColumn = new OpGridColumn();
			this.uxUserColumnsDescriptionColumn = new OpGridColumn();
			this.uxUserTablesSublist = new OpGridBasedSublistControl();
			this.uxShowDefaultTables = new OpCheckBox();
			this.uxUserTablesIndexSpinRepositoryItem = new OpSpinRepositoryItem();
			this.uxUserTablesNameColumnTextBoxRepositoryItem = new OpTextBoxRepositoryItem();
			this.uxUserTablesJoinExpressionColumnTextBoxRepositoryItem = new OpTextBoxRepositoryItem();
			this.uxUserTablesIndexColumn = new OpGridColumn();
			this.uxUserTablesNameColumn = new OpGridColumn();
			this.uxUserTablesJoinExpressionColumn = new OpGridColumn();
			this.uxUserTablesFullExpressionColumn = new OpGridColumn();
			this.uxCurrentColumnsGroup = new OpGroup();
			this.uxCurrentColumnsList = new OpListBox();
			this.uxDefaultTablesGroup = new OpGroup();
			this.uxDefaultTablesTextArea = new OpTextArea();
			this.uxUserColumnsGroup = new OpGroup();
			this.uxUserTablesGroup = new OpGroup();
			this.uxResultQueryGroup = new OpGroup();
			this.uxResultQueryTextArea = new OpTextArea();
			this.uxMainPanel = new OpPanel();
			this.uxTestExpressionButton = new OpDropDownButton();
			this.uxTestExpressionPopupMenu = new OpPopupMenu(this.components);
			this.uxTestSyntaxPopupItem = new OpRibbonButton();
			this.uxTestPerformancePopupItem = new OpRibbonButton();
			this.advancedAnchorer = new OpAdvancedAnchorer(this.components);
			this.uxListValidationProvider = new OpListValidationProvider();
			this.uxImportButton = new OpButton();
			this.uxExportButton = new OpButton();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsSublist)).BeginInit();
			this.uxUserColumnsSublist.FlowLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsSublist.Grid)).BeginInit();
			this.uxUserColumnsSublist.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsDisplayFormatTypeDropDownRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsCaptionColumnTextBoxRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsDescriptionColumnTextBoxRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsVisibleColumnCheckBoxRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsStyleByColumnDropDownRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesSublist)).BeginInit();
			this.uxUserTablesSublist.FlowLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesSublist.Grid)).BeginInit();
			this.uxUserTablesSublist.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxShowDefaultTables)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxShowDefaultTables.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesIndexSpinRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesNameColumnTextBoxRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesJoinExpressionColumnTextBoxRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCurrentColumnsGroup)).BeginInit();
			this.uxCurrentColumnsGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxCurrentColumnsList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDefaultTablesGroup)).BeginInit();
			this.uxDefaultTablesGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxDefaultTablesTextArea.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsGroup)).BeginInit();
			this.uxUserColumnsGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesGroup)).BeginInit();
			this.uxUserTablesGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxResultQueryGroup)).BeginInit();
			this.uxResultQueryGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxResultQueryTextArea.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).BeginInit();
			this.uxMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxTestExpressionPopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.advancedAnchorer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxListValidationProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// uxSaveButton
			// 
			resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
			this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
			this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			// 
			// uxCancelButton
			// 
			resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			// 
			// ribbon items
			// 
			this.uxToolButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxToolButtonItem.ImageOptions.Image")));
			this.uxToolButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxToolButtonItem.ImageOptions.LargeImage")));
			this.uxPrintButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPrintButtonItem.ImageOptions.Image")));
			this.uxPrintButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxPrintButtonItem.ImageOptions.LargeImage")));
			this.uxMailButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxMailButtonItem.ImageOptions.Image")));
			this.uxMailButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxMailButtonItem.ImageOptions.LargeImage")));
			this.uxSmsButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSmsButtonItem.ImageOptions.Image")));
			this.uxSmsButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxSmsButtonItem.ImageOptions.LargeImage")));
			this.uxAnalysesButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnalysesButtonItem.ImageOptions.Image")));
			this.uxAnalysesButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxAnalysesButtonItem.ImageOptions.LargeImage")));
			this.uxAnalysesBiButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnalysesBiButtonItem.ImageOptions.Image")));
			this.uxAnalysesBiButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxAnalysesBiButtonItem.ImageOptions.LargeImage")));
			this.uxExportToExcelButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxExportToExcelButtonItem.ImageOptions.Image")));
			this.uxExportToExcelButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxExportToExcelButtonItem.ImageOptions.LargeImage")));
			this.uxPreviewButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPreviewButtonItem.ImageOptions.Image")));
			this.uxPreviewButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxPreviewButtonItem.ImageOptions.LargeImage")));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxColumnStyleButton, resources.GetString("uxColumnStyleButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxImportButton, resources.GetString("uxImportButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxExportButton, resources.GetString("uxExportButton.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				this.uxTestSyntaxPopupItem,
				this.uxTestPerformancePopupItem});
			this.uxRibbon.MaxItemId = 1000011;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxUserColumnsSublist
			// 
			this.uxUserColumnsSublist.AddButton.Image = "Dodaj32";
			this.uxUserColumnsSublist.AddButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUserColumnsSublist.AddButton.ImageOptions.Image")));
			this.uxUserColumnsSublist.AddButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			resources.ApplyResources(this.uxUserColumnsSublist.AddButton, "uxUserColumnsSublist.AddButton");
			this.uxUserColumnsSublist.ButtonPosition = SublistButtonPosition.Bottom;
			this.uxUserColumnsSublist.ContainerControl = this;
			this.uxUserColumnsSublist.DefaultAddMode = ListAddMode.InPlace;
			this.uxUserColumnsSublist.DefaultEditMode = ListEditMode.InPlace;
			this.uxUserColumnsSublist.FlowLayoutPanel.Controls.Add(this.uxColumnStyleButton);
			this.uxUserColumnsSublist.FlowLayoutPanel.SetFlowBreak(this.uxUserColumnsSublist.DeleteButton, true);
			this.uxUserColumnsSublist.DeleteButton.Image = "Usun32";
			this.uxUserColumnsSublist.DeleteButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUserColumnsSublist.DeleteButton.ImageOptions.Image")));
			this.uxUserColumnsSublist.DeleteButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			resources.ApplyResources(this.uxUserColumnsSublist.DeleteButton, "uxUserColumnsSublist.DeleteButton");
			resources.ApplyResources(this.uxUserColumnsSublist, "uxUserColumnsSublist");
			this.uxUserColumnsSublist.FlowLayoutPanel.SetFlowBreak(this.uxUserColumnsSublist.EditButton, true);
			this.uxUserColumnsSublist.EditButton.Image = "Lupa32";
			this.uxUserColumnsSublist.EditButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUserColumnsSublist.EditButton.ImageOptions.Image")));
			this.uxUserColumnsSublist.EditButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			resources.ApplyResources(this.uxUserColumnsSublist.EditButton, "uxUserColumnsSublist.EditButton");
			this.uxUserColumnsSublist.EditButton.ReadOnlyChanged += new System.EventHandler(this.uxUserColumnsSublist_EditButtonReadOnlyChanged);
			this.uxUserColumnsSublist.Grid.AllowDrop = true;
			this.uxUserColumnsSublist.Grid.ContainerControl = this;
			this.uxUserColumnsSublist.Grid.MainView = this.uxUserColumnsSublist.GridView;
			this.uxUserColumnsSublist.Grid.PersistenceMode = ControlSettingPersistenceMode.Never;
			this.uxUserColumnsSublist.Grid.RepositoryItems.AddRange(new RepositoryItem[] {
				this.uxUserColumnsDisplayFormatTypeDropDownRepositoryItem,
				this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem,
				this.uxUserColumnsCaptionColumnTextBoxRepositoryItem,
				this.uxUserColumnsDescriptionColumnTextBoxRepositoryItem,
				this.uxUserColumnsVisibleColumnCheckBoxRepositoryItem,
				this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem,
				this.uxUserColumnsStyleByColumnDropDownRepositoryItem,
				this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem});
			this.uxUserColumnsSublist.GridView.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.uxUserColumnsSublist.GridView.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.uxUserColumnsSublist.GridView.ColumnPanelRowHeight = 40;
			this.uxUserColumnsSublist.GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.uxUserColumnsCaptionColumn,
				this.uxUserColumnsDataExpressionColumn,
				this.uxUserColumnsDisplayFormatTypeColumn,
				this.uxUserColumnsDisplayFormatStringColumn,
				this.uxUserColumnsVisibleColumn,
				this.uxUserColumnsAvailableColumn,
				this.uxUserColumnsStyleByColumn,
				this.uxUserColumnsDescriptionColumn});
			this.uxUserColumnsSublist.GridView.GridControl = this.uxUserColumnsSublist.Grid;
			this.uxUserColumnsSublist.GridView.Name = "GridView";
			this.uxUserColumnsSublist.GridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
			this.uxUserColumnsSublist.GridView.CellEditing += new System.EventHandler<SublistCellEditingEventArgs>(this.uxUserColumnsSublist_GridViewCellEditing);
			this.uxUserColumnsSublist.GridView.CustomSublistMenuItems += new System.EventHandler<CustomSublistMenuItemsEventArgs>(this.uxUserColumnsSublist_GridViewCustomSublistMenuItems);
			this.uxUserColumnsSublist.GridView.ValidateColumnValue += new System.EventHandler<ValidateListColumnValueEventArgs>(this.uxUserColumnsSublist_GridViewValidateColumnValue);
			this.uxUserColumnsSublist.GridView.RowCellStyle += new RowCellStyleEventHandler(this.uxUserColumnsSublist_GridViewRowCellStyle);
			this.uxUserColumnsSublist.Grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.uxUserColumnsSublist.GridView});
			this.uxUserColumnsSublist.Grid.DragDrop += new System.Windows.Forms.DragEventHandler(this.UserColumnsSublistControl_GridViewDragDrop);
			this.uxUserColumnsSublist.Grid.DragOver += new System.Windows.Forms.DragEventHandler(this.UserColumnsSublistControl_GridViewDragOver);
			this.uxUserColumnsSublist.InPlaceEditType = InPlaceEditType.Object;
			resources.ApplyResources(this.uxUserColumnsSublist.MultiInsertButton, "uxUserColumnsSublist.MultiInsertButton");
			this.uxUserColumnsSublist.MultiInsertButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUserColumnsSublist.MultiInsertButton.ImageOptions.Image")));
			this.uxUserColumnsSublist.MultiInsertButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			this.uxUserColumnsSublist.Name = "uxUserColumnsSublist";
			this.uxUserColumnsSublist.ItemsDeleting += new System.EventHandler<ComSublistItemsDeletingEventArgs>(this.uxUserColumnsSublist_ItemsDeleting);
			// 
			// uxColumnStyleButton
			// 
			this.uxColumnStyleButton.Image = "Cechy32";
			this.uxColumnStyleButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxColumnStyleButton.ImageOptions.Image")));
			resources.ApplyResources(this.uxColumnStyleButton, "uxColumnStyleButton");
			this.uxColumnStyleButton.Name = "uxColumnStyleButton";
			this.uxColumnStyleButton.Click += new System.EventHandler(this.ColumnStyleButtonClick);
			// 
			// uxUserColumnsDisplayFormatTypeDropDownRepositoryItem
			// 
			resources.ApplyResources(this.uxUserColumnsDisplayFormatTypeDropDownRepositoryItem, "uxUserColumnsDisplayFormatTypeDropDownRepositoryItem");
			this.uxUserColumnsDisplayFormatTypeDropDownRepositoryItem.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("uxUserColumnsDisplayFormatTypeDropDownRepositoryItem.Buttons"))))});
			this.uxUserColumnsDisplayFormatTypeDropDownRepositoryItem.Name = "uxUserColumnsDisplayFormatTypeDropDownRepositoryItem";
			// 
			// uxUserColumnsAvailableColumnCheckBoxRepositoryItem
			// 
			resources.ApplyResources(this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem, "uxUserColumnsAvailableColumnCheckBoxRepositoryItem");
			this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem.Name = "uxUserColumnsAvailableColumnCheckBoxRepositoryItem";
			this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem.ValueChecked = true;
			this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem.ValueUnchecked = false;
			this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem.CheckedChanged += new System.EventHandler(this.uxUserColumnAvailableChecked_CheckedChanged);
			// 
			// uxUserColumnsCaptionColumnTextBoxRepositoryItem
			// 
			resources.ApplyResources(this.uxUserColumnsCaptionColumnTextBoxRepositoryItem, "uxUserColumnsCaptionColumnTextBoxRepositoryItem");
			this.uxUserColumnsCaptionColumnTextBoxRepositoryItem.MaxLength = 50;
			this.uxUserColumnsCaptionColumnTextBoxRepositoryItem.Name = "uxUserColumnsCaptionColumnTextBoxRepositoryItem";
			// 
			// uxUserColumnsDescriptionColumnTextBoxRepositoryItem
			// 
			resources.ApplyResources(this.uxUserColumnsDescriptionColumnTextBoxRepositoryItem, "uxUserColumnsDescriptionColumnTextBoxRepositoryItem");
			this.uxUserColumnsDescriptionColumnTextBoxRepositoryItem.MaxLength = 200;
			this.uxUserColumnsDescriptionColumnTextBoxRepositoryItem.Name = "uxUserColumnsDescriptionColumnTextBoxRepositoryItem";
			// 
			// uxUserColumnsVisibleColumnCheckBoxRepositoryItem
			// 
			resources.ApplyResources(this.uxUserColumnsVisibleColumnCheckBoxRepositoryItem, "uxUserColumnsVisibleColumnCheckBoxRepositoryItem");
			this.uxUserColumnsVisibleColumnCheckBoxRepositoryItem.Name = "uxUserColumnsVisibleColumnCheckBoxRepositoryItem";
			this.uxUserColumnsVisibleColumnCheckBoxRepositoryItem.ValueChecked = true;
			this.uxUserColumnsVisibleColumnCheckBoxRepositoryItem.ValueUnchecked = false;
			// 
			// uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem
			// 
			resources.ApplyResources(this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem, "uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem");
			this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem.Buttons"))))});
			this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem.MaxLength = 2000;
			this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem.Name = "uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem";
			this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem.PopupBeforeShowMenu += new BeforeShowMenuEventHandler(this.UserColumnsSublistSetFullExpression_PopupBeforeShowMenu);
			this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem.BeforeShowMenu += new BeforeShowMenuEventHandler(this.UserColumnsSublistSetSublistEntityType_PopupBeforeShowMenu);
			// 
			// uxUserColumnsStyleByColumnDropDownRepositoryItem
			// 
			this.uxUserColumnsStyleByColumnDropDownRepositoryItem.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources(this.uxUserColumnsStyleByColumnDropDownRepositoryItem, "uxUserColumnsStyleByColumnDropDownRepositoryItem");
			this.uxUserColumnsStyleByColumnDropDownRepositoryItem.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Buttons"))))});
			this.uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns.AddRange(new LookUpColumnInfo[] {
				new OpMultiColumnDropDownColumnInfo(resources.GetString("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns"), resources.GetString("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns1"), ((int)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns3"))), resources.GetString("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns4"), ((bool)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns7")))),
				new OpMultiColumnDropDownColumnInfo(resources.GetString("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns8"), resources.GetString("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns9"), ((int)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns10"))), ((DevExpress.Utils.FormatType)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns11"))), resources.GetString("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns12"), ((bool)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns13"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns14"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("uxUserColumnsStyleByColumnDropDownRepositoryItem.Columns15"))))});
			this.uxUserColumnsStyleByColumnDropDownRepositoryItem.DisplayMember = "Caption";
			this.uxUserColumnsStyleByColumnDropDownRepositoryItem.Name = "uxUserColumnsStyleByColumnDropDownRepositoryItem";
			this.uxUserColumnsStyleByColumnDropDownRepositoryItem.TextEditStyle = TextEditStyles.Standard;
			this.uxUserColumnsStyleByColumnDropDownRepositoryItem.ValueMember = "Alias";
			// 
			// uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem
			// 
			resources.ApplyResources(this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem, "uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem");
			this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem.MaxLength = 20;
			this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem.Name = "uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem";
			this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem.ButtonClick += new ButtonPressedEventHandler(this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem_ButtonClick);
			// 
			// uxUserColumnsCaptionColumn
			// 
			resources.ApplyResources(this.uxUserColumnsCaptionColumn, "uxUserColumnsCaptionColumn");
			this.uxUserColumnsCaptionColumn.ColumnEdit = this.uxUserColumnsCaptionColumnTextBoxRepositoryItem;
			this.uxUserColumnsCaptionColumn.FieldName = "Caption";
			this.uxUserColumnsCaptionColumn.Name = "uxUserColumnsCaptionColumn";
			this.uxUserColumnsCaptionColumn.OptionsColumn.AllowEdit = true;
			this.uxListValidationProvider.SetRequired(this.uxUserColumnsCaptionColumn, true);
			// 
			// uxUserColumnsDataExpressionColumn
			// 
			resources.ApplyResources(this.uxUserColumnsDataExpressionColumn, "uxUserColumnsDataExpressionColumn");
			this.uxUserColumnsDataExpressionColumn.ColumnEdit = this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem;
			this.uxUserColumnsDataExpressionColumn.FieldName = "DataExpression";
			this.uxUserColumnsDataExpressionColumn.Name = "uxUserColumnsDataExpressionColumn";
			this.uxUserColumnsDataExpressionColumn.OptionsColumn.AllowEdit = true;
			this.uxListValidationProvider.SetRequired(this.uxUserColumnsDataExpressionColumn, true);
			// 
			// uxUserColumnsDisplayFormatTypeColumn
			// 
			resources.ApplyResources(this.uxUserColumnsDisplayFormatTypeColumn, "uxUserColumnsDisplayFormatTypeColumn");
			this.uxUserColumnsDisplayFormatTypeColumn.ColumnEdit = this.uxUserColumnsDisplayFormatTypeDropDownRepositoryItem;
			this.uxUserColumnsDisplayFormatTypeColumn.FieldName = "DisplayFormatType";
			this.uxUserColumnsDisplayFormatTypeColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.uxUserColumnsDisplayFormatTypeColumn.Name = "uxUserColumnsDisplayFormatTypeColumn";
			this.uxUserColumnsDisplayFormatTypeColumn.OptionsColumn.AllowEdit = true;
			this.uxUserColumnsDisplayFormatTypeColumn.OptionsColumn.DisableAverageSummary = true;
			this.uxUserColumnsDisplayFormatTypeColumn.OptionsColumn.DisableMaxSummary = true;
			this.uxUserColumnsDisplayFormatTypeColumn.OptionsColumn.DisableMinSummary = true;
			this.uxUserColumnsDisplayFormatTypeColumn.OptionsColumn.DisableSumSummary = true;
			// 
			// uxUserColumnsDisplayFormatStringColumn
			// 
			resources.ApplyResources(this.uxUserColumnsDisplayFormatStringColumn, "uxUserColumnsDisplayFormatStringColumn");
			this.uxUserColumnsDisplayFormatStringColumn.ColumnEdit = this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem;
			this.uxUserColumnsDisplayFormatStringColumn.FieldName = "DisplayFormatString";
			this.uxUserColumnsDisplayFormatStringColumn.Name = "uxUserColumnsDisplayFormatStringColumn";
			this.uxUserColumnsDisplayFormatStringColumn.OptionsColumn.AllowEdit = true;
			// 
			// uxUserColumnsVisibleColumn
			// 
			resources.ApplyResources(this.uxUserColumnsVisibleColumn, "uxUserColumnsVisibleColumn");
			this.uxUserColumnsVisibleColumn.ColumnEdit = this.uxUserColumnsVisibleColumnCheckBoxRepositoryItem;
			this.uxUserColumnsVisibleColumn.FieldName = "Visible";
			this.uxUserColumnsVisibleColumn.Name = "uxUserColumnsVisibleColumn";
			this.uxUserColumnsVisibleColumn.OptionsColumn.AllowEdit = true;
			this.uxUserColumnsVisibleColumn.OptionsColumn.DisableMaxSummary = true;
			this.uxUserColumnsVisibleColumn.OptionsColumn.DisableMinSummary = true;
			// 
			// uxUserColumnsAvailableColumn
			// 
			resources.ApplyResources(this.uxUserColumnsAvailableColumn, "uxUserColumnsAvailableColumn");
			this.uxUserColumnsAvailableColumn.ColumnEdit = this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem;
			this.uxUserColumnsAvailableColumn.FieldName = "Available";
			this.uxUserColumnsAvailableColumn.Name = "uxUserColumnsAvailableColumn";
			this.uxUserColumnsAvailableColumn.OptionsColumn.AllowEdit = true;
			this.uxUserColumnsAvailableColumn.OptionsColumn.DisableMaxSummary = true;
			this.uxUserColumnsAvailableColumn.OptionsColumn.DisableMinSummary = true;
			// 
			// uxUserColumnsStyleByColumn
			// 
			resources.ApplyResources(this.uxUserColumnsStyleByColumn, "uxUserColumnsStyleByColumn");
			this.uxUserColumnsStyleByColumn.ColumnEdit = this.uxUserColumnsStyleByColumnDropDownRepositoryItem;
			this.uxUserColumnsStyleByColumn.FieldName = "StyleByColumn";
			this.uxUserColumnsStyleByColumn.Name = "uxUserColumnsStyleByColumn";
			this.uxUserColumnsStyleByColumn.OptionsColumn.AllowEdit = true;
			// 
			// uxUserColumnsDescriptionColumn
			// 
			resources.ApplyResources(this.uxUserColumnsDescriptionColumn, "uxUserColumnsDescriptionColumn");
			this.uxUserColumnsDescriptionColumn.ColumnEdit = this.uxUserColumnsDescriptionColumnTextBoxRepositoryItem;
			this.uxUserColumnsDescriptionColumn.FieldName = "Description";
			this.uxUserColumnsDescriptionColumn.Name = "uxUserColumnsDescriptionColumn";
			this.uxUserColumnsDescriptionColumn.OptionsColumn.AllowEdit = true;
			// 
			// uxUserTablesSublist
			// 
			this.uxUserTablesSublist.AddButton.Image = "Dodaj32";
			this.uxUserTablesSublist.AddButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUserTablesSublist.AddButton.ImageOptions.Image")));
			this.uxUserTablesSublist.AddButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			resources.ApplyResources(this.uxUserTablesSublist.AddButton, "uxUserTablesSublist.AddButton");
			this.uxUserTablesSublist.ButtonPosition = SublistButtonPosition.Bottom;
			this.uxUserTablesSublist.ContainerControl = this;
			this.uxUserTablesSublist.DefaultAddMode = ListAddMode.InPlace;
			this.uxUserTablesSublist.DefaultEditMode = ListEditMode.InPlace;
			this.uxUserTablesSublist.FlowLayoutPanel.Controls.Add(this.uxShowDefaultTables);
			this.uxUserTablesSublist.FlowLayoutPanel.SetFlowBreak(this.uxUserTablesSublist.DeleteButton, true);
			this.uxUserTablesSublist.DeleteButton.Image = "Usun32";
			this.uxUserTablesSublist.DeleteButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUserTablesSublist.DeleteButton.ImageOptions.Image")));
			this.uxUserTablesSublist.DeleteButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			resources.ApplyResources(this.uxUserTablesSublist.DeleteButton, "uxUserTablesSublist.DeleteButton");
			resources.ApplyResources(this.uxUserTablesSublist, "uxUserTablesSublist");
			this.uxUserTablesSublist.FlowLayoutPanel.SetFlowBreak(this.uxUserTablesSublist.EditButton, true);
			this.uxUserTablesSublist.EditButton.Image = "Lupa32";
			this.uxUserTablesSublist.EditButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUserTablesSublist.EditButton.ImageOptions.Image")));
			this.uxUserTablesSublist.EditButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			resources.ApplyResources(this.uxUserTablesSublist.EditButton, "uxUserTablesSublist.EditButton");
			this.uxUserTablesSublist.Grid.AllowDrop = true;
			this.uxUserTablesSublist.Grid.ContainerControl = this;
			this.uxUserTablesSublist.Grid.MainView = this.uxUserTablesSublist.GridView;
			this.uxUserTablesSublist.Grid.PersistenceMode = ControlSettingPersistenceMode.Never;
			this.uxUserTablesSublist.Grid.RepositoryItems.AddRange(new RepositoryItem[] {
				this.uxUserTablesIndexSpinRepositoryItem,
				this.uxUserTablesNameColumnTextBoxRepositoryItem,
				this.uxUserTablesJoinExpressionColumnTextBoxRepositoryItem});
			this.uxUserTablesSublist.GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.uxUserTablesIndexColumn,
				this.uxUserTablesNameColumn,
				this.uxUserTablesJoinExpressionColumn,
				this.uxUserTablesFullExpressionColumn});
			this.uxUserTablesSublist.GridView.GridControl = this.uxUserTablesSublist.Grid;
			this.uxUserTablesSublist.GridView.Name = "GridView";
			this.uxUserTablesSublist.GridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
			this.uxUserTablesSublist.GridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
				new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.uxUserTablesIndexColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.uxUserTablesSublist.GridView.ValidateColumnValue += new System.EventHandler<ValidateListColumnValueEventArgs>(this.uxUserTablesSublist_GridViewValidateColumnValue);
			this.uxUserTablesSublist.Grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.uxUserTablesSublist.GridView});
			this.uxUserTablesSublist.InPlaceEditType = InPlaceEditType.Object;
			resources.ApplyResources(this.uxUserTablesSublist.MultiInsertButton, "uxUserTablesSublist.MultiInsertButton");
			this.uxUserTablesSublist.MultiInsertButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUserTablesSublist.MultiInsertButton.ImageOptions.Image")));
			this.uxUserTablesSublist.MultiInsertButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			this.uxUserTablesSublist.Name = "uxUserTablesSublist";
			this.uxUserTablesSublist.ItemsDeleting += new System.EventHandler<ComSublistItemsDeletingEventArgs>(this.uxUserTablesSublist_ItemsDeleting);
			// 
			// uxShowDefaultTables
			// 
			resources.ApplyResources(this.uxShowDefaultTables, "uxShowDefaultTables");
			this.uxShowDefaultTables.MenuManager = this.uxRibbon;
			this.uxShowDefaultTables.Name = "uxShowDefaultTables";
			this.uxShowDefaultTables.PersistenceMode = ControlSettingPersistenceMode.Always;
			this.uxShowDefaultTables.Properties.Caption = resources.GetString("uxShowDefaultTables.Properties.Caption");
			this.uxShowDefaultTables.CheckedChanged += new System.EventHandler(this.FullExpressionMaximiseControls);
			// 
			// uxUserTablesIndexSpinRepositoryItem
			// 
			resources.ApplyResources(this.uxUserTablesIndexSpinRepositoryItem, "uxUserTablesIndexSpinRepositoryItem");
			this.uxUserTablesIndexSpinRepositoryItem.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("uxUserTablesIndexSpinRepositoryItem.Buttons"))))});
			this.uxUserTablesIndexSpinRepositoryItem.Mask.EditMask = resources.GetString("uxUserTablesIndexSpinRepositoryItem.Mask.EditMask");
			this.uxUserTablesIndexSpinRepositoryItem.MaxValue = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this.uxUserTablesIndexSpinRepositoryItem.MinValue = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this.uxUserTablesIndexSpinRepositoryItem.Name = "uxUserTablesIndexSpinRepositoryItem";
			// 
			// uxUserTablesNameColumnTextBoxRepositoryItem
			// 
			resources.ApplyResources(this.uxUserTablesNameColumnTextBoxRepositoryItem, "uxUserTablesNameColumnTextBoxRepositoryItem");
			this.uxUserTablesNameColumnTextBoxRepositoryItem.MaxLength = 500;
			this.uxUserTablesNameColumnTextBoxRepositoryItem.Name = "uxUserTablesNameColumnTextBoxRepositoryItem";
			// 
			// uxUserTablesJoinExpressionColumnTextBoxRepositoryItem
			// 
			resources.ApplyResources(this.uxUserTablesJoinExpressionColumnTextBoxRepositoryItem, "uxUserTablesJoinExpressionColumnTextBoxRepositoryItem");
			this.uxUserTablesJoinExpressionColumnTextBoxRepositoryItem.MaxLength = 1000;
			this.uxUserTablesJoinExpressionColumnTextBoxRepositoryItem.Name = "uxUserTablesJoinExpressionColumnTextBoxRepositoryItem";
			this.uxUserTablesJoinExpressionColumnTextBoxRepositoryItem.BeforeShowMenu += new BeforeShowMenuEventHandler(this.UserColumnsSublistSetDisplayFormatString_PopupBeforeShowMenu);
			// 
			// uxUserTablesIndexColumn
			// 
			resources.ApplyResources(this.uxUserTablesIndexColumn, "uxUserTablesIndexColumn");
			this.uxUserTablesIndexColumn.ColumnEdit = this.uxUserTablesIndexSpinRepositoryItem;
			this.uxUserTablesIndexColumn.FieldName = "Index";
			this.uxUserTablesIndexColumn.Name = "uxUserTablesIndexColumn";
			this.uxUserTablesIndexColumn.OptionsColumn.AllowEdit = true;
			// 
			// uxUserTablesNameColumn
			// 
			resources.ApplyResources(this.uxUserTablesNameColumn, "uxUserTablesNameColumn");
			this.uxUserTablesNameColumn.ColumnEdit = this.uxUserTablesNameColumnTextBoxRepositoryItem;
			this.uxUserTablesNameColumn.FieldName = "Name";
			this.uxUserTablesNameColumn.Name = "uxUserTablesNameColumn";
			this.uxUserTablesNameColumn.OptionsColumn.AllowEdit = true;
			this.uxListValidationProvider.SetRequired(this.uxUserTablesNameColumn, true);
			// 
			// uxUserTablesJoinExpressionColumn
			// 
			resources.ApplyResources(this.uxUserTablesJoinExpressionColumn, "uxUserTablesJoinExpressionColumn");
			this.uxUserTablesJoinExpressionColumn.ColumnEdit = this.uxUserTablesJoinExpressionColumnTextBoxRepositoryItem;
			this.uxUserTablesJoinExpressionColumn.FieldName = "JoinCondition";
			this.uxUserTablesJoinExpressionColumn.Name = "uxUserTablesJoinExpressionColumn";
			this.uxUserTablesJoinExpressionColumn.OptionsColumn.AllowEdit = true;
			this.uxListValidationProvider.SetRequired(this.uxUserTablesJoinExpressionColumn, true);
			this.uxUserTablesJoinExpressionColumn.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
			// 
			// uxUserTablesFullExpressionColumn
			// 
			resources.ApplyResources(this.uxUserTablesFullExpressionColumn, "uxUserTablesFullExpressionColumn");
			this.uxUserTablesFullExpressionColumn.FieldName = "FullExpression";
			this.uxUserTablesFullExpressionColumn.Name = "uxUserTablesFullExpressionColumn";
			// 
			// uxCurrentColumnsGroup
			// 
			this.advancedAnchorer.SetAnchorProportions(this.uxCurrentColumnsGroup, new AnchorProportions(0, 0, 50, 30));
			this.uxCurrentColumnsGroup.CollapsingEnabled = false;
			this.uxCurrentColumnsGroup.Controls.Add(this.uxCurrentColumnsList);
			resources.ApplyResources(this.uxCurrentColumnsGroup, "uxCurrentColumnsGroup");
			this.uxCurrentColumnsGroup.Name = "uxCurrentColumnsGroup";
			// 
			// uxCurrentColumnsList
			// 
			this.uxCurrentColumnsList.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.uxCurrentColumnsList, "uxCurrentColumnsList");
			this.uxCurrentColumnsList.MultiColumn = true;
			this.uxCurrentColumnsList.Name = "uxCurrentColumnsList";
			this.uxCurrentColumnsList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBoxMouseDown);
			this.uxCurrentColumnsList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ListBoxMouseMove);
			// 
			// uxDefaultTablesGroup
			// 
			this.advancedAnchorer.SetAnchorProportions(this.uxDefaultTablesGroup, new AnchorProportions(50, 0, 50, 30));
			this.uxDefaultTablesGroup.CollapsingEnabled = false;
			this.uxDefaultTablesGroup.Controls.Add(this.uxDefaultTablesTextArea);
			resources.ApplyResources(this.uxDefaultTablesGroup, "uxDefaultTablesGroup");
			this.uxDefaultTablesGroup.Name = "uxDefaultTablesGroup";
			// 
			// uxDefaultTablesTextArea
			// 
			resources.ApplyResources(this.uxDefaultTablesTextArea, "uxDefaultTablesTextArea");
			this.uxDefaultTablesTextArea.MenuManager = this.uxRibbon;
			this.uxDefaultTablesTextArea.Name = "uxDefaultTablesTextArea";
			this.uxDefaultTablesTextArea.Properties.ReadOnly = true;
			this.uxDefaultTablesTextArea.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			// 
			// uxUserColumnsGroup
			// 
			this.advancedAnchorer.SetAnchorProportions(this.uxUserColumnsGroup, new AnchorProportions(0, 30, 50, 40));
			this.uxUserColumnsGroup.CollapsingEnabled = false;
			this.uxUserColumnsGroup.Controls.Add(this.uxUserColumnsSublist);
			resources.ApplyResources(this.uxUserColumnsGroup, "uxUserColumnsGroup");
			this.uxUserColumnsGroup.Name = "uxUserColumnsGroup";
			// 
			// uxUserTablesGroup
			// 
			this.advancedAnchorer.SetAnchorProportions(this.uxUserTablesGroup, new AnchorProportions(50, 30, 50, 40));
			this.uxUserTablesGroup.CollapsingEnabled = false;
			this.uxUserTablesGroup.Controls.Add(this.uxUserTablesSublist);
			resources.ApplyResources(this.uxUserTablesGroup, "uxUserTablesGroup");
			this.uxUserTablesGroup.Name = "uxUserTablesGroup";
			// 
			// uxResultQueryGroup
			// 
			this.advancedAnchorer.SetAnchorProportions(this.uxResultQueryGroup, new AnchorProportions(0, 70, 100, 30));
			this.uxResultQueryGroup.CollapsingEnabled = false;
			this.uxResultQueryGroup.Controls.Add(this.uxResultQueryTextArea);
			resources.ApplyResources(this.uxResultQueryGroup, "uxResultQueryGroup");
			this.uxResultQueryGroup.Name = "uxResultQueryGroup";
			// 
			// uxResultQueryTextArea
			// 
			resources.ApplyResources(this.uxResultQueryTextArea, "uxResultQueryTextArea");
			this.uxResultQueryTextArea.MenuManager = this.uxRibbon;
			this.uxResultQueryTextArea.Name = "uxResultQueryTextArea";
			this.uxResultQueryTextArea.Properties.ReadOnly = true;
			this.uxResultQueryTextArea.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			// 
			// uxMainPanel
			// 
			resources.ApplyResources(this.uxMainPanel, "uxMainPanel");
			this.uxMainPanel.Controls.Add(this.uxDefaultTablesGroup);
			this.uxMainPanel.Controls.Add(this.uxCurrentColumnsGroup);
			this.uxMainPanel.Controls.Add(this.uxResultQueryGroup);
			this.uxMainPanel.Controls.Add(this.uxUserColumnsGroup);
			this.uxMainPanel.Controls.Add(this.uxTestExpressionButton);
			this.uxMainPanel.Controls.Add(this.uxUserTablesGroup);
			this.uxMainPanel.Name = "uxMainPanel";
			// 
			// uxTestExpressionButton
			// 
			resources.ApplyResources(this.uxTestExpressionButton, "uxTestExpressionButton");
			this.uxTestExpressionButton.DropDownControl = this.uxTestExpressionPopupMenu;
			this.uxTestExpressionButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxTestExpressionButton.ImageOptions.Image")));
			this.uxTestExpressionButton.Name = "uxTestExpressionButton";
			this.uxTestExpressionButton.Click += new System.EventHandler(this.uxTestExpressionButton_Click);
			// 
			// uxTestExpressionPopupMenu
			// 
			this.uxTestExpressionPopupMenu.ItemLinks.Add(this.uxTestSyntaxPopupItem);
			this.uxTestExpressionPopupMenu.ItemLinks.Add(this.uxTestPerformancePopupItem);
			this.uxTestExpressionPopupMenu.Name = "uxTestExpressionPopupMenu";
			this.uxTestExpressionPopupMenu.Ribbon = this.uxRibbon;
			// 
			// uxTestSyntaxPopupItem
			// 
			resources.ApplyResources(this.uxTestSyntaxPopupItem, "uxTestSyntaxPopupItem");
			this.uxTestSyntaxPopupItem.Id = 1000009;
			this.uxTestSyntaxPopupItem.Name = "uxTestSyntaxPopupItem";
			this.uxTestSyntaxPopupItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxTestSyntax_Click);
			// 
			// uxTestPerformancePopupItem
			// 
			resources.ApplyResources(this.uxTestPerformancePopupItem, "uxTestPerformancePopupItem");
			this.uxTestPerformancePopupItem.Id = 1000010;
			this.uxTestPerformancePopupItem.Name = "uxTestPerformancePopupItem";
			this.uxTestPerformancePopupItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxTestPerformance_Click);
			// 
			// uxListValidationProvider
			// 
			this.uxListValidationProvider.ContainerControl = this;
			// 
			// uxImportButton
			// 
			resources.ApplyResources(this.uxImportButton, "uxImportButton");
			this.uxImportButton.Image = "Import32";
			this.uxImportButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxImportButton.ImageOptions.Image")));
			this.uxImportButton.Name = "uxImportButton";
			this.uxImportButton.Click += new System.EventHandler(this.ImportButton_Click);
			// 
			// uxExportButton
			// 
			resources.ApplyResources(this.uxExportButton, "uxExportButton");
			this.uxExportButton.Image = "Export32";
			this.uxExportButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxExportButton.ImageOptions.Image")));
			this.uxExportButton.Name = "uxExportButton";
			this.uxExportButton.Click += new System.EventHandler(this.ExportButton_Click);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "xml";
			resources.ApplyResources(this.saveFileDialog, "uxExportFileDialog");
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = "xml";
			resources.ApplyResources(this.openFileDialog, "uxImportFileDialog");
			// 
			// UserColumnsSettingsView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxExportButton);
			this.Controls.Add(this.uxImportButton);
			this.Controls.Add(this.uxMainPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("UserColumnsSettingsView.IconOptions.Icon")));
			this.Name = "UserColumnsSettingsView";
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxMainPanel, 0);
			this.Controls.SetChildIndex(this.uxImportButton, 0);
			this.Controls.SetChildIndex(this.uxExportButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			this.uxUserColumnsSublist.FlowLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsSublist.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsSublist)).EndInit();
			this.uxUserColumnsSublist.ResumeLayout(false);
			this.uxUserColumnsSublist.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsDisplayFormatTypeDropDownRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsAvailableColumnCheckBoxRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsCaptionColumnTextBoxRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsDescriptionColumnTextBoxRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsVisibleColumnCheckBoxRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsDataExpressionColumnDropDownTextEditRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsStyleByColumnDropDownRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsDisplayFormatStringColumnButtonEditRepositoryItem)).EndInit();
			this.uxUserTablesSublist.FlowLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesSublist.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesSublist)).EndInit();
			this.uxUserTablesSublist.ResumeLayout(false);
			this.uxUserTablesSublist.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxShowDefaultTables.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxShowDefaultTables)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesIndexSpinRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesNameColumnTextBoxRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesJoinExpressionColumnTextBoxRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCurrentColumnsGroup)).EndInit();
			this.uxCurrentColumnsGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxCurrentColumnsList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDefaultTablesGroup)).EndInit();
			this.uxDefaultTablesGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxDefaultTablesTextArea.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUserColumnsGroup)).EndInit();
			this.uxUserColumnsGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxUserTablesGroup)).EndInit();
			this.uxUserTablesGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxResultQueryGroup)).EndInit();
			this.uxResultQueryGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxResultQueryTextArea.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).EndInit();
			this.uxMainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxTestExpressionPopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.advancedAnchorer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxListValidationProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Component Designer generated code
    }
}

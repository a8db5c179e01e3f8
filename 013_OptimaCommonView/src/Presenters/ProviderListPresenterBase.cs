using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using System.Data.Common;
using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Common;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.Presenters.Strategies;
using Optima.Common.View.Presenters.Helpers;
using Optima.Common.DataAccess;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Filters;
using Optima.Common.Logic.Messages;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Exceptions;
using Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources;
using LicenseManager = Optima.Common.Licensing.LicenseManager;
using License = Optima.Common.Licensing.License;

namespace Optima.Common.View.Presenters
{
	public abstract class ProviderListPresenterBase<T> : ComplexPresenter<T>, IProviderListPresenter
		where T : ILookupListView, IProviderListViewBase
	{
		#region Konstruktory

		protected ProviderListPresenterBase(T view) : base(view)
		{}

		#endregion

		#region Wewnętrzne

		private object[] itemKeysToDelete;
		private DynamicVariableValues sessionDynamicVariableValues;
		private IDynamicVariablesSource filterDynamicVariablesSource;
		private IDictionary<string, DynamicVariable> filterDynamicVariables;
		private DynamicVariableValues filterDynamicVariableValues;
		private DynamicVariableValues appDynamicVariableValues;

		#region Abstrakcyjne

		protected abstract string GetDeleteDescription(object key);
		internal abstract IRowDeletingStrategy CurrentRowDeletingStrategy { get; }
		
		/// <summary>
		/// Pobiera źródło danych dla tego presentera.
		/// </summary>
		protected abstract IListDataProvider DataProvider { get; set; }
		/// <summary>
		/// Pobiera uproszczoną wersję filtra dynamicznego stosowanego w tym widoku (takiego jaki jest zdefiniowany w widoku listy w projekcie).
		/// </summary>
		/// <remarks>
		///		Składnia filtra powinna być taka sama jak dla danych w tabelce niezależnie od tego czy operacje filtrowania są realizowane po stronie klienta czy serwera.
		///		Dlatego przy operacjach na serwerze, należy podstawiać zamiast rzeczywistej nazwy pola SQL nazwę pola tak jak użytkownik zobaczy ją w interfejsie użytkownika,
		///		natomiast podczas porównywania do wartości, używać składni zalecanej dla operacji po stronie serwera. 
		/// </remarks>
		protected abstract string DynamicFilter { get; }
		/// <summary>
		/// Pobiera definicję aktywnego (stosowanego) filtra.
		/// </summary>
		protected abstract string ActiveFilter { get; }

		protected abstract FilterManager ActiveFilterManager { get; }
		protected abstract IFilterHandlerView ActiveFilterHandler { get; }
		protected abstract void ApplyFiltersCore(FilterApplyCause cause, bool forceRefreshData);

		#endregion

		#region Przesłonięte

		protected override ActionMode GetCurrentActionMode()
		{
			return View.GetActionMode();
		}


		#endregion

		#endregion

		#region IProviderListPresenter Members

		/// <summary>
		/// Zdarzenie informuje o zakończeniu akcji dodania przez użytkownika nowego elementu.
		/// </summary>
		public event EventHandler<ProviderListItemAddedEventArgs> ItemAdded;


		/// <summary>
		/// Zdarzenie informuje o zakończeniu akcji edycji przez użytkownika pozycji w zestawieniu.
		/// </summary>
		public event EventHandler<ProviderListItemEditedEventArgs> ItemEdited;

		/// <summary>
		/// Zdarzenie informuje o zakończeniu akcji usunięcia przez użytkownika pozycji w zestawieniu.
		/// </summary>
		public event EventHandler<ProviderListItemsDeletedEventArgs> ItemsDeleted;

		/// <summary>
		/// Zdarzenie informuje o zmianie ilości elementów w zestawieniu.
		/// </summary>
		public event EventHandler<ItemCountChangedEventArgs> ItemCountChanged;

		/// <summary>
		/// Zleca utworzenie nowego elementu (dodanie).
		/// </summary>
		public void AddNew(ProviderListItemAddingEventArgs e)
		{
			OnItemAdding(e);
			if (e.Cancel)
				return;
			// Handlers are attached per call to the edit view passed in, so each AddNew must
			// receive a fresh view or handlers accumulate and events fire more than once.
			e.EditView.Saved += (o, e2) => this.ProcessItemAdded(new ProviderListItemAddedEventArgs(e, e2));
			e.EditView.Cancelled += (o, e2) =>
				{
					// Cancelled after an earlier save still counts as an add, so ItemAdded fires
					// even though the view ended with cancel; a cancel without any save raises
					// nothing.
					if (e.EditView.WasSaved)
					{
						this.OnItemAdded(new ProviderListItemAddedEventArgs(e, new SavedEventArgs(true)));
					}
				};
		}

		public void Clone(Optima.Common.View.Presenters.ListEventArgs.ProviderListItemAddingEventArgs e)
		{
			// Cloning reuses the add path; the only difference is the flag set on the edit view
			// before OnItemAdding runs.
			e.EditView.Clone = true;
			this.AddNew(e);
		}

		/// <summary>
		/// Zleca edytowanie istniejącego elementu.
		/// </summary>
		public void Edit(ProviderListItemEditingEventArgs e)
		{
			OnItemEditing(e);
			// OnItemEditing may cancel or leave no edit view; in either case nothing is subscribed
			// and no event follows.
			if (e.EditView != null && !e.Cancel)
			{
				e.EditView.Saved += (o, e2) => this.ProcessItemEdited(new ProviderListItemEditedEventArgs(e, e2));
				e.EditView.Cancelled += (o, e2) =>
					{
						// A saved-then-cancelled edit is reported as edited, and a plain cancel
						// goes to OnItemCancelled; both pass a saved flag of true.
						if (e.EditView.WasSaved)
						{
							this.OnItemEdited(new ProviderListItemEditedEventArgs(e, new SavedEventArgs(true), true));
						}
						else
						{
							this.OnItemCancelled(new ProviderListItemEditedEventArgs(e, new SavedEventArgs(true), true));
						}
					};
			}
		}

		/// <summary>
		/// Usuwa element o podanym kluczu.
		/// </summary>
		public virtual void Delete(object[] keys, bool log)
		{
			// The requested keys are kept so OnItemsDeleted can report which ones were not
			// deleted; with no deleting strategy nothing is deleted and no event fires.
			itemKeysToDelete = keys;
			var deleteStrategy = this.CurrentRowDeletingStrategy;
			if (deleteStrategy != null)
			{
				using (var deletingManager = CreateRowsDeletingManager(this.View, deleteStrategy, log))
				{
					deletingManager.Delete(keys);
				}
			}
		}

		private RowsDeletingManager CreateRowsDeletingManager(T view, IRowDeletingStrategy deleteStrategy, bool log)
		{
			return new RowsDeletingManager(this.Context, this.View, deleteStrategy, log, OnItemsDeleted, OnDeleteItemError, GetDeleteDescription);
		}

		internal string GetDeleteDescription(DataRow dataRow, object key, string parameterEntryFieldName)
		{
			if (!string.IsNullOrEmpty(parameterEntryFieldName))
			{
				// The description comes from the row when it has the column, otherwise one row is
				// loaded by key; a database error yields an empty description instead of stopping
				// the delete.
				if (dataRow.Table.Columns[parameterEntryFieldName] != null)
					return dataRow[parameterEntryFieldName].ToStringOrEmpty();
				DataTable table = new DataTable();
				try
				{
					this.DataProvider.LoadRows(table, new[] { parameterEntryFieldName }, new[] { key });
					return (table.Rows.Count > 0) ? table.Rows[0][parameterEntryFieldName].ToStringOrEmpty() : string.Empty;
				}
				catch (DbException)
				{
					return string.Empty;
				}
			}
			// With no description field the key text itself is used.
			return key.ToString();
		}

		/// <summary>
		/// Pobiera informację o tym czy można wybrać wszystkie elementy listy dla operacji "masowych" (np. usuwanie "wszystkiego").
		/// </summary>
		public virtual DeleteManyItems AllowDeleteManyItems
		{
			get { return DeleteManyItems.WhenNotBlocked; }
		}

		/// <summary>
		/// Pobiera klucz elementu.
		/// </summary>
		public virtual object GetItemKey(object item)
		{
			IListDataProvider provider = this.DataProvider;
			DataRow row = item as DataRow;
			if (provider == null || row == null)
				return null;
			return provider.GetRowKey(row);

		}

		/// <summary>
		/// Wykonuje operację wyszukiwania z aktualnie ustawionymi filtrami, wywoływane z poziomu widoku podczas szybkiego filtrowania.
		/// </summary>
		/// <remarks>
		///	Nie przeładowywaj tej operacji, użyj metody <see cref="ApplyFilters"/>.
		///	Zachowane dla kompatybilności wstecz. Zweryfikuj użycia i zmień to na <see cref="ApplyFilters"/>.
		/// </remarks>
		public void Search()
		{
			// Ponownie pobieraj wartości zmiennych dynamicznych wynikających z ustawień listy, żeby mieć zawsze najbardziej aktualne dane
			this.ApplyFilters();
		}

		#endregion

		#region Przesłonięte

		protected override void SetParameters(IManager manager)
		{
			base.SetParameters(manager);

			// Selected rows take priority; when none are selected and the key is a single column,
			// the current row is used instead.
			manager.Selections = (View.SelectedItemsCount != 0) ? View.SelectedItemsKeys.ToList() : null;
			if ((manager.Selections == null || manager.Selections.Count == 0)
				&& GetDataProviderInfo() != null && GetDataProviderInfo().KeyFields != null && GetDataProviderInfo().KeyFields.Length == 1)
			{
				// A string key counts only when not empty and any other key only when not 0, so a
				// new or empty current row gives no selection.
				if (this.View.CurrentRow != null && ((this.View.CurrentRow[GetDataProviderInfo().KeyFields[0]].GetType().Name == "String" && !string.IsNullOrEmpty(View.CurrentRow.GetStringOrDefault(GetDataProviderInfo().KeyFields[0]))) ||
					(this.View.CurrentRow[GetDataProviderInfo().KeyFields[0]].GetType().Name != "String" && this.View.CurrentRow.GetIntOrDefault(GetDataProviderInfo().KeyFields[0]) != 0)))
				{
					manager.Selections = new List<object>();
					if (this.View.CurrentRow[GetDataProviderInfo().KeyFields[0]].GetType().Name == "String")
						manager.Selections.Add(View.CurrentRow.GetStringOrDefault(GetDataProviderInfo().KeyFields[0]));
					else
						manager.Selections.Add(View.CurrentRow.GetIntOrDefault(GetDataProviderInfo().KeyFields[0]));
				}
			}
			if (GetDataProviderInfo() != null)
			{
				manager.KluczeWBazieKonfig = GetDataProviderInfo().ConfigDB;
				manager.KeyColumns = GetDataProviderInfo().KeyFields;
				// The all-keys query is built only for providers that support expressions; others
				// get an empty string.
				if (DataProvider as IExpressionProvider != null && ((IExpressionProvider)DataProvider).SupportsExpressions)
					manager.ZapytanieOKlucze = ((IExpressionProvider)DataProvider).GetAllKeysExpression(View.ActiveListFilterExpression, View.CurrentSorting);
				else
					manager.ZapytanieOKlucze = string.Empty;
			}
		}
		
		protected override void SetAnalysesParameters(Analizy.SetAnalysesParametersEventArgs args)
		{
			base.SetAnalysesParameters(args);
			args.Manager.UstawZmiennaDynamiczna(new DynamicVariable("FiltrApp", this.GetFilterParameter(), DynamicVariableValueType.String, DynamicVariableValueRange.GlobalApp));
		}

		protected override void SetPrintoutsParameters(Wydruki.SetPrintoutsParametersEventArgs args)
		{
			base.SetPrintoutsParameters(args);
			args.Manager.FiltrAplikacji = this.GetFilterParameter();
			args.Manager.TypOkna = WydrukTypOkna.Inne;
			args.Manager.GenRapReportType = 1;
			args.Manager.GenRapContextAttribute = this.ProcedureId.ToString(CultureInfo.InvariantCulture);

			args.Manager.SortowanieAplikacji = this.CreateSorting();

			args.Manager.UstawZmiennaDynamiczna(new DynamicVariable("CDN_FiltrKF", GetSimpleFilterParameter(), DynamicVariableValueType.String, DynamicVariableValueRange.GlobalApp));
		}

		private List<PoleSortowaniaWydruku> CreateSorting()
		{
			// Duplicate sort entries are removed before passing them to printouts; provider info,
			// when present, maps the view's sorting to its own fields.
			return (GetDataProviderInfo() != null) ? GetDataProviderInfo().GetSorting(View.CurrentSorting).Distinct().Select(s => new PoleSortowaniaWydruku(s)).ToList()
				: View.CurrentSorting.Distinct().Select(s => new PoleSortowaniaWydruku(s)).ToList();
		}

		protected virtual string GetFilterParameter()
		{
			if (!string.IsNullOrEmpty(TotalFilter))
				return TotalFilter;
			// An empty filter becomes "1=1" so the printout or analysis always receives a valid
			// always-true condition.
			return "1=1";
		}

		/// <summary>
		/// Returns a readable label of the current filter with a prefix telling complex from
		/// simple, or empty when no filter is set.
		/// </summary>
		private string GetSimpleFilterParameter()
		{
			string result = string.Empty;
			if (ActiveFilterHandler != null && !String.IsNullOrEmpty(ActiveFilterHandler.CurrentFilter))
			{
				if (ActiveFilterHandler.CurrentFilterKind == FilterKind.Complex)
					result = "filtr: " + ActiveFilterHandler.CurrentFilter;
				else
					result = "filtr prosty: " + ActiveFilterHandler.CurrentFilter;
			}
			return result;
		}

		internal virtual IDataProviderInfo GetDataProviderInfo()
		{
			return DataProvider as IDataProviderInfo;
		}

		#endregion

		#region Wewnętrzne

		/// <summary>
		/// Pobiera definicję aktualnego filtra dynamicznego użytego do filtrowania listy z uwzględnieniem typu aktualnego filtra (prosty/złożony).
		/// </summary>
		protected virtual string CustomFilter
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Łączy filtry: aktywny i zdefiniowany przez operatora (złożony lub prosty) i zwraca przefiltrowane elementy
		/// </summary>
		protected string TotalFilter
        {
            get
            {
                if (DataProvider != null)
                    return DataContext.Where.Condition(ActiveFilter).And.Condition(DataProvider.ReplaceFieldNamesWithExpressions(View.ActiveListFilterExpression)).ToString();
                return ActiveFilter;
            }
        }

        protected void ApplyFilters()
        {
            this.ApplyFilters(FilterApplyCause.UserForced, false);
        }

		/// <summary>
		/// Wykonuje operację wyszukiwania z aktualnie ustawionymi filtrami.
		/// Używaj tej metody zamiast nie zalecanej metody <see cref="Search"/>
		/// </summary>
		protected void ApplyFilters(FilterApplyCause cause, bool forceRefreshData)
		{
			// Ponownie pobieraj wartości zmiennych dynamicznych wynikających z ustawień listy, żeby mieć zawsze najbardziej aktualne dane
			bool customDynamicVariablesChanged = this.UpdateCustomizableListDynamicVariables();
			// Dynamic variables are refreshed first so a changed value forces a data reload even
			// when the caller passed false.
			this.ApplyFiltersCore(cause, forceRefreshData || customDynamicVariablesChanged);
		}

		protected virtual bool ApplyFiltersAfterDataCreated
		{
			get { return false; }
		}

		protected virtual bool CheckAddedItemVisibility(ProviderListItemAddedEventArgs e)
		{
			return e.CheckItemVisibility;
		}

		protected virtual bool CheckEditedItemVisibility(ProviderListItemEditedEventArgs e)
		{
			return e.CheckItemVisibility;
		}

		protected virtual object GetAddedItemKey(ProviderListItemAddedEventArgs e)
		{
			return e.ItemKey;
		}

		protected virtual object GetEditedItemKey(ProviderListItemEditedEventArgs e)
		{
			return e.ItemKey;
		}

		/// <summary>
		/// Zdarzenie zostaje wywołane przed uruchomieniem widoku edycji nowej pozycji.
		/// </summary>
		protected virtual void OnItemAdding(ProviderListItemAddingEventArgs e)
		{}

		/// <summary>
		/// Zdarzenie zostaje wywołane przed uruchomieniem widoku edycji pozycji.
		/// </summary>
		protected virtual void OnItemEditing(ProviderListItemEditingEventArgs e)
		{}

		private void ProcessItemAdded(ProviderListItemAddedEventArgs e)
		{
			if (e.ViewClosed)
			{
				OnItemAdded(e);
			}

			this.View.RefreshData();
			this.View.OnDataChanged();

			object itemKey = GetAddedItemKey(e);
			// An integer key of 0 means no real record, so selection and the not-visible warning
			// are skipped for it; keys of any other type are used when not null.
			if (itemKey != null && (!(itemKey is int) || (int)itemKey != 0))
			{
				bool foundItemKey = this.View.SetAddedItem(itemKey);
				if (CheckAddedItemVisibility(e) && !foundItemKey)
				{
					BeginShowModifiedItemNotVisible(itemKey);
				}
			}
		}

		/// <summary>
		/// Zdarzenie zostaje wywołane po zakończeniu dodawania elementu.
		/// </summary>
		protected virtual void OnItemAdded(ProviderListItemAddedEventArgs e)
		{
			if (ItemAdded != null)
			{
				ItemAdded(this, e);
			}

			this.OnItemCountChanged();
		}

		private void ProcessItemEdited(ProviderListItemEditedEventArgs e)
		{
			if (e.ViewClosed)
			{
				OnItemEdited(e);
			}

			this.View.RefreshData();
			this.View.OnDataChanged();

			// Reads as: not cancelled, or cancelled while the edit view is in Normal (editable) mode; a
			// cancelled edit in another mode does not move the selection.
			if (!e.Cancelled || e.Cancelled && e.EditView.ViewMode == ViewMode.Normal)
			{
				object itemKey = GetEditedItemKey(e);
				// Same rule as for added items: a null key or integer 0 skips selecting the row.
				if (itemKey != null && (!(itemKey is int) || (int)itemKey != 0))
				{
					bool foundItemKey = this.View.SetCurrentItem(itemKey);
					if (CheckEditedItemVisibility(e) && !foundItemKey)
					{
						BeginShowModifiedItemNotVisible(itemKey);
					}
				}
			}
		}
	
		/// <summary>
		/// Zdarzenie zostaje wywołane po zakończeniu edycji pozycji.
		/// </summary>
		protected virtual void OnItemEdited(ProviderListItemEditedEventArgs e)
		{
			if (ItemEdited != null)
			{
				ItemEdited(this, e);
			}
		}

		protected virtual void OnItemCancelled(ProviderListItemEditedEventArgs e)
		{
		}

		private void BeginShowModifiedItemNotVisible(object itemKey)
		{
			// The warning dialog is queued on the main thread instead of shown inline so the
			// refresh and the edit view's save handling finish first.
			Context.MainThreadInvoker.BeginInvoke(new Action(() => this.OnModifiedItemNotVisible(itemKey)));
		}

		protected void OnModifiedItemNotVisible(object itemKey)
		{
			using (var dialogView  = (IPresentableView)View.ViewFactory.CreateView(ViewId.WarningModifiedItemNotVisibleView))
			{
				if (dialogView.ShowDialog() == ViewResult.OK)
				{
					var itemRow = this.DataProvider.FindRowByKey(itemKey, false);
					if (!itemRow.IsNullOrDBNull())
						View.EditItem(itemRow);
				}
			}
		}

		/// <summary>
		/// Zdarzenie zostaje wywołane po zakończeniu cyklu zestawienia danych wielu usuniętych rekordów.
		/// </summary>
		protected virtual void OnItemsDeleted(object[] keys)
		{
			if (ItemsDeleted != null)
				ItemsDeleted(this, new ProviderListItemsDeletedEventArgs(keys, itemKeysToDelete.Except(keys).ToArray()));
			this.OnItemCountChanged();
			
			this.View.RefreshData();
			this.View.OnDataChanged();
		}

		protected virtual void OnItemCountChanged()
		{
			if (ItemCountChanged != null)
				ItemCountChanged(this, new ItemCountChangedEventArgs());
		}

		/// <summary>
		/// Zdarzenie zostaje wywołane w przypadku wystąpienia błędu podczas usuwania elementu.
		/// </summary>
		protected virtual void OnDeleteItemError(RowDeletingStrategyErrorEventArgs e)
		{
			if (e.Exception is OptimaMessageException)
				View.OnDeleteFailed((OptimaMessageException)e.Exception);
			else
				this.View.OnDeleteFailed(e.Message, e.ErrorCode, e.Exception);
		}

		protected IRowDeletingStrategy CreateComDeletingStrategy([Localizable(false)] string collectionId, [Localizable(false)] string keyField)
		{
			return new ComBasedRowDeletingStrategy(Context.OptimaAccess, collectionId, keyField);
		}

		#region Dynamic variables

		protected void SetFilterDynamicVariablesSource(IDynamicVariablesSource source)
		{
			filterDynamicVariablesSource = source;
		}

		/// <summary>
		/// Aktualizuje wartości zmiennych dynamicznych listy.
		/// Zwraca informację czy wartości uległy zmianie
		/// </summary>
		protected bool UpdateCustomizableListDynamicVariables()
		{
			ICustomizableListDataProvider provider = (DataProvider as ICustomizableListDataProvider);
			if (provider != null)
			{
				// Previous values are cloned because GetFilterDynamicVariablesValues returns and
				// mutates the same cached instance; without the copy the comparison below would
				// always find equal values and the provider would never be updated.
				DynamicVariableValues previousFilterValues = (this.filterDynamicVariableValues != null) ? (DynamicVariableValues)this.filterDynamicVariableValues.Clone() : null;
				DynamicVariableValues previousAppValues = (this.appDynamicVariableValues != null) ? (DynamicVariableValues)this.appDynamicVariableValues.Clone() : null;

				this.filterDynamicVariableValues = GetFilterDynamicVariablesValues();
				this.appDynamicVariableValues = GetAppDynamicVariablesValues();

				// The provider is updated only when a value actually changed, and the true result
				// forces a data reload in ApplyFilters even if the caller did not ask for one.
				if (!this.filterDynamicVariableValues.HasSameValuesAs(previousFilterValues) ||
					!this.appDynamicVariableValues.HasSameValuesAs(previousAppValues))
				{
					provider.SetDynamicVariableValues(this.filterDynamicVariableValues, this.appDynamicVariableValues);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Tworzy/pobiera wartości zmiennych dynamicznych wynikających z ustawień firmy, operatora i kontekstu listy
		/// </summary>
		[Localizable(false)]
		private DynamicVariableValues GetFilterDynamicVariablesValues()
		{
			IOptimaAccess access = Context.OptimaAccess;
			if (access == null || access.LoginInfo == null || access.LoginInfo.Firm == null)
				return new DynamicVariableValues();
			CDNBase.ParametryOperatora oper = access.LoginInfo.OperatorParam;
			ConfigAccess config = Context.ConfigAccess;
			LicenseManager licenseManager = Context.LicenseManager;

			// These values are computed once and then reused for the rest of the presenter's life;
			// only current date, period and context id are refreshed on every call.
			if (this.sessionDynamicVariableValues == null)//te zmienne są stałe w ramach sesji
			{
				this.sessionDynamicVariableValues = new DynamicVariableValues();
				// Each value goes through the field converter, so a null becomes the text "NULL".
				this.sessionDynamicVariableValues["#CDN_WalutaSys#"] = ConvertToDynamicVariableValue(access.SystemCurrencySymbol);
				this.sessionDynamicVariableValues["#CDN_BlokadaDanychPlacowych#"] = ConvertToDynamicVariableValue(oper.BlokadaDanychPlacowych);
				this.sessionDynamicVariableValues["#CDN_BlokadaPlac#"] = ConvertToDynamicVariableValue(oper.BlokadaPlac);
				this.sessionDynamicVariableValues["#CDN_BlokadaTylkoWynagrodzen#"] = ConvertToDynamicVariableValue(oper.BlokadaTylkoWynagrodzen);
				int firmaWielozakladowa = Convert.ToInt32(config.GetValue("FirmaWielozakladowa"));
				int rodzajKsiegowosci = Convert.ToInt32(config.GetValue("RodzajKsiegowosci"));
				// Multi-site mode is honoured only when the accounting type is 2; for any other
				// type the value is forced to 0, so the multi-site flag of 1 with accounting type
				// 1 yields 0.
				firmaWielozakladowa = (rodzajKsiegowosci == 2) ? firmaWielozakladowa : 0;
				this.sessionDynamicVariableValues["#FirmaWielozakladowa#"] = ConvertToDynamicVariableValue(firmaWielozakladowa);
				this.sessionDynamicVariableValues["#RodzajKsiegowosci#"] = ConvertToDynamicVariableValue(rodzajKsiegowosci);
				bool kontaWalutowe = ((licenseManager != null && licenseManager.HasLicense(License.IsVatUe))
					|| config.GetValue("ObslugaKontWal".ToUpper()) == string.Empty);
				this.sessionDynamicVariableValues["#KontaWalutowe#"] = ConvertToDynamicVariableValue(kontaWalutowe);
				this.sessionDynamicVariableValues["#OperatorKod#"] = ConvertToDynamicVariableValue(oper.Akronim);
				this.sessionDynamicVariableValues["#OperatorID#"] = ConvertToDynamicVariableValue(Context.LoginData.OperatorId);
				this.sessionDynamicVariableValues["#ProcID#"] = ConvertToDynamicVariableValue(this.ProcedureId);
			}
			// The result is the cached session instance itself, so the per-call entries below are
			// written into the session cache and the caller receives the same object each time.
			DynamicVariableValues result = this.sessionDynamicVariableValues;
			result["#CDN_DataBiezaca#"] = ConvertToDynamicVariableValue(access.GlobalVariables.Today);
			result["#OObId#"] = ConvertToDynamicVariableValue(config.GetValue("BiezOkresObr"));
			result["#KontID#"] = ConvertToDynamicVariableValue(this.ContextId);
			return result;
		}

		/// <summary>
		/// Tworzy/pobiera wartości zmiennych dynamicznych ze źródła zmiennych filtra
		/// </summary>
		[Localizable(false)]
		private DynamicVariableValues GetAppDynamicVariablesValues()
		{
			DynamicVariableValues result = new DynamicVariableValues();
			if (this.filterDynamicVariables == null)
				this.filterDynamicVariables = new Dictionary<string, DynamicVariable>();
			if (this.filterDynamicVariablesSource == null)
				this.ReCreateDynamicVariablesSources(true);
			if (this.filterDynamicVariablesSource != null)
			{
				this.filterDynamicVariablesSource.Apply(this.filterDynamicVariables);
				foreach (var item in this.filterDynamicVariables)
				{
					DynamicVariable v = item.Value;
					// Mixed parameters produce two entries, the code under #Name# and the id under
					// #Name_ID#.
					if (v.ValueType == DynamicVariableValueType.MixedParameter)
					{
						string key = "#" + v.OrgName + "#";
						string value = ConvertToDynamicVariableValue(v.ComplexValueCode);
						result[key] = value;
						string keyID = "#" + v.OrgName + "_ID#";
						string valueID = ConvertToDynamicVariableValue(v.ComplexValueID);
						result[keyID] = valueID;
					}
					else
					{
						string key = "#" + v.OrgName + "#";
						string value = ConvertToDynamicVariableValue(v.Value);
						result[key] = value;
					}
				}
			}
			return result;
		}

		private string ConvertToDynamicVariableValue(object nativeValue)
		{
			object valueConverted = Context.Data.FieldValueConverter.ConvertValue(nativeValue, false);
			// A null converted value is written as the literal NULL so it can be placed into the
			// filter text.
			return (valueConverted != null) ? valueConverted.ToString() : "NULL";
		}

		#endregion Dynamic variables


		#region Określanie czy anonimowe

		/// <summary>
		/// Określa czy obiekt (id) zatrudnienia znajduje się na dokumentach (przesunięć, świadectw) i w związku z tym
		/// należy przerwać próbę skopiowania tego obiektu
		/// </summary>
		/// <param name="itemKey"></param>
		/// <returns></returns>
		protected bool AnonimNaKopiowanym(object itemKey)
		{
			// Integer keys use the int overload and any other key the object overload; a positive
			// result throws, so false is the only value ever returned.
			if (itemKey is int ? this.AnonimNaDokumentach(itemKey.ToInteger()) : this.AnonimNaDokumentach(new object[] { itemKey }))
				throw new OptimaMessageException(OptimaMessageId.Pl10Personeel_PrzerwaniePowodowanyAnonimowymZatrudnieniem);
			return false;
		}

		/// <summary>
		/// Określa czy obiekty o podanych ID znajdują się na dokumentach (przesunięć, świadectw) i w związku z tym
		/// blokowana jest ich przekształcenie
		/// </summary>
		/// <param name="itemKeys">identyfikatory obiektów (zatrudnień) do wyliczenia anonimowości</param>
		/// <returns>Określa czy aktualizację obiektów można wykonać</returns>
		/// <exception cref="OptimaMessageException">Nie do obsłużenia -komunikat dla użytkownika dla anonimów</exception>
		public bool AnonimDlaPrzeksztalcen(int[] itemKeys)
		{
			// This never returns true: a blocked conversion throws a message exception for the
			// user instead.
			if (this.AnonimNaDokumentach(itemKeys))
				throw new OptimaMessageException(OptimaMessageId.Pl10Personeel_BlokadaPrzeksztalceniaAnonimowegoZatrudnienia);
			return false;
		}

		/// <summary>
		/// Określa czy obiekt znajduje się na dokumentach
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		protected bool AnonimNaDokumentach(int id)
		{
			return this.AnonimNaDokumentach(new int[] { id });
		}

		/// <summary>
		/// Określa czy obiekty zatrudnienia znajdują się na dokumentach
		/// </summary>
		/// <param name="ids"></param>
		/// <returns></returns>
		protected virtual bool AnonimNaDokumentach(int[] ids)
		{
			return false;
		}

		/// <summary>
		/// Określa czy obiekty zatrudnienia znajdują się na dokumentach
		/// </summary>
		/// <param name="ids"></param>
		/// <returns></returns>
		protected virtual bool AnonimNaDokumentach(object[] ids)
		{
			return false;
		}

		#endregion Określanie czy anonimowe

		#endregion Wewnętrzne

	}
}

/*
 * Backs a drop-down lookup with a list data provider and stores value requests that arrive before
 * that provider is loaded. A key, display text or object given too early is held in fields, and
 * the view's AfterDataProviderLoaded event then replays it through SetValueOnLoad, which
 * unsubscribes once a replay succeeds. The filter sent to the provider is either the base
 * expression or the drop-down expression, plus the obligatory filter and, when inactive-value
 * support is on, a condition that excludes inactive rows. When the base load fails, item loading
 * falls back to a provider key query and caches the result per object filter. Validation also
 * accepts the provider's custom rows and inactive values.
 */
using Optima.Common.Logic;
using System;
using System.Data;
using System.Text;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Filters;
using Optima.Common.View.Lookups;
using System.Collections.Generic;

namespace Optima.Common.View.Presenters.Lookups
{
    public class GridLookupPresenter : LookupPresenter
    {
        #region fields

        /// <summary>
        /// Null until LoadDataProvider runs; the custom-row, description and fallback-load paths
        /// check for null before using it.
        /// </summary>
        private IListDataProvider dataProvider;
        private IDropDownLookupView dropDownView;
        /// <summary>
        /// Display text held for replay once the provider loads; ClearDataProvider resets it to
        /// empty.
        /// </summary>
        private string displayValueOnLoad;
        /// <summary>
        /// Object held for replay once the provider loads; ClearDataProvider resets it to null.
        /// </summary>
        private object valueOnLoad;
        /// <summary>
        /// Tracks whether view_AfterDataEvent is subscribed, so that parking several requests adds
        /// the handler only once and SetValueOnLoad removes it only once.
        /// </summary>
        private bool setDataProviderEvent;
        /// <summary>
        /// True only while OnUnsuccessfulLoadItem runs its own base.LoadItem call; it stops that
        /// method from falling back again and makes ProcessLoadedItem return items untouched.
        /// </summary>
        private bool isLoadDataItemRecursionEnabled;
        private bool displayValueOnLoadFromBinding;
        private bool displayValueOnLoadFromDefaultValue;
        private bool keyOnLoadFromBinding;
        private bool objectOnLoadFromBinding;
        /// <summary>
        /// Last value passed to the view's CanAcceptValue, with its verdict in checkedObjectResult;
        /// setting it to null makes the next check ask the view again.
        /// </summary>
        private object checkedObject;
        private bool checkedObjectResult;
        /// <summary>
        /// Display value whose description was last queried, so LoadDescriptionValue does not query
        /// twice for the same text.
        /// </summary>
        private string lastDescriptionDisplayValue;
        /// <summary>
        /// Object filter and item from the last fallback load; TryLoadItem returns this pair when
        /// the same object filter comes again.
        /// </summary>
        private string lastLoadedFilterObjectExpression;
        private object lastLoadedItem;
        
        #endregion

        /// <summary>
        /// Strings start as empty rather than null, so the equality and emptiness checks in this
        /// class can compare them directly.
        /// </summary>
        public GridLookupPresenter(IDropDownLookupView view) : base(view)
        {
            displayValueOnLoad = string.Empty;
            checkedObjectResult = true;
            lastDescriptionDisplayValue = string.Empty;
            lastLoadedFilterObjectExpression = string.Empty;

            dropDownView = view;
        }

        #region external functionality

        public void LoadDataProvider(IListDataProvider provider)
        {
            dataProvider = provider;
            // Passes false, so filters are applied without refreshing the view; the provider has
            // only just been attached.
            ApplyProviderFiltersCore(false);
        }

        public void UnloadDataProvider()
        {
            // Only the view is told to unload; dataProvider keeps its reference.
            dropDownView.UnloadDataProvider();
        }

        public void ApplyProviderFilters()
        {
            // Passes true, so the view is refreshed only when the provider reports that its
            // dynamic filters changed.
            ApplyProviderFiltersCore(true);
        }

        /// <summary>
        /// Checks in this order: the ignore flag gives an empty filter, then the value-lookup
        /// expression, then the drop-down expression (only when both drop-down flags are set), and
        /// otherwise the base expression. For example, with both drop-down flags set and the other
        /// two off, the result is the drop-down expression with the obligatory filter applied.
        /// </summary>
        public override string TotalFilteringExpression
        {
            get
            {
                if (dropDownView.IgnoreFilterExpressionForValueLookup)
                {
                    return string.Empty;
                }
                if (dropDownView.UseValueLookupFilterExpression)
                {
                    return GetValueLookupFilterExpression();
                }
                if (dropDownView.UseDifferentFilteringExpressionForDropDown && dropDownView.UseDropDownFilteringExpressionForValueLookup)
                {
                    return GetDropDownFilterExpression();
                }

                return base.TotalFilteringExpression;
            }
        }
        
        /// <summary>
        /// Builds "SELECT KeyField FROM fromClause WHERE (DisplayField = v OR DisplayField2 = v OR
        /// DisplayField3 = v) AND (filter)", leaving out empty second and third fields and an empty
        /// filter. The result is true when at least one row matches.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public bool CheckAcceptValue(string fromClause, bool isDefault)
        {
            string displayValue = View.DisplayValue;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT ");
            sql.Append(View.KeyField);
            sql.Append(" FROM ");
            sql.Append(fromClause);
            sql.Append(" WHERE (");
            sql.Append(DataContext.Where.Equals(View.DisplayField, displayValue).ToString());
            if (!String.IsNullOrEmpty(View.DisplayField2))
            {
                sql.Append(" OR ");
                sql.Append(DataContext.Where.Equals(View.DisplayField2, displayValue).ToString());
            }
            if (!String.IsNullOrEmpty(View.DisplayField3))
            {
                sql.Append(" OR ");
                sql.Append(DataContext.Where.Equals(View.DisplayField3, displayValue).ToString());
            }
            sql.Append(")");
            // The filter comes from the drop-down expression or from
            // base.TotalFilteringExpression, not from the overridden property, so the value-lookup
            // flags have no effect here.
            if (dropDownView.UseDifferentFilteringExpressionForDropDown)
            {
                string filterExpression = GetDropDownFilterExpression();
                if (!string.IsNullOrEmpty(filterExpression))
                {
                    sql.Append(" AND (");
                    sql.Append(filterExpression);
                    sql.Append(")");
                }
            }
            else if (!String.IsNullOrEmpty(base.TotalFilteringExpression))
            {
                sql.Append(" AND (");
                sql.Append(base.TotalFilteringExpression);
                sql.Append(")");
            }

            return Context.Data.SqlUtils.GetSqlDataTable(sql.ToString(), false).Rows.Count >= 1;
        }

        /// <summary>
        /// Looks for a row with the current display text that is not inactive. With no
        /// InactiveField set, no condition is added, so this returns true only when no row has that
        /// text at all.
        /// </summary>
        public bool ProviderCheckDisplayValueInactive()
        {
            string objectFilter = DataContext.Where.Equals(View.DisplayField, View.DisplayValue).ToString();
            objectFilter = AppendInactiveValueFilterCore(objectFilter);
            return !dataProvider.GetAnyExist(objectFilter);
        }

        #endregion

        /// <summary>
        /// Display texts of the provider's custom rows, without empty values or duplicates. The
        /// list is empty when the provider is null or does not supply custom rows.
        /// </summary>
        public IList<string> CustomValues
        {
            get
            {
                List<string> result = new List<string>();

                ICustomRowsProvider customRowsProv = dataProvider as ICustomRowsProvider;
                if (customRowsProv != null)
                {
                    foreach (DataRow customRow in customRowsProv.CustomRows)
                    {
                        string value = customRow[View.DisplayField] as string;
                        if (!String.IsNullOrEmpty(value))
                        {
                            result.AddIfNotContains(value);
                        }
                    }
                }

                return result;
            }
        }

        public void OnDropDownFilterChanged()
        {
            // The drop-down filter affects what the view accepts, so the cached
            // CanAcceptValueCheck verdict must be asked again.
            checkedObject = null;
        }

        #region presenter filter functionality

        public override void SetValueByDisplayText(string text, bool fromBinding, bool fromDefaultValue)
        {
            // Without a loaded provider or a Loader, the text cannot be resolved yet. It is held
            // for replay, and text equal to the current display value is ignored.
            if (!dropDownView.IsDataProviderLoaded || Loader == null)
            {
                if (View.DisplayValue != text)
                {
                    // Clearing also zeroes CurrentKey, so a key held earlier cannot take priority
                    // over this text in SetValueOnLoad.
                    ClearDataProvider(true);
                    displayValueOnLoad = text;
                    displayValueOnLoadFromBinding = fromBinding;
                    displayValueOnLoadFromDefaultValue = fromDefaultValue;
                    if (!setDataProviderEvent)
                    {
                        dropDownView.AfterDataProviderLoaded += view_AfterDataEvent;
                        setDataProviderEvent = true;
                    }
                }
            }
            else
            {
                base.SetValueByDisplayText(text, fromBinding, fromDefaultValue);
            }
        }

        public override void SetValueByKey(int key, bool fromBinding, bool checkAllowValueChange)
        {
            if (!dropDownView.IsDataProviderLoaded || Loader == null)
            {
                // The key is held for replay by writing it straight to View.CurrentKey under
                // LockUpdate; SetValueOnLoad replays it only when it is greater than zero.
                if (View.CurrentKey != key)
                {
                    // Clears any held text or object first, so only this key is replayed.
                    ClearDataProvider(true);
                    View.LockUpdate();
                    try
                    {
                        View.CurrentKey = key;
                        keyOnLoadFromBinding = fromBinding;
                    }
                    finally
                    {
                        View.UnlockUpdate();
                    }
                    if (!setDataProviderEvent)
                    {
                        dropDownView.AfterDataProviderLoaded += view_AfterDataEvent;
                        setDataProviderEvent = true;
                    }
                }
            }
            else
            {
                // Binding is suspended while the base sets the key and SetValueOnKeyLoaded checks
                // it, so bound data is resynced only if that check returns true.
                bool resyncValue = true;
                View.SuspendBinding();
                try
                {
                    base.SetValueByKey(key, fromBinding, checkAllowValueChange);
                    resyncValue = SetValueOnKeyLoaded(fromBinding);
                }
                finally
                {
                    View.ResumeBinding(resyncValue, false);
                }
            }
        }

        public override void SetValueByObject(object value, bool fromBinding)
        {
            if (!dropDownView.IsDataProviderLoaded || Loader == null)
            {
                if (!View.ValueEquals(View.CurrentValue, value))
                {
                    // Zeroes CurrentKey, so SetValueOnLoad falls through to valueOnLoad unless a
                    // later request holds something else.
                    ClearDataProvider(true);
                    valueOnLoad = value;
                    objectOnLoadFromBinding = fromBinding;
                    if (!setDataProviderEvent)
                    {
                        dropDownView.AfterDataProviderLoaded += view_AfterDataEvent;
                        setDataProviderEvent = true;
                    }
                }
            }
            else
            {
                bool resyncValue = true;
                View.SuspendBinding();
                try
                {
                    base.SetValueByObject(value, fromBinding);
                    resyncValue = SetValueOnKeyLoaded(fromBinding);
                }
                finally
                {
                    // Unlike SetValueByKey, fromBinding is passed on to ResumeBinding here.
                    View.ResumeBinding(resyncValue, fromBinding);
                }
            }
        }

        public void BeforeAcceptGridItem()
        {
            NeedResyncValue = true;
        }

        #endregion

        #region private properties

        protected IListDataProvider DataProvider
        {
            get { return dataProvider; }
        }

        protected IDropDownLookupView DropDownLookupView
        {
            get { return dropDownView; }
        }

        /// <summary>
        /// Replacing the helper changes the filters, so they are applied again with a reload.
        /// </summary>
        protected override FilterHelper FilterHelper
        {
            get { return base.FilterHelper; }
            set
            {
                base.FilterHelper = value;
                ApplyProviderFilters();
            }
        }

        protected virtual bool HasInactiveField
        {
            get { return !string.IsNullOrEmpty(DropDownLookupView.InactiveField); }
        }
        
        protected override bool UseSourceAndObjectFilterExpressions
        {
            get { return DropDownLookupView.UseSourceAndObjectFilterExpressions; }
        }
        
        #endregion

        #region protected helper methods

        /// <summary>
        /// Read-only views skip the obligatory filter, so a stored value outside that filter can
        /// still be found and shown.
        /// </summary>
        protected override string ApplyObligatoryFilter(string filterExpression)
        {
            if (DropDownLookupView.ReadOnly)
            {
                return filterExpression;
            }
            return base.ApplyObligatoryFilter(filterExpression);
        }
        
        protected override bool CanAcceptDisplayValue()
        {
            // When the object is not loaded by display text and inactive support is on, the view
            // decides whether a non-empty display text is accepted.
            if (this.View.SkipObjectLoadByDisplayValue && DropDownLookupView.InactiveValuesSupportEnabled && !String.IsNullOrEmpty(this.View.DisplayValue))
            {
                return DropDownLookupView.CanAcceptDisplayValue();
            }
            
            return base.CanAcceptDisplayValue();
        }

        /// <summary>
        /// When a zero key is not accepted and the value is null or an empty string, CurrentKey is
        /// reset to 0 unless the key equals NullKey. The base still receives the original key.
        /// </summary>
        protected override void ChangeDisplayedValuesCore(object value, int key)
        {
            if (!View.AcceptZeroKey)
            {
                if (value == null || value.Equals(string.Empty))
                {
                    if (key != DropDownLookupView.NullKey)
                    {
                        View.CurrentKey = 0;
                    }
                }
            }

            base.ChangeDisplayedValuesCore(value, key);
        }

        /// <summary>
        /// Adds to the base validation. A custom provider row whose display text matches sets
        /// CurrentKey from that row's key column (as an int) and clears CurrentValue. With no match
        /// and inactive support on, the result comes from UpdateValueFromInactiveValue.
        /// </summary>
        protected override bool CustomValidateView()
        {
            bool res = base.CustomValidateView();
            if (res && !String.IsNullOrEmpty(this.View.DisplayValue))
            {
                bool customValueFound = false;
                ICustomRowsProvider customRowsProv = dataProvider as ICustomRowsProvider;
                if (customRowsProv != null)
                {
                    foreach (DataRow customRow in customRowsProv.CustomRows)
                    {
                        string value = customRow[View.DisplayField] as string;
                        if (!string.IsNullOrEmpty(value) && value == View.DisplayValue)
                        {
                            customValueFound = true;
                            View.LockUpdate();
                            View.CurrentKey = (int)customRow[View.KeyField];
                            View.CurrentValue = null;
                            View.UnlockUpdate();
                            break;
                        }
                    }
                }
                if (!customValueFound && DropDownLookupView.InactiveValuesSupportEnabled)
                {
                    res = UpdateValueFromInactiveValue();
                }
            }
            return res;
        }

        /// <summary>
        /// Makes the same checks as CustomValidateView but changes nothing in the view; the
        /// inactive step uses the check-only variant.
        /// </summary>
        protected override bool CheckCustomValidateView()
        {
            bool res = base.CheckCustomValidateView();
            if (res && !String.IsNullOrEmpty(this.View.DisplayValue))
            {
                bool customValueFound = false;
                ICustomRowsProvider customRowsProv = dataProvider as ICustomRowsProvider;
                if (customRowsProv != null)
                {
                    foreach (DataRow customRow in customRowsProv.CustomRows)
                    {
                        string value = customRow[View.DisplayField] as string;
                        if (!string.IsNullOrEmpty(value) && value == View.DisplayValue)
                        {
                            customValueFound = true;
                            break;
                        }
                    }
                }
                if (!customValueFound && DropDownLookupView.InactiveValuesSupportEnabled)
                {
                    res = CheckUpdateValueFromInactiveValue();
                }
            }
            return res;
        }

        protected override void CreateFilterHelper()
        {
            base.CreateFilterHelper();
            if (dataProvider != null)
            {
                // Reloads only when the presenter is already loaded; before that there is no data
                // to refresh.
                ApplyProviderFiltersCore(IsLoaded);
            }
        }

        /// <summary>
        /// With ambiguous inactive display values allowed, adds a condition excluding inactive
        /// rows, so a text shared by an active and an inactive row resolves to the active one.
        /// </summary>
        protected override string GetObjectDisplayFieldFilter(string displayValue)
        {
            string filter = base.GetObjectDisplayFieldFilter(displayValue);
            if (DropDownLookupView.AllowAmbiguousInactiveDisplayValues && !String.IsNullOrEmpty(DropDownLookupView.InactiveFieldForObjectFilter))
            {
                return DataContext.Where.Condition(filter).And.NotEquals(
                    DropDownLookupView.InactiveFieldForObjectFilter, DropDownLookupView.InactiveValue).ToString();
            }
            return filter;
        }

        protected override string GetSourceDisplayFieldFilter(string displayValue)
        {
            // Source filters use the separate source field names when
            // UseSourceAndObjectFilterExpressions is on; the same choice is made for the second
            // and third display fields and the key field below.
            string displayField = UseSourceAndObjectFilterExpressions ?
                DropDownLookupView.DisplayFieldForSourceFilter : DropDownLookupView.DisplayField;
            string filter = DataContext.Where.Equals(displayField, displayValue).ToString();
            // Only the first display field filter excludes inactive rows; the second and third
            // field filters do not.
            if (DropDownLookupView.AllowAmbiguousInactiveDisplayValues && HasInactiveField)
            {
                return AppendInactiveValueFilterCore(filter);
            }
            return filter;
        }

        protected override string GetSourceDisplayField2Filter(string displayValue)
        {
            string displayField = UseSourceAndObjectFilterExpressions ?
                DropDownLookupView.DisplayField2ForSourceFilter : DropDownLookupView.DisplayField2;
            return DataContext.Where.Equals(displayField, displayValue).ToString();
        }

        protected override string GetSourceDisplayField3Filter(string displayValue)
        {
            string displayField = UseSourceAndObjectFilterExpressions ?
               DropDownLookupView.DisplayField3ForSourceFilter : DropDownLookupView.DisplayField3;
            return DataContext.Where.Equals(displayField, displayValue).ToString();
        }

        protected override string GetSourceItemFilter(int key)
        {
            string keyField = UseSourceAndObjectFilterExpressions ?
                DropDownLookupView.KeyFieldForSourceFilter : DropDownLookupView.KeyField;
            return DataContext.Where.Equals(keyField, key).ToString();
        }

        protected override bool TryLoadItem(string objectFilterExpression, string sourceFilterExpression, out object item)
        {
            // A cached item exists only after a fallback load in OnUnsuccessfulLoadItem; an empty
            // cached filter never matches. On a miss the cache is cleared before the base load.
            if (!string.IsNullOrEmpty(lastLoadedFilterObjectExpression) && lastLoadedFilterObjectExpression == objectFilterExpression)
            {
                item = lastLoadedItem;
                return true;
            }
            lastLoadedFilterObjectExpression = string.Empty;
            lastLoadedItem = null;
            return base.TryLoadItem(objectFilterExpression, sourceFilterExpression, out item);
        }

        /// <summary>
        /// Fallback when the base could not load an item. It queries provider keys with the source
        /// filter, resolves a single key and loads the item by that key.
        /// </summary>
        protected override object OnUnsuccessfulLoadItem(string objectFilterExpression, string sourceFilterExpression)
        {
            if (dataProvider != null && !isLoadDataItemRecursionEnabled)
            {
                // The obligatory filter is added only when the source filter differs from the
                // object filter and the helper has an obligatory filter.
                if (sourceFilterExpression != objectFilterExpression && FilterHelper != null 
                    && !string.IsNullOrEmpty(FilterHelper.ObligatoryFilterExpression))
                {
                    sourceFilterExpression = ApplyObligatoryFilter(sourceFilterExpression);
                }
                // Dynamic filters are turned off for this key query so the drop-down's current
                // filters do not hide the row; the previous setting is restored afterwards.
                bool tmp = dataProvider.AllowAppendDynamicFilter;
                dataProvider.AllowAppendDynamicFilter = false;
                DataTable providerKeyTable = dataProvider.GetAllKeys(sourceFilterExpression, null);
                dataProvider.AllowAppendDynamicFilter = tmp;
                if (providerKeyTable.Rows.Count == 0)
                {
                    return null;
                }
                else if (providerKeyTable.Rows.Count > 1)
                {
                    LastLoadedItemNonUnique = true;
                    if (View.CheckDisplayValueUniqueness)
                    {
                        return null;
                    }
                }
                else
                {
                    LastLoadedItemNonUnique = false;
                }
                string key = DataContext.Where.Equals(View.KeyField,
                    dataProvider.GetRowKey(providerKeyTable.Rows[0])).ToString();
                // The flag sends a failure inside this load straight to the base handler instead
                // of back into this method, and makes ProcessLoadedItem return the raw item.
                isLoadDataItemRecursionEnabled = true;
                object item = base.LoadItem(key, sourceFilterExpression);
                isLoadDataItemRecursionEnabled = false;
                // Caches the item under the object filter so TryLoadItem can answer the same
                // request without querying again.
                lastLoadedFilterObjectExpression = objectFilterExpression;
                lastLoadedItem = item;
                return item;
            }
            return base.OnUnsuccessfulLoadItem(objectFilterExpression, sourceFilterExpression);
        }

        protected override object ProcessLoadedItem(object item, string filterExpression)
        {
            if (isLoadDataItemRecursionEnabled)
            {
                return item;
            }
            return base.ProcessLoadedItem(item, filterExpression);
        }

        protected override bool TryGetValueByDisplayText(string text, out object value, bool allowChangeLookupState, bool isDefault)
        {
            // Even when the base finds a value, the view's CanAcceptValue can reject it (through
            // the cache), which turns the result into failure with a null value.
            bool result = base.TryGetValueByDisplayText(text, out value, allowChangeLookupState, isDefault);
            if (!CanAcceptValueCheck(value, isDefault))
            {
                value = null;
                result = false;
            }
            return result;
        }

        protected override void OnInvalidValueByDisplayText(string displayValue)
        {
            // When non-existing values are allowed, unknown text is stored in the view as a
            // non-existing value instead of being handled as invalid.
            if (dropDownView.AllowNonExistingValues)
            {
                dropDownView.SetNonExistingValue(displayValue);
            }
            else
            {
                base.OnInvalidValueByDisplayText(displayValue);
            }
        }
        
        protected override void DoAcceptListItem(ILookupListView listView)
        {
            // Clears the acceptance cache so the chosen item is checked again by the view.
            checkedObject = null;
            base.DoAcceptListItem(listView);
            // If the base left no value but text remains, the text may belong to an inactive row,
            // so that lookup is tried next.
            if (DropDownLookupView.InactiveValuesSupportEnabled && View.CurrentValue == null && !String.IsNullOrEmpty(this.View.DisplayValue))
            {
                UpdateValueFromInactiveValue();
            }
            if (View.CurrentValue != null && !CanAcceptValueCheck(View.CurrentValue, false))
            {
                View.CurrentValue = null;
            }
        }

        protected override void DoAcceptListItemCore(ILookupListView listView, object lastValue)
        {
            // Filters are applied without a reload and the data is then refreshed unconditionally,
            // which also resets the item caches.
            ApplyProviderFiltersCore(false);
            RefreshViewData();
            base.DoAcceptListItemCore(listView, lastValue);
        }

        protected override void OnListChoiceCanceled(object sender, EventArgs e)
        {
            base.OnListChoiceCanceled(sender, e);
            ApplyProviderFiltersCore(false);
            RefreshViewData();
        }

        protected override void OnCheckEmptyValue()
        {
            checkedObject = null;
            base.OnCheckEmptyValue();
        }

        /// <summary>
        /// The refreshed data can make cached items wrong, so every value-lookup cache is reset
        /// together with the view refresh.
        /// </summary>
        protected void RefreshViewData()
        {
            dropDownView.RefreshData();
            ResetGetValueOptimizers();
        }

        protected override void ResetGetValueOptimizers()
        {
            base.ResetGetValueOptimizers();
            lastLoadedFilterObjectExpression = string.Empty;
            lastLoadedItem = null;
        }

        protected override bool SetKeyOnLoad(int key, bool fromBinding)
        {
            // Each of these three replay steps reports failure until the provider is loaded, which
            // keeps the request held for the next load event.
            return dropDownView.IsDataProviderLoaded && base.SetKeyOnLoad(key, fromBinding);
        }

        protected override bool SetDisplayTextOnLoad(string text, bool fromBinding, bool fromDefaultValue)
        {
            // The held displayValueOnLoad is passed to the base; SetValueOnLoad passes that same
            // field as text.
            return dropDownView.IsDataProviderLoaded && base.SetDisplayTextOnLoad(displayValueOnLoad, fromBinding, fromDefaultValue);
        }

        protected override bool SetObjectOnLoad(object value, bool fromBinding)
        {
            return dropDownView.IsDataProviderLoaded && base.SetObjectOnLoad(value, fromBinding);
        }
        
        /// <summary>
        /// Replays a held request in this order: a key greater than zero, then non-empty display
        /// text, then a non-null object. Each request that holds a value clears the others, so
        /// usually only one is held. Only on success are the held values cleared (the key is kept)
        /// and the handler removed; otherwise the next load event tries again.
        /// </summary>
        protected override void SetValueOnLoad()
        {
            bool setValueDone = false;
            if (View.CurrentKey > 0)
            {
                setValueDone = SetKeyOnLoad(View.CurrentKey, keyOnLoadFromBinding);
            }
            else if (!string.IsNullOrEmpty(displayValueOnLoad))
            {
                setValueDone = SetDisplayTextOnLoad(displayValueOnLoad, displayValueOnLoadFromBinding, displayValueOnLoadFromDefaultValue);
            }
            else if (valueOnLoad != null)
            {
                setValueDone = SetObjectOnLoad(valueOnLoad, objectOnLoadFromBinding);
            }
            if (setValueDone)
            {
                ClearDataProvider(false);
                if (setDataProviderEvent)
                {
                    dropDownView.AfterDataProviderLoaded -= view_AfterDataEvent;
                    setDataProviderEvent = false;
                }
            }
        }

        protected override bool ValidateCore(bool notifyChange)
        {
            bool result = base.ValidateCore(notifyChange);
            // When objects are not loaded by display text, the description is loaded separately if
            // a description field is set and the current value does not match the display text.
            if (this.View.SkipObjectLoadByDisplayValue && !string.IsNullOrEmpty(DropDownLookupView.DescriptionField)
                && DisplayValueObjectMissingInView())
            {
                LoadDescriptionValue();
            }
            return result;
        }

        /// <summary>
        /// Reads InactiveProperty from the object by reflection and compares it with InactiveValue
        /// using Object.Equals. The result is false when no property is configured.
        /// </summary>
        public virtual bool IsValueInactive(object value)
        {
            if (string.IsNullOrEmpty(DropDownLookupView.InactiveProperty))
            {
                return false;
            }
            return Object.Equals(ReflectionHelper.GetProperty(value, DropDownLookupView.InactiveProperty), DropDownLookupView.InactiveValue);
        }

        private void ApplyProviderFiltersCore(bool reloadWhenFilterChanged)
        {
            if (dataProvider != null)
            {
                // Uses the same choice of base filter as CheckAcceptValue, with the inactive
                // exclusion added when support is on.
                string filterExpression = dropDownView.UseDifferentFilteringExpressionForDropDown ? GetDropDownFilterExpression() : base.TotalFilteringExpression;
                filterExpression = AppendInactiveFilter(filterExpression);
                // The provider reports whether its filters changed; the view is reloaded only in
                // that case and only when the caller asked for it.
                bool result = dataProvider.ApplyDynamicFilters(filterExpression);
                if (reloadWhenFilterChanged && result)
                {
                    RefreshViewData();
                }
            }
        }

        private string AppendInactiveFilter(string filterExpression)
        {
            if (DropDownLookupView.InactiveValuesSupportEnabled)
            {
                return AppendInactiveValueFilterCore(filterExpression);
            }
            return filterExpression;
        }

        /// <summary>
        /// Combines the filter with InactiveField not-equal to InactiveValue, so that only active
        /// rows match. The filter comes back unchanged when no inactive field is configured.
        /// </summary>
        protected virtual string AppendInactiveValueFilterCore(string filterExpression)
        {
            if (String.IsNullOrEmpty(DropDownLookupView.InactiveField))
            {
                return filterExpression;
            }
            return Context.Data.Where.Condition(filterExpression).And.NotEquals(
                DropDownLookupView.InactiveField, DropDownLookupView.InactiveValue).ToString();
        }

        /// <summary>
        /// Resolves the display text to an object and acts only if it is inactive. Without
        /// non-existing-value support it shows the converted object and its key; with it, it stores
        /// the object's DisplayProperty text as the non-existing value when that text differs.
        /// Either way it records the inactive value and key (KeyProperty read as an int). Returns
        /// true when an inactive object was found, when non-existing values are allowed, or when no
        /// non-existing value is set.
        /// </summary>
        private bool UpdateValueFromInactiveValue()
        {
            bool isInactive = false;
            object value;
            if (TryGetValueFromInactiveDisplayValue(out value, true))
            {
                isInactive = IsValueInactive(value);

                if (isInactive)
                {
                    value = ConvertValue(value);
                    if (!DropDownLookupView.AllowNonExistingValues)
                    {
                        int key = value != null ? GetObjectKey(value) : 0;
                        ChangeDisplayedValues(value, key);
                        AfterChangeDisplayedValues();
                    }
                    else
                    {
                        string text = (string)ReflectionHelper.GetProperty(value, DropDownLookupView.DisplayProperty);
                        if (!Equals(text, DropDownLookupView.DisplayValue))
                        {
                            DropDownLookupView.SetNonExistingValue(text);
                        }
                    }
                    DropDownLookupView.SetInactiveCurrentValue(value);
                    int inactiveKey = (int)ReflectionHelper.GetProperty(value, DropDownLookupView.KeyProperty);
                    DropDownLookupView.SetInactiveCurrentKey(inactiveKey);
                }
            }
            return isInactive || DropDownLookupView.AllowNonExistingValues || !DropDownLookupView.IsNonExistingValueSet;
        }

        private bool CheckUpdateValueFromInactiveValue()
        {
            // Allowing non-existing values accepts any text, so no lookup is needed.
            if (DropDownLookupView.AllowNonExistingValues)
            {
                return true;
            }
            bool isInactive = false;
            object value;
            // Passes false so this lookup does not change the lookup state.
            if (TryGetValueFromInactiveDisplayValue(out value, false))
            {
                isInactive = IsValueInactive(value);
            }
            return isInactive;
        }

        /// <summary>
        /// Returns whether bound data should be resynced after a key or object was set. NullKey
        /// always returns true.
        /// </summary>
        private bool SetValueOnKeyLoaded(bool fromBinding)
        {
            if (DropDownLookupView.CurrentKey == DropDownLookupView.NullKey)
            {
                return true;
            }

            bool resyncValue = true;
            if (Loader != null && !String.IsNullOrEmpty(View.DisplayValue))
            {
                // Uses the inactive-value lookup when there is no value yet, when the call comes
                // from binding, or when the view is unmodified. Otherwise the display text must
                // resolve to an accepted value, or be non-unique while uniqueness is checked.
                if (DropDownLookupView.InactiveValuesSupportEnabled && (View.CurrentValue == null || fromBinding || !View.IsModified))
                {
                    resyncValue = UpdateValueFromInactiveValue();
                }
                else
                {
                    object value;
                    resyncValue = (TryGetValueByDisplayText(View.DisplayValue, out value, false, false)
                           && value != null) || (View.CheckDisplayValueUniqueness && LastLoadedItemNonUnique);

                }
                // When the text cannot be confirmed, the displayed value and key are cleared to
                // null and 0.
                if (!resyncValue)
                {
                    ChangeDisplayedValues(null, 0);
                    AfterChangeDisplayedValues();
                }
            }
            if (resyncValue)
            {
                // Resetting the remembered display text makes LoadDescriptionValue query the
                // description again on the next validation.
                lastDescriptionDisplayValue = string.Empty;
            }
            return resyncValue;
        }

        /// <summary>
        /// Passing false keeps CurrentKey, which a successful replay has just set.
        /// </summary>
        private void ClearDataProvider(bool clearKeyValues)
        {
            if (clearKeyValues)
            {
                View.LockUpdate();
                try
                {
                    View.CurrentKey = 0;
                    keyOnLoadFromBinding = false;
                }
                finally
                {
                    View.UnlockUpdate();
                }
            }
            displayValueOnLoad = string.Empty;
            displayValueOnLoadFromBinding = false;
            valueOnLoad = null;
            objectOnLoadFromBinding = false;
        }

        private string GetDropDownFilterExpression()
        {
            return ApplyObligatoryFilter(dropDownView.DropDownFilteringExpression);
        }

        private string GetValueLookupFilterExpression()
        {
            return ApplyObligatoryFilter(dropDownView.ValueLookupFilterExpression);
        }

        private bool DisplayValueObjectMissingInView()
        {
            // Also true when the current object's display text differs from the text in the view.
            return View.CurrentValue == null || GetObjectDisplayValue(View.CurrentValue) != View.DisplayValue;
        }

        /// <summary>
        /// Remembers the last queried text, so repeating the same text skips the query and keeps
        /// whatever DescriptionValue holds. A query sets the description only when exactly one row
        /// matches; zero or several matching rows, or empty text or no provider, leave it empty.
        /// </summary>
        private void LoadDescriptionValue()
        {
            bool descriptionLoaded = false;
            if (!string.IsNullOrEmpty(View.DisplayValue) && DataProvider != null)
            {
                if (lastDescriptionDisplayValue == View.DisplayValue)
                {
                    descriptionLoaded = true;
                }
                else
                {
                    DataTable dataTable = new DataTable();
                    string filterExpression = DataContext.Where.Equals(View.DisplayField, View.DisplayValue).ToString();
                    DataProvider.LoadAllData(dataTable, new string[] { DropDownLookupView.DescriptionField }, filterExpression, null);

                    if (dataTable.Rows.Count == 1)
                    {
                        View.DescriptionValue = (string)dataTable.Rows[0][DropDownLookupView.DescriptionField];
                        descriptionLoaded = true;
                    }
                    // The text is recorded whatever the result, so a text without a unique match
                    // is not queried again.
                    lastDescriptionDisplayValue = View.DisplayValue;
                }
            }

            if (!descriptionLoaded)
            {
                View.DescriptionValue = string.Empty;
            }
        }

        private void view_AfterDataEvent(object sender, EventArgs e)
        {
            // Raised after the provider loads; retries the held request.
            SetValueOnLoad();
        }

        private bool TryGetValueFromInactiveDisplayValue(out object value, bool allowChangeLookupState)
        {
            // Ambiguous inactive texts cannot be resolved by text, so the object is loaded by the
            // current key.
            if (DropDownLookupView.AllowAmbiguousInactiveDisplayValues)
            {
                return (TryLoadCurrentValue(out value) && value != null);
            }
            else
            {
                return (TryGetValueByDisplayText(View.DisplayValue, out value, allowChangeLookupState, false)
                        && value != null);
            }
        }

        private bool TryLoadCurrentValue(out object value)
        {
            // A COMException during the key load counts as no value found.
            try
            {
                value = LoadCurrentValueByKey(View.CurrentKey);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                value = null;
            }
            return value != null;
        }

        /// <summary>
        /// Asks the view only when the value differs from the last one checked, using a two-way
        /// equality check. For example, checking A, then A again, then B calls the view twice. A
        /// null cache always causes a new check.
        /// </summary>
        private bool CanAcceptValueCheck(object value, bool isDefault)
        {
            if (checkedObject == null || !ObjectHelper.TwoWayEquals(value, checkedObject))
            {
                checkedObject = value;
                checkedObjectResult = dropDownView.CanAcceptValue(value, isDefault);
            }
            return checkedObjectResult;
        }

        #endregion //helper methods
    }
}

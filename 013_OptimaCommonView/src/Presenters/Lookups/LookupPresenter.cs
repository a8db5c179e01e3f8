/*
 * Resolves text typed into a lookup editor to an object through COM loaders, trying DisplayField,
 * then DisplayField2, then DisplayField3. Each load first tries a filter converted for ADO and
 * falls back to the raw filter. When the view asks for uniqueness, a second loader checks that no
 * other object matches the same filter. Description values are computed in ChangeDisplayedValues
 * and written to the view only in AfterChangeDisplayedValues. Failed lookups and the last
 * set-value check are cached, and these caches are reset whenever the loader is reassigned or the
 * collection is reloaded. In SkipObjectLoadByDisplayValue mode, validation relies on view binding
 * instead of loading objects.
 */
using System;
using System.Runtime.InteropServices;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Filters;
using Optima.Common.Messages;
using Optima.Common.View.Lookups;
using Optima.Common.View.Properties;
using GetDescriptionDelegate = Optima.Common.View.Lookups.GetDescriptionDelegate;

namespace Optima.Common.View.Presenters.Lookups {
    public class LookupPresenter : BaseLookupPresenter<ILookupView> {
        /// <summary>
        /// COM error code that makes TryLoadItem report failure, so LoadItem retries through
        /// OnUnsuccessfulLoadItem with the unconverted filter.
        /// </summary>
        protected static readonly int comExceptionInvalidColumnErrorCode = -2147217900;

        private FilterHelper _filterHelper;
        /// <summary>
        /// Set by ProcessLoadedItem; while true, the last load matched more than one object and
        /// yielded null.
        /// </summary>
        private bool _lastLoadedItemNonUnique;
        /// <summary>
        /// When set, these delegates take precedence over reading DescriptionProperty and
        /// DescriptionProperty2 by reflection.
        /// </summary>
        GetDescriptionDelegate _customDescriptionProperty;
        GetDescriptionDelegate _customDescriptionProperty2;
        /// <summary>
        /// Pending description state: ChangeDisplayedValues fills these fields and
        /// AfterChangeDisplayedValues applies them to the view, then clears them.
        /// </summary>
        string _descriptionValue;
        string _descriptionValue2;
        bool _hasDescriptionValue;
        bool _hasDescriptionValue2;
        bool _resetDescriptionValue;
        bool _resetDescriptionValue2;
        OptimaComLoader _nextItemLoader;
        // optymalizacja szybkości getvalue
        string _lastGetValueForOptimization = string.Empty;
        /// <summary>
        /// True only when the last lookup of _lastGetValueForOptimization found nothing and no COM
        /// handler took over, so repeating that text can return false without a query.
        /// </summary>
        bool _hasLastGetValueForOptimization;

        // optymalizacja ponownych walidacji
        string _lastCheckSetValueNewTextOptimalization = string.Empty;
        bool _lastCheckSetValueResultOptimalization;

        public LookupPresenter(ILookupView view) : base(view) {
            _descriptionValue = string.Empty;
            _descriptionValue2 = string.Empty;
            _lastValidatedDisplayText = string.Empty;
            _lastCheckSetValueNewTextOptimalization = string.Empty;
        }

        public void CustomDesctiption(GetDescriptionDelegate descriptionDelegate, GetDescriptionDelegate descriptionDelegate2) {
            _customDescriptionProperty = descriptionDelegate;
            _customDescriptionProperty2 = descriptionDelegate2;
        }

        /// <summary>
        /// Shares the loaders and filter helper of another LookupPresenter; presenters of any other
        /// type are ignored.
        /// </summary>
        public override void Assign(ILookupPresenter presenter) {
            LookupPresenter aPresenter = presenter as LookupPresenter;
            if (aPresenter != null) {
                Loader = aPresenter.Loader;
                NextItemLoader = aPresenter.NextItemLoader;
                FilterHelper = aPresenter._filterHelper;
            }
        }

        public void OnProcedureIdChanged() {
            if (FilterHelper != null) {
                FilterHelper.ProcedureId = View.ProcedureId;
            }
        }

        protected override bool AlwaysUpdateValuesFromObject {
            get { return View.SkipObjectLoadByDisplayValue; }
        }

        /// <summary>
        /// The obligatory filter from FilterHelper is always ANDed in, so every lookup query
        /// respects it.
        /// </summary>
        public override string TotalFilteringExpression {
            get { return ApplyObligatoryFilter(base.TotalFilteringExpression); }
        }

        protected override bool AllowFocusChangeCore() {
            return View.SkipObjectLoadByDisplayValue || base.AllowFocusChangeCore();
        }

        /// <summary>
        /// The caches describe results from the previous loader, so they are cleared together with
        /// creating the new NextItemLoader.
        /// </summary>
        protected override void AssignLoader() {
            base.AssignLoader();
            NextItemLoader = CreateComLoader();
            ResetGetValueOptimizers();
        }

        protected virtual bool CanAcceptDisplayValue() {
            return true;
        }

        /// <summary>
        /// Called from OnLoad only when Context is not null; otherwise FilterHelper stays unset and
        /// no obligatory filter applies.
        /// </summary>
        protected virtual void CreateFilterHelper() {
            FilterHelper = new FilterHelper(Context, View.ProcedureId, View.ListId);
        }

        /// <summary>
        /// Remembered by Validate so that CheckValidateCore in skip mode can answer without
        /// validating again.
        /// </summary>
        string _lastValidatedDisplayText;
        bool _lastValidateResult;

        /// <summary>
        /// Binding stays suspended during base validation and is resumed in finally with the
        /// result, even if validation throws. The text and result are then recorded for
        /// CheckValidateCore.
        /// </summary>
        public override bool Validate(bool notifyChange) {
            bool validated = true;
            View.SuspendBinding();
            try {
                validated = base.Validate(notifyChange);
            } finally {
                View.ResumeBinding(validated, false);
            }
            var displayValue = View.DisplayValue;
            _lastValidateResult = validated;
            _lastValidatedDisplayText = displayValue;
            return validated;
        }

        /// <summary>
        /// In skip mode, empty text is valid, and validity means the view can bind and refresh its
        /// real display value. If a COMException is not handled by the view, the displayed values
        /// are cleared and false is returned; a handled exception counts as valid.
        /// </summary>
        protected override bool ValidateCore(bool notifyChange) {
            if (View.SkipObjectLoadByDisplayValue) {
                if (string.IsNullOrEmpty(View.DisplayValue)) return true;

                bool validated;
                try {
                    View.ForceBinding();
                    View.UpdateRealDisplayValue();
                    validated = true;
                } catch (COMException e) {
                    var args = new LookupComExceptionEventArgs(e.ErrorCode, e.Message, true, View.DisplayField, View.DisplayValue);
                    args.Invalid = true;
                    View.OnComException(args);
                    if (!args.Handled) {
                        ChangeDisplayedValues(null, 0);
                        AfterChangeDisplayedValues();
                    }
                    validated = args.Handled;
                }
                return validated;
            } else {
                return base.ValidateCore(notifyChange);
            }
        }

        protected override bool CheckValidateCore() {
            if (View.SkipObjectLoadByDisplayValue) {
                if (string.IsNullOrEmpty(View.DisplayValue)) {
                    return true;
                }
                // Example: after Validate succeeds for "ABC", changing the text to "ABD" makes
                // this false until Validate runs again.
                return View.DisplayValue == _lastValidatedDisplayText && _lastValidateResult;
            } else {
                return base.CheckValidateCore();
            }
        }

        protected override bool CheckSetValueByDisplayTextCore(string text) {
            // Returns the cached result when the same text is checked twice in a row;
            // ResetGetValueOptimizers clears this cache.
            if (text == _lastCheckSetValueNewTextOptimalization) {
                return _lastCheckSetValueResultOptimalization;
            }

            bool validated = base.CheckSetValueByDisplayTextCore(text);

            //preparing optimalization for next time
            _lastCheckSetValueNewTextOptimalization = text;
            _lastCheckSetValueResultOptimalization = validated;

            return validated;
        }

        protected override void OnLoad() {
            if (Context != null) {
                CreateFilterHelper();
            }
            // The description is locked for the base load exactly when the view already holds one,
            // and it is unlocked afterwards.
            View.LockDescriptionValue = !string.IsNullOrEmpty(View.DescriptionValue);
            base.OnLoad();
            View.LockDescriptionValue = false;
        }

        /// <summary>
        /// Each later display field is tried only if the previous one neither found an item nor had
        /// its COM error handled. The result is true when an item was found or an error was
        /// handled; a handled error returns true with a null value.
        /// </summary>
        protected override bool TryGetValueByDisplayText(string text, out object value, bool allowChangeLookupState, bool isDefault) {
            // A repeat of the text that last failed returns false without querying and restores
            // the non-unique flag from that attempt. The starting empty text never matches,
            // because the flag is false.
            if (_lastGetValueForOptimization == text && _hasLastGetValueForOptimization) {
                value = null;
                LastLoadedItemNonUnique = _lastLoadedItemNonUniqueForOptimization;
                return false;
            }

            object item = null;
            bool success = false, handled = false;
            if (!string.IsNullOrEmpty(View.DisplayField)) {
                try {
                    item = LoadCurrentValueByDisplayValue(text);
                    // A match to more than one object gives null; if the lookup state may change,
                    // the editor value is also cleared.
                    if (item == null && LastLoadedItemNonUnique && allowChangeLookupState)
                        View.ClearEditorValue();
                    success = item != null;
                } catch (COMException e) {
                    var args = new LookupComExceptionEventArgs(e.ErrorCode, e.Message, allowChangeLookupState, View.DisplayField, text);
                    View.OnComException(args);
                    handled = args.Handled;
                }
            }
            if (!success && !handled && !string.IsNullOrEmpty(View.DisplayField2)) {
                try {
                    // The text must equal DisplayField2 within the full filter, the obligatory
                    // part included.
                    var objectFilter = DataContext.Where.Condition(TotalFilteringExpression).And.Equals(View.DisplayField2, text).ToString();
                    var sourceFilter = UseSourceAndObjectFilterExpressions
                        ? GetSourceDisplayField2Filter(text)
                        : objectFilter;
                    item = LoadItem(objectFilter, sourceFilter);
                    success = item != null;
                } catch (COMException e) {
                    var args = new LookupComExceptionEventArgs(e.ErrorCode, e.Message, allowChangeLookupState, View.DisplayField2, text);
                    View.OnComException(args);
                    handled = args.Handled;
                }
            }
            if (!success && !handled && !string.IsNullOrEmpty(View.DisplayField3)) {
                try {
                    var objectFilter = DataContext.Where.Condition(TotalFilteringExpression).And.Equals(View.DisplayField3, text).ToString();
                    var sourceFilter = UseSourceAndObjectFilterExpressions
                        ? GetSourceDisplayField3Filter(text)
                        : objectFilter;
                    item = LoadItem(objectFilter, sourceFilter);
                    success = item != null;
                } catch (COMException e) {
                    var args = new LookupComExceptionEventArgs(e.ErrorCode, e.Message, allowChangeLookupState, View.DisplayField3, text);
                    View.OnComException(args);
                    handled = args.Handled;
                }
            }
            value = item;
            bool result = success || handled;

            //update optimization helpers
            _lastGetValueForOptimization = text;
            _hasLastGetValueForOptimization = !result && value == null;
            _lastLoadedItemNonUniqueForOptimization = LastLoadedItemNonUnique;

            return result;
        }

        protected object LoadCurrentValueByDisplayValue(string displayValue) {
            // Reuses the loader's current item without a query when no filter is active, the
            // loaded item is unique, and its display value equals the text.
            if (string.IsNullOrEmpty(TotalFilteringExpression) && Loader.LoadedItem != null && !LastLoadedItemNonUnique &&
                    GetObjectDisplayValue(Loader.LoadedItem) == displayValue) {
                return Loader.CurrentItem;
            }
            var objectFilter = GetObjectDisplayFieldFilter(displayValue);
            var sourceFilter = UseSourceAndObjectFilterExpressions
                ? GetSourceDisplayFieldFilter(displayValue)
                : objectFilter;
            return LoadItem(objectFilter, sourceFilter);
        }

        protected override object LoadItem(string objectFilterExpression, string sourceFilterExpression) {
            object item;
            // False means either that the filter could not be converted for ADO or that ADO hit
            // the invalid-column error; both cases fall back to the raw filter.
            bool adoExpressionConverted = TryLoadItem(objectFilterExpression, sourceFilterExpression, out item);
            if (adoExpressionConverted)
                return item;
            return OnUnsuccessfulLoadItem(objectFilterExpression, sourceFilterExpression);
        }

        protected virtual bool TryLoadItem(string objectFilterExpression, string sourceFilterExpression, out object item) {
            string adoFilterExpression;
            var adoExpressionConverted = View.TryConvertFilterExpressionForAdo(
                objectFilterExpression, out adoFilterExpression);

            if (adoExpressionConverted) {
                try {
                    // ProcessLoadedItem receives the original object filter, not the ADO one,
                    // because IsLoadedItemNonUnique builds and converts its own filter from it.
                    item = base.LoadItem(adoFilterExpression, sourceFilterExpression);
                    item = ProcessLoadedItem(item, objectFilterExpression);
                } catch (COMException ex) {
                    if (ex.ErrorCode == comExceptionInvalidColumnErrorCode) {
                        item = null;
                        adoExpressionConverted = false; //<- try again!
                    } else {
                        // Any other COM error propagates to the caller, such as
                        // TryGetValueByDisplayText, which offers it to the view.
                        throw;
                    }
                }
            } else {
                item = null;
            }
            return adoExpressionConverted;
        }

        protected virtual object OnUnsuccessfulLoadItem(string objectFilterExpression, string sourceFilterExpression) {
            var item = base.LoadItem(objectFilterExpression, sourceFilterExpression);
            return ProcessLoadedItem(item, objectFilterExpression);
        }

        /// <summary>
        /// When uniqueness is checked and another object also matches, returns null and sets
        /// LastLoadedItemNonUnique; otherwise clears the flag and returns the item.
        /// </summary>
        protected virtual object ProcessLoadedItem(object item, string filterExpression) {
            if (View.CheckDisplayValueUniqueness &&
                    IsLoadedItemNonUnique(item, filterExpression)) {
                LastLoadedItemNonUnique = true;
                return null;
            }
            LastLoadedItemNonUnique = false;
            return item;
        }

        protected override void ClearLoadedItem() {
            base.ClearLoadedItem();
            if (NextItemLoader != null) {
                NextItemLoader.ClearLoadedItem();
            }
        }

        protected override void OnListItemAccepted(object sender, EventArgs e) {
            base.OnListItemAccepted(sender, e);
            ILookupListView listView = sender as ILookupListView;
            // Acts only when a list view with a selected key raised the event, wrapping the accept
            // between the view's before and after notifications.
            if (listView != null && listView.SelectedItemKey != null) {
                View.OnBeforeListItemAccepted();
                DoAcceptListItem(listView);
                View.OnListItemAccepted();
            }
        }

        protected override void DoAcceptListItem(ILookupListView listView) {
            // Captured before the key changes, so DoAcceptListItemCore can tell whether the value
            // actually changed.
            object lastValue = View.CurrentValue;
            View.SuspendBinding();
            try {
                DoAcceptListItemCore(listView, lastValue);
            } finally {
                View.ResumeBinding(true, false);
            }
        }

        protected virtual void DoAcceptListItemCore(ILookupListView listView, object lastValue) {
            if (View.NeedsReloadCollectionOnListItemAccepted) {
                // Reloads first so that an item just added to the collection can be found by the
                // selected key.
                ReloadLoaderCollection();
            }
            // The cast requires SelectedItemKey to hold a boxed int; any other type throws
            // InvalidCastException.
            View.CurrentKey = (int)listView.SelectedItemKey;
            if (!View.ValueEquals(lastValue, View.CurrentValue)) {
                View.OnSelectedValueChanged(true);
            }                
        }

        /// <summary>
        /// Descriptions are computed under LockUpdate but not written to the view here;
        /// AfterChangeDisplayedValues applies them. Each description comes from its delegate if one
        /// is set, otherwise from its property by reflection, whose value must be a string or null
        /// for the cast.
        /// </summary>
        protected override void ChangeDisplayedValues(object value, int key) {
            base.ChangeDisplayedValues(value, key);
            _hasDescriptionValue = false;
            _hasDescriptionValue2 = false;
            _resetDescriptionValue = false;
            _resetDescriptionValue2 = false;
            View.LockUpdate();
            try {
                if (value != null) {
                    if (_customDescriptionProperty != null) {
                        _descriptionValue = _customDescriptionProperty(value);
                        _hasDescriptionValue = true;
                    } else if (!string.IsNullOrEmpty(View.DescriptionProperty)) {
                        _descriptionValue = (string)ReflectionHelper.GetProperty(value, View.DescriptionProperty);
                        _hasDescriptionValue = true;
                    }

                    if (_customDescriptionProperty2 != null) {
                        _descriptionValue2 = _customDescriptionProperty2(value);
                        _hasDescriptionValue2 = true;
                    } else if (!string.IsNullOrEmpty(View.DescriptionProperty2)) {
                        _descriptionValue2 = (string)ReflectionHelper.GetProperty(value, View.DescriptionProperty2);
                        _hasDescriptionValue2 = true;
                    }
                } else {
                    // For a null value, the descriptions are cleared only if the view asks for it
                    // through these flags.
                    if (View.ClearDescriptionWhenValueCleared) {
                        _descriptionValue = string.Empty;
                        _resetDescriptionValue = true;
                    }
                    if (View.ClearDescription2WhenValueCleared) {
                        _descriptionValue2 = string.Empty;
                        _resetDescriptionValue2 = true;
                    }
                }
            } finally {
                View.UnlockUpdate();
            }
        }

        protected override void AfterChangeDisplayedValues() {
            base.AfterChangeDisplayedValues();
            if (_hasDescriptionValue) {
                View.DescriptionValue = _descriptionValue;
                _hasDescriptionValue = false;
                _descriptionValue = string.Empty;
            } else if (_resetDescriptionValue && !string.IsNullOrEmpty(View.DescriptionValue)) {
                View.DescriptionValue = string.Empty;
                _resetDescriptionValue = false;
            }

            if (_hasDescriptionValue2) {
                View.DescriptionValue2 = _descriptionValue2;
                _hasDescriptionValue2 = false;
                _descriptionValue2 = string.Empty;
            } else if (_resetDescriptionValue2 && !string.IsNullOrEmpty(View.DescriptionValue2)) {
                View.DescriptionValue2 = string.Empty;
                _resetDescriptionValue2 = false;                
            }
        }

        protected override bool NeedsDisplayValueValidation(object lastValue) {
            // Revalidation is skipped only when uniqueness is checked, a previous value exists,
            // and its display value still equals the text.
            return !View.CheckDisplayValueUniqueness || lastValue == null || GetObjectDisplayValue(lastValue) != View.DisplayValue;
        }

        /// <summary>
        /// In skip mode no object is loaded, so the text is cleared directly and any current value
        /// is nulled under LockUpdate.
        /// </summary>
        protected override void SetEmptyValueOnError() {
            if (View.SkipObjectLoadByDisplayValue) {
                View.DisplayValue = string.Empty;
                if (View.CurrentValue != null) {
                    View.LockUpdate();
                    View.CurrentValue = null;
                    View.UnlockUpdate();
                }
            } else {
                base.SetEmptyValueOnError();
            }
        }

        #region Properties

        protected virtual FilterHelper FilterHelper {
            get { return _filterHelper; }
            set { _filterHelper = value; }
        }

        protected bool LastLoadedItemNonUnique {
            get { return _lastLoadedItemNonUnique; }
            set { _lastLoadedItemNonUnique = value; }
        }

        // obiekt drugiego loadera, którym można pobierać drugi obiekt 
        // z tej samej kolekcji, co this.Loader
        protected OptimaComLoader NextItemLoader {
            get { return _nextItemLoader; }
            set { _nextItemLoader = value; }
        }
        #endregion

        /// <summary>
        /// Joins the given expression and the obligatory expression with And; with no helper or an
        /// empty obligatory expression, the input is returned unchanged.
        /// </summary>
        protected virtual string ApplyObligatoryFilter(string filterExpression) {
            if (FilterHelper != null && !string.IsNullOrEmpty(FilterHelper.ObligatoryFilterExpression))
                return
                    DataContext.Where
                    .Condition(filterExpression)
                    .And.Condition(FilterHelper.ObligatoryFilterExpression)
                    .ToString();
            return filterExpression;
        }

        protected virtual string GetObjectDisplayFieldFilter(string displayValue) {
            var objectFilterExpression = DataContext.Where.Condition(TotalFilteringExpression)
                                .And.Equals(View.DisplayField, displayValue).ToString();
            return objectFilterExpression;
        }

        /// <summary>
        /// Reached only when UseSourceAndObjectFilterExpressions is true, so a subclass that
        /// enables it must override all three source filter methods.
        /// </summary>
        protected virtual string GetSourceDisplayFieldFilter(string displayValue) {
            throw new NotSupportedException("Method not supported in LookupPresenter");
        }

        protected virtual string GetSourceDisplayField2Filter(string displayValue) {
            throw new NotSupportedException("Method not supported in LookupPresenter");
        }

        protected virtual string GetSourceDisplayField3Filter(string displayValue) {
            throw new NotSupportedException("Method not supported in LookupPresenter");
        }

        #region Optimizers
        /// <summary>
        /// Clears both caches, so the next lookup and the next set-value check both query again.
        /// </summary>
        protected virtual void ResetGetValueOptimizers() {
            _lastGetValueForOptimization = string.Empty;
            _hasLastGetValueForOptimization = false;
            _lastLoadedItemNonUniqueForOptimization = false;
            _lastCheckSetValueNewTextOptimalization = string.Empty;
            _lastCheckSetValueResultOptimalization = false;
        }

        /// <summary>
        /// Both loaders are reloaded before the caches are cleared, because a cached "not found"
        /// may be stale after new data arrives.
        /// </summary>
        protected void ReloadLoaderCollection() {
            ReloadLoaderCollectionCore(Loader);
            ReloadLoaderCollectionCore(NextItemLoader);
            ResetGetValueOptimizers();
        }

        /// <summary>
        /// Only collections that implement IAdoCollection are reloaded; for any other collection
        /// the loaded item is kept.
        /// </summary>
        protected void ReloadLoaderCollectionCore(OptimaComLoader loader) {
            if (loader != null) {
                var reloadableCollection = loader.Collection as CDNBase.IAdoCollection;
                if (reloadableCollection != null) {
                    reloadableCollection.Reload();
                    loader.ClearLoadedItem();
                }

            }
        }


        /// <summary>
        /// Saved together with the negative lookup cache so that a cached failure can restore
        /// LastLoadedItemNonUnique.
        /// </summary>
        bool _lastLoadedItemNonUniqueForOptimization;
        /// <summary>
        /// Searches the second loader for an object matching the same filter under a different key.
        /// Example: "ABC" matches keys 5 and 9; with item 5 loaded, the filter excludes key 5 and
        /// finds 9, so the result is true. Without NextItemLoader, or with a filter that cannot be
        /// converted for ADO, the check gives false.
        /// </summary>
        private bool IsLoadedItemNonUnique(object item, string filterExpression) {
            if (item != null && NextItemLoader != null) {
                var key = GetObjectKey(item);
                string finalFilterExpression = DataContext.Where.Condition(filterExpression)
                    .And.NotEquals(View.KeyField, key).ToString();
                string adoFilterExpression;
                var canUseAdo = View.TryConvertFilterExpressionForAdo(finalFilterExpression, out adoFilterExpression);
                if (canUseAdo) {
                    finalFilterExpression = adoFilterExpression;
                    try {
                        var nextItem = NextItemLoader.LoadItem(finalFilterExpression);
                        if (nextItem != null) {
                            return true;
                        }

                    } catch (COMException e) {
                        // An unknown-column error counts as "no duplicate found"; all other COM
                        // errors are rethrown.
                        var messageId = e.ErrorCode.ToOptimaMessageId();
                        if (!messageId.HasValue ||
                            messageId != OptimaMessageId.ODBCSQLCODE_DB2_ERROR_UNKNOWN_COLUMN_NAME)
                            throw;
                    }
                }
            }
            return false;
        }
        #endregion
    }
}

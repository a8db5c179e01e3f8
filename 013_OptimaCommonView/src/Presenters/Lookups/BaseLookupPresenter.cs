/*
 * Presenters for lookup controls that resolve a value from a COM collection by key, by display
 * text or by object, and push the result into the view's current value, key and display text.
 * BaseLookupPresenter creates an OptimaComLoader on load from the view's session and collection
 * settings. It then sets the initial value from the view's key if positive, otherwise from its
 * display text. Values set by key, text or object pass through ConvertValue; the result is shown,
 * OnValueChanged is raised and SaveValue writes it back through bound expressions. While a list
 * lookup runs, the flag set by BeforeLookupValue and cleared by AfterLookupValue makes validation
 * and focus checks report false.
 */
namespace Optima.Common.View.Presenters.Lookups
{
  using System;
  using System.Linq.Expressions;
  using CDNBase;
  using Optima.Common.Helpers;
  using View.Lookups;

  public class BaseLookupPresenter<T> : Presenter<T>, ILookupPresenter
    where T : ILockSupportView, IBaseLookupView
  {
    private OptimaComLoader loader;
    /// <summary>
    /// Set by BindValue and BindKey; both expressions are evaluated against the single
    /// propertyExpressionTarget, so SaveValue writes both through whichever target was bound last.
    /// </summary>
    private Expression<Func<object, object>> propertyExpression;
    private Expression<Func<object, object>> keyPropertyExpression;
    private object propertyExpressionTarget;
    /// <summary>
    /// Becomes true only at the end of OnLoad; before that, validation raises no
    /// OnSelectedValueChanged, NeedResyncValue reads false and OnCollectionChanged does nothing.
    /// </summary>
    private bool isLoaded;
    private bool isPerformingLookup;
    private bool needResyncValue;
    /// <summary>
    /// List view whose ItemAccepted and ChoiceCanceled events this presenter is subscribed to
    /// during a lookup; ProcessChoiceFinished detaches them and clears this field.
    /// </summary>
    private ILookupListView synchronizationListView;
    /// <summary>
    /// Display text captured at the start of each Validate call and compared with the current text
    /// by DisplayValueChangedSinceLastValidation.
    /// </summary>
    private string lastDisplayValue;

    public BaseLookupPresenter(T view)
      : base(view)
    {
      // Starts true so the first GetSynchronizedValue after load resyncs the collection row.
      this.needResyncValue = true;
      this.lastDisplayValue = string.Empty;
    }

    public virtual string TotalFilteringExpression
    {
      get { return this.View.FilterExpression; }
    }

    bool ILookupPresenter.DisplayValueChangedSinceLastValidation
    {
      get { return this.View.DisplayValue != this.lastDisplayValue; }
    }

    void ILookupPresenter.BeforeLookupValue()
    {
      this.isPerformingLookup = true;
    }

    public virtual void LookupValue(ILookupListView lookupView, bool listViewSelectedItemHandled)
    {
      this.synchronizationListView = lookupView;
      lookupView.LookupMode = true;

      // The list's selection is preset to the current key only when the caller has not already
      // handled it and the list is not an edit view.
      if (!listViewSelectedItemHandled && !(lookupView is ILookupEditView))
      {
        lookupView.SelectedItemKey = this.View.CurrentKey;
      }

      // These handlers are removed again in ProcessChoiceFinished when the item is accepted or the
      // choice is canceled.
      lookupView.ItemAccepted += this.OnListItemAccepted;
      lookupView.ChoiceCanceled += this.OnListChoiceCanceled;

      var providerListView = lookupView as IProviderListView;
      if (providerListView != null)
      {
        // Provider lists get the view's own FilterExpression, not TotalFilteringExpression, which
        // subclasses may override.
        providerListView.StaticFilterExpression = this.View.FilterExpression; 
      }
    }

    void ILookupPresenter.AfterLookupValue()
    {
      this.isPerformingLookup = false;
    }

    /// <summary>
    /// ValidateCore runs only outside a lookup and with a loader; otherwise result stays true and
    /// the else branch turns it into false during a lookup. A failed result with
    /// CanSetEmptyValueOnError clears key and text, reruns ValidateCore on the empty text and flags
    /// the view to perform a lookup afterwards. Without that option a failure returns false and the
    /// text is left as typed.
    /// </summary>
    public virtual bool Validate(bool notifyChange)
    {
      this.lastDisplayValue = this.View.DisplayValue;

      bool result = true;
      if (!this.isPerformingLookup && this.loader != null)
      {
        result = this.ValidateCore(notifyChange);
      }

      if (!result)
      {
        if (this.CanSetEmptyValueOnError) 
        {
          this.SetEmptyValueOnError();
          // With the base SetEmptyValueOnError and ValidateCore, empty display text validates to
          // true in both CheckValue branches, so this rerun succeeds unless a subclass overrides
          // them.
          result = this.ValidateCore(notifyChange);

          var view = (IBaseLookupView)this.View;
          if (view != null)
          {
            view.ForcePerformLookupAfterValidation = true;
          }
        }
      }
      else
      {
        result = !this.isPerformingLookup;
      }

      return result;
    }

    public bool AllowFocusChange(bool allowFocusChangeWhenPerformingLookup)
    {
      // Operator precedence makes this AllowFocusChangeCore() && (!isPerformingLookup |
      // allowFocusChangeWhenPerformingLookup): during a lookup with false the result is false
      // whatever the core check says, while with true only the core check decides.
      return this.AllowFocusChangeCore() && !this.isPerformingLookup | allowFocusChangeWhenPerformingLookup;
    }

    protected virtual bool AllowFocusChangeCore()
    {
      // Focus may always leave when the view does not check values; otherwise CheckValidate
      // decides, which tests the text without assigning the value.
      return !this.View.CheckValue || this.CheckValidate();
    }

    /// <summary>
    /// Counterpart of Validate for focus changes: it notifies the view, then uses
    /// CheckValidateCore, which does not assign CurrentValue, clear fields or record
    /// lastDisplayValue. A lookup in progress makes it return false.
    /// </summary>
    public bool CheckValidate()
    {
      this.View.OnCheckValidating();

      bool result = true;
      if (!this.isPerformingLookup && this.loader != null)
      {
        result = this.CheckValidateCore();
      }

      return result && !this.isPerformingLookup;
    }

    /// <summary>
    /// With CheckValue on, empty text either refreshes an empty display when there was no value, or
    /// clears CurrentValue; non-empty text is resolved by SetValueByDisplayTextCore when
    /// NeedsDisplayValueValidation allows. With CheckValue off, non-empty text goes to
    /// CustomValidateView. Notifications need both notifyChange and a finished load.
    /// </summary>
    protected virtual bool ValidateCore(bool notifyChange)
    {
      bool result = true;
      if (this.View.CheckValue)
      {
        var lastValue = this.View.CurrentValue;

        if (string.IsNullOrEmpty(this.View.DisplayValue))
        {
          this.OnCheckEmptyValue();

          if (lastValue == null)
          {
            this.ChangeDisplayedValues(null, 0);
            this.AfterChangeDisplayedValues();
          }
          else
          {
            this.View.CurrentValue = null;
            // lastValue is non-null here, so ValueEquals decides whether clearing it counts as a
            // change.
            if (notifyChange && this.isLoaded && !this.View.ValueEquals(lastValue, this.View.CurrentValue))
            {
              this.View.OnSelectedValueChanged();
            }
          }
        }
        else if (this.NeedsDisplayValueValidation(lastValue))
        {
          result = this.SetValueByDisplayTextCore(this.View.DisplayValue, true, false);
          // Notifies on a changed value, or when the previous value was null and the text resolved
          // successfully.
          if (notifyChange
            && this.isLoaded
            && (!this.View.ValueEquals(lastValue, this.View.CurrentValue) || lastValue == null && result))
          {
            this.View.OnSelectedValueChanged();
          }
        }
      }
      else if (!string.IsNullOrEmpty(this.View.DisplayValue))
      {
        result = this.CustomValidateView();
        // Without CheckValue the value itself is not resolved, so a change is reported from the
        // view's IsModified flag once custom validation passes.
        if (notifyChange && this.isLoaded && result && this.View.IsModified)
        {
          this.View.OnSelectedValueChanged();
        }
      }

      return result;
    }

    /// <summary>
    /// Mirrors ValidateCore without assigning the value: empty text with CheckValue on passes, and
    /// non-empty text passes only if TryGetValueByDisplayText finds a match.
    /// </summary>
    protected virtual bool CheckValidateCore()
    {
      bool result = true;
      if (this.View.CheckValue)
      {
        var text = this.View.DisplayValue;
        if (!string.IsNullOrEmpty(text))
        {
          if (this.NeedsDisplayValueValidation(this.View.CurrentValue))
          {
            result = this.CheckSetValueByDisplayTextCore(text);
          }
        }
      }
      else if (!string.IsNullOrEmpty(this.View.DisplayValue))
      {
        result = this.CheckCustomValidateView();
      }

      return result;
    }

    /// <summary>
    /// The base always asks for the text to be resolved again; subclasses can return false to keep
    /// the current value.
    /// </summary>
    protected virtual bool NeedsDisplayValueValidation(object lastValue)
    {
      return true;
    }

    public virtual void SetValueByDisplayText(string text, bool fromBinding, bool fromDefaultValue)
    {
      // In this base version fromBinding is ignored and allowChangeLookupState is passed as false.
      this.SetValueByDisplayTextCore(text, false, fromDefaultValue);
    }

    protected virtual bool CheckSetValueByDisplayTextCore(string text)
    {
      bool result = false;
      // Empty text counts as failure here; CheckValidateCore only calls this for non-empty text.
      if (!string.IsNullOrEmpty(text))
      {
        object value;
        result = this.TryGetValueByDisplayText(text, out value, false, false);
      }

      return result;
    }

    /// <summary>
    /// Sets the value whose display text matches (the setting twin of CheckSetValueByDisplayTextCore; declared nowhere
    /// in the first commit, written from its two callers); a text that matches nothing goes to OnInvalidValueByDisplayText.
    /// </summary>
    protected virtual bool SetValueByDisplayTextCore(string text, bool allowChangeLookupState, bool fromDefaultValue)
    {
      object value;
      if (!string.IsNullOrEmpty(text) && this.TryGetValueByDisplayText(text, out value, allowChangeLookupState, fromDefaultValue))
      {
        this.View.CurrentValue = this.ConvertValue(value);
        return true;
      }

      // Empty text also ends here; the base OnInvalidValueByDisplayText clears CurrentValue.
      this.OnInvalidValueByDisplayText(text);
      return false;
    }

    public void SetValueByKey(int key, bool fromBinding)
    {
      this.SetValueByKey(key, fromBinding, false);
    }

    /// <summary>
    /// With a loader and KeyField, the item is loaded by a filter on that field; with no KeyField,
    /// the loader's collection is searched on KeyProperty. With no loader, as before OnLoad, only
    /// the key is stored and the value cleared. Successful paths refresh the display, raise
    /// OnValueChanged and call SaveValue, all inside one LockUpdate/UnlockUpdate pair.
    /// </summary>
    public virtual void SetValueByKey(int key, bool fromBinding, bool checkAllowValueChange)
    {
      this.View.LockUpdate();
      if (this.loader != null)
      {
        if (!string.IsNullOrEmpty(this.View.KeyField))
        {
          try
          {
            var value = this.LoadCurrentValueByKey(key);
            value = this.ConvertValue(value);
            // With checkAllowValueChange the view can veto the new value; the key is still stored
            // below and the display refreshed from whatever CurrentValue remains.
            if (!checkAllowValueChange || this.View.AllowValueChange(this.View.CurrentValue, value))
            {
              this.View.CurrentValue = value;
            }
          }
          catch (System.Runtime.InteropServices.COMException ex)
          {
            // On a COM failure the value is cleared and the view may handle the error; if not, and
            // the args are not marked invalid, custom validation may accept the state. Still
            // unhandled, the display is emptied and the method returns early, skipping key,
            // OnValueChanged and SaveValue, with UnlockUpdate called first to keep the lock
            // balanced.
            this.View.CurrentValue = null;
            var args = new LookupComExceptionEventArgs(ex.ErrorCode, ex.Message, true, key);
            this.View.OnComException(args);
            if (!args.Handled)
            {
              if (!args.Invalid)
              {
                args.Handled = this.CustomValidateView();
              }

              if (!args.Handled)
              {
                this.ChangeDisplayedValues(null, 0);
                this.AfterChangeDisplayedValues();
              }
            }

            if (!args.Handled)
            {
              this.View.UnlockUpdate();
              return;
            }
          }

          // Reached after success or a handled COM error; an unhandled error returned above and
          // left CurrentKey as it was.
          this.View.CurrentKey = key;
        }
        else
        {
          this.View.CurrentValue = this.ConvertValue(this.FindByPropertyValue(this.loader.Collection, this.View.KeyProperty, key));
        }

        this.ChangeDisplayedValues(this.View.CurrentValue, this.View.CurrentKey);
        this.View.OnValueChanged();
        this.AfterChangeDisplayedValues();
        this.SaveValue();
      }
      else
      {
        this.View.CurrentKey = key;
        this.View.CurrentValue = null;
      }

      this.View.UnlockUpdate();
    }

    /// <summary>
    /// When the loader's loaded item already has this key, the loader's CurrentItem is returned
    /// after an optional resync. Otherwise a filter of TotalFilteringExpression AND
    /// KeyFieldForItemFilter equal to the key selects the item to load.
    /// </summary>
    protected object LoadCurrentValueByKey(int key)
    {
      if (this.Loader.LoadedItem != null && this.GetObjectKey(this.Loader.LoadedItem) == key)
      {
        return this.GetSynchronizedValue(this.Loader.CurrentItem);
      }

      var objectFilterExpr = this.GetKeyItemFilter(key);
      var sourceFilterExpr = this.UseSourceAndObjectFilterExpressions
        ? this.GetSourceItemFilter(key)
        : objectFilterExpr;

      return this.LoadItem(objectFilterExpr, sourceFilterExpr);
    }

    protected virtual bool UseSourceAndObjectFilterExpressions
    {
      get { return false; }
    }

    /// <summary>
    /// Throws unless overridden, and is reached only when UseSourceAndObjectFilterExpressions
    /// returns true.
    /// </summary>
    protected virtual string GetSourceItemFilter(int key)
    {
      throw new NotSupportedException("Method not supported in BaseLookupPresenter");
    }

    protected virtual object LoadItem(string objectFilterExpression, string sourceFilterExpression)
    {
      // The base loader takes one filter, so sourceFilterExpression is not used here.
      return this.Loader.LoadItem(objectFilterExpression);
    }

    protected int GetObjectKey(object item)
    {
      // KeyProperty is read from the converted item and unboxed to int, so it must hold an int;
      // null or another type throws.
      return (int)ReflectionHelper.GetProperty(this.ConvertValue(item), this.View.KeyProperty);
    }

    private string GetKeyItemFilter(int key)
    {
      // For key 5, the result is the total filter ANDed with KeyFieldForItemFilter equal to 5,
      // built by the data context's condition builder.
      return this.DataContext.Where
          .Condition(this.TotalFilteringExpression)
          .And.Equals(this.KeyFieldForItemFilter, key)
          .ToString();
    }

    protected virtual string KeyFieldForItemFilter
    {
      get { return this.View.KeyField; }
    }

    /// <summary>
    /// Updates only when ValueEquals reports a change, unless AlwaysUpdateValuesFromObject forces a
    /// refresh; a forced refresh without a change recomputes key and display but skips
    /// OnValueChanged and SaveValue. A null value gives key 0.
    /// </summary>
    public virtual void SetValueByObject(object value, bool fromBinding)
    {
      object convertedValue = this.ConvertValue(value);
      bool changeValue;

      this.View.LockUpdate();

      changeValue = !this.View.ValueEquals(this.View.CurrentValue, convertedValue);
      if (changeValue || this.AlwaysUpdateValuesFromObject)
      {
        this.View.CurrentValue = convertedValue;
        this.View.CurrentKey = this.View.CurrentValue != null ? this.GetObjectKey(convertedValue) : 0;
        this.ChangeDisplayedValues(this.View.CurrentValue, this.View.CurrentKey);
        if (changeValue)
        {
          this.View.OnValueChanged();
        }

        this.AfterChangeDisplayedValues();
        if (changeValue)
        {
          this.SaveValue();
        }
      }

      this.View.UnlockUpdate();
    }

    /// <summary>
    /// Records the expression and target that SaveValue later writes through, then reads the
    /// current value from the target into the view without ConvertValue; the read is wrapped in
    /// ComHelper.Try.
    /// </summary>
    public void BindValue(Expression<Func<object, object>> expression, object value)
    {
      this.propertyExpression = expression;
      this.propertyExpressionTarget = value;
      ComHelper.Try(delegate
                    {
                      this.View.CurrentValue =
                        ReflectionHelper.GetProperty(this.propertyExpression, this.propertyExpressionTarget);
                    });
    }

    /// <summary>
    /// Shares propertyExpressionTarget with BindValue; the bound property must yield an int for the
    /// cast.
    /// </summary>
    public void BindKey(Expression<Func<object, object>> expression, object value)
    {
      this.keyPropertyExpression = expression;
      this.propertyExpressionTarget = value;
      ComHelper.Try(delegate
                    {
                      this.View.CurrentKey =
                        (int)ReflectionHelper.GetProperty(this.keyPropertyExpression, this.propertyExpressionTarget);
                    });
    }

    public virtual void Assign(ILookupPresenter presenter)
    {
    }

    /// <summary>
    /// Does nothing before load, since OnLoad creates the loader itself; after load the loader is
    /// recreated and, if the view asks, the value is cleared.
    /// </summary>
    public void OnCollectionChanged()
    {
      if (this.isLoaded)
      {
        this.AssignLoader();
        if (this.View.ClearCurrentValueOnCollectionChange)
        {
          this.View.CurrentValue = null;
        }
      }
    }

    /// <summary>
    /// Resyncs the loader's collection at the view's CurrentKey, as text, once per NeedResyncValue
    /// cycle and returns value unchanged; a null value skips the resync but still resets the flag.
    /// One specific COM error code is rethrown; other COM errors and NotImplementedException are
    /// ignored.
    /// </summary>
    public object GetSynchronizedValue(object value)
    {
      if (this.NeedResyncValue)
      {
        if (value != null)
        {
          try
          {
            this.loader.Collection.Resync(this.View.CurrentKey.ToString());
          }
          catch (System.Runtime.InteropServices.COMException e)
          {
            if (e.ErrorCode == -2147217885)
            {
              throw;
            }
          }
          catch (NotImplementedException)
          {
          }
        }

        this.NeedResyncValue = false;
      }

      return value;
    }

    void ILookupPresenter.ClearLoadedItem()
    {
      this.ClearLoadedItem();
    }

    public string GetObjectDisplayValue(object item)
    {
      // DisplayProperty must hold a string; the cast throws for any other type.
      return (string)ReflectionHelper.GetProperty(this.ConvertValue(item), this.View.DisplayProperty);
    }

    /// <summary>
    /// The loader must exist before SetValueOnLoad, because the SetXxxOnLoad methods do nothing
    /// without one; isLoaded is set last so NeedResyncValue reads false and no resync happens
    /// during the initial load.
    /// </summary>
    protected override void OnLoad()
    {
      base.OnLoad();
      this.AssignLoader();
      this.SetValueOnLoad();
      this.isLoaded = true;
    }

    protected virtual void SetValueOnLoad()
    {
      // A positive key takes priority; key 0 with text "ABC" resolves by the text instead.
      if (this.View.CurrentKey > 0)
      {
        this.SetKeyOnLoad(this.View.CurrentKey, false);
      }
      else
      {
        this.SetDisplayTextOnLoad(this.View.DisplayValue, false, false);
      }
    }

    protected virtual bool AlwaysUpdateValuesFromObject
    {
      get
      {
        return false;
      }
    }

    protected OptimaComLoader Loader
    {
      get { return this.loader; }
      set { this.loader = value; }
    }

    protected bool IsPerformingLookup
    {
      get { return this.isPerformingLookup; }
    }

    protected bool IsLoaded
    {
      get { return this.isLoaded; }
    }

    protected virtual bool CanSetEmptyValueOnError
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Reads false before load whatever the stored flag, so resyncs happen only after OnLoad.
    /// </summary>
    protected bool NeedResyncValue
    {
      get { return this.needResyncValue && this.IsLoaded; }
      set { this.needResyncValue = value; }
    }

    protected virtual void AssignLoader()
    {
      this.loader = this.CreateComLoader();
    }

    /// <summary>
    /// Brackets the virtual core with a lock released even if the core throws; overrides such as
    /// ChoicePresenter's extend it around the base call.
    /// </summary>
    protected virtual void ChangeDisplayedValues(object value, int key)
    {
      this.View.LockUpdate();
      try
      {
        this.ChangeDisplayedValuesCore(value, key);
      }
      finally
      {
        this.View.UnlockUpdate();
      }
    }

    /// <summary>
    /// W tej metodzie nie należy wywoływać metody LockUpdate w widoku.
    /// Metoda ChangeDisplayedValuesCore jest zawsze wywoływana w metodzie ChangeDisplayedValues pomiędzy wywołaniami LockUpdate/UnlockUpdate.
    /// </summary>
    protected virtual void ChangeDisplayedValuesCore(object value, int key)
    {
      this.View.DisplayValue = value != null ? this.GetObjectDisplayValue(value) : string.Empty;
    }

    protected virtual void AfterChangeDisplayedValues()
    {
    }

    /// <summary>
    /// An IHistoria passes through; an IPracownik is replaced by its GetHistoriaAktualna result for
    /// DateTime.Today with 0 as second argument; anything else is returned unchanged.
    /// </summary>
    protected virtual object ConvertValue(object value)
    {
      // z ADO DBNull czasem zamiast VarNull
      if (value == DBNull.Value)
      {
        return null;
      }

      if (value is CDNPrac.IHistoria)
      {
        return value;
      }

      if (value is CDNPrac.IPracownik)
      {
        return (value as CDNPrac.IPracownik).GetHistoriaAktualna(DateTime.Today, 0);
      }

      return value;
    }

    protected virtual bool CustomValidateView()
    {
      return this.View.OnCustomValidate();
    }

    protected virtual bool CheckCustomValidateView()
    {
      return this.View.OnCustomValidate();
    }

    /// <summary>
    /// In the base nothing is found, so checked non-empty text fails validation unless a subclass
    /// overrides this.
    /// </summary>
    protected virtual bool TryGetValueByDisplayText(string text, out object value, bool allowChangeLookupState, bool isDefault)
    {
      value = null;
      return false;
    }

    protected virtual void OnInvalidValueByDisplayText(string displayValue)
    {
      this.View.CurrentValue = null;
    }

    /// <summary>
    /// Base finds nothing; without KeyField, SetValueByKey therefore sets a null value unless
    /// overridden.
    /// </summary>
    protected virtual object FindByPropertyValue(ICollection collection, string property, object value)
    {
      return null;
    }

    /// <summary>
    /// Writes CurrentValue and CurrentKey back through whichever bound expressions are set, both
    /// against the same target; nothing is written if neither Bind method was called.
    /// </summary>
    protected void SaveValue()
    {
      if (this.propertyExpression != null)
      {
        ComHelper.Try(delegate
                      {
                        ReflectionHelper.SetProperty(this.propertyExpression, this.propertyExpressionTarget, this.View.CurrentValue);
                      });
      }

      if (this.keyPropertyExpression != null)
      {
        ComHelper.Try(delegate
                      {
                        ReflectionHelper.SetProperty(this.keyPropertyExpression, this.propertyExpressionTarget, this.View.CurrentKey);
                      });
      }
    }

    protected virtual void DoAcceptListItem(ILookupListView listView)
    {
    }

    protected virtual void OnListItemAccepted(object sender, EventArgs e)
    {
      this.ProcessChoiceFinished();
    }

    protected virtual void OnListChoiceCanceled(object sender, EventArgs e)
    {
      this.ProcessChoiceFinished();
    }

    /// <summary>
    /// Resets the resync flag so the next GetSynchronizedValue resyncs after the list closes, and
    /// detaches both handlers so a reused list view no longer calls back into this presenter.
    /// </summary>
    private void ProcessChoiceFinished()
    {
      this.NeedResyncValue = true;
      if (this.synchronizationListView != null)
      {
        this.synchronizationListView.ItemAccepted -= this.OnListItemAccepted;
        this.synchronizationListView.ChoiceCanceled -= this.OnListChoiceCanceled;
        this.synchronizationListView = null;
      }
    }

    /// <summary>
    /// A CollectionClass name takes priority: the loader creates the collection and hands it to the
    /// view; otherwise an existing view Collection is wrapped together with KeyField. Without a
    /// session, or with neither setting, null is returned and value setters only store the key. For
    /// one specific COM error code a message is shown; every COM error is rethrown.
    /// </summary>
    protected virtual OptimaComLoader CreateComLoader()
    {
      OptimaComLoader loader = null;
      if (this.View.Session != null && !string.IsNullOrEmpty(this.View.CollectionClass))
      {
        try
        {
          loader = new OptimaComLoader(this.View.Session, this.View.CollectionClass);
          this.View.Collection = loader.Collection;
        }
        catch (System.Runtime.InteropServices.COMException ex)
        {
          if (ex.HResult == -2147221005)
          {
            this.Context.MessageShower.ShowMessage(OptimaMessageId.ImportNotRegistered, Optima.ERP.ErpResources.ErpName);
          }

          throw;
        }
      }
      else if (this.View.Session != null && this.View.Collection != null)
      {
        loader = new OptimaComLoader(this.View.Session, this.View.Collection, this.View.KeyField);
      }

      return loader;
    }

    /// <summary>
    /// Skipped when there is no loader or the view already has a value; a binding-origin call is
    /// bracketed by Begin/EndBindingCurrentKeySet, ended in finally even if setting fails. Returns
    /// whether the key was applied.
    /// </summary>
    protected virtual bool SetKeyOnLoad(int key, bool fromBinding)
    {
      if (this.loader != null && this.View.CurrentValue == null)
      {
        if (fromBinding)
        {
          this.View.BeginBindingCurrentKeySet();
        }

        try
        {
          this.SetValueByKey(key, fromBinding);
        }
        finally
        {
          if (fromBinding)
          {
            this.View.EndBindingCurrentKeySet();
          }
        }

        return true;
      }

      return false;
    }

    /// <summary>
    /// Same guard and bracketing as SetKeyOnLoad, for display text.
    /// </summary>
    protected virtual bool SetDisplayTextOnLoad(string text, bool fromBinding, bool fromDefaultValue)
    {
      if (this.loader != null && this.View.CurrentValue == null)
      {
        if (fromBinding)
        {
          this.View.BeginBindingDisplayValueSet();
        }

        try
        {
          this.SetValueByDisplayText(text, fromBinding, fromDefaultValue);
        }
        finally
        {
          if (fromBinding)
          {
            this.View.EndBindingDisplayValueSet();
          }
        }

        return true;
      }

      return false;
    }

    /// <summary>
    /// Same guard and bracketing as SetKeyOnLoad, for an object value.
    /// </summary>
    protected virtual bool SetObjectOnLoad(object value, bool fromBinding)
    {
      if (this.loader != null && this.View.CurrentValue == null)
      {
        if (fromBinding)
        {
          this.View.BeginBindingCurrentValueSet();
        }

        try
        {
          this.SetValueByObject(value, fromBinding);
        }
        finally
        {
          if (fromBinding)
          {
            this.View.EndBindingCurrentValueSet();
          }
        }

        return true;
      }

      return false;
    }

    protected virtual void ClearLoadedItem()
    {
      if (this.loader != null)
      {
        this.loader.ClearLoadedItem();
      }
    }

    protected virtual void OnCheckEmptyValue()
    {
    }

    /// <summary>
    /// Clears key and text but not CurrentValue; Validate reruns ValidateCore afterwards, whose
    /// empty-text branch with CheckValue clears the value.
    /// </summary>
    protected virtual void SetEmptyValueOnError()
    {
      this.View.CurrentKey = 0;
      this.View.DisplayValue = string.Empty;
    }

    protected override bool CheckLicences
    {
      get
      {
        return false;
      }
    }

    protected override bool CheckPermissions
    {
      get
      {
        return false;
      }
    }
  }

  /// <summary>
  /// Lookup that matches typed text against DisplayProperty among selectable collection items and
  /// shows an optional message field next to the display text.
  /// </summary>
  public class ChoicePresenter : BaseLookupPresenter<IChoiceView>
  {
    public ChoicePresenter(IChoiceView view)
      : base(view)
    {
    }

    /// <summary>
    /// A generic list view also receives the session, the loader's collection, key and message
    /// properties and the total filter; reading Loader.Collection relies on the loader created at
    /// load.
    /// </summary>
    public override void LookupValue(ILookupListView lookupView, bool listViewSelectedItemHandled)
    {
      base.LookupValue(lookupView, listViewSelectedItemHandled);

      var genericView = lookupView as IGenericListView;
      if (genericView != null)
      {
        genericView.Session = this.View.Session;
        genericView.Collection = this.Loader.Collection;
        genericView.KeyProperty = this.View.KeyProperty;
        genericView.MessageProperty = this.View.MessageProperty;
        genericView.StaticFilterExpression = this.TotalFilteringExpression;
      }
    }

    /// <summary>
    /// Failed text is left in place instead of being cleared, so Validate returns false and no
    /// lookup is forced.
    /// </summary>
    protected override bool CanSetEmptyValueOnError
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// The base call detaches the list handlers first; the selected key is applied as an object,
    /// and the previous and new CurrentValue are compared by reference before
    /// OnSelectedValueChanged(true).
    /// </summary>
    protected override void OnListItemAccepted(object sender, EventArgs eventArgs)
    {
      base.OnListItemAccepted(sender, eventArgs);

      var listView = sender as IGenericListView;
      if (listView != null && listView.SelectedItemKey != null)
      {
        object lastKey = this.View.CurrentValue;
        var key = listView.SelectedItemKey;
        this.SetValueByObject(key, false);
        if (lastKey != this.View.CurrentValue)
        {
          this.View.OnSelectedValueChanged(true);
        }
      }
    }

    /// <summary>
    /// Resolves text by scanning the loader's collection; allowChangeLookupState and isDefault are
    /// not used here.
    /// </summary>
    protected override bool TryGetValueByDisplayText(string text, out object value, bool allowChangeLookupState, bool isDefault)
    {
      value = this.FindByPropertyValue(this.Loader.Collection, this.View.DisplayProperty, text);
      return value != null;
    }

    /// <summary>
    /// Walks the collection, filtered by TotalFilteringExpression when one is set, and returns the
    /// first item whose property matches and whose Wybieralny converts to 1; "ABC  " matches "ABC"
    /// since trailing spaces are trimmed. Returns null when nothing matches.
    /// </summary>
    protected override object FindByPropertyValue(ICollection collection, string property, object value)
    {
      var items = string.IsNullOrEmpty(this.TotalFilteringExpression)
                    ? collection.CreateArray<object>()
                    : collection.CreateArrayObj<object>(this.TotalFilteringExpression);
      foreach (var item in items)
      {
        var equals = CompareValues(ReflectionHelper.GetProperty(item, property), value);

        if (equals && IsSelectable(item))
        {
          return item;
        }
      }

      return null;
    }

    /// <summary>
    /// The message is updated after the locked base refresh; a null value leaves the previous
    /// message in place.
    /// </summary>
    protected override void ChangeDisplayedValues(object value, int key)
    {
      base.ChangeDisplayedValues(value, key);
      ChangeMessageValue(value);
    }

    private void ChangeMessageValue(object val)
    {
      if (!string.IsNullOrEmpty(this.View.MessageProperty) && val != null)
      {
        this.View.MessageValue = (string)ReflectionHelper.GetProperty(val, this.View.MessageProperty);
      }
    }

    /// <summary>
    /// Two strings compare after trimming trailing whitespace; any other pair, including string
    /// versus non-string, uses object.Equals.
    /// </summary>
    private bool CompareValues(object val1, object val2)
    {
      if (val1 is string && val2 is string)
      {
        return string.Equals(val1.ToString().TrimEnd(), val2.ToString().TrimEnd());
      }
      return object.Equals(val1, val2);
    }

    private bool IsSelectable(object item)
    {
      // Wybieralny must convert to an int; any other value than 1, including a null converted to
      // 0, makes the item unselectable.
      if (Convert.ToInt32(ReflectionHelper.GetProperty(item, "Wybieralny")) == 1)
      {
        return true;
      }
      return false;
    }
  }

  /// <summary>
  /// Adds pending-option handling for a drop-down view on top of GridLookupPresenter: canceling the
  /// list cancels the option, and accepting an item applies it.
  /// </summary>
  public class DropDownButtonLookupPresenter : GridLookupPresenter
  {
    IMultiOptionLookupView dropDownlookupView;

    public DropDownButtonLookupPresenter(IDropDownLookupView view)
      : base(view)
    {
      // The cast requires the view to also implement IMultiOptionLookupView, otherwise
      // construction throws.
      this.dropDownlookupView = (IMultiOptionLookupView)view;
    }

    public override void LookupValue(ILookupListView lookupView, bool listViewSelectedItemHandled)
    {
      // The cancel handler is attached to the list before the base LookupValue runs.
      lookupView.ChoiceCanceled += Canceled;
      base.LookupValue(lookupView, listViewSelectedItemHandled);
    }

    private void Canceled(object sender, EventArgs e)
    {
      this.dropDownlookupView.CancelPendingOption();
    }

    protected override void DoAcceptListItem(ILookupListView listView)
    {
      // The pending option is applied before the base acceptance runs.
      this.dropDownlookupView.ApplyPendingOption();
      base.DoAcceptListItem(listView);
    }
  }
}

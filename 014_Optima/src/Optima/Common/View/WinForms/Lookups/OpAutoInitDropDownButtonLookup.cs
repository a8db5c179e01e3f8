using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.Lookups;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Lookups;
using Optima.Common.DataAccess;
using ProviderLookups;

namespace Optima.Common.View.WinForms.Lookups
{
  /// <summary>
  /// Represents an autonomous lookup control for selecting a context object from a specified data source.
  /// </summary>
  /// <remarks>
  /// Before using, make sure that the lookup's <see cref="IProviderLookupView.DataProvider"> data provider</see> is initialized.
  /// </remarks>
  [ToolboxItem(false)]
  public class OpAutoInitDropDownButtonLookup : OpDropDownButtonLookup, IAutoInitializedProviderLookupView
  {
    private LookupDataProviderHost providerInitializationHelper = null;
    private bool isDataLoaded = false;

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the OpAutoInitDropDownButtonLookup class.
    /// </summary>
    public OpAutoInitDropDownButtonLookup()
      : base()
    {
      // Created in the constructor, so DataProviderType can be set before Init or
      // InitializeDataProvider is called.
      this.providerInitializationHelper = new LookupDataProviderHost(this);
    }

    #endregion

    #region IAutoInitializedProviderLookupView Members

    /// <summary>
    /// Gets or sets the type of the lookup's data provider.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(null)]
    public Type DataProviderType
    {
      get
      {
        return this.providerInitializationHelper.ProviderType;
      }
      set
      {
        this.providerInitializationHelper.ProviderType = value;
      }
    }

    /// <summary>
    /// Initializes the lookup's data provider by using the specified data context.
    /// </summary>
    /// <remarks>
    /// Before using, make sure that the lookup's <see cref="DataProviderType">data provider type</see> is set.
    /// </remarks>
    /// <param name="dataContext">The data context to be used to initialize the data provider.</param>
    public void InitializeDataProvider(IDataContext dataContext)
    {
      this.providerInitializationHelper.CreateDataProvider(dataContext);
    }

    /// <summary>
    /// Loads the lookup's initialized data provider.
    /// </summary>
    /// <remarks>
    /// This method should be called after initializing the lookup's data provider 
    /// and only if the data provider initially contains no data.
    /// </remarks>
    public void LoadInitializedDataProvider()
    {
      this.providerInitializationHelper.AssignDataProvider();
    }

    #endregion

    #region IProviderLookupView Members

    /// <summary>
    /// Keeps the current value when the list source changes. Overrides the base implementation.
    /// </summary>
    public override bool ClearCurrentValueOnCollectionChange
    {
      get
      {
        // False keeps the selected value when an option change swaps the data provider.
        return false;
      }
    }

    [Browsable(true)]
    public override bool DisableInactiveItemsHiding
    {
      get
      {
        return base.DisableInactiveItemsHiding;
      }
      set
      {
        base.DisableInactiveItemsHiding = value;
      }
    }

    #endregion

    #region IView Members

    /// <summary>
    /// Applies the buffered pending option. Overrides the base implementation.
    /// </summary>
    public override void ApplyPendingOption()
    {
      // Only a switch to a different option drops the current provider. If nothing is pending, or
      // the selected option is re-applied, the provider is kept.
      if ((this.PendingLookupOption != null) && (this.PendingLookupOption != this.SelectedLookupOption))
      {
        //unload the current data provider because the new one may have the same type as the current one
        this.DataProvider = null;
      }

      // Runs after the provider is cleared, so the base applies the new option with no provider
      // assigned.
      base.ApplyPendingOption();
    }

    /// <summary>
    /// Initializes the control with the specified initializer. Overrides the base implementation.
    /// </summary>
    public override void Init(IInitializer initializer)
    {
      base.Init(initializer);
      // After the base initialization, the cast selects the initializer's overload for
      // auto-initialized provider lookups.
      initializer.Init((IAutoInitializedProviderLookupView)this);
    }

    #endregion

    #region Helper properties

    /// <summary>
    /// Gets the presenter object cast to an AutoInitDropDownButtonLookupPresenter object.
    /// </summary>
    protected AutoInitDropDownButtonLookupPresenter AutoInitDropDownButtonLookupPresenter
    {
      get
      {
        // Throws InvalidCastException if the presenter is of any other type.
        return (AutoInitDropDownButtonLookupPresenter)this.Presenter;
      }
    }

    #endregion

    #region Helper methods

    /// <summary>
    /// Creates and returns an AutoInitDropDownButtonLookupPresenter object.
    /// </summary>
    protected override LookupPresenter CreatePresenter()
    {
      return new AutoInitDropDownButtonLookupPresenter(this);
    }

    /// <summary>
    /// Indicates whether the lookup's data provider is initialized.
    /// </summary>
    protected internal bool IsDataProviderInitialized
    {
      get
      {
        return this.providerInitializationHelper.HasDataProvider;
      }
    }

    /// <summary>
    /// Reinitializes the new lookup data provider.
    /// </summary>
    protected internal void ReinitializeDataProvider()
    {
      this.AutoInitDropDownButtonLookupPresenter.ReinitializeDataProvider();
    }

    #endregion

    /// <summary>
    /// Determines whether the data provider can be changed.
    /// </summary>
    /// <param name="currentOption">The selected lookup option from which a context object can be unloaded.</param>
    /// <param name="pendingOption">The option to which a context object is to be loaded.</param>
    /// <param name="changeType">The lookup option change type.</param>
    /// <returns>True if the pending option can be applied to the selected option; otherwise, false.</returns>
    protected override bool CanChangeDataProvider(LookupOption currentOption, LookupOption pendingOption, DataProviderChangeType changeType)
    {
      bool result = base.CanChangeDataProvider(currentOption, pendingOption, changeType);

      // Only an unload refused by the base is reconsidered. A base approval, or any load check, is
      // returned unchanged.
      if (!result && changeType == DataProviderChangeType.Unload)
      {
        AutoInitLookupOption currentInitOption = currentOption as AutoInitLookupOption;
        AutoInitLookupOption pendingInitOption = pendingOption as AutoInitLookupOption;

        // If either option is not an AutoInitLookupOption, the base refusal stands. Different
        // provider types allow the unload, and equal types keep it refused.
        if ((currentInitOption != null) && (pendingInitOption != null))
        {
          result = (currentInitOption.DataProviderType != pendingInitOption.DataProviderType);
        }
      }

      return result;
    }

    /// <summary>
    /// Loads the lookup's initialized data provider. Overrides the base implementation.
    /// </summary>
    protected override void OnLoad()
    {
      base.OnLoad();

      // Provider assignment waits until the control loads. Before then, option changes only
      // reinitialize the provider.
      this.providerInitializationHelper.AssignDataProvider();

      // Set after assignment, so later option changes load their new provider immediately.
      this.isDataLoaded = true;
    }

    /// <summary>
    /// Raises the LookupOptionChanged event.
    /// </summary>
    protected override void RaiseLookupOptionChanged()
    {
      base.RaiseLookupOptionChanged();

      // The provider is always rebuilt for the new option. Before the control has loaded, loading
      // is left to OnLoad so it happens only once.
      this.ReinitializeDataProvider();

      if (this.isDataLoaded)
      {
        this.LoadInitializedDataProvider();
      }
    }
  }
}

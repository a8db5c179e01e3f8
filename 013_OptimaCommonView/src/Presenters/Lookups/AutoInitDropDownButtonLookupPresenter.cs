using Optima.Common.View.Lookups;

namespace Optima.Common.View.Presenters.Lookups
{
    /// <summary>
    /// Slownik w przypadku gdy potrzeba reinit providera i ponownego otwarcia slownika
    /// </summary>
    public class AutoInitDropDownButtonLookupPresenter : DropDownButtonLookupPresenter
    {
        public AutoInitDropDownButtonLookupPresenter(IDropDownLookupView view) : base(view)
        {
        }
        /// <summary>
        /// Metoda wywołująca reinit na providerze pobranym z Lookupview
        /// </summary>
        public void ReinitializeDataProvider()
        {
            // The cast throws if the view does not also implement
            // IAutoInitializedProviderLookupView, so this presenter needs such a view.
            var autoInitializedProviderLookupView = (IAutoInitializedProviderLookupView)View;
            autoInitializedProviderLookupView.InitializeDataProvider(DataContext);
        }
    }
}

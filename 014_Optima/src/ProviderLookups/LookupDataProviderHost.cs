namespace ProviderLookups {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Dynamic;
	using System.Reflection;

	using Optima.Common;
	using Optima.Common.DataAccess;
	using Optima.Common.View;
	using Optima.Common.View.Lookups;
	using Optima.Common.View.WinForms;
	using Optima.Common.View.WinForms.Lookups;

	/// <summary>
	/// Tymczasowa implementacja metod używanych w obiekcie LookupViewData
	/// </summary>
	internal class LookupDataProviderHost {
		
		/// <summary>
		/// The view receives the provider in AssignDataProvider. It is stored exactly as passed to
		/// the constructor.
		/// </summary>
		private IProviderLookupView providerLookupView;

		/// <summary>
		/// The provider type set through ProviderType. CreateDataProvider does nothing while this
		/// is null.
		/// </summary>
		private Type listDataType;
		private IListDataProvider listDataProvider;

		/// <summary>
		/// These flags are kept here so they can be set before any provider exists.
		/// CreateDataProvider copies them onto the provider when it creates one.
		/// </summary>
		private Boolean isAddAllItem = false;
		private Boolean isUseTriangleBracketsForAllItem = false;

		/// <summary>
		/// Every field is reset to its default before the view is stored. The host starts with no
		/// provider type, no provider and both all-item options off.
		/// </summary>
		public LookupDataProviderHost(IProviderLookupView providerLookupView) {
			this.providerLookupView = null;

			this.listDataType = null;
			this.listDataProvider = null;

			this.isAddAllItem = false;
			this.isUseTriangleBracketsForAllItem = false;

			this.providerLookupView = providerLookupView;
		}

		/// <summary>
		/// Pobranie lub ustawienie właściwości dodającej pozycję *Wszystkie*
		/// </summary>
		public Boolean AddAllItem {
			get {
				return this.isAddAllItem;
			}
			set {
				// Forwards only a change. If no provider exists yet, the value is just kept and is
				// applied later when CreateDataProvider runs.
				if (value != this.isAddAllItem) {
					this.isAddAllItem = value;

					// Only providers that implement IAllItemDataProvider support the all-item
					// entry. For any other provider the flag stays in the host alone.
					if (this.listDataProvider is IAllItemDataProvider) {
						((IAllItemDataProvider)this.listDataProvider).AddAllItem = value;
					}
				}
			}
		}

		/// <summary>
		/// Pobranie lub ustawienie właściwości – używaj nawiasów ostrokątnych &lt;&gt; w pierwszej pozycji dla AllItem
		/// </summary>
		public Boolean UseTriangleBracketsForAllItem {
			get {
				return this.isUseTriangleBracketsForAllItem;
			}
			set {
				// Same rule as AddAllItem: only a change is stored and forwarded, and only to a
				// provider that implements IAllItemDataProvider.
				if (value != this.isUseTriangleBracketsForAllItem) {
					this.isUseTriangleBracketsForAllItem = value;

					if (this.listDataProvider is IAllItemDataProvider) {
						((IAllItemDataProvider)this.listDataProvider).UseTriangleBracketsForAllItem = value;
					}
				}
			}
		}

		/// <summary>
		/// Pobranie lub ustawienie typu aktualnego dostawcy danych
		/// </summary>
		public Type ProviderType {
			get {
				return this.listDataType;
			}
			set {
				// A type that does not implement IListDataProvider is ignored, and the earlier
				// type is kept. IsAssignableFrom returns false for null, so null is ignored too
				// and ProviderType cannot be cleared this way.
				if (typeof(IListDataProvider).IsAssignableFrom(value)) {
					this.listDataType = value;
				}
			}
		}

		/// <summary>
		/// Określa czy dostawca jest obecny w modelu danych.
		/// </summary>
		public Boolean HasDataProvider {
			// True only after CreateDataProvider has run with a provider type set. Setting
			// ProviderType by itself does not create a provider.
			get {
				return this.listDataProvider != null;
			}
		}

		/// <summary>
		/// Utworzenie obiektu dostawcy danych wskazanego typu i przekazanie mu IDataContext
		/// </summary>
		/// <param name="dataContext">Obiekt kontekstu danych IDataContext</param>
		public void CreateDataProvider(IDataContext dataContext) {
			// Each call with a type set makes a new provider and replaces the earlier one.
			if (this.listDataType != null) {
				// Activator needs a public constructor on the provider type that accepts the data
				// context. If none matches, a MissingMethodException is thrown and the earlier
				// provider stays in place.
				this.listDataProvider = (IListDataProvider)Activator.CreateInstance(this.listDataType, dataContext);

				// The setters forward only to a provider that already exists. The new instance
				// therefore gets the current flag values here, so flags set earlier still take
				// effect.
				if (this.listDataProvider is IAllItemDataProvider) {
					((IAllItemDataProvider)this.listDataProvider).AddAllItem = this.AddAllItem;
					((IAllItemDataProvider)this.listDataProvider).UseTriangleBracketsForAllItem = this.UseTriangleBracketsForAllItem;
				}
			}
		}

		/// <summary>
		/// Przekazanie utworzonego dostawcy danych do widoku lookupa
		/// </summary>
		public void AssignDataProvider() {
			// Before CreateDataProvider has run, or if no type was set, nothing is passed on and
			// the view keeps whatever provider it had.
			if (this.listDataProvider != null) {
				this.providerLookupView.DataProvider = this.listDataProvider;
			}
		}
	}
}

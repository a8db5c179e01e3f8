using Optima.Common.Logic;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Prezenter widoku, który umożliwia dodawanie i edycję danych.
	/// </summary>
	public abstract class KeyEditPresenter<T> : BasicEditPresenter<T> where T : IEditByKeyView
	{
		protected abstract object GetSessionItemKey();
		
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="view"> Widok, dla którego jest tworzony prezenter.</param>
		protected KeyEditPresenter(T view) : base(view) { }

		/// <summary>
		/// Akceptuje zmiany wprowadzone w widoku.
		/// </summary>
		/// <returns>False w przypadku wystąpienia błędu weryfikacji danych; w przeciwnym przypadku true.</returns>		
		protected override bool TrySave(bool requestClose)
		{
			bool successfulSave = base.TrySave(requestClose);

			// The key is copied back even when the save failed, so after a first successful save
			// of a new item the view holds the key it got.
			View.ItemKey = GetSessionItemKey();
			
			return successfulSave;
	}
	}
}

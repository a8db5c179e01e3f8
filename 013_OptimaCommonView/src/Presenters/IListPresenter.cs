namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Prezenter prostej listy, który sam dostarcza widokowi źródło danych.
	/// </summary>
	public interface IListPresenter
	{
		/// <summary>Przypisuje widokowi nowe źródło danych.</summary>
		void AssignDataSource();

		/// <summary>Przeładowuje źródło danych, opcjonalnie odszukując poprzednio wybraną pozycję.</summary>
		void ReloadDataSource(bool resyncDesiredPosition);
	}
}

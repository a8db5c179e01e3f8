namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// 2010-07-22
	///
	/// Gdy kontrolka dziedziczy po IFilterElementControlWithRegisterChangedsTurnedOffOption ma możliwość
	/// ustawienia config parametru WycCtrSxRTO (Wyłączony Container Sectionx RaportowaTurnedOff) pozwalającego
	/// na definiowanie czy w customizacji ma być używana standardowa metoda filtrowania RegisterChanges czy
	/// bezpośrednia zmiana stanu znajdująca się we właściwości EditableCollectionRcView.FilterByDescriptor.
	/// </summary>
	public interface IFilterElementControlWithRegisterChangedsTurnedOffOption
	{
		/// <summary>
		/// When true, the filter state is changed directly, not through RegisterChanges.
		/// </summary>
		bool RegisterChangesTurnedOff { get; }
	}
}

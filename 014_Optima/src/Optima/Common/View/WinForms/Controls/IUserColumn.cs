namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Interfejs dla kolumny użytkownika.
	/// </summary>
	public interface IUserColumn : IListColumn
	{
		/// <summary>
		/// Marks a column as user-defined rather than built into the list.
		/// </summary>
		bool IsUserColumn { get; set; }

		/// <summary>
		/// Nazwy kolumn na podstawie których formatujemy kolumnę użytkownika.
		/// </summary>
		string[] StyleFieldNames { get; set; }

		/// <summary>
		/// Records that the unbound column type has already been set, so it is not set again.
		/// </summary>
		bool UnboundTypeSet { get; set; }
	}
}

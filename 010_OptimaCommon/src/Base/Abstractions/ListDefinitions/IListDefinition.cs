namespace Optima.Base.Abstractions.ListDefinitions
{
	/// <summary>
	/// SQL pieces of one list (read by the list data providers): key column, FROM clause, fixed filter, and the
	/// procedure and list numbers the list is known under.
	/// </summary>
	public interface IListDefinition
	{
		string GetKeyField();

		string GetFrom();

		string GetMandatoryFilter();

		int GetProcedureId();

		int GetListId();
	}
}

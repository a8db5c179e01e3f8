namespace Optima.Common.Helpers
{
	using Optima.Common.Enums;

	/// <summary>
	/// Action
	/// </summary>
	/// <param name="actionData"></param>
	public delegate void DoActionWithObject(object actionData);

	/// <summary>
	/// Delegat przyjmujący wartość OptimaType jako parametr
	/// </summary>
	/// <param name="optimaType"></param>
	public delegate void DoActionWithOptimaTypeDelegate(OptimaType optimaType);

	/// <summary>
	/// Zwracanie opisu dla obiektu biznesowego Optimy
	/// </summary>
	/// <param name="optimaType"></param>
	/// <returns></returns>
	public delegate string GetDescriptionDelegate(OptimaType optimaType);

	/// <summary>
	/// Pobiera dowolny element z kolekcji
	/// </summary>
	/// <param name="item"></param>
	/// <returns></returns>
	public delegate object GetCollectionItemDelegate(object item);

	/// <summary>
	/// Returns an int with no argument.
	/// </summary>
	public delegate int GetIntDelegate();

	/// <summary>
	/// Decides whether the item bound to a tag is valid.
	/// </summary>
	public delegate bool GetIsValidDelegate(object itemTag);

	/// <summary>
	/// Zwraca klucz elementu listy.
	/// </summary>
	/// <param name="listItem">Element listy.</param>
	/// <returns></returns>
	public delegate object GetItemKeyDelegate(object listItem);
}

/*
 * Single parameterless method that makes the implementer open its drop-down.
 */
namespace DropDowns;

internal interface IDropDownHost
{
	void DoDropDown();
}

/*
 * Exposes the object, typed only as object, that customization works with for this implementer.
 */
namespace Customization;

internal interface ICustomizable
{
	object CustomizationInstance { get; }
}

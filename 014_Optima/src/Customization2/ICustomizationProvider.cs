/*
 * Exposes one read-only object property, CustomizationInstance, for implementers to supply.
 */
namespace Customization2
{
    internal interface ICustomizationProvider
    {
        object CustomizationInstance { get; }
    }
}

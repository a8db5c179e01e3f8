/*
 * Single read-write flag about whether the implementer stays enabled during customization.
 */
namespace CustomizationGuards;

internal interface ICustomizationGuard
{
	bool NotDisableInCustomization { get; set; }
}

/*
 * Read-only flag saying whether design-time support extends to inner controls.
 */
namespace DesignSupport;

internal interface IDesignSupport
{
	bool InnerControlsDesignSupport { get; }
}

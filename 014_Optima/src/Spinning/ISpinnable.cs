/*
 * Spin contract with a forcing flag and a directional PropagateSpin that returns a bool.
 */
namespace Spinning;

internal interface ISpinnable
{
	bool ForceSpinNormal { get; set; }

	bool PropagateSpin(bool pUp);
}

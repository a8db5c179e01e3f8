/*
 * Single-method contract that lets callers trigger an implementer's automatic scrolling without
 * knowing its type.
 */
namespace AutoScrolling;

internal interface IAutoScrollable
{
	void DoAutoScroll();
}

/*
 * Declares a single parameterless void method, DoAutoScroll, for implementers.
 */
namespace AutoScroll
{
    internal interface IAutoScrollable
    {
        void DoAutoScroll();
    }
}

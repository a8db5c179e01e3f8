/*
 * Declares OnParentVisibleChanged, a parameterless void method for implementers to provide.
 */
namespace Visibility
{
    internal interface IParentVisibilityListener
    {
        void OnParentVisibleChanged();
    }
}

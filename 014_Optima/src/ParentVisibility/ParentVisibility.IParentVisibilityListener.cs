/*
 * Contract with one handler for changes in a parent's visibility.
 */
using System.Windows.Forms;

namespace ParentVisibility
{
    internal interface IParentVisibilityListener
    {
        void OnParentVisibleChanged();
    }
}

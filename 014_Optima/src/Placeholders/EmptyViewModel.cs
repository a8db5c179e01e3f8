/*
 * Declares a view model class with no fields, state or behaviour.
 */
namespace Placeholders
{
    internal class EmptyViewModel
    {
        public EmptyViewModel()
        {
        }
    }
}

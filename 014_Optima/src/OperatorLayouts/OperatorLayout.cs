/*
 * Holds one operator's layout text for a view type and a flag marking it modified.
 */
namespace OperatorLayouts
{
    class OperatorLayout
    {
        private bool _modified;

        internal int OperatorId { get; set; }

        internal string Layout { get; set; }

        internal bool IsModified()
        {
            return _modified;
        }

        internal void SetModified(bool value)
        {
            _modified = value;
        }
    }
}

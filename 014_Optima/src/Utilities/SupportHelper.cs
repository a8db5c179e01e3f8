/*
 * Class whose only member is a public parameterless constructor calling base.
 */
namespace Utilities
{
    class SupportHelper
    {
        public SupportHelper() : base() { }
    }
}

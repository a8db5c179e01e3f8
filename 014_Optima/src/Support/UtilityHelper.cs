/*
 * Class whose only member is a public parameterless constructor calling base.
 */
namespace Support
{
    class UtilityHelper
    {
        public UtilityHelper() : base() { }
    }
}

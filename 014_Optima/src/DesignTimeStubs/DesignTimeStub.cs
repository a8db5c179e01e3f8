/*
 * Declares an empty internal class with no fields, members or behavior.
 */
namespace DesignTimeStubs
{
    internal class DesignTimeStub
    {

    }
}

/// <summary>
/// Internal class with one static method whose body is empty.
/// </summary>
internal class Module1
{
    internal static void DoNothing()
    {
    }
}

/*
 * Declares an internal class whose parameterless constructor does nothing.
 */
namespace App.Bootstrap
{
  internal class Bootstrap2
  {
    public Bootstrap2()
    {
    }
  }
}

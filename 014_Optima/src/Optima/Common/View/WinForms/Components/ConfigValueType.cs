/*
 * Names the type of a config value: Default, 32-bit integer, string or DateTime.
 */
namespace Optima.Common.View.WinForms.Components
{
  public enum ConfigValueType
  {
    Default,

    Int32,

    String,

    DateTime
  }
}

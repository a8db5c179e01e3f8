/*
 * Names the source of a config value: a config object, the current config object or the registry.
 */
namespace Optima.Common.View.WinForms.Components
{
  public enum ConfigSource
  {
    ConfigObject,
    CurrentConfigObject,
    Registry
  }
}

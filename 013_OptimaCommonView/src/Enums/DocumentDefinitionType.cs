using Optima.Common.Resources;

namespace Optima.Common.View.Enums
{
  /// <summary>
  /// Typ definicji dokumentu.
  /// </summary>
  public enum DocumentDefinitionType
  {
    /// <summary>
    /// Definicja dokumentu wspólna.
    /// </summary>
    [AttributedResourceKey(ResourceId.Common)]
    Common = 0,

    /// <summary>
    /// Definicja dokumentu ograniczona do jednej firmy.
    /// </summary>
    [AttributedResourceKey(ResourceId.FirmDefinition)]
    Firm = 1
  }
}

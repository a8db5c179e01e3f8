namespace Optima.Common.Logic.DynamicParametersLanguage
{
  /// <summary>
  /// Marks an edit value view whose value is a type and an id (ITypAndId): CurrentDynamicVariableSource
  /// then gives, beside the id variable, a "_Typ" variable with the type.
  /// </summary>
  public interface IDynamicVariableTypeValue
  {
  }
}

using System.Collections.Generic;
using System.ComponentModel;

using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
  /// <summary>
  /// Source zmiennych dynamicznych na podstawie obiektu reprezentującego złożony typ danych.
  /// </summary>
  internal class ComplexTypeDynamicVariableSource : DynamicVariablesSource
  {
    #region Fields

    /// <summary>
    /// Object whose properties are exposed as variables.
    /// </summary>
    private readonly object _object;
    /// <summary>
    /// Descriptors captured at generation; GetMemberValue depends on them, so it must not run
    /// before GenerateDynamicVariables.
    /// </summary>
    private PropertyDescriptorCollection propertyDescriptors;

    #endregion

    #region Constructors

    /// <summary>
    /// Konstruktor źródła zmiennych dla wskazanego obiektu.
    /// </summary>
    /// <param name="_object">Obiekt, z którego będą wygenerowane zmienne dynamiczne</param>
    public ComplexTypeDynamicVariableSource(object _object)
    {
      this._object = _object;
    }

    #endregion

    #region DynamicVariablesSource members

    protected internal override void GenerateDynamicVariables(List<DynamicVariable> dynamicVariablesList)
    {
      propertyDescriptors = TypeDescriptor.GetProperties(this._object);
      foreach (PropertyDescriptor descriptor in propertyDescriptors)
      {
        DynamicVariableValueType type = GetValueType(descriptor.PropertyType);
        // Properties whose type is not in TYPES_MAPPINGS, for example a nested class, are skipped.
        if (type != DynamicVariableValueType.Unknown)
        {
          DynamicVariable variable = new DynamicVariable(descriptor.Name, GetMemberValue, type,
            DynamicVariableValueRange.TaskContext | DynamicVariableValueRange.ParentContext
            | DynamicVariableValueRange.GlobalContext);

          dynamicVariablesList.Add(variable);
        }
      }
    }

    /// <summary>
    /// Metoda odczytująca wartość wskazanej właściwości obiektu.
    /// </summary>
    /// <param name="name">Nazwa właściwości</param>
    /// <returns>Wartość właściwości</returns>
    private object GetMemberValue(string name)
    {
      return propertyDescriptors[name].GetValue(_object);
    }

    #endregion
  }
}

/*
 * Turns the factory's variable sources, each backed by an edit value view, into dynamic variables
 * whose values are captured when the list is built. A source whose parent implements
 * IDynamicVariableTypeValue also gets an extra type variable. The source behind each generated
 * variable is remembered by name. Because CanOverwriteValue is true, Apply uses that map to
 * re-read the view and writes the current value and type into both the new variable and the one
 * already in the dictionary.
 */
using System.Collections.Generic;

using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
  internal class CurrentDynamicVariableSource : DynamicVariablesSource
  {
    private readonly IDynamicVariableSourceFactory dynamicVariableSourceFactory;

    private readonly IDictionary<string, DynamicVariableSource> variableDynamicVariableSourceMap = new Dictionary<string, DynamicVariableSource>();

    public CurrentDynamicVariableSource(IDynamicVariableSourceFactory dynamicVariableSourceFactory)
    {
      this.dynamicVariableSourceFactory = dynamicVariableSourceFactory;
    }

    protected internal override void GenerateDynamicVariables(List<DynamicVariable> dynamicVariablesList)
    {
      if (dynamicVariableSourceFactory != null)
      {
        foreach (DynamicVariableSource dynamicVariableSource in dynamicVariableSourceFactory.DynamicVariableSources)
        {
          GenerateSourceVariable(dynamicVariablesList, dynamicVariableSource);

          if (dynamicVariableSource.Parent is IDynamicVariableTypeValue)
          {
            DynamicVariableTypeValueSource source = new DynamicVariableTypeValueSource(dynamicVariableSourceFactory, dynamicVariableSource.Parent);
            GenerateSourceVariable(dynamicVariablesList, source);
          }
        }
      }
    }

    private void GenerateSourceVariable(ICollection<DynamicVariable> dynamicVariablesList, DynamicVariableSource source)
    {
      if (source.Type != DynamicVariableValueType.Unknown)
      {
        bool textRequired;
        object value = GetSourceValue(source, out textRequired);

        // A complex value that could not be formatted is passed as its text, so the variable is
        // declared String instead of taking the source's type.
        DynamicVariableValueType valueType = textRequired ? DynamicVariableValueType.String : source.Type;
        DynamicVariable variable = new DynamicVariable(source.Name, value, valueType);

        dynamicVariablesList.Add(variable);
        variableDynamicVariableSourceMap[variable.Name] = source;
      }
    }

    private static object GetSourceValue(DynamicVariableSource source, out bool textRequired)
    {
      textRequired = false;

      // Precondition: the source's Parent must be an IEditValueView, or this cast throws.
      var typableView = (IEditValueView)(source.Parent);

      object val = typableView.EditValue;
      var identity = val as ITypAndId;
      if (identity != null)
      {
        // For a type-and-id value, the type variable takes Typ and the ordinary variable takes Id.
        val = (source is DynamicVariableTypeValueSource) ? identity.Typ : identity.Id;
      }

      if (source.Type == DynamicVariableValueType.Complex)
      {
        var text = typableView.Text;

        // A value such as 5 whose type passes IsIntegerNumber is combined with the view's text by
        // FormatComplexValue. A null or other value falls back to the text alone.
        if (val != null && val.GetType().IsIntegerNumber())
        {
          val = DynamicVariable.FormatComplexValue(text, val);
        }
        else
        {
          textRequired = true;
          val = text;
        }
      }
      return val;
    }

    protected override void OverwriteValue(DynamicVariable curVar, DynamicVariable prevVar)
    {
      base.OverwriteValue(curVar, prevVar);

      DynamicVariableSource variableSource = variableDynamicVariableSourceMap[curVar.Name];
      bool textRequired;
      var newValue = GetSourceValue(variableSource, out textRequired);
      var valueType = textRequired ? DynamicVariableValueType.String : variableSource.Type;

      // Both variables get the same type and value, so the dictionary entry from an earlier Apply
      // reflects the view's current state.
      curVar.ValueType = prevVar.ValueType = valueType;
      curVar.Value = prevVar.Value = newValue;
    }

    protected override bool CanOverwriteValue
    {
      get
      {
        return true;
      }
    }

  }
}

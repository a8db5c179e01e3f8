/*
 * Exposes each field of an IInitializeRS object's recordset as a dynamic variable. Each variable
 * is typed from its ADO field type and read from the recordset's current row when evaluated.
 */
using System.Collections.Generic;

using CDNBase;

using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
  internal class IInitializeRSDynamicVariableSource : DynamicVariablesSource
  {
    #region Fields

    private readonly IInitializeRS initializeRS;

    #endregion

    #region Constructors

    public IInitializeRSDynamicVariableSource(IInitializeRS initializeRS)
    {
      this.initializeRS = initializeRS;
    }

    #endregion

    #region DynamicVariablesSource members

    protected internal override void GenerateDynamicVariables(List<DynamicVariable> dynamicVariablesList)
    {
      foreach (ADODB.Field rsField in initializeRS.Recordset.Fields)
      {
        DynamicVariable variable = new DynamicVariable(rsField.Name, GetValue, rsField.Type.ToDynamicVariableValueType()
                                                     , DynamicVariableValueRange.TaskContext | DynamicVariableValueRange.ParentContext | DynamicVariableValueRange.GlobalContext);


        dynamicVariablesList.Add(variable);
      }
    }

    /// <summary>
    /// Reads initializeRS.Recordset again on every call, so the value follows whatever recordset
    /// and row the object holds at that moment.
    /// </summary>
    private object GetValue(string name)
    {
      return initializeRS.Recordset.Fields[name].Value;
    }

    #endregion
  }
}

/*
 * Exposes one identity's ID as two decimal dynamic variables, "ID" and "Identyfikator", each read
 * from the item when it is evaluated.
 */
using System.Collections.Generic;

using CDNBase;

using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
  internal class CurrentItemDynamicVariablesSource : DynamicVariablesSource
  {
    #region Fields

    private readonly IIdentity item;

    #endregion

    #region Constructors

    public CurrentItemDynamicVariablesSource(IIdentity item)
    {
      this.item = item;
    }

    #endregion

    #region DynamicVariablesSource members

    protected internal override void GenerateDynamicVariables(List<DynamicVariable> dynamicVariablesList)
    {
      dynamicVariablesList.Add(new DynamicVariable("ID", GetID, DynamicVariableValueType.Decimal, DynamicVariableValueRange.TaskContext | DynamicVariableValueRange.ParentContext
                                                   | DynamicVariableValueRange.GlobalContext));
      dynamicVariablesList.Add(new DynamicVariable("Identyfikator", GetActiveRowIdentifier, DynamicVariableValueType.Decimal, DynamicVariableValueRange.TaskContext | DynamicVariableValueRange.ParentContext
                                                   | DynamicVariableValueRange.GlobalContext));
    }

    /// <summary>
    /// Both getters ignore the requested name and return the same item.ID, so the two variables
    /// carry equal values.
    /// </summary>
    private object GetID(string name)
    {
      return item.ID;
    }

    private object GetActiveRowIdentifier(string value)
    {
      return item.ID;
    }

    #endregion
  }
}

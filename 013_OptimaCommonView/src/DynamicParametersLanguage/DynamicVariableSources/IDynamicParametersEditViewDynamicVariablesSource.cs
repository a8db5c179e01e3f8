/*
 * Exposes the values of a parameter edit view's edit controls as dynamic variables, read from each
 * control's EditValue when evaluated. The variables are created once, one per edit value view, and
 * cached in a separate list. Because CommitListChanges is true, every read of the base list
 * re-filters that cache. A variable is dropped when its view is marked only-when-visible and is
 * currently hidden.
 */
using System.Collections.Generic;
using System.Linq;

using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
  /// <summary>
  /// Source zmiennych dynamicznych dostarczający zmienne odpowiadające parametrom.
  /// </summary>
  internal class IDynamicParametersEditViewDynamicVariablesSource : DynamicVariablesSource
  {
    
    #region Fields

    private IList<DynamicVariable> variables;
    private readonly IDynamicParametersEditView dynamicParametersEditView;

    #endregion

    #region Constructors

    /// <summary>
    /// Konstruktor źródła zmiennych konkretnej instancji obiektu typu <see cref="IDynamicParametersEditView"/>.
    /// </summary>
    /// <param name="dynamicParametersEditView">Obiekt, z którego będą wygenerowane zmienne dynamiczne</param>
    public IDynamicParametersEditViewDynamicVariablesSource(IDynamicParametersEditView dynamicParametersEditView)
    {
      this.dynamicParametersEditView = dynamicParametersEditView;
    }
    #endregion

    #region DynamicVariablesSource members

    
    protected internal override void GenerateDynamicVariables(List<DynamicVariable> dynamicVariablesList)
    {
      if (variables == null)
      {
        GenereteVariableList();
      }

      dynamicVariablesList.AddRange(variables.Where(WhenEditViewIsVisible));
    }

    private void GenereteVariableList()
    {
      variables = new List<DynamicVariable>();
    
      foreach (var editValueViewEntry in dynamicParametersEditView.EditValueViews)
      {
        // Unlike the recordset and list sources here, the range includes SelfContext and leaves
        // out GlobalContext.
        variables.Add(new DynamicVariable(dynamicParametersEditView.GetDynamicVariableName(editValueViewEntry.Value), GetEditValueViewValue, dynamicParametersEditView.GetDynamicVariableValueType(editValueViewEntry.Value), DynamicVariableValueRange.TaskContext | DynamicVariableValueRange.ParentContext | DynamicVariableValueRange.SelfContext));
      }
    }

    private object GetEditValueViewValue(string valueName)
    {
      return dynamicParametersEditView.EditValueViews[valueName].EditValue;
    }

    protected override bool CommitListChanges
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Keeps a variable unless its view is flagged only-when-visible and is hidden. The variable's
    /// OrgName is used as the key into EditValueViews.
    /// </summary>
    private bool WhenEditViewIsVisible(DynamicVariable variable)
    {
      IEditValueView view = dynamicParametersEditView.EditValueViews[variable.OrgName];
      return !dynamicParametersEditView.GetOnlyWhenVisible(view) || view.Visible;
    }

    #endregion
  }
}

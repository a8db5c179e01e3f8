/*
 * Exposes the fields of a COM list view's ADO recordset as dynamic variables whose values are read
 * when they are evaluated. Both generation and each value read choose the recordset in the same
 * way. If the current item implements IInitializeRS, its own recordset is used. Otherwise the
 * shared data recordset is used, after SetCurrent moves it onto the current item's ID. The shared
 * recordset's cursor position is therefore state that both paths change.
 */
namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
  using System.Collections.Generic;

  using CDNBase;

  using Optima.Common.Logic.DynamicParametersLanguage;

using ADODB;

  internal class COMListViewDynamicVariableSource : DynamicVariablesSource
  {
    #region Fields

    private readonly IComListView view;
    private readonly Recordset dataRecordset;

    #endregion

    #region Constructors

    public COMListViewDynamicVariableSource(IAdoCollection dataRecordset, IComListView view)
    {
      this.view = view;
      this.dataRecordset = dataRecordset.Recordset;
    }

    #endregion

    #region DynamicVariablesSource members

    protected internal override void GenerateDynamicVariables(List<DynamicVariable> dynamicVariablesList)
    {
      Recordset r = dataRecordset;
      if (view.CurrentItem is IInitializeRS)
      {
        r = (view.CurrentItem as IInitializeRS).Recordset;
      }
      else
      {
        SetCurrent();
      }

      foreach (Field rsField in r.Fields)
      {
        DynamicVariable variable = new DynamicVariable(rsField.Name, GetFieldValue, rsField.Type.ToDynamicVariableValueType()
                                                       , DynamicVariableValueRange.TaskContext | DynamicVariableValueRange.ParentContext | DynamicVariableValueRange.GlobalContext);

        dynamicVariablesList.Add(variable);
      }
    }

    #region Helpers

    /// <summary>
    /// Uses Seek when the cursor supports it, and otherwise a forward Find from the first record on
    /// the first field: a first field named X and ID 42 give the criterion "X = 42". With neither
    /// option, or with a current item that is not IIdentity, the cursor stays where it was.
    /// </summary>
    private void SetCurrent()
    {
      IIdentity item = view.CurrentItem as IIdentity;
      if (item != null)
      {
        if (dataRecordset.Supports(CursorOptionEnum.adSeek))
        {
          dataRecordset.Seek(item.ID, SeekEnum.adSeekFirstEQ);
        }
        else if (dataRecordset.Supports(CursorOptionEnum.adFind))
        {
          dataRecordset.MoveFirst();
          dataRecordset.Find(string.Format("{0} = {1}", dataRecordset.Fields[0].Name, item.ID), 0, SearchDirectionEnum.adSearchForward, dataRecordset.Bookmark);
        }
      }
    }

    private object GetFieldValue(string name)
    {
      Recordset r = dataRecordset;
      if (view.CurrentItem is IInitializeRS)
      {
        r = (view.CurrentItem as IInitializeRS).Recordset;
      }
      else
      {
        SetCurrent();
      }

      // When the chosen recordset is at EOF the variable evaluates to null instead of reading a
      // field.
      if (r.EOF == false)
        return r.Fields[name].Value;
      return null;
    }
    #endregion  

    #endregion
  }
}

/*
 * Returns a procedure's UiName: an empty string for ProcedureId.Empty, otherwise from the
 * presenter's context manager, or from a newly created ProcedureInfoManager when presenter is
 * null.
 */
using System;
using Optima.Common;
using Optima.Common.View.Presenters;

namespace ProcedureNames
{
  /// <summary>
  /// Возвращает отображаемое имя процедуры по ее идентификатору.
  /// </summary>
  internal class ProcedureNameResolver
  {
    public String GetProcedureName(IPresenter presenter, ProcedureId id)
    {
      if (id == ProcedureId.Empty)
      {
        return String.Empty;
      }

      if (presenter == null)
      {
        return new ProcedureInfoManager().GetProcedure(id).UiName;
      }

      return presenter.Context.ProcedureInfoManager.GetProcedure(id).UiName;
    }
  }
}

/*
 * Looks up a procedure's display name, giving an empty string for ProcedureId.Unknown. With a
 * presenter it uses the context's ProcedureInfoManager; without one it creates a new manager for
 * the call.
 */
using Optima.Common;
using Optima.Common.View.Presenters;

namespace ProcedureNames
{
    internal class UiNameProvider
    {
        public string GetProcedureUiName(IPresenter presenter, ProcedureId procedureId)
        {
            if (procedureId == ProcedureId.Unknown)
                return string.Empty;

            if (presenter == null)
            {
                return new ProcedureInfoManager().GetProcedure(procedureId).UiName;
            }
            else
            {
                return presenter.Context.ProcedureInfoManager.GetProcedure(procedureId).UiName;
            }
        }
    }
}

/*
 * Sheet combining complex, initialisable and procedural views. Pages are added by WizardPagesEnum,
 * followed by EndAddPage. It also carries the operator id, the firm, the Finished state and
 * RestartAsAdmin.
 */
using System;
using Optima.Common.View.Presenters;
using Optima.Common.Enums;

namespace Optima.Common.View
{
    public interface IBaseSheet : IComplexView, IInitialableView, IProceduralView
    {
        void AddPage(WizardPagesEnum page);
        void EndAddPage();
        void ClearPages();

        IOptimaAccess OptimaAccess { get; set; }
        Int32 OperatorId { get; set; }
        Object Firm { get; }

        bool Finished { get; }

        void DoAction();

        void Open(object _parent);

        object MainView { get; set; }

        void RestartAsAdmin(String userWrittenServerName, String serverName);
    }
}

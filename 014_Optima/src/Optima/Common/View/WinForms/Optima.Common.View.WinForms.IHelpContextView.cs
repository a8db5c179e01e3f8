/*
 * Contract for a view that carries a help procedure id and a numeric help context id and raises
 * the Windows Forms help and accessibility-help events.
 */
using Optima.Common;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
    public interface IHelpContextView
    {
        ProcedureId HelpProcedureId { get; set; }
        int HelpContextId { get; set; }

        event HelpEventHandler HelpRequested;
        event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp;
    }
}

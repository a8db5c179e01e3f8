// CommandLineParameter: moved from BazLista.cs (a screen that cannot compile yet) into its own file,
// because the base form OpForm holds one (AutoLoginHelper sets it, OpEditForm reads it).
using Optima.Common;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Carries a requested procedure with an untyped argument taken from the command line.
    /// </summary>
    public struct CommandLineParameter
    {
        public readonly ProcedureId RequestedProcedureId;
        public readonly object Parameter;

        /// <summary>
        /// True only for a boxed int; a long or a numeric string such as "15" gives false.
        /// </summary>
        public bool IsId
        {
            get
            {
                return Parameter is int;
            }
        }

        public CommandLineParameter(object parameter, ProcedureId requestedProcedureId)
        {
            this.Parameter = parameter;
            this.RequestedProcedureId = requestedProcedureId;
        }
    }
}

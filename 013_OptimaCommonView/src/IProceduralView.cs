using Optima.Common.Logic;

namespace Optima.Common.View
{
    /// <summary>
    /// Umożliwia dostęp do informacji na temat procedury powiązanej z widokiem
    /// </summary>
    public interface IProceduralView : IView
    {
        /// <summary>
        /// Zwraca informację na temat procedury powiązanej z widokiem
        /// </summary>
        ProcedureId ProcedureId { get; }
    }
}

/*
 * Exposes the database choice, an optional procedure and list id, and methods returning WHERE and
 * FROM text for a filter expression.
 */
using ProcedureId = Optima.Common.ProcedureId;

namespace Optima.Common.DataAccess
{
    public interface IAdaptableDataProvider
    {
        bool UseConfigurationDatabase { get; }
        ProcedureId? ProcedureId { get; }
        int? ListId { get; }

        string Where(string filterExpression);
        string From(string filterExpression);
    }
}

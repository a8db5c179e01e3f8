/*
 * Extends IOptimaContext with access to an IDataContext through Data.
 */
using Optima.Common.DataAccess.SqlClient;

namespace Optima.Common.DataAccess
{
    public interface IOptimaDataContext : IOptimaContext
    {
        IDataContext Data { get; }
    }
}

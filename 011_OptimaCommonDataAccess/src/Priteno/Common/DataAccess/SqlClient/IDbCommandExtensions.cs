/*
 * Builds parameters through the command's own CreateParameter, so the parameter object is of the
 * provider type the command expects. The overloads layer DbType and Size on the basic
 * name-and-value overload.
 */
using System.Data;

namespace Optima.Common.DataAccess.SqlClient
{
    public static class IDbCommandExtensions
    {
        public static IDbDataParameter CreateParameter(this IDbCommand command, string parameterName, object value)
        {
            // The parameter is only created, not added; the caller must still add it to the
            // command's Parameters collection.
            var parameter = command.CreateParameter();
            parameter.ParameterName = parameterName;
            // The value is stored as given; a null is not turned into DBNull.Value here.
            parameter.Value = value;

            return parameter;
        }

        public static IDbDataParameter CreateParameter(this IDbCommand command, string parameterName, object value,
            DbType dbType)
        {
            var parameter = CreateParameter(command, parameterName, value);
            // DbType is set after Value, so it is the value used rather than any type the provider
            // inferred from the value.
            parameter.DbType = dbType;

            return parameter;
        }

        public static IDbDataParameter CreateParameter(this IDbCommand command, string parameterName, object value,
            int size)
        {
            var parameter = CreateParameter(command, parameterName, value);
            // Size is set after Value and is not checked against the value's length here.
            parameter.Size = size;

            return parameter;
        }

        public static IDbDataParameter CreateParameter(this IDbCommand command, string parameterName, object value,
            DbType dbType, int size)
        {
            var parameter = CreateParameter(command, parameterName, value);
            parameter.DbType = dbType;
            parameter.Size = size;

            return parameter;
        }
    }
}

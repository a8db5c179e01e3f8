using System;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// Indicates that the communication with the SQL Server has failed.
/// </summary>
public class OpIBard24SqlConnectionException : OpIBard24ConnectorException
{
    /// <summary>
    /// Subtype of the connector exception, so a connector handler also catches it.
    /// </summary>
    public OpIBard24SqlConnectionException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

using System;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// Indicates that the client does not have required permissions on the SQL Server backup device or database server.
/// </summary>
public class OpIBard24SqlPermissionsException : OpIBard24ConnectorException
{
    /// <summary>
    /// Subtype of the connector exception, so a connector handler also catches it.
    /// </summary>
    public OpIBard24SqlPermissionsException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

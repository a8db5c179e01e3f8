using System;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// Indicates that the database backup has not been found in the cloud
/// </summary>
public class OpIBard24DatabaseBackupNotFoundException : OpIBard24ConnectorException
{
    /// <summary>
    /// A separate type so callers can tell a missing cloud backup apart from other connector
    /// errors.
    /// </summary>
    public OpIBard24DatabaseBackupNotFoundException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

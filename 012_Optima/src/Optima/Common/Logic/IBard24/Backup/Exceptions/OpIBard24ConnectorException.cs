using System;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// Indicates that the communication with Optima Connector component has failed.
/// </summary>
public class OpIBard24ConnectorException : OpIBard24Exception
{
    /// <summary>
    /// Base for failures reported by the backup client, as opposed to installer failures.
    /// </summary>
    public OpIBard24ConnectorException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

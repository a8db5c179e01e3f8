using System;

namespace Optima.Common.Logic.IBard24.Backup.Exceptions;

/// <summary>
/// A base class for all iBard24 exceptions.
/// </summary>
public abstract class OpIBard24Exception : Exception
{
    /// <summary>
    /// Abstract, so every iBard24 error is raised as one of the concrete subtypes.
    /// </summary>
    protected OpIBard24Exception(string message, Exception innerException) : base(message, innerException)
    {
    }
}

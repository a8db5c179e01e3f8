/*
 * Import error carrying how long to wait before retrying.
 */
using System;

namespace TorvoVel.Exception;

public interface IBoundedOrderImportError
{
    TimeSpan RetryTimeout { get; }
}

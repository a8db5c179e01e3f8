/*
 * An Exception subtype adding no members; only its type sets it apart.
 */
using System;

namespace Optima.Common.Exceptions
{
    public class CancelException : Exception
    {
    }
}

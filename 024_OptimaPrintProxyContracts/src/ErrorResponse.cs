/*
 * Error message with detail, and a field-free close request, sent over the pipe.
 */
using System;

namespace Optima.PrintProxy.Contracts
{
    [Serializable]
    public sealed class ErrorResponse
    {
        public string Message;
        public string Detail;
    }

    [Serializable]
    public sealed class CloseRequest
    {
    }
}

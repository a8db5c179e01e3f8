/*
 * Invalid-operation exception whose message says a mandatory message could not be routed.
 */
using System;

namespace TorvoVel.RabbitObjects;

public sealed class RabbitUnroutableMessageException : InvalidOperationException
{
    public RabbitUnroutableMessageException()
        : base("The mandatory message could not be routed.")
    {
    }
}

/*
 * Holds the timeout values for the RabbitMQ publisher and applies connection, handshake,
 * continuation and socket timeouts to a ConnectionFactory.
 */
using System;
using RabbitMQ.Client;

namespace Talderix.RabbitMQ
{
    internal static class RabbitPublisherTimeouts
    {
        internal static readonly TimeSpan Initialization = TimeSpan.FromSeconds(20);
        internal static readonly TimeSpan Operation = TimeSpan.FromSeconds(10);
        internal static readonly TimeSpan Confirmation = TimeSpan.FromSeconds(5);
        internal static readonly TimeSpan Cleanup = TimeSpan.FromSeconds(2);

        /// <summary>
        /// The continuation timeout reuses Operation (10 s). With automatic recovery off, a dropped
        /// connection stays closed until a new one is created.
        /// </summary>
        internal static void Configure(ConnectionFactory factory)
        {
            factory.RequestedConnectionTimeout = TimeSpan.FromSeconds(3);
            factory.HandshakeContinuationTimeout = TimeSpan.FromSeconds(15);
            factory.ContinuationTimeout = Operation;
            factory.SocketReadTimeout = TimeSpan.FromSeconds(30);
            factory.SocketWriteTimeout = TimeSpan.FromSeconds(30);
            factory.AutomaticRecoveryEnabled = false;
        }
    }
}

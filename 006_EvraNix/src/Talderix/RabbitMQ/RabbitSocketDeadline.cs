/*
 * Enforces a hard time limit on blocking RabbitMQ calls by closing the underlying sockets when a
 * timer fires. The constructor wraps the factory's SocketFactory so that every socket created
 * afterwards is recorded. Execute runs one operation at a time under a lock, with a one-shot Timer
 * bound to an OperationDeadline. If the timer wins, all recorded sockets are closed, which makes
 * the blocked I/O fail, and the call reports TimeoutException. Any failure closes the sockets for
 * good, after which only ExecuteCleanup still runs operations.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using RabbitMQ.Client;

namespace Talderix.RabbitMQ
{
    internal sealed class RabbitSocketDeadline
    {
        internal RabbitSocketDeadline(ConnectionFactory factory, TimeSpan timeout)
        {
            if (factory == null)
                throw new ArgumentNullException("factory");
            if (timeout <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("timeout");

            this._timeout = timeout;
            // Only connections created after this wrapper is installed are tracked; when the
            // factory has no socket factory, the library default is wrapped.
            Func<AddressFamily, ITcpClient> createSocket = factory.SocketFactory
                ?? new Func<AddressFamily, ITcpClient>(ConnectionFactoryBase.DefaultSocketFactory);
            factory.SocketFactory = addressFamily =>
            {
                ITcpClient client = createSocket(addressFamily);
                Socket socket = client.Client;
                if (socket != null)
                {
                    bool closed;
                    // The check and the add happen under _socketSync, which pairs with
                    // CloseSockets setting _closed before it takes its snapshot. A new socket
                    // therefore either lands in the snapshot or sees the flag and is closed here,
                    // outside the lock.
                    lock (this._socketSync)
                    {
                        closed = Volatile.Read(ref this._closed) != 0;
                        if (!closed)
                            this._sockets.Add(socket);
                    }

                    if (closed)
                        CloseSocket(socket);
                }

                return client;
            };
        }

        internal void Execute(Action operation)
        {
            this.Execute(operation, this._timeout);
        }

        internal void Execute(Action operation, TimeSpan timeout)
        {
            this.Execute(operation, timeout, false);
        }

        /// <summary>
        /// Skips the closed check and closes all tracked sockets afterwards, even when the
        /// operation succeeds.
        /// </summary>
        internal void ExecuteCleanup(Action operation, TimeSpan timeout)
        {
            try
            {
                this.Execute(operation, timeout, true);
            }
            finally
            {
                this.CloseSockets();
            }
        }

        private void Execute(Action operation, TimeSpan timeout, bool cleanup)
        {
            if (operation == null)
                throw new ArgumentNullException("operation");
            if (timeout <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("timeout");

            // Serializes operations, so only one deadline is active at a time.
            lock (this._operationSync)
            {
                if (!cleanup && Volatile.Read(ref this._closed) != 0)
                    throw new InvalidOperationException("RabbitMQ sockets are already closed after a failed operation.");

                OperationDeadline deadline = new OperationDeadline(this);
                // The period is infinite, so the timer fires at most once. Disposing it at the end
                // of the using block does not wait for a callback that is already running, so the
                // outcome is settled by OperationDeadline instead.
                using (new Timer(
                    state => ((OperationDeadline)state).Expire(),
                    deadline,
                    timeout,
                    Timeout.InfiniteTimeSpan))
                {
                    try
                    {
                        operation();
                    }
                    catch
                    {
                        // Any exception closes the sockets and leaves the instance closed; when
                        // the timer has already fired, TimeoutException replaces the original
                        // exception.
                        bool expired = deadline.Complete();
                        this.CloseSockets();

                        if (expired)
                            throw new TimeoutException("RabbitMQ operation exceeded its socket deadline.");

                        throw;
                    }

                    // With a 10 s limit and an operation that returns after 3 s, Complete moves
                    // the state from Pending to Completed and nothing throws. If the operation
                    // returns after the timer has already fired and closed the sockets, the call
                    // still throws TimeoutException.
                    this.ThrowIfExpired(deadline);
                }
            }
        }

        private void ThrowIfExpired(OperationDeadline deadline)
        {
            if (deadline.Complete())
                throw new TimeoutException("RabbitMQ operation exceeded its socket deadline.");
        }

        private void CloseSockets()
        {
            // _closed is only ever set to 1 and never cleared, so from this point on Execute
            // refuses non-cleanup work.
            Interlocked.Exchange(ref this._closed, 1);
            Socket[] sockets;
            lock (this._socketSync)
            {
                sockets = this._sockets.ToArray();
                this._sockets.Clear();
            }

            foreach (Socket socket in sockets)
                CloseSocket(socket);
        }

        private static void CloseSocket(Socket socket)
        {
            try
            {
                // Close(0) does not wait for pending data; errors from a socket that is already
                // closed are ignored.
                socket.Close(0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Three-state race between the timer and the caller: whichever compare-exchange from
        /// Pending succeeds first decides the outcome, and the losing call has no effect.
        /// </summary>
        internal sealed class OperationDeadline
        {
            private const int Pending = 0;
            private const int Completed = 1;
            private const int Expired = 2;

            private readonly RabbitSocketDeadline _owner;
            private int _state;

            internal OperationDeadline(RabbitSocketDeadline owner)
            {
                this._owner = owner;
            }

            internal void Expire()
            {
                if (Interlocked.CompareExchange(ref this._state, Expired, Pending) == Pending)
                    this._owner.CloseSockets();
            }

            /// <summary>
            /// Returns true only when the timer has already expired; a repeat call after completion
            /// returns false.
            /// </summary>
            internal bool Complete()
            {
                return Interlocked.CompareExchange(ref this._state, Completed, Pending) == Expired;
            }
        }

        private readonly TimeSpan _timeout;
        private readonly object _operationSync = new object();
        private readonly object _socketSync = new object();
        private readonly List<Socket> _sockets = new List<Socket>();
        private int _closed;
    }
}

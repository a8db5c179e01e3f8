/*
 * Serves report requests over a named pipe. RunAcceptLoop blocks on one server instance at a time,
 * hands each connected instance to a new background thread running RunSession, and then creates
 * the next instance. RunSession reads request objects and routes them to a per-connection Crystal
 * or GenRap session, answering each one until the client leaves. Shutdown goes through the shared
 * volatile stop flag: WakeAcceptLoop sets it and then connects to the pipe itself, so the blocked
 * WaitForConnection returns and the loop exits. On exit the loop sets acceptLoopEnded, which
 * WaitForStop waits on.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using CrystalReporting;
using GenRapPrintProxy;
using log4net;
using Optima.PrintProxy.Contracts;

namespace PipeHost
{
    /// <summary>
    /// Named-pipe server. Every accepted client connection is served in its own
    /// background session thread; all report work happens in this process.
    /// </summary>
    internal sealed class PipeServer
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(PipeServer));

        private readonly string pipeName;
        /// <summary>
        /// Written by WakeAcceptLoop, which Program reaches from the watchdog thread, and read by
        /// the accept loop; volatile so the loop sees the change without a cached copy.
        /// </summary>
        private volatile bool stop;
        /// <summary>
        /// Set in RunAcceptLoop's finally and never reset, so once the loop has ended every later
        /// WaitForStop returns true at once.
        /// </summary>
        private readonly ManualResetEventSlim acceptLoopEnded = new ManualResetEventSlim(false);

        public PipeServer(string pipeName)
        {
            // Both the server instances and the self-connect in WakeAcceptLoop use this name, so
            // an empty one is refused up front.
            if (string.IsNullOrEmpty(pipeName)) throw new ArgumentException("pipeName required", nameof(pipeName));
            this.pipeName = pipeName;
        }

        /// <summary>Flip the accept-loop stop flag and open a throwaway client connection
        /// against the pipe so that any in-flight WaitForConnection is unblocked.</summary>
        public void WakeAcceptLoop()
        {
            // The flag must be set before connecting: the accept loop checks it right after
            // WaitForConnection returns, and a connection made while it is still false would be
            // served as a real client with its own session thread.
            stop = true;
            try
            {
                // Self-connect to unblock pending WaitForConnection, otherwise the accept
                // thread blocks forever and the host process never exits.
                using (NamedPipeClientStream unblocker = new NamedPipeClientStream(
                    ".", pipeName, PipeDirection.InOut))
                {
                    // Waits at most 200 ms for a listening instance; if none appears, Connect
                    // throws TimeoutException, which is swallowed below.
                    unblocker.Connect(200);
                }
            }
            catch { /* best effort — if pipe isn't there, no thread to wake */ }
        }

        /// <summary>Wait for the accept loop to exit (returns when the loop breaks out of its
        /// "while (!stop)" — which only happens after WakeAcceptLoop() AND an actual connection).</summary>
        public bool WaitForStop(TimeSpan timeout)
        {
            // Returns false if the timeout expires first; the event is set in a finally, so an
            // exit by exception also releases waiters.
            return acceptLoopEnded.Wait(timeout);
        }

        private static PipeSecurity BuildPipeAcl()
        {
            // The ACL holds a single allow entry for the process's own user; with no other
            // entries, other accounts get no access.
            PipeSecurity acl = new PipeSecurity();
            // Restrict to the current user.
            SecurityIdentifier currentUser = WindowsIdentity.GetCurrent().User;
            // CreateNewInstance is granted because the accept loop creates a fresh instance under
            // the same name for every client; the data and attribute rights cover the request and
            // response traffic.
            acl.AddAccessRule(new PipeAccessRule(currentUser,
                PipeAccessRights.ReadData | PipeAccessRights.WriteData |
                PipeAccessRights.ReadAttributes | PipeAccessRights.WriteAttributes |
                PipeAccessRights.ReadExtendedAttributes | PipeAccessRights.WriteExtendedAttributes |
                PipeAccessRights.CreateNewInstance | PipeAccessRights.ReadPermissions |
                PipeAccessRights.Synchronize,
                AccessControlType.Allow));
            return acl;
        }

        /// <summary>Accept loop. Each accepted client connection is handled in its OWN
        /// background thread so the next accept can happen in parallel.
        ///
        /// Per-session state (Crystal context, GenRap handle) lives inside the
        /// session thread and is disposed when the client disconnects.</summary>
        public void RunAcceptLoop()
        {
            log.InfoFormat("accept loop start on pipe {0}", pipeName);
            // Built once and reused for every pipe instance the loop creates. Off Windows (Mono) a pipe
            // is a Unix socket that takes no ACL; the socket file's mode limits who may connect.
            PipeSecurity acl = Environment.OSVersion.Platform == PlatformID.Win32NT ? BuildPipeAcl() : null;
            try
            {
                // Used for session tags: the first accepted client is "s1" and the third is "s3".
                // Only this thread increments it.
                int seq = 0;
                while (!stop)
                {
                    // Declared inside the loop body so each iteration's lambda captures its own
                    // instance; a variable shared across iterations would let a session thread see
                    // a later pipe.
                    NamedPipeServerStream pipe = null;
                    try
                    {
                        // MaxAllowedServerInstances lets any number of instances exist at once, so
                        // instances still held by open sessions do not block creating the next one
                        // to listen on.
                        pipe = new NamedPipeServerStream(
                            pipeName:                     pipeName,
                            direction:                    PipeDirection.InOut,
                            maxNumberOfServerInstances:   NamedPipeServerStream.MaxAllowedServerInstances,
                            transmissionMode:             PipeTransmissionMode.Byte,
                            options:                      PipeOptions.Asynchronous,
                            inBufferSize:                 0,
                            outBufferSize:                0,
                            pipeSecurity:                 acl);
                    }
                    catch (IOException io)
                    {
                        // Creation failures are retried after a 500 ms pause instead of in a tight
                        // spin; the while condition re-checks stop before the next attempt.
                        log.Error("server: failed to create pipe instance", io);
                        Thread.Sleep(500);
                        continue;
                    }

                    try
                    {
                        // Blocks this thread until some client connects; nothing else here can
                        // interrupt it, which is why WakeAcceptLoop connects to the pipe itself.
                        pipe.WaitForConnection();
                    }
                    catch (Exception ex)
                    {
                        log.Error("server: WaitForConnection threw", ex);
                        // A failed instance is never reused; the next iteration creates a new one.
                        try { pipe.Dispose(); } catch { }
                        continue;
                    }

                    // Self-connect from WakeAcceptLoop() lands here — exit the loop cleanly
                    // without spawning a session thread for the throwaway peer.
                    if (stop)
                    {
                        // Any client that connects after stop is set is dropped the same way, not
                        // only the self-connect.
                        try { pipe.Dispose(); } catch { }
                        break;
                    }

                    // From here the session thread owns pipe and disposes it in RunSession's
                    // finally; this loop does not touch it again.
                    int mySeq = Interlocked.Increment(ref seq);
                    string sessionTag = "s" + mySeq.ToString();
                    // Background threads do not keep the process alive, so sessions still open
                    // when Main returns end with the process.
                    Thread session = new Thread(() => RunSession(pipe, sessionTag))
                    {
                        IsBackground = true,
                        Name         = "PrintProxySession-" + sessionTag
                    };
                    session.Start();
                }
            }
            finally
            {
                log.Info("accept loop stopped");
                acceptLoopEnded.Set();
            }
        }

        /// <summary>
        /// Each request other than CloseRequest gets one response sent back on the same pipe. The
        /// session ends on CloseRequest, on end of stream, on an IO error, or on any exception
        /// thrown while handling a request.
        /// </summary>
        private static void RunSession(NamedPipeServerStream pipe, string tag)
        {
            log.InfoFormat("[{0}] connection accepted", tag);
            // At most one of these is ever created per connection, because each init is refused
            // while either one is set; a connection is therefore either a Crystal or a GenRap
            // session for its whole life.
            CrystalReportSession crystal = null;
            GenRapSession        genrap  = null;
            try
            {
                // All reads and writes go through this wrapper, which returns and accepts whole
                // request and response objects.
                NamedPipesStream wrapped = new NamedPipesStream(pipe);

                // IsConnected turns false once the client has gone; a read on a broken pipe also
                // ends the loop through the catches below.
                while (pipe.IsConnected)
                {
                    object msg;
                    try
                    {
                        // Blocks until the next request arrives. End-of-stream and IO errors mean
                        // the peer is gone and end the session quietly; any other exception
                        // reaches the outer catch and is logged as a handler failure.
                        msg = wrapped.ReadData();
                    }
                    catch (EndOfStreamException)
                    {
                        log.InfoFormat("[{0}] client closed pipe", tag);
                        break;
                    }
                    catch (IOException)
                    {
                        log.InfoFormat("[{0}] pipe IO ended", tag);
                        break;
                    }

                    // CloseRequest gets no reply; the loop ends and the finally disposes the
                    // session's resources.
                    if (msg is CloseRequest)
                    {
                        log.InfoFormat("[{0}] CloseRequest received", tag);
                        break;
                    }

                    switch (msg)
                    {
                        case CrystalInitRequest init:
                            // A second init of either kind gets a failure response, and the
                            // existing session is left untouched.
                            if (crystal != null || genrap != null)
                            {
                                wrapped.SendData(new CrystalInitResponse
                                {
                                    Success = false,
                                    Error   = "Session already initialised."
                                });
                                break;
                            }
                            // crystal is assigned before InitializeReport runs, so even an init
                            // that reports failure counts as initialised. Any later init on this
                            // connection is refused, and the client has to reconnect to retry.
                            crystal = new CrystalReportSession(tag);
                            wrapped.SendData(crystal.InitializeReport(init));
                            break;

                        case CrystalIntrospectRequest intro:
                            // Introspect, SetSql and Execute all need an earlier
                            // CrystalInitRequest on this connection; without one, each answers
                            // with its own response type carrying Success false.
                            if (crystal == null)
                            {
                                wrapped.SendData(new CrystalIntrospectResponse
                                {
                                    Success = false,
                                    Error   = "Crystal session not initialised."
                                });
                                break;
                            }
                            wrapped.SendData(crystal.Introspect(intro));
                            break;

                        case CrystalSetSqlRequest setSql:
                            if (crystal == null)
                            {
                                wrapped.SendData(new CrystalSetSqlResponse
                                {
                                    Success = false,
                                    Error   = "Crystal session not initialised."
                                });
                                break;
                            }
                            wrapped.SendData(crystal.SetSql(setSql));
                            break;

                        case CrystalExecuteRequest execOnly:
                            if (crystal == null)
                            {
                                wrapped.SendData(new CrystalExecuteResponse
                                {
                                    Success = false,
                                    Error   = "Crystal session not initialised."
                                });
                                break;
                            }
                            wrapped.SendData(crystal.Execute(execOnly));
                            break;

                        case GenRapInitRequest genInit:
                            if (crystal != null || genrap != null)
                            {
                                wrapped.SendData(new GenRapInitResponse
                                {
                                    Success = false,
                                    Error   = "Session already initialised."
                                });
                                break;
                            }
                            // As with Crystal, genrap is set before Init runs, so this connection
                            // cannot be initialised again even if Init fails.
                            genrap = new GenRapSession(tag);
                            wrapped.SendData(genrap.Init(genInit));
                            break;

                        case GenRapExecuteRequest genExec:
                            if (genrap == null)
                            {
                                wrapped.SendData(new GenRapExecuteResponse
                                {
                                    Success = false,
                                    Error   = "GenRap session not initialised."
                                });
                                break;
                            }
                            wrapped.SendData(genrap.Execute(genExec));
                            break;

                        // Catches null and any unknown type; the session keeps running after the
                        // ErrorResponse, whose Detail is null when msg was null.
                        default:
                            log.WarnFormat("[{0}] unexpected message type: {1}",
                                tag, msg?.GetType().FullName ?? "null");
                            wrapped.SendData(new ErrorResponse
                            {
                                Message = "Unexpected message",
                                Detail  = msg?.GetType().FullName
                            });
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including one thrown by a session method or by SendData, ends
                // only this connection; other sessions and the accept loop carry on.
                log.Error("[" + tag + "] handler threw", ex);
            }
            finally
            {
                // Each dispose has its own try so one failure cannot skip the rest; the pipe is
                // disposed last, after the session objects.
                try { crystal?.Dispose(); } catch (Exception ex) { log.Error("[" + tag + "] crystal dispose threw", ex); }
                try { genrap?.Dispose();  } catch (Exception ex) { log.Error("[" + tag + "] genrap dispose threw", ex); }
                try { pipe.Dispose(); } catch { }
                log.InfoFormat("[{0}] connection closed", tag);
            }
        }
    }
}

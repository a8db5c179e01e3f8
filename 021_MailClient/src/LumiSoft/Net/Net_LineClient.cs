// Stands in for the LumiSoft.Net TCP client base of the SMTP and POP3 clients: a line-oriented connection over TCP,
// optionally TLS from the start, with a timeout, certificate check and protocol log.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using LumiSoft.Net.Log;

namespace LumiSoft.Net
{
    /// <summary>
    /// Subclasses run their protocol through ReadLine, WriteLine and the period-terminated helpers;
    /// each of these needs a prior Connect, otherwise it throws InvalidOperationException.
    /// </summary>
    public abstract class Net_LineClient : IDisposable
    {
        /// <summary>
        /// m_pTcp and m_pStream are set together in Connect and cleared together in Disconnect;
        /// EnsureConnected tests m_pStream.
        /// </summary>
        private TcpClient m_pTcp;
        private Stream m_pStream;

        public Logger Logger { get; set; }

        /// <summary>Read/write timeout in milliseconds.</summary>
        public int Timeout { get; set; } = 60000;

        public RemoteCertificateValidationCallback ValidateCertificateCallback { get; set; }

        public bool IsConnected
        {
            // TcpClient.Connected reports the state after the last socket operation, so a peer
            // that closed is noticed only once a read or write fails.
            get { return m_pTcp != null && m_pTcp.Connected; }
        }

        public IPEndPoint RemoteEndPoint { get; private set; }

        public IPEndPoint LocalEndPoint { get; private set; }

        /// <summary>Connects; with ssl the TLS handshake runs at once (its failure is an AuthenticationException).</summary>
        public virtual void Connect(string host, int port, bool ssl)
        {
            // Refuses a second Connect while the current socket still reports itself connected.
            if (IsConnected)
                throw new InvalidOperationException("Client is already connected.");
            m_pTcp = new TcpClient();
            // Timeout is copied to the socket here, so a later change takes effect only on the
            // next Connect; the default 60000 ms is one minute.
            m_pTcp.ReceiveTimeout = Timeout;
            m_pTcp.SendTimeout = Timeout;
            // Waiting on the handle bounds the connect time by Timeout, which the socket's send
            // and receive timeouts do not cover.
            IAsyncResult connecting = m_pTcp.BeginConnect(host, port, null, null);
            if (!connecting.AsyncWaitHandle.WaitOne(Timeout))
            {
                // On time-out the client is closed and cleared, so IsConnected is false and a
                // later Connect starts fresh.
                m_pTcp.Close();
                m_pTcp = null;
                throw new TimeoutException("Connecting to " + host + ":" + port + " timed out.");
            }
            try
            {
                // EndConnect rethrows the connect failure, e.g. a SocketException for a refused
                // port; the socket is closed and the error passed on unchanged.
                m_pTcp.EndConnect(connecting);
            }
            catch
            {
                m_pTcp.Close();
                m_pTcp = null;
                throw;
            }
            // The end points are recorded before TLS, so log entries made from here on can name
            // them.
            RemoteEndPoint = (IPEndPoint)m_pTcp.Client.RemoteEndPoint;
            LocalEndPoint = (IPEndPoint)m_pTcp.Client.LocalEndPoint;
            m_pStream = m_pTcp.GetStream();
            LogText("Connected to " + RemoteEndPoint + ".");
            if (ssl)
            {
                // With no callback, only a certificate with no policy errors is accepted; false
                // means disposing the TLS stream also closes the network stream.
                SslStream tls = new SslStream(m_pStream, false, ValidateCertificateCallback ?? ((s, c, ch, e) => e == SslPolicyErrors.None));
                // Validates the certificate against host; from here on every read and write goes
                // through the TLS stream.
                tls.AuthenticateAsClient(host);
                m_pStream = tls;
            }
            // Runs last, so an override can already read from and write to the connected stream.
            OnConnected();
        }

        protected virtual void OnConnected()
        {
        }

        public virtual void Disconnect()
        {
            // Calling Disconnect before Connect, or a second time, does nothing.
            if (m_pTcp == null)
                return;
            try
            {
                // The stream is disposed first; an IOException from a dead connection is swallowed
                // so the socket still gets closed.
                m_pStream.Dispose();
            }
            catch (IOException)
            {
            }
            m_pTcp.Close();
            m_pTcp = null;
            m_pStream = null;
        }

        public void Dispose()
        {
            Disconnect();
        }

        public void LogAddText(string text)
        {
            LogText(text);
        }

        public void LogAddException(string text, Exception x)
        {
            // The entry carries both end points, which are null before the first Connect.
            if (Logger != null)
                Logger.AddException("", null, text, LocalEndPoint, RemoteEndPoint, x);
        }

        protected void LogText(string text)
        {
            if (Logger != null)
                Logger.AddText(text, RemoteEndPoint);
        }

        /// <summary>Reads one line (without CRLF); the connection closing is an IOException.</summary>
        protected string ReadLine()
        {
            byte[] line = ReadLineBytes();
            // Decoded as UTF-8, which leaves plain ASCII protocol replies unchanged.
            string text = Encoding.UTF8.GetString(line);
            if (Logger != null)
                Logger.AddRead(line.Length, text, RemoteEndPoint);
            return text;
        }

        /// <summary>
        /// Reads one byte at a time up to LF, so nothing past the line is taken from the stream.
        /// </summary>
        protected byte[] ReadLineBytes()
        {
            EnsureConnected();
            MemoryStream line = new MemoryStream();
            while (true)
            {
                int b = m_pStream.ReadByte();
                // A close in the middle of a line discards the partial line.
                if (b < 0)
                    throw new IOException("The server closed the connection.");
                if (b == '\n')
                    break;
                line.WriteByte((byte)b);
            }
            byte[] result = line.ToArray();
            // Removes one trailing CR: "+OK\r\n" gives "+OK", a line ended by LF alone is kept
            // whole, and a CR anywhere else stays.
            if (result.Length > 0 && result[result.Length - 1] == '\r')
                Array.Resize(ref result, result.Length - 1);
            return result;
        }

        protected void WriteLine(string line)
        {
            WriteLine(line, line);
        }

        /// <summary>Writes a line; logText stands in the log for lines carrying secrets.</summary>
        protected void WriteLine(string line, string logText)
        {
            EnsureConnected();
            byte[] data = Encoding.UTF8.GetBytes(line + "\r\n");
            m_pStream.Write(data, 0, data.Length);
            // Flushes each line at once, so a command reaches the server before the reply is read.
            m_pStream.Flush();
            if (Logger != null)
                Logger.AddWrite(data.Length, logText, RemoteEndPoint);
        }

        /// <summary>Writes the message lines, dot-stuffed, and the terminating "." line.</summary>
        protected void WritePeriodTerminated(Stream message)
        {
            EnsureConnected();
            // Buffers the byte-by-byte writes; it is flushed at the end but not disposed, so
            // m_pStream stays open.
            BufferedStream output = new BufferedStream(m_pStream, 32000);
            bool lineStart = true;
            long count = 0;
            int previous = -1;
            int b;
            while ((b = message.ReadByte()) >= 0)
            {
                // A bare LF becomes CRLF, and a dot at a line start is doubled: "a\n.b" is sent as
                // "a\r\n..b\r\n.\r\n".
                if (b == '\n' && previous != '\r')
                    output.WriteByte((byte)'\r');
                if (lineStart && b == '.')
                    output.WriteByte((byte)'.');
                output.WriteByte((byte)b);
                // Only LF starts a new line; a lone CR does not.
                lineStart = b == '\n';
                previous = b;
                // Counts input bytes only, so the CRs and dots added for sending are left out of
                // the logged size.
                count++;
            }
            // Ends an unterminated last line, so the closing "." stands on a line of its own.
            if (!lineStart)
                output.Write(new byte[] { (byte)'\r', (byte)'\n' }, 0, 2);
            output.Write(new byte[] { (byte)'.', (byte)'\r', (byte)'\n' }, 0, 3);
            output.Flush();
            if (Logger != null)
                Logger.AddWrite(count, "<" + count + " bytes of message data>", RemoteEndPoint);
        }

        /// <summary>Reads a dot-stuffed block up to its "." line, undoing the stuffing.</summary>
        protected byte[] ReadPeriodTerminated()
        {
            MemoryStream data = new MemoryStream();
            while (true)
            {
                // Each line is stored followed by CRLF, whatever ending it had on the wire.
                byte[] line = ReadLineBytes();
                // Only a line that is exactly "." ends the block; a stuffed ".." comes out as "."
                // in the data.
                if (line.Length == 1 && line[0] == '.')
                    break;
                // Length > 1 keeps this apart from the lone "." handled above; exactly one leading
                // dot is removed.
                int offset = line.Length > 1 && line[0] == '.' ? 1 : 0;
                data.Write(line, offset, line.Length - offset);
                data.Write(new byte[] { (byte)'\r', (byte)'\n' }, 0, 2);
            }
            if (Logger != null)
                Logger.AddRead(data.Length, "<" + data.Length + " bytes of data>", RemoteEndPoint);
            return data.ToArray();
        }

        private void EnsureConnected()
        {
            if (m_pStream == null)
                throw new InvalidOperationException("Client is not connected.");
        }
    }
}

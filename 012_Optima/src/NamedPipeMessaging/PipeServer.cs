using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace NamedPipeMessaging
{
    /// <summary>
    /// Klasa abstrachujaca uzycie Named Pipe
    /// </summary>
    internal class PipeServer
    {
        /// <summary>
        /// Zdarzenie zapisania wiadomosci do potoku
        /// </summary>
        public event EventHandler MessageWritten;

        private string pipeName;
        private string message;
        private Thread listeningThread;
        private bool listening;
        private List<PipeConnection> clientsList;

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern SafeFileHandle CreateNamedPipe(string pipeName, uint openMode, uint pipeMode, uint maxInstances, uint outBufferSize, uint inBufferSize, uint defaultTimeout, IntPtr securityAttributes);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int ConnectNamedPipe(SafeFileHandle pipeHandle, IntPtr overlapped);

        /// <summary>
        /// True, dopoki watek czeka na polaczenie
        /// </summary>
        public bool IsPending
        {
            // Set after the thread starts and cleared only after a client has been served; stays
            // true if pipe creation or connection fails.
            get { return listening; }
        }

        /// <summary>
        /// Wiadomosc zapisywana do potoku
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public PipeServer(string pipeName)
        {
            this.pipeName = pipeName;
            clientsList = new List<PipeConnection>();
        }

        /// <summary>
        /// Odpala watek ktory czeka na polaczenia
        /// </summary>
        public void Start()
        {
            listeningThread = new Thread(new ThreadStart(DoListen));
            listeningThread.Start();
            // Set after the thread starts, so a very early read may still see false.
            listening = true;
        }

        /// <summary>
        /// Oczekiwanie na polaczenie
        /// </summary>
        private void DoListen()
        {
            SafeFileHandle clientHandle;

            clientHandle = CreateNamedPipe(
                pipeName,                   // pipe name 
                (uint)0x40000003,
                (uint)0,                    // byte type pipe 
                255,                        // max. instances  
                4096,                       // output buffer size 
                4096,                       // input buffer size 
                0,                          // client time-out 
                IntPtr.Zero);               // no security

            if (clientHandle.IsInvalid)
            {
                // On failure the thread ends silently and the helper process cannot receive this
                // message.
                return;
            }

            // Blocks this thread until a client connects; returns zero on failure. A client that
            // connected first also yields zero, with ERROR_PIPE_CONNECTED, and is served.
            if (ConnectNamedPipe(clientHandle, IntPtr.Zero) == 0 && Marshal.GetLastWin32Error() != 535) // ERROR_PIPE_CONNECTED
            {
                return;
            }

            PipeConnection client = new PipeConnection();
            client.PipeHandle = clientHandle;

            lock (clientsList)
            {
                clientsList.Add(client);
            }

            client.PipeStream = new FileStream(client.PipeHandle, FileAccess.ReadWrite, 4096, true);

            // The message is written once and the pipe closed, so each server serves a single
            // client.
            WriteMessage(message);
            listening = false;
        }

        /// <summary>
        /// Zapisuje wiadomosc do potoku
        /// </summary>
        public void WriteMessage(string text)
        {
            lock (clientsList)
            {
                // Written as UTF-16 little-endian without a byte order mark; the reader must
                // decode the same way.
                var bytes = new UnicodeEncoding().GetBytes(text);

                foreach (PipeConnection client in clientsList)
                {
                    try
                    {
                        client.PipeStream.Write(bytes, 0, bytes.Length);
                        client.PipeStream.Flush();
                    }
                    catch (IOException)
                    {
                    }
                    finally
                    {
                        // Closing after writing signals end of message to the reader.
                        try
                        {
                            client.PipeStream.Close();
                        }
                        catch (IOException)
                        {
                        }
                        client.PipeHandle.Close();
                    }
                }

                clientsList.Clear();
            }

            // Raised with a null sender and null arguments.
            if (MessageWritten != null)
                MessageWritten(null, null);
        }

        /// <summary>
        /// Client serwera
        /// </summary>
        public class PipeConnection
        {
            public SafeFileHandle PipeHandle;
            public FileStream PipeStream;
        }

    }
}

/*
 * Runs mail servers on loopback for the mail client tests. Dovecot writes its own config and
 * password file into a fresh temp folder, starts the dovecot daemon on two free ports and waits
 * until both accept connections; Deliver pipes raw message bytes into doveadm save. SmtpServer
 * answers SMTP on its own free port from a background thread. It records each message in Received
 * and passes the bytes for recipients at localhost to the Dovecot it was built with, so a message
 * sent over SMTP can then be read back over IMAP or POP3. Build Dovecot first, then hand it to
 * SmtpServer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MailClient.Tests
{
    /// <summary>
    /// Debian's dovecot (dovecot-imapd, dovecot-pop3d) on 127.0.0.1, started from a config written here: users with
    /// password "secret", mail in Maildirs under a temp folder. Delivers messages with doveadm save.
    /// </summary>
    public sealed class Dovecot : IDisposable
    {
        /// <summary>
        /// Written into the passwd file for both users under the PLAIN scheme, so the tests log in
        /// with exactly this text.
        /// </summary>
        public const string Password = "secret";
        /// <summary>
        /// A separate folder per instance holding the config, passwd, state, run files, log and
        /// every user's home; Dispose deletes it whole.
        /// </summary>
        private readonly string m_Dir;
        /// <summary>
        /// Every dovecot and doveadm call passes this path with -c, so they act on this instance
        /// rather than on a system-wide setup.
        /// </summary>
        private readonly string m_Config;

        public int ImapPort { get; }
        public int Pop3Port { get; }

        public Dovecot()
        {
            // The "N" format gives 32 hex digits without dashes, so instances created in parallel
            // never share a folder.
            m_Dir = Path.Combine(Path.GetTempPath(), "mailclient-dovecot-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(m_Dir, "home"));
            Directory.CreateDirectory(Path.Combine(m_Dir, "state"));
            // Both ports are chosen before the config is written because its listener sections
            // name them.
            ImapPort = FreePort();
            Pop3Port = FreePort();
            // Two users, pop and imap, one "user:{PLAIN}password" line each, as the passwd-file
            // passdb with scheme=PLAIN reads them.
            File.WriteAllText(Path.Combine(m_Dir, "passwd"), "pop:{PLAIN}" + Password + "\nimap:{PLAIN}" + Password + "\n");
            // When the tests run as root, the static userdb gets uid=nobody gid=nogroup; otherwise
            // no uid is given and first_valid_uid = 1 admits the current user's uid.
            bool root = Environment.UserName == "root";
            m_Config = Path.Combine(m_Dir, "dovecot.conf");
            // Plaintext auth is allowed with SSL off so clients can log in unencrypted, the imaps
            // and pop3s listeners get port 0, and each user's home is home/<user> with a Maildir
            // inside it.
            File.WriteAllText(m_Config, string.Join("\n",
                "base_dir = " + m_Dir + "/run",
                "state_dir = " + m_Dir + "/state",
                "log_path = " + m_Dir + "/dovecot.log",
                "protocols = imap pop3",
                "listen = 127.0.0.1",
                "ssl = no",
                "disable_plaintext_auth = no",
                "auth_mechanisms = plain login",
                "mail_location = maildir:~/Maildir",
                "pop3_uidl_format = %08Xu%08Xv",
                "first_valid_uid = 1",
                "passdb {", "  driver = passwd-file", "  args = scheme=PLAIN username_format=%u " + m_Dir + "/passwd", "}",
                "userdb {", "  driver = static", "  args = " + (root ? "uid=nobody gid=nogroup " : "") + "home=" + m_Dir + "/home/%u", "}",
                "service imap-login {", "  inet_listener imap {", "    address = 127.0.0.1", "    port = " + ImapPort, "  }",
                "  inet_listener imaps {", "    port = 0", "  }", "}",
                "service pop3-login {", "  inet_listener pop3 {", "    address = 127.0.0.1", "    port = " + Pop3Port, "  }",
                "  inet_listener pop3s {", "    port = 0", "  }", "}", ""));
            // Made writable by everyone so that mail processes running as nobody in the root case
            // can create each user's home under it.
            Run("chmod", "777 " + m_Dir + "/home");
            // dovecot goes into the background holding the output it was given: start it with none redirected.
            using (Process start = Process.Start(new ProcessStartInfo("dovecot", "-c " + m_Config) { UseShellExecute = false }))
                start.WaitForExit();
            // under a loaded machine (the whole solution's tests at once) dovecot may take a while to listen
            for (int i = 0; i < 300 && !(Listening(ImapPort) && Listening(Pop3Port)); i++)
                Thread.Sleep(100);
        }

        /// <summary>Puts a message into the user's INBOX.</summary>
        public void Deliver(string user, byte[] message)
        {
            // The bytes go to doveadm's standard input, and user is the local part of the address.
            // A non-zero exit throws InvalidOperationException carrying doveadm's stderr.
            Run("doveadm", "-c " + m_Config + " save -u " + user, message);
        }

        /// <summary>
        /// Stops the daemon with the same config, then deletes the folder. Any exception is
        /// swallowed, so Dispose never throws; if the stop fails, the delete in the same try is
        /// skipped.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Run("dovecot", "-c " + m_Config + " stop");
                Directory.Delete(m_Dir, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// True as soon as a TCP connect succeeds; the connection is closed right away by the
        /// using.
        /// </summary>
        private static bool Listening(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Binding port 0 makes the OS pick an unused loopback port, which is read and then
        /// released for the caller to bind.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Standard input is always redirected and closed, so the tool sees end of input even when
        /// none is given. Stderr is read to the end before WaitForExit, so a full stderr pipe
        /// cannot stall the child while this thread waits. Stdout is not redirected.
        /// </summary>
        private static void Run(string file, string arguments, byte[] input = null)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                if (input != null)
                    process.StandardInput.BaseStream.Write(input, 0, input.Length);
                process.StandardInput.Close();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(file + " " + arguments + " failed: " + error);
            }
        }
    }

    /// <summary>
    /// A small SMTP server on 127.0.0.1 (one session at a time): takes AUTH PLAIN/LOGIN, refuses recipients of the
    /// domain "refused.example" with 550, keeps each message and hands it on to the dovecot mailboxes of its
    /// recipients @localhost.
    /// </summary>
    public sealed class SmtpServer : IDisposable
    {
        private readonly TcpListener m_Listener;
        private readonly Dovecot m_Dovecot;
        private readonly Thread m_Thread;

        /// <summary>
        /// One entry per DATA: the accepted recipients and the body with CRLF line ends and
        /// dot-stuffing removed. Entries are added under a lock on the list because the server
        /// thread writes it while tests run.
        /// </summary>
        public List<KeyValuePair<string[], byte[]>> Received { get; } = new List<KeyValuePair<string[], byte[]>>();

        public int Port { get; }

        public SmtpServer(Dovecot dovecot)
        {
            m_Dovecot = dovecot;
            // Port 0 lets the OS choose; Port is read only after Start, once the port is bound.
            m_Listener = new TcpListener(IPAddress.Loopback, 0);
            m_Listener.Start();
            Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            // A background thread, so a thread blocked in AcceptTcpClient does not keep the test
            // process alive.
            m_Thread = new Thread(Serve) { IsBackground = true };
            m_Thread.Start();
        }

        /// <summary>
        /// Clients are served one after another. AcceptTcpClient throws SocketException once
        /// Dispose stops the listener, which ends the loop. An IOException from a dropped
        /// connection ends only that session.
        /// </summary>
        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_Listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                using (client)
                {
                    try
                    {
                        Session(client.GetStream());
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        private void Session(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            // CRLF line ends as SMTP requires, and AutoFlush so each reply reaches the client
            // before the next read blocks.
            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            List<string> recipients = new List<string>();
            writer.WriteLine("220 localhost test SMTP");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // The verb is the text before the first space, upper-cased, so "ehlo host" and
                // "EHLO host" both match.
                string verb = line.Split(' ')[0].ToUpperInvariant();
                // Any AUTH command is answered 235 at once, with no challenge and no check of
                // credentials; unknown verbs such as HELO, RSET or NOOP just get 250 OK.
                if (verb == "EHLO")
                    writer.Write("250-localhost\r\n250-AUTH PLAIN LOGIN\r\n250 SIZE 10000000\r\n");
                else if (verb == "AUTH")
                    writer.WriteLine("235 2.7.0 Authentication successful");
                else if (verb == "MAIL")
                {
                    // MAIL starts a new transaction, so recipients from an earlier message never
                    // carry over into the next DATA.
                    recipients.Clear();
                    writer.WriteLine("250 OK");
                }
                else if (verb == "RCPT")
                {
                    // Takes the text after '<' and drops trailing '>': "RCPT TO:<a@localhost>"
                    // gives "a@localhost". Without a '<', IndexOf returns -1, so Substring(0)
                    // keeps the whole line.
                    string address = line.Substring(line.IndexOf('<') + 1).TrimEnd('>');
                    // A refused address is not added, so the following DATA carries only the
                    // accepted recipients.
                    if (address.EndsWith("@refused.example", StringComparison.OrdinalIgnoreCase))
                        writer.WriteLine("550 5.1.1 <" + address + ">: Recipient address rejected");
                    else
                    {
                        recipients.Add(address);
                        writer.WriteLine("250 OK");
                    }
                }
                else if (verb == "DATA")
                {
                    // ReadLine strips the CR LF, so each body line gets CRLF added back before it
                    // is stored.
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    MemoryStream data = new MemoryStream();
                    string dataLine;
                    while ((dataLine = reader.ReadLine()) != ".")
                    {
                        // Undoes dot-stuffing: a line sent as "..x" is stored as ".x", while the
                        // lone "." that ends the data is never stored.
                        byte[] bytes = Encoding.ASCII.GetBytes((dataLine.StartsWith("..") ? dataLine.Substring(1) : dataLine) + "\r\n");
                        data.Write(bytes, 0, bytes.Length);
                    }
                    // Recorded for all accepted recipients, including ones not at localhost that
                    // are never delivered.
                    lock (Received)
                        Received.Add(new KeyValuePair<string[], byte[]>(recipients.ToArray(), data.ToArray()));
                    // Only @localhost recipients reach dovecot, with the local part as the user:
                    // "pop@localhost" goes to user pop.
                    foreach (string recipient in recipients)
                    {
                        if (recipient.EndsWith("@localhost", StringComparison.OrdinalIgnoreCase))
                            m_Dovecot.Deliver(recipient.Split('@')[0], data.ToArray());
                    }
                    // Sent only after every Deliver has returned, so once the client sees this
                    // reply the message is already in the mailboxes.
                    writer.WriteLine("250 OK queued");
                }
                else if (verb == "QUIT")
                {
                    // Returning lets Serve's using close the connection.
                    writer.WriteLine("221 Bye");
                    return;
                }
                else
                    writer.WriteLine("250 OK");
            }
        }

        /// <summary>
        /// Stopping the listener makes the pending accept throw and ends Serve; a session already
        /// running is not interrupted.
        /// </summary>
        public void Dispose()
        {
            m_Listener.Stop();
        }
    }
}

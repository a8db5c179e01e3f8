/*
 * Sends a System.Net.Mail message either over SMTP or through MAPI. The SMTP path uses a lazily
 * created SmtpClient, configured by the host and port constructor, and sends synchronously without
 * raising MailSend. The MAPI path creates a new MapiMailSender per call and forwards its MailSent
 * notification to the MailSend event of this class.
 */
using System;
using System.Net.Mail;
using MapiInterop;

namespace Optima.Common.Logic.Mail
{
    /// <summary>
    /// Klasa umożliwiająca wysyłanie wiadomości e-mail.
    /// </summary>
    public class MailManager
    {
        private SmtpClient smtpClient;

        public event EventHandler<MailSendEventArgs> MailSend;

        public MailManager()
        {
        }

        public MailManager(string host, int port)
        {
            SmtpClient.Host = host;
            SmtpClient.Port = port;
        }

        public SmtpClient SmtpClient
        {
            get
            {
                if (smtpClient == null)
                {
                    smtpClient = new SmtpClient();
                }
                return smtpClient;
            }
        }



        /// <summary>
        /// Uses the MAPI path with isShowMailMode set to true.
        /// </summary>
        public void Show(object ViewManager, MailMessage mail)
        {
            SendMail(ViewManager, mail, true);
        }

        public void Send(object ViewManager, MailMessage mail, SendMethod sendMethod)
        {
            if (sendMethod == SendMethod.Smtp)
            {
                SendSmtp(mail);
            }
            else
            {
                SendMail(ViewManager, mail, false);
            }
        }

        /// <summary>
        /// Without a SendMethod the message always goes through MAPI.
        /// </summary>
        public void Send(object ViewManager, MailMessage mail)
        {
            SendMail(ViewManager, mail, false);
        }

        /// <summary>
        /// Wysyłka maila poprzez MAPI
        /// </summary>
        private void SendMail(object ViewManager, MailMessage mail, bool isShowMailMode)
        {
            var client = new MapiMailSender(IntPtr.Zero, null, null);
            client.MailSent += OnSendMailCompleted;
            client.Send(ViewManager, mail, isShowMailMode);
        }

        /// <summary>
        /// The handler detaches itself from the sender before raising MailSend, so each
        /// MapiMailSender notifies this manager at most once.
        /// </summary>
        private void OnSendMailCompleted(object sender, MailSendEventArgs e)
        {
            ((MapiMailSender)sender).MailSent -= OnSendMailCompleted;
            ProcessOnMailSendEvent(e);
        }

        private void ProcessOnMailSendEvent(MailSendEventArgs e)
        {
            // Nothing happens when no handler is subscribed.
            if (MailSend != null)
            {
                MailSend(this, e);
            }
        }

        private void SendSmtp(MailMessage mail)
        {
            SmtpClient.Send(mail);
        }
    }
}

using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Mail;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Common;

namespace MailLinks
{
    /// <summary>
    /// Sends a link target to mail handling if it looks like an email address, and otherwise opens
    /// it as a plain URL.
    /// </summary>
    internal class MailLinkHandler
    {
        private readonly UrlRunner _urlRunner;
        private readonly Regex _email;
        private readonly EmailService _emailService;

        public void HandleLink(string target, OpForm context)
        {
            if (string.IsNullOrEmpty(target))
            {
                return;
            }

            string mailto = "mailto:";

            bool isMailto = target.ToLowerInvariant().StartsWith(mailto);
            if (isMailto || _email.IsMatch(target))
            {
                target = isMailto ? target.Substring(mailto.Length) : target;
                // If the current login cannot send mail, the address goes to the URL runner with
                // the mailto scheme instead.
                if (MailService.CanSendMail(OptimaContext.Instance.LoginData))
                {
                    SendMail(target, context);
                }
                else
                {
                    RunWithResolvedMail(target);
                }
            }
            else
            {
                _urlRunner.Run(target, "");
            }
        }

        public void OpenLink(string target)
        {
            // With a null form, SendMail always takes the mailto fallback.
            HandleLink(target, null);
        }

        private void SendMail(string email, OpForm context)
        {
            if (context == null)
            {
                RunWithResolvedMail(email);
                return;
            }

            _emailService.Run(OptimaContext.Instance, context, email, null);
        }

        private void RunWithResolvedMail(string email)
        {
            _urlRunner.Run(email, "mailto");
        }

        public MailLinkHandler()
        {
            _urlRunner = new UrlRunner(OptimaContext.Instance);
            _email = new Regex(@"[a-zA-Z0-9._%-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,4}", RegexOptions.Compiled);
            _emailService = new EmailService();
        }
    }
}

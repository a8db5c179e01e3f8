/*
 * A COM-visible handler that supplies fresh OAuth2 access tokens to mail receiver and sender
 * objects when they request one. The Handle methods store the mail account and subscribe to the
 * client's RequestNewToken event. The handlers then refresh through OAuth2Provider, using the
 * account's POP3 or SMTP address as the server, and write the new tokens back to the account. A
 * Handle method must run before any event fires, and both methods share one kontoEMail field, so
 * the last call decides which account is updated.
 */
using System.Configuration;
using System.Runtime.InteropServices;
using App.PayloadCodec;
using log4net;
using log4net.Config;
using MailClient;
using Optima.Common.Logic.Messages;

namespace Optima.Common.Logic.OAuth2
{
    [Guid("F1E3A093-7B79-482E-AA2F-E4ED9E2F7185")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(Optima.Common.Logic.OAuth2.IOAuth2TokenHandler))]
    [ComVisible(true)]
    [ProgId("CDN.OAuth2TokenHandler")]
    public class OAuth2TokenHandler : IOAuth2TokenHandler
    {

        private FenleTro.KontoEMailClass kontoEMail;
        private IMailReceiver MailReceiver;
        private IMailSender MailSender;


        /// <summary>
        /// The 'as' casts give null for objects of another type, and the subscription then throws
        /// NullReferenceException.
        /// </summary>
        public void MailReceiverHandleEvents(object kontoEmail, object MailReceiver)
        {
            kontoEMail = kontoEmail as FenleTro.KontoEMailClass;

            this.MailReceiver = MailReceiver as IMailReceiver;
            this.MailReceiver.RequestNewToken += NeedToken;
        }

        public void MailSenderHandleEvents(object kontoEmail, object MailSender)
        {
            kontoEMail = kontoEmail as FenleTro.KontoEMailClass;

            this.MailSender = MailSender as IMailSender;
            this.MailSender.RequestNewToken += NeedTokenSend;
        }

        private void NeedToken(object sender, RequestNewTokenEventArgs args)
        {
            var provider = new OAuth2Provider();

            var (accessToken, refreshToken) = provider.GetNewAccessToken(kontoEMail.POP3, Decode(kontoEMail.RefreshToken));

            // The access token goes both to the requesting client through args and to the account
            // through UstawHaslo. The stored refresh token stays the old one if the service
            // returned none.
            args.NewToken = accessToken;
            kontoEMail.UstawHaslo(accessToken);
            kontoEMail.UstawRefreshToken(refreshToken);
        }

        private void NeedTokenSend(object sender, RequestNewTokenEventArgs args)
        {
            var provider = new OAuth2Provider();

            var (accessToken, refreshToken) = provider.GetNewAccessToken(kontoEMail.SMTP, Decode(kontoEMail.RefreshToken));

            args.NewToken = accessToken;
            kontoEMail.UstawHaslo(accessToken);
            kontoEMail.UstawRefreshToken(refreshToken);
        }

        /// <summary>
        /// Decodes the stored refresh token before it is sent for refresh, using the configuration
        /// GUID of the running application as the key.
        /// </summary>
        private string Decode(string text)
        {
            var ea = OptimaContext.Instance.OptimaAccess.Application;

            string key = ((CDNBase.IConfiguration)ea.Configuration).GUID;

            // placeholder key bytes
            return PayloadPacker.DecodeFirst(text, key, new byte[25]);
        }

    }
}

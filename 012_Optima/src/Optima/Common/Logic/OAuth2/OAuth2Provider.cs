/*
 * Runs the OAuth2 flow against a token service for a mail server. GetToken starts an interactive
 * login and waits for the tokens to arrive by event, while GetNewAccessToken exchanges a refresh
 * token for a new access token. Each call first fetches an ERP service token through
 * ErpTokenProvider to authenticate to the OAuth service, whose address defaults to a built-in
 * value and is overridden by the OAuth2Service app setting. GetToken shares the data field and the
 * wait event with the TokenFetched handler, so concurrent GetToken calls on one instance would
 * overwrite each other's result.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AccessTokens;
using OAuthProvider;
using OAuthProvider.Data;
using Optima.Common.Exceptions;
using RDPFileLib;

namespace Optima.Common.Logic.OAuth2
{
    public class OAuth2Provider
    {

        private string serviceAdr;
        private TokensResponse data;
        /// <summary>
        /// Set by accessTokenFetched. GetToken blocks on it after opening the login page.
        /// </summary>
        private ManualResetEventSlim wait;

        public OAuth2Provider()
        {
            serviceAdr = "https://services.example/services/";
            wait = new ManualResetEventSlim(false);

            GetSettings();
        }

        /// <summary>
        /// Raised by OAuthAccess when the login completes. The response is stored before the event
        /// is set, so the waiting thread finds it in data.
        /// </summary>
        private void accessTokenFetched(object sender, TokensResponse e)
        {
            data = e;
            // wake up waiting thread on fetch new token from OAuth2
            wait.Set();
        }

        private void GetSettings()
        {
            string service = ConfigurationManager.AppSettings["OAuth2Service"];
            if(!string.IsNullOrEmpty(service))
            {
                serviceAdr = service;
            }
        }

        public (string accessToken, string refreshToken) GetToken(OptimaContext context, string serverAdr, string email, CancellationToken cts = default)
        {
            // Clears any result and signal left by an earlier call. Otherwise Wait would return at
            // once with stale tokens.
            data = null;
            wait.Reset();

            string serviceToken = ErpTokenProvider.GetAccessToken(context);

            var accObj = new OAuthAccess(serviceAdr, serviceToken);

            accObj.TokenFetched += accessTokenFetched;

            var task1 = Task.Run<LoginUrlResponse>(async () =>
            {
                return await accObj.GetLoginUrl(serverAdr, email, cts);
            });

            // Unauthorized gets its own message id. Any other non-success status, or a missing or
            // blank login URL, becomes OAuth2GetUrlFailed, and it carries the status and message
            // as an inner exception only when the status itself failed.
            if (task1.Result.Status == ERequestStatus.Unauthorized)
            {
                throw new OptimaMessageException(OptimaMessageId.OAuth2Unauthorized, new ApplicationException(task1.Result.Message));
            }

            if (task1.Result.Status != ERequestStatus.Success || task1.Result.LoginUrlViewModel == null || string.IsNullOrWhiteSpace(task1.Result.LoginUrlViewModel.LoginUrl))
            {
                Exception inner = null;
                if (task1.Result.Status != ERequestStatus.Success)
                {
                    inner = new ApplicationException(task1.Result.Status.ToString() + " " + task1.Result.Message);
                }
                if (inner != null)
                {
                    throw new OptimaMessageException(OptimaMessageId.OAuth2GetUrlFailed, inner);
                }

                throw new OptimaMessageException(OptimaMessageId.OAuth2GetUrlFailed);
            }

            // With CIV set, the URL is opened through RDPFile.StartProcess. Otherwise the shell's
            // default handler for the URL opens it.
            if (context.LoginData.CIV)
            {
                var remote = new RDPFileLib.RDPFile();
                remote.StartProcess(task1.Result.LoginUrlViewModel.LoginUrl, "");
            }
            else
            {
                var sInfo = new ProcessStartInfo(task1.Result.LoginUrlViewModel.LoginUrl)
                {
                    UseShellExecute = true,
                    Verb = "open"
                };

                Process.Start(sInfo);
            }

            // wait for http connector worker
            wait.Wait(cts);

            // Wait throws OperationCanceledException if cts is cancelled first. Once it returns,
            // data holds the response delivered by accessTokenFetched.
            if (data.Status == ERequestStatus.Success)
            {
                return (data.Tokens.AccessToken, data.Tokens.RefreshToken);
            }
            else
            {
                throw new ApplicationException(data.Status.ToString() + " " + data.Message);
            }
        }

        /// <summary>
        /// Needs no user interaction: the refresh token is sent directly and the reply is awaited
        /// synchronously.
        /// </summary>
        private (string accessToken, string refreshToken) GetNewAccessToken(OptimaContext context, string serverAdr, string refreshToken, CancellationToken cts = default)
        {
            string serviceToken = ErpTokenProvider.GetAccessToken(context);

            var accObj = new OAuthAccess(serviceAdr, serviceToken);

            var task2 = Task.Run<TokensResponse>(async () =>
            {
                return await accObj.RefreshToken(refreshToken, serverAdr, cts);
            });

            // responsed
            if (task2.Result.Status == ERequestStatus.Success)
            {
                // When the reply has no refresh token, the caller's one is kept. A blank token in
                // the reply therefore returns the input refreshToken unchanged.
                string newRefreshToken = refreshToken;
                if (!string.IsNullOrWhiteSpace(task2.Result.Tokens.RefreshToken))
                {
                    newRefreshToken = task2.Result.Tokens.RefreshToken;
                }
                return (task2.Result.Tokens.AccessToken, newRefreshToken);
            }
            else if (task2.Result.Status == ERequestStatus.Unauthorized)
            {
                throw new OptimaMessageException(OptimaMessageId.OAuth2Unauthorized, new ApplicationException(task2.Result.Message));
            }
            else
            {
                throw new ApplicationException(task2.Result.Status.ToString() + " " + task2.Result.Message);
            }
        }

        /// <summary>
        /// Public entry that uses the shared OptimaContext.Instance and no cancellation.
        /// </summary>
        public (string accessToken, string refreshToken) GetNewAccessToken(string serverAdr, string refreshToken)
        {
            return GetNewAccessToken(OptimaContext.Instance, serverAdr, refreshToken);
        }

    }
}

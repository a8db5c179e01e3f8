/*
 * Opens a URL on the remote client through the RDP virtual channel or locally through UriStarter,
 * depending on OptimaAccess.CIV of the supplied context. Every public method goes through
 * RunHelper or RunNoTrimHelper. These pick a default scheme when none is given, log the CIV flag
 * and the URL, and then dispatch. The two helpers differ only in calling StartNoTrim instead of
 * Start when a scheme is set.
 */
using System;
using log4net;
using SystemUri = System.Uri;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Represents helper to run url string.
    /// </summary>
    public class UrlRunner
    {
        /// <summary>
        /// Supplies the CIV flag and the main-thread invoker handed to each UriStarter; the
        /// constructor rejects null.
        /// </summary>
        private readonly IOptimaContext _optimaContext;

        /// <summary>
        /// Creates a new instance of <see cref="UrlRunner"/>.
        /// </summary>
        /// <param name="optimaContext">Current <see cref="IOptimaContext"/>.</param>
        public UrlRunner(IOptimaContext optimaContext)
        {
            if (optimaContext == null)
                throw new ArgumentNullException("optimaContext");
            _optimaContext = optimaContext;
        }

        /// <summary>
        /// Runs url based on current environment. If url scheme is <see cref="string.Empty"/> - url will be trimmed.
        /// </summary>
        /// <param name="url">Url to navigate to.</param>
        /// <param name="uriScheme">Uri scheme.</param>
        public void Run([System.ComponentModel.Localizable(false)] string url, string uriScheme = "")
        {
            RunHelper(url, uriScheme);
        }

        /// <summary>
        /// Runs url based on current environment. If url scheme is <see cref="string.Empty"/> - url will not be trimmed.
        /// </summary>
        /// <param name="url">Url to navigate to.</param>
        /// <param name="uriScheme">Uri scheme.</param>
        public void RunNoTrim([System.ComponentModel.Localizable(false)] string url, string uriScheme = "")
        {
            RunNoTrimHelper(url, uriScheme);
        }

        public void StartUrl(string url)
        {
            // No scheme is passed, so RunHelper derives one from the URL prefix.
            RunHelper(url);
        }

        public void OpenHttpUrl(string url)
        {
            RunHelper(url, SystemUri.UriSchemeHttp);
        }

        public void OpenHttpsUrl(string url)
        {
            RunHelper(url, SystemUri.UriSchemeHttps);
        }

        private void RunHelper(string url, string uriScheme = "")
        {
            // An empty url returns before anything is logged or started.
            if (url.IsNullOrEmpty())
                return;

            if (uriScheme.IsNullOrBlank())
            {
                uriScheme = SystemUri.UriSchemeHttps;
                if (url.StartsWith("www.")) uriScheme = SystemUri.UriSchemeHttp;
                if (url.StartsWith("http")) uriScheme = SystemUri.UriSchemeHttp;
                if (url.StartsWith("https")) uriScheme = SystemUri.UriSchemeHttps;
            }

            // Both lines log at Info level on every call, before dispatch.
            ILog log = LogManager.GetLogger(typeof(UrlRunner));
            log.Info("CIV: " + _optimaContext.OptimaAccess.CIV);
            log.Info("UrlRunner: " + url + " | uriScheme: " + uriScheme);

            // With CIV set, the URL and scheme go to the client web browser over the virtual
            // channel, which rewrites the scheme itself. Otherwise a new UriStarter bound to
            // MainThreadInvoker starts the URL locally.
            if (_optimaContext.OptimaAccess.CIV)
                VirtualChannelHelper.RunClientWebBrowser(url, uriScheme);
            else
            {
                if (uriScheme.IsNullOrEmpty())
                    new UriStarter(_optimaContext.MainThreadInvoker)
                        .Start(url);
                else
                    new UriStarter(_optimaContext.MainThreadInvoker)
                        .Start(url, uriScheme);
            }
        }

        private void RunNoTrimHelper(string url, string uriScheme = "")
        {
            if (url.IsNullOrEmpty())
                return;

            // Uses the same scheme defaulting as RunHelper.
            if (uriScheme.IsNullOrBlank())
            {
                uriScheme = SystemUri.UriSchemeHttps;
                if (url.StartsWith("www.")) uriScheme = SystemUri.UriSchemeHttp;
                if (url.StartsWith("http")) uriScheme = SystemUri.UriSchemeHttp;
                if (url.StartsWith("https")) uriScheme = SystemUri.UriSchemeHttps;
            }

            ILog log = LogManager.GetLogger(typeof(UrlRunner));
            log.Info("CIV: " + _optimaContext.OptimaAccess.CIV);
            log.Info("UrlRunner: " + url + " | uriScheme: " + uriScheme);

            if (_optimaContext.OptimaAccess.CIV)
                VirtualChannelHelper.RunClientWebBrowser(url, uriScheme);
            else
            {
                // Only this branch differs from RunHelper: a set scheme goes to StartNoTrim
                // instead of Start.
                if (uriScheme.IsNullOrEmpty())
                    new UriStarter(_optimaContext.MainThreadInvoker)
                        .Start(url);
                else
                    new UriStarter(_optimaContext.MainThreadInvoker)
                        .StartNoTrim(url, uriScheme);
            }
        }
    }
}

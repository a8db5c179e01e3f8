/*
 * Opens a web service chosen by SSORodzajUslugi in the browser through single sign-on, or fetches
 * the session tokens needed to reach it. Both public entry points first call SetupUrls to map the
 * service kind to a sign-in URL and a no-sign-in URL, then consult SSOService. When SSOService
 * reports no usable account, an SSOLoginView dialog is shown, and a dialog result of
 * OtworzBezLogowania opens the plain URL through UrlRunner. The iKsiegowosc24 sign-in URL is read
 * once from application settings and cached in a static field shared by all calls.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DalnerixShippingConnector;

namespace Optima.Common.View.WinForms.SSO
{
	public static class SSOHelper
	{
		/// <summary>
		/// Cache behind iKsiegowosc24Url. It stays null or empty until the first read, then holds
		/// the resolved URL for the life of the process.
		/// </summary>
		private static string ifpVarUrl;
		/// <summary>
		/// Metoda wykonuje auroryzację i obytając bilet uruchamia stronę WEB w odpowiedniej lokalizacji.
		/// </summary>
		public static bool NavigateSSO(ViewContext _viewContext, OptimaContext _context, SSORodzajUslugi _sSORodzajUslugi)
		{
			bool result = false;

			var url = "";
			var urlNoLogon = "";
			SetupUrls(_sSORodzajUslugi, ref url, ref urlNoLogon);

			//autoryzacja
			var sso = new SSOService(_context);
			if (sso.HasAccount)
			{
				var res = sso.Go(url);
				// Zakoncz (signed in) and OtworzBezLogowania both count as success. OtworzBezLogowania also
				// opens the page that needs no sign-in.
				result = res == SSODialogResult.Zakoncz || res == SSODialogResult.OtworzBezLogowania;
				if (res == SSODialogResult.OtworzBezLogowania)
					OpenWebPageWithoutLogon(_context, urlNoLogon);
			}

			// Runs when there is no account, or when Go ended with any other result. Reset is
			// called before the dialog is shown. The dialog never changes result, so this path
			// returns false whatever the user does.
			if (!result)
			{
				sso.Reset();
				var ssoform = new SSOLoginView(_viewContext);
				ssoform.RodzajUslugi = _sSORodzajUslugi;
				ssoform.Url = url;
				ssoform.ShowDialog();
				if (ssoform.ActionAfter == SSODialogResult.OtworzBezLogowania)
					OpenWebPageWithoutLogon(_context, urlNoLogon);
			}

			return result;
		}
		public static (string stgt, string ridt, string url) GetSsoSessionTokens(ViewContext _viewContext, OptimaContext _context, SSORodzajUslugi _sSORodzajUslugi)
		{
			var url = "";
			var urlNoLogon = "";
			SetupUrls(_sSORodzajUslugi, ref url, ref urlNoLogon);

			//autoryzacja
			SSOService.KillSession();
			var sso = new SSOService(_context);
			if (!sso.HasAccount)
			{
				sso.Reset();
				var ssoform = new SSOLoginView(_viewContext);
				ssoform.RodzajUslugi = _sSORodzajUslugi;
				ssoform.Url = url;
				ssoform.OpenWebrowserAfterSuccess = false;
				ssoform.ShowDialog();
				if (ssoform.ActionAfter == SSODialogResult.OtworzBezLogowania)
					OpenWebPageWithoutLogon(_context, urlNoLogon);
			}

			// HasAccount is read again on the same instance after the dialog. If it is still
			// false, the method throws SSOUserNotLogedException rather than returning empty
			// tokens.
			if (sso.HasAccount)
			{
				// The returned URL comes from PrepareServiceURL, and the two tokens are this
				// instance's SessionTgt and SessionRid.
				var res = sso.PrepareServiceURL(url, out var serviceURL);
				return (sso.SessionTgt, sso.SessionRid, serviceURL);
			}

			throw new SSOUserNotLogedException(Optima.Common.View.WinForms.Properties.Resources.SSOUzytkownikNieZalogowalSie);
		}

		/// <summary>
		/// Fills both refs for the four listed kinds; any other value leaves them as passed in,
		/// which is an empty string for both callers here. For iKsiegowosc24 the no-sign-in URL is
		/// always the resource value, even when the sign-in URL comes from settings.
		/// DalnerixShipping uses one URL for both.
		/// </summary>
		public static void SetupUrls(SSORodzajUslugi _sSORodzajUslugi, ref string urlSSO, ref string urlNoLogon)
		{
			switch (_sSORodzajUslugi)
			{
				case SSORodzajUslugi.Spolecznosc:
					urlSSO = Optima.Common.View.WinForms.Properties.Resources.url_SpolecznoscDalnerix_SSO;
					urlNoLogon = Optima.Common.View.WinForms.Properties.Resources.url_SpolecznoscDalnerix;
					break;
				case SSORodzajUslugi.SOZ:
					urlSSO = Optima.Common.View.WinForms.Properties.Resources.url_SOZ_SSO;
					urlNoLogon = Optima.Common.View.WinForms.Properties.Resources.url_SOZ;
					break;
				case SSORodzajUslugi.iKsiegowosc24:
					urlSSO = iKsiegowosc24Url;
					urlNoLogon = Optima.Common.View.WinForms.Properties.Resources.url_iKsiegowosc24SkrzynkaOdbiorcza;
					break;
				case SSORodzajUslugi.DalnerixShipping:
					urlSSO = DalnerixShippingHandler.DalnerixShippingUrl;
					urlNoLogon = DalnerixShippingHandler.DalnerixShippingUrl;
					break;
			}
		}
		/// <summary>
		/// Resolved lazily: a non-blank SerweriKsiegowosc24 app setting wins, otherwise the
		/// resource URL is used. Because the check is IsNullOrEmpty, the lookup is repeated only
		/// while the cache is empty.
		/// </summary>
		private static string iKsiegowosc24Url
		{
			get
			{
				if (string.IsNullOrEmpty(ifpVarUrl))
				{
					var customUrl = System.Configuration.ConfigurationManager.AppSettings.Get("SerweriKsiegowosc24");
					ifpVarUrl = !string.IsNullOrWhiteSpace(customUrl)
						? customUrl
						: Optima.Common.View.WinForms.Properties.Resources.url_iKsiegowosc24SkrzynkaOdbiorcza;
				}

				return ifpVarUrl;
			}

		}
		// otwarcie nie wymagajacej auroryzacji lista powiadomienn w przeglądarce
		private static void OpenWebPageWithoutLogon(OptimaContext _context, string url)
		{
			OpenWebPage(_context, url);
		}

		public static void OpenWebPage(OptimaContext _context, string url)
		{
			new Optima.Common.Helpers.UrlRunner(_context).Run(url, "");
		}
	}
    /// <summary>
    /// Thrown by GetSsoSessionTokens when no account is available after the login dialog.
    /// </summary>
    public class SSOUserNotLogedException : Exception
    {
        public SSOUserNotLogedException()
        {
        }

        public SSOUserNotLogedException(string message)
            : base(message)
        {
        }
    }
}

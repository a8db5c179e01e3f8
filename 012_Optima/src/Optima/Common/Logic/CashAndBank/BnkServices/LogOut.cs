/*
 * Logs out of a bank through the service passed in, then updates local state from the response. On
 * success with CitiConnect, it clears the cached token of the stored login that matches the
 * request. On failure, it logs the bank's error description. Any additional message goes to the
 * log4net logger. The response is returned in every case, so callers can check it themselves.
 */
using System.Xml.Serialization;
using ADODB;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;

using OP_KASBOLib;

using Optima.Core.Abstractions;
using LogHelper = Optima.Common.Logic.Log.LogHelper;
using Optima.Common.Helpers;
using System.Net.Http;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class LogOut {
        private static readonly log4net.ILog _loger = log4net.LogManager.GetLogger( typeof( LogOut ) );
		
		/// <summary>
		/// Kontekst optimy dla żądanej sesji
		/// </summary>
		private OptimaContext _context;
		/// <summary>
		/// konstruktor domyślny
		/// </summary>
		/// <param name="_context">Kontekst połączenia z bazą Optimy</param>
		public LogOut( OptimaContext _context ) {
		
			this._context = _context;
		}
		/// <summary>
		/// Wylogowanie komponentu ze strony banku
		/// </summary>
		/// <param name="bnkService">usługa banku</param>
		/// <param name="logOutRequest">zawiera dane wspólne dla wszystkich operacji na serwisie firmy</param>
		/// <param name="_useDataFromTerminalClient">wartość boolowską czy mamy używać danych z odległego klienta</param>
		/// <param name="log">log operacji</param>
		/// <returns>odpowiedź usługi banku</returns>
		public BnkService.LogOutResponse PerformLogOut( BnkService.IBnkService bnkService, BnkService.LogOutRequest logOutRequest, int _useDataFromTerminalClient, Log.ILog log ) {

			ComponentsCommonTools tools = new ComponentsCommonTools( this._context );
			

			// The integer flag becomes a bool: 0 gives false and any other value, for example 2,
			// gives true.
			BnkService.LogOutResponse response = bnkService.LogOut( logOutRequest, _useDataFromTerminalClient == 0 ? false : true );
			if( response.RequestSentOK ) {

			    
				// Only CitiConnect keeps cached logins, so only its token is cleared after a
				// successful logout.
				if( logOutRequest.BnkServiceID == BnkService.BnkServiceID.CitiConnect ) 
					RemoveCitiToken(logOutRequest.EndpointAddress, logOutRequest.LoginData.ClientID, logOutRequest.LoginData.Password, logOutRequest.LoginData.Session.Token );
                
            }  else {
			    
				string errorDescription = string.Format( CashAndBankResources.cdcBnkBladWylogowania, response.ErrorMessageDescription );
				LogHelper.LogError( _loger, log, errorDescription, null );
			}

            // The additional message goes only to the log4net logger, not to the operation log.
            if( !string.IsNullOrEmpty( response.AdditionalMessage ) ) {
                
                _loger.Info( response.AdditionalMessage );
            }
            
			return response;
		}

        private void RemoveCitiToken(string endpointAddress, string clientId, string secretKey, string token) {
            var login = FindCitiConnectLogin(endpointAddress, clientId, secretKey, token);

            if (login != null)
                login.Token = null;
        }

        /// <summary>
        /// Searches the global OptimaContext.Instance login list, not the stored context. A login
        /// matches only if endpoint, client id, secret key and token are all equal, so a login
        /// whose token has since changed is left alone. The first match wins.
        /// </summary>
        private CitiLoginData FindCitiConnectLogin(string endpointAddress, string clientId, string secretKey, string token) {
            foreach(CitiLoginData login in OptimaContext.Instance.KasaBank.CitiLogins) {
                if(login.endpointAddress == endpointAddress && login.clientID == clientId && login.secretKey == secretKey && login.Token == token)
                   return login;
            }

            return null;
        }
	}
}

/*
 * Holds one cached Citi session: endpoint, login data, token and a valid flag. Disposing it logs
 * the session out through BnkServiceCiti. disposed depends only on whether Token is empty, so
 * clearing Token turns Dispose into a no-op.
 */
using System;
using BnkService.Citi;
using log4net;
using BnkService;
using Optima.Common.Logic.Resources;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class CitiLoginData : IExtendedDisposable
	{
    public string endpointAddress;
		
		private BnkService.LoginData loginData;
		/// <summary>
		/// clientID and secretKey read through to the login data's ClientID and Password and give
		/// null when no login data was supplied.
		/// </summary>
		public string clientID
		{
			get
			{
				if (loginData == null)
				{
					return null;
				}
				else
				{
					return loginData.ClientID;
				}
			}
		}

		public string secretKey
		{
			get
			{
				if (loginData == null)
				{
					return null;
				}
				else
				{
					return loginData.Password;
				}
			}
		}

		private Int32 useDataFromTerminalClient;

		public string Token;

    public bool disposed
    {
			get 
			{
				return string.IsNullOrEmpty(Token);
			}
    }

		public bool valid;

		public CitiLoginData(string _endpointAddress, BnkService.LoginData _loginData, string _token)
		{
			valid = true;

			endpointAddress = _endpointAddress;
			loginData = _loginData;
			Token = _token;
			// The terminal-client setting is captured at construction and passed to the later
			// logout call.
			useDataFromTerminalClient = OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient;

			valid = true;
		}

		private static readonly ILog log = LogManager.GetLogger(typeof(CitiLoginData));

		public void Dispose()
		{
			if (disposed)
			{
				return;
			}

      IBnkService bnkService = null;

      try
      {
        bnkService = new BnkServiceCiti();
        LogOutRequest req = new LogOutRequest();

        req.BnkServiceID = BnkServiceID.Citi;
        req.EndpointAddress = endpointAddress;
        req.LoginData = loginData;

        LogOutResponse res = new LogOut(null).PerformLogOut(bnkService, req, useDataFromTerminalClient, null);
			
        // valid is cleared as soon as the logout call returns, before its result is checked, so
        // even a failed logout stops the cache lookups from matching this entry. The token itself
        // is kept.
        valid = false;

        // An unsent request raises an exception with the service's error description; the finally
        // block disposes the service in every case.
        if (!res.RequestSentOK)
        {
          throw new Exception(String.Format(CashAndBankResources.cdcBnkBladWylogowania, res.ErrorMessageDescription));
        }
      }
      finally
      {
       if (bnkService != null)
        {
          bnkService.Dispose();
          bnkService = null;
        }
      }
		}
	}
}

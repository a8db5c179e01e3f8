/*
 * Obtains a session id by sending the ticket and the id paired with it from the SSO session
 * parameters through a REST call made without a session. It then keeps that id in Session. Session
 * holds nothing until RenewSession has completed once.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Dalnerix.SSO.Client;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using Dalnerix.SSO.Client.Exceptions;
using Dalnerix.SSO.Client.Communication.Requests.SSO;
using IBARDConnector.Structures;
using Newtonsoft.Json;
using RestSharp;
using IBARDConnector.Exceptions;
using Dalnerix.SSO.Client.Exceptions.SSO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace IBARDConnector.Authentication
{
	/**
	 * Class responsible for performing authentication with cached TGT Ticket.
	 */
	class TgtSourcedSession : Authentication.IAuthenticator<string>
	{
		private readonly ISSOSessionParameters _ssoSession;
		private readonly IList<AddresingService> _ga;
		private readonly IBARDService.IBARDEnvironment _ibardEnvironment;

		public string Session { get; private set; }

		public TgtSourcedSession(ISSOSessionParameters ssoSession, IList<AddresingService> ga, IBARDService.IBARDEnvironment ibardEnvironment)
		{
			_ssoSession = ssoSession;
			_ga = ga;
			_ibardEnvironment = ibardEnvironment;
		}

		public void RenewSession()
		{
		   RequestFactory factory = new RequestFactory();
		   // The executor gets no authenticator, because the session is what this request
		   // produces.
		   RestExecutor executor = new RestExecutor(_ga, null, _ibardEnvironment);
		  
		  IRestRequest request = factory.CreateAuthenticateRequest(_ssoSession.Tgt, _ssoSession.Rid);
		  // The login reply is deserialized into LoginResponse, and only its SessionId is kept.
		  Structures.LoginResponse result = executor.ExecuteNoSession<Structures.LoginResponse>(request);
		  
		  // Each renewal replaces the previous session value outright.
		  Session = result.SessionId;
		}
	}
}

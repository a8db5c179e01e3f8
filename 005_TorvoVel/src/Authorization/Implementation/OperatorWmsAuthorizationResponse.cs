/*
 * Extends the token response with the operator user who logged in.
 */
using System.Net;

namespace TorvoVel.Authorization.Implementation
{
	public class OperatorWmsAuthorizationResponse : AuthorizationResponse, IOperatorWmsAuthorizationResponse
	{
		/// <inheritdoc/>
		public IUserOperatorWMS LoggedUser { get; set; }
	}
}

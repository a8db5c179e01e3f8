/*
 * Holds a token reply plus its HTTP status. ExpirationDate is counted from when this object was
 * created, not from when the server issued the token.
 */
using System;
using System.Net;

namespace TorvoVel.Authorization.Implementation
{
	public class AuthorizationResponse : IAuthorizationResponse
	{
		/// <inheritdoc/>
		public string Access_token { get; set; }

		/// <inheritdoc/>
		public string Id_token { get; set; }

		/// <inheritdoc/>
		public string Refresh_token { get; set; }

		/// <inheritdoc/>
		public int Expires_in { get; set; }

		/// <inheritdoc/>
		public string Scope { get; set; }

		/// <inheritdoc/>
		public string Error { get; set; }

		/// <inheritdoc/>
		public string Error_description { get; set; }

		/// <inheritdoc/>
		public HttpStatusCode StatusCode { get; set; }

		/// <inheritdoc/>
		public DateTime ExpirationDate => this.receivedAt.AddSeconds(this.Expires_in).DateTime;

		/// <summary>
		/// Captured in UTC at construction. With Expires_in 3600, ExpirationDate is creation time
		/// plus one hour, returned as a DateTime of unspecified kind.
		/// </summary>
		private readonly DateTimeOffset receivedAt = DateTimeOffset.UtcNow;
	}
}

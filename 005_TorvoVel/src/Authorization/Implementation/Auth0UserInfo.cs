/*
 * Carries a user's profile fields together with the app and user metadata objects. The KnownType
 * attributes let a data contract serializer handle the concrete metadata classes behind the
 * interface-typed properties.
 */
using System;
using System.Runtime.Serialization;

namespace TorvoVel.Authorization.Implementation
{
	[KnownType(typeof(Auth0AppMetadata))]
	[KnownType(typeof(Auth0UserMetadata))]
	[Serializable]
	public class Auth0UserInfo : IAuth0UserInfo
	{
		/// <summary>
		/// Both metadata objects are stored as given, so a null argument leaves that property null.
		/// </summary>
		public Auth0UserInfo(Auth0AppMetadata appMetadataModel, Auth0UserMetadata userMetadataModel)
		{
			AppMetadata = appMetadataModel;
			UserMetadata = userMetadataModel;
		}

		/// <inheritdoc/>
		public string FamilyName { get; set; }

		/// <inheritdoc/>
		public string GivenName { get; set; }

		/// <inheritdoc/>
		public bool? EmailVerified { get; set; }

		/// <inheritdoc/>
		public string Email { get; set; }

		/// <inheritdoc/>
		public DateTime? UpdateDate { get; set; }

		/// <inheritdoc/>
		public string PictureUrl { get; set; }

		/// <inheritdoc/>
		public string Name { get; set; }

		/// <inheritdoc/>
		public string Nickname { get; set; }

		/// <inheritdoc/>
		public string Id { get; set; }

		/// <inheritdoc/>
		public IAuth0AppMetadata AppMetadata { get; set; }

		/// <inheritdoc/>
		public IAuth0UserMetadata UserMetadata { get; set; }
	}
}

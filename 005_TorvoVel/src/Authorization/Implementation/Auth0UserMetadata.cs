/*
 * Models per-application user metadata for wms and torbetra, each holding a list of preference
 * objects that declare no members.
 */
using System.Collections.Generic;

namespace TorvoVel.Authorization.Implementation
{
	public class Auth0UserMetadata : IAuth0UserMetadata
	{
		public UserMetadataEnvironment wms { get; set; }
		public UserMetadataEnvironment torbetra { get; set; }
	}

	public class UserMetadataEnvironment
	{
		public List<UserMetadataPreferences> preferences { get; set; }
	}

	public class UserMetadataPreferences { }
}

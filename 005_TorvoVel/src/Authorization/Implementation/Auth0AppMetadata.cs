/*
 * Models an app metadata tree and answers one question from it: whether the user is a WMS super
 * user. IsWmsSuperUser descends from wms to its devel and production environments, and any missing
 * level counts as false. The result is true only when some environment lists an organization whose
 * name and short_name are both "*".
 */
using System.Linq;

namespace TorvoVel.Authorization.Implementation
{
	public class Auth0AppMetadata : IAuth0AppMetadata
	{
		public AppMetadataNode wms { get; set; }

		public AppMetadataNode torbetra { get; set; }

		public bool IsWmsSuperUser() 
		{
			if (this.wms == null) { return false; }
			return this.wms.IsSuperUser();
		}
	}

	public class AppMetadataNode
	{
		public AppMetadataEnvironmentWMSNode devel { get; set; }
		public AppMetadataEnvironmentWMSNode production { get; set; }
		public bool IsSuperUser()
		{
			// Either environment suffices, and a null devel or production counts as no access
			// instead of throwing.
			return (this.devel?.HasAccessToAny() ?? false) || (this.production?.HasAccessToAny() ?? false);
		}
	}

	public class AppMetadataEnvironmentWMSNode
	{
		public System.Collections.Generic.List<AppMetadataRole> roles { get; set; }
		public System.Collections.Generic.List<AppMetadataOrganizationWMSNode> organizations { get; set; }

		/// <summary>
		/// Both fields must be the literal "*". An organization with name "*" and short_name "ABC"
		/// does not count, and a null list yields false.
		/// </summary>
		public bool HasAccessToAny() { return organizations?.Any(x => x.name == "*" && x.short_name == "*") ?? false; }
	}

	/// <summary>
	/// Has the WMS node's shape plus user_id, but nothing in IsWmsSuperUser reads it.
	/// </summary>
	public class AppMetadataEnvironmentxSaleNode
	{
		public int user_id { get; set; }
		public System.Collections.Generic.List<AppMetadataRole> roles { get; set; }
		public System.Collections.Generic.List<AppMetadataOrganizationxSaleNode> organizations { get; set; }
	}

	public class AppMetadataRole
	{
		public int role_id { get; set; }
	}

	/// <summary>
	/// Adds the per-organization user number to the organization fields inherited from the torbeTra
	/// node.
	/// </summary>
	public class AppMetadataOrganizationWMSNode : AppMetadataOrganizationxSaleNode
	{
		/// <summary>
		/// Numer użytkownika
		/// </summary>
		public int user_Id { get; set; }
	}

	public class AppMetadataOrganizationxSaleNode
	{
		/// <summary>
		/// Numer organizacji
		/// </summary>
		public int id { get; set; }

		/// <summary>
		/// Krótki kod orgazniacji
		/// </summary>
		public string short_name { get; set; }

		/// <summary>
		/// Nazwa organizacji
		/// </summary>
		public string name { get; set; }
	}
}

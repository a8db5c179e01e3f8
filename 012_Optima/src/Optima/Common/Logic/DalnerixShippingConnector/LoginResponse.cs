/*
 * Login result: status, redirect URL, rid, user name, and the user's tenants and claims.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class LoginResponse
{
	public int status;
	public string redirectUrl;
	public string rid;
	public string userName;
	public TenantOption[] userTenants;
	public Claim[] userClaims;
}

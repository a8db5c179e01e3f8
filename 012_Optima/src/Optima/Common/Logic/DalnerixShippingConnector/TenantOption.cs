/*
 * Tenant option for a user: service hash, name and tin.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class TenantOption
{
	public string serviceHash;

	public string name;

	public string tin;
}

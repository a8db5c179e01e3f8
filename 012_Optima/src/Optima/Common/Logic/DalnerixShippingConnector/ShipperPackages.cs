/*
 * Default template id and name together with package types that include dimensions.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperPackages
{
	public string defaultTemplateName;

	public int defaultTemplateId;

	public ShipperPackageTypeWithDimmension[] shipperPackageTypes;
}

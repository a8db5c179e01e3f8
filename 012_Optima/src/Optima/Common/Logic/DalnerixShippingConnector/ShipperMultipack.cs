/*
 * A shipper, given by internal name, with its list of services.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperMultipack
{
	public string internalName;

	public ShipperMultipackService[] shipperServices;
}

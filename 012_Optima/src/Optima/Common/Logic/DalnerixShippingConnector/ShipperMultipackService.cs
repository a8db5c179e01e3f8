/*
 * One shipper service: optional id, name, type and a flag for multipack support.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperMultipackService
{
	public int? id;

	public string serviceName;

	public bool hasMultipacks;

	public string serviceType;
}

/*
 * Package type with an optional linked service id; dimensionsEditable is stored as an integer.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperPackageType
{
	public int id;

	public string name;

	public int? shipperServiceId;

	public string shipperService;

	public int dimensionsEditable;
}

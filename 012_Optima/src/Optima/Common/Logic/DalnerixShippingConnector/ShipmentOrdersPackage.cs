/*
 * One package in a shipment order: type, weight, size, non-standard flag, content and its order
 * number.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipmentOrdersPackage
{
	public string type;

	public decimal weight;

	public decimal width;

	public decimal height;

	public decimal length;

	public bool nonStandard;

	public string content;

	public int orderNumber;
}

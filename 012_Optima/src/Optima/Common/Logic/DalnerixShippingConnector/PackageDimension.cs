/*
 * Package height, width, length and weight as decimals; no units are stated here.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class PackageDimension
{
	public decimal height;

	public decimal width;

	public decimal length;

	public decimal weight;
}

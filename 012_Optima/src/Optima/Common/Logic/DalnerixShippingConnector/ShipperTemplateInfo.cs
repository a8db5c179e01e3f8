/*
 * Template summary with shipper name and status flags, but no value; ToString returns name.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperTemplateInfo
{
	public string name;

	public string shipperName;

	public int id;

	public bool isDefault;

	public bool isActive;

	public bool isBaseTemplate;

	public override string ToString()
	{
		return name;
	}
}

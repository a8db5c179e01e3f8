/*
 * Default template of a shipper that keeps the raw value string next to the DefaultTemplateValue
 * property; nothing in this class derives one from the other.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperFullConfigurationDefaultTemplate
{
	public int id;

	public string name;

	public string value;

	public int shipperConfigurationId;

	public bool isDefault;

	public bool isActive;

	public bool isBaseTemplate;

	public ShipperTemplateValue DefaultTemplateValue { get; set; }
}

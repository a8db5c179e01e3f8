/*
 * Shipper template that keeps the raw value string and the separate TemplateValue property side by
 * side.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperTemplate
{
	public string name;

	public string internalName;

	public string value;

	public int id;

	public bool isDefault;

	public bool isActive;

	public bool isBaseTemplate;

	public ShipperTemplateValue TemplateValue { get; set; }

	/// <summary>
	/// Returns name unchanged, so a null name gives null.
	/// </summary>
	public override string ToString()
	{
		return name;
	}
}

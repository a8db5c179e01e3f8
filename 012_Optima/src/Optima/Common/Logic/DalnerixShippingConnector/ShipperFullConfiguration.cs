/*
 * Shipper settings with an id and the full default template object instead of package types.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperFullConfiguration
{
	public int id;

	public string name;

	public string internalName;

	public bool isActive;

	public bool isDefault;

	public bool isTestMode;

	public int defaultTemplateId;

	public ShipperFullConfigurationDefaultTemplate defaultTemplate;

	/// <summary>
	/// Returns name unchanged, so a null name gives a null string.
	/// </summary>
	public override string ToString()
	{
		return name;
	}
}

/*
 * Shipper settings with default template, active, default and test flags, and allowed package
 * types.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperConfiguration
{
	public string defaultTemplateName;

	public int defaultTemplateId;

	public ShipperPackageType[] shipperPackageTypes;

	public string name;

	public string internalName;

	public bool isActive;

	public bool isDefault;

	public bool isTestMode;

	/// <summary>
	/// Returns name unchanged, so a shipper without a name formats as null.
	/// </summary>
	public override string ToString()
	{
		return name;
	}
}

/*
 * Template settings: dimensions for each package type, insurance and declared values with flags
 * marking them constant, and numeric codes for pickup, category, shipment type, service, transport
 * unit, delivery and security.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperTemplateValue
{
	public PackageTypeDimension[] packageTypeDimensions;

	public decimal? valueOfShipmentInsurance;

	public bool constantValueOfShipmentInsurance;

	public decimal? shipmentDeclaredValue;

	public bool? constantShipmentDeclaredValue;

	public int pickupOrder;

	public int shipmentCategory;

	public int shipmentType;

	public int? service;

	public int? serviceType;

	public int? defaultTransportUnit;

	public int? deliveryMethod;

	public int? shipmentOrderSecurityType;

	/// <summary>
	/// Uses defaultTransportUnit when it is set and falls back to shipmentCategory otherwise; for
	/// example, unit null with category 3 gives 3, and unit 5 gives 5.
	/// </summary>
	public int TemplatePackageType
	{
		get
		{
			if (!defaultTransportUnit.HasValue)
			{
				return shipmentCategory;
			}
			return defaultTransportUnit.Value;
		}
	}
}

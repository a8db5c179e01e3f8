/*
 * Template value that holds only an array of package-type dimensions keyed by id.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperTemplateValue_APaczka
{
	public PackageTypeDimension_APaczka[] packageTypes;
}

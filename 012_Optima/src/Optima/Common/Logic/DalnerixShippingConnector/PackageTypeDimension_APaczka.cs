/*
 * Package-type dimensions keyed by packageTypeId, with no service field.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class PackageTypeDimension_APaczka
{
	public bool defaultDimensions;

	public int packageTypeId;

	public PackageDimension dimensions;
}

/*
 * Ties a package type number to dimensions, a default-dimensions flag and an optional service.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class PackageTypeDimension
{
	public bool defaultDimensions;

	public int type;

	public PackageDimension dimensions;

	public int? service;
}

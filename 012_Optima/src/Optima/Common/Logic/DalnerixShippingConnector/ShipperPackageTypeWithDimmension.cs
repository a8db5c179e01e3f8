/*
 * Combines ShipperPackageType's fields with a type number, dimensions and a default-dimensions
 * flag.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ShipperPackageTypeWithDimmension
{
	public int id;

	public string name;

	public int? shipperServiceId;

	public string shipperService;

	public bool defaultDimensions;

	public int type;

	public PackageDimension dimensions;

	public int dimensionsEditable;

	/// <summary>
	/// Returns name unchanged, so this is the text shown wherever the object is formatted.
	/// </summary>
	public override string ToString()
	{
		return name;
	}
}

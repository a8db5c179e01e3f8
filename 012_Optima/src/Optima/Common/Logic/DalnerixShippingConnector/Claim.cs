/*
 * Holds one claim: issuer, original issuer, type, value and value type.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class Claim
{
	public string issuer;

	public string originalIssuer;

	public string type;

	public string value;

	public string valueType;
}

/*
 * Carries a single main error message string and nothing more.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ErrorResponse
{
	public string mainErrorMessage;
}

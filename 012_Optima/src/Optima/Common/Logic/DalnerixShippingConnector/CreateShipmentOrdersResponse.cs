/*
 * Holds an order id plus a main message and a list of detailed error messages.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class CreateShipmentOrdersResponse
{
	public int id;

	public string mainErrorMessage;

	public string[] errorMessages;
}

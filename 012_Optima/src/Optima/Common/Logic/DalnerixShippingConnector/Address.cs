/*
 * Postal address fields for a contact, all held as plain strings.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class Address
{
	public string street;

	public string houseNumber;

	public string apartmentNumber;

	public string code;

	public string city;

	public string countryCode;
}

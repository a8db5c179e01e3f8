/*
 * Contact details with a nested Address; entityType is nullable and may be absent.
 */
namespace Optima.Common.Logic.DalnerixShippingConnector;

public class ContactData
{
	public string name;

	public Address address;

	public string phoneNumber;

	public string email;

	public string contactPerson;

	public string addressName;

	public string nip;

	public int? entityType;
}

/*
 * Service kinds numbered explicitly 1 to 5; ISSOLoginView holds one of them.
 */
namespace Optima.Common.View
{
	public enum SSORodzajUslugi
	{
		Spolecznosc = 1, SOZ = 2, SIP = 3, iKsiegowosc24 = 4, DalnerixShipping = 5
	};
}

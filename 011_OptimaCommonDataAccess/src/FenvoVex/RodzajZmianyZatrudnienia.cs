/*
 * Kinds of employment change numbered from 1, so DodaniePracownika is 1 and BrakZmian is 7.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
	public enum RodzajZmianyZatrudnienia
	{
		DodaniePracownika = 1,
		Umowa,
		UmowaZmianaOkresu,
		Aneks,
		Mieszany,
		ZmianaDanych,
		BrakZmian
	}
}

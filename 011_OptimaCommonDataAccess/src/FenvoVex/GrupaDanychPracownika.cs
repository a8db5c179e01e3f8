/*
 * Employee data groups, backed by implicit integer values.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
	public enum GrupaDanychPracownika
	{
		Brak,
		Personalne,
		Podatkowe,
		Etatowe,
		Ubezpieczeniowe,
		/// <summary>
		/// The value 5 is skipped, so Inne is 6 and PpkDodatkowe becomes 7.
		/// </summary>
		Inne = 6,
		PpkDodatkowe,
	}
}

namespace Optima.Common.Licensing
{
	/// <summary>
	/// Option bit values per module. Equal values in different modules do not clash, because each
	/// is tested against its own module's option word; OPCJA_DPL_XL and OPCJA_DPL_ALTUM are
	/// separate bits within one word.
	/// </summary>
	public class LicenseOptions
	{
		public const int OPCJA_KP_BIURO = 1; /* Biuro Księgowe z opcją przeprowadzania rozrachunków */
		public const int OPCJA_KH_BIURO = 1; /* Biuro Księgowe z opcją przeprowadzania rozrachunków */
		public const int OPCJA_KHP_BIURO = 1; /* Biuro Księgowe Plus z opcją przeprowadzania rozrachunków */
		
		public const int OPCJA_ST_BIURO = 1; /* Biuro Księgowe z opcją wyliczania uproszczonych planów amortyzacyjnych */
		
		public const int OPCJA_FA_BIURO = 4; /* Biuro Księgowe umożliwia prowadzenie kartoteki klientów i dostawców oraz Windykację */
		
		public const int OPCJA_MAG_BIURO = 8; /* Biuro Księgowe umożliwia prowadzenie kartoteki klientów i dostawców oraz Windykację */
		public const int OPCJA_HAP_BIURO = 8; /* Biuro Księgowe umożliwia prowadzenie kartoteki klientów i dostawców oraz Windykację */
		
		public const int OPCJA_DPL_BIURO = 1; /* Twórz listy wypłat w Biurze Finansowo - Księgowym */
		
		public const int OPCJA_FA_ECOD = 1; /* Pracuj z drukarką fiskalną */
		public const int OPCJA_PL_BIURO = 1; /* Biuro */
		public const int OPCJA_DPL_XL = 2; /* XL */
		public const int OPCJA_DPL_ALTUM = 4; /* Altum */
		public const int OPCJA_FA_JDP = 2; /* JPK Deklaracja VAT */
		public const int OPCJA_MAG_KASYF = 1; /* Drukarki fiskalne */
		public const int OPCJA_MAG_ECOD = 4; /* Rejestr E-COD/e-Paragon */
	}
}

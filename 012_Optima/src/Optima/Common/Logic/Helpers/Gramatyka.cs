namespace Optima.Common.Logic.Helpers
{
	using Optima.Common.Logic.Properties;

	/// <summary>
	/// Klasa z metodami z dopasowaniem odmiany wyrazu w zależności od ilości
	/// </summary>
	public class Gramatyka
	{
		/// <summary>
		/// Zwraca tekst w odpowiedniej odmianie: (dzień lub dni)
		/// </summary>
		/// <param name="ilosc"></param>
		public string Dni(int ilosc)
		{
			string tekst = Resources.dni_wiecej_niz_1;
			// Every value except 1, including 0, uses the plural form.
			if (ilosc == 1)
			{
				tekst = Resources.jeden_dzień;
			}

			return tekst;
		}

		/// <summary>
		/// Zwraca tekst w odpowiedniej odmianie: (tydzień lub tygodnie)
		/// </summary>
		/// <param name="ilosc"></param>
		public string Tygodnie(int ilosc)
		{
			string tekst = Resources.tygodni_wiecej_niz_1;
			// Zero and negative values take the singular, as do 1; 2–4 take the 2–4 form, and 5 or
			// more the other plural.
			if (ilosc <= 1)
			{
				tekst = Resources.jeden_tydzień;
			}

			if (ilosc > 1 && ilosc < 5)
			{
				tekst = Resources.tygodnie_2_do_4;
			}

			return tekst;
		}

		/// <summary>
		/// Zwraca tekst w odpowiedniej odmianie: (miesiąc lub miesiące)
		/// </summary>
		/// <param name="ilosc"></param>
		public string Miesiace(int ilosc)
		{
			string tekst = Resources.miesięcy_wiecej_niz_5;
			// Same ranges as Tygodnie: ≤1 singular, 2–4 one plural, 5+ the other.
			if (ilosc <= 1)
			{
				tekst = Resources.miesiąc_jeden;
			}

			if (ilosc > 1 && ilosc < 5)
			{
				tekst = Resources.miesiące_2_do_4;
			}

			return tekst;
		}

		/// <summary>
		/// Zwraca tekst w odpowiedniej odmianie: (rok lub lata)
		/// </summary>
		/// <param name="ilosc"></param>
		public string Lata(int ilosc)
		{
			string tekst = Resources.lat_wiecej_niz_5;
			if (ilosc <= 1)
			{
				tekst = Resources.rok_jeden;
			}

			if (ilosc > 1 && ilosc < 5)
			{
				tekst = Resources.lata_2_do_4;
			}

			return tekst;
		}

		/// <summary>
		/// Zwraca tekst jako dopisek do Powtarzaj co (ilość) (dni lat miesiecy itd. )
		/// </summary>
		/// <param name="wzorzecCyklu">(0 - Bez cyklu; 1 - Dzień; 2 - Tydzień; 3 - Miesiąc; 4 - Rok)</param>
		/// <param name="ilosc">ilość</param>
		public string DopisekPowtarzajCo(int wzorzecCyklu, int ilosc)
		{
			string dopisek = "";

			var grama = new Gramatyka();
			// Pattern 0 and unknown values leave the suffix empty.
			switch (wzorzecCyklu)
			{
				case 1: dopisek = grama.Dni(ilosc);
					break;

				case 2: dopisek = grama.Tygodnie(ilosc);
					break;

				case 3: dopisek = grama.Miesiace(ilosc);
					break;

				case 4: dopisek = grama.Lata(ilosc);
					break;
			}

			return dopisek;
		}
	}
}

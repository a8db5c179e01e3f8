namespace Optima.Common.Enums
{
	/// <summary>
	/// Strona kodowa
	/// </summary>
	public enum StronaKodowa
	{
		/// <summary>
		/// Windows-1250
		/// </summary>
		Windows = 1,
		/// <summary>
		/// Latin2 
		/// </summary>
		Latin2 = 2,
		/// <summary>
		/// Mazovia
		/// </summary>
		Mazovia = 3,
		/// <summary>
		/// Płaski tekst (bez kodowania)
		/// </summary>
		Flat = 4,
		/// <summary>
		/// Added after Flat as codes 5 and 6.
		/// </summary>
		ISO_8859_2 = 5,
		UTF8 = 6,
		// The code page the AI chat's statement import passes to the bank import (ImportAccountStatementCommand), named
		// with no number: in order after the existing ones.
		StronaKodowaPROGRES = 7
	}

	/// <summary>
	/// Status paczki przelewów
	/// </summary>
	public enum StatusPaczkiPrzelewow
	{
		/// <summary>
		/// Status paczki przelewów -> Bufor
		/// </summary>
		Bufor = 0,
		/// <summary>
		/// Status paczki przelewów -> Zatwierdzona
		/// </summary>
		Zatwierdzona = 1,
		/// <summary>
		/// Status paczki przelewów -> Wysłana
		/// </summary>
		Wyslana = 2,
		/// <summary>
		/// Status paczki przelewów -> Odrzucona
		/// </summary>
		Odrzucona = 3
	}

	/// <summary>
	/// Typ rachunku KB
	/// </summary>
	public enum TypRachunkuKB
	{
		/// <summary>
		/// Typ rachunku KB -> Kasa
		/// </summary>
		Kasa = 1,
		/// <summary>
		/// Typ rachunku KB -> Konto
		/// </summary>
		Konto = 2,
        /// <summary>
        /// Typ rachunku KB -> karta
        /// </summary>
        Karta = 3,
        /// <summary>Name 011's account lists use for the bank account (ToName: "Konto bankowe").</summary>
        Bankowy = Konto,
        // Named by 011's account lists with no number: in order after the existing ones.
        OszczednoscioweKP = 4,
        OszczednoscioweKW = 5,
        /// <summary>Virtual account, named by 012's Apfino wrapper only in comparisons; its stored code no file shows (reserved range).</summary>
        Wirtualny = -1001
    }

    /// <summary>
    /// Zero is an unspecified period; 1 to 4 go from daily to monthly.
    /// </summary>
    public enum OkresyRaportowKB
	{
		/// <summary>
		/// Okres raportowania -> Nieokreślony
		/// </summary>
		Nieokreslony = 0,
		/// <summary>
		/// Okres raportowania -> Dzienny
		/// </summary>
		Dzienny = 1,
		/// <summary>
		/// Okres raportowania -> Tygodniowy
		/// </summary>
		Tygodniowy = 2,
		/// <summary>
		/// Okres raportowania -> Dekadowy
		/// </summary>
		Dekadowy = 3,
		/// <summary>
		/// Okres raportowania -> Miesięczny
		/// </summary>
		Miesieczny = 4
	}

	/// <summary>
	/// Odsetki wg typu
	/// </summary>
	public enum TypOdsetek
	{
		/// <summary>
		/// Wg kontrahenta
		/// </summary>
		WgKontrahenta = -1,
		/// <summary>
		/// Brak odsetek za opóźnienie dla podmiotu
		/// </summary>
		NieGenerowac = 0,
		/// <summary>
		/// Odsetki ustawowe
		/// </summary>
		Ustawowe = 1,
		/// <summary>
		/// Odsetki indywidualne
		/// </summary>
		Indywidualne = 2,
		/// <summary>
		/// Odsetki podatkowe
		/// </summary>
		Podatkowe = 3,
		/// <summary>
		/// Mirrors TypyOdsetek.OdsetkiTypZalTrn with the same value 4; the two enums share codes -1
		/// to 4.
		/// </summary>
		ZalTrn = 4
    }

	/// <summary>
	/// Tryby historii kontrahenta
	/// </summary>
	public enum KntHistoria
	{
        /// <summary>
        /// Zbiorczo
        /// </summary>
        Zbiorczo = 1,
        /// <summary>
        /// Chronologicznie
        /// </summary>
        Chronologicznie = 2,
		/// <summary>
		/// Wg grup
		/// </summary>
		WgGrup = 3,
		/// <summary>
		/// Wg kodów
		/// </summary>
        WgKodow = 4

    }
	/// <summary>
	/// Tryb historii: kontrahenta lub towaru
	/// </summary>
	public enum TwrKntHistoriaMode
	{
		/// <summary>
		/// Codes 1 and 2 choose the history of a contractor or of an item.
		/// </summary>
		Kontrahenta = 1,
		Towaru = 2
	}

	/// <summary>
	/// Same values as TypRachunkuKB; the two are separate types and need a cast between them.
	/// </summary>
	public enum TypyRachunkowKB
	{
		/// <summary>
		/// Typ rachunku KB -> Kasa
		/// </summary>
		Kasa = 1,
        /// <summary>
        /// Typ rachunku KB -> Konto
        /// </summary>
        Konto = 2,
        /// <summary>
        /// Typ rachunku KB -> karta
        /// </summary>
        Karta = 3

    }

    /// <summary>
    /// No explicit values, so Inne is 0, TylkoRozchod 1 and TylkoPrzychod 2; reordering changes
    /// them.
    /// </summary>
    public enum KntHistoriaMM
	{
		Inne,
		TylkoRozchod,
		TylkoPrzychod
	}


	/// <summary>
	/// Codes 1 and 2 choose to skip or overwrite an existing entry.
	/// </summary>
	public enum PominNadpisz
	{
		Pomin = 1,
		Nadpisz = 2
	}

    /// <summary>
    /// Flaga określająca, w jaki sposób rozliczać płatność podczas importu
    /// </summary>
    public enum RozliczajPrzyImporcieWg
	{
        /// <summary>
        /// Nie rozliczaj
        /// </summary>
		NieRozliczaj = 0,
		/// <summary>
		/// Values 1 to 5 include the Id in matching; values 12 to 15 are the same criteria without
		/// the Id, offset by 10.
		/// </summary>
		Id = 1,
		IdPodmiotKwota = 2,
		IdKwotaOpis = 3,
		IdPodmiotOpis = 4,
		IdPodmiotTermin = 5,
		PodmiotKwota = 12,
		KwotaOpis = 13,
		PodmiotOpis = 14,
		PodmiotTermin = 15,
		// The settling mode the AI chat's statement import passes (ImportAccountStatementCommand), named with no
		// number: in order after the highest code.
		NAZWIE = 16
	}
}

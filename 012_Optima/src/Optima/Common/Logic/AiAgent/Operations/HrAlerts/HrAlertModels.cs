using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent.Operations.HrAlerts
{
	/// <summary>
	/// Fakty przekazywane do AiAgenta, który wystawia alert. Opcjonalne pola wypełnia
	/// się tylko dla rodzajów, którym są potrzebne (patrz
	/// <see cref="HrAlertTypExtensions.Kwotowy(HrAlertTyp)"/>).
	/// </summary>
	public sealed class HrAlertFakt
	{
		/// <summary>Rodzaj alertu.</summary>
		public HrAlertTyp TypAlertu { get; set; }

		/// <summary>Id cywilnoprawnego stosunku pracy alertu.</summary>
		public int PraId { get; set; }

		/// <summary>
		/// Id kontekstu przedmiotowego alertu: karty (UA_ID), zasiłku
		/// (ZaS_ID) albo wyliczenia podatku (PodId) — zgodnie z
		/// <see cref="TypAlertu"/>. Razem z <see cref="TypAlertu"/> i
		/// <see cref="PraId"/> tworzy klucz alertu.
		/// </summary>
		public int KontekstId { get; set; }

		/// <summary>
		/// Data, do której ważny jest stan opisywany alertem — ostatni dzień okresu
		/// zasiłku, ostatni dzień obecności.
		/// </summary>
		public DateTime? TerminDo { get; set; }

		/// <summary>Kwota istotna dla alertu; tylko dla rodzajów zwracających <b>true</b> w <see cref="HrAlertTypExtensions.Kwotowy(HrAlertTyp)"/>.</summary>
		public decimal? Kwota { get; set; }

		/// <summary>Przekroczony limit; tylko dla rodzajów zwracających <b>true</b> w <see cref="HrAlertTypExtensions.Kwotowy(HrAlertTyp)"/>.</summary>
		public decimal? Limit { get; set; }

		/// <summary>Stan logiczny istotny dla alertu.</summary>
		public bool? Flaga { get; set; }

		/// <summary>Klucz deduplikacji alertów: <b>rodzaj|pracownik|kontekst</b>.</summary>
		public string Klucz => Klucz_(TypAlertu, PraId, KontekstId);

		/// <summary>
		/// Tworzy klucz deduplikacji alertów.
		/// </summary>
		/// <param name="typAlertu">Rodzaj alertu.</param>
		/// <param name="praId">Id cywilnoprawnego stosunku pracy.</param>
		/// <param name="kontekstId">Id karty, zasiłku albo wyliczenia podatku — kontekst,
		/// którego dotyczy konkretne zdarzenie.</param>
		/// <returns>Klucz w formacie <b>rodzaj|pracownik|kontekst</b>.</returns>
		public static string Klucz_(HrAlertTyp typAlertu, int praId, int kontekstId) =>
			((int)typAlertu) + "|" + praId + "|" + kontekstId;

		/// <summary>
		/// Sprawdza, czy dane wejściowe do modelu są takie same jak poprzednio użyte.
		/// </summary>
		/// <param name="terminDo">Koniec okresu zasiłku, obecności albo wyliczenia podatku
		/// — granica, od której zależy wejście.</param>
		/// <param name="kwota">Poprzednia kwota.</param>
		/// <param name="limit">Poprzedni limit.</param>
		public bool TakiSam(DateTime? terminDo, decimal? kwota, decimal? limit) =>
			TerminDo == terminDo && Kwota == kwota && Limit == limit;
	}

	/// <summary>
	/// DTO odpowiedzi <b>AiAgent.HrAlerts</b> i pojedynczego wpisu wersji.
	/// </summary>
	public class HrAlertResponseDto
	{
		/// <summary>Unikalny identyfikator alertu nadany przez agenta.</summary>
		[JsonProperty("Alert_GUID")] public string AlertGuid { get; set; }

		/// <summary>Poziom pilności: 1 informacyjny, 2 ostrzegawczy, 3 krytyczny.</summary>
		[JsonProperty("Poziom")] public int Poziom { get; set; }

		/// <summary>Krótki tytuł wyświetlany w karcie alertu.</summary>
		[JsonProperty("Tytuł")] public string Tytul { get; set; }

		/// <summary>Pełna treść danego alertu.</summary>
		[JsonProperty("Komunikat")] public string Komunikat { get; set; }

		/// <summary>Opis rekomendowanych działań wskazanych przez model.</summary>
		[JsonProperty("Rekomendowana_Akcja")] public string RekomendowanaAkcja { get; set; }

		/// <summary>Czy danego alertu można prezentować w widoku.</summary>
		[JsonProperty("Wyświetlaj")] public bool Wyswietlaj { get; set; }

		/// <summary>
		/// <b>true</b>, jeśli warunek wygasł — alert przestał mieć zastosowanie, ale
		/// jest pokazywany jako potwierdzenie, że tak jest od daty wymienionej w
		/// komunikacie.
		/// </summary>
		[JsonProperty("Załatwione")] public bool Zalatwione { get; set; }

		/// <summary>Fakty przekazane do modelu; nie są serializowane.</summary>
		[JsonIgnore] public HrAlertFakt Fakt { get; set; }

		/// <summary>Rodzaj alertu.</summary>
		[JsonIgnore] public HrAlertTyp TypAlertu { get; set; }

		/// <summary>Id alertu w bazie danych; 0 dla wpisu dopiero tworzonego w tej wiadomości.</summary>
		[JsonIgnore] public int AlhId { get; set; }

		/// <summary>
		/// Moment ostatniego odczytu bieżącej wersji alertu z bazy — służy wykryciu
		/// konfliktu równoległych edycji.
		/// </summary>
		[JsonIgnore] public System.DateTime TsModZOdczytu { get; set; }

		/// <summary>
		/// Identyfikator wywołania w <b>AiHubLog</b>, z którego pochodzi treść,
		/// albo pusty.
		/// </summary>
		[JsonIgnore] public string AiHubRunId { get; set; }

		/// <summary>Ostrzeżenia związane z tym alertem.</summary>
		[JsonIgnore] public List<string> Warnings { get; set; } = new List<string>();
	}

	/// <summary>
	/// Parametry wykonania tury HrAlerts.
	/// </summary>
	public sealed class HrAlertsRunOptions
	{
		/// <summary>Limit równoległych wywołań modelu.</summary>
		public int MaxParallelCalls { get; set; } = 6;

		/// <summary>Limit czasu pojedynczego wywołania w sekundach.</summary>
		public int CallTimeoutSeconds { get; set; } = 120;

		/// <summary>
		/// Limit wywołań modelu na minutę.
		/// </summary>
		public int MaxCallsPerMinute { get; set; } = 60;
	}

	/// <summary>
	/// Rozszerzenia rodzaju alertu o właściwości wynikające wyłącznie z rodzaju.
	/// </summary>
	public static class HrAlertTypExtensions
	{
		/// <summary>
		/// Przypisuje rodzajowi alertu agenta, który go wystawia.
		/// </summary>
		/// <param name="typAlertu">Rodzaj alertu.</param>
		/// <returns>Identyfikator agenta obsługującego rodzaj alertu.</returns>
		public static KnownAiAgent Agent(this HrAlertTyp typAlertu)
		{
			// Agent assignment relies on the declaration order of HrAlertTyp: each agent owns a
			// contiguous range, so a new kind must be placed inside the right range or it falls to
			// the next check.
			if (typAlertu >= HrAlertTyp.KoniecUmowyCywilnoprawnej && typAlertu <= HrAlertTyp.WiekEmerytalny)
				return KnownAiAgent.HrContractAlerts;
			if (typAlertu >= HrAlertTyp.ZmarnowaneBadania && typAlertu <= HrAlertTyp.ZaleglePrzerwyMinutowe)
				return KnownAiAgent.HrHealthAlerts;
			if (typAlertu >= HrAlertTyp.LimitUlgiPitZero && typAlertu <= HrAlertTyp.ZmianaKwotyDlugu)
				return KnownAiAgent.HrTaxAlerts;
			if (typAlertu >= HrAlertTyp.UrodzeniePoSmierci && typAlertu <= HrAlertTyp.BrakCel)
				return KnownAiAgent.HrZusAlerts;

			// Kinds outside all four ranges have no agent and fail here rather than being sent to
			// a default agent.
			throw new ArgumentOutOfRangeException(nameof(typAlertu), typAlertu, null);
		}

		/// <summary>
		/// Informuje, czy wejściem alertu tego rodzaju jest konkretna kwota.
		/// </summary>
		/// <param name="typAlertu">Rodzaj alertu.</param>
		/// <returns>Wartość <b>true</b> dla alertu, którego wejściem jest konkretna liczba w bazie danych.</returns>
		public static bool Kwotowy(this HrAlertTyp typAlertu) =>
			typAlertu == HrAlertTyp.LimitUlgiPitZero ||
			typAlertu == HrAlertTyp.DrugiProgPodatkowy ||
			typAlertu == HrAlertTyp.PrzejscieNaZasilek ||
			typAlertu == HrAlertTyp.LimitTrzydziestokrotnosci;

		/// <summary>
		/// Poziomy, w których alert tego rodzaju ma sens.
		/// </summary>
		/// <param name="typAlertu">Rodzaj alertu.</param>
		/// <returns>
		/// Tablica dozwolonych wartości poziomu alertu.
		/// </returns>
		public static int[] DozwolonePoziomy(this HrAlertTyp typAlertu)
		{
			// Levels: 1 informational, 2 warning, 3 critical. Kinds listed here skip a level the
			// model might return; NajblizszyPoziom maps such a level onto an allowed one.
			switch (typAlertu)
			{
				case HrAlertTyp.KoniecUmowyCywilnoprawnej:
				case HrAlertTyp.UtrataPitZero:
				case HrAlertTyp.WiekEmerytalny:
					return new[] { 1, 2 };
				case HrAlertTyp.LimitUlgiPitZero:
				case HrAlertTyp.DrugiProgPodatkowy:
				case HrAlertTyp.ObowiazekZus26Lat:
				case HrAlertTyp.LimitTrzydziestokrotnosci:
					return new[] { 1, 3 };
				case HrAlertTyp.PrzejscieNaZasilek:
					return new[] { 2, 3 };
				// Any kind not listed accepts all three levels.
				default:
					return new[] { 1, 2, 3 };
			}
		}

		/// <summary>
		/// Najbliższy dozwolony poziom dla alertu tego rodzaju.
		/// </summary>
		/// <param name="typAlertu">Rodzaj alertu.</param>
		/// <param name="poziom">Poziom pilności jako liczba.</param>
		/// <returns>Najbliższy dozwolony poziom dla danego rodzaju alertu.</returns>
		public static int NajblizszyPoziom(this HrAlertTyp typAlertu, int poziom)
		{
			var dozwolone = DozwolonePoziomy(typAlertu);
			// Starting from the highest allowed level and using strict "<" while walking downward
			// makes ties go to the higher level. Example: allowed {1, 3} and poziom 2 gives 3;
			// allowed {2, 3} and poziom 1 gives 2.
			var wynik = dozwolone[dozwolone.Length - 1];
			for (var i = dozwolone.Length - 1; i >= 0; i--)
			{
				// Out-of-range input is clamped the same way: poziom 0 maps to the lowest allowed
				// level, 5 to the highest.
				if (System.Math.Abs(dozwolone[i] - poziom) < System.Math.Abs(wynik - poziom))
					wynik = dozwolone[i];
			}
			return wynik;
		}
	}
}

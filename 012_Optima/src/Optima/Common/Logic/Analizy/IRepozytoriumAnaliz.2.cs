/*
 * Contract for reading and writing the analysis tree and its items. The tree loaders return root,
 * procedure and context nodes, and most of them take a cache flag. The Laduj methods that return
 * void take the Analiza, WstawkaAnalizy, UlubienieAnalizy, ZakazDoAnalizy or PodlaczenieAnalizy to
 * load as their argument. Attaching, saving-and-attaching and detaching each come in two
 * overloads: one keyed by procID and kontID, the other by nadAnlID.
 */
using System.Collections.Generic;
using Optima.Common;

namespace Optima.Common.Logic.Analizy
{
	/// <summary>
	/// Repozytorium analiz.
	/// </summary>
	public interface IRepozytoriumAnaliz
	{
		DrzewoAnalizRoot LadujWezelRoota(bool ladujProcedury, bool cache);

		/// <summary>
		/// Takes procID as a ProcedureId, whereas the attach and detach methods below take it as a
		/// plain int.
		/// </summary>
		DrzewoAnalizProcedura LadujWezelProcedury(ProcedureId procID, bool ladujKonteksty, bool panelAnaliz, bool pokazujWszystkieModulyPaneluAnaliz, bool ulubione, bool cache);

		DrzewoAnalizKontekst LadujWezelKontekstu(ProcedureId procID, int kontID, bool panelAnaliz, bool pokazujWszystkieModulyPaneluAnaliz, bool ulubione, bool cache);

		void CacheLadujWezel(ProcedureId procID, int kontID);

		void LadujDaneStartoweAnalizy(Analiza analiza);

		void LadujDaneKompletneAnalizy(Analiza analiza);

		IList<ZakazDoAnalizy> LadujZablokowanychOperatorow(Analiza analiza);

		IList<PodlaczenieAnalizy> LadujPodAnalizy(Analiza analiza);

		void WypelnijTabeleZaznaczen(Analiza analiza);

		void WyczyscTabeleZaznaczen(Analiza analiza);

		void ZapiszAnalize(Analiza a);

		/// <summary>
		/// The lock and release methods return a bool and also hand back an operator string through
		/// out Oper.
		/// </summary>
		bool ZablokujDoEdycjiAnalizy(Analiza analiza, out string Oper, bool zaakceptowane);

		bool ZwolnijEdycjeAnalizy(Analiza analiza, out string Oper);

		void ZapiszLayoutAnalizy(Analiza analiza);

		void ZapiszIPodlaczAnalize(Analiza a, int procID, int kontID);

		void ZapiszIPodlaczAnalize(Analiza a, int nadAnlID);

		PodlaczenieAnalizy PodlaczAnalize(Analiza a, int procID, int kontID);

		PodlaczenieAnalizy PodlaczAnalize(Analiza a, int nadAnlID);

		void OdlaczAnalize(Analiza a, int procID, int kontID);

		void OdlaczAnalize(Analiza a, int nadAnlID);

		/// <summary>
		/// Takes procID, kontID and nadAnlID together and returns a PodlaczenieAnalizy, unlike the
		/// single-key attach overloads.
		/// </summary>
		PodlaczenieAnalizy PrzelaczAnalize(PodlaczenieAnalizy podlaczenieAnalizy, int procID, int kontID, int nadAnlID);

		void PodniesAnalize(PodlaczenieAnalizy podlaczenieAnalizy);

		void ObnizAnalize(PodlaczenieAnalizy podlaczenieAnalizy);

		void UsunAnalize(Analiza a);

		void LadujDanePodlaczeniaAnalizy(PodlaczenieAnalizy pa, bool cache);

		void UstawWarunekPodlaczeniaAnalizy(PodlaczenieAnalizy pa, string warunek);

		void UstawDomyslnoscPodlaczeniaAnalizy(PodlaczenieAnalizy pa, bool domyslna);

		/// <summary>
		/// Returns its result through two out parameters, which match the standard and ID fields of
		/// IdentDomyslnejAnalizy.
		/// </summary>
		void PobierzIDDomyslnejAnalizy(ProcedureId procID, int kontID, out bool domyslnaStandardowa, out int domyslnaID);

		void LadujDaneStartoweWstawkiAnalizy(WstawkaAnalizy wstawka);

		void LadujDaneKompletneWstawkiAnalizy(WstawkaAnalizy wstawka);

		void ZapiszWstawkeAnalizy(WstawkaAnalizy wstawka);

		bool ZablokujDoEdycjiWstawki(WstawkaAnalizy wstawka, out string Oper, bool zaakceptowane);

		bool ZwolnijEdycjeWstawki(WstawkaAnalizy wstawka, out string Oper);

		void UsunWstawkeAnalizy(WstawkaAnalizy wstawka);

		void LadujDaneUlubieniaAnalizy(UlubienieAnalizy ulubienie);

		void ZapiszUlubienieAnalizy(UlubienieAnalizy ulubienie);

		void UsunUlubienieAnalizy(UlubienieAnalizy ulubienie);

		void LadujDaneZakazuDoAnalizy(ZakazDoAnalizy zakaz);

		void ZapiszZakazDoAnalizy(ZakazDoAnalizy zakaz);

		void UsunZakazDoAnalizy(ZakazDoAnalizy zakaz);

		string LadujKodOperatoraZakazuDoAnalizy(ZakazDoAnalizy zakaz);

		int LadujIDOperatoraZakazuDoAnalizy(ZakazDoAnalizy zakaz);

		void OdtwarzajStandardoweAnalizy();

		List<ZnalezionaAnaliza> SzukajTekstu(string szukanyTekst);
	}
}

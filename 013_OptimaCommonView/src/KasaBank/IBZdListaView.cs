/*
 * List view contract over the same COM types, with three areas the presenter reads from. The main
 * list covers RejestrID, Waluta, dates, the Rozliczone... flags, Podmiot, Kategoria, KwotaMin and
 * KwotaMax. A Kalendarz area has its own register, currency and date range. A Paczki area has its
 * own register. The view also receives currency lists and bool flags, and opens nested edits
 * through EdytujZapisKB and EdytujDokumentHaMag.
 */
using System.Collections.Generic;
using System.Data;
using CDNBase;
using CDNHeal;
using CDNHlmn;
using OP_KASBOLib;
using Optima.Common.View.Enums;
using Optima.Common.View.Logistyka;

namespace Optima.Common.View.KasaBank
{
	public interface IBZdListaView : IMultiListView, IProviderListViewBase, IListView, IProceduralView, IView, global::System.IDisposable, IInitialableView, ISupportLogView, ICreationalView, IModificationDisable, ICustomerId, ILookupListView
	{
		int RejestrID { get; }

		string RejestrSymbol { get; }

		bool PrzelewyDoWyslania { get; set; }

		bool PaczkiDoWyslania { get; set; }

		bool TylkoSplitPay { get; set; }

		IWaluta Waluta { get; }

		string WalutaSymbol { get; set; }

		bool ZakresDat { get; }

		System.DateTime DataOd { get; set; }

		System.DateTime DataDo { get; set; }

		bool RozliczoneNie { get; set; }

		bool RozliczoneCzesciowo { get; set; }

		bool RozliczoneCalkowicie { get; set; }

		bool RozliczoneNiePodlega { get; set; }

		/// <summary>
		/// TylkoNieRozliczone is read-only, unlike the four read/write Rozliczone... flags above
		/// it.
		/// </summary>
		bool TylkoNieRozliczone { get; }

		bool TylkoPrzeterminowaneDataReal { get; set; }

		bool TylkoPrzeterminowaneTermin { get; set; }

		IPodmiot Podmiot { get; }

		int PodmiotTyp { get; set; }

		int PodmiotID { get; set; }

		string PodmiotAkronim { get; }

		IKategoria Kategoria { get; }

		int KategoriaID { get; }

		string KategoriaKod { get; }

		decimal KwotaMin { get; }

		decimal KwotaMax { get; }

		bool Zaznaczenia { get; }

		bool CzyListaJestPusta { get; }

		bool CzyPaczkiListaJestPusta { get; }

		bool Kalendarz { get; }

		/// <summary>
		/// Set-only DataTable through which the presenter supplies the Kalendarz rows. The
		/// Kalendarz... getters around it expose the view's own register, currency, dates and
		/// options.
		/// </summary>
		DataTable KalendarzDataSource { set; }

		int KalendarzRejestrID { get; }

		string KalendarzRejestrSymbol { get; }

		string KalendarzWalutaSymbol { get; }

		System.DateTime KalendarzDataOd { get; }

		System.DateTime KalendarzDataDo { get; }

		bool KalendarzPomijajDniBezObrotow { get; }

		bool KalendarzZdarzenia { get; }

		bool KalendarzZapisy { get; }

		bool KalendarzPomijajZdarzeniaNieRozliczac { get; }

		bool KalendarzPomijajZapisyNieRozliczac { get; }

		bool KalendarzWynikiAktualne { get; }

		void PrzeladujWaluty(IList<string> _waluty);

		void UstawWidocznoscCDC(bool _bKolumnaCDCWidoczna);

		void UstawWidocznosc_EksportPP(bool _bWidoczny, bool _bStrzalkaWidoczna);

		void UstawWidocznosc_PaczkiEksportPP(bool _bWidoczny, bool _bStrzalkaWidoczna);

		void UstawAktywnosc_EksportPP(bool _bAktywne);

		void UstawAktywnosc_PaczkiEksportPP(bool _bAktywne);

		void UstawEdytowalnosc_PrzelewyDoWyslania(bool _bEdytowalne);

		void UstawWidocznosc_PrzychodDoRozliczenia(bool _bWidoczny);

		void UstawWidocznosc_RozchodDoRozliczenia(bool _bWidoczny);

		void UkryjStrzalkeTypuPodmiotu();

		/// <summary>
		/// _zapisKB is passed by ref, so the view may replace the caller's IZapisKB with a
		/// different object. Callers should read the variable after the call rather than rely on a
		/// copy taken before it.
		/// </summary>
		void EdytujZapisKB(global::CDNBase.IAdoSession _session, global::OP_KASBOLib.IZdarzenieKB _zdarzenieKB, ref global::OP_KASBOLib.IZapisKB _zapisKB);

		void EdytujDokumentHaMag(global::OP_KASBOLib.IZdarzenieKB zdarzenieKB, global::CDNHlmn.DokumentHaMag _dokumentHaMag, IEditCollectionItemView _fsView);

		/// <summary>
		/// Plain read/write string state kept on the view.
		/// </summary>
		string BnkSessionToken { get; set; }

		void ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent();

		/// <summary>
		/// TabPaczki and the Paczki... getters mirror RejestrID and RejestrSymbol for the Paczki
		/// area.
		/// </summary>
		bool TabPaczki { get; }

		int PaczkiRejestrID { get; }

		string PaczkiRejestrSymbol { get; }

		/// <summary>
		/// Read/write lookup value, accompanied by the read-only CzyPaczkaPrzelewowLookup flag and
		/// its own register id.
		/// </summary>
		IPaczkaPrzelewow PaczkaPrzelewowLookup { get; set; }

		bool CzyPaczkaPrzelewowLookup { get; }

		int PaczkaPrzelewowLookup_RejestrID { get; }
	}
}

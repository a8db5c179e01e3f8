/*
 * Edit view contract built on COM types from OP_KASBOLib and CDNHeal. The presenter hands the
 * IZdarzenieKB to the view through a set-only property and reaches its sublists as
 * IComSublistView. It drives individual controls or groups of them through Ustaw... methods that
 * are either parameterless or take bool flags. Four numbered groups of CDCSEPA properties carry
 * read/write values between view and presenter. RefreshWindow lets the presenter trigger a refresh
 * of the whole form.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Enums;
using Optima.Common.View.Enums;
using Optima.Common.View.Logistyka;
using Optima.Common.View.Lookups;

namespace Optima.Common.View.KasaBank
{
	public interface IBZdEdycjaView : IEditByKeyView, IEditView, IProceduralView, IView, IDisposable, IChangeableSessionView, ISessionView, ISavableView, IExtendedInitialableView, IInitialableView, IComplexView, IAfterLoadView, IIdentifiedView, ISupportLogView, IContextualView, ICanTrackSession, IValidatingView, IEditCollectionItemView, ICustomerId
	{
		/// <summary>
		/// Set-only: code that needs the object later must keep its own reference, because this
		/// interface has no getter.
		/// </summary>
		global::OP_KASBOLib.IZdarzenieKB ZdarzenieKB { set; }

		IComSublistView RozliczeniaKBSublist { get; }

		IComSublistView PodpisyPrzelewuSublist { get; }

		IComSublistView AutoryzacjePrzelewuSublist { get; }

		IComSublistView AkceptacjePaczkiPrzelewowSublist { get; }

		/// <summary>
		/// These four ...PrzyDodawaniuZdarzenia properties are read/write. They mix COM types
		/// (IRachunek, IPodmiot, IKategoria) with the StatusRozliczenia enum.
		/// </summary>
		global::OP_KASBOLib.IRachunek RachunekPrzyDodawaniuZdarzenia { get; set; }

		StatusRozliczenia StatusRozliczeniaPrzyDodawaniuZdarzenia { get; set; }

		global::CDNHeal.IPodmiot PodmiotPrzyDodawaniuZdarzenia { get; set; }

		global::CDNHeal.IKategoria KategoriaPrzyDodawaniuZdarzenia { get; set; }

		/// <summary>
		/// OkresObrId and TypKategorii are set-only, while WalutaRozliczeniaSystemowa and
		/// TypKursuWalutyId are read-only.
		/// </summary>
		int OkresObrId { set; }

		bool CzySynchronizowacKwote { get; set; }

		bool WalutaRozliczeniaSystemowa { get; }

		TypKategorii TypKategorii { set; }

		int TypKursuWalutyId { get; }

		/// <summary>
		/// Takes an int-to-string dictionary, so each entry pairs a numeric key with a string.
		/// </summary>
		void UstawDataSource_PodmiotRachunekLp(IDictionary<int, string> _dataSource);

		void UstawDataSource_StatusyRozliczenia();

		void UstawEdytowalnosc_DefinicjaDokumentu(bool _bEdytowalne);

		void UstawNumerPelny(string _nrPelny, bool _promptBAktywny);

		void UstawEdytowalnosc_NumerObcy(bool _bEdytowalne);

		void UstawEdytowalnosc_FormaPlatnosci(bool _bEdytowalne);

		void UstawEdytowalnosc_DataDok(bool _bEdytowalne);

		void UstawTermin(bool _czyTermin);

		/// <summary>
		/// Takes three flags: one for the group, plus two separate locks named for Termin and
		/// DataReal.
		/// </summary>
		void UstawEdytowalnosc_GrupaTerminu(bool _bEdytowalne, bool _bZablokujTermin, bool _bZablokujDataReal);

		/// <summary>
		/// Takes four independent flags, one for each state named in the parameters: Bufor,
		/// DoRealizacji, Wyslane and Zrealizowane.
		/// </summary>
		void UstawEdytowalnosc_Stan(bool _bBuforDostepny, bool _bDoRealizacjiDostepny, bool _bWyslaneDostepny, bool _bZrealizowaneDostepny);

		void UstawWidocznosc_Podmiot(bool _bWidoczne);

		void UstawEdytowalnosc_Podmiot(bool _bEdytowalne);

		void UstawWidocznosc_TypPodmiotu(bool _bWidoczne);

		void UstawWidocznosc_PodmiotRachunekLp(bool _bWidoczne);

		void UstawWidocznoscEdytowalnosc_PodmiotRachunekLp(bool _bWidoczne, bool _bEdytowalne);

		void UstawWidocznosc_Kwoty(bool _bKwotyWalWidoczne, bool _bKwotySysWidoczne);

		void UstawEdytowalnosc_Kwoty(bool _bKwotyWalWidoczne, bool _bKwotySysWidoczne);

		void UstawWidocznosc_KwotyRoz(bool _bWidoczne1, bool _bWidoczne2);

		void Ustaw_SymboleWalut();

		/// <summary>
		/// Six flags forming three Widoczna/Edytowalna pairs, for WalutaDok, WalutaRoz and
		/// ParamWalutyRoz, in that order.
		/// </summary>
		void UstawWidocznoscEdytowalnosc_Waluty(bool _bWalutaDokWidoczna, bool _bWalutaDokEdytowalna, bool _bWalutaRozWidoczna, bool _bWalutaRozEdytowalna, bool _bParamWalutyRozWidoczne, bool _bParamWalutyRozEdytowalne);

		void UstawWidocznosc_GridRozliczenia(bool _bWidoczne);

		/// <summary>
		/// Insert, change and delete are separate switches. For example, (true, true, false) allows
		/// adding and changing rows but not deleting them.
		/// </summary>
		void UstawEdytowalnosc_GridRozliczenia(bool _bInsertAktywny, bool _bChangeAktywny, bool _bDeleteAktywny);

		void UstawEdytowalnosc_Rozliczono(bool _bEdytowalne);

		void UstawEdytowalnosc_CzySynchronizowacKwote(bool _bEdytowalne);

		/// <summary>
		/// No flag is passed here, so blocking and unblocking take two separate calls, and nothing
		/// in this interface reports the current state.
		/// </summary>
		void ZablokujDodawanieRozliczen();

		void OdblokujDodawanieRozliczen();

		void UstawEdytowalnosc_GrupaBanku(bool _bEdytowalne);

		void UkryjKategorie();

		void UstawEdytowalnosc_Kategoria(bool _bEdytowalne);

		void UstawEdytowalnosc_Priorytet(bool _bEdytowalne);

		void UstawWidocznoscEdytowalnosc_KontoPrzec(bool _bWidoczne, bool _bEdytowalne);

		void UstawEdytowalnosc_Opis(bool _bEdytowalne);

		void UstawWidocznosc_GrupaElixir(bool _bWidoczne);

		void UstawEdytowalnosc_GrupaElixir(bool _bEdytowalne);

		/// <summary>
		/// Returns a bool, so the presenter can branch on the view's answer.
		/// </summary>
		bool PotwierdzKursReczny();

		IProviderLookupView SchematyWindykacjiLookup { get; }

		IComSublistView HistoriaWindykacjiSublist { get; }

		void UstawWidocznosc_Windykacja(bool visibility);

		void UstawWidocznosc_SEPA(bool _bWidoczne);

		void UstawEdytowalnosc_SEPA(bool _bEdytowalne);

		/// <summary>
		/// First of four numbered CDCSEPA groups. Groups 1 and 3 hold ten properties each; groups 2
		/// and 4 add a Nazwa string and hold eleven.
		/// </summary>
		bool CDCSEPAInfo1 { get; set; }

		CDCSEPAOsobaTyp CDCSEPAOsobaTyp1 { get; set; }

		DateTime CDCSEPADataUr1 { get; set; }

		string CDCSEPAKraj1 { get; set; }

		string CDCSEPAWojewodztwo1 { get; set; }

		string CDCSEPAMiasto1 { get; set; }

		string CDCSEPABICBEI1 { get; set; }

		string CDCSEPAIdentTyp1 { get; set; }

		string CDCSEPAIdent1 { get; set; }

		string CDCSEPAIdentWyst1 { get; set; }

		/// <summary>
		/// Group 2 opens with CDCSEPANazwa2, which group 1 lacks; group 4 repeats this layout.
		/// </summary>
		bool CDCSEPAInfo2 { get; set; }

		string CDCSEPANazwa2 { get; set; }

		CDCSEPAOsobaTyp CDCSEPAOsobaTyp2 { get; set; }

		DateTime CDCSEPADataUr2 { get; set; }

		string CDCSEPAKraj2 { get; set; }

		string CDCSEPAWojewodztwo2 { get; set; }

		string CDCSEPAMiasto2 { get; set; }

		string CDCSEPABICBEI2 { get; set; }

		string CDCSEPAIdentTyp2 { get; set; }

		string CDCSEPAIdent2 { get; set; }

		string CDCSEPAIdentWyst2 { get; set; }

		bool CDCSEPAInfo3 { get; set; }

		CDCSEPAOsobaTyp CDCSEPAOsobaTyp3 { get; set; }

		DateTime CDCSEPADataUr3 { get; set; }

		string CDCSEPAKraj3 { get; set; }

		string CDCSEPAWojewodztwo3 { get; set; }

		string CDCSEPAMiasto3 { get; set; }

		string CDCSEPABICBEI3 { get; set; }

		string CDCSEPAIdentTyp3 { get; set; }

		string CDCSEPAIdent3 { get; set; }

		string CDCSEPAIdentWyst3 { get; set; }

		bool CDCSEPAInfo4 { get; set; }

		string CDCSEPANazwa4 { get; set; }

		CDCSEPAOsobaTyp CDCSEPAOsobaTyp4 { get; set; }

		DateTime CDCSEPADataUr4 { get; set; }

		string CDCSEPAKraj4 { get; set; }

		string CDCSEPAWojewodztwo4 { get; set; }

		string CDCSEPAMiasto4 { get; set; }

		string CDCSEPABICBEI4 { get; set; }

		string CDCSEPAIdentTyp4 { get; set; }

		string CDCSEPAIdent4 { get; set; }

		string CDCSEPAIdentWyst4 { get; set; }

		/// <summary>
		/// Takes three flags named add, chg and del, the same three-switch shape used for the
		/// settlement grid.
		/// </summary>
		void UstawEdycjePodpisowPrzelewu(bool _add, bool _chg, bool _del);

		void UstawEdycjeAutoryzacjiPrzelewu(bool _add, bool _chg, bool _del);

		void RefreshWindow();
	}
}

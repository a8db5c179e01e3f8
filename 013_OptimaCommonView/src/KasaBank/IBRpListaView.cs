/*
 * List view contract. The presenter reads state such as ZakresDat, DataOd, DataDo, UkryjZamkniete
 * and UkryjZaksiegowane, and pushes settings back through Ustaw... methods that take bool flags.
 * RejestrID and WalutaSymbol are read/write, but RejestrSymbol is read-only, so the symbol cannot
 * be assigned through this interface.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.View.KasaBank
{
	public interface IBRpListaView : IProviderListView, IProviderListViewBase, IListView, IProceduralView, IView, IDisposable, IInitialableView, ISupportLogView, ICreationalView, IModificationDisable, ILookupListView
	{
		bool ZakresDat { get; }

		DateTime DataOd { get; }

		DateTime DataDo { get; }

		int RejestrID { get; set; }

		string RejestrSymbol { get; }

		string WalutaSymbol { get; set; }

		bool UkryjZamkniete { get; }

		bool UkryjZaksiegowane { get; }

		bool ListaJestPusta { get; }

		bool CancelEditing { get; set; }

		/// <summary>
		/// Set-only: the presenter can assign it, but this interface gives no way to read it back.
		/// </summary>
		bool NieBlokujRejestru { set; }

		void UstawTytulOkna(string _tytul);

		void PrzeladujWaluty(IList<string> _waluty);

		void UstawWidocznosc_Waluta(bool _bWidoczne);

		void UstawWidocznosc_PrzyciskKsiegowania(bool _bWidoczne);

		void UstawAktywnosc_PrzyciskKsiegowania(bool _bAktywne);

		void UstawWidocznosc_PrzyciskRenumeracji(bool _bWidoczne);

		void UstawAktywnosc_PrzyciskRenumeracji(bool _bAktywne);

		void UstawWidocznoscMW(bool _bMWWidoczny, bool _bKolumnaRozKurMWWidoczna);

		void UstawWidocznoscCDC(bool _bKolumnaCDCWidoczna);
	}
}

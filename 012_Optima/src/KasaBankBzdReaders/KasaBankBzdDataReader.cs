/*
 * Reads the BZd list through a BZdListaDataProvider, narrowed by two filter fragments returned by
 * FiltrZakazowDoKas. The constructor builds a BZd fragment and a BRa fragment and hands both to
 * ApplyAdditionalFilters. They are fixed once per reader instance and appended to base.Filter
 * whenever Filter is read.
 */
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.KasaBank;
using Optima.Common.Enums;
using Optima.Common.Logic;
using FilteredReaders;

namespace KasaBankBzdReaders
{
	internal class KasaBankBzdDataReader : FilteredDataReaderBase
	{
		public KasaBankBzdDataReader(OptimaContext context) : base(context, ProcedureId.BankoweZamowieniaRozliczeniaGridView) //23013
		{
				string bzdFilter = this.kasaBankService.FiltrZakazowDoKas("BZd", ObiektZakazuDoKas.BankoweZamowieniaNaPlatnosc, AkcjaZakazuDoKas.DodawanieRozliczenZBankowychZamowien);
				string braFilter = this.kasaBankService.FiltrZakazowDoKas("BRa", ObiektZakazuDoKas.BankoweRozliczeniaZamowienZPlatnosciami, AkcjaZakazuDoKas.DodawanieNowychRozliczenZBankowychZamowien);
				this.ApplyAdditionalFilters(bzdFilter, braFilter);
			
		}

		protected override IAdaptableDataProvider CreateDataProviderCore()
		{
			return new BZdListaDataProvider(Context.Data);
		}
	}
}

/*
 * Reads the list for RejestryBankoweGridView through a BZpListaDataProvider. The constructor asks
 * kasaBankService, already created by the base constructor, for a BZp fragment and a BRa fragment.
 * It passes both to ApplyAdditionalFilters, so every later Filter read carries them after
 * base.Filter.
 */
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.KasaBank;
using Optima.Common.Enums;
using Optima.Common.Logic;
using FilteredReaders;

namespace KasaBankBzpReaders
{
    internal class KasaBankBzpDataReader : FilteredDataReaderBase
    {
        public KasaBankBzpDataReader(OptimaContext context) : base(context, ProcedureId.RejestryBankoweGridView) //23007
        {
                string bzdFilter = this.kasaBankService.FiltrZakazowDoKas("BZp", ObiektZakazuDoKas.BankoweZamowieniaPlatnosci, AkcjaZakazuDoKas.DodawanieRozliczenZBankowychZamowien);
                string braFilter = this.kasaBankService.FiltrZakazowDoKas("BRa", ObiektZakazuDoKas.BankoweRozliczeniaZamowienZPlatnosciami, AkcjaZakazuDoKas.DodawanieNowychRozliczenZBankowychZamowien);
                this.ApplyAdditionalFilters(bzdFilter, braFilter);
            
        }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            // Unlike the other KasaBank providers here, this one also receives
            // Context.Slowniki.KpColumns.
            return new BZpListaDataProvider(Context.Data, Context.Slowniki.KpColumns);
        }
    }
}

/*
 * Maps a procedure id and list number to a delegate that builds the matching query-parts provider.
 * The constructor registers every pair once, each with list number 1, and captures
 * OptimaContext.Instance as read at that moment. Create looks the pair up and runs its delegate,
 * so each call returns a new reader. Adding a reader means adding one Providers.Add line with a
 * key not already present.
 */
using System;
using System.Collections.Generic;

using Optima.Common.Logic.DataReaders.Handel;
using Optima.Common.Logic.DataReaders.Slowniki;
using Optima.Common.Logic.DataReaders.Ksiegowosc;
using Optima.Common.Logic.DataReaders.Logistyka;
using FixedAssetReaders;
using KasaBankBraReaders;
using KasaBankBrpReaders;
using KasaBankBzdReaders;
using KasaBankBzpReaders;
using KadryPreReaders;

namespace Optima.Common.Logic.DataReaders
{
    public class QueryPartsProviderFactory
    {
        /// <summary>
        /// Keyed by the pair (procedure id, list number). The values are delegates rather than
        /// instances, so a reader is constructed only when Create asks for it.
        /// </summary>
        private readonly IDictionary<(ProcedureId, int), Func<IQueryPartsProvider>> Providers;

        public QueryPartsProviderFactory()
        {
            Providers = new Dictionary<(ProcedureId, int), Func<IQueryPartsProvider>>();

            // Read once here, and every delegate below captures this variable. Readers built by
            // later Create calls therefore get this instance, even if OptimaContext.Instance
            // returns another by then.
            var context = OptimaContext.Instance;

            // Dictionary.Add throws ArgumentException on a repeated key, so a duplicate
            // registration anywhere below makes the constructor itself fail.
            Providers.Add((ProcedureId.PoleceniaWyjazduDoKasaGridview, 1), () => new BOListaDataReader(context)); //25025
            Providers.Add((ProcedureId.FakturyListaGridview, 1), () => new FaListaDataReader(context));//25001
            Providers.Add((ProcedureId.EsklepKoszykiGridview, 1), () => new FRRListaDataReader(context));//25074
            Providers.Add((ProcedureId.WydawnictwoSWSwyszukiwanie, 1), () => new FWSListaDataReader(context));//29118
            Providers.Add((ProcedureId.WydawnictwoSWZwyszukiwanie, 1), () => new FWZListaDataReader(context));//29119
            Providers.Add((ProcedureId.PZZtytulu, 1), () => new FZListaDataReader(context));//29046
            Providers.Add((ProcedureId.KarInformatorGridview, 1), () => new KntListaDataReader(context));//20200
            Providers.Add((ProcedureId.MagazynyListaGridview, 1), () => new MMListaDataReader(context));//25033
            Providers.Add((ProcedureId.PinfoGights, 1), () => new PAListaDataReader(context));//29045
            Providers.Add((ProcedureId.WydawnictwoPFcertyfikaty, 1), () => new PFListaDataReader(context));//29109
            Providers.Add((ProcedureId.ZakupMagazynoweListaGridview, 1), () => new PIListaDataReader(context));//25027
            Providers.Add((ProcedureId.Nowi, 1), () => new PKAListaDataReader(context));//25077
            Providers.Add((ProcedureId.WZListaGridview, 1), () => new PWListaDataReader(context));//25031
            Providers.Add((ProcedureId.WZDokumentyTowarowe, 1), () => new PWPListaDataReader(context));//25043
            Providers.Add((ProcedureId.ParagonyListaGridview, 1), () => new PZListaDataReader(context));//25023
            Providers.Add((ProcedureId.WorkPlannerListGridview, 1), () => new ROListaDataReader(context));//25040
            Providers.Add((ProcedureId.RWListaGridview, 1), () => new RWListaDataReader(context));//25029
            Providers.Add((ProcedureId.RWSListaGridview, 1), () => new RWSListaDataReader(context));//25044
            Providers.Add((ProcedureId.WydawnictwoTFStatusyFaktur, 1), () => new TFListaDataReader(context));//29160
            Providers.Add((ProcedureId.Nadruki, 1), () => new WKAListaDataReader(context));//25076
            Providers.Add((ProcedureId.ZamowieniaListaGridview, 1), () => new WZListaDataReader(context));//25021
            Providers.Add((ProcedureId.ZasListaGridview, 1), () => new ZasListaDataReader(context));//25010
            Providers.Add((ProcedureId.ZDListaGridview, 1), () => new ZDListaDataReader(context));//25041
            // The four KasaBank readers registered next pass these same procedure ids to their own
            // base constructors, so change both places together.
            Providers.Add((ProcedureId.BankoweZamowieniaDokGridView, 1), () => new KasaBankBraDataReader(context));//23003
            Providers.Add((ProcedureId.BankoweZamowieniaPlatnosciGridView, 1), () => new KasaBankBrpDataReader(context));//23009
            Providers.Add((ProcedureId.BankoweZamowieniaRozliczeniaGridView, 1), () => new KasaBankBzdDataReader(context));//23013
            Providers.Add((ProcedureId.RejestryBankoweGridView, 1), () => new KasaBankBzpDataReader(context));//23007
            Providers.Add((ProcedureId.WydawnictwoDeklaracjeRKUP, 1), () => new Cit8ListaDataReader(context));//26021
            Providers.Add((ProcedureId.ListaDokumentowKsiegowychKH, 1), () => new ListaDekretowKhDataReader(context));//26001
            Providers.Add((ProcedureId.JPKVersion7, 1), () => new JpkV7ListaDataReader(context));//30816
            Providers.Add((ProcedureId.KPRGridview, 1), () => new KPRListaDataReader(context));//20120
            Providers.Add((ProcedureId.OperacjeNaLiczniku, 1), () => new SrHListaDataReader(context));//20402
            Providers.Add((ProcedureId.SrodkiTrwaleListaGridview, 1), () => new SrtFixedAssetsDataReader(context));//20400
            Providers.Add((ProcedureId.VatKP, 1), () => new VaNListaDataReader(context));//20100
            // Fully qualified, which pins this entry to the Logistyka reader whatever other names
            // the usings bring in.
            Providers.Add((ProcedureId.ZleceniaListaGridview, 1), () => new Common.Logic.DataReaders.Logistyka.ZleceniaListaDataReader(context));//25097
            Providers.Add((ProcedureId.KadryPracownicyGridview, 1), () => new KadryPreDataReader(context));//24000
            Providers.Add((ProcedureId.RecepcjonowanieTowaruListaGridview, 1), () => new RecepListaDataReader(context));//29075
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an unregistered pair. Since every
        /// entry uses list 1, any other listId fails: Create(ProcedureId.VatKP, 2) throws, while
        /// Create(ProcedureId.VatKP) returns a new VaNListaDataReader.
        /// </summary>
        public IQueryPartsProvider Create(ProcedureId procedureId, int listId = 1)
        {
            return Providers[(procedureId, listId)]();
        }
    }
}

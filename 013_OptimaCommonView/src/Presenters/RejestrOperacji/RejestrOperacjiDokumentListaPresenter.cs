/*
 * Lists the operation-register entries for one document, choosing between two data providers from
 * the document type given at construction. ProviderListPresenter calls CreateDataProvider, which
 * passes the stored flag, type and id to whichever provider was chosen.
 */
using System;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;

namespace Optima.Common.View.Presenters.RejestrOperacji
{
    public class RejestrOperacjiDokumentListaPresenter : ProviderListPresenter<IRejestrOperacjiDokumentListaView>
    {
        public RejestrOperacjiDokumentListaPresenter(IRejestrOperacjiDokumentListaView view, Boolean useConfigDb, Int32 dokumentTyp, Int32 dokumentId) 
            : base(view)
        {
            _useConfigDb = useConfigDb;
            _dokumentTyp = dokumentTyp;
            _dokumentId = dokumentId;

            // For Kontrahent use another dataProvider
            if (dokumentTyp == 1103)
                _dataProviderTyp = RejestrOperacjiDokumentDataProviderTyp.Kontrahent;
        }

        protected override IListDataProvider CreateDataProvider()
        {
            if (_dataProviderTyp == RejestrOperacjiDokumentDataProviderTyp.Kontrahent)
                return new RejestrOperacjiKntDataProvider(DataContext, _useConfigDb, _dokumentTyp, _dokumentId);

            return new RejestrOperacjiDokumentListaDataProvider(DataContext, _useConfigDb, _dokumentTyp, _dokumentId);
        }

        private Boolean _useConfigDb;

        private Int32 _dokumentTyp;

        private Int32 _dokumentId;

        private RejestrOperacjiDokumentDataProviderTyp _dataProviderTyp;
    }
}

/*
 * Presents the operation register as a multi-list with two contexts, each backed by its own
 * RejestrOperacjiListaDataProvider that differs only in its boolean argument. CustomFilter narrows
 * every list by the date range the view supplies.
 */
using System;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.View.Presenters.RejestrOperacji
{
    public class RejestrOperacjiListaPresenter : MultiListPresenter<IRejestrOperacjiListaView>
    {
        public RejestrOperacjiListaPresenter(IRejestrOperacjiListaView view) : base(view)
        {
        }

        protected override IListDataProvider CreateDataProvider(Int32 listContextId)
        {
            // Context ids 1 and 2 get the two provider variants; any other id falls back to the
            // base presenter.
            switch (listContextId)
            {
                case 1:
                    _dataProvider = new RejestrOperacjiListaDataProvider(DataContext, false);
                    return _dataProvider;

                case 2:
                    _dataProviderPsa = new RejestrOperacjiListaDataProvider(DataContext, true);
                    return _dataProviderPsa;
            }

            return base.CreateDataProvider(listContextId);
        }

        protected override String CustomFilter
        {
            get
            {
                var converter = this.DataContext.FieldValueConverter;

                // Both date bounds are inclusive and are appended only while View.FiltrData is
                // true; with it false the result is just the base filter.
                return this.DataContext.Where
                    .Condition(base.CustomFilter)
                    .And.Condition("ROP_Data >= " + converter.ConvertValue(this.View.DataOd, false), AppendIf.IsTrue, this.View.FiltrData)
                    .And.Condition("ROP_Data <= " + converter.ConvertValue(this.View.DataDo, false), AppendIf.IsTrue, this.View.FiltrData)
                    .ToString();
            }
        }

        private RejestrOperacjiListaDataProvider _dataProvider;

        private RejestrOperacjiListaDataProvider _dataProviderPsa;
    }
}

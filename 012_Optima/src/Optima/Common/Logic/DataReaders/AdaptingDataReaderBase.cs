using Optima.Common.DataAccess;

namespace Optima.Common.Logic.DataReaders
{
    /// <summary>
    /// Base of the list readers: gives the FROM part and the mandatory WHERE part of a list's query
    /// by asking the list's data provider (made once, on first use) with the reader's filter.
    /// </summary>
    public abstract class AdaptingDataReaderBase : IQueryPartsProvider
    {
        private IAdaptableDataProvider dataProvider;

        protected AdaptingDataReaderBase(OptimaContext context, ProcedureId procedureId)
        {
            Context = context;
            ProcedureId = procedureId;
        }

        protected OptimaContext Context { get; }

        public ProcedureId ProcedureId { get; }

        protected abstract IAdaptableDataProvider CreateDataProviderCore();

        protected IAdaptableDataProvider DataProvider
        {
            get { return dataProvider ?? (dataProvider = CreateDataProviderCore()); }
        }

        /// <summary>Filter expression handed to the provider; none by default.</summary>
        protected virtual string Filter
        {
            get { return string.Empty; }
        }

        public string From
        {
            get { return DataProvider == null ? string.Empty : DataProvider.From(Filter); }
        }

        public string MandatoryFilter
        {
            get { return DataProvider == null ? Filter : DataProvider.Where(Filter); }
        }

        /// <summary>
        /// The fluent query of the table readers (Select(..).FromDefaultSource().Where(..).GetSql*(..)) over this list's
        /// FROM and mandatory WHERE parts, on the company database.
        /// </summary>
        public ISelectClause Select(string text)
        {
            return new ListQueryReader(this).Select(text);
        }

        public ISelectClause Select(params string[] columns)
        {
            return new ListQueryReader(this).Select(columns);
        }

        private sealed class ListQueryReader : DataReaderBase
        {
            private readonly AdaptingDataReaderBase list;

            public ListQueryReader(AdaptingDataReaderBase list) : base(list.Context)
            {
                this.list = list;
            }

            protected override string From
            {
                get { return list.From; }
            }

            protected override string Filter
            {
                get { return list.MandatoryFilter; }
            }

            protected override bool UseConfigurationDatabase
            {
                get { return false; }
            }
        }
    }
}

using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Wydruki.EMail;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Strategies;

namespace Optima.Common.View.Wydruki.EMail.Presenters
{
    /// <summary>
    /// Prezenter listy szablonów e-mail/SMS (CDN.MailSzablony danego typu), z filtrem szablonów
    /// powiązanych i niepowiązanych z operacją (CDN.MailSzablonyPodlaczenia).
    /// </summary>
    public class ListaSzablonowMailPresenter : ProviderListPresenter<IListaSzablonowMailView>
    {
        private readonly TemplateType template;

        public ListaSzablonowMailPresenter(IListaSzablonowMailView view, TemplateType template)
            : base(view)
        {
            this.template = template;
            RowDeletingStrategy = new SzablonDeletingStrategy(template);
        }

        /// <summary>
        /// Typ szablonów na liście.
        /// </summary>
        public TemplateType Template
        {
            get { return template; }
        }

        /// <summary>
        /// Widok zmienił ShowLinked/ShowUnlinked: lista jest filtrowana od nowa.
        /// </summary>
        public void FilterChanged()
        {
            ApplyFilters();
        }

        protected override IListDataProvider CreateDataProvider()
        {
            return new EMailTemplatesListDataProvider(DataContext, (int)template);
        }

        /// <summary>
        /// Powiązane = podłączone do operacji LinkProcId (do dowolnej, gdy LinkProcId to 0).
        /// </summary>
        protected override string CustomFilter
        {
            get
            {
                bool linked = View.ShowLinked, unlinked = View.ShowUnlinked;
                if (linked && unlinked)
                    return base.CustomFilter;
                if (!linked && !unlinked)
                    return "0=1";

                string podlaczone = "SELECT MSzP_MSzID FROM CDN.MailSzablonyPodlaczenia" +
                    (View.LinkProcId != 0 ? " WHERE MSzP_ProcID = " + View.LinkProcId.ToString() : string.Empty);
                return DataContext.Where.Condition(base.CustomFilter)
                    .And.Condition("MSz_MSzID " + (linked ? "IN" : "NOT IN") + " (" + podlaczone + ")").ToString();
            }
        }

        /// <summary>
        /// Usuwa szablony przez repozytorium szablonów (które sprawdza, czy usunięcie jest możliwe).
        /// </summary>
        private class SzablonDeletingStrategy : RowDeletingStrategyBase
        {
            private readonly TemplateType template;

            public SzablonDeletingStrategy(TemplateType template)
            {
                this.template = template;
            }

            protected override void DeleteItem(object key)
            {
                var repository = new EMailTemplatesRepository(template);
                repository.RemoveTemplate(new EMailTemplate(System.Convert.ToInt32(key), repository, template));
            }

            public override void DataForRejestrOperacji(IIdentifiedView view, object Key, out bool useLog, out Optima.Common.Enums.OptimaType optimaType, out bool useConfig)
            {
                base.DataForRejestrOperacji(view, Key, out useLog, out optimaType, out useConfig);
                // szablony leżą w bazie konfiguracyjnej
                useConfig = true;
            }
        }
    }
}

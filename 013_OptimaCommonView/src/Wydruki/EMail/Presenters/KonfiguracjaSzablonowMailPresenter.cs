using System;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Wydruki.EMail;
using Optima.Common.View.Presenters;
using Optima.Common.View.Wydruki.Email;

namespace Optima.Common.View.Wydruki.EMail.Presenters
{
    /// <summary>
    /// Prezenter konfiguracji szablonów e-mail/SMS (drzewo procedur i podłączonych do nich szablonów, 014
    /// KonfiguracjaSzablonuMailView i MailTemplateTreeController): usuwanie, podłączanie, odłączanie i
    /// przenoszenie szablonów przez repozytorium szablonów, które sprawdza, czy operacja jest możliwa.
    /// </summary>
    public class KonfiguracjaSzablonowMailPresenter : Presenter<IKonfiguracjaSzablonuMailView>
    {
        private readonly TemplateType template;
        private EMailTemplatesRepository repository;

        public KonfiguracjaSzablonowMailPresenter(IKonfiguracjaSzablonuMailView view, TemplateType template)
            : base(view)
        {
            this.template = template;
        }

        /// <summary>
        /// Typ szablonów w konfiguracji.
        /// </summary>
        public TemplateType Template
        {
            get { return template; }
        }

        private EMailTemplatesRepository Repository
        {
            get { return repository ?? (repository = new EMailTemplatesRepository(template)); }
        }

        public bool SupervisorMode()
        {
            return Context.SupervisorMode;
        }

        public void DeleteItem(int templateId)
        {
            Repository.RemoveTemplate(Szablon(templateId));
        }

        /// <summary>
        /// Podłącza szablony o podanych kluczach (wybrane na liście szablonów) do procedury.
        /// </summary>
        public void LinkTemplate(object[] templateIds, int procId)
        {
            if (templateIds == null)
                return;
            foreach (object id in templateIds)
                Repository.LinkTemplate(Szablon(Convert.ToInt32(id)), procId);
        }

        public void UnLinkTemplate(int templateId, int procId)
        {
            Repository.UnlinkTemplate(Szablon(templateId), procId);
        }

        /// <summary>
        /// Przenosi podłączenie szablonu z procedury źródłowej do docelowej.
        /// </summary>
        public void RelinkTemplate(int templateId, int sourceProcId, int targetProcId)
        {
            Repository.RelinkTemplate(new EMailTemplateLink(sourceProcId, Szablon(templateId), Repository), targetProcId);
        }

        private EMailTemplate Szablon(int templateId)
        {
            return new EMailTemplate(templateId, Repository, template);
        }
    }
}

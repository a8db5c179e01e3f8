namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Podłączenie szablonu wiadomości do procedury (CDN.MailSzablonyPodlaczenia); procedura 0 oznacza
    /// szablon niepodłączony.
    /// </summary>
    public class EMailTemplateLink : ICloneable<EMailTemplateLink>
    {
        private readonly IEMailTemplatesRepository m_Repository;

        public EMailTemplateLink(int procID, EMailTemplate template, IEMailTemplatesRepository repository)
        {
            ProcID = procID;
            Template = template;
            m_Repository = repository;
        }

        public int ProcID { get; set; }

        public EMailTemplate Template { get; set; }

        /// <summary>Kopia do cache'a: zmiany kopii nie dotykają oryginału.</summary>
        public EMailTemplateLink Clone()
        {
            var k = (EMailTemplateLink)MemberwiseClone();
            k.Template = Template == null ? null : Template.Clone();
            return k;
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }
    }
}

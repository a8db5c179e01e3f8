/*
 * Lists e-mail templates from CDN.MailSzablony, showing name and subject. A mandatory filter
 * limits the list to the template type passed to the constructor, and the default order is by
 * name.
 */
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Common
{
    public class EMailTemplatesListDataProvider : ListDataProviderBase
    {
        private int m_template; //OptimaService.RegOptsEMailTab.EmailTemplateID - wybrany na zakładce EMail konfiguracji szablon
        private readonly string[] m_defaultSorting;

        public EMailTemplatesListDataProvider(IDataContext dataContext, int template)
            : base(dataContext, true)
        {
            m_defaultSorting = new string[] { "MSz_Nazwa" };

            KeyField = "MSz_MSzID";
            m_template = template;

            AddFields("MSz_Nazwa", "MSz_Temat");
        }

        /// <summary>
        /// Ogranicza listę do szablonów danego typu
        /// </summary>
        protected override string MandatoryFilter
        {
            // The int is formatted straight into the condition, so a type of 3 yields "MSz_Typ=3".
            get { return "MSz_Typ=" + m_template.ToString(); }
        }

        protected override string From
        {
            get { return @"CDN.MailSzablony A"; }
        }

        /// <summary>
        /// The array is built once in the constructor, and each read returns that same array.
        /// </summary>
        protected override string[] DefaultSorting { get { return m_defaultSorting; } }
    }
}

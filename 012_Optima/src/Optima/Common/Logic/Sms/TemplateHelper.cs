using CDNBase;
using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicParametersLanguage;
using System.Collections.Generic;

namespace Optima.Common.Logic.Sms
{
    /// <summary>
    /// Fills SMS templates stored in the database with dynamic values.
    /// </summary>
    public class TemplateHelper
    {
        private readonly IOptimaDataContext dataContext;

        public TemplateHelper(IOptimaDataContext dataContext)
        {
            this.dataContext = dataContext;
        }

        /// <summary>
        /// Metoda zwraca treść wiadomości przetworzoną przez menadżera wyrażeń dynamicznych.
        /// </summary>
        /// <param name="szablonId">Identyfikator szablonu.</param>
        /// <returns>Wiadomość skonwertowana parametrami szablonu.</returns>
        public string ConvertTemplate(int szablonId)
        {
            // Without variables or an object, the manager resolves only expressions that need
            // neither.
            return this.ConvertTemplate(szablonId, null, null);
        }

        /// <summary>
        /// Metoda zwraca treść wiadomości przetworzoną przez menadżera wyrażeń dynamicznych.
        /// </summary>
        /// <param name="szablonId">Identyfikator szablonu.</param>
        /// <param name="dynamicVariables">Zmienne dynamiczne.</param>
        /// <param name="optimaObjectTypeInfo">Obiekt, którego dotyczy wiadomość.</param>
        /// <returns>Wiadomość skonwertowana parametrami szablonu.</returns>
        public string ConvertTemplate(int szablonId, IDictionary<string, DynamicVariable> dynamicVariables, IOptimaObjectTypeInfo optimaObjectTypeInfo)
        {
            log4net.ILog log = log4net.LogManager.GetLogger(typeof(TemplateHelper));

            // Treść z szablonu.
            string content = this.TemplateText(szablonId);

            return this.ConvertContent(content, optimaObjectTypeInfo, dynamicVariables);
        }

        /// <summary>
        /// Metoda zwraca treść szablonu pobraną z bazy danych.
        /// </summary>
        /// <param name="templateId">Identyfikator szablonu.</param>
        /// <returns>Treść szablonu.</returns>
        public string TemplateText(int templateId)
        {
            // The id is an int, so the concatenation can only add a number to the query.
            string sql = "SELECT [MSz_Tresc] FROM [CDN].[MailSzablony] WHERE MSz_MSzID = " + templateId;
            return this.dataContext.Data.SqlUtils.GetSqlString(sql, true);
        }

        /// <summary>
        /// Metoda konwertująca wiadomośc używając menadżera wyrażeń dynamicznych.
        /// </summary>
        /// <param name="content">Treść wiadomości.</param>
        /// <param name="optimaObject">Obiekt, którego dotyczy wiadomość.</param>
        /// <param name="dynamicVariables">Zmienne dynamiczne.</param>
        public string ConvertContent(string content, IOptimaObjectTypeInfo optimaObject, IDictionary<string, DynamicVariable> dynamicVariables)
        {
            log4net.ILog log = log4net.LogManager.GetLogger(typeof(TemplateHelper));

            // The context must also implement IOptimaContext, or this cast throws
            // InvalidCastException.
            DynamicExpressionManager dynamicExpressionManager =
                new DynamicExpressionManager(((IOptimaContext)this.dataContext).LoginData.Login, content,
                dynamicVariables, new OptimaObjectTypeInfoClass(optimaObject));

            try
            {
                // On any exception the original text is returned unchanged with its placeholders,
                // and nothing is logged.
                content = dynamicExpressionManager.Compute(content);
            }
            catch
            {
                //Logika wyrażeń jest robiona na razie z sepraty i nie jest do końca zgrana pod względem spójności.
                //Wyjątki wysypywały zarówno podczas logowania do programu, jak i w różnych miejsach, a testy wykazywały że z naszej
                //strony wszystko jest ok, a coś nie gra po stronie managera, więc zdecydowaliśmy się na przywrócenie go tutaj.
            }

            return content;
        }
    }
}

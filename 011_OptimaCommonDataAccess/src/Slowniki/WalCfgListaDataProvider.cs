using Optima.Common.Helpers;
using System.Collections.Generic;
namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Źródło danych dla listy walut.
    /// </summary>
    public class WalCfgListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Inicjuje instancję źródła danych.
        /// </summary>
        /// <param name="dataContext">Kontekst danych.</param>
        public WalCfgListaDataProvider(IDataContext dataContext) : base(dataContext, true)
        {
            KeyField = "WNA_Wnaid";

            AddFields("WNA_Symbol", "WNA_Nazwa", "WNA_Kraj", 
                "WNA_Nieaktualizowana");

            // The currency with id 1 is marked as the system currency.
            AddExpression("CASE WHEN WNA_Wnaid = 1 THEN 'Tak' ELSE '' END", "Systemowa");
        }

        /// <summary>
        /// Klauzula From
        /// </summary>
        protected override string From
        {
            get { return "CDN.WalNazwy A"; }
        }

        /// <summary>
        /// Aktualizuje kolumny wymagane przez wyrażenia
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("WNA_Nieaktualizowana");
        }
    }
}

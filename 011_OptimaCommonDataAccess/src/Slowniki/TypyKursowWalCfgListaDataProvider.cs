/*
 * Lists exchange-rate types from CDN.WalKursy and adds a computed Domyslny column that shows "Tak"
 * only on the row whose id equals DefaultId.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    public class TypyKursowWalCfgListaDataProvider : ListDataProviderBase
    {
        int defaultId;

        public TypyKursowWalCfgListaDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "WKU_Wkuid";
            AddFields("WKU_Symbol", "WKU_Nazwa", "WKU_Nieaktywny");
            // The field starts at 0, so assigning int.MinValue differs and makes the setter build
            // the Domyslny expression at once, matching no row.
            DefaultId = int.MinValue;    
        }

        /// <summary>
        /// Pobiera lub ustawia Id domyślnego rodzaju kursów walut
        /// </summary>
        public int DefaultId
        {
            get { return defaultId; }
            set
            {
                if (defaultId != value)
                {
                    defaultId = value;
                    // The id is formatted into the SQL: DefaultId 3 marks the row with WKU_Wkuid 3
                    // as "Tak" and leaves every other row empty. Assigning the same id again does
                    // nothing.
                    AddExpression(string.Format("CASE WKU_Wkuid WHEN {0} THEN 'Tak' ELSE '' END", defaultId), "Domyslny");
                    RaiseSchemaChanged(false);
                }
            }
        }

        /// <summary>
        /// Pobiera klauzule From
        /// </summary>
        protected override string From
        {
            get { return "CDN.WalKursy A"; }
        }
        
        /// <summary>
        /// Aktualizuje kolumny wymagane przez wyrażenia
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // The inactive flag is fetched even when not displayed.
            fields.AddIfNotContains("WKu_Nieaktywny");
        }
    }
}

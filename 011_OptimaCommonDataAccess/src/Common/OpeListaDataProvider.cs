/*
 * Lists operators from CDN.Operatorzy keyed by Ope_OpeId, with code, surname, inactive flag,
 * description and password-change date, sorted by code by default.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Common
{
    public class OpeListaDataProvider : ListDataProviderBase
    {
        public OpeListaDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "Ope_OpeId";  
            AddFields("Ope_Kod", "Ope_Nazwisko", "Ope_Nieaktywny", "Ope_Opis", "Ope_DataZmianyHasla");
        }

        protected override string From
        {
            get { return @"CDN.Operatorzy A"; }
        }

        protected override string[] DefaultSorting
        {
            // A new array is created on each read.
            get { return new string[] { "Ope_Kod" }; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            // Ope_Nieaktywny is always loaded, whatever fields the caller requested.
            fields.AddIfNotContains("Ope_Nieaktywny");
        }
    }
}

/*
 * Supplies a shorter operator list from CDN.Operatorzy with code, surname and inactive flag, built
 * on AllItemDataProvider. The overrides below give that base a masculine AllItemGenders value and
 * Ope_Kod as its value field. Ope_Nieaktywny is always added to the loaded fields.
 */
using System.Collections.Generic;
using static Optima.Common.DataAccess.Helper.AllItem;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Common
{
    public class OpeListaLoginDataProvider : AllItemDataProvider
    {
        public OpeListaLoginDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "Ope_OpeId";
            AddFields("Ope_Kod", "Ope_Nazwisko", "Ope_Nieaktywny");
        }

        protected override string From
        {
            get { return @"CDN.Operatorzy A"; }
        }

        protected override AllItemGenders AllItemGender
        {
            get { return AllItemGenders.Masculine; }
        }

        protected override string AllItemValueField
        {
            get { return "Ope_Kod"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("Ope_Nieaktywny");
        }
    }
}

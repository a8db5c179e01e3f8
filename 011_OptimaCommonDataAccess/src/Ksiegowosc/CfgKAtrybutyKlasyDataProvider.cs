/*
 * Configures a list over CDN.KAtrybutyKlasy (alias A), keyed by KAK_KAKId and built with the
 * two-argument base constructor. KAK_Systemowy and KAK_Nieaktywny are listed fields. They are also
 * added to the required fields after the base set.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
    using System.Collections.Generic;

    using Optima.Common.Helpers;

    public class CfgKAtrybutyKlasyDataProvider : ListDataProviderBase
    {
        public CfgKAtrybutyKlasyDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "KAK_KAKId";
            AddFields(
                "KAK_Nazwa",
                "KAK_KAGId",
                "KAK_Systemowy",
                "KAK_Nieaktywny");
        }

        protected override string From
        {
            get
            {
                return "CDN.KAtrybutyKlasy A";
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("KAK_Systemowy");
            fields.AddIfNotContains("KAK_Nieaktywny");
        }
    }
}

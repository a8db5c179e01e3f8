/*
 * Lists rows of CDN.PrzeszacWalutNag, optionally limited to one accounting period. Both
 * constructors share InitFields. That method sets the key and columns and adds two yes/no columns
 * showing whether the decree IDs are set. MandatoryFilter uses the stored period ID, and
 * UpdateRequiredFields keeps the decree and buffer columns in the query.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
    using System.Collections.Generic;
    using Optima.Common.DataAccess.Properties;
    using Optima.Common.Helpers;

    public class PWalListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Stays 0 under the one-argument constructor, and MandatoryFilter reads 0 as "all
        /// periods".
        /// </summary>
        protected int okresObrachunkowy;

        public PWalListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            InitFields();
        }

        public PWalListaDataProvider(IDataContext dataContext, int okresObrachunkowyID) : base(dataContext)
        {
            // This must be assigned before the query is built, because MandatoryFilter reads the
            // field each time it is evaluated.
            okresObrachunkowy = okresObrachunkowyID;
            InitFields();
        }

        protected void InitFields()
        {
            KeyField = "PWN_PwnId";
            AddFields("PWN_Numer", "PWN_Datadok", "PWN_Kategoria", "PWN_Dekid", "PWN_Nextdekid", "PWN_Bufor", "PWN_DekId", "PWN_NextDekId", "PWN_Dziennik", "PWN_Nextdziennik");
            // A null or 0 PWN_DekID shows the resource "No" text; any other value shows "Yes". The
            // next line applies the same test to PWN_NextDekID.
            AddExpression("case IsNull(PWN_DekID, 0) when 0 then '" + Properties.Resources.YesNoString_No + "' else '" + Properties.Resources.YesNoString_Yes + "' end", "NaKoncuOkresu");
            AddExpression("case IsNull(PWN_NextDekID, 0) when 0 then '" + Properties.Resources.YesNoString_No + "' else '" + Properties.Resources.YesNoString_Yes + "' end", "NaPoczatkuOkresu");
        }

        protected override string From => "CDN.PrzeszacWalutNag A";

        /// <summary>
        /// For example, period 12 gives "PWN_OObId = 12", and 0 gives an empty filter.
        /// </summary>
        protected override string MandatoryFilter =>
            okresObrachunkowy == 0
                ? ""
                : "PWN_OObId = " + okresObrachunkowy;
                
        /// <summary>
        /// The decree IDs and buffer flag are fetched even when their columns are hidden.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("PWN_DekId");
            fields.AddIfNotContains("PWN_NextDekId");
            fields.AddIfNotContains("PWN_Bufor");
        }
    }
}

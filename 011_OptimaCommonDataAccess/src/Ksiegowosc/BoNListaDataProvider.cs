/*
 * Supplies the list query settings for rows of CDN.BONag (alias A), keyed by BON_Bonid, with an
 * optional filter on BON_Oobid. The filter value comes from the constructor. The constructor
 * without it leaves the field at 0, which turns the filter off.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
    using System.Collections.Generic;

    using Optima.Common.Helpers;

    public class BoNListaDataProvider : ListDataProviderBase
    {
        protected int okresObrachunkowy;

        public BoNListaDataProvider(IDataContext dataContext, int okresObrachunkowyID)
            : base(dataContext)
        {
            okresObrachunkowy = okresObrachunkowyID;
            KeyField = "BON_Bonid";
            AddFields(
                "BON_Datadok",
                "BON_Numerpelny",
                "BON_Kwotawn",
                "BON_Kwotama",
                "BON_Kategoria",
                "BON_Bufor",
                "BON_Oobid",
                "BON_NumerString",
                "BoN_NumerNr");
        }

        /// <summary>
        /// Same field set as the other constructor, but with no BON_Oobid value, so MandatoryFilter
        /// returns an empty string.
        /// </summary>
        public BoNListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "BON_Bonid";
            AddFields(
                "BON_Datadok",
                "BON_Numerpelny",
                "BON_Kwotawn",
                "BON_Kwotama",
                "BON_Kategoria",
                "BON_Bufor",
                "BON_Oobid",
                "BON_NumerString",
                "BoN_NumerNr");
        }

        protected override string From
        {
            get
            {
                return "CDN.BONag A";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                // Zero means no mandatory filter. For example, 5 gives "BON_Oobid=5".
                if (okresObrachunkowy == 0)
                    return "";
                else
                    return "BON_Oobid=" + okresObrachunkowy;
            }
        }

        /// <summary>
        /// After the base call, extends the required list with BON_NumerString, BoN_NumerNr,
        /// BON_Bufor and BON_Oobid through AddIfNotContains.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("BON_NumerString");
            fields.AddIfNotContains("BoN_NumerNr");
            fields.AddIfNotContains("BON_Bufor");
            fields.AddIfNotContains("BON_Oobid");
        }
    }
}

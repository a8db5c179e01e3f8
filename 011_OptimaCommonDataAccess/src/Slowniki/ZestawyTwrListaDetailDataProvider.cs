using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.DataAccess.Helper;

using Optima.Common.DataAccess;
namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Lists the components of a product set from CDN.ZestawyTwrSkladniki, left-joined to
    /// CDN.Towary and keyed by ZTS_ZTSId. RelationKey names ZTS_ZTwId as the column that ties each
    /// component to its parent set. UpdateRequiredFields makes sure that column is always fetched.
    /// </summary>
    public class ZestawyTwrListaDetailDataProvider : ListDataProviderBase, IDetailListDataProvider 
    {
        public ZestawyTwrListaDetailDataProvider(IDataContext dataContext, string precision)
            : base(dataContext)
        {
            this.KeyField = "ZTS_ZTSId";
            this.AddFields(new[] { "ZTS_ZTwId" });
            this.AddFields(new[] { "Twr_Kod", "Twr_Nazwa", "ZTS_Ilosc", "ZTS_JM", "ZTS_Waluta" });
            // Discount types 0 and 3, or null, are shown as a two-decimal percent. Any other type
            // is cast using the caller's precision fragment.
            this.AddExpression("case when isnull(ZTS_TypRabatu,0) in (0,3) then convert(varchar(20), cast( ZTS_Wartosc as decimal(15,2))) +'%' else convert(varchar(20),cast(ZTS_Wartosc " + precision + ")) end", "Rabat");
        }

        protected override string From
        {
            get
            {
                return "CDN.ZestawyTwrSkladniki A LEFT OUTER JOIN CDN.Towary B ON B.Twr_TwrId = A.ZTS_TwrId";
            }
        }

        protected override string[] DefaultSorting
        {
            get
            {
                return new[] { "Twr_Kod" };
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Adds the relation column when a caller's field list lacks it, so child rows can
            // still be matched to their parent. The Contains check prevents a duplicate entry.
            if (!fields.Contains("ZTS_ZTwId"))
                fields.Add("ZTS_ZTwId");
        }

        /// <summary>
        /// Marks the key name as a fixed column name that must not be localized.
        /// </summary>
        [Localizable(false)]
        public string RelationKey
        {
            get { return "ZTS_ZTwId"; }
        }
    }
}

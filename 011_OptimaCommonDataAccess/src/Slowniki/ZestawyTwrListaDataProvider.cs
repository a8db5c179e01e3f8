/*
 * Lists product sets from CDN.ZestawyTwr, left-joined to CDN.Towary and sorted by Twr_Kod by
 * default. It adds computed columns for the shop flag, a formatted discount and hour-minute times.
 * The constructor attaches one ZestawyTwrListaDetailDataProvider built with the same context and
 * precision, so component rows use the same discount formatting.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Helper;

using Optima.Common.DataAccess;
namespace Optima.Common.DataAccess.Slowniki
{
    public class ZestawyTwrListaDataProvider : ListDataProviderBase
    {
        public ZestawyTwrListaDataProvider(IDataContext dataContext, string precision)
            : base(dataContext)
        {
            this.KeyField = "ZTw_ZTwId";
            this.AddFields(new[] { "ZTw_Kod", "ZTw_Nazwa", "ZTw_Opis", "ZTw_TwrId","ZTw_DataOd", "ZTw_Waluta" , "ZTw_DataDo", "ZTw_GodzinaOd", "ZTw_GodzinaDo", "Twr_Kod", "Twr_Nazwa" });
            // ISNULL maps a null shop flag to 0, so such rows show 'Nie'.
            this.AddExpression("case when isnull(ZTw_esklep,0) = 1 then 'Tak' else 'Nie' end", "iSklep");
            // The precision string is spliced raw between the column name and the closing
            // parenthesis, so it must finish a valid CAST, such as " as decimal(15,2)". A null or
            // zero discount type is shown as a percent, for example 12.5 becomes "12.50%".
            this.AddExpression("case when isnull(ZTw_TypRabatu,0) = 0 then convert(varchar(20), cast(ZTw_Wartosc as decimal(15,2))) +'%' else convert(varchar(20),cast(ZTw_Wartosc "+precision+")) end", "Rabat");
            // Style 108 gives hh:mi:ss, and VARCHAR(5) cuts that to hh:mi.
            this.AddExpression(" CONVERT(VARCHAR(5),ZTw_GodzinaOd,108)", "GodzinaOd");
            this.AddExpression(" CONVERT(VARCHAR(5),ZTw_GodzinaDo,108)", "GodzinaDo");
            this.AddDetailProviders(new List<IDetailListDataProvider> { new ZestawyTwrListaDetailDataProvider(dataContext, precision) }.ToArray());
        }


        protected override string From
        {
            get
            {
                return "CDN.ZestawyTwr A LEFT OUTER JOIN CDN.Towary B ON B.Twr_TwrId = A.ZTw_TwrId";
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
        }
    }
}

/*
 * Lists declarations left-joined with CDN.PracKod on DKN_Praid, so each row carries PRA_Kod and
 * declarations without a match are kept.
 */
using System;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Deklaracje;
using Optima.Common.DataAccess;
using CDNDeklaracje;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class ZNPRListaDataProvider : DeklaracjeCommonDataProvider
    {
        public ZNPRListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            AddFields("DKN_Praid", "PRA_Kod");
        }

        protected override string From
        {
            get 
            { 
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.PracKod B ON B.PRA_Praid = A.DKN_Praid";
            }
        }

        protected override string MandatoryFilter
        {
            get 
            {
                // Unless RodzajKsiegowosci is 1, this lists ORD from version 17 and ORDK from
                // ORD26 onward. AND binds tighter than OR, so each version test applies to its own
                // type.
                if (Convert.ToInt32(Context.ConfigAccess.GetValue("RodzajKsiegowosci")) != 1)
                    return String.Format("(DkN_TypDeklar = {0} AND DkN_Wersja >= 17 or DkN_TypDeklar = {1} AND DkN_Wersja >= {2})", (int)TypDeklarEnum.ORD, (int)TypDeklarEnum.ORDK, (int)WersjeDeklaracji.ORD26);
                else return String.Format("DkN_TypDeklar IN ({0},{1})", (int)TypDeklarEnum.ORDK, (int)TypDeklarEnum.ORD);
            }
        }
    }
}

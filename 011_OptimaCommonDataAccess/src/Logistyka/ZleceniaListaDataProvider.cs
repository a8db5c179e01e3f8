/*
 * Concrete service order list whose From is the static ListaZlecenFrom, so the same SQL source can
 * also be used without an instance.
 */
using System.ComponentModel;
using System.Text;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
	public class ZleceniaListaDataProvider : ZleceniaListaBaseDataProvider
	{
		public ZleceniaListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
		}

		protected override string From
		{
			get
			{
				return ListaZlecenFrom;
			}
		}

        [Localizable(false)]
        public static string ListaZlecenFrom
        {
            get
            {
                StringBuilder sb = new StringBuilder("CDN.SrsZlecenia A");
                // Every join is a left outer join, so orders lacking a device, category, warehouse
                // or stage are still listed, with NULL in SrU_Kod, Kat_KodSzczegol, Mag_Symbol or
                // DeT_Kod.
                sb.Append(" LEFT OUTER JOIN CDN.SrsUrzadzenia B ON B.SrU_SrUId = A.SrZ_SrUId");
                sb.Append(" LEFT OUTER JOIN CDN.Kategorie C ON C.Kat_KatID = A.SrZ_KatID");
                sb.Append(" LEFT OUTER JOIN CDN.Magazyny D ON D.Mag_MagId = A.SrZ_MagId");
                sb.Append(" LEFT OUTER JOIN CDN.DefEtapy E ON E.DeT_DeTID = A.SrZ_EtapId");

                return sb.ToString();
            }            
        }

        
	}
}

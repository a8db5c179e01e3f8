/*
 * Lists rows of CDN.SekEtapy with symbol, name, the optional-comment flag and the default
 * completion time settings, ordered by symbol. It only supplies the key, fields, source table and
 * sort to ListDataProviderBase.
 */
using System;

namespace Optima.Common.DataAccess.Logistyka
{
	public class SekEtapyListaDataProvider : ListDataProviderBase
	{
		public SekEtapyListaDataProvider(IDataContext dataContext)
			: base(dataContext, true)
		{
			KeyField = "SE_SEID";
			AddFields("SE_Symbol", "SE_Nazwa", "SE_CzyKomentarzNieobowiazkowy", "SE_CzyDomyslnyCzasRealizacji", "SE_DomyslnyCzasRealizacji");
		}

		protected override string From
		{
			get { return "CDN.SekEtapy A"; }
		}

		protected override String[] DefaultSorting
		{
			get { return new[] { "SE_Symbol" }; }
		}

	}
}

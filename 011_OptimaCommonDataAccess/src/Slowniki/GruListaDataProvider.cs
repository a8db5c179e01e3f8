/*
 * Declares a list over CDN.Grupy keyed by Gru_GruID, with the Gru_Nazwa, Gru_Opis and Gru_Typ
 * columns. It has no filter or sort override.
 */
using CDNBase;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Slowniki
{
    public class GruListaDataProvider : ListDataProviderBase
    {
		public GruListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
			KeyField = "Gru_GruID";

            AddFields(new string[] { "Gru_Nazwa", "Gru_Opis", "Gru_Typ" });
		}
		
		protected override string From 
		{
            get { return "CDN.Grupy A"; }
		}
	}
}

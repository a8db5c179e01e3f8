/*
 * Lists synchronization schedules from Sync. Each Sync row yields up to three rows, one per
 * service whose flag column equals 1, each with that service's start hour, end hour and interval.
 * The database name comes from Bazy.
 */
namespace Optima.Common.DataAccess.Config
{
	using Optima.Common.DataAccess;
	using Optima.Common.DataAccess.Querying;
	using Optima.Common.DataAccess.Properties;

	public class CfgAutomatSynchronizacjiHarmonogramyDataProvider : ListDataProviderBase
	{
		public CfgAutomatSynchronizacjiHarmonogramyDataProvider(IDataContext dataContext)
			: base(dataContext, true)
		{
			// SncID repeats across the three service rows, so the service label completes the key.
			this.KeyFields = new[] { 
				"SncID",
				"Nazwa_uslugi" 
			};

			this.AddFields(new[] {
				"BazID",
				"Od_godziny",
				"Do_godziny",
				"Interwal",
				"Nazwa_bazy"
			});

			// These expressions reuse the aliases of the plain fields above and cast the hours to
			// TIME.
			this.AddExpression("CAST(Od_godziny AS TIME)", "Od_godziny");
			this.AddExpression("CAST(Do_godziny AS TIME)", "Do_godziny");
		}

		protected override string From
		{
			get
			{
				var sqlFrom = new System.Text.StringBuilder("(SELECT '" + Resources.Synchronizacja_z_e_Handel + "' AS Nazwa_uslugi, Snc_SncID AS SncID, Snc_BazID AS BazID, Snc_ESklepIPEOd AS Od_godziny, Snc_ESklepIPEDo AS Do_godziny, Snc_ESklepIPECo AS Interwal FROM [CDN].[Sync] where Snc_ESklep = 1");
				sqlFrom.Append(" UNION ALL SELECT '" + Resources.Synchronizacja_z_Dalnerix_ERP_XL + "' AS Nazwa_uslugi, Snc_SncID AS SncID, Snc_BazID AS BazID, Snc_XLOd AS Od_godziny, Snc_XLDo AS Do_godziny, Snc_XLCo AS Interwal FROM [CDN].[Sync] where Snc_XL = 1");
				sqlFrom.Append(" UNION ALL SELECT '" + Resources.Synchronizacja_z_Optima_Detal_Mobile_Sprzedaż + "' AS Nazwa_uslugi, Snc_SncID AS SncID, Snc_BazID AS BazID, Snc_DetalOd AS Od_godziny, Snc_DetalDo AS Do_godziny, Snc_DetalCo AS Interwal FROM [CDN].[Sync] where Snc_Detal = 1) X");
				// The LEFT JOIN keeps schedules whose BazID has no Bazy row, with a NULL database
				// name.
				sqlFrom.Append(" LEFT JOIN (SELECT Baz_BazID, Baz_Nazwa AS Nazwa_bazy FROM [CDN].[Bazy]) AS Y ON Y.Baz_BazID = X.BazID");

				return sqlFrom.ToString();
			}
		}
	}
}

/*
 * Lists all bank accounts from CDN.BnkRachunki keyed by BRa_BRaID and sorted by acronym. It offers
 * the same columns and the computed exprTyp and exprWaluta, with no join and no mandatory filter
 * of its own. BRa_Symbol, BRa_MagazynWalut and BRa_Nieaktywny are always requested.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.Helper;

namespace Optima.Common.DataAccess.KasaBank
{
    public class BRaListaDataProvider : ListDataProviderBase
    {
        private readonly string[] sortByFields;

        public BRaListaDataProvider(IDataContext dataContext) : base(dataContext)
		{
            
			sortByFields = new string[] { "BRa_Akronim" };
            KeyField = "BRa_BRaID";
            AddFields(new string[] { "BRa_Akronim", "BRa_Symbol", "BRa_Nazwa", "BRa_RachunekNr", "BRa_Typ", "BRa_Nieaktywny", "BRa_Waluta", "BRa_MagazynWalut" });

            // The CASE turns the three TypRachunkuKB values into their ToName text. Any other
            // BRa_Typ value gives NULL because there is no ELSE.
            AddExpression( "CASE BRa_Typ " +
                                    String.Concat( "WHEN ", (int)TypRachunkuKB.Bankowy, " THEN ", TypRachunkuKB.Bankowy.ToName().ToSql(), " " ) +
                                    String.Concat( "WHEN ", (int)TypRachunkuKB.OszczednoscioweKP, " THEN ", TypRachunkuKB.OszczednoscioweKP.ToName().ToSql(), " " ) +
                                    String.Concat( "WHEN ", (int)TypRachunkuKB.OszczednoscioweKW, " THEN ", TypRachunkuKB.OszczednoscioweKW.ToName().ToSql(), " " ) +
                                    "END","exprTyp" );
            // The system currency symbol is read once, when the provider is constructed. It
            // replaces an empty BRa_Waluta.
            AddExpression( "CASE WHEN BRa_Waluta<>'' THEN BRa_Waluta ELSE " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END","exprWaluta" );
		}
		#region Protected properties - Właściwości zabezpieczone

		protected override string From
		{
            get
            {
                return "CDN.BnkRachunki A";
            }
		}

        /// <summary>
        /// The base class's required fields come first, and AddIfNotContains prevents duplicates.
        /// </summary>
        protected override void UpdateRequiredFields( IList<string> fields )
		{
            base.UpdateRequiredFields( fields );

            fields.AddIfNotContains( "BRa_Symbol" );
            fields.AddIfNotContains( "BRa_MagazynWalut" );
            fields.AddIfNotContains( "BRa_Nieaktywny" );
		}

        protected override string[] DefaultSorting
        {
			get { return sortByFields; }
        }
		#endregion
	}
}

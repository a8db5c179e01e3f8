/*
 * Lists VAT register headers from CDN.VatNag joined with their document attributes and attribute
 * definitions. One header yields one row per attribute, or one row with NULL attribute columns
 * when it has none. Because VaN_VaNID then repeats, each row gets a composite key in the custom
 * column VaV_Id. AddCustomColumns creates that column, ProcessRow fills it, GetRowKey returns it
 * and CreateKeyFilter turns it back into a WHERE condition. AtrybutAsDecimal switches the
 * attribute value column between formatted text and DECIMAL.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using System.ComponentModel;

namespace Optima.Common.DataAccess.Ksiegowosc
{
	public class VaNListaAtrybutyDataProvider : ListDataProviderBase
	{
		public VaNListaAtrybutyDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
            KeyField = "VaV_Id";
            KeyFields = new[] {"VaN_VaNID", "DAt_DAtID"};
            DeclareCustomFields(new[] {"VaV_Id"});
            EnableRowProcessing = true;

			AddFields(new[]
						{
                            "DAt_DAtID",
                            "DeA_Kod",
                            "DeA_Format",
                            "DeA_Nazwa",
                            "DAt_WartoscTxt",

							"VaN_VaNID",
							"VaN_Lp",
							"VaN_DataZap",
							"VaN_Dokument",
							"VaN_KntNazwa1",
							"VaN_RazemNettoDoVAT",
							"VaN_RazemVATDoVAT",
							"VaN_RazemBruttoDoVAT",
							"VaN_IdentKsieg",
							"VaN_Kategoria",
							"VaN_Rozliczono",
                            "VaN_TS_Export",
							"VaN_TrnID",
							"VaN_Typ",
							"VaN_Rodzaj",
							"VaN_Wewnetrzna",
							"VaN_DekID",
							"VaN_KPRID",
							"VaN_RycID",
							"VaN_KntNipE",
							"VaN_KntNipKraj",
							"VaN_Pesel",
							"Zak_Symbol"
						});

			// Both dates are returned only when van_metodakasowa is 0, and the second one also
			// needs VaN_Typ = 1. All other rows get NULL.
			AddExpression("case van_metodakasowa when 0 then VaN_DataObowiazkuPodatkowego else NULL end", "VaN_DataObowiazkuPodatkowego");
			AddExpression("case when van_metodakasowa = 0 and VaN_Typ=1 then VaN_DataPrawaOdliczenia else NULL end", "VaN_DataPrawaOdliczenia");
			AddExpression(VaNListaDataProvider.OcrExpression(), "OCR");
			AddExpression(VaNListaDataProvider.RozliczonoExpression("VaN"), "sEkrRozliczono");
            AddExpression(GetWartoscAtrybutuExpression(), "sWartoscAtrybutu");
		}

        /// <summary>
        /// Format 4 reads the text as an integer, subtracts 36163, converts the result to DATETIME
        /// and keeps the first 10 characters of style 120, yyyy-mm-dd; a value of 0 gives an empty
        /// string. Format 2 returns the number with four decimals after replacing a comma with a
        /// dot, so '12.5' becomes '12.5000', and non-numeric text gives '0.0000'. Any other format
        /// returns the stored text.
        /// </summary>
        [Localizable(false)]
		private string GetWartoscAtrybutuExpression()
        {
            var sb = new StringBuilder(300);
            sb.Append("CASE WHEN DeA_Format=4 THEN ");
                sb.Append("CASE WHEN DAt_WartoscTxt = 0 ");
                sb.Append("THEN '' ");
                sb.Append("ELSE ");
                sb.Append("CONVERT(VARCHAR(10),CONVERT(DATETIME,CONVERT(INT, DAt_WartoscTxt)-36163,120),120) ");
                sb.Append("END ");
            sb.Append("WHEN DeA_Format=2 THEN ");
                sb.Append("CASE WHEN ISNUMERIC(DAt_WartoscTxt)=1 THEN CONVERT(VARCHAR(20),CONVERT(DECIMAL(15,4), REPLACE(DAt_WartoscTxt, ',', '.'))) ELSE '0.0000' END ");
            sb.Append("ELSE ");
                sb.Append("DAt_WartoscTxt ");
            sb.Append("END");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the value typed as DECIMAL(15,4), and non-numeric text becomes 0.
        /// </summary>
        private string GetAtrybutDecimalExpression()
        {
            return "CAST(CASE ISNUMERIC(DAt_WartoscTxt) WHEN 1 THEN REPLACE(DAt_WartoscTxt, ',', '.') ELSE '0.00' END AS DECIMAL(15,4))";
		}

        #region NeedParse...
        private bool needParseAsDecimal;
        public bool AtrybutAsDecimal
        {
            get
            {
                return needParseAsDecimal;
            }
            set
            {
                // The expression is re-added only when the flag changes. The field starts as
                // false, which matches the text expression added by the constructor.
                if (value != needParseAsDecimal)
                {
                    needParseAsDecimal = value;
                    AddExpression(needParseAsDecimal ? GetAtrybutDecimalExpression() : GetWartoscAtrybutuExpression() , "sWartoscAtrybutu");
                }
            }
        }
        #endregion
      
		protected override string From
		{
			get
			{
				return "CDN.VatNag A LEFT OUTER JOIN CDN.DokAtrybuty B ON (B.DAt_VaNID=A.VaN_VaNID) LEFT OUTER JOIN CDN.DefAtrybuty C ON (B.DAt_DeAId=C.DeA_DeAId) LEFT OUTER JOIN CDN.Zaklady D ON D.Zak_ZakID = A.VaN_ZakID ";
			}
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);

			// ProcessRow reads VaN_VANID to build the row key, so this column must be loaded.
			fields.AddIfNotContains("VaN_VANID");
            fields.AddIfNotContains("VaN_Dokument");
			fields.AddIfNotContains("VaN_DekID");
			fields.AddIfNotContains("VaN_KPRID");
			fields.AddIfNotContains("VaN_RycID");
            fields.AddIfNotContains("DeA_Format");
			fields.AddIfNotContains("VaN_Pesel");
		}

		protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
		{
			base.AddCustomColumns(table, requiredFields, context);

			// VaV_Id has no column in the joined tables, so it is added here with the
			// TypAndIdAndAtrID type that ProcessRow stores into it.
			table.Columns.AddIfNotContains("VaV_Id", typeof(TypAndIdAndAtrID));
		}
		protected override void ProcessRow(ProcessRowEventArgs args)
		{
			base.ProcessRow(args);

			int vaNId = (int)args.Row["VaN_VaNID"];
            // The DAt_DAtId value is NULL for an entry without attributes, so atrId is null and the
            // key gets attribute 0.
            int? atrId = args.Row["DAt_DAtId"] as int?;
            // Header 15 with attribute row 40 gets the key (999, 15, 40), and the same header
            // without attributes gets (999, 15, 0).
            args.Row["VaV_Id"] = new TypAndIdAndAtrID(999, vaNId, atrId ?? 0);
		}

		public override object GetRowKey(DataRow row)
		{
			return row["VaV_Id"];
		}

		protected override IFilterBuilder CreateKeyFilter(object value)
		{
            TypAndIdAndAtrID typId = value as TypAndIdAndAtrID;
            if (typId != null)
            {
                // An AtrId of 0 or less, which ProcessRow stores for headers without attributes,
                // selects the joined row where DAt_DAtID is NULL.
                if (typId.AtrId <= 0)
                    return DataContext.Where.Equals("VaN_VaNId", typId.Id).And.Condition("DAt_DAtID IS NULL");//zwróci pojedynczy rekord bez atrybutów
                
                
                return DataContext.Where.Equals("VaN_VaNId", typId.Id).And.Equals("DAt_DAtID", typId.AtrId);
            }

            // A key of any other type, null included, produces the condition 0=1, which matches no
            // rows.
            return DataContext.Where.Condition("0=1");
        }

	}
}

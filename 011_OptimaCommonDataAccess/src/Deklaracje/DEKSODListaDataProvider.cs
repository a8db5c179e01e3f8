/*
 * Lists declarations of the WNU, INFD and WND types, each joined to its element 7, whose text
 * value marks the row's kind. SQL returns the raw header fields, a month number and a status text.
 * ProcessRow then fills four custom columns declared in the constructor: month name, year, type
 * label and kind label. AddCustomColumns creates those columns in the result table, and
 * UpdateRequiredFields makes sure every field ProcessRow reads is fetched. A column or field added
 * to one of these three overrides usually needs matching changes in the others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy deklaracji DEK-SOD.
    /// </summary>
    
    public class DEKSODListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Alias of the month-number expression. It is shared by the constructor, AddCustomColumns
        /// and UpdateRequiredFields, so all three refer to the same column name.
        /// </summary>
        private readonly string _miesiacFieldName;
        public DEKSODListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            _miesiacFieldName = "MiesiacNr";
            KeyField = "DkN_DkNId";

            AddFields(new[]{
                        "DkN_Wersja",
                        "DkN_TS_Zal",
                        "DkN_Zablokowana",
                        "DkN_TypDeklar",
                        "DkN_RokMiesiac",
                        "DkN_Data",
                        "DkN_Numer",
                        "DkN_PraID",
                        "DkN_ParentId",
                        "DkE_WartoscTekst"
            });
            // Modulo 100 keeps the last two digits of DkN_RokMiesiac: 201103 % 100 gives 3.
            AddExpression("DkN_RokMiesiac%100", _miesiacFieldName);

            // DkN_Zablokowana 0 shows 'obliczona'; any other value shows 'zamknięta'. These texts
            // are literals here, not resource strings as in the declaration base class.
            AddExpression("CASE DKN_Zablokowana WHEN 0 THEN 'obliczona' ELSE 'zamknięta' END", "sEkrStatus");
            EnableRowProcessing = true;

            // These names carry no SQL expression; their values come only from ProcessRow, which
            // writes them into the columns AddCustomColumns creates.
            DeclareCustomFields(
                "sEkrMiesiac",
                "lEkrRok",
                "sEkrTypDeklar",
                "sEkrRodzaj"
            );
        }

        #region Protected methods

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A LEFT OUTER JOIN CDN.DeklElem B ON B.DkE_DkNID = A.DkN_DkNID";
            }
        }

        protected override string MandatoryFilter
        {
            get
            {
                // The element filter sits in the WHERE clause. So despite the left join, only
                // declarations that have an element numbered 7 reach the list, and each
                // contributes the row for that element.
                return "(DkN_TypDeklar=" + (int)TypDeklaracji.WNU + " OR DkN_TypDeklar=" + (int)TypDeklaracji.INFD + " OR DkN_TypDeklar=" + (int)TypDeklaracji.WND + ") AND DkE_Numer=7";
            }
        }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);
            // These columns are added to the table so ProcessRow can assign them. AddIfNotContains
            // keeps a repeated call from failing on a duplicate name.
            table.Columns.AddIfNotContains("sEkrMiesiac");
            table.Columns.AddIfNotContains("lEkrRok");
            table.Columns.AddIfNotContains("sEkrTypDeklar");
            table.Columns.AddIfNotContains("sEkrRodzaj");
            table.Columns.AddIfNotContains(_miesiacFieldName);
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // ProcessRow reads DkN_RokMiesiac, DkN_TypDeklar and DkE_WartoscTekst directly, so
            // they are forced into the query even when they are not displayed.
            fields.AddIfNotContains("DkN_RokMiesiac");
            fields.AddIfNotContains("DkN_TypDeklar");
            fields.AddIfNotContains("DkN_Zablokowana");
            fields.AddIfNotContains("DkE_WartoscTekst");
            fields.AddIfNotContains("DkN_Wersja");
            fields.AddIfNotContains(_miesiacFieldName);
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);
            // The direct cast needs a non-null integer in the row.
            var rokMiesiac = (int)args.Row["DkN_RokMiesiac"];
            // Zero means no period, so both columns get empty strings. Otherwise 201103 yields
            // month number 3 for IntToMonth and year text "2011" via integer division by 100.
            if (rokMiesiac == 0)
            {
                args.Row["sEkrMiesiac"] = String.Empty;
                args.Row["lEkrRok"] = String.Empty;
            }
            else
            {
                args.Row["sEkrMiesiac"] = Helpers.TimeHelper.IntToMonth(rokMiesiac % 100, false);
                args.Row["lEkrRok"] = (rokMiesiac / 100).ToString();
            }
            
            // Only the three types admitted by the mandatory filter get a label. Any other value
            // would leave sEkrTypDeklar unassigned.
            var tyDeklaracji = (TypDeklaracji)args.Row["DkN_TypDeklar"];
            switch (tyDeklaracji)
            {
                case TypDeklaracji.WND:
                    args.Row["sEkrTypDeklar"] = "WN-D";
                    break;
                case TypDeklaracji.INFD:
                    args.Row["sEkrTypDeklar"] = "INF-D";
                    break;
                case TypDeklaracji.WNU:
                    args.Row["sEkrTypDeklar"] = "WN-U";
                    break;
            }
            var rodzaj = args.Row["DkE_WartoscTekst"].ToString();
            // 'Z' and 'K' map to resource labels. Any other text, including the empty string that
            // ToString gives for DBNull, leaves sEkrRodzaj unassigned.
            switch (rodzaj)
            {
                case "Z":
                    args.Row["sEkrRodzaj"] = Properties.Resources.DEKSODListaDataProvider_ProcessRow_Zwykla;
                    break;

                case "K":
                    args.Row["sEkrRodzaj"] = Properties.Resources.DEKSODListaDataProvider_ProcessRow_Korekta;
                    break;
            }
        }
       
        #endregion
    }
}

/*
 * Lists declarations with DkN_TypDeklar 500 from CDN.DeklNag, keyed by DKN_DknId, together with
 * values from five CDN.DeklElem rows picked by DkE_Numer. Column names are held in readonly
 * fields, so the constructor, AddCustomColumns and UpdateRequiredFields use the same strings.
 * IdentyfikatorRaw, Identyfikator and Wlasciciel have no SQL expression. AddCustomColumns adds
 * them to the result table as string columns, and only when they are requested. Row processing is
 * switched on for this provider.
 */
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class PPKListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// These are names of result columns, not SQL text, and each is set once in the
        /// constructor.
        /// </summary>
        private readonly string IdentyfikatorRaw;
        private readonly string Identyfikator;
        private readonly string Wlasciciel;
        private readonly string Status;
        private readonly string Rok;
        private readonly string MiesiacNumer;
        private readonly string Miesiac;

        public PPKListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            IdentyfikatorRaw = "IdentyfikatorRaw";
            Identyfikator = "Identyfikator";
            Wlasciciel = "Wlasciciel";
            Status = "Status";
            Rok = "Rok";
            MiesiacNumer = "MiesiacNumer";
            Miesiac = "Miesiac";

            KeyField = "DKN_DknId";
            AddFields
            (
                new[]
                {
                    "DkN_Data",
                    "DkN_Numer",
                    "DkN_DekId",
                    "DkN_Zablokowana",
                    "DkN_RokMiesiac"
                }
            );

            // The status labels here are fixed literals, not resource texts.
            AddExpression("CASE DkN_Zablokowana WHEN 0 THEN 'obliczona' ELSE 'zamknięta' END", Status);
            AddExpression("B.DkE_WartoscL", "Suma");
            // Casts C's numeric value to int; the result is NULL when the declaration has no
            // element with that number.
            AddExpression("cast(C.DkE_WartoscL as int)", Rok);
            AddExpression("DkN_RokMiesiac%100", MiesiacNumer);
            // Gives the month name for the last two digits of DkN_RokMiesiac, e.g. 202405 % 100 =
            // 5 is passed to CDN.MonthName.
            AddExpression("CDN.MonthName(DkN_RokMiesiac%100)", Miesiac);
            AddExpression("E.DkE_WartoscTekst", "Id");
            AddExpression("F.DkE_WartoscL", "TerminPlatnosci");
            EnableRowProcessing = true;
            Localizable = true;
        }

        /// <summary>
        /// Runs the base first and then adds each of the three string columns only if
        /// requiredFields names it. AddIfNotContains skips a column that is already in the table.
        /// Contains here is the LINQ extension, which compares strings case-sensitively.
        /// </summary>
        protected override void AddCustomColumns(System.Data.DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            if (requiredFields.Contains(this.IdentyfikatorRaw))
            {
                table.Columns.AddIfNotContains(this.IdentyfikatorRaw, typeof(string));
            }

            if (requiredFields.Contains(this.Wlasciciel))
            {
                table.Columns.AddIfNotContains(this.Wlasciciel, typeof(string));
            }

            if(requiredFields.Contains(this.Identyfikator))
            {
                table.Columns.AddIfNotContains(this.Identyfikator, typeof(string));
            }
        }

        protected override string From
        {
            get
            {
                // Each DeklElem alias is a left join limited to one DkE_Numer. A missing element
                // leaves that alias NULL without dropping the declaration.
                return @"CDN.DeklNag AS A LEFT OUTER JOIN CDN.DeklElem AS B ON B.DkE_DkNID = A.DkN_DkNID AND B.DkE_Numer=500007 LEFT OUTER JOIN CDN.DeklElem AS C ON C.DkE_DkNID = A.DkN_DkNID AND C.DkE_Numer=500010 LEFT OUTER JOIN CDN.DeklElem AS D ON D.DkE_DkNID = A.DkN_DkNID AND D.DkE_Numer=500011 LEFT OUTER JOIN CDN.DeklElem AS E ON E.DkE_DkNID = A.DkN_DkNID AND E.DkE_Numer=500002 LEFT OUTER JOIN CDN.DeklElem AS F ON F.DkE_DkNID = A.DkN_DkNID AND F.DkE_Numer=500013 ";
            }
        }

        /// <summary>
        /// Appends the date, number, status, period and lock columns after the base has run.
        /// Entries already present are not added twice.
        /// </summary>
        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains<string>("DkN_Data");
            fields.AddIfNotContains<string>("DkN_Numer");
            fields.AddIfNotContains<string>(this.Status);
            fields.AddIfNotContains<string>("DkN_RokMiesiac");
            fields.AddIfNotContains<string>(this.Miesiac);
            fields.AddIfNotContains<string>(this.Rok);
            fields.AddIfNotContains<string>("DKN_DekId");
            fields.AddIfNotContains<string>("DKN_Zablokowana");
        }

        protected override string MandatoryFilter
        {
            get
            {
                return " DkN_TypDeklar = 500 ";
            }
        }
    }
}

/*
 * Settles one bank event, found by invoice number, against an employee's open bank entries. The
 * first query must find exactly one event whose full or foreign number matches. The second lists
 * the employee's entries that have the same direction and currency and a positive remainder. Every
 * listed entry is paired with the event in one session and saved together. Only then is the result
 * enabled, with both inputs echoed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using AiAssistant.Attributes;

namespace Commands.SettleInvoiceWithAdvance
{
	[AiCommand(AiAssistantCommandType.SettleInvoiceWithEmployeeAdvance)]
	internal class SettleInvoiceWithAdvanceCommand : kbKEghhMmdAtnTFA4bq.AiCommandBase<xmBDldJWBgQGG8d88aZj.SettlementCommandResult>
	{
        private static bool HasValue(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, xmBDldJWBgQGG8d88aZj.SettlementCommandResult result)
        {
            // Disabled up front so that every early return below reports failure, including none
            // or several matching events and no open entries.
            result.IsEnabled(false);
            if (!HasValue(parameters, "numer_faktury"))
            {
                return;
            }
            string invoiceNumber = parameters["numer_faktury"].ToString();
            // An empty string passes HasValue, so it is rejected separately; the acronym gets the
            // same check.
            if (string.IsNullOrEmpty(invoiceNumber))
            {
                return;
            }
            if (!HasValue(parameters, "akronim_pracownika"))
            {
                return;
            }
            string employeeAcronym = parameters["akronim_pracownika"].ToString();
            if (string.IsNullOrEmpty(employeeAcronym))
            {
                return;
            }
            // Doubling single quotes keeps the value inside the SQL literal, so AB'12 becomes
            // AB''12; the acronym and currency are treated the same way in the second query.
            string escapedInvoiceNumber = invoiceNumber.Replace("'", "''");
            // KwotaDoRozBZd is the amount left to settle: for example, 1000 with 400 already
            // settled gives 600. The Format pieces expand to fixed text such as and BZd_Stan <> 0.
            DataTable data = Context.Data.SqlUtils.GetSqlDataTable("select BZd_BZdID, BZd_Kierunek, KwotaDoRozBZd = BZd_Kwota - BZd_KwotaRoz, BZd_Waluta from CDN.BnkZdarzenia where BZd_DokumentTyp in (1,2) " + string.Format("and BZd_Stan <> {0} ", (object)0) + string.Format("and BZd_Rozliczono = {0} ", (object)1) + "and (BZd_NumerPelny = '" + escapedInvoiceNumber + "' or BZd_NumerObcy = '" + escapedInvoiceNumber + "')", false);
            if (data.Rows.Count == 1)
            {
                int num = Convert.ToInt32(data.Rows[0]["BZd_BZdID"]);
                int num2 = Convert.ToInt32(data.Rows[0]["BZd_Kierunek"]);
                string text = Convert.ToString(data.Rows[0]["BZd_Waluta"]);
                Convert.ToDecimal(data.Rows[0]["KwotaDoRozBZd"]);
                // Entries are tied to the employee through PracKod with BZp_PodmiotTyp 3 and must
                // match the event's direction num2. Ordering by BZp_BZpID pairs them lowest id
                // first.
                DataTable data2 = Context.Data.SqlUtils.GetSqlDataTable("select BZp_BZpID, kwotaDoRozBZp = BZp_Kwota - BZp_KwotaRoz from CDN.BnkZapisy inner join CDN.PracKod on BZp_PodmiotTyp = 3 and BZp_PodmiotID = PRA_PraId where PRA_Kod = '" + employeeAcronym.Replace("'", "''") + "' " + string.Format("and BZp_Kierunek = {0} ", (object)num2) + "and BZp_Waluta = '" + text.Replace("'", "''") + "' and BZp_Kwota - BZp_KwotaRoz > 0 order by BZp_BZpID", false);
                if (data2.Rows.Count > 0)
                {
                    using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
                    {
                        OP_KASBOLib.ZdarzenieKB zdarzenieKB = (OP_KASBOLib.ZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", string.Format("BZd_BZdID = '{0}'", (object)num));
                        OP_KASBOLib.RozliczeniaKB rozliczeniaKB = ((OP_KASBOLib.IZdarzenieKB)zdarzenieKB).RozliczeniaKB as OP_KASBOLib.RozliczeniaKB;
                        foreach (DataRow row in data2.Rows)
                        {
                            int num3 = Convert.ToInt32(row["BZp_BZpID"]);
                            Convert.ToDecimal(row["kwotaDoRozBZp"]);
                            OP_KASBOLib.ZapisKB zapisKB = (OP_KASBOLib.ZapisKB)session.CreateObject("CDN.ZapisyKB", string.Format("BZp_BZpID = '{0}'", (object)num3));
                            ((OP_KASBOLib.IRozliczenieKB)(((CDNBase.IAdoCollection)rozliczeniaKB).AddNew(Type.Missing) as OP_KASBOLib.RozliczenieKB)).UstawDokumentyKB((OP_KASBOLib.IDokumentKB)zdarzenieKB, (OP_KASBOLib.IDokumentKB)zapisKB, 1);
                        }
                        session.Save();
                        result.numer_faktury = invoiceNumber;
                        result.akronim_pracownika = employeeAcronym;
                        result.IsEnabled(true);
                    }
                }
            }
        }
	}
}

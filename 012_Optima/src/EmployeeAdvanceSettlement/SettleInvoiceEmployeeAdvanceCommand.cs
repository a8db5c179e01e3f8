/*
 * Settles an invoice against an employee's open advances. ExecuteCore requires an invoice number
 * and an employee acronym. It looks for exactly one unsettled, non-buffer payment of document type
 * 1 or 2 whose full or foreign number matches. It then loads every employee entry with the same
 * direction and currency and a positive remaining amount, ordered by ID. For each entry it adds a
 * settlement that links the payment and the entry, saves once, and only then enables the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using AiAssistantCommands;
using CDNBase;
using CommandAttributes;
using InvoiceSettlementData;
using KasaBankBzdReaders;
using KasaBankBzpReaders;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.DataReaders;
using OP_KASBOLib;
using SmartAssembly.Attributes;

namespace EmployeeAdvanceSettlement
{
	/// <summary>
	/// Rozliczenie faktury zaliczkami pracownika
	/// </summary>
	[AiAssistantCommandAttribute(AiAssistantCommandType.SettleInvoiceWithEmployeeAdvance)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class SettleInvoiceEmployeeAdvanceCommand : LicensedCommandBase<SettleInvoiceArgs>
	{
		/// <summary>
		/// True only when the key exists and its value is non-null, so an empty string passes and
		/// needs the IsNullOrEmpty checks that follow.
		/// </summary>
		private static bool ContainsParameter(IDictionary<string, object> parameters, string name)
		{
			return parameters.ContainsKey(name) && parameters[name] != null;
		}

		protected override void ExecuteCore(IDictionary<string, object> parameters, SettleInvoiceArgs result)
		{
			// Ustaw wynik na false domyślnie
			result.IsEnabled(false);

			if (!ContainsParameter(parameters, "numer_faktury"))
			{
				return;
			}

			string invoiceNumber = parameters["numer_faktury"].ToString();

			if (string.IsNullOrEmpty(invoiceNumber))
			{
				return;
			}

			if (!ContainsParameter(parameters, "pracownik_akronim"))
			{
				return;
			}

			string employeeAcronym = parameters["pracownik_akronim"].ToString();

			if (string.IsNullOrEmpty(employeeAcronym))
			{
				return;
			}

			KasaBankBzdDataReader zdarzenia = new KasaBankBzdDataReader(Context);

			// Stan 0 is excluded through @PaymentStateBuffer, and Rozliczono must equal
			// @NotSettled (1). KwotaDoRozBZd is the amount minus the amount already settled.
			DataTable t = ((IDataReaderQueryResult)zdarzenia.Select("BZd_BZdID, BZd_Kierunek, KwotaDoRozBZd = BZd_Kwota - BZd_KwotaRoz, BZd_Waluta")
			                                .FromDefaultSource()
			                                .Where("BZd_DokumentTyp in (1,2) AND BZd_Stan <> @PaymentStateBuffer AND BZd_Rozliczono = @NotSettled AND (BZd_NumerPelny = @DocumentNumber OR BZd_NumerObcy = @DocumentNumber)")
			                                ).GetSqlDataTable(
				new SqlParameter("@PaymentStateBuffer", SqlDbType.TinyInt) { Value = 0 },
				new SqlParameter("@NotSettled", SqlDbType.TinyInt) { Value = 1 },
				new SqlParameter("@DocumentNumber", SqlDbType.NVarChar) { Value = invoiceNumber }
				);

			// No matching payment or several matching payments both leave the result false, and
			// nothing is written.
			if (t.Rows.Count == 1)
			{
				int zdarzenieId = Convert.ToInt32(t.Rows[0]["BZd_BZdID"]);
				int kierunek = Convert.ToInt32(t.Rows[0]["BZd_Kierunek"]);
				string waluta = Convert.ToString(t.Rows[0]["BZd_Waluta"]);
				decimal kwotaDoRozBZd = Convert.ToDecimal(t.Rows[0]["KwotaDoRozBZd"]);

				KasaBankBzpDataReader zapisy = new KasaBankBzpDataReader(Context);
				// The join keeps only entries whose subject type is 3 and whose subject ID is an
				// employee with the given acronym. The remaining-amount filter drops entries that
				// are fully settled.
				DataTable z = ((IDataReaderQueryResult)zapisy.Select("BZp_BZpID, kwotaDoRozBZp = BZp_Kwota - BZp_KwotaRoz")
				                    .FromDefaultSource()
				                    .InnerJoin("CDN.PracKod on BZp_PodmiotTyp = 3 and BZp_PodmiotID = PRA_PraId")
				                    .Where("PRA_Kod = @EmployeeAcronym AND BZp_Kierunek = @Direction AND BZp_Waluta = @Currency AND BZp_Kwota - BZp_KwotaRoz > 0")
				                    .OrderBy("BZp_BZpID"))
				                    .GetSqlDataTable(
					new SqlParameter("@EmployeeAcronym", SqlDbType.NVarChar) { Value = employeeAcronym },
					new SqlParameter("@Direction", SqlDbType.SmallInt) { Value = kierunek },
					new SqlParameter("@Currency", SqlDbType.NChar) { Value = waluta }
				);

				// With no qualifying entries, no session is opened and the result stays false.
				if (z.Rows.Count > 0)
				{
					using (var session = this.Context.OptimaAccess.CreateSession() as AdoSessionClass)
					{
						var bnkZdarzenie = (ZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", string.Format("BZd_BZdID = '{0}'", zdarzenieId));
						var bnkZapisRozliczenieKB = bnkZdarzenie.RozliczeniaKB as RozliczeniaKB;
						// Each entry in ID order gets its own new settlement against the same
						// payment, all added to the payment's RozliczeniaKB collection.
						foreach (DataRow d in z.Rows)
						{
							int zapisId = Convert.ToInt32(d["BZp_BZpID"]);
							decimal kwotaDoRozBZp = Convert.ToDecimal(d["kwotaDoRozBZp"]);

							var bnkZapis = (ZapisKB)session.CreateObject("CDN.ZapisyKB", string.Format("BZp_BZpID = '{0}'", zapisId));

							IRozliczenieKB bnkZapisRozliczenieKBNew = bnkZapisRozliczenieKB.AddNew(Type.Missing) as RozliczenieKB;
							bnkZapisRozliczenieKBNew.UstawDokumentyKB(bnkZdarzenie as IDokumentKB, bnkZapis as IDokumentKB, 1);
						}
						// One save after the loop writes every added settlement together.
						session.Save();
						result.numer_faktury = invoiceNumber;
						result.SetEmployeeAcronym(employeeAcronym);
						result.IsEnabled(true);
					}
				}
			}

		}
	}
}

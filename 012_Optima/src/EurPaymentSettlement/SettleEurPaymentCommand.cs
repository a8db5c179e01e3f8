/*
 * Settles an EUR payment against a bank entry by first giving the entry the payment's currency.
 * ExecuteCore requires a payment number and an entry number. It looks for exactly one unsettled,
 * non-buffer EUR payment matched on BZd_Numer or its foreign number. It then looks for exactly one
 * unsettled entry with the same direction, the empty currency the query filters on, and a full
 * number equal to the given record number. Only then does it change the entry's currency, settle,
 * save, and enable the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using AiAssistantCommands;
using CDNBase;
using CommandAttributes;
using EurPaymentSettlementData;
using KasaBankBzdReaders;
using KasaBankBzpReaders;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.DataReaders;
using OP_KASBOLib;
using Optima.Common.Licensing;
using Optima.Common;
using SmartAssembly.Attributes;


namespace EurPaymentSettlement
{
	/// <summary>
	/// Rozliczenie dokumentu w walucie EUR z zapisem bankowym ze zmianą waluty zapisu
	/// </summary>
	[AiAssistantCommandAttribute(AiAssistantCommandType.SettleEURPaymentWithCBRecordWithCurrencyChange)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class SettleEurPaymentCommand : LicensedCommandBase<SettleEurPaymentArgs>
	{
		public override IReadOnlyCollection<ProcedureId> ProcedureIds()
		{
			return new[] { ProcedureId.ViewAndEditCashDeskTransactionSettlementEURAdd };
		}

		public override IReadOnlyCollection<License> Licenses()
		{
			return new[] { License.Administrator, License.Operator };
		}

		/// <summary>
		/// True only for a present, non-null value; empty strings are rejected separately after
		/// ToString.
		/// </summary>
		private static bool ContainsParameter(IDictionary<string, object> parameters, string name)
		{
			return parameters.ContainsKey(name) && parameters[name] != null;
		}

		protected override void ExecuteCore(IDictionary<string, object> parameters, SettleEurPaymentArgs result)
		{
			// Ustaw wynik na false domyślnie
			result.IsEnabled(false);

			if (!ContainsParameter(parameters, "numer_platnosci"))
			{
				return;
			}

			string documentNumber = parameters["numer_platnosci"].ToString();

			if (string.IsNullOrEmpty(documentNumber))
			{
				return;
			}

			if (!ContainsParameter(parameters, "numer_zapisu"))
			{
				return;
			}

			string recordNumber = parameters["numer_zapisu"].ToString();

			if (string.IsNullOrEmpty(recordNumber))
			{
				return;
			}

			result.IsEnabled(false);

			KasaBankBzdDataReader zdarzenia = new KasaBankBzdDataReader(Context);

			// The currency is fixed to EUR in the query. The stan and settled flags work as in the
			// other settlement commands: 0 is excluded and 1 means unsettled.
			DataTable t = ((IDataReaderQueryResult)zdarzenia.Select("BZd_BZdID, BZd_Kierunek, BZd_Waluta")
			                                .FromDefaultSource()
			                                .Where("BZd_Waluta = 'EUR' AND BZd_Stan <> @PaymentStateBuffer AND BZd_Rozliczono = @NotSettled AND (BZd_Numer = @DocumentNumber OR BZd_NumerObcy = @DocumentNumber)")
			                                ).GetSqlDataTable(
				new SqlParameter("@PaymentStateBuffer", SqlDbType.TinyInt) { Value = 0 },
				new SqlParameter("@NotSettled", SqlDbType.TinyInt) { Value = 1 },
				new SqlParameter("@DocumentNumber", SqlDbType.NVarChar) { Value = documentNumber }
				);

			// Any count other than one leaves the result false without opening a session.
			if (t.Rows.Count == 1)
			{
				int zdarzenieId = Convert.ToInt32(t.Rows[0]["BZd_BZdID"]);
				int kierunek = Convert.ToInt32(t.Rows[0]["BZd_Kierunek"]);

				KasaBankBzpDataReader zapisy = new KasaBankBzpDataReader(Context);
				DataTable z = ((IDataReaderQueryResult)zapisy.Select("BZp_BZpID")
				                    .FromDefaultSource()
				                    .Where("BZp_Waluta = '' AND BZp_Kierunek = @Direction AND BZp_Rozliczono = @NotSettled AND BZp_NumerPelny = @DocumentNumber")
				                    ).GetSqlDataTable(
					new SqlParameter("@Direction", SqlDbType.SmallInt) { Value = kierunek },
					new SqlParameter("@NotSettled", SqlDbType.TinyInt) { Value = 1 },
					new SqlParameter("@DocumentNumber", SqlDbType.NVarChar) { Value = recordNumber }
				);

				// The entry must also be unique; zero or several matches end the command with a
				// false result.
				if (z.Rows.Count == 1)
				{
					int zapisId = Convert.ToInt32(z.Rows[0]["BZp_BZpID"]);

					using (var session = this.Context.OptimaAccess.CreateSession() as AdoSessionClass)
					{
						var bnkZdarzenie = (ZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", string.Format("BZd_BZdID = '{0}'", zdarzenieId));
						var bnkZapis = (ZapisKB)session.CreateObject("CDN.ZapisyKB", string.Format("BZp_BZpID = '{0}'", zapisId));

						// The entry takes the payment's currency before RozliczZapisKB runs, so
						// the settlement works on the changed entry.
						bnkZapis.Waluta = bnkZdarzenie.Waluta;
						bnkZdarzenie.RozliczZapisKB(bnkZapis, 1);

						// The currency change and the settlement are written by a single save, and
						// the result is enabled only after it.
						session.Save();
						result.IsEnabled(true);
						result.numer_platnosci = documentNumber;
						result.numer_zapisu = recordNumber;
					}
				}
			}

		}
	}
}

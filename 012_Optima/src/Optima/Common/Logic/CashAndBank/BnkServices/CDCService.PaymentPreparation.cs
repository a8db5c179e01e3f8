/*
 * Turns cash-and-bank events (IZdarzenieKB) into bank transfer orders. It handles single events
 * and grouped batches, and each can take one of two paths. PreparePayment and PrepareBatchPayment
 * build a RichPayment and queue it in domesticPayments, sepaPayments or foreignPayments.
 * ExportEvent and ExportBatch instead send the transfer through SendTransfer, mark the events on
 * success and save the ADO session. Both paths first call UstawZdarzenieCDC to copy event,
 * counterparty, bank and package-row data into a ZdarzenieCDC. ObliczDateZdarzenia picks the
 * transfer date from the expRodzajDatyPrzelewu setting, and the shared log field receives progress
 * and error messages.
 */
using CDNBase;
using CDNDeklaracje;
using CDNHeal;
using ICDNConst;
using IFenleTro;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using OP_IMPEXPLib;
using OP_KASBOLib;
using OP_SrvCenLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public partial class CDCService
	{
		private void PreparePayment(IZdarzenieKB zd, DataRow _dr, bool _podmiotToUS, bool _podmiotToZUS, bool _typPodmiotuToZUS, bool _podmiotToIC, bool _podmiotToUC, string _opis_przelewu)
		{
			ZdarzenieCDC _zdarzenieCDC = new ZdarzenieCDC();
			UstawZdarzenieCDC(ref _zdarzenieCDC, zd, _dr, false, false);
			_zdarzenieCDC.podmiotToUS = _podmiotToUS;
			_zdarzenieCDC.podmiotToZUS = _podmiotToZUS;
			_zdarzenieCDC.typPodmiotuToZUS = _typPodmiotuToZUS;
			_zdarzenieCDC.podmiotToIC = _podmiotToIC;
			_zdarzenieCDC.podmiotToUC = _podmiotToUC;
			_zdarzenieCDC.opisPrzelewuBiezacego = _opis_przelewu;
			// A plain string equality on the currency symbol, so only an exact match counts as
			// system currency.
			bool _rozliczenie_pln = _zdarzenieCDC.Waluta == Context.OptimaAccess.SystemCurrencySymbol;
			bool _isSEPA = _zdarzenieCDC.PrzelewSEPA;

			// The description lines were filled from zd by UstawZdarzenieCDC. The concatenation is
			// empty only when all four parts are null or empty, and then nothing is queued and the
			// exception reaches the caller.
			if (string.IsNullOrEmpty(_zdarzenieCDC.ElixirO1 + _zdarzenieCDC.ElixirO2 + _zdarzenieCDC.ElixirO3 + _zdarzenieCDC.ElixirO4))
			{
				throw new OptimaMessageException(OptimaMessageId.EmptyTransferDescription);
			}
			// Orders are only queued here, not sent. The currency test comes first, so a
			// system-currency transfer marked SEPA still goes to the domestic list; anything
			// neither domestic nor SEPA goes to foreignPayments.
			RichPayment newOrder = new RichPayment(BuildPaymentInstruction(null, ref _zdarzenieCDC, BnkServicesCommonTools.TruncStr(zd.ElixirO1 + zd.ElixirO2 + zd.ElixirO3 + zd.ElixirO4, MAX_DESCRIPTION_LENGTH)), _zdarzenieCDC, _zdarzenieCDC.opisPrzelewuBiezacego);
			if (_rozliczenie_pln)
			{
				domesticPayments.Add(newOrder);
			}
			else if (_isSEPA)
			{
				sepaPayments.Add(newOrder);
			}
			else
			{
				foreignPayments.Add(newOrder);
			}
			if (log != null)
			{
				// Replace removes every occurrence of that word, not only a leading one, before
				// the description goes into the log message.
				log.Append(EventType.Info, string.Format(CashAndBankResources.cdcPrzygotowanoPrzelew, _opis_przelewu.Replace("Przelew ", "")));
			}
		}

		private void ExportEvent(IZdarzenieKB zd, DataRow _dr, bool _podmiotToUS, bool _podmiotToZUS, bool _typPodmiotuToZUS, bool _podmiotToIC, bool _podmiotToUC, string _opis_przelewu, IAdoSession _ses)
		{
			bool _exported = false;
			try
			{
				ZdarzenieCDC _zdarzenieCDC = new ZdarzenieCDC();
				UstawZdarzenieCDC(ref _zdarzenieCDC, zd, _dr, false, false);
				_zdarzenieCDC.podmiotToUS = _podmiotToUS;
				_zdarzenieCDC.podmiotToZUS = _podmiotToZUS;
				_zdarzenieCDC.typPodmiotuToZUS = _typPodmiotuToZUS;
				_zdarzenieCDC.podmiotToIC = _podmiotToIC;
				_zdarzenieCDC.podmiotToUC = _podmiotToUC;
				_zdarzenieCDC.opisPrzelewuBiezacego = _opis_przelewu;

				// This runs before the description lines are copied below, so whatever zd holds
				// after the ZUS update is what gets sent.
				UpdateZusInfo(zd, _opis_przelewu);

				_zdarzenieCDC.ElixirO1 = zd.ElixirO1;
				_zdarzenieCDC.ElixirO2 = zd.ElixirO2;
				_zdarzenieCDC.ElixirO3 = zd.ElixirO3;
				_zdarzenieCDC.ElixirO4 = zd.ElixirO4;

				if (string.IsNullOrEmpty(_zdarzenieCDC.ElixirO1 + _zdarzenieCDC.ElixirO2 + _zdarzenieCDC.ElixirO3 + _zdarzenieCDC.ElixirO4))
				{
					throw new OptimaMessageException(OptimaMessageId.EmptyTransferDescription);
				}

				// The finally block runs before the outer catch. The event status is applied only
				// when SendTransfer returned true; if it throws, _exported stays false and no
				// status is applied.
				try
				{
					_exported = SendTransfer(null, ref _zdarzenieCDC, BnkServicesCommonTools.TruncStr(_zdarzenieCDC.ElixirO1 + _zdarzenieCDC.ElixirO2 + _zdarzenieCDC.ElixirO3 + _zdarzenieCDC.ElixirO4, MAX_DESCRIPTION_LENGTH));
				}
				finally
				{
					if (_exported)
					{
						ApplyStatusToEvent(zd, _zdarzenieCDC, false);
					}
				}
			}
			catch (Exception ex)
			{
				// After a failed send the session is still saved. If that save fails too, a
				// second, different message is logged instead.
				try
				{
					LogCDCError(ex, String.Format(CashAndBankResources.cdcPrzelewNrNieZostalWyeksportowany, _opis_przelewu));
					_ses.Save();
				}
				catch (Exception ex1)
				{
					LogCDCError(ex1, String.Format(CashAndBankResources.cdcPrzelewNrNieWyeksportowanyBladWBankuNieZostalZaktualizowany, _opis_przelewu));
				}
			}
			// Reached after a successful send. A failure to save the status change is logged but
			// does not undo the export.
			if (_exported)
			{
				if (log != null)
					log.Append(EventType.Info, _opis_przelewu);


				try
				{
					_ses.Save();
				}
				catch (Exception ex)
				{
					LogCDCError(ex, String.Format(CashAndBankResources.cdcPrzelewNrWyeksportowanyPomyslnieWBankuNieZostalZaktualizowany));
				}
			}
		}
		private void PrepareBatchPayment(ZdarzenieZbiorcze zgrupowanyElement)
		{
			// The SEPA flag is read before BuildPaymentInstruction, which takes zdarzenieCDC by
			// ref. The currency test below reads the field after that call.
			bool sepa = zgrupowanyElement.zdarzenieCDC.PrzelewSEPA;
			try
			{
				// Unlike PreparePayment, an empty batch description is logged here and the method
				// returns without queueing, so the caller sees no exception.
				if (string.IsNullOrEmpty(zgrupowanyElement.ElixirOZbiorczy))
				{
					throw new OptimaMessageException(OptimaMessageId.EmptyTransferDescription);
				}
			}
			catch (Exception ex)
			{
				this.LogCDCError(ex, string.Format(CashAndBankResources.cdcPrzelewNrNieZostalWyeksportowany, zgrupowanyElement.opisPrzelewuZbiorczego));
				return;
			}

			RichPayment newOrder = new RichPayment(BuildPaymentInstruction(zgrupowanyElement, ref zgrupowanyElement.zdarzenieCDC, BnkServicesCommonTools.TruncStr(zgrupowanyElement.ElixirOZbiorczy, MAX_DESCRIPTION_LENGTH)), zgrupowanyElement, zgrupowanyElement.opisPrzelewuZbiorczego);
			if (zgrupowanyElement.zdarzenieCDC.Waluta == this.Context.OptimaAccess.SystemCurrencySymbol)
			{
				domesticPayments.Add(newOrder);
			}
			else if (sepa)
			{
				sepaPayments.Add(newOrder);
			}
			else
			{
				foreignPayments.Add(newOrder);
			}
			if (this.log != null)
			{
				this.log.Append(EventType.Info, string.Format(CashAndBankResources.cdcPrzygotowanoPrzelewZbiorczy, zgrupowanyElement.numerPrzelewuZbiorczego));
			}
		}
		private void ExportBatch(ZdarzenieZbiorcze batch)
		{
			// A separate session holds the component events loaded below. It is disposed at the
			// end on both the success and the failure path.
			IAdoSession session = Context.OptimaAccess.CreateSession();
			List<IZdarzenieKB> lsZdarzenieKB = new List<IZdarzenieKB>();
			bool _exported = false;
			try
			{
				if (string.IsNullOrEmpty(batch.zdarzenieCDC.ElixirO1 + batch.zdarzenieCDC.ElixirO2 + batch.zdarzenieCDC.ElixirO3 + batch.zdarzenieCDC.ElixirO4))
				{
					throw new OptimaMessageException(OptimaMessageId.EmptyTransferDescription);
				}
				foreach (int zdId in batch.BZdIDs)
				{
					// Each component event is reloaded by its ID and stamped with the batch's
					// ExpImpID, so status can be applied to every one after the send.
					IZdarzenieKB zd = (IZdarzenieKB)session.CreateObject("CDN.ZdarzeniaKB", "BZd_BZdID=" + zdId.ToString());
					UpdateZusInfo(zd, batch.opisPrzelewuZbiorczego);
					zd.ExpImpID = batch.zdarzenieCDC.ExpImpID;
					lsZdarzenieKB.Add(zd);
				}
				// The batch amount replaces the amount on the shared ZdarzenieCDC. For example,
				// components of 100 and 250 send 350.
				batch.zdarzenieCDC.Kwota = batch.Suma;
				try
				{
					_exported = SendTransfer(batch, ref batch.zdarzenieCDC, BnkServicesCommonTools.TruncStr(batch.ElixirOZbiorczy, MAX_DESCRIPTION_LENGTH));
				}
				finally
				{
					if (_exported)
					{
						foreach (IZdarzenieKB zd in lsZdarzenieKB)
						{
							ApplyStatusToEvent(zd, batch.zdarzenieCDC, false);
						}
					}
				}
			}
			catch (Exception e)
			{
				try
				{
					LogCDCError(e, String.Format(CashAndBankResources.cdcPrzelewNrNieZostalWyeksportowany, batch.opisPrzelewuZbiorczego));
					// When all transfers go out in one message, a failed batch does not save its
					// session.
					if (!expWyslijJednymKomunikatem)
					{
						session.Save();
					}
				}
				catch (Exception ex)
				{
					LogCDCError(ex, String.Format(CashAndBankResources.cdcPrzelewZbiorczyNiewyeksportowanyBladWBankuPrzelewySkladoweNieZaktualizowane, batch.opisPrzelewuZbiorczego));
				}
			}
			if (_exported)
			{
				try
				{
					session.Save();
					if (this.log != null)
					{
						// The log opens one level with the total, formatted to two decimals. It
						// then adds one line per component, using its NumerOpis when that is
						// non-empty and a generic text otherwise.
						this.log.OpenLevel(string.Format(CashAndBankResources.cdcPrzelewZbiorczyLacznaWartosc, batch.opisPrzelewuZbiorczego, batch.Suma.ToString("0.00"), batch.zdarzenieCDC.Waluta));
						foreach (IZdarzenieKB zd in lsZdarzenieKB)
						{
							if (!String.IsNullOrEmpty(zd.NumerOpis))
							{
								this.log.Append(EventType.Info, string.Format(CashAndBankResources.cdcPrzelewNrBra, zd.NumerOpis));
							}
							else
							{
								this.log.Append(EventType.Info, CashAndBankResources.cdcPrzelew);
							}
						}
						this.log.CloseLevel();
					}
				}
				catch (Exception ex)
				{
					LogCDCError(ex, string.Format(CashAndBankResources.cdcPrzelewZbiorczyWyeksportowanyDoBankuPrzelewySkladoweNieZaktualizowane, batch.opisPrzelewuZbiorczego));
				}
			}
			(session as IDisposable).Dispose();
		}
		/// <summary>
		/// Does anything only when expAktualizujOpisyElixirO is set. A failure becomes a warning
		/// and is not rethrown, so the transfer export carries on with the current descriptions.
		/// </summary>
		private void UpdateZusInfo(IZdarzenieKB zd, string opisPrzelewu)
		{
			if (this.expAktualizujOpisyElixirO)
			{
				try
				{
					IDeklaracja2 zddekl = null;
					// A declaration is loaded by DokumentID only when DokumentTyp is 6. The
					// event's ZUS info is then updated only when that declaration's type is ZUS.
					if (zd.DokumentTyp == 6)
						zddekl = (IDeklaracja2)zd.Session.CreateObject("CDNDeklaracje.Deklaracje", "DkN_DkNID=" + zd.DokumentID.ToString());
					if ((zddekl != null) && (zddekl.TypDeklar == TypDeklarEnum.ZUS))
					{
						zd.AktualizujInfoZUS(zddekl);
					}
				}
				catch (Exception ex)
				{
					this.log?.Append(EventType.Warning, string.Format(CashAndBankResources.cdcNieZostanaZaktualizowaneInfoZUS_Bledy, opisPrzelewu, ex.Message));
				}
			}
		}
		/// <summary>
		/// Fills _zdarzenieCDC from the event and from the package row _dr, which must have the
		/// PcPN_PcPNID, PcPN_BnkIdentyfikator and PcPN_Podpisy columns. With _zbiorcze set, BZdID
		/// becomes 0 and Kwota is left for the caller to set. Repeated calls on one object then
		/// keep the earliest date, unless grouping by date is on.
		/// </summary>
		public void UstawZdarzenieCDC(ref ZdarzenieCDC _zdarzenieCDC, IZdarzenieKB _zdarzenieKB, DataRow _dr, bool _zbiorcze, bool _xml)
		{
			_zdarzenieCDC.BZdID = _zbiorcze ? 0 : _zdarzenieKB.ID;
			_zdarzenieCDC.ImportWierszID = _zdarzenieKB.ImportWierszID;
			_zdarzenieCDC.ExpImpID = _zdarzenieKB.ExpImpID;
			_zdarzenieCDC.CDCIdentKomunikatu = _zdarzenieKB.CDCIdent;
			_zdarzenieCDC.CDCPoprzedniKodKomunikatu = _zdarzenieKB.CDCKodKomunikatu;

			_zdarzenieCDC.PodmiotNazwa = _zdarzenieKB.Podmiot.Nazwa1;
			// Name parts are joined with single spaces, and the second and third parts are added
			// only when non-empty.
			if (!string.IsNullOrEmpty(_zdarzenieKB.Podmiot.Nazwa2)) _zdarzenieCDC.PodmiotNazwa += " " + _zdarzenieKB.Podmiot.Nazwa2;
			if (!string.IsNullOrEmpty(_zdarzenieKB.Podmiot.Nazwa3)) _zdarzenieCDC.PodmiotNazwa += " " + _zdarzenieKB.Podmiot.Nazwa3;
			string adres = string.Empty;
			// The address is built from the street (trimmed), the house number and "/flat" if
			// present. The city follows only when it differs from the post office and is not
			// blank, then the postal code, then the post office. For example, street S, house H,
			// flat F, city equal to post office P and code K give "S H/F, K P".
			adres = _zdarzenieKB.Podmiot.Adres.Ulica.Trim() + " " + _zdarzenieKB.Podmiot.Adres.NrDomu;
			if (!string.IsNullOrEmpty(_zdarzenieKB.Podmiot.Adres.NrLokalu)) adres = adres + "/" + _zdarzenieKB.Podmiot.Adres.NrLokalu;
			if (_zdarzenieKB.Podmiot.Adres.Poczta != _zdarzenieKB.Podmiot.Adres.Miasto && !StringExtensions.IsNullOrBlank(_zdarzenieKB.Podmiot.Adres.Miasto))
				adres = adres + ", " + _zdarzenieKB.Podmiot.Adres.Miasto;
			if (!StringExtensions.IsNullOrBlank(_zdarzenieKB.Podmiot.Adres.KodPocztowyZKreska)) adres = adres + ", " + _zdarzenieKB.Podmiot.Adres.KodPocztowyZKreska;
			if (!StringExtensions.IsNullOrBlank(_zdarzenieKB.Podmiot.Adres.Poczta)) adres = adres + " " + _zdarzenieKB.Podmiot.Adres.Poczta;
			_zdarzenieCDC.PodmiotAdres = adres;
			_zdarzenieCDC.PodmiotKraj = _zdarzenieKB.Podmiot.Adres.Kraj;
			_zdarzenieCDC.podmiotTyp = (PodmiotType)_zdarzenieKB.Podmiot.PodmiotTyp;
			bool finalOdb = false;
			// The podmiotOsFiz flag is taken from Finalny == 1 for a Kontrahent. It is always true
			// for US or ZUS counterparties and false for any other type.
			if (_zdarzenieKB.Podmiot.PodmiotTyp == (int)PodmiotType.Kontrahent)
			{
				finalOdb = ((IKontrahent)_zdarzenieKB.Podmiot).Finalny == 1;
			}
			else if (_zdarzenieKB.Podmiot.PodmiotTyp == (int)PodmiotType.US || _zdarzenieKB.Podmiot.PodmiotTyp == (int)PodmiotType.ZUS)
			{
				finalOdb = true;
			}
			else
				finalOdb = false;
			_zdarzenieCDC.podmiotOsFiz = finalOdb;
			_zdarzenieCDC.Waluta = _zdarzenieKB.Waluta.Symbol;
			if (!_zbiorcze)
				_zdarzenieCDC.Kwota = _zdarzenieKB.Kwota - _zdarzenieKB.KwotaRoz;
			_zdarzenieCDC.RachunekNr = _zdarzenieKB.RachunekNr;
			DateTime dataZdarz = ObliczDateZdarzenia(_zdarzenieKB);
			if (_zbiorcze && !expZbiorczyGrupujWgDat)
			{
				// DateTime.MinValue marks a date not yet set. For a batch whose events are dated
				// D1 and then an earlier D2, Data ends as D2.
				if ((dataZdarz < _zdarzenieCDC.Data) || (_zdarzenieCDC.Data == DateTime.MinValue))
				{
					_zdarzenieCDC.Data = dataZdarz;
				}
			}
			else
			{
				_zdarzenieCDC.Data = dataZdarz;
			}
			_zdarzenieCDC.ElixirO1 = _zdarzenieKB.ElixirO1;
			_zdarzenieCDC.ElixirO2 = _zdarzenieKB.ElixirO2;
			_zdarzenieCDC.ElixirO3 = _zdarzenieKB.ElixirO3;
			_zdarzenieCDC.ElixirO4 = _zdarzenieKB.ElixirO4;
			_zdarzenieCDC.priorytet = (PriorytetPlatnosci)_zdarzenieKB.Priorytet;
			_zdarzenieCDC.PrzelewSEPA = (_zdarzenieKB.PrzelewSEPA != 0);
			// Bank fields are copied only when a bank is assigned; otherwise they keep their
			// current values.
			if (_zdarzenieKB.Bank != null)
			{
				_zdarzenieCDC.NRBBanku = _zdarzenieKB.Bank.Numer;
				_zdarzenieCDC.krajBanku = _zdarzenieKB.Bank.Adres.Kraj;
				_zdarzenieCDC.swiftBanku = _zdarzenieKB.Bank.Swift;
				_zdarzenieCDC.CDCOsobaKontaktowa = _zdarzenieKB.Bank.CDCKontaktOsoba;
				_zdarzenieCDC.CDCKontakt = _zdarzenieKB.Bank.CDCKontakt;
			}
			_zdarzenieCDC.CDCSEPAInfoZlec = _zdarzenieKB.CDCSEPAInfoZlec;
			_zdarzenieCDC.CDCSEPAInfoPierwZlec = _zdarzenieKB.CDCSEPAInfoPierwZlec;
			_zdarzenieCDC.CDCSEPAInfoKontr = _zdarzenieKB.CDCSEPAInfoKontr;
			_zdarzenieCDC.CDCSEPAInfoFinalOdb = _zdarzenieKB.CDCSEPAInfoFinalOdb;
			_zdarzenieCDC.SplitPay = (_zdarzenieKB.SplitPay != 0);
			_zdarzenieCDC.SplitPayKwotaVAT = _zdarzenieKB.SplitPayKwotaVAT;
			_zdarzenieCDC.SplitPayNipE = _zdarzenieKB.SplitPayNipE;
			_zdarzenieCDC.SplitPayNrDok = _zdarzenieKB.SplitPayNrDok;
			_zdarzenieCDC.PaczkaIdOpt = Convert.ToInt32(_dr["PcPN_PcPNID"]);
			_zdarzenieCDC.PaczkaIdBnk = Convert.ToString(_dr["PcPN_BnkIdentyfikator"]);
			_zdarzenieCDC.PaczkaPodpisy = Convert.ToString(_dr["PcPN_Podpisy"]);
		}
		/// <summary>
		/// Chooses the due date, the real date, today or the fixed expDataPrzelewu according to
		/// expRodzajDatyPrzelewu. Any other setting falls back to the due date.
		/// </summary>
		public DateTime ObliczDateZdarzenia(IZdarzenieKB _zdarzenieKB)
		{
			switch (expRodzajDatyPrzelewu)
			{
				case PaymentsTransferDateType.Termin:
					return _zdarzenieKB.Termin;
				case PaymentsTransferDateType.Data:
					return _zdarzenieKB.DataReal;
				case PaymentsTransferDateType.Biezaca:
					return DateTime.Today;
				case PaymentsTransferDateType.Wybrana:
					return expDataPrzelewu;
				default:
					return _zdarzenieKB.Termin;
			}
		}
		/// <summary>
		/// Applies the same choice as the event overload, but reads the BZd_Termin and BZd_DataReal
		/// columns of a data row. The row must hold the column for the chosen setting.
		/// </summary>
		public DateTime ObliczDateZdarzenia(DataRow _dr)
		{
			switch (expRodzajDatyPrzelewu)
			{
				case PaymentsTransferDateType.Termin:
					return Convert.ToDateTime(_dr["BZd_Termin"]);
				case PaymentsTransferDateType.Data:
					return Convert.ToDateTime(_dr["BZd_DataReal"]);
				case PaymentsTransferDateType.Biezaca:
					return DateTime.Today;
				case PaymentsTransferDateType.Wybrana:
					return expDataPrzelewu;
				default:
					return Convert.ToDateTime(_dr["BZd_Termin"]);
			}
		}
	}
}

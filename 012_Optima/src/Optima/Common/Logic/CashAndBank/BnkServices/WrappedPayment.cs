/*
 * Carries one bank payment as a flat set of public fields with no behaviour of its own. The fields
 * cover the payment's identifiers and its Last... counterparts, counterparty flags and address
 * parts, bank details, amount, currency and date, SEPA party information and split-payment data.
 * They also hold signatures, the send request XML and task ID, and the Paczka fields that
 * WrappedPaymentsGroup also declares.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Optima.Common;
using OP_KASBOLib;
using Optima.Common.Enums;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class WrappedPayment
	{
		public int BZdID;
		public string opisPrzelewuBiezacego;
		public string MsgID;
		public string PaymentBnkID;

		/// <summary>
		/// The Last... fields are kept separate from MsgID, PaymentBnkID and the status code, so
		/// the two sets of values can differ.
		/// </summary>
		public string LastMsgID;
		public string LastPaymentBnkID;
		public string LastBnkOperationStatusCode;
		public string ImportWierszID;

		public bool podmiotToUS;
		public bool podmiotToZUS;
		public bool typPodmiotuToZUS;
		public bool podmiotToIC;
		public bool podmiotToUC;

		public string PodmiotNazwa;
		public string PodmiotAdres;
		public string PodmiotAdres_Ulica;
		public string PodmiotAdres_NrDomu;
		public string PodmiotAdres_NrLokalu;
		public string PodmiotAdres_KodPocztowy;
		public string PodmiotAdres_Miasto;
		public string PodmiotAdres_Wojewodztwo;

		public string PodmiotKraj;

		public PodmiotType podmiotTyp;

		public bool podmiotOsFiz;
		public string BankNRB;
		public string BankNazwa;
		public string BankAdres;
		public string BankKraj;
		public string BankSwift;
		/// <summary>
		/// The DateTime fields default to DateTime.MinValue and the decimals to zero until they are
		/// assigned.
		/// </summary>
		public DateTime Data;
		public string Waluta;
		public string RachunekNr;
		public bool IBAN;
		public decimal Kwota;
		public string ElixirO1;
		public string ElixirO2;
		public string ElixirO3;
		public string ElixirO4;
		public PriorytetPlatnosci priorytet;
		public bool PrzelewSEPA;
		public string BankOsobaKontaktowa;
		public string BankKontakt;

		public IBZdCDCSEPAInfo CDCSEPAInfoZlec; // CDC SEPA: informacje dotyczące zlecającego
		public IBZdCDCSEPAInfo CDCSEPAInfoPierwZlec; // CDC SEPA: informacje dotyczące pierwotnego zlecającego
		public IBZdCDCSEPAInfo CDCSEPAInfoKontr; // CDC SEPA: informacje dotyczące strony kontrahenta
		public IBZdCDCSEPAInfo CDCSEPAInfoFinalOdb; // CDC SEPA: informacje dotyczące finalnego odbiorcy

		public DateTime dataWyslania;
		public string ExpImpID;

		public bool SplitPay;
		public decimal SplitPayKwotaVAT;
		public string SplitPayNipE;
		public string SplitPayNrDok;

		public bool Podpisy;
		/// <summary>
		/// PodpisyPrzelewu is not created here and stays null until it is assigned.
		/// </summary>
		public List<string> PodpisyPrzelewu;

		public string sendPaymentsXMLRequest;
		public string SendPaymentsTaskID;

		public int PaczkaIdOpt;
		public string PaczkaIdBnk;
		public string PaczkaNazwa;
		public string PaczkaPodpisy;
	}
}

/*
 * Carries a group of payments as public fields: identifiers, counterparty, Suma, split-payment
 * totals and one WrappedPayment in zdarzenieOpakowane. The lists BZdIDs and OpisyPrzelewow stay
 * null until they are assigned.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using OP_KASBOLib;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class WrappedPaymentsGroup
	{
		public int PaczkaIdOpt;
		public string PaczkaIdBnk;
		public string PaczkaNazwa;
		public string PaczkaPodpisy;
		/// <summary>
		/// True for any non-empty PaczkaPodpisy, whatever the string contains.
		/// </summary>
		public bool PaczkaPodpisana { get { return !String.IsNullOrEmpty(PaczkaPodpisy); } }
		public string numerPrzelewuZbiorczego;
		public string opisPrzelewuZbiorczego;
		public int PodmiotTyp;
		public int PodmiotID;
		public string PodmiotAkronim;
		public decimal Suma;
		public bool SplitPay;
		public string SplitPayNipE;
		public string SplitPayNrDok;
		public decimal SplitPaySumaKwotVAT;
		public string ElixirOZbiorczy;
		public WrappedPayment zdarzenieOpakowane;
		public List<int> BZdIDs;
		public List<string> OpisyPrzelewow;
	}
}

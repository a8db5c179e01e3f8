/*
 * Holds one procedure context in the analysis tree. The constructor stores the procedure and
 * context ids and fetches the context name once through AnalizyWydrukiService. The analysis
 * connections start as an empty list and count as loaded only after the PodlaczeniaAnaliz setter
 * runs; Clear returns the context to the unloaded state.
 */
using System.Collections.Generic;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Analizy
{
	/// <summary>
	/// Kontekst procedury o podłączeniach analiz.
	/// </summary>
	public class DrzewoAnalizKontekst
	{
		private readonly Common.ProcedureId procID;
		private readonly int kontID;
		private readonly string nazwa;
		private IList<PodlaczenieAnalizy> podlaczeniaAnaliz;
		private bool podlaczeniaZaladowane;

		/// <summary>
		/// Konstruktor kontekstu procedury analiz.
		/// </summary>
		/// <param name="procID">ID procedury.</param>
		/// <param name="kontID">ID kontekstu.</param>
		public DrzewoAnalizKontekst(Common.ProcedureId procID, int kontID)
		{
			podlaczeniaAnaliz = new List<PodlaczenieAnalizy>();
			this.procID = procID;
			this.kontID = kontID;
			AnalizyWydrukiService analizyWydrukiService = new AnalizyWydrukiService(OptimaContext.Instance);
			nazwa = analizyWydrukiService.PobierzNazweKontekstu((int)this.procID, kontID);
			podlaczeniaZaladowane = false;
		}

		public Common.ProcedureId ProcID
		{
			get
			{
				return procID;
			}
		}

		public int KontID
		{
			get
			{
				return kontID;
			}
		}

		public string Nazwa
		{
			get
			{
				return nazwa;
			}
		}

		public IList<PodlaczenieAnalizy> PodlaczeniaAnaliz
		{
			get
			{
				return podlaczeniaAnaliz;
			}
			set
			{
				// Assigning marks the list as loaded even when the value is empty or null.
				podlaczeniaAnaliz = value;
				podlaczeniaZaladowane = true;
			}
		}

		public bool PodlaczeniaZaladowane
		{
			get
			{
				return podlaczeniaZaladowane;
			}
		}

		/// <summary>
		/// Usunięcie danych kontekstu.
		/// </summary>
		public void Clear()
		{
			// Empties the list object currently held, in place, so a list handed to the setter is
			// emptied for its other holders too.
			podlaczeniaAnaliz.Clear();
			podlaczeniaZaladowane = false;
		}
	}
}

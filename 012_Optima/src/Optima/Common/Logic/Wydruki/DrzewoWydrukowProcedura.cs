using System.Collections.Generic;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Wydruki
{
	/// <summary>
	/// Informacje o grupowaniu wydruków w ramach procedury
	/// </summary>
	public class DrzewoWydrukowProcedura
	{
		public DrzewoWydrukowProcedura(ProcedureId procID, RodzajeWydrukow rodzajeWydrukow)
		{
			m_konteksty = new List<DrzewoWydrukowKontekst>();

			m_podlaczeniaZestawowWydrukow =
				new List<PodlaczenieZestawuWydrukow>();

			m_procID = procID;

			m_rodzajeWydrukow = rodzajeWydrukow;

			AnalizyWydrukiService analizyWydrukiService = new AnalizyWydrukiService(OptimaContext.Instance);
			m_nazwa = analizyWydrukiService.PobierzNazweProcedury((int)m_procID);
			// Building the procedure node creates one child node for each context, and each child
			// queries its own name in its constructor.
			UtworzKonteksty();
			m_podlaczeniaZaladowane = false;
		}

		private ProcedureId m_procID;							// Id procedury
		private RodzajeWydrukow m_rodzajeWydrukow;				// Jakie typy wydruków pobierać
		private string m_nazwa;                                 // Nazwa procedury
		private IList<DrzewoWydrukowKontekst> m_konteksty;		// Lista kontekstów
																// Lista zestawów danych
		private IList<PodlaczenieZestawuWydrukow> m_podlaczeniaZestawowWydrukow;
		private bool m_podlaczeniaZaladowane = false;

		#region Properties

		/// <summary>
		/// Id procedury
		/// </summary>
		public ProcedureId ProcID
		{
			get { return m_procID; }
		}

		/// <summary>
		/// Nazwa procedury
		/// </summary>
		public string Nazwa
		{
			get { return m_nazwa; }
		}

		/// <summary>
		/// Konteksty tej procedury
		/// </summary>
		public IList<DrzewoWydrukowKontekst> Konteksty
		{
			get
			{
				return m_konteksty;
			}
		}

		/// <summary>
		/// Zestawy wydruków przypisanych do tej procedury
		/// </summary>
		public IList<PodlaczenieZestawuWydrukow> PodlaczeniaZestawowWydrukow
		{
			get
			{
				return m_podlaczeniaZestawowWydrukow;
			}
			set
			{
				m_podlaczeniaZestawowWydrukow = value;
				m_podlaczeniaZaladowane = true;
			}
		}

		/// <summary>
		/// Czy podłaczenia wczytane
		/// </summary>
		public bool PodlaczeniaZaladowane
		{
			get
			{
				return m_podlaczeniaZaladowane;
			}
		}

		#endregion Properties

		#region Metody


		/// <summary>
		/// Czyści informacje i zestawach wydruków i wydrukach
		/// </summary>
		public void Clear()
		{
			// Only the contexts are cleared; this node's own connection list keeps its items, and
			// only the loaded flag is reset.
			foreach (DrzewoWydrukowKontekst item in m_konteksty)
			{
				item.Clear();
			}
			m_podlaczeniaZaladowane = false;
		}

		private void UtworzKonteksty()
		{
			ProcedureInfo pi = OptimaContext.Instance.ProcedureInfoManager.GetProcedure(m_procID);
			// A procedure unknown to the manager gets an empty context list instead of an error.
			if (pi != null)
			{
				for (int i = 0; i < pi.Contexts.Length; i++)
				{
					DrzewoWydrukowKontekst kontekst 
						= new DrzewoWydrukowKontekst(m_procID, pi.Contexts[i].ContextId, this.m_rodzajeWydrukow);
					m_konteksty.Add(kontekst);
				}
			}
		}
		#endregion Metody
	}
}

using System.Collections.Generic;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Wydruki
{
	/// <summary>
	/// Informacje o grupowaniu wydruków w ramach kontekstu odpowiedniej procedury
	/// </summary>
	public class DrzewoWydrukowKontekst
	{
		private ProcedureId m_procID;							// Id procedury
		private int m_kontID;                                   // Id kontekstu
		private RodzajeWydrukow m_rodzajeWydrukow;				// Jakie typy wydruków pobierać
		private string m_nazwa;                                 // Nazwa kontekstu
																// Lista zestawów danych
		private IList<PodlaczenieZestawuWydrukow> m_podlaczeniaZestawowWydrukow;
		/// <summary>
		/// Loaded becomes true only through the PodlaczeniaZestawowWydrukow setter, and Clear
		/// resets it, so callers can load the list lazily.
		/// </summary>
		private bool m_podlaczeniaZaladowane = false;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="procID">Id procedury</param>
		/// <param name="rodzajeWydrukow">Jakie typy wydruków pobierać</param>
		public DrzewoWydrukowKontekst(ProcedureId procID, int kontID, RodzajeWydrukow rodzajeWydrukow)
		{
			m_podlaczeniaZestawowWydrukow =
				new List<PodlaczenieZestawuWydrukow>();

			m_procID = procID;
			m_kontID = kontID;

			m_rodzajeWydrukow = rodzajeWydrukow;

			AnalizyWydrukiService analizyWydrukiService = new AnalizyWydrukiService(OptimaContext.Instance);
			m_nazwa = analizyWydrukiService.PobierzNazweKontekstu((int)m_procID, kontID);
			m_podlaczeniaZaladowane = false;
		}

		#region Properties

		/// <summary>
		/// Id procedury
		/// </summary>
		public ProcedureId ProcID
		{
			get { return m_procID; }
		}

		/// <summary>
		/// Id kontekstu
		/// </summary>
		public int KontID
		{
			get { return m_kontID; }
		}

		/// <summary>
		/// Nazwa procedury
		/// </summary>
		public string NazwaProcedury
		{
			// Each read queries the service again; unlike Nazwa, the value is not cached.
			get 
			{
				AnalizyWydrukiService analizyWydrukiService = new AnalizyWydrukiService(OptimaContext.Instance);
				return analizyWydrukiService.PobierzNazweProcedury((int)m_procID); 
			}
		}

		/// <summary>
		/// Nazwa kontekstu
		/// </summary>
		public string Nazwa
		{
			get { return m_nazwa; }
		}

		/// <summary>
		/// Zestawy wydruków przypisanych do tego kontekstu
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
				// Assigning any list, even an empty one, marks the connections as loaded.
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
			// Clears the current list in place, so a list assigned through the setter is emptied
			// for every holder of it.
			m_podlaczeniaZestawowWydrukow.Clear();
			m_podlaczeniaZaladowane = false;
		}
		#endregion Metody

	}

}

using System.Collections.Generic;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Wydruki
{
	/// <summary>
	/// Pierwszy poziom zgrupowania wydruków względem procedur w programie
	/// </summary>
	public class DrzewoWydrukowRoot
	{
		public DrzewoWydrukowRoot(RodzajeWydrukow rodzajeWydrukow)
		{
			m_procedury = new List<DrzewoWydrukowProcedura>();

			m_podlaczeniaZestawowWydrukow =
				new List<PodlaczenieZestawuWydrukow>();

			m_rodzajeWydrukow = rodzajeWydrukow;
			// The whole tree is built eagerly here: every procedure, and beneath it every context,
			// which costs one name lookup per node.
			UtworzProcedury();

			m_podlaczeniaZaladowane = false;
		}

		private RodzajeWydrukow m_rodzajeWydrukow;				// Jakie typy wydruków pobierać
		private IList<DrzewoWydrukowProcedura> m_procedury;		// Lista procedur
																// Lista zestawów danych
		private IList<PodlaczenieZestawuWydrukow> m_podlaczeniaZestawowWydrukow;
		private bool m_podlaczeniaZaladowane = false;

		#region Properties

		/// <summary>
		/// Lista procedur
		/// </summary>
		public IList<DrzewoWydrukowProcedura> Procedury
		{
			get { return m_procedury; }
			// Replacing Procedures does not change the loaded flag or the root's own connection
			// list.
			set { m_procedury = value; }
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
			// Clear resets the loaded flags down the whole tree, but it keeps the procedure and
			// context nodes.
			foreach (DrzewoWydrukowProcedura item in m_procedury)
			{
				item.Clear();
			}
			m_podlaczeniaZaladowane = false;
		}

		private void UtworzProcedury()
		{
			foreach (ProcedureInfo procedura in OptimaContext.Instance.ProcedureInfoManager.GetProcedures())
			{
				DrzewoWydrukowProcedura drzewoProcedura = new DrzewoWydrukowProcedura(procedura.ProcId, this.m_rodzajeWydrukow);
				m_procedury.Add(drzewoProcedura);
			}
		}

		#endregion Metody
	}
}

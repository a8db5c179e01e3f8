using System.Collections.Generic;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Analizy
{
	/// <summary>
	/// Drzewo analiz dostępnych procedur i ich konteksów.
	/// </summary>
	public class DrzewoAnalizRoot
	{
		private IList<DrzewoAnalizProcedura> procedury;
		private IList<PodlaczenieAnalizy> podlaczeniaAnaliz;
		private bool podlaczeniaZaladowane;

		/// <summary>
		/// Konstruktor drzewa analiz.
		/// </summary>
		public DrzewoAnalizRoot()
		{
			procedury = new List<DrzewoAnalizProcedura>();
			podlaczeniaAnaliz = new List<PodlaczenieAnalizy>();
			// Every procedure is loaded eagerly, and each one reads its name and contexts through
			// the services.
			LoadProcedures();
			podlaczeniaZaladowane = false;
		}

		public IList<DrzewoAnalizProcedura> Procedury
		{
			get
			{
				return procedury;
			}
			set
			{
				procedury = value;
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
		/// Usunięcie danych procedur i kontekstów.
		/// </summary>
		public void Clear()
		{
			// Only the procedures are cleared; the root's own list is left untouched.
			foreach (DrzewoAnalizProcedura procedura in procedury)
			{
				procedura.Clear();
			}
			podlaczeniaZaladowane = false;
		}

		/// <summary>
		/// Ładuje listę dostępnych procedur na podstawie specyfikacji jej formularzy.
		/// </summary>
		private void LoadProcedures()
		{
			foreach (ProcedureInfo procedure in OptimaContext.Instance.ProcedureInfoManager.GetProcedures())
			{
				// Uses the constructor without a panel, so the root tree has no licence filtering.
				DrzewoAnalizProcedura drzewoAnalizProcedura = new DrzewoAnalizProcedura(procedure.ProcId);
				procedury.Add(drzewoAnalizProcedura);
			}
		}
	}
}

using System.Collections.Generic;
using Optima.Common.Logic.Cache;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Analizy
{
	/// <summary>
	/// Implementacja modułowego cache'a danych analiz
	/// </summary>
	public class CacheAnaliz : CloningCacheList<UIDMiejscaPodlaczenia, PodlaczenieAnalizy>
	{
		/// <summary>
		/// Cache analiz startowych
		/// </summary>
		private readonly IDictionary<int, Analiza> StandardoweAnalizyStartowe;

		/// <summary>
		/// Cache identyfikatorów analiz domyślnych
		/// </summary>
		private readonly IDictionary<UIDMiejscaPodlaczenia, IdentDomyslnejAnalizy> IdentyfikatoryAnalizDomyslnych;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public CacheAnaliz() 
		{
			// Analyses are keyed by GetKey(bool, int), so standard and non-standard analyses share
			// one dictionary without colliding unless the ID is zero.
			StandardoweAnalizyStartowe = new Dictionary<int, Analiza>();
			// One default analysis identifier is kept per procedure/context pair; a missing entry
			// is reported as ID -1 by GetDomyslna.
			IdentyfikatoryAnalizDomyslnych = new Dictionary<UIDMiejscaPodlaczenia, IdentDomyslnejAnalizy>();
		}

		/// <summary>
		/// Dodaje standardowe analizy startowe do obiektu cache'u.
		/// </summary>
		/// <param name="key">Stanowisko z którego zostały pobrane analizy</param>
		/// <param name="value">Lista podłączeń analiz</param>
		public override void Add(UIDMiejscaPodlaczenia key, IList<PodlaczenieAnalizy> value)
		{
			// The base call must run first, because the loop reads the list back from InnerCache
			// under the same key.
			base.Add(key, value);
			foreach (PodlaczenieAnalizy pa in InnerCache[key])
			{
				// Each analysis from the list is also stored on its own; a later list holding the
				// same analysis overwrites the earlier one.
				AddAnalizaStartowa(pa.Analiza);
			}
		}

		/// <summary>
		/// Czyści cache.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			StandardoweAnalizyStartowe.Clear();
			IdentyfikatoryAnalizDomyslnych.Clear();
		}

		/// <summary>
		/// Czyści wszystko co dotyczy wybranego stanowiska z cache'u 
		/// </summary>
		/// <param name="procID">Identyfikator procedury</param>
		/// <param name="kontID">Identyfikator kontekstu</param>
		public void ClearNode(ProcedureId procID, int kontID)
		{
			// Clearing a context also drops the procedure-wide entry (context 0) and the global
			// entry (0, 0).
			ClearNode(GetKey(procID, kontID));
			// Any of these keys may be absent; the private overload checks before removing.
			ClearNode(GetKey(procID, 0));
			// The single analyses in StandardoweAnalizyStartowe are left in place; only Clear
			// empties them.
			ClearNode(GetKey(0, 0));
		}

		private void ClearNode(UIDMiejscaPodlaczenia key)
		{
			// Remove is called only when the key exists, so a missing key never reaches the base
			// removal.
			if (Contains(key))
			{
				Remove(key);
			}
			if (IdentyfikatoryAnalizDomyslnych.ContainsKey(key))
			{
				IdentyfikatoryAnalizDomyslnych.Remove(key);
			}
		}

		/// <summary>
		/// Pobranie kopii DOSTĘPNYCH analiz startowych dla stanowiska
		/// </summary>
		/// <param name="procID">Identyfikator procedury</param>
		/// <param name="kontID">Identyfikator kontekstu</param>
		/// <returns>Kopia w cache'u listy podłączeń analiz, lub null gdy nie ma wpisu</returns>
		public IList<PodlaczenieAnalizy> GetPodlaczeniaAnalizStartowych(ProcedureId procID, int kontID)
		{
			IList<PodlaczenieAnalizy> list;
			if (!TryGetValue(GetKey(procID, kontID), out list))
				return null;
			return list;
		}

		/// <summary>
		/// Pobranie kopii DOSTĘPNYCH analiz startowych dla stanowiska
		/// </summary>
		/// <param name="key">Klucz danych</param>
		/// <returns>Kopia w cache'u listy podłączeń analiz, lub null gdy nie ma wpisu</returns>
		public IList<PodlaczenieAnalizy> GetPodlaczeniaAnalizStartowych(UIDMiejscaPodlaczenia key)
		{
			IList<PodlaczenieAnalizy> list;
			if (!TryGetValue(key, out list))
				return null;
			return list;
		}

		/// <summary>
		/// Zwraca stwierdzenie, czy analiza jest dostępna na danym stanowisku
		/// </summary>
		/// <param name="pa">Podłączenie analizy</param>
		/// <returns>true, gdy jest dostępna na wybranym stanowisku<br />
		/// false, gdy nie jest dostępna na wybranym stanowisku<br />
		/// null, gdy nie dotyczy stanowiska</returns>
		public bool? CzyIstniejePodlaczenieAnalizyStartowej(PodlaczenieAnalizy pa)
		{
			IList<PodlaczenieAnalizy> list;
			// Null means nothing is cached for this procedure and context, which differs from
			// false, meaning a list is cached but this connection is not in it.
			if (!TryGetValue(GetKey((ProcedureId)pa.ProcID, pa.KontID), out list))
				return null;
			foreach (PodlaczenieAnalizy p in list)
			{
				// A match needs the procedure, the context, the standard flag and the analysis ID
				// to agree; the same ID with another Standardowa value is a different analysis.
				if (p.ProcID == pa.ProcID && p.KontID == pa.KontID && p.Standardowa == pa.Standardowa && p.Analiza.ID == pa.Analiza.ID)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Load podłączenia analizy z cache'a
		/// </summary>
		/// <param name="pa">Podłączenie z parametrami wyszukania</param>
		/// <returns>Kopia podłączenia analizy z cache'a. Gdy podłączenie nie istnieje null</returns>
		public PodlaczenieAnalizy LoadPodlaczenieAnalizyStartowej(PodlaczenieAnalizy pa)
		{
			IList<PodlaczenieAnalizy> list;
			if (!TryGetValue(GetKey((ProcedureId)pa.ProcID, pa.KontID), out list))
				return null;
			foreach (PodlaczenieAnalizy p in list)
			{
				if (p.ProcID == pa.ProcID && p.KontID == pa.KontID && p.Standardowa == pa.Standardowa && p.Analiza.ID == pa.Analiza.ID)
					return p;
			}
			return null;
		}

		/// <summary>
		/// Pobranie kopii standardowej analizy startowej
		/// </summary>
		/// <param name="std">Zmienna logiczna czy standardowa</param>
		/// <param name="id">ID analizy</param>
		/// <returns>Kopia w cache'u analizy, lub null gdy nie ma wpisu</returns>
		public Analiza GetAnalizaStartowa(bool std, int id)
		{
			Analiza a;
			if (!StandardoweAnalizyStartowe.TryGetValue(GetKey(std, id), out a))
				return null;

			// A clone is returned so callers cannot change the cached instance.
			return a.Clone();
		}

		/// <summary>
		/// Pobranie kopii standardowej analizy startowej
		/// </summary>
		/// <param name="key">Klucz analizy</param>
		/// <returns>Kopia w cache'u analizy, lub null gdy nie ma wpisu</returns>
		public Analiza GetAnalizaStartowa(int key)
		{
			Analiza a;
			if (!StandardoweAnalizyStartowe.TryGetValue(key, out a))
				return null;

			return a.Clone();
		}

		/// <summary>
		/// Pobranie kopii analizy startowej z cache'a
		/// </summary>
		/// <param name="a">Analiza z istotnymi parametrami do znalezienia</param>
		/// <returns>Kopia na liście analiz z cache'a. Gdy analizy nie ma null</returns>
		public Analiza LoadAnalizaStartowa(Analiza a)
		{
			Analiza an;
			if (!StandardoweAnalizyStartowe.TryGetValue(GetKey(a.Standardowa, a.ID), out an))
				return null;

			return an.Clone();
		}

		/// <summary>
		/// Pobranie identyfikatora domyślnej analizy dla stanowiska
		/// </summary>
		/// <param name="procID">Identyfikator procedury</param>
		/// <param name="kontID">Identyfikator kontekstu</param>
		/// <returns>Identyfikator w cache'u domyślnej analizy startowej, lub obiekt z ID=-1 gdy nie ma wpisu</returns>
		public IdentDomyslnejAnalizy GetDomyslna(ProcedureId procID, int kontID)
		{
			UIDMiejscaPodlaczenia key = GetKey(procID, kontID);

			IdentDomyslnejAnalizy ida;
			if (!IdentyfikatoryAnalizDomyslnych.TryGetValue(key, out ida))
				ida = new IdentDomyslnejAnalizy() {ID = -1};
			return ida;
		}

		/// <summary>
		/// Pobranie klucza w strukturze cache'a na podstawie podanej analizy
		/// </summary>
		/// <param name="a">Analiza do skonstruowania klucza</param>
		/// <returns>Unikalny klucz podłączenia analizy w cache'u</returns>
		public int GetKey(Analiza a)
		{
			return GetKey(a.Standardowa, a.ID);
		}

		/// <summary>
		/// Pobranie klucza w strukturze cache'a na podstawie podanych parametrów podłączenia
		/// </summary>
		/// <param name="procId">Identyfikator modułu</param>
		/// <param name="kontId">Identyfikator kontekstu</param>
		/// <returns>Unikalny klucz w cache'u</returns>
		public UIDMiejscaPodlaczenia GetKey(ProcedureId procId, int kontId)
		{
			return new UIDMiejscaPodlaczenia() { procID = procId, kontID = kontId };
		}

		/// <summary>
		/// Pobranie klucza w strukturze cache'a na podstawie podanych parametrów analizy
		/// </summary>
		/// <param name="isStandard">Czy analiza jest standardowa</param>
		/// <param name="id">Identyfikator analizy</param>
		/// <returns>Unikalny klucz analizy w cache'u</returns>
		public int GetKey(bool isStandard, int id)
		{
			// Standard analyses get the negated ID, for example standard 5 gives -5 and user
			// analysis 5 gives 5. ID 0 gives the same key either way.
			if (!isStandard)
				return id;
			else
				return -id;
		}

		/// <summary>
		/// Dodaje pojedynczą analizę standardową do obiektu cache'u
		/// </summary>
		/// <param name="a">Analiza do dodania</param>
		public void AddAnalizaStartowa(Analiza a)
		{
			// The clone keeps the cached copy apart from the caller's object.
			AddOrUpdate(a.Clone());
		}

		/// <summary>
		/// Dodaje identyfikator domyślnej analizy standardowej do cache'u
		/// </summary>
		/// <param name="procID">Identyfikator procedury</param>
		/// <param name="kontID">Identyfikator kontekstu</param>
		/// <param name="value">Identyfikator domyślnej analizy</param>
		public void AddDomyslna(ProcedureId procID, int kontID, IdentDomyslnejAnalizy value)
		{
			// The indexer adds or replaces, so a repeated key overwrites the earlier default.
			IdentyfikatoryAnalizDomyslnych[GetKey(procID, kontID)] = value;
		}

		/// <summary>
		/// Dodaje identyfikator domyślnej analizy standardowej do cache'u
		/// </summary>
		/// <param name="key">Klucz domyślnej analizy</param>
		/// <param name="value">Identyfikator domyślnej analizy</param>
		public void AddDomyslna(UIDMiejscaPodlaczenia key, IdentDomyslnejAnalizy value)
		{
			IdentyfikatoryAnalizDomyslnych[key] = value;
		}

		/// <summary>
		/// Aktualizacja analizy w cache'u
		/// </summary>
		/// <param name="a">Analiza do aktualizacji</param>
		private void AddOrUpdate(Analiza a)
		{
			// A later analysis with the same standard flag and ID replaces the earlier one.
			StandardoweAnalizyStartowe[GetKey(a.Standardowa, a.ID)] = a;
		}
	}
}

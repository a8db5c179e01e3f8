/*
 * Implements IRepozytoriumAnaliz with ADO.NET commands on connections from
 * OptimaContext.Instance.Data. It loads and saves analyses, their links to program points
 * (procedure and context) or to a parent analysis, text inserts, favourites and per-operator bans.
 * The tree loaders use the shared CacheAnaliz when asked and fill it on a miss; CacheLadujWezel
 * fills a context, procedure-level and global list with one UNION query. Most writes first run a
 * SprawdzMozliwosc... check that throws before any SQL runs. Multi-step writes share one
 * transaction, and private helpers that accept an IDbCommand join the caller's transaction instead
 * of opening one. Changes to analyses and inserts are guarded by an edit-lock column that holds
 * the operator's code.
 */
#pragma warning disable 1591
namespace Optima.Common.Logic.Analizy
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using CDNBase;
    using Optima.Common.Exceptions;
    using Optima.Common.Helpers;
    using Optima.Common.Logic.Services;
    using Optima.Common.Logic.Analizy;

    /// <summary>
    /// Every Analiza, PodlaczenieAnalizy, ZakazDoAnalizy, WstawkaAnalizy and UlubienieAnalizy built
    /// here receives this repository as a constructor argument. Calls made on those objects while a
    /// row is being read can therefore lead back into this class, so the order of loading steps
    /// below matters.
    /// </summary>
    [Serializable()]
    public class RepozytoriumAnaliz : IRepozytoriumAnaliz
    {
        /// <summary>
        /// Read once from OptimaContext.Instance.SupervisorMode in each constructor and never
        /// refreshed, so a mode change after construction is not seen by this instance. The
        /// SprawdzMozliwosc... checks use it to allow work on standard analyses and inserts.
        /// Analiza_ParametrySQL sends it to [CDN].[Analiza_Zmien] as "1" or "0".
        /// </summary>
        private bool m_SupervisorMode;
        /// <summary>
        /// Holds the attachment lists of nodes, the start data of analyses and the default-analysis
        /// identifiers. The field is readonly, so one cache object serves the whole life of the
        /// repository. Passing the same CacheAnaliz to several repositories through the second
        /// constructor makes them share hits.
        /// </summary>
        private readonly CacheAnaliz m_Cache;

        /// <summary>
        /// Starts with a new cache of its own, so nothing loaded through another repository
        /// instance is reused.
        /// </summary>
        public RepozytoriumAnaliz()
        {
            m_SupervisorMode = OptimaContext.Instance.SupervisorMode;
            m_Cache = new CacheAnaliz();
        }

        /// <summary>
        /// A null cache falls back to a new CacheAnaliz, so m_Cache is never null after either
        /// constructor.
        /// </summary>
        public RepozytoriumAnaliz(CacheAnaliz cache)
        {
            m_SupervisorMode = OptimaContext.Instance.SupervisorMode;
            m_Cache = cache ?? new CacheAnaliz();
        }

        /// <summary>
        /// Builds the top node from links stored at procedure 0 and context 0. With cache true, a
        /// non-null list found in the cache under key (0, 0) is copied into the result and the
        /// database is skipped. Otherwise rows are read, filtered and, when cache is true, stored
        /// under that key. With ladujProcedury true, each entry of result.Procedury is then
        /// replaced by LadujWezelProcedury with contexts loaded, the panel and favourites flags
        /// off, and the same cache flag.
        /// </summary>
        public DrzewoAnalizRoot LadujWezelRoota(bool ladujProcedury, bool cache)
        {
            DrzewoAnalizRoot result = new DrzewoAnalizRoot();

            bool cacheGot = false;

            // This placeholder key is replaced by the real (0, 0) key whenever cache is true, and
            // it is only used in that case.
            var kluczWezlaCache = new UIDMiejscaPodlaczenia();
            if (cache)
            {
                kluczWezlaCache = m_Cache.GetKey(0, 0);
                IList<PodlaczenieAnalizy> podlaczeniaAnalizCache = null;
                podlaczeniaAnalizCache = m_Cache.GetPodlaczeniaAnalizStartowych(kluczWezlaCache);

                // A null list is a cache miss. An empty non-null list counts as a hit, so a node
                // cached with no links does not go back to the database.
                if (podlaczeniaAnalizCache != null)
                {
                    cacheGot = true;
                    foreach (PodlaczenieAnalizy podlaczenieAnalizy in podlaczeniaAnalizCache)
                    {
                        result.PodlaczeniaAnaliz.Add(podlaczenieAnalizy);
                    }
                }
            }

            if (! cacheGot)
            {
                using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand sqlCommand = sqlConnection.CreateCommand();
                    // ORDER BY AnP_Standardowa, AnP_Lp lists non-standard (0) links before
                    // standard (1) ones, each group in Lp order. The LEFT OUTER JOIN keeps a link
                    // whose analysis row is absent. IsNull then turns the missing condition
                    // columns into empty strings, so the string casts below succeed.
                    sqlCommand.CommandText =
                        OptimaContext.Instance.Data.Query.Select(
                                "AnP_ProcID, AnP_KontID, AnP_Standardowa, AnP_NadAnlID, AnP_AnlID, AnP_Warunek = IsNull(AnP_Warunek, ''), Anl_Warunek = IsNull(Anl_Warunek, ''), Anl_WarunekAuto = IsNull(Anl_WarunekAuto, ''), AnP_Lp, AnP_Domyslna, AnP_Edycja = IsNull(AnP_Edycja, '')")
                            .From("CDN.AnlPodlaczenia LEFT OUTER JOIN CDN.Analizy ON Anl_Standardowa = AnP_Standardowa AND Anl_ID = AnP_AnlID")
                            .Where("AnP_ProcID = 0 AND AnP_KontID = 0")
                            .OrderBy("AnP_Standardowa, AnP_Lp").ToString();
                    IDataReader sqlReader = sqlCommand.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        bool standardowa = Convert.ToBoolean(sqlReader["AnP_Standardowa"]);
                        int analizaId = Convert.ToInt32(sqlReader["AnP_AnlID"]);
                        // Each row gets a new Analiza built from the link's flag and ID.
                        // LadujDaneStartowe is called on it before the conditions from the joined
                        // row are set.
                        Analiza analiza = new Analiza(standardowa, analizaId, this);
                        // we moeten doc wlasciwosci tej analizy w czasie definicji analiza.Nazwa, .Typ,
                        analiza.LadujDaneStartowe();

                        // Both conditions come from the joined analysis row of this same query, so
                        // no separate load is needed. When the analysis row is absent they are
                        // empty strings.
                        analiza.WarunekPodstawowy = (string)sqlReader["Anl_Warunek"];
                        analiza.WarunekAuto = (string)sqlReader["Anl_WarunekAuto"];

                        // ProcID 0, KontID 0 and NadAnlID -1 are fixed for every link built in
                        // this loop. The remaining arguments are passed as they stand.
                        PodlaczenieAnalizy pa = new PodlaczenieAnalizy(0, 0, -1, analiza, this, true);
                        pa.Warunek = (string)sqlReader["AnP_Warunek"];

                        // Links whose analysis is not available to the current operator are
                        // dropped. Domyslna, Lp and Edycja are read only for the links that are
                        // kept. AnP_Domyslna and AnP_Lp are not wrapped in IsNull, so a NULL in
                        // either makes Convert throw.
                        if (pa.Analiza.DostepnaDlaOperatora)
                        {
                            pa.Domyslna = Convert.ToBoolean(sqlReader["AnP_Domyslna"]);
                            pa.Lp = Convert.ToInt32(sqlReader["AnP_Lp"]);
                            pa.Edycja = (string)sqlReader["AnP_Edycja"];

                            result.PodlaczeniaAnaliz.Add(pa);
                        }
                    }
                    sqlConnection.Close();
                    // The list is stored only after the reader loop, so the cache receives it
                    // already filtered by DostepnaDlaOperatora.
                    if (cache)
                    {
                        m_Cache.Add(kluczWezlaCache, result.PodlaczeniaAnaliz);
                    }
                }
            }

            // Replaces each existing procedure entry in place, by index, with a node loaded from
            // that entry's ProcID that includes its contexts. The favourites filter is off for
            // these nodes.
            if (ladujProcedury)
            {
                for (int procIndex = 0; procIndex < result.Procedury.Count; procIndex++)
                {
                    result.Procedury[procIndex] = LadujWezelProcedury(result.Procedury[procIndex].ProcID, true, false, false, false, cache);
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the links stored at procedure procID with context 0, then optionally replaces each
        /// context entry of the node with LadujWezelKontekstu. Cache use follows LadujWezelRoota,
        /// with the key (procID, 0). When panelAnaliz and ulubione are both true, the query is
        /// narrowed to the current operator's favourites and each kept link also receives its
        /// favourite row ID.
        /// </summary>
        public DrzewoAnalizProcedura LadujWezelProcedury(ProcedureId procID, bool ladujKonteksty, bool panelAnaliz, bool pokazujWszystkieModulyPaneluAnaliz, bool ulubione, bool cache)
        {
            DrzewoAnalizProcedura result = new DrzewoAnalizProcedura(procID);

            // --- pobieramy bezposrednie podlaczenia analiz ---------------------------------

            bool cacheGot = false;
            var kluczWezlaCache = new UIDMiejscaPodlaczenia();
            if (cache)
            {
                kluczWezlaCache = m_Cache.GetKey(procID, 0);
                IList<PodlaczenieAnalizy> podlaczeniaAnalizCache = null;
                podlaczeniaAnalizCache = m_Cache.GetPodlaczeniaAnalizStartowych(kluczWezlaCache);

                if (podlaczeniaAnalizCache != null)
                {
                    cacheGot = true;
                    foreach (PodlaczenieAnalizy podlaczenieAnalizy in podlaczeniaAnalizCache)
                    {
                        result.PodlaczeniaAnaliz.Add(podlaczenieAnalizy);
                    }
                }
            }

            if (! cacheGot)
            {
                using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand sqlCommand = sqlConnection.CreateCommand();
                    // Panel-with-favourites variant: the inner JOIN with CDN.AnlUlubione on the
                    // current OperatorId keeps only links to analyses that operator has marked,
                    // and it adds AnU_ID for UlubienieID. Every other combination of the two flags
                    // uses the plain query in the else branch.
                    if (panelAnaliz && ulubione)
                        sqlCommand.CommandText =
                        OptimaContext.Instance.Data.Query.Select(
                                "AnP_ProcID, AnP_KontID, AnP_Standardowa, AnP_NadAnlID, AnP_AnlID, AnP_Warunek = IsNull(AnP_Warunek, ''), Anl_Warunek = IsNull(Anl_Warunek, ''), Anl_WarunekAuto = IsNull(Anl_WarunekAuto, ''), AnP_Lp, AnP_Domyslna, AnP_Edycja = IsNull(AnP_Edycja, ''), AnU_ID = IsNull(AnU_ID, 0)")
                            .From("CDN.AnlPodlaczenia LEFT OUTER JOIN CDN.Analizy ON Anl_Standardowa = AnP_Standardowa AND Anl_ID = AnP_AnlID JOIN CDN.AnlUlubione ON AnU_Standardowa = AnP_Standardowa AND AnU_AnlID = AnP_AnlID AND AnU_OpeID = " + OptimaContext.Instance.LoginData.OperatorId.ToString())
                            .Where($"AnP_ProcID = {(int) procID}AND AnP_KontID=0")
                            .OrderBy("AnP_Standardowa, AnP_Lp").ToString();
                    else
                        sqlCommand.CommandText =
                        OptimaContext.Instance.Data.Query.Select(
                                "AnP_ProcID, AnP_KontID, AnP_Standardowa, AnP_NadAnlID, AnP_AnlID, AnP_Warunek = IsNull(AnP_Warunek, ''), Anl_Warunek = IsNull(Anl_Warunek, ''), Anl_WarunekAuto = IsNull(Anl_WarunekAuto, ''), AnP_Lp, AnP_Domyslna, AnP_Edycja = IsNull(AnP_Edycja, '')")
                            .From("CDN.AnlPodlaczenia LEFT OUTER JOIN CDN.Analizy ON Anl_Standardowa = AnP_Standardowa AND Anl_ID = AnP_AnlID")
                            .Where($"AnP_ProcID = {(int) procID} AND AnP_KontID=0")
                            .OrderBy("AnP_Standardowa, AnP_Lp").ToString();
                    IDataReader sqlReader = sqlCommand.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        bool standardowa = Convert.ToBoolean(sqlReader["AnP_Standardowa"]);
                        int analizaId = Convert.ToInt32(sqlReader["AnP_AnlID"]);
                        Analiza analiza = new Analiza(standardowa, analizaId, this);
                        // we moeten doc wlasciwosci tej analizy w czasie definicji analiza.Nazwa, .Typ,
                        analiza.LadujDaneStartowe();

                        analiza.WarunekPodstawowy = (string)sqlReader["Anl_Warunek"];
                        analiza.WarunekAuto = (string)sqlReader["Anl_WarunekAuto"];

                        // The link stores (int)procID with context 0 and NadAnlID -1, whatever
                        // NadAnlID the row holds.
                        PodlaczenieAnalizy pa = new PodlaczenieAnalizy((int)procID, 0, -1, analiza, this, true);
                        pa.Warunek = (string)sqlReader["AnP_Warunek"];

                        // A row is skipped when its analysis is not available to the operator or,
                        // in favourites mode, is not marked as a favourite by them. An exception
                        // from either property check also skips only that row, so one failing
                        // analysis does not abort the whole node.
                        try
                        {
                            if (!pa.Analiza.DostepnaDlaOperatora)
                                continue;
                            if (panelAnaliz && ulubione)
                            {
                                if (!pa.Analiza.UlubionaPrzezOperatora)
                                    continue;
                            }
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        pa.Domyslna = Convert.ToBoolean(sqlReader["AnP_Domyslna"]);
                        pa.Lp = Convert.ToInt32(sqlReader["AnP_Lp"]);
                        pa.Edycja = (string)sqlReader["AnP_Edycja"];
                        // AnU_ID exists only in the favourites query. It is read only under the
                        // same condition that chose that query; reading it in the plain query
                        // would fail on a missing column.
                        if (panelAnaliz && ulubione)
                            pa.UlubienieID = Convert.ToInt32(sqlReader["AnU_ID"]);
                        result.PodlaczeniaAnaliz.Add(pa);
                    }
                    sqlConnection.Close();
                }
                if (cache)
                {                    
                    m_Cache.Add(kluczWezlaCache, result.PodlaczeniaAnaliz);
                }
            }
            // --- pobieramy konteksty (rekurencyjnie) ---------------------------------------

            if (ladujKonteksty)
            {
                // Each context entry is replaced by a loaded context node. The panel, favourites
                // and cache flags are passed through unchanged.
                for (int kontIndex = 0; kontIndex < result.Konteksty.Count; kontIndex++)
                {
                    result.Konteksty[kontIndex] = LadujWezelKontekstu(procID, result.Konteksty[kontIndex].KontID, panelAnaliz, pokazujWszystkieModulyPaneluAnaliz, ulubione, cache);
                }
            }

            return result;
        }

        /// <summary>
        /// Same flow as LadujWezelProcedury for one (procID, kontID) point. It looks in the cache
        /// under that key; on a miss it queries the links at that procedure and context, filters
        /// them by operator availability and, in favourites mode, by the operator's favourites, and
        /// caches the list when cache is true. It loads no deeper level.
        /// </summary>
        public DrzewoAnalizKontekst LadujWezelKontekstu(ProcedureId procID, int kontID, bool panelAnaliz, bool pokazujWszystkieModulyPaneluAnaliz, bool ulubione, bool cache)
        {
            DrzewoAnalizKontekst result = new DrzewoAnalizKontekst(procID, kontID);

            // --- pobieramy bezposrednie podlaczenia analiz ---------------------------------

            bool cacheGot = false;
            var kluczWezlaCache = new UIDMiejscaPodlaczenia();
            if (cache)
            {
                kluczWezlaCache = m_Cache.GetKey(procID, kontID);
                IList<PodlaczenieAnalizy> podlaczeniaAnalizCache = null;
                podlaczeniaAnalizCache = m_Cache.GetPodlaczeniaAnalizStartowych(kluczWezlaCache);

                if (podlaczeniaAnalizCache != null)
                {
                    cacheGot = true;
                    foreach (PodlaczenieAnalizy podlaczenieAnalizy in podlaczeniaAnalizCache)
                    {
                        result.PodlaczeniaAnaliz.Add(podlaczenieAnalizy);
                    }
                }
            }

            if (! cacheGot)
            {
                using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand sqlCommand = sqlConnection.CreateCommand();
                    if (panelAnaliz && ulubione)
                        sqlCommand.CommandText =
                        OptimaContext.Instance.Data.Query.Select(
                                "AnP_ProcID, AnP_KontID, AnP_Standardowa, AnP_NadAnlID, AnP_AnlID, AnP_Warunek = IsNull(AnP_Warunek, ''), Anl_Warunek = IsNull(Anl_Warunek, ''), Anl_WarunekAuto = IsNull(Anl_WarunekAuto, ''), AnP_Lp, AnP_Domyslna, AnP_Edycja = IsNull(AnP_Edycja, ''), AnU_ID = IsNull(AnU_ID, 0)")
                            .From("CDN.AnlPodlaczenia LEFT OUTER JOIN CDN.Analizy ON Anl_Standardowa = AnP_Standardowa AND Anl_ID = AnP_AnlID JOIN CDN.AnlUlubione ON AnU_Standardowa = AnP_Standardowa AND AnU_AnlID = AnP_AnlID AND AnU_OpeID = " + OptimaContext.Instance.LoginData.OperatorId.ToString())
                            .Where($"AnP_ProcID = {(int) procID} AND AnP_KontID = {kontID}")
                            .OrderBy("AnP_Standardowa, AnP_Lp").ToString();
                    else
                        sqlCommand.CommandText =
                        OptimaContext.Instance.Data.Query.Select(
                                "AnP_ProcID, AnP_KontID, AnP_Standardowa, AnP_NadAnlID, AnP_AnlID, AnP_Warunek = IsNull(AnP_Warunek, ''), Anl_Warunek = IsNull(Anl_Warunek, ''), Anl_WarunekAuto = IsNull(Anl_WarunekAuto, ''), AnP_Lp, AnP_Domyslna, AnP_Edycja = IsNull(AnP_Edycja, '')")
                            .From("CDN.AnlPodlaczenia LEFT OUTER JOIN CDN.Analizy ON Anl_Standardowa = AnP_Standardowa AND Anl_ID = AnP_AnlID")
                            .Where($"AnP_ProcID = {(int) procID} AND AnP_KontID = {kontID}")
                            .OrderBy("AnP_Standardowa, AnP_Lp").ToString();
                    IDataReader sqlReader = sqlCommand.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        bool standardowa = Convert.ToBoolean(sqlReader["AnP_Standardowa"]);
                        int analizaId = Convert.ToInt32(sqlReader["AnP_AnlID"]);
                        Analiza analiza = new Analiza(standardowa, analizaId, this);
                        // we moeten doc wlasciwosci tej analizy w czasie definicji analiza.Nazwa, .Typ,
                        analiza.LadujDaneStartowe();

                        analiza.WarunekPodstawowy = (string)sqlReader["Anl_Warunek"];
                        analiza.WarunekAuto = (string)sqlReader["Anl_WarunekAuto"];

                        // Every link built here carries the requested procedure and context, with
                        // NadAnlID -1.
                        PodlaczenieAnalizy pa = new PodlaczenieAnalizy((int)procID, kontID, -1, analiza, this, true);
                        pa.Warunek = (string)sqlReader["AnP_Warunek"];

                        // Same skip rule as the procedure node: an unavailable analysis or, in
                        // favourites mode, a non-favourite one is left out. An exception from
                        // either check drops just that row.
                        try
                        {
                            if (!pa.Analiza.DostepnaDlaOperatora)
                                continue;
                            if (panelAnaliz && ulubione)
                            {
                                if (!pa.Analiza.UlubionaPrzezOperatora)
                                    continue;
                            }
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        pa.Domyslna = Convert.ToBoolean(sqlReader["AnP_Domyslna"]);
                        pa.Lp = Convert.ToInt32(sqlReader["AnP_Lp"]);
                        pa.Edycja = (string)sqlReader["AnP_Edycja"];
                        if (panelAnaliz && ulubione)
                            pa.UlubienieID = Convert.ToInt32(sqlReader["AnU_ID"]);
                        result.PodlaczeniaAnaliz.Add(pa);
                    }
                    sqlConnection.Close();
                }
                if (cache)
                {
                    m_Cache.Add(kluczWezlaCache, result.PodlaczeniaAnaliz);
                }
            }

            return result;
        }

        /// <summary>
        /// Warms the cache for one (procID, kontID) point with a single database round trip. It
        /// returns at once if that point is already cached. Otherwise it also loads the
        /// procedure-level (procID, 0) and global (0, 0) lists when they are absent, so later
        /// cached calls for any of the three keys hit. Name, type, conditions, edit lock and
        /// blocked operators are filled from the same row instead of a query per analysis.
        /// </summary>
        [Localizable(false)]
        public void CacheLadujWezel(ProcedureId procID, int kontID)
        {
            var kluczWezlaCache = m_Cache.GetKey(procID, kontID);

            IList<PodlaczenieAnalizy> podlaczeniaAnaliz;
            // A successful TryGetValue means the context node is already cached, even if its list
            // is empty, and nothing more is done.
            if (m_Cache.TryGetValue(kluczWezlaCache, out podlaczeniaAnaliz))
                return;    // nic nie robie bo jest w cache

            podlaczeniaAnaliz = new List<PodlaczenieAnalizy>();

            var kluczWezlaProcCache = m_Cache.GetKey(procID, 0);
            IList<PodlaczenieAnalizy> analizyStartoweProc;
            // Procedure-level and global lists that are not cached start empty here. They are
            // filled from the same query below and stored at the end.
            bool analizyStartoweProcZnalezione = m_Cache.TryGetValue(kluczWezlaProcCache, out analizyStartoweProc);
            if (! analizyStartoweProcZnalezione)
                analizyStartoweProc = new List<PodlaczenieAnalizy>();   // zostanie wypelnione ponizej

            var kluczWezlaGlobalCache = m_Cache.GetKey(0, 0);
            IList<PodlaczenieAnalizy> analizyStartoweGlobal;
            bool analizyStartoweGlobalZnalezione = m_Cache.TryGetValue(kluczWezlaGlobalCache, out analizyStartoweGlobal);
            if (! analizyStartoweGlobalZnalezione)
                analizyStartoweGlobal = new List<PodlaczenieAnalizy>();   // zostanie wypelnione ponizej

            // Shared column list and FROM clause for every branch of the UNION.
            // Anl_ZablokowaniOperatorzy comes from cdn.fn_Anl_ZablokowaniOperatorzy as one string,
            // which is split on commas below. Each branch filters AnP_NadAnlID = -1, so only links
            // attached directly to a program point are read.
            string selectHelper = "AnP_Standardowa, AnP_AnlID, AnP_Lp, AnP_Warunek, AnP_Edycja, Anl_Typ, Anl_Nazwa, Anl_Warunek, Anl_WarunekAuto, Anl_Edycja, Anl_ZablokowaniOperatorzy = cdn.fn_Anl_ZablokowaniOperatorzy(Anl_Standardowa, Anl_ID) FROM cdn.AnlPodlaczenia LEFT OUTER JOIN cdn.Analizy ON Anl_Standardowa = AnP_Standardowa AND Anl_ID = AnP_AnlID ";

            // Each level is fetched as two branches, non-standard (Std = 0) and standard (Std =
            // 1). The level's ProcID and KontID are repeated as literal columns so every row
            // states which list it belongs to. For procID 12 and kontID 3, these first two
            // branches select rows at (12, 3).
            var selectSql = "SELECT ProcID = " + ((int)procID).ToString() + ",  KontID = " + kontID.ToString() + ", " + "Std = 0, " + selectHelper + " WHERE AnP_ProcID = " + ((int)procID).ToString() + " AND AnP_KontID = " + kontID.ToString() + " AND " +
                        " AnP_NadAnlID = -1 AND AnP_Standardowa = 0";
            selectSql += " UNION ALL " + " SELECT ProcID = " + ((int)procID).ToString() + ",  KontID = " + kontID.ToString() + ", " + "Std = 1, " + selectHelper + " WHERE AnP_ProcID = " + ((int)procID).ToString() + " AND AnP_KontID = " + kontID.ToString() + " AND " +
                            " AnP_NadAnlID = -1 AND AnP_Standardowa = 1";
            // Branches for (procID, 0) and (0, 0) are appended only when those lists were not
            // found in the cache. For example, with (12, 0) cached and (0, 0) absent, the query
            // has four branches: two for (12, 3) and two for (0, 0).
            if (! analizyStartoweProcZnalezione)
            {
                selectSql += " UNION ALL " + " SELECT ProcID = " + ((int)procID).ToString() + ",  KontID = " + 0 + ", " + "Std = 0, " + selectHelper + " WHERE AnP_ProcID = " + ((int)procID).ToString() + " AND AnP_KontID = " + 0 + " AND " +
                                " AnP_NadAnlID = -1 AND AnP_Standardowa = 0";
                selectSql += " UNION ALL " + " SELECT ProcID = " + ((int)procID).ToString() + ",  KontID = " + 0 + ", " + "Std = 1, " + selectHelper + " WHERE AnP_ProcID = " + ((int)procID).ToString() + " AND AnP_KontID = " + 0 + " AND " +
                                " AnP_NadAnlID = -1 AND AnP_Standardowa = 1";
            }
            if (! analizyStartoweGlobalZnalezione)
            {
                selectSql += " UNION ALL " + " SELECT ProcID = " + 0 + ",  KontID = " + 0 + ", " + "Std = 0, " + selectHelper + " WHERE AnP_ProcID = " + 0 + " AND AnP_KontID = " + 0 + " AND " +
                                " AnP_NadAnlID = -1 AND AnP_Standardowa = 0";
                selectSql += " UNION ALL " + " SELECT ProcID = " + 0 + ",  KontID = " + 0 + ", " + "Std = 1, " + selectHelper + " WHERE AnP_ProcID = " + 0 + " AND AnP_KontID = " + 0 + " AND " +
                                " AnP_NadAnlID = -1 AND AnP_Standardowa = 1";
            }

            // ProcID DESC and KontID DESC put context rows first, then procedure-level rows, then
            // global rows. Within a level, Std puts non-standard rows before standard ones and
            // AnP_Lp orders the rest, so each list is built in display order.
            selectSql += " ORDER BY ProcID DESC, KontID DESC, Std, AnP_Lp";
            // The whole result is loaded into a DataTable, so no reader is open while the loop
            // below builds objects.
            DataTable dt = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(selectSql, true);

            int dtCount = dt.Rows.Count;
            for (int i = 0; i < dtCount; ++i)
            {
                var dtRow = dt.Rows[i];
                int dtProcID = dr2int(dtRow, "ProcID");
                int dtKontID = dr2int(dtRow, "KontID");
                bool std = dr2bool(dtRow, "Std");
                int anlID = dr2int(dtRow, "AnP_AnlID");
                Analiza analiza = new Analiza(std, anlID, this);
                // The blocked-operator string is a comma list of operator IDs, and empty fragments
                // are skipped. For "5,9," Split gives "5", "9" and "", so two bans are added, for
                // operators 5 and 9. A NULL column becomes "" through dr2str and adds no bans. A
                // non-numeric fragment makes Convert.ToInt32 throw.
                string blokadyStr = dr2str(dtRow, "Anl_ZablokowaniOperatorzy");
                var blokady = blokadyStr.Split(',');
                analiza.ZablokowaniOperatorzy = new List<ZakazDoAnalizy>();
                foreach (var blokadap in blokady)
                {
                    if (blokadap.Length > 0)
                    {
                        ZakazDoAnalizy zakaz = new ZakazDoAnalizy(std, anlID, this);
                        zakaz.OpeID = Convert.ToInt32(blokadap);
                        analiza.ZablokowaniOperatorzy.Add(zakaz);
                    }
                }
                // The link uses the row's own ProcID and KontID, so rows from the procedure and
                // global branches get their own point. The last constructor argument is false
                // here, unlike in the loaders above.
                var pa = new PodlaczenieAnalizy(dtProcID, dtKontID, -1, analiza, this, false);

                // The block list is attached before this check runs. An unavailable analysis is
                // put into none of the three lists.
                if (!pa.Analiza.DostepnaDlaOperatora)
                {
                    continue;
                }

                pa.Warunek = dr2str(dtRow, "AnP_Warunek");
                pa.Lp = dr2int(dtRow, "AnP_Lp");
                pa.Edycja = dr2str(dtRow, "AnP_Edycja");

                // LadowanieDanych stays true while the row's values are copied in.
                // LadujDaneStartoweAnalizy and LadujDaneKompletneAnalizy return at once while the
                // flag is set, so any call to them during these assignments runs no query.
                analiza.LadowanieDanych = true;
                analiza.Typ = (TypAnalizy)dr2int(dtRow, "Anl_Typ");
                analiza.Nazwa = dr2str(dtRow, "Anl_Nazwa");
                analiza.WarunekPodstawowy = dr2str(dtRow, "Anl_Warunek");
                analiza.WarunekAuto = dr2str(dtRow, "Anl_WarunekAuto");
                analiza.Edycja = dr2str(dtRow, "Anl_Edycja");
                analiza.LadowanieDanych = false;

                // Rows are routed by the point they came from. A non-zero KontID goes to the
                // requested context list, (procID, 0) to the procedure list and (0, 0) to the
                // global list. The last two apply only while that list is being rebuilt, so rows
                // for a level already cached are ignored.
                if (dtKontID != 0)
                    podlaczeniaAnaliz.Add(pa);
                else if (dtProcID != 0 && dtKontID == 0 && !analizyStartoweProcZnalezione)
                    analizyStartoweProc.Add(pa);
                else if (dtProcID == 0 && dtKontID == 0 && !analizyStartoweGlobalZnalezione)
                    analizyStartoweGlobal.Add(pa);
            }

            // The lists are stored only after the loop, so an exception while building rows leaves
            // the cache unchanged. On success the requested key is stored even when its list is
            // empty, which makes the next call return early.
            m_Cache.Add(kluczWezlaCache, podlaczeniaAnaliz);
            if (! analizyStartoweProcZnalezione)
                m_Cache.Add(kluczWezlaProcCache, analizyStartoweProc);
            if (! analizyStartoweGlobalZnalezione)
                m_Cache.Add(kluczWezlaGlobalCache, analizyStartoweGlobal);
        }

        /// <summary>
        /// NULL or DBNull gives string.Empty; any other value goes through Convert.ToString.
        /// </summary>
        private string dr2str(DataRow dr, string field)
        {
            if (!Common.Helpers.CommonExtensions.IsNullOrDBNull(dr[field]))
                return Convert.ToString(dr[field]);
            else
                return string.Empty;
        }
        /// <summary>
        /// NULL or DBNull gives 0, so a missing AnP_Lp or Anl_Typ reads as 0.
        /// </summary>
        private int dr2int(DataRow dr, string field)
        {
            if (! Common.Helpers.CommonExtensions.IsNullOrDBNull(dr[field]))
                return Convert.ToInt32(dr[field]);
            else
                return 0;
        }
        /// <summary>
        /// NULL or DBNull gives false; any other value goes through Convert.ToBoolean.
        /// </summary>
        private bool dr2bool(DataRow dr, string field)
        {
            if (! Common.Helpers.CommonExtensions.IsNullOrDBNull(dr[field]))
                return Convert.ToBoolean(dr[field]);
            else
                return false;
        }
        /// <summary>
        /// NULL or DBNull gives DateTime.MinValue; any other value goes through Convert.ToDateTime.
        /// </summary>
        private DateTime dr2datetime(DataRow dr, string field)
        {
            if (! Common.Helpers.CommonExtensions.IsNullOrDBNull(dr[field]))
                return Convert.ToDateTime(dr[field]);
            else
                return DateTime.MinValue;
        }

        /// <summary>
        /// Fills only Nazwa and Typ. It returns at once while analiza.LadowanieDanych is set, which
        /// stops a load from starting in the middle of another one. A cached copy found by
        /// LoadAnalizaStartowa is used when present. Otherwise one query by Standardowa and ID
        /// runs, and the analysis is then added to the cache even when no row matched and it kept
        /// its earlier values.
        /// </summary>
        public void LadujDaneStartoweAnalizy(Analiza analiza)
        {
            if (analiza.LadowanieDanych)
                return;

            Analiza analizaCache = m_Cache.LoadAnalizaStartowa(analiza);
            if (analizaCache != null)
            {
                // Both flags are set for the copy and cleared afterwards, so the two loaders
                // return at once for either object in the meantime.
                analiza.LadowanieDanych = true;
                analizaCache.LadowanieDanych = true;
                analiza.Nazwa = analizaCache.Nazwa;
                analiza.Typ = analizaCache.Typ;
                analizaCache.LadowanieDanych = false;
                analiza.LadowanieDanych = false;
                return;
            }

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                // Standardowa is written as 1 or 0 by bool2string. The flag and the ID together
                // identify one analysis row, as in every Anl_ query in this class.
                sqlCommand.CommandText =
                    OptimaContext.Instance.Data.Query.Select("Anl_Nazwa, Anl_Typ")
                        .From("CDN.Analizy")
                        .Where($"Anl_Standardowa = {bool2string(analiza.Standardowa)} AND Anl_ID = {analiza.ID}").ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    analiza.LadowanieDanych = true;
                    analiza.Nazwa = (string) sqlReader["Anl_Nazwa"];
                    analiza.Typ = (TypAnalizy) Convert.ToInt32(sqlReader["Anl_Typ"]);
                    analiza.LadowanieDanych = false;
                }
            }
            m_Cache.AddAnalizaStartowa(analiza);
        }

        /// <summary>
        /// Always reads the full row from CDN.Analizy, even on a cache hit; the cache lookup only
        /// decides whether the analysis is added afterwards. Several columns are read without
        /// IsNull: Anl_Zapytanie, the two type columns, and the creator and modifier codes,
        /// surnames and timestamps. A NULL in any of them makes the cast or Convert throw.
        /// </summary>
        public void LadujDaneKompletneAnalizy(Analiza analiza)
        {
            if (analiza.LadowanieDanych)
                return;

            Analiza analizaCache = m_Cache.LoadAnalizaStartowa(analiza);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    OptimaContext.Instance.Data.Query.Select(
                            "Anl_Nazwa, Anl_Typ, Anl_Zapytanie, Anl_Warunek = IsNull(Anl_Warunek, ''), Anl_WarunekAuto = IsNull(Anl_WarunekAuto, ''), Anl_TimeOut = IsNull(Anl_TimeOut, 0), Anl_TypObslugiZaznaczen, Anl_TypPrezentacji, Anl_DefinicjaPrezentacji=IsNull(Anl_DefinicjaPrezentacji, ''), Anl_DefinicjaPrezentacjiWizard=IsNull(Anl_DefinicjaPrezentacjiWizard, ''), Anl_Layout = IsNull(Anl_Layout, ''), Anl_Opis = IsNull(Anl_Opis, ''), Anl_Wersja = IsNull(Anl_Wersja, ''), Anl_Autor = IsNull(Anl_Autor, ''), Anl_Haslo = IsNull(Anl_Haslo, ''), Anl_Haslo_Chk = IsNull(Anl_Haslo_Chk, ''), Anl_Edycja = IsNull(Anl_Edycja, ''), Anl_OpeZalId = IsNull(Anl_OpeZalId, 0), Anl_OpeZalKod, Anl_OpeZalNazwisko, Anl_TS_Zal, Anl_OpeModId = IsNull(Anl_OpeModId, 0), Anl_OpeModKod, Anl_OpeModNazwisko, Anl_TS_Mod")
                        .From("CDN.Analizy")
                        .Where($"Anl_Standardowa = {bool2string(analiza.Standardowa)} AND Anl_ID = {analiza.ID}").ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    analiza.LadowanieDanych = true;
                    analiza.Nazwa = (string) sqlReader["Anl_Nazwa"];
                    analiza.Typ = (TypAnalizy) Convert.ToInt32(sqlReader["Anl_Typ"]);
                    // Zapytanie and DefinicjaPrezentacji start equal to the values just read. The
                    // ...Org properties keep the values as loaded from the database.
                    analiza.ZapytanieOrg = (string) sqlReader["Anl_Zapytanie"];
                    analiza.Zapytanie = analiza.ZapytanieOrg;
                    analiza.WarunekPodstawowy = (string) sqlReader["Anl_Warunek"];
                    analiza.WarunekAuto = (string) sqlReader["Anl_WarunekAuto"];
                    analiza.TimeOut = Convert.ToInt32(sqlReader["Anl_TimeOut"]);
                    analiza.TypObslugiZaznaczen = (TypObslugiZaznaczenAnaliz) Convert.ToInt32(sqlReader["Anl_TypObslugiZaznaczen"]);
                    analiza.TypPrezentacji = (TypPrezentacjiAnalizy) Convert.ToInt32(sqlReader["Anl_TypPrezentacji"]);
                    analiza.DefinicjaPrezentacjiOrg = (string) sqlReader["Anl_DefinicjaPrezentacji"];
                    analiza.DefinicjaPrezentacji = analiza.DefinicjaPrezentacjiOrg;
                    analiza.DefinicjaPrezentacjiWizard = (string) sqlReader["Anl_DefinicjaPrezentacjiWizard"];
                    analiza.Layout = (string) sqlReader["Anl_Layout"];
                    analiza.Opis = (string) sqlReader["Anl_Opis"];
                    analiza.Wersja = (string) sqlReader["Anl_Wersja"];
                    analiza.Autor = (string) sqlReader["Anl_Autor"];
                    analiza.Haslo = (string) sqlReader["Anl_Haslo"];
                    analiza.Haslo_Chk = (string) sqlReader["Anl_Haslo_Chk"];
                    analiza.Edycja = (string) sqlReader["Anl_Edycja"];
                    analiza.OpeZalID = Convert.ToInt32(sqlReader["Anl_OpeZalID"]);
                    analiza.OpeZalKod = (string) sqlReader["Anl_OpeZalKod"];
                    analiza.OpeZalNazwisko = (string) sqlReader["Anl_OpeZalNazwisko"];
                    analiza.TS_Zal = Convert.ToDateTime(sqlReader["Anl_TS_Zal"]);
                    analiza.OpeModID = Convert.ToInt32(sqlReader["Anl_OpeModID"]);
                    analiza.OpeModKod = (string) sqlReader["Anl_OpeModKod"];
                    analiza.OpeModNazwisko = (string) sqlReader["Anl_OpeModNazwisko"];
                    analiza.TS_Mod = Convert.ToDateTime(sqlReader["Anl_TS_Mod"]);

                    // Blocked operators are loaded while LadowanieDanych is still true, as part of
                    // this same load. The argument false is passed as it stands.
                    analiza.WczytajZablokowanychOperatorow(false);

                    analiza.LadowanieDanych = false;
                }
            }
            if (analizaCache == null)
                m_Cache.AddAnalizaStartowa(analiza);
        }

        /// <summary>
        /// Returns one ZakazDoAnalizy per CDN.AnlZakazy row of this analysis. Each is built with
        /// the analysis's Standardowa and its own AnZ_AnZID, then given its OpeID and a link back
        /// to analiza. No rows give an empty list, never null.
        /// </summary>
        public IList<ZakazDoAnalizy> LadujZablokowanychOperatorow(Analiza analiza)
        {
            IList<ZakazDoAnalizy> result = new List<ZakazDoAnalizy>();

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = OptimaContext.Instance.Data.Query.Select("AnZ_AnZID, AnZ_OpeID")
                    .From("CDN.AnlZakazy").Where($"AnZ_Standardowa = {bool2string(analiza.Standardowa)} AND AnZ_AnlID = {analiza.ID}").ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    var zakaz = new ZakazDoAnalizy(analiza.Standardowa, Convert.ToInt32(sqlReader["AnZ_AnZID"]), this);
                    zakaz.Analiza = analiza;
                    zakaz.OpeID = Convert.ToInt32(sqlReader["AnZ_OpeID"]);
                    result.Add(zakaz);
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the analyses attached under analiza, where AnP_NadAnlID equals its ID. Only links
        /// with the same Standardowa flag as the parent are matched. Links whose analysis is
        /// unavailable to the operator are left out. Edycja is not read, and the cache is not used.
        /// </summary>
        public IList<PodlaczenieAnalizy> LadujPodAnalizy(Analiza analiza)
        {
            IList<PodlaczenieAnalizy> result = new List<PodlaczenieAnalizy>();

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    OptimaContext.Instance.Data.Query.Select(
                            "AnP_AnlID, AnP_Standardowa, AnP_Warunek = IsNull(AnP_Warunek, ''), Anl_Warunek = IsNull(Anl_Warunek, ''), Anl_WarunekAuto = IsNull(Anl_WarunekAuto, ''), AnP_Domyslna, AnP_Lp")
                        .From("CDN.AnlPodlaczenia LEFT OUTER JOIN CDN.Analizy ON Anl_Standardowa = AnP_Standardowa AND Anl_ID = AnP_AnlID")
                        .Where($"AnP_Standardowa = {bool2string(analiza.Standardowa)} AND AnP_NadAnlID = {analiza.ID}")
                        .OrderBy("AnP_Standardowa, AnP_Lp").ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    // The child takes its Standardowa from the link row; the filter above makes it
                    // equal to the parent's flag.
                    Analiza analizaNowa = new Analiza(Convert.ToBoolean(sqlReader["AnP_Standardowa"]),
                        Convert.ToInt32(sqlReader["AnP_AnlID"]), this);
                    // we moeten doc wlasciwosci tej analizy w czasie definicji analiza.Nazwa, .Typ,
                    analizaNowa.LadujDaneStartowe();

                    analizaNowa.WarunekPodstawowy = (string) sqlReader["Anl_Warunek"];
                    analizaNowa.WarunekAuto = (string) sqlReader["Anl_WarunekAuto"];

                    // ProcID and KontID -1 with NadAnlID set to the parent's ID match the values
                    // Analiza_Podlacz writes for a parent attachment.
                    PodlaczenieAnalizy pa = new PodlaczenieAnalizy(-1, -1, analiza.ID, analizaNowa, this, true);
                    pa.Warunek = (string) sqlReader["AnP_Warunek"];

                    if (pa.Analiza.DostepnaDlaOperatora)
                    {
                        pa.Domyslna = Convert.ToBoolean(sqlReader["AnP_Domyslna"]);
                        pa.Lp = Convert.ToInt32(sqlReader["AnP_Lp"]);

                        result.Add(pa);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Refreshes Warunek, Lp, Domyslna and Edycja of one link. With cache true and an entry
        /// reported by CzyIstniejePodlaczenieAnalizyStartowej, the values come from the cached link
        /// and no query runs; Domyslna is not copied on that path. If the cached link then cannot
        /// be loaded, the object stays as it was. Otherwise the row is matched on the full key.
        /// </summary>
        public void LadujDanePodlaczeniaAnalizy(PodlaczenieAnalizy pa, bool cache)
        {
            if (cache)
            {
                if (m_Cache.CzyIstniejePodlaczenieAnalizyStartowej(pa) != null)
                {
                    PodlaczenieAnalizy paCache = m_Cache.LoadPodlaczenieAnalizyStartowej(pa);
                    if (paCache != null)
                    {
                        pa.Warunek = paCache.Warunek;
                        pa.Edycja = paCache.Edycja;
                        pa.Lp = paCache.Lp;
                    }
                    return;
                }
            }

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                // Full-key match: Standardowa, ProcID, KontID and NadAnlID taken from the link,
                // plus the analysis ID.
                sqlCommand.CommandText =
                    OptimaContext.Instance.Data.Query.Select(
                            "AnP_Warunek = IsNull(AnP_Warunek, ''), AnP_Lp, AnP_Domyslna, AnP_Edycja = IsNull(AnP_Edycja, '')")
                        .From("CDN.AnlPodlaczenia")
                        .Where($"AnP_Standardowa = {bool2string(pa.Standardowa)} AND AnP_ProcID = {pa.ProcID } AND AnP_KontID = {pa.KontID} AND AnP_NadAnlID = {pa.NadAnlID} AND AnP_AnlID = {pa.Analiza.ID}")
                        .OrderBy("AnP_Lp").ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                // If several rows match, the values of the one read last, which has the highest
                // Lp, remain. No matching row leaves the link unchanged.
                while (sqlReader.Read())
                {
                    pa.Warunek = (string) sqlReader["AnP_Warunek"];
                    pa.Domyslna = Convert.ToBoolean(sqlReader["AnP_Domyslna"]);
                    pa.Lp = Convert.ToInt32(sqlReader["AnP_Lp"]);
                    pa.Edycja = (string) sqlReader["AnP_Edycja"];
                }
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Writes the analysis's current selections to cdn.WkrZaznaczenia2 under its ZazGUID, one
        /// row per item in enumeration order. It uses one transaction on a CreateCompanyConnection
        /// connection, so either every row is written or none is. An empty Zaznaczenia commits a
        /// transaction with no rows.
        /// </summary>
        public void WypelnijTabeleZaznaczen(Analiza analiza)
        {
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateCompanyConnection())
            {
                IDbTransaction sqlTransaction = sqlConnection.BeginTransaction();
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;

                try
                {
                    int rekordLp = 0;
                    foreach (object zaznaczenie in analiza.Zaznaczenia)
                    {
                        // RekordLp starts at 1 for the first item and grows by one per item.
                        rekordLp++;
                        int gidTyp = 0;
                        int gidNumer = 0;
                        int atrId = 0;
                        // There are three item shapes. TypAndIdAndAtrID fills type, number and
                        // AtrId and is tested before TypAndId. TypAndId leaves AtrId 0. Anything
                        // else must convert to int and becomes the number, with type 0. For a
                        // boxed 42 as the third item, the row holds RekordLp 3, GIDTyp 0 and
                        // GIDNumer 42.
                        if (zaznaczenie is TypAndIdAndAtrID)
                        {
                            gidTyp = ((TypAndIdAndAtrID) zaznaczenie).Typ;
                            gidNumer = ((TypAndIdAndAtrID) zaznaczenie).Id;
                            atrId = ((TypAndIdAndAtrID) zaznaczenie).AtrId;
                        }
                        else if (zaznaczenie is TypAndId)
                        {
                            gidTyp = ((TypAndId) zaznaczenie).Typ;
                            gidNumer = ((TypAndId) zaznaczenie).Id;
                        }
                        else
                        {
                            gidNumer = Convert.ToInt32(zaznaczenie);
                        }
                        // AtrId is stored in WkZ2_GIDFirma and WkZ2_GIDLp is always 0. All rows
                        // share the quoted ZazGUID literal and are told apart by RekordLp.
                        sqlCommand.CommandText =
                            $"INSERT INTO cdn.WkrZaznaczenia2 (WkZ2_GUID, WkZ2_RekordLp, WkZ2_GIDTyp, WkZ2_GIDFirma, WkZ2_GIDNumer, WkZ2_GIDLp) VALUES({analiza.ZazGUID.ToSql()}, {rekordLp}, {gidTyp}, {atrId}, {gidNumer}, 0)";
                        sqlCommand.ExecuteScalar();
                    }

                    sqlTransaction.Commit();
                }
                catch (Exception)
                {
                    // Rolls back, then rethrows the original exception. The inner catch receives
                    // that rethrow, or a failure of Rollback itself, closes the connection and
                    // lets the exception propagate. The other transactional writers below use the
                    // same pattern.
                    try
                    {
                        sqlTransaction.Rollback();
                        throw;
                    }
                    catch (Exception)
                    {                        
                        sqlConnection.Close();
                        throw;
                    }
                }

                sqlConnection.Close();
            }
        }

        public void WyczyscTabeleZaznaczen(Analiza analiza)
        {
            // Hands the GUID to AddGUIDToDeleteFromWkZ2OnDispose and returns. No SQL runs here, so
            // the rows written by WypelnijTabeleZaznaczen remain in the table after this call.
            OptimaContext.Instance.AddGUIDToDeleteFromWkZ2OnDispose(analiza.ZazGUID);
        }

        public void ZapiszAnalize(Analiza analiza)
        {
            // ID 0 marks an unsaved analysis, which is inserted with no attachment (all three
            // point values -1). Any other ID is updated in place through Analiza_Zmien, which also
            // handles the edit lock.
            if (analiza.ID == 0)
                Analiza_Dodaj(analiza, -1, -1, -1);
            else
                Analiza_Zmien(analiza, false);
        }

        public void ZapiszLayoutAnalizy(Analiza analiza)
        {
            Analiza_Zmien(analiza, true);
        }

        public void ZapiszIPodlaczAnalize(Analiza analiza, int procID, int kontID)
        {
            // The insert and the attachment happen in one transaction inside Analiza_Dodaj. A
            // procID of -1 skips the attachment. A procID other than -1 requires a kontID other
            // than -1, or the attach check throws and the insert is rolled back.
            Analiza_Dodaj(analiza, procID, kontID, -1);
        }

        public void ZapiszIPodlaczAnalize(Analiza analiza, int nadAnlID)
        {
            // Parent variant: ProcID and KontID are passed as -1, so only the parent link is
            // written.
            Analiza_Dodaj(analiza, -1, -1, nadAnlID);
        }

        public PodlaczenieAnalizy PodlaczAnalize(Analiza analiza, int procID, int kontID)
        {
            // Writes the link in a transaction of its own. The returned object is built new for
            // the same point; its Lp, condition and default flag are not read back from the
            // inserted row.
            Analiza_Podlacz(analiza, procID, kontID, -1, null);
            return new PodlaczenieAnalizy(procID, kontID, -1, analiza, this, true);
        }

        public PodlaczenieAnalizy PodlaczAnalize(Analiza analiza, int nadAnlID)
        {
            Analiza_Podlacz(analiza, -1, -1, nadAnlID, null);
            return new PodlaczenieAnalizy(-1, -1, nadAnlID, analiza, this, true);
        }

        public void OdlaczAnalize(Analiza analiza, int procID, int kontID)
        {
            // Removes every row of this analysis at that procedure and context in a single
            // statement, with no transaction of its own.
            Analiza_Odlacz(analiza, procID, kontID, -1, null);
        }

        public void OdlaczAnalize(Analiza analiza, int nadAnlID)
        {
            Analiza_Odlacz(analiza, -1, -1, nadAnlID, null);
        }

        public PodlaczenieAnalizy PrzelaczAnalize(PodlaczenieAnalizy podlaczenieAnalizy, int procID, int kontID, int nadAnlID)
        {
            return Analiza_Przelacz(podlaczenieAnalizy, procID, kontID, nadAnlID);
        }

        public void PodniesAnalize(PodlaczenieAnalizy podlaczenieAnalizy)
        {
            // Direction 1 swaps the link with its previous Lp; ObnizAnalize passes -1 for the next
            // one. The bool result of Analiza_PodniesObniz is dropped, so a link already at the
            // edge changes nothing and raises nothing.
            Analiza_PodniesObniz(podlaczenieAnalizy, 1);
        }

        public void ObnizAnalize(PodlaczenieAnalizy podlaczenieAnalizy)
        {
            Analiza_PodniesObniz(podlaczenieAnalizy, -1);
        }

        public void UsunAnalize(Analiza analiza)
        {
            Analiza_Usun(analiza);
        }

        public void UstawWarunekPodlaczeniaAnalizy(PodlaczenieAnalizy pa, string warunek)
        {
            PodlaczenieAnalizy_UstawWarunek(pa, warunek);
        }

        public void UstawDomyslnoscPodlaczeniaAnalizy(PodlaczenieAnalizy pa, bool domyslna)
        {
            PodlaczenieAnalizy_UstawDomyslnosc(pa, domyslna);
        }

        /// <summary>
        /// Finds the default analysis for a program point, falling back from the context to the
        /// procedure level and then to the global level. The outputs start as (true, 0), which the
        /// caller receives when nothing is found or the found analysis is unavailable. A cached
        /// entry with an ID other than -1 is returned directly. After a database lookup the result,
        /// found or not, is cached under (procID, kontID).
        /// </summary>
        [Localizable(false)]
        public void PobierzIDDomyslnejAnalizy(ProcedureId procID, int kontID, out bool domyslnaStandardowa,
            out int domyslnaID)
        {
            domyslnaStandardowa = true;
            domyslnaID = 0;

            IdentDomyslnejAnalizy domyslnaAnliza = m_Cache.GetDomyslna(procID, kontID);

            // An ID of -1 from GetDomyslna marks a miss. A cached ID of 0 is a hit meaning "no
            // default", so it is returned without a query.
            if (domyslnaAnliza.ID != -1)
            {
                domyslnaStandardowa = domyslnaAnliza.standard;
                domyslnaID = domyslnaAnliza.ID;
                return;
            }

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                // There are six conditions, tried in this order by the IF EXISTS chain: context
                // non-standard, context standard, procedure level (KontID 0) non-standard,
                // procedure level standard, global (0, 0) non-standard, global standard. Only the
                // first level and flag that has a default row is selected.
                const string initialSearchCondition = "AnP_Domyslna = 1 AND AnP_ProcID = ";
                string procIDCondition = initialSearchCondition + ((int) procID).ToString();
                string kontIDCondition = procIDCondition + " AND AnP_KontID = " + kontID.ToString();
                string conditionPocAndKont = kontIDCondition + " AND AnP_Standardowa = 0";
                string conditionPockNoStd = kontIDCondition + " AND AnP_Standardowa = 1";

                string procIDCond = initialSearchCondition + ((int) procID).ToString();
                string kntIDCond = procIDCond + " AND AnP_KontID = 0";
                string conditionPocNoKnt0 = kntIDCond + " AND AnP_Standardowa = 0";
                string conditionPocNoKnt1 = kntIDCond + " AND AnP_Standardowa = 1";

                string procIDCondit = initialSearchCondition + 0;
                string knt0IDCond = procIDCondit + " AND AnP_KontID = 0";
                string conditionKnt0Std0 = knt0IDCond + " AND AnP_Standardowa = 0";
                string conditionKnt0Std1 = knt0IDCond + " AND AnP_Standardowa = 1";

                // For procID 12 and kontID 3 with a standard default only at (12, 0), the first
                // three EXISTS tests fail and the fourth branch returns that row.
                sqlCommand.CommandText =
                    $"IF EXISTS (SELECT * FROM cdn.AnlPodlaczenia WHERE {conditionPocAndKont}) " +
                    $" SELECT AnP_Standardowa, AnP_AnlID FROM cdn.AnlPodlaczenia WHERE {conditionPocAndKont} " +
                    "ELSE " +
                    $" IF EXISTS (SELECT * FROM cdn.AnlPodlaczenia WHERE {conditionPockNoStd}) " +
                    $" SELECT AnP_Standardowa, AnP_AnlID FROM cdn.AnlPodlaczenia WHERE {conditionPockNoStd} " +
                    "ELSE " +
                    $" IF EXISTS (SELECT * FROM cdn.AnlPodlaczenia WHERE {conditionPocNoKnt0}) " +
                    $" SELECT AnP_Standardowa, AnP_AnlID FROM cdn.AnlPodlaczenia WHERE {conditionPocNoKnt0} " +
                    "ELSE " +
                    $" IF EXISTS (SELECT * FROM cdn.AnlPodlaczenia WHERE {conditionPocNoKnt1}) " +
                    $" SELECT AnP_Standardowa, AnP_AnlID FROM cdn.AnlPodlaczenia WHERE {conditionPocNoKnt1} " +
                    "ELSE " +
                    $" IF EXISTS (SELECT * FROM cdn.AnlPodlaczenia WHERE {conditionKnt0Std0}) " +
                    $" SELECT AnP_Standardowa, AnP_AnlID FROM cdn.AnlPodlaczenia WHERE {conditionKnt0Std0} " +
                    "ELSE " +
                    $" IF EXISTS (SELECT * FROM cdn.AnlPodlaczenia WHERE {conditionKnt0Std1}) " +
                    $" SELECT AnP_Standardowa, AnP_AnlID FROM cdn.AnlPodlaczenia WHERE {conditionKnt0Std1}";
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                // This flag stays true only when the chain returned no row; it is cleared as soon
                // as any row is read.
                bool cache = true;
                while (sqlReader.Read())
                {
                    cache = false;

                    bool standardowa = Convert.ToBoolean(sqlReader["AnP_Standardowa"]);
                    int analizaId = Convert.ToInt32(sqlReader["AnP_AnlID"]);
                    // Only the first row counts. Analysis ID 0, or an analysis unavailable to the
                    // operator, leaves the outputs at (true, 0) instead of trying the next level.
                    if ((analizaId != 0) && ((new Analiza(standardowa, analizaId, this)).DostepnaDlaOperatora))
                    {
                        domyslnaStandardowa = standardowa;
                        domyslnaID = analizaId;
                    }
                    break;
                }
                sqlConnection.Close();
                // When nothing was found for a real context (procID not 0, kontID above 0), the
                // chain has found no default at any of the three levels. Entries with ID 0 are
                // therefore cached for the context, its procedure level and the global level, so
                // later lookups at those points skip the query.
                if (cache && (procID != 0) && (kontID > 0))
                {
                    var index = new IdentDomyslnejAnalizy();
                    index.standard = domyslnaStandardowa;
                    index.ID = 0;
                    m_Cache.AddDomyslna(procID, kontID, index);

                    index = new IdentDomyslnejAnalizy();
                    index.standard = domyslnaStandardowa;
                    index.ID = 0;
                    m_Cache.AddDomyslna(procID, 0, index);

                    index = new IdentDomyslnejAnalizy();
                    index.standard = domyslnaStandardowa;
                    index.ID = 0;
                    m_Cache.AddDomyslna(0, 0, index);
                }
            }
            // Caches the final result for the requested point, including (true, 0) when nothing
            // usable was found.
            domyslnaAnliza = new IdentDomyslnejAnalizy();
            domyslnaAnliza.standard = domyslnaStandardowa;
            domyslnaAnliza.ID = domyslnaID;
            m_Cache.AddDomyslna(procID, kontID, domyslnaAnliza);
        }

        public void LadujDaneStartoweWstawkiAnalizy(WstawkaAnalizy wstawka)
        {
            // Looks up an insert by ID when ID is positive, otherwise by exact name quoted with
            // ToSql. A found row sets both ID and Nazwa, so a lookup by name also gives the object
            // its ID. No match leaves the object unchanged. AnW_ID is unboxed directly to int.
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    "SELECT AnW_ID, AnW_Nazwa FROM CDN.AnlWstawki WHERE AnW_Standardowa = " +
                    bool2string(wstawka.Standardowa);
                if (wstawka.ID > 0)
                    sqlCommand.CommandText += " AND AnW_ID = " + wstawka.ID.ToString();
                else
                    sqlCommand.CommandText += " AND AnW_Nazwa = " + wstawka.Nazwa.ToSql();

                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    wstawka.LadowanieDanych = true;
                    wstawka.ID = (int) sqlReader["AnW_ID"];
                    wstawka.Nazwa = (string) sqlReader["AnW_Nazwa"];
                    wstawka.LadowanieDanych = false;
                }
            }
        }

        public void LadujDaneKompletneWstawkiAnalizy(WstawkaAnalizy wstawka)
        {
            // Same lookup rule as the start loader, but it fills every column. The creator and
            // modifier code, surname and timestamp columns are not wrapped in IsNull, so a NULL
            // there makes the cast or Convert throw.
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    "SELECT AnW_ID, AnW_Nazwa = IsNull(AnW_Nazwa, ''), AnW_Tekst = IsNull(AnW_Tekst, ''), AnW_Wersja = IsNull(AnW_Wersja, ''), AnW_Autor = IsNull(AnW_Autor, ''), AnW_Haslo = IsNull(AnW_Haslo, ''), AnW_Haslo_Chk = IsNull(AnW_Haslo_Chk, ''), AnW_Edycja = IsNull(AnW_Edycja, ''), AnW_OpeZalId = IsNull(AnW_OpeZalId, 0), AnW_OpeZalKod, AnW_OpeZalNazwisko, AnW_TS_Zal, AnW_OpeModId = IsNull(AnW_OpeModId, 0), AnW_OpeModKod, AnW_OpeModNazwisko, AnW_TS_Mod FROM CDN.AnlWstawki WHERE AnW_Standardowa = " +
                    bool2string(wstawka.Standardowa);
                if (wstawka.ID > 0)
                    sqlCommand.CommandText += " AND AnW_ID = " + wstawka.ID.ToString();
                else
                    sqlCommand.CommandText += " AND AnW_Nazwa = " + wstawka.Nazwa.ToSql();

                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    wstawka.LadowanieDanych = true;
                    wstawka.ID = (int) sqlReader["AnW_ID"];
                    wstawka.Nazwa = (string) sqlReader["AnW_Nazwa"];
                    wstawka.Tekst = (string) sqlReader["AnW_Tekst"];
                    wstawka.Wersja = (string) sqlReader["AnW_Wersja"];
                    wstawka.Autor = (string) sqlReader["AnW_Autor"];
                    wstawka.Haslo = (string) sqlReader["AnW_Haslo"];
                    wstawka.Haslo_Chk = (string) sqlReader["AnW_Haslo_Chk"];
                    wstawka.Edycja = (string) sqlReader["AnW_Edycja"];
                    wstawka.OpeZalID = Convert.ToInt32(sqlReader["AnW_OpeZalID"]);
                    wstawka.OpeZalKod = (string) sqlReader["AnW_OpeZalKod"];
                    wstawka.OpeZalNazwisko = (string) sqlReader["AnW_OpeZalNazwisko"];
                    wstawka.TS_Zal = Convert.ToDateTime(sqlReader["AnW_TS_Zal"]);
                    wstawka.OpeModID = Convert.ToInt32(sqlReader["AnW_OpeModID"]);
                    wstawka.OpeModKod = (string) sqlReader["AnW_OpeModKod"];
                    wstawka.OpeModNazwisko = (string) sqlReader["AnW_OpeModNazwisko"];
                    wstawka.TS_Mod = Convert.ToDateTime(sqlReader["AnW_TS_Mod"]);
                    wstawka.LadowanieDanych = false;
                }
            }
        }

        public void ZapiszWstawkeAnalizy(WstawkaAnalizy wstawka)
        {
            // ID 0 means a new insert, which gets its ID from the stored procedure's output in
            // Wstawka_Dodaj; any other ID is changed under the edit lock.
            if (wstawka.ID == 0)
                Wstawka_Dodaj(wstawka);
            else
                Wstawka_Zmien(wstawka);
        }

        public void UsunWstawkeAnalizy(WstawkaAnalizy wstawka)
        {
            // Unsaved inserts are rejected before anything else. Wstawka_Usun then runs its own
            // check, which adds the supervisor rule for standard inserts.
            if (wstawka.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_usuwac_niezapisanych_wstawek_tekstowych_analiz);

            Wstawka_Usun(wstawka);
        }

        public void LadujDaneUlubieniaAnalizy(UlubienieAnalizy ulubienie)
        {
            // Loads the operator and analysis of a favourite matched by ID and Standardowa. The
            // analysis is built with the favourite's own Standardowa flag and its start data is
            // loaded. No match leaves the object as it was.
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    OptimaContext.Instance.Data.Query.Select(
                            "AnU_OpeID, AnU_AnlID").From("CDN.AnlUlubione")
                        .Where($"AnU_Standardowa = {bool2string(ulubienie.Standardowa)} AND AnU_ID = {ulubienie.ID}").ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    ulubienie.OpeID = (int) sqlReader["AnU_OpeID"];
                    int analizaId = (int)sqlReader["AnU_AnlID"];
                    ulubienie.Analiza = new Analiza(ulubienie.Standardowa, analizaId, this);
                    ulubienie.Analiza.LadujDaneStartowe();
                }
            }
        }

        public void ZapiszUlubienieAnalizy(UlubienieAnalizy ulubienie)
        {
            // ID 0 inserts after a duplicate check; any other ID rewrites the existing row.
            if (ulubienie.ID == 0)
                Ulubienie_Dodaj(ulubienie);
            else
                Ulubienie_Zmien(ulubienie);
        }

        public void UsunUlubienieAnalizy(UlubienieAnalizy ulubienie)
        {
            if (ulubienie.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_usuwac_niezapisanych_ulubien_analiz);

            Ulubienie_Usun(ulubienie);
        }

        public void LadujDaneZakazuDoAnalizy(ZakazDoAnalizy zakaz)
        {
            // The ban row is matched on AnZ_AnZID alone. The analysis is built with the ban's own
            // Standardowa flag, not with one read from the row.
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    OptimaContext.Instance.Data.Query.Select(
                            "AnZ_OpeID, AnZ_AnlID").From("CDN.AnlZakazy")
                        .Where($"AnZ_AnZID = {zakaz.ID}").ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    zakaz.OpeID = (int) sqlReader["AnZ_OpeID"];
                    int analizaId = (int)sqlReader["AnZ_AnlID"];
                    zakaz.Analiza = new Analiza(zakaz.Standardowa, analizaId, this);
                    zakaz.Analiza.LadujDaneStartowe();
                }
            }
        }

        public void ZapiszZakazDoAnalizy(ZakazDoAnalizy zakaz)
        {
            // ID 0 inserts and reads the new ID back; any other ID rewrites the row matched by
            // AnZ_AnZID.
            if (zakaz.ID == 0)
                Zakaz_Dodaj(zakaz);
            else
                Zakaz_Zmien(zakaz);
        }

        public void UsunZakazDoAnalizy(ZakazDoAnalizy zakaz)
        {
            if (zakaz.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_usuwac_niezapisanych_zakazow_do_analiz);

            Zakaz_Usun(zakaz);
        }

        public string LadujKodOperatoraZakazuDoAnalizy(ZakazDoAnalizy zakaz)
        {
            // Returns the code of the first matching operator, or string.Empty when OpeID matches
            // none.
            string result = string.Empty;
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                     OptimaContext.Instance.Data.Query.Select("Ope_Kod")
                         .From("CDN.Operatorzy").Where($"Ope_OpeID = {zakaz.OpeID}").ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    result = Convert.ToString(sqlReader["Ope_Kod"]);
                    break;
                }                
            }

            return result;
        }

        public int LadujIDOperatoraZakazuDoAnalizy(ZakazDoAnalizy zakaz)
        {
            // Reverse lookup by operator code, quoted with ToSql. It returns 0 when no operator
            // has that code.
            int result = 0;

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                     OptimaContext.Instance.Data.Query.Select("Ope_OpeID")
                         .From("CDN.Operatorzy").Where("Ope_Kod = " + zakaz.OpeKod.ToSql()).ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    result = Convert.ToInt32(sqlReader["Ope_OpeID"]);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Searches analysis names for a substring among links attached directly to a program point
        /// (AnP_NadAnlID = -1). There is one hit per link, so an analysis attached at two points
        /// appears twice. The inner JOIN drops links with no analysis row. Results are ordered by
        /// procedure, then context, then standard before non-standard, then Lp.
        /// </summary>
        public List<ZnalezionaAnaliza> SzukajTekstu(string szukanyTekst)
        {
            List<ZnalezionaAnaliza> result = new List<ZnalezionaAnaliza>();

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    OptimaContext.Instance.Data.Query.Select(
                        "AnP_ProcID, AnP_KontID, AnP_Lp, AnP_Standardowa = IsNull(AnP_Standardowa, 0), Anl_ID = IsNull(Anl_ID, 0), Anl_Nazwa = IsNull(Anl_Nazwa, '')"
                        )
                        .From(
                            "CDN.AnlPodlaczenia JOIN CDN.Analizy ON Anl_Standardowa = AnP_Standardowa AND Anl_ID = AnP_AnlID "
                            )
                        .Where("AnP_NadAnlID = -1 AND  Anl_Nazwa LIKE '%' + @szukanyTekst + '%'")
                        .OrderBy("AnP_ProcID, AnP_KontID, AnP_Standardowa DESC, AnP_Lp").ToString();

                // The text is passed as a parameter and wrapped in % on the server. A null text
                // becomes an empty string, which gives the pattern '%%' and matches every name.
                IDbDataParameter parSzukanyTekst = sqlCommand.CreateParameter();
                parSzukanyTekst.ParameterName = "@szukanyTekst";
                parSzukanyTekst.Value = szukanyTekst ?? string.Empty;
                sqlCommand.Parameters.Add(parSzukanyTekst);

                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    int procID = Convert.ToInt32(sqlReader["AnP_ProcID"]);
                    int kontID = Convert.ToInt32(sqlReader["AnP_KontID"]);
                    int anpLp = Convert.ToInt32(sqlReader["AnP_Lp"]);
                    bool standardowa = Convert.ToBoolean(sqlReader["AnP_Standardowa"]);
                    int analizaId = Convert.ToInt32(sqlReader["Anl_ID"]);
                    string analizaNazwa = Convert.ToString(sqlReader["Anl_Nazwa"]);
                    ZnalezionaAnaliza znalezionaAnaliza = new ZnalezionaAnaliza(procID, kontID, anpLp, standardowa, analizaId, analizaNazwa);
                    result.Add(znalezionaAnaliza);
                }
                sqlConnection.Close();
            }

            return result;
        }

        /// <summary>
        /// Runs RestoreStdAnalyses on the object from OptimaAccess.ConfigDatabase. The delegate
        /// given to Advise attaches the object from StartProgressEvents to the worker, runs the
        /// restore, and detaches it in finally even when the restore throws. OpenProgress is called
        /// only after the delegate has been registered.
        /// </summary>
        public void OdtwarzajStandardoweAnalizy()
        {
            var worker = (CDNBase.IConfiguration)OptimaContext.Instance.OptimaAccess.ConfigDatabase;

            Optima.Common.Logic.Log.IProgressEvents p = OptimaContext.Instance.LogManager.StartProgressEvents();
            p.Advise(delegate
            {
                worker.AdviseProgress(p);

                try
                {
                    worker.RestoreStdAnalyses();
                }
                finally
                {
                    worker.UnAdviseProgress();
                }
            });
            OptimaContext.Instance.LogManager.OpenProgress(p);
        }

        public void SprawdzMozliwoscDodaniaAnalizy(Analiza analiza)
        {
            // Adding requires an unsaved analysis (ID 0). A standard analysis also needs
            // supervisor mode as it was captured at construction.
            if (analiza.ID != 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_analiz);

            if (analiza.Standardowa && (! m_SupervisorMode))
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_dodawac_analiz_standardowych);
        }

        public void SprawdzMozliwoscZmianyAnalizy(Analiza analiza)
        {
            // Changing only requires a saved analysis. Standard analyses are not restricted here,
            // but [CDN].[Analiza_Zmien] receives the supervisor flag.
            if (analiza.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_analiz);
        }

        public void SprawdzMozliwoscUsunieciaAnalizy(Analiza analiza)
        {
            if (analiza.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_analiz);

            if (analiza.Standardowa && (! m_SupervisorMode))
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_usuwac_analiz_standardowych);
        }

        public void SprawdzMozliwoscPodlaczeniaAnalizy(Analiza analiza, int procID, int kontID, int nadAnlID)
        {
            // Attaching requires a saved analysis, because the link row stores its ID.
            if (analiza.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_podlaczac_niezapisanych_analiz);

            // Point rules: procID and kontID are either both -1 or both set, and a full program
            // point cannot be combined with a parent. For example, (12, 3, -1) and (-1, -1, 40)
            // pass, (12, -1, -1) and (12, 3, 40) throw ArgumentException, and (-1, -1, -1) also
            // passes. Standard analyses also need supervisor mode.
            if (((procID == -1) && (kontID != -1)) || ((procID != -1) && (kontID == -1)))
                throw new ArgumentException(Properties.Analizy_Resources.RepozytoriumAnaliz_Niepoprawne_parametry_podlaczenia_analizy_niezgodność_ProcID_i_KontID);

            if ((procID != -1) && (kontID != -1) && (nadAnlID != -1))
                throw new ArgumentException(Properties.Analizy_Resources.RepozytoriumAnaliz_Niepoprawne_parametry_podlaczenia_analizy_proba_rownoczesnego_podlaczenia_do_punktu_w_programie_i_do_nad_analizy);

            if (analiza.Standardowa && (! m_SupervisorMode))
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_podlaczac_analiz_standardowych);
        }

        public void SprawdzMozliwoscOdlaczeniaAnalizy(Analiza analiza, int procID, int kontID, int nadAnlID)
        {
            // Same rules as attaching, with messages for detaching. Analiza_Przelacz also runs
            // this check against the link's original point.
            if (analiza.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_odlaczac_niezapisanych_analiz);

            if (((procID == -1) && (kontID != -1)) || ((procID != -1) && (kontID == -1)))
                throw new ArgumentException(Properties.Analizy_Resources.RepozytoriumAnaliz_Niepoprawne_parametry_odlaczenia_analizy_niezgodnosc_ProcID_i_KontID);

            if ((procID != -1) && (kontID != -1) && (nadAnlID != -1))
                throw new ArgumentException(Properties.Analizy_Resources.RepozytoriumAnaliz_Niepoprawne_parametry_odlaczenia_analizy_proba_rownoczesnego_odłączenia_od_punktu_w_programie_i_od_nad_analizy);

            if (analiza.Standardowa && (! m_SupervisorMode))
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_odlaczac_analiz_standardowych);
        }

        public void SprawdzMozliwoscPrzelaczeniaAnalizy(PodlaczenieAnalizy podlaczenieAnalizy, int procID, int kontID, int nadAnlID)
        {
            // The saved and supervisor rules apply to the analysis inside the link. The point
            // rules apply to the target point, not to the point the link is leaving.
            if (podlaczenieAnalizy.Analiza.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_przelaczac_niezapisanych_analiz);

            if (((procID == -1) && (kontID != -1)) || ((procID != -1) && (kontID == -1)))
                throw new ArgumentException(Properties.Analizy_Resources.RepozytoriumAnaliz_Niepoprawne_parametry_punktu_docelowego_przelaczenia_analizy_niezgodność_ProcID_i_KontID);

            if ((procID != -1) && (kontID != -1) && (nadAnlID != -1))
                throw new ArgumentException(Properties.Analizy_Resources.RepozytoriumAnaliz_Niepoprawne_parametry_punktu_docelowego_przelaczenia_analizy_proba_rownoczesnego_podlaczenia_do_punktu_w_programie_i_do_nad_analizy);

            if (podlaczenieAnalizy.Analiza.Standardowa && (! m_SupervisorMode))
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_można_przelaczac_analiz_standardowych);
        }

        public void SprawdzMozliwoscPodniesieniaObnizeniaAnalizy(PodlaczenieAnalizy podlaczenieAnalizy)
        {
            // Reordering requires a saved analysis and, for a standard one, supervisor mode. The
            // position itself is not checked here; Analiza_PodniesObniz just finds no neighbour at
            // an edge.
            if (podlaczenieAnalizy.Analiza.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_podnosic_lub_obnizac_niezapisanych_analiz);

            if (podlaczenieAnalizy.Analiza.Standardowa && (! m_SupervisorMode))
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_podnosic_lub_obniżac_analiz_standardowych);
        }

        public void SprawdzMozliwoscDodaniaWstawki(WstawkaAnalizy wstawka)
        {
            // Same add rules as for analyses: the insert must be unsaved, and a standard insert
            // needs supervisor mode.
            if (wstawka.ID != 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_wstawek_analiz);

            if (wstawka.Standardowa && (! m_SupervisorMode))
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_dodawac_wstawek_standardowych_analiz);
        }

        public void SprawdzMozliwoscZmianyWstawki(WstawkaAnalizy wstawka)
        {
            if (wstawka.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_wstawek_analiz);
        }

        public void SprawdzMozliwoscUsunieciaWstawki(WstawkaAnalizy wstawka)
        {
            // Deleting requires a saved insert; a standard insert also needs supervisor mode.
            // Changing, checked above, needs only the saved state.
            if (wstawka.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_wstawek_analiz);

            if (wstawka.Standardowa && (! m_SupervisorMode))
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_usuwac_wstawek_standardowych_analiz);
        }

        public void SprawdzMozliwoscDodaniaUlubieniaAnalizy(UlubienieAnalizy ulubienie)
        {
            // Favourites and bans have no standard-mode rule. These checks test only whether the
            // object is saved (ID other than 0).
            if (ulubienie.ID != 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_ulubien_analiz);
        }

        public void SprawdzMozliwoscZmianyUlubieniaAnalizy(UlubienieAnalizy ulubienie)
        {
            if (ulubienie.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_ulubien_analiz);
        }

        public void SprawdzMozliwoscUsunieciaUlubieniaAnalizy(UlubienieAnalizy ulubienie)
        {
            if (ulubienie.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_ulubien_analiz);
        }

        public void SprawdzMozliwoscDodaniaZakazu(ZakazDoAnalizy zakaz)
        {
            if (zakaz.ID != 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_zakazow_do_analiz);
        }

        public void SprawdzMozliwoscZmianyZakazu(ZakazDoAnalizy zakaz)
        {
            if (zakaz.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_zakazow_do_analiz);
        }

        public void SprawdzMozliwoscUsunieciaZakazu(ZakazDoAnalizy zakaz)
        {
            if (zakaz.ID == 0)
                throw new ApplicationException(Properties.Analizy_Resources.RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_zakazow_do_analiz);
        }

        /// <summary>
        /// Inserts the analysis through [CDN].[Analiza_Dodaj]. In the same transaction it then
        /// writes the bans when there are any, and attaches the analysis when procID or nadAnlID is
        /// not -1. A failure anywhere rolls all of it back and sets analiza.ID back to 0, so the
        /// object still counts as unsaved.
        /// </summary>
        private void Analiza_Dodaj(Analiza analiza, int procID, int kontID, int nadAnlID)
        {
            SprawdzMozliwoscDodaniaAnalizy(analiza);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbTransaction sqlTransaction = sqlConnection.BeginTransaction();
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;

                try
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.CommandText = "[CDN].[Analiza_Dodaj]";

                    // A new analysis starts with an empty edit lock, and that value goes out as
                    // @analiza_Edycja.
                    analiza.Edycja = string.Empty;

                    // @analiza_ID is an output parameter; its value after execution becomes the
                    // new ID.
                    IDbDataParameter parAnlID = sqlCommand.CreateParameter();
                    parAnlID.ParameterName = "@analiza_ID";
                    parAnlID.Value = -1;
                    parAnlID.Direction = ParameterDirection.Output;
                    sqlCommand.Parameters.Add(parAnlID);

                    Analiza_ParametrySQL(analiza, sqlCommand, true);
                    sqlCommand.ExecuteScalar();

                    analiza.ID = Convert.ToInt32(parAnlID.Value);
                    // The same command is reused for plain SQL by Analiza_ZapiszZakazy and
                    // Analiza_Podlacz, so its type is set back to Text. Reusing it keeps those
                    // statements inside this transaction.
                    sqlCommand.CommandType = CommandType.Text;

                    if (analiza.ZablokowaniOperatorzy.Count > 0)
                        Analiza_ZapiszZakazy(analiza, sqlCommand);

                    // The attachment runs only after the ID is known, because the link row stores
                    // analiza.ID and the attach check rejects ID 0.
                    if ((procID != -1) || (nadAnlID != -1))
                        Analiza_Podlacz(analiza, procID, kontID, nadAnlID, sqlCommand);

                    sqlTransaction.Commit();
                }
                catch (Exception)
                {
                    analiza.ID = 0;
                    try
                    {
                        sqlTransaction.Rollback();
                        throw;
                    }
                    catch (Exception)
                    {

                        sqlConnection.Close();
                        throw;
                    }
                }

                sqlConnection.Close();
            }
        }

        private void Analiza_Zmien(Analiza analiza, bool tylkoLayout)
        {
            SprawdzMozliwoscZmianyAnalizy(analiza);
            if (tylkoLayout)
            {
                return;
            }
            bool wyjatek = false;
            bool zablokowano = false;
            string oper = "";
            if (! ZwolnijEdycjeAnalizy(analiza, out oper))
                zablokowano = true;
            if ((!zablokowano) || (OptimaContext.Instance.LoginData.IsAdmin))
            {
                using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbTransaction sqlTransaction = sqlConnection.BeginTransaction();
                    IDbCommand sqlCommand = sqlConnection.CreateCommand();
                    sqlCommand.Transaction = sqlTransaction;

                    try
                    {
                        sqlCommand.CommandType = CommandType.StoredProcedure;
                        sqlCommand.CommandText = "[CDN].[Analiza_Zmien]";

                        Analiza_ParametrySQL(analiza, sqlCommand, false);

                        // @res and @errorText are outputs of the stored procedure. @errorText has
                        // Size 20, so at most 20 characters come back.
                        IDbDataParameter parRes = sqlCommand.CreateParameter();
                        parRes.ParameterName = "@res";
                        parRes.Value = -1;
                        parRes.Direction = ParameterDirection.Output;
                        sqlCommand.Parameters.Add(parRes);

                        IDbDataParameter parErr = sqlCommand.CreateParameter();
                        parErr.ParameterName = "@errorText";
                        parErr.Value = "";
                        parErr.DbType = DbType.String;
                        parErr.Size = 20;
                        parErr.Direction = ParameterDirection.Output;
                        sqlCommand.Parameters.Add(parErr);

                        sqlCommand.ExecuteScalar();

                        // When @res is not 1, the code rolls back and closes the connection
                        // without throwing here. wyjatek makes the method throw later, after the
                        // lock has been released.
                        if (Convert.ToInt32(parRes.Value) != 1)
                        {
                            wyjatek = true;
                            oper = parErr.Value.ToString();
                            sqlTransaction.Rollback();
                            sqlConnection.Close();
                        }
                        else
                        {
                            sqlCommand.CommandType = CommandType.Text;

                            // Bans are rewritten only when ZmienionoZakazy is set, in the same
                            // transaction as the row update.
                            if (analiza.ZmienionoZakazy)
                                Analiza_ZapiszZakazy(analiza, sqlCommand);

                            sqlTransaction.Commit();
                        }
                    }
                    catch (Exception)
                    {
                        try
                        {
                            sqlTransaction.Rollback();
                            throw;
                        }
                        catch (Exception)
                        {                            
                            sqlConnection.Close();
                            throw;
                        }
                    }
                }
            }
            // The lock is released whether or not the save ran, and before either exception is
            // thrown.
            ZwolnijEdycjeAnalizy(analiza, out oper);
            if (wyjatek)
            {
                throw new OptimaMessageException(OptimaMessageId._957,
                   new MessageParameter("Operator", oper));                                    
            }
            if(zablokowano)
            {
                throw new OptimaMessageException(OptimaMessageId._957,
                   new MessageParameter("Operator", oper));                                    
            }
        }

        /// <summary>
        /// Takes the edit lock by writing the current operator's code into Anl_Edycja only when it
        /// is NULL or empty, then reads the column back. It returns true only when the stored value
        /// equals that code, so a repeated call by the same operator also returns true. When
        /// another operator holds the lock, Oper gets their code and the method returns false. An
        /// administrator with zaakceptowane true overwrites the lock with their own code, but this
        /// call still returns false.
        /// </summary>
        public bool ZablokujDoEdycjiAnalizy(Analiza analiza, out string Oper, bool zaakceptowane)
        {
            Oper = string.Empty;
            string akronim = LadujKodOperatora(OptimaContext.Instance.LoginData.OperatorId);
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                // DublujApostrofy doubles apostrophes in the code so it fits the string literal.
                // The IS NULL OR '' condition makes this write change nothing when any code is
                // already stored.
                sqlCommand.CommandText = "UPDATE CDN.Analizy SET Anl_Edycja = '" + DublujApostrofy(akronim) + "' WHERE Anl_Standardowa = " + (analiza.Standardowa ? "1" : "0") + " AND Anl_ID = " + analiza.ID.ToString() + " AND (Anl_Edycja IS NULL OR Anl_Edycja = '')";
                sqlCommand.ExecuteNonQuery();
                sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    "SELECT Anl_Edycja FROM CDN.Analizy WHERE Anl_Standardowa = " +
                    (analiza.Standardowa ? "1" : "0") + " AND Anl_ID = " + analiza.ID.ToString();
                sqlCommand.ExecuteScalar();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                // No row, for example an unknown ID, leaves Oper empty. Empty differs from a
                // non-empty code, so the method returns false.
                if (sqlReader.Read())
                    Oper = (string) sqlReader["Anl_Edycja"];
                sqlReader.Close();

                if (Oper != akronim)
                {
                    // With bool operands, & gives the same result as && but always evaluates both
                    // sides.
                    if ((OptimaContext.Instance.LoginData.IsAdmin) & zaakceptowane)
                    {
                        sqlCommand = sqlConnection.CreateCommand();
                        sqlCommand.CommandText =
                            "UPDATE CDN.Analizy SET Anl_Edycja = " + akronim.ToSql() + " WHERE Anl_Standardowa = " +
                            (analiza.Standardowa ? "1" : "0") + " AND Anl_ID = " + analiza.ID.ToString();
                        sqlCommand.ExecuteNonQuery();
                    }
                    sqlConnection.Close();
                    return false;
                }
                sqlConnection.Close();
            }
            return true;
        }

        /// <summary>
        /// Clears the edit lock when it holds the current operator's code, or unconditionally for
        /// an administrator, then reads the column back. It returns true when the column is now
        /// NULL or empty, including when no row matches. Otherwise it returns false with the
        /// holder's code in Oper. For example, OPER1 without admin rights releasing a lock held by
        /// OPER2 changes nothing and returns false with Oper = OPER2.
        /// </summary>
        public bool ZwolnijEdycjeAnalizy(Analiza analiza, out string Oper)
        {
            Oper = string.Empty;
            string akronim = LadujKodOperatora(OptimaContext.Instance.LoginData.OperatorId);
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = "UPDATE CDN.Analizy SET Anl_Edycja = Null WHERE Anl_Standardowa = " + (analiza.Standardowa ? "1" : "0") + " AND Anl_ID = " + analiza.ID.ToString() + " AND Anl_Edycja = " + akronim.ToSql();
                if (OptimaContext.Instance.LoginData.IsAdmin)
                {
                    sqlCommand.CommandText = "UPDATE CDN.Analizy SET Anl_Edycja = Null WHERE Anl_Standardowa = " + (analiza.Standardowa ? "1" : "0") + " AND Anl_ID = " + analiza.ID.ToString();
                }
                sqlCommand.ExecuteNonQuery();
                sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = "SELECT Anl_Edycja FROM CDN.Analizy WHERE Anl_Standardowa = " + (analiza.Standardowa ? "1" : "0") + " AND Anl_ID = " + analiza.ID.ToString();
				sqlCommand.ExecuteScalar();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.Read())
                {
                    if (System.DBNull.Value.Equals(sqlReader["Anl_Edycja"]))
                        Oper = null;
                    else
                        Oper = sqlReader["Anl_Edycja"].ToString();
                }
                sqlConnection.Close();
            }
            if (string.IsNullOrEmpty(Oper))
                return true;
            return false;
        }

        public string LadujKodOperatora(int id)
        {
            // Returns the Ope_Kod of the operator with this ID, or string.Empty when none matches.
            // The lock methods compare Anl_Edycja and AnW_Edycja with this value.
            string result = string.Empty;
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                     OptimaContext.Instance.Data.Query.Select("Ope_Kod")
                         .From("CDN.Operatorzy").Where($"Ope_OpeID = {id}").ToString();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                while (sqlReader.Read())
                {
                    result = Convert.ToString(sqlReader["Ope_Kod"]);
                    break;
                }
            }

            return result;
        }

        private void Analiza_ParametrySQL(Analiza analiza, IDbCommand command, bool dodanoAnalize)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Standardowa";
            parameter.Value = bool2string(analiza.Standardowa);
            command.Parameters.Add(parameter);
            if (! dodanoAnalize)
            {
                parameter = command.CreateParameter();
                parameter.ParameterName = "@analiza_ID";
                parameter.Value = analiza.ID;
                command.Parameters.Add(parameter);
                parameter = command.CreateParameter();
                parameter.ParameterName = "@analiza_TS_Mod";
                parameter.Value = analiza.TS_Mod;
                command.Parameters.Add(parameter);
                parameter = command.CreateParameter();
                parameter.ParameterName = "@SupervisorMode";
                parameter.Value = bool2string(m_SupervisorMode);
                command.Parameters.Add(parameter);
            }
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Typ";
            parameter.Value = analiza.Typ;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Nazwa";
            parameter.Value = analiza.Nazwa;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Zapytanie";
            parameter.Value = analiza.Zapytanie;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Warunek";
            parameter.Value = analiza.WarunekPodstawowy;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_WarunekAuto";
            parameter.Value = analiza.WarunekAuto;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_TimeOut";
            parameter.Value = analiza.TimeOut;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_TypObslugiZaznaczen";
            parameter.Value = (int)analiza.TypObslugiZaznaczen;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_TypPrezentacji";
            parameter.Value = analiza.TypPrezentacji;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_DefinicjaPrezentacji";
            parameter.Value = analiza.DefinicjaPrezentacji;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_DefinicjaPrezentacjiWizard";
            parameter.Value = analiza.DefinicjaPrezentacjiWizard;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Opis";
            parameter.Value = analiza.Opis;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Wersja";
            parameter.Value = analiza.Wersja;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Autor";
            parameter.Value = analiza.Autor;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Haslo";
            parameter.Value = analiza.Haslo;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Haslo_Chk";
            parameter.Value = analiza.Haslo_Chk;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Layout";
            parameter.Value = analiza.Layout;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_Edycja";
            parameter.Value = analiza.Edycja;
            command.Parameters.Add(parameter);

            if (dodanoAnalize)
            {
                // The creator ID is taken from the analysis object, while the creator code and
                // surname are taken from the logged-in operator.
                parameter = command.CreateParameter();
                parameter.ParameterName = "@analiza_OpeZalID";
                parameter.Value = analiza.OpeZalID;
                command.Parameters.Add(parameter);
                parameter = command.CreateParameter();
                parameter.ParameterName = "@analiza_OpeZalKod";
                parameter.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Akronim;
                command.Parameters.Add(parameter);
                parameter = command.CreateParameter();
                parameter.ParameterName = "@analiza_OpeZalNazwisko";
                parameter.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Nazwisko;
                command.Parameters.Add(parameter);
            }

            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_OpeModID";
            parameter.Value = OptimaContext.Instance.LoginData.OperatorId;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_OpeModKod";
            parameter.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Akronim;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@analiza_OpeModNazwisko";
            parameter.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Nazwisko;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// Replaces the whole ban list of the analysis: it deletes every CDN.AnlZakazy row for its
        /// Standardowa and ID, then inserts one row per ZablokowaniOperatorzy entry, so an empty
        /// list removes all bans. With cmd given, it runs on that command's connection and
        /// transaction and neither commits nor closes. With cmd null, it opens a connection and
        /// transaction of its own.
        /// </summary>
        private void Analiza_ZapiszZakazy(Analiza analiza, IDbCommand cmd)
        {
            IDbConnection sqlConnection = null;
            IDbCommand sqlCommand = null;

            if (cmd == null)
                sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection();
            else
                sqlConnection = cmd.Connection;

            IDbTransaction sqlTransaction = null;

            if (cmd == null)
            {
                sqlTransaction = sqlConnection.BeginTransaction();
                sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;
            }
            else
                sqlCommand = cmd;

            try
            {
                // Delete-then-insert replaces the set as a whole. Inside a transaction, a failed
                // insert rolls back the delete as well.
                sqlCommand.CommandText = "DELETE FROM cdn.AnlZakazy WHERE AnZ_Standardowa = " + bool2string(analiza.Standardowa) + " AND AnZ_AnlID = " + analiza.ID.ToString();
                sqlCommand.ExecuteScalar();

                foreach (ZakazDoAnalizy zakaz in analiza.ZablokowaniOperatorzy)
                {
                    sqlCommand.CommandText = "INSERT INTO cdn.AnlZakazy (AnZ_Standardowa, AnZ_AnlID, AnZ_OpeID) VALUES (" + bool2string(analiza.Standardowa) + ", " + analiza.ID.ToString() + ", " + zakaz.OpeID.ToString() + ")";
                    sqlCommand.ExecuteScalar();
                }

                if (cmd == null)
                    sqlTransaction.Commit();
            }
            catch (Exception)
            {
                try
                {
                    if (cmd == null)
                        sqlTransaction.Rollback();
                    throw;
                }
                catch (Exception)
                {

                    if (cmd == null) sqlConnection.Close();
                    throw;
                }
            }

            if (cmd == null)
                sqlConnection.Close();
        }

        /// <summary>
        /// Appends a link at the end of its point: Lp is the highest existing Lp for the same
        /// Standardowa, procedure, context and parent, plus one. With Lp 1, 2 and 4 present the new
        /// link gets 5; with none, IsNull gives 0 and the link gets 1. The row starts with an empty
        /// condition and edit lock and is not the default. The cmd rule is the same as in
        /// Analiza_ZapiszZakazy.
        /// </summary>
        private void Analiza_Podlacz(Analiza analiza, int procID, int kontID, int nadAnlID, IDbCommand cmd)
        {
            SprawdzMozliwoscPodlaczeniaAnalizy(analiza, procID, kontID, nadAnlID);
            
            IDbConnection sqlConnection = null;
            IDbCommand sqlCommand = null;

            if (cmd == null)
                sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection();
            else
                sqlConnection = cmd.Connection;

            IDbTransaction sqlTransaction = null;

            if (cmd == null)
            {
                sqlTransaction = sqlConnection.BeginTransaction();
                sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;
            }
            else
                sqlCommand = cmd;

            try
            {
                var lp = 0;
                sqlCommand.CommandText =
                    "SELECT IsNull(MAX(AnP_Lp), 0) FROM cdn.AnlPodlaczenia WHERE " +
                    "AnP_Standardowa = " + bool2string(analiza.Standardowa) +
                    " AND AnP_ProcID = " + procID.ToString() +
                    " AND AnP_KontID = " + kontID.ToString() +
                    " AND AnP_NadAnlID = " + nadAnlID.ToString();
                lp = (int) sqlCommand.ExecuteScalar();
                lp++;

                sqlCommand.CommandText =
                    "INSERT INTO cdn.AnlPodlaczenia (" +
                        "AnP_Standardowa, AnP_ProcID, AnP_KontID, AnP_NadAnlID, AnP_AnlID, " +
                        "AnP_Warunek, AnP_Lp, AnP_Domyslna, AnP_Edycja" +
                    ") VALUES (" +
                        bool2string(analiza.Standardowa) + ", " +
                        procID.ToString() + ", " +
                        kontID.ToString() + ", " +
                        nadAnlID.ToString() + ", " +
                        analiza.ID.ToString() + ", " +
                        "'', " +
                        lp.ToString() + ", " +
                        "0, " +
                        "''" +
                    ")";
                sqlCommand.ExecuteScalar();

                if (cmd == null)
                    sqlTransaction.Commit();
            }
            catch (Exception)
            {
                try
                {
                    if (cmd == null)
                        sqlTransaction.Rollback();
                    throw;
                }
                catch (Exception)
                {

                    if (cmd == null) sqlConnection.Close();
                    throw;
                }
            }

            if (cmd == null)
                sqlConnection.Close();
        }

        /// <summary>
        /// Metoda odłączająca analizę od wybranego punktu podłączenia.
        /// </summary>
        /// <param name="analiza">Analiza do odłaczenia.</param>
        /// <param name="procID">Procedura w programie z którym jest podłączona.</param>
        /// <param name="kontID">Kontekst w którym obecna jest procedura.</param>
        private void Analiza_Odlacz(Analiza analiza, int procID, int kontID, int nadAnlID, IDbCommand cmd)
        {
            // Without a parent (nadAnlID -1) the row is matched by procedure and context;
            // otherwise it is matched by the parent alone. Either way, every matching row of this
            // analysis with the same Standardowa flag is removed. No transaction is begun here, so
            // with cmd null the delete stands on its own.
            SprawdzMozliwoscOdlaczeniaAnalizy(analiza, procID, kontID, nadAnlID);

            IDbConnection sqlConnection = null;
            IDbCommand sqlCommand = null;

            if (cmd == null)
                sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection();
            else
                sqlConnection = cmd.Connection;

            if (cmd == null)
                sqlCommand = sqlConnection.CreateCommand();
            else
                sqlCommand = cmd;

            if (nadAnlID == -1)
            {
                sqlCommand.CommandText =
                    "DELETE FROM cdn.AnlPodlaczenia WHERE " +
                    "AnP_Standardowa = " + bool2string(analiza.Standardowa) +
                    " AND AnP_ProcID = " + procID.ToString() +
                    " AND AnP_KontID = " + kontID.ToString() +
                    " AND AnP_AnlID = " + analiza.ID.ToString();
            }
            else
            {
                sqlCommand.CommandText =
                    "DELETE FROM cdn.AnlPodlaczenia WHERE " +
                    "AnP_Standardowa = " + bool2string(analiza.Standardowa) +
                    " AND AnP_NadAnlID = " + nadAnlID.ToString() +
                    " AND AnP_AnlID = " + analiza.ID.ToString();
            }

            sqlCommand.ExecuteScalar();
            if (cmd == null)
                sqlConnection.Close();
        }

        /// <summary>
        /// Moves a link by detaching it from the point stored in podlaczenieAnalizy and attaching
        /// it at the target. Both steps use the same command inside one transaction, so a failed
        /// attach also restores the detached row. The object's ProcID, KontID and NadAnlID are set
        /// to the target, and the same object is returned.
        /// </summary>
        private PodlaczenieAnalizy Analiza_Przelacz(PodlaczenieAnalizy podlaczenieAnalizy, int procID, int kontID, int nadAnlID)
        {
            SprawdzMozliwoscPrzelaczeniaAnalizy(podlaczenieAnalizy, procID, kontID, nadAnlID);

            Analiza analiza = podlaczenieAnalizy.Analiza;
            // The original point is copied before the object is changed, because Analiza_Odlacz
            // needs it.
            int procID_org = podlaczenieAnalizy.ProcID;
            int kontID_org = podlaczenieAnalizy.KontID;
            int nadAnlID_org = podlaczenieAnalizy.NadAnlID;

            IDbConnection sqlConnection = null;
            IDbCommand sqlCommand = null;

            sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection();
            IDbTransaction sqlTransaction = null;
            sqlTransaction = sqlConnection.BeginTransaction();
            sqlCommand = sqlConnection.CreateCommand();
            sqlCommand.Transaction = sqlTransaction;

            try
            {
                // Both helpers run their own checks, so an invalid target, or a standard analysis
                // outside supervisor mode, throws before Commit and rolls the detach back.
                Analiza_Odlacz(analiza, procID_org, kontID_org, nadAnlID_org, sqlCommand);
                Analiza_Podlacz(analiza, procID, kontID, nadAnlID, sqlCommand);

                podlaczenieAnalizy.ProcID = procID;
                podlaczenieAnalizy.KontID = kontID;
                podlaczenieAnalizy.NadAnlID = nadAnlID;

                sqlTransaction.Commit();
            }
            catch (Exception)
            {
                try
                {
                    sqlTransaction.Rollback();
                    throw;
                }
                catch (Exception)
                {

                    sqlConnection.Close();
                    throw;
                }
            }
            sqlConnection.Close();
            return podlaczenieAnalizy;
        }

        /// <summary>
        /// Swaps the link's Lp with its nearest neighbour that has the same point and Standardowa
        /// flag. Upward (kierunek &gt; 0) this is the highest Lp below its own; downward it is the
        /// lowest Lp above it. It returns false when there is no neighbour. It relies on
        /// podlaczenieAnalizy.Lp being current and does not change that field.
        /// </summary>
        private bool Analiza_PodniesObniz(PodlaczenieAnalizy podlaczenieAnalizy, int kierunek)
        {
            SprawdzMozliwoscPodniesieniaObnizeniaAnalizy(podlaczenieAnalizy);

            bool result = false;

            int analizaID = podlaczenieAnalizy.Analiza.ID;
            int analizaLp = podlaczenieAnalizy.Lp;
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbTransaction sqlTransaction = sqlConnection.BeginTransaction();
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;

                try
                {
                    string addCondition;
                    // A program link is identified by procedure and context, a sub-analysis link
                    // by its parent.
                    if (podlaczenieAnalizy.NadAnlID == -1)
                        addCondition = " AND AnP_ProcID = " + podlaczenieAnalizy.ProcID.ToString() + " AND AnP_KontID = " + podlaczenieAnalizy.KontID.ToString();
                    else
                        addCondition = " AND AnP_NadAnlID = " + podlaczenieAnalizy.NadAnlID.ToString();

                    string lpFilter;
                    string ordering;
                    if (kierunek > 0)
                    {
                        lpFilter = "<";
                        ordering = " DESC";
                    }
                    else
                    {
                        lpFilter = ">";
                        ordering = "";
                    }

                    // Example: own Lp 3 moving up, with siblings at 1 and 2, gives Lp < 3 ORDER BY
                    // Lp DESC, so TOP 1 is the sibling at 2. Moving down with siblings at 5 and 7
                    // picks 5.
                    sqlCommand.CommandText =
                       "SELECT TOP 1 ID = IsNull(AnP_AnlID, 0), Lp = IsNull(AnP_Lp, 0) FROM cdn.AnlPodlaczenia WHERE " +
                       "AnP_Standardowa = " + bool2string(podlaczenieAnalizy.Standardowa) +
                       addCondition +
                       " AND" +
                       " AnP_Lp " + lpFilter + " " + podlaczenieAnalizy.Lp.ToString() +
                       " ORDER BY Lp" + ordering;

                    IDataReader sqlReader = sqlCommand.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        int podlaczenieID = Convert.ToInt32(sqlReader["ID"]);
                        int podlaczenieLp = Convert.ToInt32(sqlReader["Lp"]);
                        // The reader is closed before the command is reused, because an open data
                        // reader keeps its connection busy.
                        sqlReader.Close();

                        // The swap takes three steps through -1: the neighbour is parked at -1,
                        // this link takes the neighbour's Lp, then the neighbour takes this link's
                        // old Lp. The two rows therefore never hold the same Lp at once. With Lp 3
                        // and 2: the neighbour goes from 2 to -1, own from 3 to 2, the neighbour
                        // from -1 to 3.
                        sqlCommand.CommandText =
                            "UPDATE cdn.AnlPodlaczenia SET AnP_Lp = -1 WHERE " +
                            "AnP_Standardowa = " + bool2string(podlaczenieAnalizy.Standardowa) +
                            " AND AnP_AnlID = " + podlaczenieID.ToString() + addCondition;
                        sqlCommand.ExecuteScalar();

                        sqlCommand.CommandText =
                            "UPDATE cdn.AnlPodlaczenia SET AnP_Lp = " + podlaczenieLp.ToString() + " WHERE " +
                            "AnP_Standardowa = " + bool2string(podlaczenieAnalizy.Standardowa) +
                            " AND AnP_AnlID = " + analizaID.ToString() + addCondition;
                        sqlCommand.ExecuteScalar();

                        sqlCommand.CommandText =
                            "UPDATE cdn.AnlPodlaczenia SET AnP_Lp = " + analizaLp.ToString() + " WHERE " +
                            "AnP_Standardowa = " + bool2string(podlaczenieAnalizy.Standardowa) +
                            " AND AnP_AnlID = " + podlaczenieID.ToString() + addCondition;
                        sqlCommand.ExecuteScalar();

                        result = true;
                        break;
                    }

                    // Commit also runs when no neighbour was found and nothing changed.
                    sqlTransaction.Commit();
                }
                catch (Exception)
                {
                    try
                    {
                        sqlTransaction.Rollback();
                        throw;
                    }
                    catch (Exception)
                    {

                        sqlConnection.Close();
                        throw;
                    }
                }
                sqlConnection.Close();
            }
            return result;
        }

        private void Analiza_Usun(Analiza analiza)
        {
            // Issues one DELETE on CDN.Analizy for this Standardowa flag and ID, inside a
            // transaction, after the delete check has passed.
            SprawdzMozliwoscUsunieciaAnalizy(analiza);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbTransaction sqlTransaction = sqlConnection.BeginTransaction();
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;

                try
                {
                    sqlCommand.CommandText = "DELETE FROM cdn.Analizy WHERE Anl_Standardowa = " + bool2string(analiza.Standardowa) + " AND Anl_ID = " + analiza.ID.ToString();
                    sqlCommand.ExecuteScalar();

                    sqlTransaction.Commit();
                }
                catch (Exception)
                {                   
                    try
                    {
                        sqlTransaction.Rollback();
                        throw;
                    }
                    catch (Exception)
                    {
                        sqlConnection.Close();
                        throw;
                    }
                }

                sqlConnection.Close();

                analiza = null;
            }
        }

        private void PodlaczenieAnalizy_UstawWarunek(PodlaczenieAnalizy pa, string warunek)
        {
            // Writes the condition, quoted with ToSql, to the one link matched on its full key.
            // There is no transaction and no Sprawdz check. The object's Warunek changes only
            // after the statement succeeds.
            IDbConnection sqlConnection = null;
            IDbCommand sqlCommand = null;
            
            sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection();
            using (sqlConnection)
            {
                sqlCommand = sqlConnection.CreateCommand();
                    sqlCommand.CommandText =
                        "UPDATE cdn.AnlPodlaczenia SET AnP_Warunek = " + warunek.ToSql() + " WHERE " +
                        "AnP_Standardowa = " + bool2string(pa.Standardowa) +
                        " AND AnP_ProcID = " + pa.ProcID.ToString() +
                        " AND AnP_KontID = " + pa.KontID.ToString() +
                        " AND AnP_NadAnlID = " + pa.NadAnlID.ToString() +
                        " AND AnP_AnlID = " + pa.Analiza.ID.ToString();
                    sqlCommand.ExecuteScalar();
                    pa.Warunek = warunek;
            }
        }

        /// <summary>
        /// Setting a default first clears AnP_Domyslna on the other links at its point. For a
        /// program link (NadAnlID below 0), standard and non-standard links at that procedure and
        /// context are both cleared; for a sub-analysis link, only those with the same Standardowa.
        /// Unsetting just writes 0 to this link. Both updates share one transaction, and the object
        /// changes only after Commit.
        /// </summary>
        private void PodlaczenieAnalizy_UstawDomyslnosc(PodlaczenieAnalizy pa, bool domyslna)
        {
            IDbConnection sqlConnection = null;
            IDbCommand sqlCommand = null;

            sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection();
            IDbTransaction sqlTransaction = null;

            using (sqlConnection)
            {
                sqlTransaction = sqlConnection.BeginTransaction();
                sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;

                try
                {
                    if (domyslna)
                    {
                        if (pa.NadAnlID < 0)
                        {
                            sqlCommand.CommandText =
                                "UPDATE cdn.AnlPodlaczenia SET AnP_Domyslna = 0 WHERE " +
                                "AnP_ProcID = " + pa.ProcID.ToString() +
                                " AND AnP_KontID = " + pa.KontID.ToString() +
                                " AND AnP_NadAnlID = " + pa.NadAnlID.ToString();
                        }
                        else
                        {
                            sqlCommand.CommandText =
                                "UPDATE cdn.AnlPodlaczenia SET AnP_Domyslna = 0 WHERE " +
                                "AnP_Standardowa = " + bool2string(pa.Standardowa) +
                                " AND AnP_ProcID = " + pa.ProcID.ToString() +
                                " AND AnP_KontID = " + pa.KontID.ToString() +
                                " AND AnP_NadAnlID = " + pa.NadAnlID.ToString();
                        }
                        sqlCommand.ExecuteScalar();
                    }

                    sqlCommand.CommandText =
                        "UPDATE cdn.AnlPodlaczenia SET AnP_Domyslna = " + bool2string(domyslna) + " WHERE " +
                        "AnP_Standardowa = " + bool2string(pa.Standardowa) +
                        " AND AnP_ProcID = " + pa.ProcID.ToString() +
                        " AND AnP_KontID = " + pa.KontID.ToString() +
                        " AND AnP_NadAnlID = " + pa.NadAnlID.ToString() +
                        " AND AnP_AnlID = " + pa.Analiza.ID.ToString();
                    sqlCommand.ExecuteScalar();

                    sqlTransaction.Commit();

                    pa.Domyslna = domyslna;
                }
                catch (Exception)
                {
                    // This writer rolls back and rethrows without closing explicitly; the using
                    // block disposes the connection.
                    sqlTransaction.Rollback();
                    throw;
                }
            }
        }

        private void Wstawka_Dodaj(WstawkaAnalizy wstawka)
        {
            SprawdzMozliwoscDodaniaWstawki(wstawka);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbTransaction sqlTransaction = sqlConnection.BeginTransaction();
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;

                try
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.CommandText = "[CDN].[Wstawka_Dodaj]";

                    IDbDataParameter parAnWID = sqlCommand.CreateParameter();
                    parAnWID.ParameterName = "@wstawka_ID";
                    parAnWID.Value = -1;
                    parAnWID.Direction = ParameterDirection.Output;
                    sqlCommand.Parameters.Add(parAnWID);

                    Wstawka_ParametrySQL(wstawka, sqlCommand, true);

                    sqlCommand.ExecuteScalar();

                    wstawka.ID = Convert.ToInt32(parAnWID.Value);

                    sqlTransaction.Commit();
                }
                catch (Exception)
                {
                    wstawka.ID = 0;
                    try
                    {
                        sqlTransaction.Rollback();
                        throw;
                    }
                    catch (Exception)
                    {

                        sqlConnection.Close();
                        throw;
                    }
                }

                sqlConnection.Close();
            }
        }

        private void Wstawka_Zmien(WstawkaAnalizy wstawka)
        {
            SprawdzMozliwoscZmianyWstawki(wstawka);
            bool wyjatek = false;
            bool zablokowano = false;
            string oper = "";
            if (!ZwolnijEdycjeWstawki(wstawka, out oper))
                zablokowano = true;
            if ((!zablokowano) || (OptimaContext.Instance.LoginData.IsAdmin))
            {
                using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand sqlCommand = sqlConnection.CreateCommand();
                    // The modifier fields are set on the object before the call, so they keep the
                    // new values even if the stored procedure reports failure.
                    wstawka.OpeModID = OptimaContext.Instance.LoginData.OperatorId;
                    wstawka.OpeModKod = OptimaContext.Instance.LoginData.Login.OperatorParam.Akronim;
                    wstawka.OpeModNazwisko = OptimaContext.Instance.LoginData.Login.OperatorParam.Nazwisko;
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.CommandText = "[CDN].[Wstawka_Zmien]";
                    
                    Wstawka_ParametrySQL(wstawka, sqlCommand, false);

                    IDbDataParameter parRes = sqlCommand.CreateParameter();
                    parRes.ParameterName = "@res";
                    parRes.Value = -1;
                    parRes.Direction = ParameterDirection.Output;
                    sqlCommand.Parameters.Add(parRes);

                    IDbDataParameter parErr = sqlCommand.CreateParameter();
                    parErr.ParameterName = "@errorText";
                    parErr.Value = "";
                    parErr.DbType = DbType.String;
                    parErr.Size = 20;
                    parErr.Direction = ParameterDirection.Output;
                    sqlCommand.Parameters.Add(parErr);

                    sqlCommand.ExecuteScalar();
                    if (Convert.ToInt32(parRes.Value) != 1)
                    {
                        wyjatek = true;
                        oper = parErr.Value.ToString();
                    }
                    sqlConnection.Close();
                }
            }
            ZwolnijEdycjeWstawki(wstawka, out oper);
            if (wyjatek)
            {
                throw new OptimaMessageException(OptimaMessageId._957,
                   new MessageParameter("Operator", oper));                                  
            }
            if (zablokowano)
            {
                throw new OptimaMessageException(OptimaMessageId._957,
                   new MessageParameter("Operator", oper));                
            }
        }

        /// <summary>
        /// Insert counterpart of ZablokujDoEdycjiAnalizy on AnW_Edycja, with the same return rules.
        /// Here the operator code is quoted with ToSql instead of DublujApostrofy.
        /// </summary>
        public bool ZablokujDoEdycjiWstawki(WstawkaAnalizy wstawka, out string Oper, bool zaakceptowane)
        {
            Oper = string.Empty;
            string akronim = LadujKodOperatora(OptimaContext.Instance.LoginData.OperatorId);
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = "UPDATE CDN.AnlWstawki SET AnW_Edycja = " + akronim.ToSql() + " WHERE AnW_Standardowa = " + (wstawka.Standardowa ? "1" : "0") + " AND AnW_ID = " + wstawka.ID.ToString() + " AND (AnW_Edycja IS NULL OR AnW_Edycja = '')";
                sqlCommand.ExecuteNonQuery();
                sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = "SELECT AnW_Edycja FROM CDN.AnlWstawki WHERE AnW_Standardowa = " + (wstawka.Standardowa ? "1" : "0") + " AND AnW_ID = " + wstawka.ID.ToString();
                sqlCommand.ExecuteScalar();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.Read())
                    Oper = (string)sqlReader["AnW_Edycja"];
                sqlReader.Close();

                if (Oper != akronim)
                {
                    if ((OptimaContext.Instance.LoginData.IsAdmin) & zaakceptowane)
                    {
                        sqlCommand = sqlConnection.CreateCommand();
                        sqlCommand.CommandText = "UPDATE CDN.AnlWstawki SET AnW_Edycja = " + akronim.ToSql() + " WHERE AnW_Standardowa = " + (wstawka.Standardowa ? "1" : "0") + " AND AnW_ID = " + wstawka.ID.ToString();
                        sqlCommand.ExecuteNonQuery();
                    }
                    sqlConnection.Close();
                    return false;
                }
                sqlConnection.Close();
            }
            return true;
        }

        /// <summary>
        /// Insert counterpart of ZwolnijEdycjeAnalizy on AnW_Edycja. It clears its own lock, or any
        /// lock for an administrator, and returns true when the column ends up NULL or empty.
        /// </summary>
        public bool ZwolnijEdycjeWstawki(WstawkaAnalizy wstawka, out string Oper)
        {
            Oper = string.Empty;
            string akronim = LadujKodOperatora(OptimaContext.Instance.LoginData.OperatorId);
            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = "UPDATE CDN.AnlWstawki SET AnW_Edycja = Null WHERE AnW_Standardowa = " + (wstawka.Standardowa ? "1" : "0") + " AND AnW_ID = " + wstawka.ID.ToString() + " AND AnW_Edycja = " + akronim.ToSql();
                if (OptimaContext.Instance.LoginData.IsAdmin)
                {
                    sqlCommand.CommandText = "UPDATE CDN.AnlWstawki SET AnW_Edycja = Null WHERE AnW_Standardowa = " + (wstawka.Standardowa ? "1" : "0") + " AND AnW_ID = " + wstawka.ID.ToString();
                }
                sqlCommand.ExecuteNonQuery();
                sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = "SELECT AnW_Edycja FROM CDN.AnlWstawki WHERE AnW_Standardowa = " + (wstawka.Standardowa ? "1" : "0") + " AND AnW_ID = " + wstawka.ID.ToString();
                sqlCommand.ExecuteScalar();
                IDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.Read())
                {
                    if (System.DBNull.Value.Equals(sqlReader["AnW_Edycja"]))
                        Oper = null;
                    else
                        Oper = sqlReader["AnW_Edycja"].ToString();
                }
                sqlConnection.Close();
            }
            if (string.IsNullOrEmpty(Oper))
                return true;
            return false;
        }

        private void Wstawka_ParametrySQL(WstawkaAnalizy wstawka, IDbCommand command, bool dodajNowa)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_Standardowa";
            parameter.Value = bool2string(wstawka.Standardowa);
            command.Parameters.Add(parameter);

            if (!dodajNowa)
            {
                parameter = command.CreateParameter();
                parameter.ParameterName = "@wstawka_ID";
                parameter.Value = wstawka.ID;
                command.Parameters.Add(parameter);
                parameter = command.CreateParameter();
                parameter.ParameterName = "@wstawka_TS_Mod";
                parameter.Value = wstawka.TS_Mod;
                command.Parameters.Add(parameter);
            }

            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_Nazwa";
            parameter.Value = wstawka.Nazwa;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_Tekst";
            parameter.Value = wstawka.Tekst;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_Wersja";
            parameter.Value = wstawka.Wersja;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_Autor";
            parameter.Value = wstawka.Autor;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_Haslo";
            parameter.Value = wstawka.Haslo;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_Haslo_Chk";
            parameter.Value = wstawka.Haslo_Chk;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_Edycja";
            // A null Edycja is sent as DBNull.Value, so the column gets a SQL NULL.
            if (wstawka.Edycja == null)
                parameter.Value = DBNull.Value;
            else
                parameter.Value = wstawka.Edycja;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_OpeModID";
            parameter.Value = OptimaContext.Instance.LoginData.OperatorId;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_OpeModKod";
            parameter.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Akronim;
            command.Parameters.Add(parameter);
            parameter = command.CreateParameter();
            parameter.ParameterName = "@wstawka_OpeModNazwisko";
            parameter.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Nazwisko;
            command.Parameters.Add(parameter);

            if (dodajNowa)
            {
                parameter = command.CreateParameter();
                parameter.ParameterName = "@wstawka_OpeZalID";
                parameter.Value = OptimaContext.Instance.LoginData.OperatorId;
                command.Parameters.Add(parameter);
                parameter = command.CreateParameter();
                parameter.ParameterName = "@wstawka_OpeZalKod";
                parameter.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Akronim;
                command.Parameters.Add(parameter);
                parameter = command.CreateParameter();
                parameter.ParameterName = "@wstawka_OpeZalNazwisko";
                parameter.Value = OptimaContext.Instance.LoginData.Login.OperatorParam.Nazwisko;
                command.Parameters.Add(parameter);
            }
        }

        private void Wstawka_Usun(WstawkaAnalizy wstawka)
        {
            // Runs one DELETE on CDN.AnlWstawki by Standardowa and ID, without a transaction,
            // after the delete check has passed.
            SprawdzMozliwoscUsunieciaWstawki(wstawka);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    "DELETE FROM cdn.AnlWstawki WHERE AnW_Standardowa = " + bool2string(wstawka.Standardowa) +
                    " AND AnW_ID = " + wstawka.ID.ToString();
                sqlCommand.ExecuteScalar();
                sqlConnection.Close();

                wstawka = null;
            }
        }

        private void Ulubienie_Dodaj(UlubienieAnalizy ulubienie)
        {
            SprawdzMozliwoscDodaniaUlubieniaAnalizy(ulubienie);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbTransaction sqlTransaction = sqlConnection.BeginTransaction();
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;
                int result = 0;

                try
                {
                    sqlCommand.CommandText =
                        "IF EXISTS (SELECT * FROM cdn.AnlUlubione WHERE AnU_Standardowa = " +
                        bool2string(ulubienie.Standardowa) + " AND AnU_AnlID = " + ulubienie.Analiza.ID.ToString() +
                        " AND AnU_OpeID = " + ulubienie.OpeID.ToString() + ") SELECT 1 ELSE SELECT 0";
                    // The duplicate test runs in the same transaction as the insert that follows
                    // it.
                    int juzIstnieje = Convert.ToInt32(sqlCommand.ExecuteScalar());
                    if (juzIstnieje > 0)
                    {
                        throw new OptimaMessageException(OptimaMessageId._29139);
                    }

                    sqlCommand.CommandText =
                        "INSERT INTO cdn.AnlUlubione (AnU_Standardowa,  AnU_OpeID, AnU_AnlID)" +
                        " VALUES (" + bool2string(ulubienie.Standardowa) + ", " +
                        ulubienie.OpeID.ToString() + ", " + ulubienie.Analiza.ID.ToString() + ")" + "SELECT @@IDENTITY";
                    result = Convert.ToInt32(sqlCommand.ExecuteScalar());
                    ulubienie.ID = result;

                    sqlTransaction.Commit();
                }
                catch (Exception)
                {
                    ulubienie.ID = 0;
                    try
                    {
                        sqlTransaction.Rollback();
                        throw;
                    }
                    catch (Exception)
                    {

                        sqlConnection.Close();
                        throw;
                    }
                }

                sqlConnection.Close();
            }
        }

        private void Ulubienie_Zmien(UlubienieAnalizy ulubienie)
        {
            // Rewrites the flag, operator and analysis of the row found by its ID and current
            // Standardowa, without a transaction.
            SprawdzMozliwoscZmianyUlubieniaAnalizy(ulubienie);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = "UPDATE cdn.AnlUlubione SET AnU_Standardowa = " + bool2string(ulubienie.Standardowa) + ", AnU_OpeID = " + ulubienie.OpeID.ToString() + ", AnU_AnlID = " + ulubienie.Analiza.ID.ToString() + " WHERE AnU_Standardowa = " + bool2string(ulubienie.Standardowa) + " AND AnU_ID = " + ulubienie.ID.ToString();
                sqlCommand.ExecuteScalar();

                sqlConnection.Close();
            }
        }

        private void Ulubienie_Usun(UlubienieAnalizy ulubienie)
        {
            // Runs one DELETE on CDN.AnlUlubione by Standardowa and ID, after the delete check.
            SprawdzMozliwoscUsunieciaUlubieniaAnalizy(ulubienie);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    "DELETE FROM cdn.AnlUlubione WHERE AnU_Standardowa = " + bool2string(ulubienie.Standardowa) +
                    " AND AnU_ID = " + ulubienie.ID.ToString();
                sqlCommand.ExecuteScalar();
                sqlConnection.Close();

                ulubienie = null;
            }
        }

        private void Zakaz_Dodaj(ZakazDoAnalizy zakaz)
        {
            // Inserts a ban and reads its ID back in the same transaction, so the MAX query sees
            // the uncommitted row. The two parameters are added after the query text is set and
            // are used only by that query. On failure, ID goes back to 0.
            SprawdzMozliwoscDodaniaZakazu(zakaz);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbTransaction sqlTransaction = sqlConnection.BeginTransaction();
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.Transaction = sqlTransaction;
                int result = 0;

                try
                {
                    sqlCommand.CommandText =
                        "INSERT INTO cdn.AnlZakazy (AnZ_Standardowa, AnZ_OpeID, AnZ_AnlID)" +
                        " VALUES (" + bool2string(zakaz.Standardowa) + ", " +
                        zakaz.OpeID.ToString() + ", " + zakaz.Analiza.ID.ToString() + ")";
                    sqlCommand.ExecuteScalar();

                    // The new ban is the highest ID for this operator and analysis.
                    sqlCommand.CommandText = "SELECT MAX(AnZ_AnZID) FROM cdn.AnlZakazy WHERE AnZ_OpeID = @opeID AND AnZ_AnlID = @anlID";
                    IDbDataParameter parOpeID = sqlCommand.CreateParameter();
                    parOpeID.ParameterName = "@opeID";
                    parOpeID.Value = zakaz.OpeID;
                    sqlCommand.Parameters.Add(parOpeID);
                    IDbDataParameter parAnlID = sqlCommand.CreateParameter();
                    parAnlID.ParameterName = "@anlID";
                    parAnlID.Value = zakaz.Analiza.ID;
                    sqlCommand.Parameters.Add(parAnlID);
                    result = Convert.ToInt32(sqlCommand.ExecuteScalar());

                    zakaz.ID = result;

                    sqlTransaction.Commit();
                }
                catch (Exception)
                {
                    zakaz.ID = 0;
                    try
                    {
                        sqlTransaction.Rollback();
                        throw;
                    }
                    catch (Exception)
                    {
                        sqlConnection.Close();
                        throw;
                    }
                }

                sqlConnection.Close();
            }
        }

        private void Zakaz_Zmien(ZakazDoAnalizy zakaz)
        {
            // Rewrites the ban row matched by AnZ_AnZID alone, including its flag, operator and
            // analysis.
            SprawdzMozliwoscZmianyZakazu(zakaz);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    "UPDATE cdn.AnlZakazy SET AnZ_Standardowa = " + bool2string(zakaz.Standardowa) +
                    ", AnZ_OpeID = " + zakaz.OpeID.ToString() + ", AnZ_AnlID = " + zakaz.Analiza.ID.ToString() +
                    " WHERE AnZ_AnZID = " + zakaz.ID.ToString();
                sqlCommand.ExecuteScalar();

                sqlConnection.Close();
            }
        }

        private void Zakaz_Usun(ZakazDoAnalizy zakaz)
        {
            // Deletes the ban row matched by AnZ_AnZID alone, without a transaction, after the
            // delete check.
            SprawdzMozliwoscUsunieciaZakazu(zakaz);

            using (IDbConnection sqlConnection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText =
                    "DELETE FROM cdn.AnlZakazy WHERE AnZ_AnZID = " + zakaz.ID.ToString();
                sqlCommand.ExecuteScalar();
                sqlConnection.Close();

                zakaz = null;
            }
        }
        /// <summary>
        /// Combines a procedure and a context into one int as 1000 × procID + kontID: procedure 12
        /// with context 3 gives 12003. Pairs stay distinct only while kontID is between 0 and 999;
        /// procedure 12 with context 1000 gives 13000, the same as procedure 13 with context 0.
        /// </summary>
        private int ProcKontID(ProcedureId _procID, int _kontID)
        {
            return 1000 * (int) _procID + _kontID;
        }

        /// <summary>
        /// Standard IDs are negated so both kinds share one int range: standard 7 gives -7 and
        /// non-standard 7 gives 7. ID 0 gives 0 either way.
        /// </summary>
        private int PodlAnlStartKey(bool _std, int _wydrID)
        {
            if (_std)
                return -_wydrID;
            else
                return _wydrID;
        }

        /// <summary>
        /// Yields "1" or "0", used both in SQL text and as stored-procedure parameter values.
        /// </summary>
        private string bool2string(bool b)
        {
            return (b ? 1 : 0).ToString();
        }
        /// <summary>
        /// Doubles every apostrophe so the value can sit inside a T-SQL string literal; the extra
        /// i++ skips the quote just inserted. "O'K" becomes "O''K": at i = 1 the quote is found, a
        /// second one is inserted, and i moves past both.
        /// </summary>
        private string DublujApostrofy(string src)
        {
            string dest = src;
            for (int i = 0; i < dest.Length; i++)
                if (dest.Substring(i, 1) == "'")
                {
                    dest = dest.Substring(0, i) + "'" + dest.Substring(i);
                    i++;
                }
            return dest;
        }
    }
}

/*
 * Builds the nodes of the print tree (root, procedure, context) from the configuration database,
 * keeping the lists of print-set attachments in a cache shared by every call on this instance. The
 * three LadujWezel methods follow one pattern. With cache on, they derive a key from the procedure
 * and context ids and reuse a stored list when one exists. Otherwise they query
 * CDN.WdrPodlaczeniaZestawow joined with CDN.WdrZestawy under the operator permission filter,
 * build sets and attachments, and store the result under that key. Loading the root can cascade
 * into procedures and each procedure into its contexts, while CacheLadujWezel fills the cache for
 * a context, its procedure and the root with one UNION ALL query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Data.Common;

using Optima.Common;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Wydruki
{
    public partial class RepozytoriumWydrukow : IRepozytoriumWydrukow
    {
        #region Zmienne

        bool supervisorMode;                            // Stwierdzenie czy zalogowany uzytkownik jest administratorem systemu.
        /// <summary>
        /// Shared by all load methods; keys come from GetKey(procID, kontID), where
        /// default(ProcedureId) with context 0 addresses the root and a procedure id with context 0
        /// addresses that procedure.
        /// </summary>
        CacheWydrukow printCache;                       // Przechowuje dane wydruków i zestawów wydruków
        int currentOperatorId;                          // ID operatora wykonującego wydruki
        /// <summary>
        /// Set from LoginData.IsAdmin only in the parameterless constructor; the constructor taking
        /// a cache leaves it at false.
        /// </summary>
        bool defaultLookupEnabled;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Inicjalizuje obiekt klasy RepozytoriumWydrukow.
        /// </summary>
        public RepozytoriumWydrukow()
        {
            // Read once here, so a later change of the context's supervisor mode is not seen by
            // this instance.
            supervisorMode = OptimaContext.Instance.SupervisorMode;

            // This constructor always starts with an empty cache, so nothing loaded by other
            // repository instances is reused.
            printCache = new CacheWydrukow();

            //Moduł ON-Line FP zarejestruje się w Optima i OptimaContext.Instance.LoginData będzie miał wartość null
            if (OptimaContext.Instance.LoginData == null)
            {
                // The instance built here is not kept; the next line dereferences LoginData, so
                // this construction has to leave LoginData set or a NullReferenceException
                // follows.
                new Services.LoginService(new CDNBase.BaseToolsClass().Login);
            }

            // The operator id is captured at construction and used for the whole lifetime of the
            // repository.
            currentOperatorId = OptimaContext.Instance.LoginData.OperatorId;
            defaultLookupEnabled = OptimaContext.Instance.LoginData.IsAdmin;
        }
        /// <summary>
        /// Inicjalizuje obiekt klasy RepozytoriumWydrukow.
        /// </summary>
        public RepozytoriumWydrukow( CacheWydrukow cache)
        {
            supervisorMode = OptimaContext.Instance.SupervisorMode;
            // A null cache falls back to a fresh one; passing an existing cache lets several
            // repositories reuse nodes that were already loaded.
            printCache = cache ?? new CacheWydrukow();
            
            // This constructor attempts no login, so LoginData must already be set when it is
            // called.
            currentOperatorId = OptimaContext.Instance.LoginData.OperatorId;
        }

        #endregion

        #region Metody publiczne

        /// <summary>
        /// Ustawia dane wskazanego węzła korzenia
        /// </summary>
        /// <param name="ladujProcedury">Determinuje, czy W drzewie wydruków mają byc także węzły procedur, które mają swoje wydruki.</param>
        /// <param name="rodzajeWydrukow">Rodzaje wydruków wyświetlanych w drzewie</param>
        public DrzewoWydrukowRoot LadujWezelRoota(bool ladujProcedury, RodzajeWydrukow rodzajeWydrukow, bool cache)
        {
            var root = new DrzewoWydrukowRoot(rodzajeWydrukow);
            // Becomes true only when the cache returned a list; a non-null empty list also counts,
            // and then no query is run.
            bool podlaczeniaPobrane = false;
            UIDMiejscaPodlaczenia key;
            // When cache is false this default key is never used, because both the lookup and the
            // store are guarded by the same flag.
            key = new UIDMiejscaPodlaczenia();
            if (cache)
            {
                // The root is addressed by default(ProcedureId) and context 0, the same key
                // CacheLadujWezel uses for its root entry.
                key = printCache.GetKey(default(ProcedureId), 0);
                IList<PodlaczenieZestawuWydrukow> podlaczeniaZestawowWynik = null;
                podlaczeniaZestawowWynik = printCache.GetPodlaczeniaZestawowWydrukow(key);
                // A null result is treated as a cache miss and sends control to the database query
                // below.
                if (podlaczeniaZestawowWynik != null)
                {
                    podlaczeniaPobrane = true;
                    foreach (var podlaczenieZestawowWydrukow in podlaczeniaZestawowWynik)
                    {
                        root.PodlaczeniaZestawowWydrukow.Add(podlaczenieZestawowWydrukow);
                    }
                }
            }
            if(!podlaczeniaPobrane)
            {
                // The connection is disposed by the using block, so it is released even if reading
                // a row throws.
                using (var con = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand cmd = con.CreateCommand();
                    // Selects only root-level attachments (procedure 0, context 0) permitted for
                    // the requested kinds. IsNull turns missing conditions and edits into empty
                    // strings so the (string) casts below never meet DBNull. Ordering by
                    // WdPZ_Standardowy then WdPZ_Lp puts non-standard sets first, each group in Lp
                    // order.
                    cmd.CommandText = OptimaContext.Instance.Data.Query
                        .Select
                        (
                        "WdPZ_ProcID, WdPZ_KontID, WdPZ_Standardowy, WdPZ_WdZID, "
                        +"WdPZ_Warunek = IsNull(WdPZ_Warunek, ''), "
                        + "WdPZ_Edycja = IsNull(WdPZ_Edycja, ''), WdPZ_Lp, "
                        + "WdZ_Warunek = IsNull(WdZ_Warunek, ''), "
                        + "WdZ_WarunekAuto = IsNull(WdZ_WarunekAuto, '')"
                        )
                        .From
                        (
                            "CDN.WdrPodlaczeniaZestawow "
                            + "LEFT OUTER JOIN CDN.WdrZestawy "
                                + "ON "
                                + "WdZ_Standardowy = WdPZ_Standardowy "
                                + "AND "
                                + "WdZ_ID = WdPZ_WdZID"
                        )
                        .Where
                        (
                            "WdPZ_ProcID = 0 "
                            + "AND WdPZ_KontID = 0 "
                            + "AND " + UprawnieniaHelper.CreateQueryWdZOperatorStatement("WdZ", rodzajeWydrukow)
                        )
                        .OrderBy("WdPZ_Standardowy, WdPZ_Lp").ToString();
                    IDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        bool standardowy = Convert.ToBoolean(dr["WdPZ_Standardowy"]);
                        int wdZID = Convert.ToInt32(dr["WdPZ_WdZID"]);
                        // LadujDaneStartowe runs before the two condition assignments, so the
                        // values from this query overwrite whatever that call set for them.
                        ZestawWydrukow zestawWydrukow = new ZestawWydrukow(standardowy, wdZID, this);
                        zestawWydrukow.LadujDaneStartowe();
                        zestawWydrukow.WarunekPodstawowy = (string)dr["WdZ_Warunek"];
                        zestawWydrukow.WarunekAuto = (string)dr["WdZ_WarunekAuto"];
                        // The attachment is fixed to procedure 0 and context 0 because the WHERE
                        // clause selects only root rows.
                        PodlaczenieZestawuWydrukow polaczenie = new PodlaczenieZestawuWydrukow(0, 0, zestawWydrukow, this, true);
                        polaczenie.Warunek = (string)dr["WdPZ_Warunek"];
                        polaczenie.Lp = Convert.ToInt32(dr["WdPZ_Lp"]);
                        polaczenie.Edycja = (string)dr["WdPZ_Edycja"];
                        root.PodlaczeniaZestawowWydrukow.Add(polaczenie);
                    }
                    con.Close();
                    if (cache)
                    {
                        // Only the database path stores into the cache; a cache hit never writes
                        // back.
                        printCache.Add(key, root.PodlaczeniaZestawowWydrukow);
                    }
                }
            }

            if (ladujProcedury)
            {
                // The procedure nodes come from the root constructor; each one is replaced by a
                // fully loaded node with its contexts, so a cold call with cache off runs one
                // query for the root, one per procedure and one per context.
                for (int procInd = 0; procInd < root.Procedury.Count; procInd++)
                {
                    root.Procedury[procInd] = LadujWezelProcedury(root.Procedury[procInd].ProcID, true, rodzajeWydrukow, cache);
                }
            }

            return root;
        }
        /// <summary>
        /// Ustawia dane wskazanego węzła procedury
        /// </summary>
        /// <param name="procID">ID procedury dla której szukane są zestawy wydruków</param>
        /// <param name="ladujKonteksty">Determinuje, czy W drzewie wydruków mają byc także węzły kontekstów, które mają swoje wydruki.</param>
        /// <param name="rodzajeWydrukow">Rodzaje wydruków wyświetlanych w drzewie</param>
        public DrzewoWydrukowProcedura LadujWezelProcedury(ProcedureId procID, bool ladujKonteksty, RodzajeWydrukow rodzajeWydrukow, bool cache)
        {
            // Same load-or-cache pattern as the root, keyed by procID with context 0.
            var procedura = new DrzewoWydrukowProcedura(procID, rodzajeWydrukow);
            
            bool podlaczeniaPobrane = false;
            
            UIDMiejscaPodlaczenia key;
            key = new UIDMiejscaPodlaczenia();
            if (cache)
            {
                // Key (procID, 0) is the same one CacheLadujWezel fills for the procedure level,
                // so a node preloaded there is served from here.
                key = printCache.GetKey(procID,0);
                IList<PodlaczenieZestawuWydrukow> podlaczeniaZestawowWynik = null;
                podlaczeniaZestawowWynik = printCache.GetPodlaczeniaZestawowWydrukow(key);
                if (podlaczeniaZestawowWynik != null)
                {
                    podlaczeniaPobrane = true;
                    foreach (var podlaczenieZestawowWydrukow in podlaczeniaZestawowWynik)
                    {
                        procedura.PodlaczeniaZestawowWydrukow.Add(podlaczenieZestawowWydrukow);
                    }
                }
            }
            if (!podlaczeniaPobrane)
            {
                using (var con = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand cmd = con.CreateCommand();
                    // Filters on this procedure's own attachments only (context 0); the procedure
                    // id is written into the SQL text as its integer value, for example procID 12
                    // gives WdPZ_ProcID = 12.
                    cmd.CommandText = OptimaContext.Instance.Data.Query
                        .Select
                        (
                        "WdPZ_ProcID, WdPZ_KontID, WdPZ_Standardowy, WdPZ_WdZID, "
                        + "WdPZ_Warunek = IsNull(WdPZ_Warunek, ''), "
                        + "WdPZ_Edycja = IsNull(WdPZ_Edycja, ''), WdPZ_Lp, "
                        + "WdZ_Warunek = IsNull(WdZ_Warunek, ''), "
                        + "WdZ_WarunekAuto = IsNull(WdZ_WarunekAuto, '')"
                        )
                        .From
                        (
                            "CDN.WdrPodlaczeniaZestawow "
                            + "LEFT OUTER JOIN CDN.WdrZestawy "
                                + "ON "
                                + "WdZ_Standardowy = WdPZ_Standardowy "
                                + "AND "
                                + "WdZ_ID = WdPZ_WdZID"
                        )
                        .Where
                        (
                            "WdPZ_ProcID = " + ((int)procID).ToString() + " "
                            + "AND WdPZ_KontID = 0 "
                            + "AND " + UprawnieniaHelper.CreateQueryWdZOperatorStatement("WdZ", rodzajeWydrukow)
                        )
                        .OrderBy("WdPZ_Standardowy, WdPZ_Lp").ToString();
                    IDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        bool standardowy = Convert.ToBoolean(dr["WdPZ_Standardowy"]);
                        int wdZID = Convert.ToInt32(dr["WdPZ_WdZID"]);
                        ZestawWydrukow zestawWydrukow = new ZestawWydrukow(standardowy, wdZID, this);
                        zestawWydrukow.LadujDaneStartowe();
                        zestawWydrukow.WarunekPodstawowy = (string)dr["WdZ_Warunek"];
                        zestawWydrukow.WarunekAuto = (string)dr["WdZ_WarunekAuto"];
                        // The attachment takes the procedure id and context 0, matching the WHERE
                        // clause.
                        PodlaczenieZestawuWydrukow polaczenie = new PodlaczenieZestawuWydrukow((int)procID, 0, zestawWydrukow, this, true);
                        polaczenie.Warunek = (string)dr["WdPZ_Warunek"];
                        polaczenie.Lp = Convert.ToInt32(dr["WdPZ_Lp"]);
                        polaczenie.Edycja = (string)dr["WdPZ_Edycja"];
                        procedura.PodlaczeniaZestawowWydrukow.Add(polaczenie);
                    }
                    con.Close();
                }
                // Stored after the using block has closed the connection, and only when rows were
                // read from the database.
                if (cache)
                {
                    printCache.Add(key, procedura.PodlaczeniaZestawowWydrukow);
                }
            }

            if (ladujKonteksty)
            {
                // Each context placeholder created by the procedure node is replaced with a loaded
                // context node, carrying the same kinds and cache flag.
                for (int kontInd = 0; kontInd < procedura.Konteksty.Count; kontInd++)
                {
                    procedura.Konteksty[kontInd] = LadujWezelKontekstu(procID, procedura.Konteksty[kontInd].KontID, rodzajeWydrukow, cache);
                }
            }

            return procedura;
        }
        /// <summary>
        /// Ustawia dane wskazanego węzła kontekstu
        /// </summary>
        /// <param name="procID">ID procedury dla której szukane są zestawy wydruków</param>
        /// <param name="kontID">ID kontekstu dla której szukane są zestawy wydruków</param>
        /// <param name="rodzajeWydrukow">Rodzaje wydruków wyświetlanych w drzewie</param>
        public DrzewoWydrukowKontekst LadujWezelKontekstu(ProcedureId procID, int kontID, RodzajeWydrukow rodzajeWydrukow, bool cache)
        {

            // Context level: rows must match both the procedure and the context id.
            var kontekst = new DrzewoWydrukowKontekst(procID, kontID, rodzajeWydrukow);
            
            bool podlaczeniaPobrane = false;
            UIDMiejscaPodlaczenia key;
            key = new UIDMiejscaPodlaczenia();
            if (cache)
            {
                // Contexts are keyed by the pair (procID, kontID), separate from the procedure
                // entry (procID, 0).
                key = printCache.GetKey(procID, kontID);
                IList<PodlaczenieZestawuWydrukow> podlaczeniaZestawowWynik = null;
                podlaczeniaZestawowWynik = printCache.GetPodlaczeniaZestawowWydrukow(key);
                if (podlaczeniaZestawowWynik != null)
                {
                    podlaczeniaPobrane = true;
                    foreach (var podlaczenieZestawowWydrukow in podlaczeniaZestawowWynik)
                    {
                        kontekst.PodlaczeniaZestawowWydrukow.Add(podlaczenieZestawowWydrukow);
                    }
                }
            }
            if (!podlaczeniaPobrane)
            {
                using (var con = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand cmd = con.CreateCommand();
                    cmd.CommandText = OptimaContext.Instance.Data.Query
                        .Select
                        (
                        "WdPZ_ProcID, WdPZ_KontID, WdPZ_Standardowy, WdPZ_WdZID, "
                        + "WdPZ_Warunek = IsNull(WdPZ_Warunek, ''), "
                        + "WdPZ_Edycja = IsNull(WdPZ_Edycja, ''), WdPZ_Lp, "
                        + "WdZ_Warunek = IsNull(WdZ_Warunek, ''), "
                        + "WdZ_WarunekAuto = IsNull(WdZ_WarunekAuto, '')"
                        )
                        .From
                        (
                            "CDN.WdrPodlaczeniaZestawow "
                            + "LEFT OUTER JOIN CDN.WdrZestawy "
                                + "ON "
                                + "WdZ_Standardowy = WdPZ_Standardowy "
                                + "AND "
                                + "WdZ_ID = WdPZ_WdZID"
                        )
                        .Where
                        (
                            string.Format(
                            "WdPZ_ProcID = {0} AND WdPZ_KontID = {1} AND {2}",
                            (int)procID,
                            kontID,
                            UprawnieniaHelper.CreateQueryWdZOperatorStatement("WdZ", rodzajeWydrukow))
                        )
                        .OrderBy("WdPZ_Standardowy, WdPZ_Lp").ToString();
                    IDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        bool standardowy = Convert.ToBoolean(dr["WdPZ_Standardowy"]);
                        int wdZID = Convert.ToInt32(dr["WdPZ_WdZID"]);
                        ZestawWydrukow zestawWydrukow = new ZestawWydrukow(standardowy, wdZID, this);
                        zestawWydrukow.LadujDaneStartowe();
                        zestawWydrukow.WarunekPodstawowy = (string)dr["WdZ_Warunek"];
                        zestawWydrukow.WarunekAuto = (string)dr["WdZ_WarunekAuto"];
                        // The attachment is created with context 0 and its KontID is then set from
                        // the row; because the WHERE clause fixes WdPZ_KontID, that value equals
                        // kontID.
                        var polaczenie = new PodlaczenieZestawuWydrukow((int)procID, 0, zestawWydrukow, this, true);
                        polaczenie.Warunek = (string)dr["WdPZ_Warunek"];
                        polaczenie.Lp = Convert.ToInt32(dr["WdPZ_Lp"]);
                        polaczenie.KontID = Convert.ToInt32(dr["WdPZ_KontID"]);
                        polaczenie.Edycja = (string)dr["WdPZ_Edycja"];
                        kontekst.PodlaczeniaZestawowWydrukow.Add(polaczenie);
                    }
                    con.Close();
                }
                // The list is cached even when empty, so a later call with cache on skips the
                // query for this context.
                if (cache)
                {
                    printCache.Add(key, kontekst.PodlaczeniaZestawowWydrukow);
                }
            }
            return kontekst;
        }

        /// <summary>
        /// Załadowuje całe drzewa wydruków AB, gdy jest wybrany węzeł podany w argumentach
        /// </summary>
        /// <param name="procID">ID procedury dla której szukane są zestawy wydruków</param>
        /// <param name="kontID">ID kontekstu dla której szukane są zestawy wydruków</param>
        /// <param name="rodzajWydruku">Rodzaj wydruków wyświetlanych w drzewie</param>
        [Localizable(false)]
        public void CacheLadujWezel(ProcedureId procID, int kontID, RodzajWydruku rodzajWydruku)
        {
            // An existing context entry ends the call at once, without checking whether the
            // procedure and root entries are present.
            var keyKontekstu = printCache.GetKey(procID, kontID);
            IList<PodlaczenieZestawuWydrukow> konteksty;
            if (printCache.TryGetValue(keyKontekstu, out konteksty))
            {
                return;
            }
            konteksty = new List<PodlaczenieZestawuWydrukow>();

            var keyProcedury = printCache.GetKey(procID, 0);
            IList<PodlaczenieZestawuWydrukow> procedury;
            // When the procedure entry already exists, its rows are not queried and the stored
            // list is left untouched, since it is only added to when procedurySa is false.
            var procedurySa = printCache.TryGetValue(keyProcedury, out procedury);
            if (!procedurySa)
            {
                procedury = new List<PodlaczenieZestawuWydrukow>();
            }
            var keyRoot = printCache.GetKey(default(ProcedureId), 0);
            IList<PodlaczenieZestawuWydrukow> root;
            // Same rule for the root entry: an existing list is neither requeried nor changed.
            var rootSa = printCache.TryGetValue(keyRoot, out root);
            if (!rootSa)
            {
                root = new List<PodlaczenieZestawuWydrukow>();
            }
            // Column list plus FROM clause reused by every UNION branch. The LEFT JOIN to
            // WdrPodlaczeniaWydrukow gives one row per print in a set, and a set without prints
            // gives one row with a null WdPW_WdrID. The two operator functions return text that is
            // split on commas below.
            string sql = "WdPZ_Standardowy, WdPZ_WdZID, WdPZ_Lp, "
                    + "WdPZ_Warunek, WdPZ_Edycja, WdZ_Nazwa, "
                    + "WdZ_Warunek, WdZ_WarunekAuto, "
                    + "WdZ_KopiaEl = IsNull(WdZ_KopiaEl, 0), "
                    + "WdZ_KopiaElGdzie = IsNull(WdZ_KopiaElGdzie, 0), "
                    + "WdZ_PodpisCyfrowy = IsNull(WdZ_PodpisCyfrowy, 0), "
                    + "WdZ_Edycja, "
                    + "WdPW_WdrID, WdPW_Lp, WdPW_Warunek, WdPW_Edycja, "
                    + "Wdr_RpWID, Wdr_RpFID, Wdr_Nazwa, Wdr_Typ, "
                    + "Wdr_PodTyp, Wdr_DomyslnyTypUrzadzenia, "
                    + "Wdr_DrukarkaDomyslna, Wdr_DomyslnyFormatEksportu, "
                    + "Wdr_WzorzecNazwyPlikuWynikowego, "
                    + "Wdr_LaczPDF = IsNull(Wdr_LaczPDF, 0), "
                    + "Wdr_IloscKopii, Wdr_SortujKopie, "
                    + "Wdr_KopiaEl = IsNull(Wdr_KopiaEl, 0), "
                    + "Wdr_KopiaElGdzie = IsNull(Wdr_KopiaElGdzie, 0), "
                    + "Wdr_PodpisCyfrowy = IsNull(Wdr_PodpisCyfrowy, 0), "
                    + "Wdr_eTeczka = IsNull(Wdr_eTeczka, 0), "
                    + "Wdr_eTeczkaCzesc = IsNull(Wdr_eTeczkaCzesc, 0), "
                    + "Wdr_MarginesL, Wdr_MarginesG, "
                    + "Wdr_Duplex, Wdr_Eco, Wdr_ZrodloDanychFirmy, "
                    + "Wdr_OdswiezDanePoWykonaniu = IsNull(Wdr_OdswiezDanePoWykonaniu, 0), "
                    + "Wdr_Warunek, Wdr_WarunekAuto, Wdr_Edycja, Wdr_Wersja, "
                    + "Wdr_Autor, Wdr_OpeZalID, Wdr_OpeZalKod, "
                    + "Wdr_OpeZalNazwisko, Wdr_TS_Zal, Wdr_OpeModID, "
                    + "Wdr_OpeModKod, Wdr_OpeModNazwisko, Wdr_TS_Mod, "
                    + "cdn.fn_WdZ_ZablokowaniOperatorzy(WdZ_Standardowy, WdZ_ID) AS WdZ_ZablokowaniOperatorzy, "
                    + "cdn.fn_Wdr_ZablokowaniOperatorzy(Wdr_Standardowy, Wdr_ID) AS Wdr_ZablokowaniOperatorzy "
                    + "FROM cdn.WdrPodlaczeniaZestawow "
                    + "LEFT OUTER JOIN cdn.WdrZestawy ON WdZ_Standardowy = WdPZ_Standardowy "
                    + "AND WdZ_ID = WdPZ_WdZID "
                    + "LEFT OUTER JOIN cdn.WdrPodlaczeniaWydrukow ON "
                    + "WdPW_Standardowy = WdZ_Standardowy AND WdPW_WdZID = WdZ_ID "
                    + "LEFT OUTER JOIN cdn.Wydruki ON Wdr_Standardowy = WdPW_Standardowy "
                    + "AND Wdr_ID = WdPW_WdrID ";

            // Context branches, one for non-standard rows and one for standard rows. The literal
            // ProcID, KontID and Std columns tag each row with the node and standardness it
            // belongs to, because the grouping loop reads them instead of the WdPZ columns. For
            // procID 5, kontID 2 and kind 1 they select WdPZ_ProcID = 5 AND WdPZ_KontID = 2 AND
            // WdZ_Rodzaj = 1.
            string cmdText =
                    "SELECT " + (int)procID + " AS ProcID, "
                    + kontID + " AS KontID, 0 AS Std, " //" X Procedura X Kontekst Std
                    + sql
                    + "WHERE WdPZ_ProcID = " + (int)procID + " AND WdPZ_KontID = " + kontID
                    + " AND WdPZ_Standardowy = 0 AND WdZ_Rodzaj = " + (int)rodzajWydruku
                    + " UNION ALL SELECT " + (int)procID + " AS ProcID, "
                    + kontID + " AS KontID, 1 AS Std, " // " X Procedura X Kontekst Standardowy
                    + sql
                    + "WHERE WdPZ_ProcID = " + (int)procID + " AND WdPZ_KontID = " + kontID
                    + " AND WdPZ_Standardowy = 1 AND WdZ_Rodzaj = " + (int)rodzajWydruku;

            // Procedure-level branches are added only when that level is not cached and the target
            // is a real context; with kontID 0 the first two branches already return the procedure
            // rows.
            if (!procedurySa && kontID != 0)
            {
                cmdText +=
                    " UNION ALL SELECT " + (int)procID + " AS ProcID, 0 AS KontID, 0 AS Std, " + //X Procedura
                    sql
                    + "WHERE WdPZ_ProcID = " + (int)procID + " AND WdPZ_KontID = " + 0
                    + " AND WdPZ_Standardowy = 0 AND WdZ_Rodzaj = " + (int)rodzajWydruku
                    + " UNION ALL SELECT " + (int)procID + " AS ProcID, 0 AS KontID, 1 AS Std, " + //X Procedura
                    sql
                    + "WHERE WdPZ_ProcID = " + (int)procID + " AND WdPZ_KontID = " + 0
                    + " AND WdPZ_Standardowy = 1 AND WdZ_Rodzaj = " + (int)rodzajWydruku;

            }
            if (!rootSa)
            {
                // Skipped when the target itself is the root, because the first two branches
                // already return the root rows.
                if(procID != default(ProcedureId) || kontID != 0)
                {
                    cmdText +=
                        " UNION ALL SELECT 0 AS ProcID, 0 AS KontID, 0 AS Std, " + //X ROOT
                        sql
                        + "WHERE WdPZ_ProcID = " + 0 + " AND WdPZ_KontID = " + 0
                        + " AND WdPZ_Standardowy = 0 AND WdZ_Rodzaj = " + (int)rodzajWydruku
                        + " UNION ALL SELECT 0 AS ProcID, 0 AS KontID, 1 AS Std, " + //X ROOT
                        sql
                        + "WHERE WdPZ_ProcID = " + 0 + " AND WdPZ_KontID = " + 0
                        + " AND WdPZ_Standardowy = 1 AND WdZ_Rodzaj = " + (int)rodzajWydruku;
                }

            }
            // ProcID DESC and KontID DESC put context rows first, then procedure rows, then root
            // rows. Within each level non-standard sets come before standard ones, then
            // attachments by Lp and set id, then prints by Lp and id. This keeps all rows of one
            // set attachment adjacent, which the grouping loop depends on.
            cmdText += " ORDER BY ProcID DESC, KontID DESC, Std, " /*X Najpierw Procedure i Konteksty z Procedurami i Konteksty bez Procedur, potem Zwykłe i Standardowe */
                      + "WdPZ_Lp, WdPZ_WdZID, " /* Najpierw Podłączenia, potem Wydruki */
                      + "WdPW_Lp, WdPW_WdrID";

            var dataTable = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(cmdText, true);

            // A manual index is used because the inner print loop advances i as well.
            int i = 0;
            int countRef = dataTable.Rows.Count;
            while (i < countRef)
            {
                DataRow dr = dataTable.Rows[i];
                // These four values (ProcID, KontID, Std, set id) form the group key that decides
                // which rows belong to one set attachment.
                int cmdProcID = GetIntValue(dr, "ProcID");
                int cmdKontID = GetIntValue(dr, "KontID");
                bool cmdStd = GetBoolField(dr, "Std");
                int wdZID = GetIntValue(dr, "WdPZ_WdZID");

                ZestawWydrukow zestawWydrukow = new ZestawWydrukow(cmdStd, wdZID, this);
                // Text such as 3,7, splits into 3, 7 and an empty piece; empty pieces are skipped,
                // giving [3, 7]. A null field becomes an empty string and yields an empty list.
                string[] ablokowaniOperatorzy = GetStringValue(dr, "WdZ_ZablokowaniOperatorzy").Split(',');
                zestawWydrukow.ZablokowaniOperatorzy = new List<int>();
                foreach (string operatorID in ablokowaniOperatorzy)
                {
                    if (operatorID.Length > 0)
                    {
                        zestawWydrukow.ZablokowaniOperatorzy.Add(Convert.ToInt32(operatorID));
                    }
                }

                PodlaczenieZestawuWydrukow zestawWR_procedurakonekst = new PodlaczenieZestawuWydrukow(cmdProcID, cmdKontID, zestawWydrukow, this, false);
                // Only the current row is skipped. Any further rows of the same set come back
                // through the outer loop one by one, each building and checking a new set.
                if (!zestawWR_procedurakonekst.ZestawWydrukow.DostepnyDlaOperatora)
                {
                    i++;
                    continue;
                }

                zestawWR_procedurakonekst.Warunek = GetStringValue(dr, "WdPZ_Warunek");
                zestawWR_procedurakonekst.Lp = GetIntValue(dr, "WdPZ_Lp");
                zestawWR_procedurakonekst.Edycja = GetStringValue(dr, "WdPZ_Edycja");

                try
                {
                    // The flag is set around the assignments and cleared in finally, so a failing
                    // conversion does not leave the set marked as loading.
                    zestawWydrukow.LadowanieDanych = true;
                    zestawWydrukow.Nazwa = GetStringValue(dr, "WdZ_Nazwa");
                    zestawWydrukow.Rodzaj = rodzajWydruku;
                    zestawWydrukow.WarunekPodstawowy = GetStringValue(dr, "WdZ_Warunek");
                    zestawWydrukow.WarunekAuto = GetStringValue(dr, "WdZ_WarunekAuto");
                    zestawWydrukow.KopiaEl = GetBoolField(dr, "WdZ_KopiaEl");
                    zestawWydrukow.KopiaElGdzie = (ArchiwumPlikuWynikowegoWydruku)GetIntValue(dr, "WdZ_KopiaElGdzie");
                    zestawWydrukow.PodpisCyfrowy = GetBoolField(dr, "WdZ_PodpisCyfrowy");
                    zestawWydrukow.Edycja = GetStringValue(dr, "WdZ_Edycja");
                }
                finally
                {
                    zestawWydrukow.LadowanieDanych = false;
                }

                // The set's print attachments are emptied before the rows of this group add them.
                zestawWydrukow.CzyscPodlaczeniaWydrukowRaw();

                
                // Consumes the consecutive rows of this group, one print per row; a set with no
                // prints has a null WdPW_WdrID and leaves the set empty.
                while(!Optima.Common.Helpers.CommonExtensions.IsNullOrDBNull(dr["WdPW_WdrID"]))
                {
                    int wdrID = GetIntValue(dr, "WdPW_WdrID");
                    // The print takes the standardness of its group row, the same Std value as the
                    // set.
                    Wydruk wydruk = new Wydruk(cmdStd, wdrID, this);

                    string[] blokoweOperatorzy = GetStringValue(dr, "Wdr_ZablokowaniOperatorzy").Split(',');
                    wydruk.ZablokowaniOperatorzy = new List<int>();
                    foreach (string operatorID in blokoweOperatorzy)
                    {
                        if (operatorID.Length > 0)
                        {
                            wydruk.ZablokowaniOperatorzy.Add(Convert.ToInt32(operatorID));
                        }
                    }
                    var podlaczenieWydruku = new PodlaczenieWydruku(zestawWydrukow, wydruk, this, false);
                    // A print not available to the operator is not attached, but its row is still
                    // consumed so the loop moves on.
                    if (podlaczenieWydruku.Wydruk.DostepnyDlaOperatora)
                    {
                        podlaczenieWydruku.Warunek = GetStringValue(dr, "WdPW_Warunek");
                        podlaczenieWydruku.Lp = GetIntValue(dr, "WdPW_Lp");
                        podlaczenieWydruku.Edycja = GetStringValue(dr, "WdPW_Edycja");

                        try
                        {
                            wydruk.LadowanieDanych = true;
                            // The set name is copied onto the print here, after the set's own
                            // fields were filled above.
                            wydruk.NazwaZestawu = zestawWydrukow.Nazwa;
                            wydruk.RpWID = GetIntValue(dr, "Wdr_RpWID");
                            wydruk.RpFID = GetIntValue(dr, "Wdr_RpFID");
                            wydruk.Nazwa = GetStringValue(dr, "Wdr_Nazwa");
                            wydruk.Rodzaj = rodzajWydruku;
                            wydruk.Typ = (TypWydruku)GetIntValue(dr, "Wdr_Typ");
                            wydruk.Podtyp = (PodtypWydruku)GetIntValue(dr, "Wdr_PodTyp");
                            wydruk.WarunekPodstawowy = GetStringValue(dr, "Wdr_Warunek");
                            wydruk.WarunekAuto = GetStringValue(dr, "Wdr_WarunekAuto");
                            wydruk.DomyslnyTypUrzadzenia = (UrzadzenieWydrukuTyp)GetIntValue(dr, "Wdr_DomyslnyTypUrzadzenia");
                            wydruk.DrukarkaDomyslnaDB = GetStringValue(dr, "Wdr_DrukarkaDomyslna");
                            wydruk.DomyslnyFormatEksportu = (UrzadzenieWydrukuFormatEksportu)GetIntValue(dr, "Wdr_DomyslnyFormatEksportu");
                            wydruk.WzorzecNazwyPlikuWynikowego = GetStringValue(dr, "Wdr_WzorzecNazwyPlikuWynikowego");
                            wydruk.LaczPDF = GetBoolField(dr, "Wdr_LaczPDF");
                            // The copy count is read as int and narrowed to short.
                            wydruk.IloscKopii = (short)GetIntValue(dr, "Wdr_IloscKopii");
                            wydruk.SortujKopie = GetBoolField(dr, "Wdr_SortujKopie");
                            wydruk.KopiaEl = GetBoolField(dr, "Wdr_KopiaEl");
                            wydruk.KopiaElGdzie = (ArchiwumPlikuWynikowegoWydruku)GetIntValue(dr, "Wdr_KopiaElGdzie");
                            wydruk.PodpisCyfrowy = GetBoolField(dr, "Wdr_PodpisCyfrowy");
                            wydruk.eTeczka = GetBoolField(dr, "Wdr_eTeczka");
                            wydruk.eTeczkaCzesc = GetIntValue(dr, "Wdr_eTeczkaCzesc");
                            wydruk.MarginesL = GetIntValue(dr, "Wdr_MarginesL");
                            wydruk.MarginesG = GetIntValue(dr, "Wdr_MarginesG");
                            wydruk.Duplex = ToDuplexMode(GetIntValue(dr, "Wdr_Duplex"));
                            wydruk.Eco = GetBoolField(dr, "Wdr_Eco");
                            wydruk.ZrodloDanychFirmy = (ZrodloDanychFirmyDlaWydrukow)GetIntValue(dr, "Wdr_ZrodloDanychFirmy");
                            wydruk.OdswiezDanePoWykonaniu = GetBoolField(dr, "Wdr_OdswiezDanePoWykonaniu");
                            wydruk.Wersja = GetStringValue(dr, "Wdr_Wersja");
                            wydruk.Autor = GetStringValue(dr, "Wdr_Autor");
                            wydruk.OpeZalID = GetIntValue(dr, "Wdr_OpeZalID");
                            wydruk.OpeZalKod = GetStringValue(dr, "Wdr_OpeZalKod");
                            wydruk.OpeZalNazwisko = GetStringValue(dr, "Wdr_OpeZalNazwisko");
                            wydruk.TS_Zal = GetDateField(dr, "Wdr_TS_Zal");
                            wydruk.OpeModID = GetIntValue(dr, "Wdr_OpeModID");
                            wydruk.OpeModKod = GetStringValue(dr, "Wdr_OpeModKod");
                            wydruk.OpeModNazwisko = GetStringValue(dr, "Wdr_OpeModNazwisko");
                            wydruk.TS_Mod = GetDateField(dr, "Wdr_TS_Mod");
                            wydruk.DaneStartoweZaladowane = true;
                        }
                        finally
                        {
                            wydruk.LadowanieDanych = false;
                        }

                        zestawWydrukow.DodajPodlaczenieWydrukuRaw(podlaczenieWydruku);
                    }
                    // Advances to the next row; at the end of the table the inner loop stops and
                    // the outer increment at the bottom ends the outer loop.
                    i++;
                    if(i >= countRef)
                    {
                        break;
                    }
                    dr = dataTable.Rows[i];
                    int newCmdProcID = GetIntValue(dr, "ProcID");
                    int newCmdKontID = GetIntValue(dr, "KontID");
                    bool newCmdStd = GetBoolField(dr, "Std");
                    int newWdZID = Convert.ToInt32(dr["WdPZ_WdZID"]);
                    // On a change of group key the index steps back one row so the outer i++ lands
                    // on the new group. Example: rows 0 to 2 belong to set A and row 3 to set B.
                    // After row 2, i becomes 3, the key differs, i returns to 2, and the outer
                    // increment resumes at 3.
                    if (newCmdProcID != cmdProcID || newCmdKontID != cmdKontID
                        || newCmdStd != cmdStd || newWdZID != wdZID)
                    {
                        i--;
                        break;
                    }
                }

                // Each group goes to the list of its level. Procedure-level and root-level rows
                // are added only when that level was missing from the cache, which matches the
                // UNION branches that fetched them.
                if (cmdKontID != 0)
                {
                    konteksty.Add(zestawWR_procedurakonekst);
                }
                else if (cmdProcID != 0 && cmdKontID == 0 && !procedurySa)
                {
                    procedury.Add(zestawWR_procedurakonekst);
                }
                else if (cmdProcID == 0 && cmdKontID == 0 && !rootSa)
                {
                    root.Add(zestawWR_procedurakonekst);
                }
                i++;
            }
            // The context entry is always stored, even as an empty list, so the next call for the
            // same node returns early at the first lookup.
            printCache.Add(keyKontekstu, konteksty);
            // The procedure and root lists are stored only when they were built here, so existing
            // cache entries are not replaced.
            if (!procedurySa)
            {
                printCache.Add(keyProcedury, procedury);
            }
            if (!rootSa)
            {
                printCache.Add(keyRoot, root);
            }
        }
        #endregion

        #region Metody prywatne

        /// <summary>
        /// Funkcja w celu odczytu danych z wiersza tabeli odpowiedniego typu
        /// </summary>
        /// <param name="pole">Nazwa kolumny tablicy, którą chcemy zwrócić</param>
        /// <returns>String wartości pola wydruku</returns>
        private string GetStringValue(DataRow dr, [Localizable(false)] string pole)
        {
            // DBNull or null becomes an empty string, which keeps the Split calls and string
            // properties above free of null checks.
            if (!Optima.Common.Helpers.CommonExtensions.IsNullOrDBNull(dr[pole]))
            {
                return Convert.ToString(dr[pole]);
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Funkcja w celu odczytu danych z wiersza tabeli odpowiedniego typu
        /// </summary>
        /// <param name="pole">Nazwa kolumny tablicy, którą chcemy zwrócić</param>
        /// <returns>Int wartości pola wydruku</returns>
        private int GetIntValue(DataRow dr, [Localizable(false)] string pole)
        {
            // DBNull or null reads as 0, so missing ids, margins and enum codes become 0. Other
            // values go through Convert.ToInt32, which throws on non-numeric text or values
            // outside the int range.
            if (!Optima.Common.Helpers.CommonExtensions.IsNullOrDBNull(dr[pole]))
            {
                return Convert.ToInt32(dr[pole]);
            }
            else
            {
                return 0;
            }
        }

        #endregion
    }
}

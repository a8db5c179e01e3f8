/*
 * Reads and writes mail templates of one template type in configuration database tables: the
 * template rows, their links to procedures, per-procedure default templates and an editing-lock
 * column that holds an operator code. The loading methods build per-procedure lists of
 * EMailTemplateLink objects and, when asked, store them in an EMailTemplatesCache keyed by
 * ProcedureId, where ProcedureId.Brak holds the links stored with procedure 0. The public write
 * methods first check the template's state (ID 0 means not yet saved, procedure -1 means no link)
 * and then run SQL text or stored procedures, some of them sharing one command and transaction so
 * that an insert and its link commit together. Saving changes goes through the editing lock: the
 * lock is released before and after the update, and a lock held by another operator ends in an
 * OptimaMessageException. Among the write paths, only default-template changes touch the cache,
 * resetting the cached default so that the next lookup reads it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Wydruki.EMail
{
    /// <summary>
    /// Keeps no database state of its own: each data method opens its own configuration connection
    /// (or reuses a caller's command) and closes it. The cache and the operator ID captured at
    /// construction are the only state kept between calls.
    /// </summary>
    public class EMailTemplatesRepository : IEMailTemplatesRepository
    {
        /// <summary>
        /// Shared store of link lists per procedure, loaded templates and default template IDs. A
        /// caller may hand it in, so several repositories can read and fill the same instance. Its
        /// templateType also decides this repository's TemplateType.
        /// </summary>
        EMailTemplatesCache cache;

        /// <summary>
        /// Because the type is read from the cache, the second constructor ignores its template
        /// argument whenever a non-null cache is passed: a cache built for type A makes the queries
        /// here filter on A.
        /// </summary>
        private TemplateType TemplateType { get { return cache.templateType; } }

        /// <summary>
        /// Captured once at construction and used only by GetDefaultTemplateID. The lock, unlock
        /// and parameter code read OptimaContext login data at call time instead, so after an
        /// operator change the two values can differ.
        /// </summary>
        int currentOperatorID; //ID aktualnie zalogowanego operatora

        /// <summary>
        /// Konstruktor klasy EMailTemplatesRepository
        /// </summary>
        /// <param name="template">Typ szablonu do cache</param>
        public EMailTemplatesRepository(TemplateType template)
        {
            // A fresh cache that no other repository shares fixes the template type for this
            // instance.
            cache = new EMailTemplatesCache(template);
            currentOperatorID = OptimaContext.Instance.LoginData.OperatorId;
        }

        /// <summary>
        /// Konstruktor klasy EMailTemplatesRepository
        /// </summary>
        /// <param name="cache">Referencja do cache</param>
        /// <param name="template">Typ szablonu do cache</param>
        public EMailTemplatesRepository(EMailTemplatesCache cache, TemplateType template)
        {
            // A null cache falls back to a private one of the given type. Otherwise the passed
            // instance is used as it is, and later loads here fill it for every holder.
            this.cache = cache ?? new EMailTemplatesCache(template);
            currentOperatorID = OptimaContext.Instance.LoginData.OperatorId;
        }

        /// <summary>
        /// Czyści cache szablonów informacji
        /// </summary>
        public void ClearCache()
        {
            if (cache != null)
            {
                // Replaces the instance rather than emptying it and keeps the same template type.
                // A caller or repository that still holds the previous cache instance keeps its
                // entries, and this repository stops sharing with it.
                cache = new EMailTemplatesCache(cache.templateType);
            }
        }

        /// <summary>
        /// Builds the root tree node from the links stored with procedure 0. The bool parameter
        /// named cache shadows the field, so the field is reached as this.cache throughout. With
        /// loadProcedures true, each procedure child is reloaded with the same caching choice.
        /// </summary>
        public EMailTemplatesTreeRoot LoadRootNode(bool loadProcedures, bool cache)
        {
            EMailTemplatesTreeRoot rootNode = new EMailTemplatesTreeRoot();

            // actProcId is ProcedureId.Brak, the key under which root-level links (procedure 0 in
            // the table) are cached. LoadProcedureNodeToCache stores those rows under the same
            // key.
            bool loadedFromCache = false;
            ProcedureId actProcId = ProcedureId.Brak;

            // The cache is consulted only when the caller asks for caching. With cache false the
            // table is always read and the cache is left untouched.
            if (cache)
            {
                // Only a null result counts as a miss, so a cached list that is empty is still a
                // hit and no query runs.
                IList<EMailTemplateLink> structure = this.cache.GetTemplateLinks(actProcId);
                if (structure != null)
                {
                    loadedFromCache = true;
                    rootNode.TemplateLinks = structure;
                }
            }
            if (!loadedFromCache)
            {
                using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand command = connection.CreateCommand();
                    // The outer join to the template table is there so that links can be sorted by
                    // template name. Only the link columns are read, and each template then loads
                    // its own start data.
                    command.CommandText = OptimaContext.Instance.Data.Query
                        .Select("MSzP_ProcID, MSzP_MSzID")
                        .From("CDN.MailSzablonyPodlaczenia LEFT OUTER JOIN CDN.MailSzablony ON MSz_MSzID = MSzP_MSzID")
                        .Where("MSzP_ProcID = 0 AND MSzP_Typ=" + ((int)TemplateType).ToString())
                        .OrderBy("MSz_Nazwa")
                        .ToString();
                    IDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        EMailTemplate template = new EMailTemplate(System.Convert.ToInt32(reader["MSzP_MSzID"]), this, TemplateType);
                        template.LoadStartData();
                        // Root links are created with procedure 0, matching the row filter, while
                        // the cache key used for them is Brak.
                        EMailTemplateLink templateLink = new EMailTemplateLink(0, template, this);
                        rootNode.TemplateLinks.Add(templateLink);
                    }
                    connection.Close();
                    // Lists loaded with cache false are never stored, so a later call with cache
                    // true still reads the database once.
                    if (cache)
                    {
                        this.cache.Add(actProcId, rootNode.TemplateLinks);
                    }
                }
            }
            if (loadProcedures)
            {
                // Replaces each Procedures entry, by index, with a node reloaded for the same
                // ProcID. If the new root has no procedures, the loop does nothing and only the
                // root links are returned.
                for (int i = 0; i < rootNode.Procedures.Count; i++)
                {
                    rootNode.Procedures[i] = LoadProcedureNode(rootNode.Procedures[i].ProcID, cache);
                }
            }
            return rootNode;
        }

        /// <summary>
        /// Same flow as LoadRootNode for one procedure. A cache hit on procID returns the cached
        /// links. Otherwise the links of this procedure and template type are read in template-name
        /// order and, when cache is true, stored under procID.
        /// </summary>
        public EMailTemplatesTreeProcedure LoadProcedureNode(ProcedureId procID, bool cache)
        {
            EMailTemplatesTreeProcedure node = new EMailTemplatesTreeProcedure(procID);
            bool loadedFromCache = false;
            ProcedureId actProcId = procID;
            if (cache)
            {
                IList<EMailTemplateLink> structure = null;
                structure = this.cache.GetTemplateLinks(actProcId);
                if (structure != null)
                {
                    loadedFromCache = true;
                    node.TemplateLinks = structure;
                }
            }
            if (!loadedFromCache)
            {
                using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbCommand command = connection.CreateCommand();
                    // Filters links on procID and this type, and sorts them by template name
                    // through the outer join, as LoadRootNode does for procedure 0.
                    command.CommandText = OptimaContext.Instance.Data.Query
                        .Select("MSzP_ProcID, MSzP_MSzID")
                        .From("CDN.MailSzablonyPodlaczenia LEFT OUTER JOIN CDN.MailSzablony ON MSz_MSzID = MSzP_MSzID")
                        .Where("MSzP_ProcID = " + ((int)procID).ToString() + " AND MSzP_Typ=" + ((int)TemplateType).ToString())
                        .OrderBy("MSz_Nazwa")
                        .ToString();
                    IDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        EMailTemplate template = new EMailTemplate(System.Convert.ToInt32(reader["MSzP_MSzID"]), this, TemplateType);
                        template.LoadStartData();
                        // Each link is given procID as an int, so its ProcID equals the value the
                        // rows were filtered on.
                        EMailTemplateLink templateLink = new EMailTemplateLink((int)procID, template, this);
                        node.TemplateLinks.Add(templateLink);
                    }
                    connection.Close();
                    if (cache)
                    {
                        this.cache.Add(actProcId, node.TemplateLinks);
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// Fills the cache for procID, and for the root if that list is missing, with a single
        /// query. It reads every template column from the rows instead of calling LoadStartData for
        /// each template. Lists already in the cache are kept untouched; only the missing ones are
        /// built and added.
        /// </summary>
        [Localizable(false)]
        public void LoadProcedureNodeToCache(ProcedureId procID)
        {
            ProcedureId actProcId = procID;
            IList<EMailTemplateLink> structure;
            bool foundProcOnStructure = this.cache.TryGetValue(actProcId, out structure);
            if (!foundProcOnStructure)
            {
                structure = new List<EMailTemplateLink>(); //tworzenie pustej struktury procedury, żeby na niej wstawić załadowane szablony i żeby zostały w cache
            }

            ProcedureId procMain = ProcedureId.Brak;
            IList<EMailTemplateLink> mainStructure;
            // The root list is looked up as well, so that the same round trip can also fill it
            // when it is missing.
            bool foundMainOnStructure = this.cache.TryGetValue(procMain, out mainStructure);
            if (!foundMainOnStructure)
            {
                mainStructure = new List<EMailTemplateLink>();
            }

            // Holds everything after the SELECT's first column, including FROM and the outer join
            // but no WHERE, so both halves of the UNION reuse it and append their own filter. The
            // trailing space is what separates it from the WHERE appended next.
            string dataColumns = "MSzP_MSzID, MSzP_Typ, MSz_Predefiniowany, MSz_Nazwa, MSz_Opis, MSz_Edycja, MSz_Temat, MSz_Tresc, MSz_TrescHTML, MSz_DO, MSz_DW, MSz_UDW, MSz_MKEID,"
                               + "MSz_OpeZalID, MSz_OpeZalKod, MSz_OpeZalNazwisko, MSz_TS_Zal, MSz_OpeModID, MSz_OpeModKod, MSz_OpeModNazwisko, MSz_TS_Mod "
                               + "FROM cdn.MailSzablonyPodlaczenia LEFT OUTER JOIN cdn.MailSzablony ON MSz_MSzID = MSzP_MSzID ";
            // ProcID is a constant column naming the procedure each half selected for, so after
            // the UNION ALL the rows can be sorted into the procedure list or the root list.
            // Example: procID 12 with no cached root gives SELECT ProcID = 12, ... WHERE
            // MSzP_ProcID = 12 AND MSzP_Typ=t UNION ALL SELECT ProcID = 0, ... WHERE MSzP_ProcID =
            // 0 AND MSzP_Typ=t ORDER BY ProcID DESC, MSz_Nazwa.
            string commandText = "SELECT ProcID = " + ((int)procID).ToString() + ", " + dataColumns + "WHERE MSzP_ProcID = " + ((int)procID).ToString() + " AND MSzP_Typ=" + ((int)TemplateType).ToString();
            // The root half is appended only when the root list is missing, so a cached root adds
            // no extra rows to the result.
            if (!foundMainOnStructure)
            {
                // This part filters on the same template type, so procedure 0 receives only links
                // of this type.
                commandText += " UNION ALL SELECT ProcID = 0, " + dataColumns + "WHERE MSzP_ProcID = 0 AND MSzP_Typ=" + ((int)TemplateType).ToString();
            }
            // Descending ProcID puts a positive procedure's rows before the root rows. Each group
            // is ordered by template name, and that is the order in which the rows are added to
            // their lists.
            commandText += " ORDER BY ProcID DESC, MSz_Nazwa";
            // The whole result is loaded into a DataTable, and the GetField helpers turn NULL
            // columns into empty strings, 0 or DateTime.MinValue. So a link whose template columns
            // come back NULL from the outer join still yields a link, with an empty name.
            DataTable data = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(commandText, false);
            foreach (DataRow row in data.Rows)
            {
                // The constant ProcID column is read here, not MSzP_ProcID, so the value tells
                // which half of the UNION produced the row.
                int procIDFromRow = this.GetFieldIntValue(row, "ProcID");
                EMailTemplate template = new EMailTemplate(this.GetFieldIntValue(row, "MSzP_MSzID"), this, TemplateType);
                EMailTemplateLink link = new EMailTemplateLink(procIDFromRow, template, this);
                // LoadingData is held true for the whole block of assignments and reset
                // afterwards, the same bracketing LoadTemplateData uses around its reads.
                template.LoadingData = true;
                template.Predefiniowany = this.GetFieldIntValue(row, "MSz_Predefiniowany");
                template.Name = this.GetFieldStringValue(row, "MSz_Nazwa");
                template.Description = this.GetFieldStringValue(row, "MSz_Opis");
                template.Subject = this.GetFieldStringValue(row, "MSz_Temat");
                template.Body = this.GetFieldStringValue(row, "MSz_Tresc");
                template.BodyHTML = this.GetFieldStringValue(row, "MSz_TrescHTML");
                template.Do = this.GetFieldStringValue(row, "MSz_DO");
                template.Dw = this.GetFieldStringValue(row, "MSz_DW");
                template.Udw = this.GetFieldStringValue(row, "MSz_UDW");
                template.DefaultMKEID = this.GetFieldIntValue(row, "MSz_MKEID");
                template.EditedBy = this.GetFieldStringValue(row, "MSz_Edycja");

                template.OpeZalID = this.GetFieldIntValue(row, "MSz_OpeZalID");
                template.OpeZalKod = this.GetFieldStringValue(row, "MSz_OpeZalKod");
                template.OpeZalNazwisko = this.GetFieldStringValue(row, "MSz_OpeZalNazwisko");
                template.TS_Zal = this.GetFieldDateTimeValue(row, "MSz_TS_Zal");

                template.OpeModID = this.GetFieldIntValue(row, "MSz_OpeModID");
                template.OpeModKod = this.GetFieldStringValue(row, "MSz_OpeModKod");
                template.OpeModNazwisko = this.GetFieldStringValue(row, "MSz_OpeModNazwisko");
                template.TS_Mod = this.GetFieldDateTimeValue(row, "MSz_TS_Mod");

                template.LoadingData = false;
                // Rows are routed by their ProcID and go to a list only when that list was built
                // here. Rows that belong to an already cached list are read and then dropped.
                if (procIDFromRow != 0 && !foundProcOnStructure)
                {
                    structure.Add(link);
                }
                else if (procIDFromRow == 0 && !foundMainOnStructure)
                {
                    mainStructure.Add(link);
                }
            }
            // Only lists built here are added, so this method never replaces a list that is
            // already in the cache.
            if (!foundProcOnStructure)
            {
                this.cache.Add(actProcId, structure);
            }
            if (!foundMainOnStructure)
            {
                this.cache.Add(procMain, mainStructure);
            }
        }

        /// <summary>
        /// Laduje dane szablonu
        /// </summary>
        /// <param name="template">Szablon wymagajacy zaladowania</param>
        /// <param name="full">Flaga okreslajaca czy szablon ma zostac zaladowany calkowicie</param>
        public void LoadTemplateData(EMailTemplate template, bool full)
        {
            // A cached copy fills only Name and Predefiniowany and returns when full is false;
            // a full load always reads the database.
            EMailTemplate cacheTemplate = this.cache.LoadTemplate(template);
            if (cacheTemplate != null && !full)
            {
                template.LoadingData = true;
                template.Name = cacheTemplate.Name;
                template.Predefiniowany = cacheTemplate.Predefiniowany;
                template.LoadingData = false;
                return;
            }

            // Fills the passed template in place and returns nothing, so callers read the loaded
            // values from the same object they passed in.
            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                // The short column set serves the non-full load and the type check; a full load
                // adds the text, address and operator columns.
                string columns = "MSz_Nazwa, MSz_Typ, MSz_Predefiniowany";
                if (full)
                {
                    // IsNull turns missing texts into empty strings so the string casts below
                    // work; MSz_DO, MSz_DW, MSz_UDW and the operator code, name and date columns
                    // have no such default and are converted below so that a NULL is accepted.
                    columns += ", MSz_Opis = IsNull(MSz_Opis, ''), MSz_Temat = IsNull(MSz_Temat, ''), MSz_Tresc = IsNull(MSz_Tresc, ''), MSz_TrescHTML = IsNull(MSz_TrescHTML, ''), MSz_DO, MSz_DW, MSz_UDW, MSz_MKEID, MSz_Edycja = IsNull(MSz_Edycja, ''), "
                               + "MSz_OpeZalId = IsNull(MSz_OpeZalId, 0), MSz_OpeZalKod, MSz_OpeZalNazwisko, MSz_TS_Zal, "
                               + "MSz_OpeModId = IsNull(MSz_OpeModId, 0), MSz_OpeModKod, MSz_OpeModNazwisko, MSz_TS_Mod";
                }
                IDbCommand command = connection.CreateCommand();

                command.CommandText = OptimaContext.Instance.Data.Query
                    .Select(columns)
                    .From("CDN.MailSzablony")
                    .Where(string.Format("MSz_MSzID = {0}", template.ID))
                    .ToString();
                IDataReader reader = command.ExecuteReader();
                // An unknown ID reads no rows and leaves the template's properties as they were.
                while (reader.Read())
                {
                    template.LoadingData = true;
                    template.Name = (string)reader["MSz_Nazwa"];
                    template.Predefiniowany = reader.GetSafeInt32("MSz_Predefiniowany");
                    // A row whose MSz_Typ differs from the template's type throws
                    // InvalidOperationException before any full-load column is read.
                    if (template.Templatetype != (int)reader["MSz_Typ"])
                    {
                        throw new System.InvalidOperationException(Properties.Resources.EMailTemplatesRepository_Niezgodny_typ_szablonu);
                    }
                    if (full)
                    {
                        template.Description = (string)reader["MSz_Opis"];
                        template.Subject = (string)reader["MSz_Temat"];
                        template.Body = (string)reader["MSz_Tresc"];
                        template.BodyHTML = (string)reader["MSz_TrescHTML"];
                        template.Do = Convert.ToString(reader["MSz_Do"]);
                        template.Dw = Convert.ToString(reader["MSz_DW"]);
                        template.Udw = Convert.ToString(reader["MSz_UDW"]);
                        template.DefaultMKEID = Convert.ToInt32(reader["MSz_MKEID"]);
                        template.EditedBy = (string)reader["MSz_Edycja"];

                        template.OpeZalID = Convert.ToInt32(reader["MSz_OpeZalID"]);
                        template.OpeZalKod = Convert.ToString(reader["MSz_OpeZalKod"]);
                        template.OpeZalNazwisko = Convert.ToString(reader["MSz_OpeZalNazwisko"]);
                        // A NULL timestamp becomes DateTime.MinValue, the same value
                        // GetFieldDateTimeValue gives in LoadProcedureNodeToCache.
                        template.TS_Zal = DBNull.Value.Equals(reader["MSz_TS_Zal"]) ? System.DateTime.MinValue : Convert.ToDateTime(reader["MSz_TS_Zal"]);

                        template.OpeModID = Convert.ToInt32(reader["MSz_OpeModID"]);
                        template.OpeModKod = Convert.ToString(reader["MSz_OpeModKod"]);
                        template.OpeModNazwisko = Convert.ToString(reader["MSz_OpeModNazwisko"]);
                        template.TS_Mod = DBNull.Value.Equals(reader["MSz_TS_Mod"]) ? System.DateTime.MinValue : Convert.ToDateTime(reader["MSz_TS_Mod"]);
                    }
                    template.LoadingData = false;
                }
            }
            // A template not yet cached is cached after loading whether or not the ID was found.
            if (cacheTemplate == null)
            {
                this.cache.AddTemplate(template);
            }
        }

        /// <summary>
        /// Pobranie listy szablonów powiązanych z procedurą
        /// </summary>
        /// <param name="ProcId">ID procedury w której są szablony</param>
        /// <param name="loadUnlinked">Czy załadować szablony nie podłączone do żadnej procedury</param>
        /// <param name="loadLinked">Czy załadować szablony podłączone do podanej procedury</param>
        /// <returns>List<EMailTemplate></returns>
        [Localizable(false)]
        public List<EMailTemplate> LoadTemplateList(int ProcId, bool loadUnlinked, bool loadLinked)
        {
            // Returns templates with only ID and Name set; the two flags decide which templates
            // are returned.
            List<EMailTemplate> TemplateList = new List<EMailTemplate>();
            string sWhere = string.Empty;
            string SQL = string.Empty;
            // With neither flag there is nothing to select, so no query runs and an empty list
            // comes back.
            if (!loadUnlinked && !loadLinked)
            {
                return new List<EMailTemplate>();
            }
            // With both flags, every template that has at least one link of this type is returned,
            // once each thanks to DISTINCT, whichever procedure it is linked to. Applying & to two
            // bools gives the same result as &&.
            if (loadUnlinked & loadLinked)
            {
                SQL = OptimaContext.Instance.Data.Query
                    .Select("DISTINCT MSz_MSzID, MSz_Nazwa")
                    .From("CDN.MailSzablony, CDN.MailSzablonyPodlaczenia")
                    .Where("MSz_MSzID = MSzP_MSzID AND MSzP_Typ=" + ((int)TemplateType).ToString())
                    .ToString();
            }
            else
            {
                if (loadUnlinked)
                {
                    // Unlinked only: templates that are linked somewhere in this type but have no
                    // link row to ProcId. The subquery checks links of any type, and without
                    // DISTINCT a template comes back once per link. Example: template 5 linked to
                    // procedures 2 and 3; with ProcId 3 it is excluded, with ProcId 4 it is listed
                    // twice.
                    SQL = "SELECT MSz_MSzID, MSz_Nazwa FROM CDN.MailSzablony , CDN.MailSzablonyPodlaczenia WHERE MSz_MSzID = MSzP_MSzID AND MSzP_Typ=" + ((int)TemplateType).ToString() + " AND MSz_MSzID NOT IN " + "(Select MSzP_MSzID from CDN.MailSzablonyPodlaczenia where MSzP_ProcID = " + ProcId + ")";
                }
                if (loadLinked)
                {
                    // Linked only: one row per link of this template type to ProcId. When both
                    // flags are false this branch is never reached, because of the early return
                    // above.
                    sWhere = " AND (MSzP_ProcID = " + ProcId + ")";
                    SQL = OptimaContext.Instance.Data.Query
                        .Select("MSz_MSzID, MSz_Nazwa")
                        .From("CDN.MailSzablony, CDN.MailSzablonyPodlaczenia")
                        .Where("MSz_MSzID = MSzP_MSzID " + sWhere + " AND MSzP_Typ=" + ((int)TemplateType).ToString())
                        .ToString();
                }
            }
            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {

                IDbCommand command = connection.CreateCommand();
                command.CommandText = SQL;
                IDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Columns are read by position: 0 is MSz_MSzID and 1 is MSz_Nazwa in every SQL
                    // variant built above.
                    EMailTemplate template = new EMailTemplate((int)reader[0], this, TemplateType);
                    template.Name = (string)reader[1];
                    TemplateList.Add(template);
                }
            }
            return TemplateList;
        }
        /// <summary>
        /// Pobranie listy szablonów niepowiązanych z procedurami
        /// </summary>
        /// <returns>List<EMailTemplate></returns>
        [Localizable(false)]
        public List<EMailTemplate> LoadUnlinkedTemplateList()
        {
            // Unlike LoadTemplateList, the type filter here is on the template row itself, since
            // these templates have no link row to carry a type. The NOT IN subquery counts links
            // of any type, so a template linked only under another type is left out.
            List<EMailTemplate> TemplateList = new List<EMailTemplate>();
            string SQL = string.Empty;
            // Templates of this type that have no row in the link table.
            SQL = "SELECT MSz_MSzID, MSz_Nazwa FROM CDN.MailSzablony WHERE MSz_Typ =" + ((int)TemplateType).ToString() + " AND MSz_MSzID NOT IN " + "(Select MSzP_MSzID from CDN.MailSzablonyPodlaczenia)";
            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = SQL;
                IDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    EMailTemplate template = new EMailTemplate((int)reader[0], this, TemplateType);
                    template.Name = (string)reader[1];
                    TemplateList.Add(template);
                }
            }
            return TemplateList;
        }

        /// <summary>
        /// Returns one display path per link of this template in this type, each of the form ROOT /
        /// PROC: [name], where name is what AnalizyWydrukiService gives for the link's procedure
        /// ID. A template without links yields an empty list.
        /// </summary>
        public IList<string> LoadLinkPaths(EMailTemplate template)
        {
            IList<string> fList = new List<string>();

            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = OptimaContext.Instance.Data.Query
                    .Select("MSzP_ProcID")
                    .From("CDN.MailSzablonyPodlaczenia")
                    .Where(string.Format("MSzP_MSzID = {0}", template.ID)
                    + " AND MSzP_Typ=" + ((int)TemplateType).ToString())
                    .ToString();
                IDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    string locPath = string.Empty;
                    int ProcID = Convert.ToInt32(reader["MSzP_ProcID"]);
                    AnalizyWydrukiService servAnalWydr = new AnalizyWydrukiService(OptimaContext.Instance);
                    string procName = servAnalWydr.PobierzNazweProcedury(ProcID);
                    locPath = "ROOT / PROC: [" + procName + "]";
                    fList.Add(locPath);
                }
            }
            return fList;
        }

        /// <summary>
        /// Zapisuje odpowiednio do stanu szablonu (dodanie lub zmiana danych szablonu)
        /// </summary>
        /// <param name="template"></param>
        public void SaveTemplate(EMailTemplate template)
        {
            // ID 0 marks a template that was never saved: it is inserted with no link (-1). Any
            // other ID updates the stored row through the editing-lock checks.
            if (template.ID == 0)
            {
                SaveTemplateAs(template, -1);
            }
            else
            {
                SaveTemplateChanges(template);
            }
        }

        /// <summary>
        /// Zapisuje zmiany w szablonie informacji w bazie danych oraz umieszcza go z podanej procedurze
        /// </summary>
        /// <param name="template">Szablon przeznaczony do zapisu</param>
        /// <param name="procID">ID procedury, do ktorej szablon ma zostac przypisany</param>
        public void SaveAndLinkTemplate(EMailTemplate template, int procID)
        {
            // Always takes the insert path, so a template that already has an ID fails the check
            // in SaveTemplateAs. The insert and the link run in one transaction.
            SaveTemplateAs(template, procID);
        }

        public EMailTemplateLink LinkTemplate(EMailTemplate template, int procID)
        {
            // A null command makes LinkTemplateS open and commit its own transaction. The returned
            // link object is new, and the cached link lists are left as they were.
            LinkTemplateS(template, procID, null);
            return new EMailTemplateLink(procID, template, this);
        }

        public void UnlinkTemplate(EMailTemplate template, int procID)
        {
            // Also runs on its own connection; the cached link lists are not updated here either.
            UnlinkTemplateS(template, procID, null);
        }

        public EMailTemplateLink RelinkTemplate(EMailTemplateLink templateLink, int procID)
        {
            // Returns the same link object it was given, with its ProcID moved to procID.
            return RelinkTemplateLink(templateLink, procID);
        }

        /// <summary>
        /// Usuwa szablon informacji z bazy danych
        /// </summary>
        /// <param name="template">Szablon, ktory ma byc usuniety</param>
        public void RemoveTemplate(EMailTemplate template)
        {
            // Deletes only the template row; nothing here removes cached links or cached
            // templates.
            RemoveTemplateFromDatabase(template);
        }

        public void SwapDefaultTemplateForGivenUser(EMailTemplateLink templateLink, int opeID)
        {
            // Per-operator default: DefineDefaultForGiven toggles or sets the default row for
            // opeID at the link's procedure.
            DefineDefaultForGiven(templateLink, true, opeID);
        }

        public void SwapDefaultTemplateForGeneralUser(EMailTemplateLink templateLink)
        {
            // Operator 0 stands for the default shared by all operators, the same value
            // GetDefaultTemplateID queries for the general default.
            DefineDefaultForGiven(templateLink, false, 0);
        }

        /// <summary>
        /// Resolves the default template ID for procID in this type. The current operator's own
        /// default is preferred over the all-operators one, and the ProcedureId.Brak defaults are
        /// used when procID has neither. 0 means no default, and the answer is cached either way.
        /// </summary>
        [Localizable(false)]
        public int GetDefaultTemplateID(ProcedureId procID)
        {
            int result = 0;

            // -1 is the cache's not-known marker. Any other value, including 0, is returned
            // without a query.
            int id = this.cache.GetDefaultTemplateID(procID);
            if (id != -1)
            {
                result = id;
                return result;
            }

            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand command = connection.CreateCommand();

                // MSzD_Typ is fixed to this type. The [procID] and [opeID] placeholders are filled
                // four times to produce the operator and all-operator conditions, once for procID
                // and once for Brak.
                string whereCond = "MSzD_ProcID = [procID] AND MSzD_OpeID = [opeID] AND MSzD_Typ = " + ((int)TemplateType).ToString();
                string whereCondCurOp = NormalizeWhereCondition(whereCond, procID, currentOperatorID);
                string whereCondAllOp = NormalizeWhereCondition(whereCond, procID, 0);
                string whereCondCurOpNoProc = NormalizeWhereCondition(whereCond, ProcedureId.Brak, currentOperatorID);
                string whereCondAllOpNoProc = NormalizeWhereCondition(whereCond, ProcedureId.Brak, 0);
                // The IF chooses between two whole SELECT pairs. If procID has a row for the
                // current operator or for operator 0, both kinds are read for procID; otherwise
                // both kinds are read for Brak. ForOperator tags which kind each row is.
                string sqlTemplate = "IF EXISTS (SELECT * FROM cdn.MailSzablonyDomyslne WHERE [whereCurOp]) OR EXISTS (SELECT * FROM cdn.MailSzablonyDomyslne WHERE [whereAllOp]) " +
                    "SELECT MSzD_MSzID, ForOperator = 1 FROM cdn.MailSzablonyDomyslne WHERE [whereCurOp] " +
                    " UNION " +
                    "SELECT MSzD_MSzID, ForOperator = 0 FROM cdn.MailSzablonyDomyslne WHERE [whereAllOp]";
                string sqlWithProc = sqlTemplate.Replace("[whereCurOp]", whereCondCurOp).Replace("[whereAllOp]", whereCondAllOp);
                string sqlNoProc = sqlTemplate.Replace("[whereCurOp]", whereCondCurOpNoProc).Replace("[whereAllOp]", whereCondAllOpNoProc);
                command.CommandText = sqlWithProc + " ELSE " + sqlNoProc;

                IDataReader reader = command.ExecuteReader();
                // An operator row stops the loop; otherwise the last nonzero general row wins.
                // Trace: rows (9,0) then (7,1) give 9, then 7 and a stop, so 7; rows (7,1) then
                // (9,0) stop at 7; only (9,0) gives 9; no rows leave 0. So an operator default
                // beats a general one in whatever order the UNION returns them.
                while (reader.Read())
                {
                    int templateID = Convert.ToInt32(reader["MSzD_MSzID"]);
                    bool forOperator = Convert.ToBoolean(reader["ForOperator"]);
                    if (templateID != 0)
                    {
                        EMailTemplate template = new EMailTemplate(templateID, this, TemplateType);
                        result = template.ID;
                        if (forOperator)
                        {
                            break;
                        }
                    }
                }
                connection.Close();
            }

            // 0 is cached too, so a procedure without a default is not queried again until
            // DefineDefaultForGiven resets the entry or the cache is replaced.
            this.cache.AddDefault(procID, result);
            return result;
        }

        /// <summary>
        /// Fills the [procID] and [opeID] placeholders by plain text replacement. Example: for a
        /// procID whose int value is 12 and opeID 0, MSzD_ProcID = [procID] AND MSzD_OpeID =
        /// [opeID] becomes MSzD_ProcID = 12 AND MSzD_OpeID = 0.
        /// </summary>
        private string NormalizeWhereCondition(string cond, ProcedureId procID, int opeID)
        {
            return cond.Replace("[procID]", ((int)procID).ToString()).Replace("[opeID]", opeID.ToString());
        }

        /// <summary>
        /// Returns the code of operator id, or an empty string when no operator row matches; only
        /// the first row is read.
        /// </summary>
        public string LoadOperatorCode(int id)
        {
            string code = string.Empty;
            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = OptimaContext.Instance.Data.Query
                    .Select("Ope_Kod")
                    .From("CDN.Operatorzy")
                    .Where(string.Format("Ope_OpeID = {0}", id))
                    .ToString();
                IDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    code = Convert.ToString(reader["Ope_Kod"]);
                    break;
                }
            }
            return code;
        }

        /// <summary>
        /// Reverse of LoadOperatorCode: returns the ID for kod, or 0 when no operator has that
        /// code. Apostrophes in kod are doubled before it goes into the quoted literal.
        /// </summary>
        public int LoadOperatorID(string kod)
        {
            int id = 0;
            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = OptimaContext.Instance.Data.Query
                    .Select("Ope_OpeID")
                    .From("CDN.Operatorzy")
                    .Where("Ope_Kod = '" + SqlUserParametrNormalizer(kod) + "'")
                    .ToString();
                IDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    id = Convert.ToInt32(reader["Ope_OpeID"]);
                    break;
                }
            }
            return id;
        }

        /// <summary>
        /// Zapisuje szablon do bazy danych pod nowym unikalnym identyfikatorem oraz ustawia mu podlaczenie
        /// </summary>
        /// <param name="template">Szablon wymagajacy zapisu do bazy danych</param>
        /// <param name="procID">identyfikator procedury do ktorej ma zostac podlaczony szablon</param>
        private void SaveTemplateAs(EMailTemplate template, int procID)
        {
            // Runs the insert procedure and, for a procID other than -1, the link insert on the
            // same command and transaction, so either both are committed or neither is.
            CheckIfAddTemplatePossible(template);
            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbTransaction transaction = connection.BeginTransaction();
                IDbCommand command = connection.CreateCommand();
                command.Transaction = transaction;

                try
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "[CDN].[MailSzablon_Dodaj]";
                    IDbDataParameter parameter = command.CreateParameter();
                    // @Szablon_ID is added first as an output parameter. Its -1 is only a starting
                    // value and is replaced by the new row's ID after execution.
                    parameter.ParameterName = "@Szablon_ID";
                    parameter.Value = -1;
                    parameter.Direction = ParameterDirection.Output;
                    command.Parameters.Add(parameter);

                    // EditedBy is cleared before the parameters are built, so the new row is
                    // stored with no editing lock.
                    template.EditedBy = string.Empty;
                    AddCommandParameters(template, command, true);

                    command.ExecuteScalar();
                    template.ID = Convert.ToInt32(parameter.Value); ;

                    // The command switches to plain text so that LinkTemplateS can reuse it,
                    // together with its connection and transaction, for the link INSERT.
                    command.CommandType = CommandType.Text;

                    if (procID != -1)
                    {
                        LinkTemplateS(template, procID, command);
                    }

                    transaction.Commit();
                }
                catch (System.Exception)
                {
                    // On any failure the ID goes back to 0, so the template still counts as
                    // unsaved and a retry takes the insert path again. The inner throw lands in
                    // the nested catch, which closes the connection and rethrows the original
                    // exception. If Rollback itself throws, that exception is the one that
                    // propagates.
                    template.ID = 0;
                    try
                    {
                        transaction.Rollback();
                        throw;
                    }
                    catch (System.Exception)
                    {
                        connection.Close();
                        throw;
                    }
                }
                connection.Close();
            }

        }

        /// <summary>
        /// Zapisuje zmiany szablonu w bazie danych
        /// </summary>
        /// <param name="template">Szablon dla ktorego nalezy dokonac zmian</param>
        private void SaveTemplateChanges(EMailTemplate template)
        {
            // Updates an already saved template. The first UnlockTemplateEditing releases this
            // operator's lock (any lock, for an admin) and reports whether someone else still
            // holds it. The update runs only when nobody else does or the user is an admin.
            CheckIfChgTemplatePossible(template);
            bool wasEditedBy = false;
            bool templateIsNotLocked = false;
            string userCode = string.Empty;
            // templateIsNotLocked becomes true exactly when the unlock call returns false, that
            // is, when another operator's code is still in MSz_Edycja; userCode then holds that
            // code.
            if (!UnlockTemplateEditing(template, out userCode))
            {
                templateIsNotLocked = true;
            }
            if ((!templateIsNotLocked) || OptimaContext.Instance.LoginData.IsAdmin)
            {
                using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
                {
                    IDbTransaction transaction = connection.BeginTransaction();
                    IDbCommand command = connection.CreateCommand();
                    command.Transaction = transaction;

                    try
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandText = "[CDN].[MailSzablon_Zmien]";

                        // As in SaveTemplateAs, EditedBy is sent empty, so a successful change
                        // also leaves the row without an editing lock.
                        template.EditedBy = string.Empty;
                        AddCommandParameters(template, command, false);

                        // @res and @errorText come back from the procedure. Because of the Size
                        // set below, @errorText is read as at most 20 characters.
                        IDbDataParameter parameter = command.CreateParameter();
                        parameter.ParameterName = "@res";
                        parameter.Value = -1;
                        parameter.Direction = ParameterDirection.Output;
                        command.Parameters.Add(parameter);

                        IDbDataParameter parameter1 = command.CreateParameter();
                        parameter1.ParameterName = "@errorText";
                        parameter1.Value = "";
                        parameter1.DbType = DbType.String;
                        parameter1.Size = 20;
                        parameter1.Direction = ParameterDirection.Output;
                        command.Parameters.Add(parameter1);

                        command.ExecuteScalar();

                        // Any @res other than 1 rolls the change back and marks the save as
                        // refused; a result of 1 commits it.
                        if (System.Convert.ToInt32(parameter.Value) != 1)
                        {
                            wasEditedBy = true;
                            userCode = parameter1.Value.ToString();

                            transaction.Rollback();
                            connection.Close();
                        }
                        else
                        {
                            command.CommandType = CommandType.Text;
                            transaction.Commit();
                        }
                    }
                    catch (System.Exception)
                    {
                        try
                        {
                            transaction.Rollback();
                            throw;
                        }
                        catch (System.Exception)
                        {
                            connection.Close();
                            throw;
                        }
                    }
                }
            }

            // Runs after either branch, releases the lock again and reassigns userCode. The two
            // exceptions below report the code that this call reads back.
            UnlockTemplateEditing(template, out userCode);

            // Both refusals raise the same message 957 with the operator code. A refused update is
            // checked before a lock held by someone else.
            if (wasEditedBy != false)
            {
                throw new OptimaMessageException((OptimaMessageId)957, new MessageParameter("Operator", userCode));
            }
            if (templateIsNotLocked != false)
            {
                throw new OptimaMessageException((OptimaMessageId)957, new MessageParameter("Operator", userCode));
            }
        }

        /// <summary>
        /// Laczy szablon z dana procedura w bazie danych
        /// </summary>
        /// <param name="template">Szablon przeznaczony do dodania podlaczenia</param>
        /// <param name="procID">Identyfikator procedury do ktorej szablon ma zostac podlaczony</param>
        private void LinkTemplateS(EMailTemplate template, int procID, IDbCommand command)
        {
            // With a null command it opens a connection and a transaction, then commits and closes
            // them itself. With a caller's command it runs the INSERT on that command, its
            // connection and whatever transaction it carries, and leaves commit, rollback and
            // closing to the caller.
            CheckIfLinkTemplatePossible(template, procID);

            IDbConnection connection = null;
            IDbCommand dependCommand = null;
            if (command == null)
            {
                connection = OptimaContext.Instance.Data.CreateConfigConnection();
            }
            else
            {
                // Reusing the caller's connection keeps the insert inside the caller's open
                // transaction.
                connection = command.Connection;
            }

            IDbTransaction transaction = null;

            if (command == null)
            {
                transaction = connection.BeginTransaction();
                dependCommand = connection.CreateCommand();
                dependCommand.Transaction = transaction;
            }
            else
            {
                dependCommand = command;
            }

            try
            {
                // Adds one link row per call: procedure, template ID and this repository's type.
                // Example: procID 12, template 5 and type value t give VALUES (12, 5, t).
                dependCommand.CommandText = "INSERT INTO cdn.MailSzablonyPodlaczenia (MSzP_ProcID, MSzP_MSzID, MSzP_Typ) VALUES (" + procID + ", " + template.ID + ", " + ((int)TemplateType).ToString() + ")";
                dependCommand.ExecuteScalar();

                if (command == null)
                {
                    transaction.Commit();
                }
            }
            catch (System.Exception)
            {
                // Same nested rethrow as in SaveTemplateAs, but rollback and close are skipped for
                // a caller's command, so the caller's transaction decides the outcome.
                try
                {
                    if (command == null)
                    {
                        transaction.Rollback();
                    }
                    throw;
                }
                catch (System.Exception)
                {
                    if (command == null)
                    {
                        connection.Close();
                    }
                    throw;
                }
            }

            if (command == null)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Odlacza szablon od danej procedury w bazie danych
        /// </summary>
        /// <param name="template">Szablon przeznaczony do odlaczenia</param>
        /// <param name="procID">Identyfikator procedury od ktorej szablon ma zostac odlaczony</param>
        private void UnlinkTemplateS(EMailTemplate template, int procID, IDbCommand command)
        {
            // Deletes the link row for this procedure, template and type. On its own connection no
            // transaction is opened; with a caller's command, the delete joins the caller's
            // transaction. A missing link matches no rows and raises nothing.
            CheckIfUnlinkTemplatePossible(template, procID);

            IDbConnection connection = null;
            IDbCommand dependCommand = null;

            if (command == null)
            {
                connection = OptimaContext.Instance.Data.CreateConfigConnection();
            }
            else
            {
                connection = command.Connection;
            }

            if (command == null)
            {
                dependCommand = connection.CreateCommand();
            }
            else
            {
                dependCommand = command;
            }

            dependCommand.CommandText = "DELETE FROM cdn.MailSzablonyPodlaczenia WHERE MSzP_ProcID = " + procID + " AND MSzP_MSzID = " + template.ID + " AND MSzP_Typ = " + ((int)TemplateType).ToString();
            dependCommand.ExecuteScalar();

            if (command == null)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Zmienia szablon powiazany z dana procedura na nowa procedura
        /// </summary>
        /// <param name="templateLink">Link do szablonu na ktorym maja nastapic zmiany</param>
        /// <param name="procID">Identyfikator procedury do ktorej szablon od teraz ma zostac podlaczony</param>
        /// <returns>Link do szablonu po wykonanej operacji</returns>
        private EMailTemplateLink RelinkTemplateLink(EMailTemplateLink templateLink, int procID)
        {
            // Moves a link in one transaction: a delete at the old procedure and an insert at the
            // new one, both on the shared command. Example: a link at procedure 3 relinked to 8
            // deletes (3, id, type), inserts (8, id, type) and sets the link's ProcID to 8.
            CheckIfRelinkTemplatePossible(templateLink, procID);

            EMailTemplate template = templateLink.Template;
            int oldProcID = templateLink.ProcID;

            IDbConnection connection = null;
            IDbCommand command = null;

            connection = OptimaContext.Instance.Data.CreateConfigConnection();

            IDbTransaction transaction = null;

            transaction = connection.BeginTransaction();
            command = connection.CreateCommand();
            command.Transaction = transaction;
            try
            {
                UnlinkTemplateS(template, oldProcID, command);
                LinkTemplateS(template, procID, command);
                // The in-memory link changes only after both statements have succeeded.
                templateLink.ProcID = procID;
                transaction.Commit();
            }
            catch (System.Exception)
            {
                try
                {
                    transaction.Rollback();
                    throw;
                }
                catch (System.Exception)
                {
                    connection.Close();
                    throw;
                }
            }

            connection.Close();

            return templateLink;
        }

        /// <summary>
        /// Usuwa szablon z bazy danych
        /// </summary>
        /// <param name="template">Szablon przeznaczony do usuniecia</param>
        private void RemoveTemplateFromDatabase(EMailTemplate template)
        {
            // Deletes the template row by ID inside a transaction. No type filter applies, and
            // this statement names only the MailSzablony table.
            CheckIfDelTemplatePossible(template);

            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbTransaction transaction = connection.BeginTransaction();
                IDbCommand command = connection.CreateCommand();
                command.Transaction = transaction;
                try
                {
                    command.CommandText = "DELETE FROM cdn.MailSzablony WHERE MSz_MSzID = " + template.ID;
                    command.ExecuteScalar();
                    transaction.Commit();
                }
                catch (System.Exception)
                {
                    try
                    {
                        transaction.Rollback();
                        throw;
                    }
                    catch (System.Exception)
                    {
                        connection.Close();
                        throw;
                    }
                }
                connection.Close();
                template = null;
            }
        }

        /// <summary>
        /// Nadaje rolę domyślnego szablonu wskazanemu szablonowi zdefiniowanemu dla procedury
        /// </summary>
        /// <param name="templateLink">Wskazanie szablonu, który ma zostaćdomyślnym</param>
        /// <param name="forOpe">Flaga zdarzenia zdefiniowanego dla operatora / dla wszystkich</param>
        [Localizable(false)]
        private void DefineDefaultForGiven(EMailTemplateLink templateLink, bool forOpe, int opeID)
        {
            // Toggles or moves the default for one procedure and operator (0 for all operators) in
            // a single statement. If this template is already that default, its row is deleted;
            // else, if a default row exists for that pair, it is pointed at this template;
            // otherwise a row is inserted.
            IDbConnection connection = null;
            IDbCommand command = null;
            connection = OptimaContext.Instance.Data.CreateConfigConnection();

            IDbTransaction transaction = null;
            using (connection)
            {

                transaction = connection.BeginTransaction();
                command = connection.CreateCommand();
                command.Transaction = transaction;
                try
                {
                    // The procedure and template IDs come from the link, so the default is set for
                    // the procedure the link currently belongs to.
                    int procId = (int)templateLink.ProcID;
                    int templateId = templateLink.Template.ID;
                    string whereCondNoOpe = "MSzD_ProcID = " + procId;
                    string whereCondAll = whereCondNoOpe + " AND MSzD_MSzID = " + templateId;

                    // Example for operator 4 at procedure 12 with default 7: choosing 9 updates
                    // the row to 9; choosing 9 again deletes it, so operator 4 gets the general or
                    // Brak default on the next lookup.
                    if (forOpe)
                    {
                        string whereCondWithOpe = whereCondNoOpe + " AND MSzD_OpeID = " + opeID.ToString();
                        string whereCondWithOpeAll = whereCondAll + " AND MSzD_OpeID = " + opeID.ToString();

                        command.CommandText = "IF EXISTS (SELECT * FROM cdn.MailSzablonyDomyslne WHERE " + whereCondWithOpeAll + ") " +
                            "DELETE cdn.MailSzablonyDomyslne WHERE " + whereCondWithOpeAll + " " +
                            "ELSE IF EXISTS (SELECT * FROM cdn.MailSzablonyDomyslne WHERE " + whereCondWithOpe + ") " +
                            "UPDATE cdn.MailSzablonyDomyslne SET MSzD_MSzID = " + templateId.ToString() +
                                " WHERE " + whereCondWithOpe +
                            " ELSE INSERT INTO cdn.MailSzablonyDomyslne (MSzD_ProcID, MSzD_OpeID, MSzD_MSzID) " +
                                "VALUES(" + procId + ", " + opeID.ToString() + ", " + templateId + ")";
                    }
                    else
                    {
                        string whereCondNoOp = whereCondNoOpe + " AND MSzD_OpeID = 0";
                        string whereCondAllNoOp = whereCondAll + " AND MSzD_OpeID = 0";

                        command.CommandText = "IF EXISTS (SELECT * FROM cdn.MailSzablonyDomyslne WHERE " + whereCondAllNoOp + ") " +
                            "DELETE cdn.MailSzablonyDomyslne WHERE " + whereCondAllNoOp + " " +
                            "ELSE IF EXISTS (SELECT * FROM cdn.MailSzablonyDomyslne WHERE " + whereCondNoOp + ") " +
                            "UPDATE cdn.MailSzablonyDomyslne SET " +
                                "MSzD_MSzID = " + templateId.ToString() +
                                " WHERE " + whereCondNoOp +
                            " ELSE INSERT INTO cdn.MailSzablonyDomyslne (MSzD_ProcID, MSzD_OpeID, MSzD_MSzID) " +
                                "VALUES(" + procId + ", 0, " + templateId + ")";
                    }

                    command.ExecuteScalar();
                    transaction.Commit();
                    // The cached default is reset to -1, so the next GetDefaultTemplateID reads it
                    // again from the table whichever SQL branch ran.
                    this.cache.AddDefault((ProcedureId)procId, -1);
                    return;
                }
                catch (System.Exception)
                {
                    // Rolls back, then rethrows; the using block closes the connection on every
                    // path.
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Zakłada blokadę na szablon informacji przy próbie otwarcia go do edycji
        /// </summary>
        /// <param name="template">Szablon, który ma zostać zablokowany</param>
        /// <returns>Kod operatora, który obecnie edytuje wiadomość</returns>
        /// <param name="accepted">W przypadku, gdy admin potwierdza działanie na szablonie - otwieramy go w edycji niezależnie od wszystkiego</param>
        public bool LockTemplateEditing(EMailTemplate template, out string userCode, bool accepted)
        {
            // Claims the lock only when MSz_Edycja is empty, then reads the column back to see who
            // holds it. Returns true only when the column holds the current operator's code;
            // otherwise returns false with the holder's code in userCode.
            userCode = string.Empty;
            string operatorCode = LoadOperatorCode(OptimaContext.Instance.LoginData.OperatorId);
            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand command = connection.CreateCommand();
                // Apostrophes in the operator code are doubled before the code goes into the
                // quoted literal.
                command.CommandText = "UPDATE CDN.MailSzablony SET MSz_Edycja = '" + SqlUserParametrNormalizer(operatorCode) + "' WHERE MSz_MSzID = " + template.ID + " AND (MSz_Edycja IS NULL OR MSz_Edycja = '')";
                // The conditional update leaves an existing lock alone, so the read below, not
                // this update, decides the result.
                command.ExecuteNonQuery();

                command = connection.CreateCommand();
                command.CommandText = "SELECT MSz_Edycja FROM CDN.MailSzablony WHERE MSz_MSzID = " + template.ID;
                command.ExecuteScalar();

                IDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    userCode = (string)reader["MSz_Edycja"];
                }
                reader.Close();

                // An admin who passed accepted takes the lock over by writing their own code. The
                // method still returns false, and userCode keeps the code of the previous holder.
                // A template ID with no row leaves userCode empty, which also returns false.
                if (userCode != operatorCode)
                {
                    if (OptimaContext.Instance.LoginData.IsAdmin & accepted)
                    {
                        command = connection.CreateCommand();
                        // An unconditional overwrite; Replace doubles apostrophes with the same
                        // effect as SqlUserParametrNormalizer.
                        command.CommandText = "UPDATE CDN.MailSzablony SET MSz_Edycja = '" + operatorCode.Replace("'", "''") + "' WHERE MSz_MSzID = " + template.ID;
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                    return false;
                }

                connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Usówa blokadę na szablon informacji przy próbie zamknięcia go
        /// </summary>
        /// <param name="template">Szablon informacji, którego blokada jest zdejmowana</param>
        /// <returns>Kod operatora, który obecnie edytuje wiadomość</returns>
        public bool UnlockTemplateEditing(EMailTemplate template, out string userCode)
        {
            // Releases the lock and reports whether the template is now free: true when MSz_Edycja
            // is NULL or empty afterwards, or when the row does not exist; false, with the
            // remaining holder's code in userCode, otherwise.
            userCode = string.Empty;
            string operatorCode = LoadOperatorCode(OptimaContext.Instance.LoginData.OperatorId);
            using (IDbConnection connection = OptimaContext.Instance.Data.CreateConfigConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = "UPDATE CDN.MailSzablony SET MSz_Edycja = Null WHERE MSz_MSzID = " + template.ID + " AND MSz_Edycja = '" + SqlUserParametrNormalizer(operatorCode) + "'";
                // An admin clears the lock whoever holds it; other operators clear it only when it
                // holds their own code.
                if (OptimaContext.Instance.LoginData.IsAdmin)
                {
                    command.CommandText = "UPDATE CDN.MailSzablony SET MSz_Edycja = Null WHERE MsZ_MSzID = " + template.ID;
                }
                command.ExecuteNonQuery();

                command = connection.CreateCommand();
                command.CommandText = "SELECT MSz_Edycja FROM CDN.MailSzablony WHERE MSz_MSzID = " + template.ID;
                command.ExecuteScalar();

                IDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    // NULL becomes a null userCode, which string.IsNullOrEmpty below treats the
                    // same as an empty code.
                    if (DBNull.Value.Equals(reader["MSz_Edycja"]))
                        userCode = null;
                    else
                        userCode = reader["MSz_Edycja"].ToString();
                }
                connection.Close();
            }
            if (!string.IsNullOrEmpty(userCode))
                return false;

            return true;
        }

        private void AddCommandParameters(EMailTemplate template, IDbCommand command, bool forAdd)
        {
            IDbDataParameter parameter;
            if (!forAdd)
            {
                parameter = command.CreateParameter();
                parameter.ParameterName = "@Szablon_ID";
                parameter.Value = template.ID;
                command.Parameters.Add(parameter);

                parameter = command.CreateParameter();
                parameter.ParameterName = "@Szablon_TS_Mod";
                parameter.Value = template.TS_Mod;
                command.Parameters.Add(parameter);
            }
            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Nazwa";
            parameter.Value = template.Name;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Predefiniowany";
            parameter.Value = template.Predefiniowany;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Opis";
            parameter.Value = template.Description;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Temat";
            parameter.Value = template.Subject;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Tresc";
            parameter.Value = template.Body;
            command.Parameters.Add(parameter);

            // The HTML body parameter takes template.BodyHTML.
            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_TrescHTML";
            parameter.Value = template.BodyHTML;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Edycja";
            parameter.Value = template.EditedBy;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Typ";
            // The type comes from the template itself, not from the repository's TemplateType.
            parameter.Value = template.Templatetype;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Do";
            parameter.Value = template.Do;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Dw";
            parameter.Value = template.Dw;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_Udw";
            parameter.Value = template.Udw;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_MKEID";
            parameter.Value = template.DefaultMKEID;
            command.Parameters.Add(parameter);

            if (forAdd)
            {
                parameter = command.CreateParameter();
                parameter.ParameterName = "@Szablon_OpeZalId";
                parameter.Value = template.OpeZalID;
                command.Parameters.Add(parameter);

                parameter = command.CreateParameter();
                parameter.ParameterName = "@Szablon_OpeZalKod";
                parameter.Value = template.OpeZalKod;
                command.Parameters.Add(parameter);

                parameter = command.CreateParameter();
                parameter.ParameterName = "@Szablon_OpeZalNazwisko";
                parameter.Value = template.OpeZalNazwisko;
                command.Parameters.Add(parameter);
            }

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_OpeModId";
            parameter.Value = OptimaContext.Instance.LoginData.OperatorId;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_OpeModKod";
            parameter.Value = ((CDNBase.IParametryOperatora)OptimaContext.Instance.LoginData.Login.OperatorParam).Akronim;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@Szablon_OpeModNazwisko";
            parameter.Value = ((CDNBase.IParametryOperatora)OptimaContext.Instance.LoginData.Login.OperatorParam).Nazwisko;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// ID 0 is the unsaved state, and only such a template may be inserted.
        /// </summary>
        public void CheckIfAddTemplatePossible(EMailTemplate template)
        {
            if (template.ID != 0)
            {
                throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_dodawać_zapisanych_szablonów_maila);
            }
        }

        /// <summary>
        /// The opposite rule: a change needs a template with a saved ID.
        /// </summary>
        public void CheckIfChgTemplatePossible(EMailTemplate template)
        {
            if (template.ID == 0)
            {
                throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_zmieniać_nie_zapisanych_szablonów_maila);
            }
        }

        /// <summary>
        /// Linking needs a saved template and a real procedure. -1 is the no-link value that
        /// SaveTemplate passes, so it is rejected as an argument here.
        /// </summary>
        public void CheckIfLinkTemplatePossible(EMailTemplate template, int procID)
        {
            if (template.ID == 0)
            {
                throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_podłączać_niezapisanych_szablonów_maila);
            }
            if (procID == -1)
            {
                throw new System.ArgumentException(Optima.Common.Logic.Properties.Wydruki_Resources.Niepoprawne_parametry_podłączenia_szablonu_maila_ProcID1, "procID");
            }
        }

        /// <summary>
        /// Same two rules as for linking: a saved template and a procedure other than -1.
        /// </summary>
        public void CheckIfUnlinkTemplatePossible(EMailTemplate template, int procID)
        {
            if (template.ID == 0)
            {
                throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_odłączać_niezapisanych_szablonów_maila);
            }
            if (procID == -1)
            {
                throw new System.ArgumentException(Optima.Common.Logic.Properties.Wydruki_Resources.Niepoprawne_parametry_odłączenia_szablonu_maila_ProcID1, "procID");
            }
        }

        /// <summary>
        /// Only the template's ID and the target procedure are checked; the link's current ProcID
        /// is not.
        /// </summary>
        public void CheckIfRelinkTemplatePossible(EMailTemplateLink link, int procID)
        {
            if (link.Template.ID == 0)
            {
                throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_przełączać_niezapisanych_szablonów_maila);
            }
            if (procID == -1)
            {
                throw new System.ArgumentException(Optima.Common.Logic.Properties.Wydruki_Resources.Niepoprawne_parametry_przełączenia_szablonu_maila_ProcID1, "procID");
            }
        }

        /// <summary>
        /// Only a saved template can be deleted; an unsaved one has no row to remove.
        /// </summary>
        public void CheckIfDelTemplatePossible(EMailTemplate template)
        {
            if (template.ID == 0)
            {
                throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_usuwać_niezapisanych_szablonów_maila);
            }
        }

        /// <summary>
        /// Normalizuje parametr przesyłany przez użytkownika do bezpiecznego dla zapytania SQL
        /// </summary>
        /// <param name="param">Parametr ze strony użytkownika</param>
        /// <returns>Bezpieczny parametr</returns>
        [Localizable(false)]
        private string SqlUserParametrNormalizer(string param)
        {
            // Doubles each apostrophe so that the value can sit between quotes in SQL. Trace for
            // a'b: at index 1 the text becomes a''b, i skips past the added quote, and the loop
            // ends with a''b. A null param throws at Length.
            string paramN = param;
            for (int i = 0; i < paramN.Length; i++)
            {
                if (paramN.Substring(i, 1) == "'")
                {
                    paramN = paramN.Substring(0, i) + "'" + paramN.Substring(i);
                    // Skips past the duplicated apostrophe so the same character is not doubled
                    // again.
                    i++;
                }
            }

            return paramN;
        }
        /// <summary>
        /// Zwraca wartość pod wskazanym polem jako string - gdy wartość jest nullem zwracany jest pusty string
        /// </summary>
        /// <param name="row">Wiersz wyniku z bazy danych</param>
        /// <param name="field">Nazwa pola w którym chcemy szukać wartości</param>
        /// <returns>Wartość pod wskazanym polem jako string lub pusty string</returns>
        private string GetFieldStringValue(DataRow row, [Localizable(false)] string field)
        {
            // NULL and DBNull both map to an empty string; any other value goes through
            // Convert.ToString.
            if (!row[field].IsNullOrDBNull())
            {
                return System.Convert.ToString(row[field]);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// NULL or DBNull becomes 0; any other value goes through Convert.ToInt32.
        /// </summary>
        private int GetFieldIntValue(DataRow row, [Localizable(false)] string field)
        {
            if (!row[field].IsNullOrDBNull())
                return System.Convert.ToInt32(row[field]);
            else
                return 0;
        }

        /// <summary>
        /// NULL or DBNull becomes DateTime.MinValue, matching how LoadTemplateData handles the
        /// timestamps.
        /// </summary>
        private System.DateTime GetFieldDateTimeValue(DataRow row, [Localizable(false)] string field)
        {
            if (!row[field].IsNullOrDBNull())
                return System.Convert.ToDateTime(row[field]);
            else
                return System.DateTime.MinValue;
        }
    }
}

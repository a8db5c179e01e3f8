/*
 * Loads task templates from the configuration database and narrows them to the accounting type in
 * use. It also links templates to a company database, checks such links, deletes templates and
 * decides who may delete them. GetItems builds the query, LoadOpeZadaniaSzablony fills the items
 * field, and the accounting filter then removes entries in place, so items holds the result of the
 * latest load. Delete rights come from the template's creator first and then from the current
 * operator's parameters, which are read anew on each check.
 */
using CDNBase;
using OP_CCRMLib;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Optima.Common.View.Enums;

namespace Optima.Common.View.Logistyka.Crm.OpeTasks {
    public class OpeTaskTemplateHandler {
        private readonly OptimaContext context;

        /// <summary>
        /// Replaced with a new list on each load, and GetItems returns this list itself. Lists
        /// returned earlier are therefore not changed by later loads.
        /// </summary>
        private List<OpeTaskTemplate> items;

        /// <summary>
        /// Zero means no filtering by accounting type; see MatchZadania.
        /// </summary>
        private readonly int rodzajKsiegowosci;

        private bool hasAccessToAllUsers;

        private bool hasAccessToModify;

        public OpeTaskTemplateHandler(OptimaContext context) {
            this.context = context;

            // Without a data connection the type stays 0. It is also reset to 0 when the licence
            // check fails, which turns filtering off.
            if(this.context?.Data != null) {
                this.rodzajKsiegowosci = this.context.ConfigAccess.TypKsiegowosci;
                if(!new Licencja(context).KPOrKHOrKHPOrDeclaredInReadOnlyMode)
                    this.rodzajKsiegowosci = 0;
            }
        }

        /// <summary>
        /// Takes the accounting type as given, with no licence check.
        /// </summary>
        public OpeTaskTemplateHandler(OptimaContext context, Int32 rodzajKsiegowosci) {
            this.context = context;
            this.rodzajKsiegowosci = rodzajKsiegowosci;
        }

        /// <summary>
        /// ToDictionary needs distinct template Ids; an empty or missing list gives an empty
        /// dictionary.
        /// </summary>
        public IDictionary<int, string> Lookup() {
            this.GetItems();
            if(this.items == null || this.items.Count == 0)
                return new Dictionary<int, string>();

            return this.items.ToDictionary(item => item.Id, item => item.Opis);
        }

        public List<OpeTaskTemplate> GetItems(string addFilter = "", bool podzadaniaCount = false) {
            if(this.context == null)
                return new List<OpeTaskTemplate>();

            var sql = OpeTaskTemplate.Query(addFilter, podzadaniaCount);
            this.LoadOpeZadaniaSzablony(sql, podzadaniaCount);
            FilterOpeZadaniaSzablonyByRodzajKsiegowosci();
            return items;
        }

        private void FilterOpeZadaniaSzablonyByRodzajKsiegowosci() {
            items.RemoveAll(x => !MatchZadania(x.KP, x.KH, x.Ryczalt));
        }

        private void LoadOpeZadaniaSzablony(string sql, bool podzadaniaCount) {
            this.items = new List<OpeTaskTemplate>();

            if(this.context?.Data == null)
                return;

            using(var connection = this.context.Data.CreateConfigConnection()) {
                using(var command = connection.CreateCommand()) {
                    command.CommandType = CommandType.Text;
                    command.CommandText = sql;
                    using(var reader = command.ExecuteReader()) {
                        // The reader must match the query: the subtask variant reads the
                        // Podzadania column, which Query adds only when podzadaniaCount is true.
                        this.items = !podzadaniaCount
                            ? reader.Select(OpeTaskTemplate.FromDataReader).ToList()
                            : reader.Select(OpeTaskTemplate.FromDataReaderWithSubTasks).ToList();

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Templates with all three flags at 0 fit every type. Otherwise the flag for the current
        /// type must be 1: a template with only kh=1 fits only Kontowa. A type outside the three
        /// cases rejects every flagged template.
        /// </summary>
        private Boolean MatchZadania(Int32 kp, Int32 kh, Int32 ryczalt) {
            if(this.rodzajKsiegowosci == 0) return true;
            if(kp == 0 && kh == 0 && ryczalt == 0) return true;

            switch((AccountancyType)this.rodzajKsiegowosci) {
                case AccountancyType.Kontowa:   // Księgowość kontowa
                    if(kh == 1) return true;

                    break;
                case AccountancyType.KPiR:  // Księgowość KPIR
                    if(kp == 1) return true;

                    break;
                case AccountancyType.Ryczaltowa:    // Księgowość ryczałtowa
                    if(ryczalt == 1) return true;

                    break;
                default:
                    return false;
            }

            return false;
        }

        public void AddDatabaseToTemplate(string bazaGuid, int opeId, IList<int> szablony) {
            // Does nothing for a blank GUID, a zero opeId or an empty template list.
            if(bazaGuid.IsNullOrBlank() || opeId == 0 || szablony == null || szablony.Count == 0)
                return;

            foreach(int szablonId in szablony) {
                // Each template gets its own session, which is saved only when a link is added.
                using(var session = (AdoSessionClass)this.context.OptimaAccess.CreateSession()) {
                    var tpl = session.CreateObject("CDN.OpeZadanieSzablony", /*filter = */ "OpZS_OpZSId=" + szablonId.ToString()) as IOpeZadanieSzablon;
                    if(tpl != null) {
                        var newBaza = false;
                        var maxLp = 0;

                        // Scans the existing links for one with the same GUID and operator, and
                        // for the highest Lp. newBaza ends up true when such a link exists, and
                        // then nothing is added.
                        foreach(IOpeZadanieSzablonBaza baza in tpl.BazyDanych) {
                            if(baza.BazaGUID == bazaGuid && baza.OpeId == opeId) {
                                newBaza = true;
                            }

							if(baza.Lp > maxLp) {
								maxLp = baza.Lp;
                            }
                        }

                        // A new link takes the number after the highest one: existing Lp values 1
                        // and 3 give 4, and no links give 1.
                        if(!newBaza) {
                            var baza = (IOpeZadanieSzablonBaza)tpl.BazyDanych.AddNew(null);
							baza.OpeId = opeId;
							baza.BazaGUID = GuidHelper.PrepareForUniqueidentifierSqlFilter(bazaGuid);
							baza.Lp = maxLp + 1;
							session.Save();
                        }
                    }
                }
            }
        }

        public Boolean TemplatesContainsBazaGuid(String bazaGuid) {
            var sql = "SELECT TOP 1 OpZSB_OpZSBId " +
                      "FROM cdn.OpeListaZadanSzablonyBazy " +
                      "WHERE OpZSB_BazaGUID = @bazaGuid";

            // True when a link row for this GUID is found and its id is above zero.
            return this.context.Data.SqlUtils.GetSqlInt(sql, true, 0,
                new SqlParameter("@bazaGuid", SqlDbType.VarChar) { Value = bazaGuid }) > 0;
        }

        public void DeleteItem(int id) {
            if(this.context == null)
                return;

            // Runs with no rights check; CanDelete is the separate check.
            var sql = @"DELETE FROM cdn.OpeListaZadanSzablony WHERE OpZS_OpZSId = @id ";

            this.context.Data.SqlUtils.ExecuteSqlQuery(sql, true,
                new SqlParameter("@id", SqlDbType.Int) { Value = id });
        }

        private int CurrentOperatorId {
            get {
                return context.OptimaAccess.LoginInfo.OperatorParam.ID;
            }
        }

        /// <summary>
        /// True when the template's creator id, OpZS_OpeZalId, equals userID.
        /// </summary>
        public Boolean IsByUserCreated(int id, int userID) {
            var sql = @"SELECT TOP 1 OpZS_OpeZalId FROM CDN.OpeListaZadanSzablony " +
                        "WHERE OpZS_OpZSId = @id";

            return this.context.Data.SqlUtils
                .GetSqlInt(sql, true, new SqlParameter("@id", SqlDbType.Int) { Value = id })
                  == userID;
        }

        public Boolean CanDelete(int id) {
            return this.CanDelete(id, this.CurrentOperatorId);
        }

        /// <summary>
        /// The creator may always delete; any other operator needs the right to modify other
        /// operators' tasks.
        /// </summary>
        private Boolean CanDelete(int id, int userID) {
            if(this.IsByUserCreated(id, userID)) return true;

            this.Permissions_Initialize();

            return this.hasAccessToModify;
        }

        /// <summary>
        /// Reads both rights from the operator's parameters on every call; CanDelete uses only
        /// hasAccessToModify.
        /// </summary>
        private void Permissions_Initialize() {
            CDNBase.IParametryOperatora parametry =
                context.OptimaAccess.LoginInfo.OperatorParam;

            this.hasAccessToAllUsers = parametry.
                ListaZadanDostepDoListyZadanInnychOpe.Condition();

            this.hasAccessToModify = parametry.
                ListaZadanPrawoDoModZadanInnychOpe.Condition();
        }
    }
}

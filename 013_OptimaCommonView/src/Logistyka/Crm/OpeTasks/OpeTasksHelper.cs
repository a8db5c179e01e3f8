/*
 * Answers questions for the operator task screens: whether the task and template lists are
 * visible, which templates exist, and whether templates still need setting up for the current
 * company database. The constructor reads the operator's rights to see and modify other operators'
 * tasks, so the context must already hold login data. Each template query goes through a new
 * OpeTaskTemplateHandler.
 */
using Optima.Common.Helpers;
using Optima.Common.Logic;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Optima.Common.Logic.Services;

namespace Optima.Common.View.Logistyka.Crm.OpeTasks {
    public class OpeTasksHelper {
        #region Deklaracje zmiennych

        private readonly OptimaContext context;

        public int UserID {
            get {
                return context.OptimaAccess.GetLoggedOperatorId().
                    GetValueOrDefault();
            }
        }

        public string BazaGUID {
            get {
                return context.LoginData.Login.Firm.GUID;
            }
        }

        public int RodzajKsiegowosci {
            get {
                return context.ConfigAccess.TypKsiegowosci;
            }
        }

        /// <summary>
        /// Set once in the constructor from the operator's parameters and not refreshed afterwards.
        /// </summary>
        private bool dostepDoZadanInnychOperatorow;

        public bool DostepDoZadanInnychOperatorow {
            get {
                return dostepDoZadanInnychOperatorow;
            }
            private set {
                dostepDoZadanInnychOperatorow = value;
            }
        }

        private bool modyfikacjaZadanInnychOperatorow;

        public bool ModyfikacjaZadanInnychOperatorow {
            get {
                return modyfikacjaZadanInnychOperatorow;
            }
            private set {
                modyfikacjaZadanInnychOperatorow = value;
            }
        }

        /// <summary>
        /// False without a context; each read builds a new Licencja.
        /// </summary>
        private Boolean hasLicenseCrm10 {
            get {
                return this.context == null ?
                    false :
                    new Licencja(context).CRM;
            }
        }

        private Boolean hasLicenseCrmPlus {
            get {
                return this.context == null ?
                    false :
                    new Licencja(context).CrmPlusRealOrDeclaredInReadOnlyMode;
            }
        }

        private Boolean hasLicenseCrm10or12 {
            get {
                return this.hasLicenseCrm10 ||
                    this.hasLicenseCrmPlus;
            }
        }
        #endregion

        /// <summary>
        /// The checks run in order and stop at the first failure: the task list is visible, the
        /// template list is allowed, no template is yet linked to this company GUID, and at least
        /// one active cyclic template exists for the accounting type. A rodzajKsiegowosci of 0
        /// means the configured type is used.
        /// </summary>
        public Boolean OpeTasksTemplates_ShouldConfigure(Int32 rodzajKsiegowosci = 0) {
            if (rodzajKsiegowosci == 0) rodzajKsiegowosci = this.RodzajKsiegowosci;

            if (!this.UsersTasksListShouldBeVisible) return false;

            if (!this.UsersTasksTemplateListShouldBeVisible) return false;

            if (this.TemplatesContainsBazaGuid()) return false;

            return this.HasActiveTemplates(rodzajKsiegowosci);
        }

        public Boolean UsersTasksTemplateListShouldBeVisible {
            get {
                return this.context.LoginData.
                    HasPermission(Consts.ProcID.PracOpiekun_Szablony);
            }
        }

        /// <summary>
        /// Needs a CRM licence first, then the task-list permission.
        /// </summary>
        public Boolean UsersTasksListShouldBeVisible {
            get {
                if (!this.hasLicenseCrm10or12) return false;

                return this.context.LoginData.
                    HasPermission(Consts.ProcID.PracOpiekun_Zadania);
            }
        }

        public OpeTasksHelper(OptimaContext context) {
            this.context = context;
            this.LoadOpeZadaniaParams();
        }

        private void LoadOpeZadaniaParams() {
            CDNBase.IParametryOperatora parametry =
                context.OptimaAccess.LoginInfo.OperatorParam;

            DostepDoZadanInnychOperatorow = parametry.ListaZadanDostepDoListyZadanInnychOpe.Condition();
            ModyfikacjaZadanInnychOperatorow = parametry.ListaZadanPrawoDoModZadanInnychOpe.Condition();
        }

        /// <summary>
        /// Returns cyclic templates with their subtask counts, filtered by the handler's accounting
        /// type.
        /// </summary>
        public List<OpeTaskTemplate> OpeZadania_GetTemplates() {
             return new OpeTaskTemplateHandler(this.context).
                 GetItems("OpZS_Cykl=1", true);
        }

        public Boolean TemplatesContainsBazaGuid() {
            return new OpeTaskTemplateHandler(this.context).
                TemplatesContainsBazaGuid(this.BazaGUID);
        }

        /// <summary>
        /// Types 1, 2 and 3 count templates flagged OpZS_DlaEwid, OpZS_DlaKP or OpZS_DlaKH
        /// respectively, plus templates with no flag set. Any other value counts all active cyclic
        /// templates.
        /// </summary>
        private Boolean HasActiveTemplates(Int32 rodzaj = 0) {
            String filtr = String.Empty;
            if(rodzaj == 1) filtr = "OpZS_DlaEwid=1 OR (OpZS_DlaKH=0 AND OpZS_DlaKP=0 AND OpZS_DlaEwid=0)";
            if(rodzaj == 2) filtr = "OpZS_DlaKP=1 OR (OpZS_DlaKH=0 AND OpZS_DlaKP=0 AND OpZS_DlaEwid=0)";
            if(rodzaj == 3) filtr = "OpZS_DlaKH=1 OR (OpZS_DlaKH=0 AND OpZS_DlaKP=0 AND OpZS_DlaEwid=0)";

            String sql = "SELECT Count(*) FROM cdn.OpeListaZadanSzablony WHERE OpZS_Nieaktywny = 0 AND OpZS_Cykl = 1";

            if(!filtr.IsNullOrEmpty()) sql += " AND (" + filtr + ")";

            // The count is turned into the result by Condition().
            return this.context.Data.SqlUtils.GetSqlInt(sql).Condition();
        }
    }
}

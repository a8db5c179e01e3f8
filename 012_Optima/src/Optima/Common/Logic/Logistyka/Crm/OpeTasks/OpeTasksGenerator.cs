/*
 * Builds recurring operator tasks in cdn.OpeListaZadan from task templates for the logged-in
 * operator. Run admits one generation at a time through a static flag. It deletes subtasks that
 * have no parent, then either adds a one-time welcome task and walks every template, or handles a
 * single template. Each template must be active, cyclic and due in the given month. Each of its
 * database links that belongs to the user and has no generator record for that deadline gets a
 * task with subtasks, followed by a stored-procedure call. Task numbers come from an instance
 * counter, and per-database counts are logged at the end of a full run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CDNBase;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Logistyka.Resources;
using Optima.Common.Helpers;
using OP_CCRMLib;
using System.Linq;
using log4net;

namespace Optima.Common.Logic.Logistyka.Crm.OpeTasks
{
    public class OpeTasksGenerator
    {
        private readonly OptimaContext context;
        private readonly ILog log4Net;
        /// <summary>
        /// Number of tasks created per company database GUID. It is filled by
        /// generateForoOneTemplateAndOperator, is never cleared, and so keeps totals for the life
        /// of the instance.
        /// </summary>
        private readonly Dictionary<string, int> _ilosci;
        /// <summary>
        /// Static, so it is shared by every instance in the process. While one Run is in progress,
        /// any other Run call logs a message and returns without doing anything.
        /// </summary>
        private static bool _isRunningNow = false;
        /// <summary>
        /// Zero means the counter has not yet been seeded from the database; see GetNextId.
        /// </summary>
        private int _generatorCnt;
        
        public OpeTasksGenerator(OptimaContext optimaContext)
        {
            context = optimaContext;
            log4Net = LogManager.GetLogger(typeof(OpeTasksGenerator));
            _ilosci = new Dictionary<string, int>();
        }

        /// <summary>
        /// szablonId 0 selects the full run over all templates. Any exception is logged and not
        /// rethrown, and the finally block clears the flag so a failed run does not block later
        /// ones.
        /// </summary>
        public void Run(DateTime checkForDate, int szablonId = 0)
        {
            if (_isRunningNow)
            {
                log4Net.Info("Aktualnie trwa generowanie zadań; To wywołanie nie będzie realizowane.");
                return;
            }

            _isRunningNow = true;
            try
            {
                // Cleanup runs before any generation in both branches.
                Cleanup();

                if (szablonId == 0)
                {
                    RunGenerateFirstTimeForAllOperators();
                    GenerateForAllTemplates(checkForDate);
                }
                else
                {
                    // The single-template path skips the welcome task.
                    GenerateForTemplate(szablonId, UserID, checkForDate);
                }
            }
            catch (Exception ex)
            {
                log4Net.Error(ex);
            }
            finally
            {
                _isRunningNow = false;
            }
        }

        private void GenerateForTemplate(int id, int userId, DateTime date)
        {
            // The template is loaded inside this session, and Generate runs before the session is
            // disposed. If the cast gives null, the ?. call yields null and nothing is generated.
            using (AdoSessionClass adoSessionClass = (context.OptimaAccess.CreateSession() as AdoSessionClass))
            {
                IOpeZadanieSzablon szablon = (IOpeZadanieSzablon)adoSessionClass?.CreateObject("CDN.OpeZadanieSzablony", "OpZS_OpZSId=" + id);
                if (szablon != null)
                {
                    Generate(szablon, userId, date);
                }
            }
        }

        private DateTime Today => context.OptimaAccess.GlobalVariables.Today;

        private string BazaGUID => context.LoginData.Login.Firm.GUID;

        private void RunGenerateFirstTimeForAllOperators()
        {
            var helper = new OperatorHelper(context.Data);

            // An operator flag value of 1 means the welcome task was already created, so it is
            // never added twice.
            if (helper.GetValue("Ope_ListaZadanDodanoZadPowitalne", UserID) == 1) return;

            try
            {
                using (var session = (AdoSessionClass) context.OptimaAccess.CreateSession())
                {
                    var obj = (IOpeZadanie) ((IAdoCollection) session.CreateObject("CDN.OpeListaZadan", null)).AddNew(null);
                    obj.OpeId = UserID;
                    obj.BazaGUID = GuidHelper.PrepareForUniqueidentifierSqlFilter(this.BazaGUID);
                    obj.Termin = Today.ToMonthEnd();
                    obj.PokazTermin = (int) CheckBoxState.Unchecked;
                    obj.Automat = (int) CheckBoxState.Checked;
                    obj.SzablonId = 0;
                    // The welcome task draws its number from the same counter as generated tasks.
                    obj.Lp = GetNextId();
                    obj.Opis = CrmResources.GenerateInviteTask_Zapoznaj_się_z_funkcją_checklisty;
                    obj.ZlecajacyId = UserID;
                    obj.PanelInfo = (int) CheckBoxState.Checked;

                    session.Save();
                    // The flag is set only after Save succeeds, so a failed save leaves it unset
                    // and a later run tries again.
                    new OperatorHelper(context.Data).UpdateColumnValue("Ope_ListaZadanDodanoZadPowitalne", 1, UserID);
                }
            }
            catch (Exception e)
            {
                // The error is swallowed, so template generation in Run still goes ahead.
                log4Net.Error(e);
            }
        }

        private void Cleanup()
        {
            try
            {
                LogInfo("Cleanup");
                string queryText =
                $@"DELETE FROM cdn.OpeListaZadan WHERE OpZ_Podzadanie = 1 AND OpZ_ParentId = 0";
                // Removes subtasks whose parent id is 0. A failure here is only logged and
                // generation continues.
                context?.Data.SqlUtils.ExecuteSqlQuery(queryText, true);
            }
            catch (Exception e)
            {
                log4Net.Error("OpeTasks cleanup", e);
            }
        }

        private void Generate(IOpeZadanieSzablon szablon, int userId, DateTime currentDate)//metoda do generowania zadań dla jednego szablonu
        {
            if (szablon is null)
            {
                return;
            }
            // The operator taken from the template's stamp becomes the ordering operator
            // (ZlecajacyId) of every task made from this template.
            int zlecających = ((IStempel)szablon.Stempel).OpeZalID;
            int szablonid = szablon.ID;

            LogInfo($"GenerateForTemplate: user: {userId} data: {currentDate} | szablon: {szablonid} {szablon.Cykl} {szablon.Nieaktywny} {szablon.Opis}");
            

            try
            {
                
                // The checks run in order (inactive, not cyclic, date not due), and the first that
                // fails ends processing of this template.
                if (szablon.Nieaktywny == (int) CheckBoxState.Checked ) {
                    LogInfo($"{szablonid}: szablon nieaktywny - nie generowano zadania");
                    return;
                }
                if (szablon.Cykl == (int) CheckBoxState.Unchecked)
                {
                    LogInfo($"{szablonid}: szablon niecykliczny - nie generowano zadania");
                    return;
                }
                if (!this.___checkDateInRange(currentDate, szablon.CyklStart, szablon.CyklCo))
                {
                    log4Net.Info($"{szablonid}: dnia: {currentDate} szablon nie spełnia warunku daty! | {szablon.CyklStart} | {szablon.CyklCo} | nie generowano zadania");
                    return;
                }

                // The deadline uses the current date's year and month with the template's day. For
                // example, CyklDzien 31 in a 30-day month gives day 30.
                DateTime terminZadHost = monthLimit(currentDate, szablon.CyklDzien); // obsługa miesiąca krótszego - poprawia termin do końca miesiąca
                LogInfo($"{szablonid}: ustalono termin zadania: {terminZadHost} | {currentDate} | {szablon.CyklDzien} ");

                // An empty link collection only produces this log line; the loop below then does
                // nothing.
                if (szablon.BazyDanych.Count == 0)
                {
                    LogInfo($"{szablonid}: szablon nie jest przypięty do żadnej bazy firmowej | nie generowano zadania dla tego szablonu");
                }
                foreach (IOpeZadanieSzablonBaza szablonBaza in szablon.BazyDanych.CreateArray<IOpeZadanieSzablonBaza>())
                {
                    if (szablonBaza != null)
                    {
                        // Only links assigned to the operator being generated for are processed;
                        // all others are skipped.
                        if (szablonBaza.OpeId != userId)//jeśli szablon nie jest ustwiony na usera dla któego mamy generować to omijamy
                        {
                            LogInfo($"{szablonid}: szablon - nie spełnia warunku UserID dla bazy: {UserID} | {szablonBaza.OpeId} | {szablonBaza.BazaGUID} | nie generowano zadania dla tej bazy ");
                            continue;
                        }
                        else
                        {
                            //sprawdzanie czy już taki wygenerowany nie jest
                            if (WasAlreadyGenerated(szablon.ID, szablonBaza.BazaGUID, szablonBaza.OpeId, terminZadHost))
                            {
                                LogInfo($"{szablonid}: zadanie z tego szablonu już było generowane dla operatora: {szablonBaza.OpeId} i terminu: {terminZadHost}   | nie generowano zadania dla tej bazy i terminu");
                                continue;
                            }

                            // Reached only when no generator record exists for this template,
                            // database GUID, operator and deadline, which stops a second run in
                            // the same month from creating duplicates.
                            generateForoOneTemplateAndOperator(szablon, zlecających, szablonBaza.BazaGUID, szablonBaza.ID, szablonBaza.OpeId, terminZadHost);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops the remaining links of this template only.
                // GenerateForAllTemplates goes on with the next template.
                log4Net.Error(e);
            }
        }

        private void GenerateForAllTemplates(DateTime currentDate)//metoda do generowania zadań dla wszystkich szablonów
        {
            int userId = UserID;
            string sql = $"SELECT OpZS_OpZSId FROM cdn.OpeListaZadanSzablony ORDER BY OpZS_OpZSId";

            // Ids come in ascending order, and each template is loaded in its own session by
            // GenerateForTemplate. A null list skips generation but still logs the totals.
            List<int> szablony = context.Data.SqlUtils.GetListOfInt(true, sql);

            if (szablony != null)
            {
                foreach (int szablon in szablony)
                {
                    GenerateForTemplate(szablon, userId, currentDate);
                }
            }
            // Logs one line per database with the totals in _ilosci, which can include counts from
            // earlier runs on this instance.
            foreach (KeyValuePair<string, int> kvp in _ilosci)
            {
                LogInfo($"Od dnia: {currentDate} na miesiąc: {currentDate.Month} | razem dla: {userId} dodano: {kvp.Value} zadań do bazy: {kvp.Key}");
            }
        }

        /// <summary>
        /// Creates one task for a template and a database link, saves it with one subtask per
        /// template element, then calls the generator procedure and increments the per-database
        /// count.
        /// </summary>
        private void generateForoOneTemplateAndOperator(IOpeZadanieSzablon szablon, int operatorIdZlecajacy, string bazaGUID, int bazaId, int operatorId, DateTime terminZadania)//generowanie zadań z jednego szablonu
        {
            
            if (szablon is null) { return; }

            int szablonId = szablon.ID;
            LogInfo($"SzablonId: {szablonId}: tworzenie zadania dla operatora: {operatorId} na dzień: {terminZadania} w bazie: {bazaGUID}");
            using (AdoSessionClass session = (AdoSessionClass)context.OptimaAccess.CreateSession())
            {
                var zadanie = (IOpeZadanie)((IAdoCollection)session.CreateObject("CDN.OpeListaZadan", null)).AddNew(null);
                zadanie.OpeId = operatorId;
                // The generator record and the log use the passed operatorId even when the task
                // itself is reassigned here.
                if(zadanie.OpeId == 0) zadanie.OpeId = UserID; // nie można tworzyć zadań dla operatora „Brak”
                zadanie.BazaGUID = GuidHelper.PrepareForUniqueidentifierSqlFilter(bazaGUID);
                // The task deadline is moved to the end of that day, while the generator record
                // below receives the unmodified terminZadania that WasAlreadyGenerated compares
                // against.
                zadanie.Termin = terminZadania.ToDayEnd();
                zadanie.PokazTermin = (int)CheckBoxState.Unchecked;
                zadanie.Automat = (int)CheckBoxState.Checked;
                zadanie.SzablonId = szablonId; // number of template
                zadanie.Lp = GetNextId();
                zadanie.Opis = szablon.Opis;
                zadanie.ZlecajacyId = operatorIdZlecajacy;
                zadanie.PanelInfo = (int)CheckBoxState.Checked;

                // Subtask Lp values restart at 1 for every task and do not use GetNextId.
                int j = 1;

                foreach (IOpeZadanieSzablonElem podzSzablon in szablon.Podzadania.CreateArray<IOpeZadanieSzablonElem>())
                {
                    if (podzSzablon != null)
                    {
                        // Each subtask copies the parent's operator, deadline and database, and
                        // its SzablonId is the template element's ID rather than the template's.
                        IOpeZadanie pz = (IOpeZadanie)zadanie.Podzadania.AddNew(Type.Missing);
                        pz.Opis = podzSzablon.Opis;
                        pz.OpeId = zadanie.OpeId;
                        pz.Termin = zadanie.Termin;
                        pz.PokazTermin = (int)CheckBoxState.Unchecked;
                        pz.BazaGUID = GuidHelper.PrepareForUniqueidentifierSqlFilter(bazaGUID);
                        pz.Lp = j++;
                        pz.Podzadanie = (int)CheckBoxState.Checked;
                        pz.Automat = (int)CheckBoxState.Checked;
                        pz.SzablonId = podzSzablon.ID;
                        pz.ZlecajacyId = operatorIdZlecajacy;
                    }
                }

                // The task and its subtasks are saved before the procedure call, so if Save
                // throws, no generator record is written and a later run can try again.
                session.Save();

                LogInfo($"SzablonId: {szablonId}: zadanie z tego szablonu wygenerowano dla operatora:" +
                         $" {operatorId} bazy: {bazaGUID} na dzień: {terminZadania}");
                 
                List<SqlParameter> procedureParameters = new List<SqlParameter>();
                procedureParameters.Add(new SqlParameter("@szablonId", SqlDbType.Int) { Value = szablonId });
                procedureParameters.Add(new SqlParameter("@bazaGuid", SqlDbType.VarChar) { Value = GuidHelper.PrepareForUniqueidentifierSqlFilter(bazaGUID) });
                procedureParameters.Add(new SqlParameter("@bazID", SqlDbType.Int) { Value = bazaId});
                procedureParameters.Add(new SqlParameter("@opeID", SqlDbType.Int) { Value = operatorId});
                procedureParameters.Add(new SqlParameter("@terminZadania", SqlDbType.DateTime) { Value = terminZadania});

                // The procedure receives the template id, prepared GUID, link id, operator and
                // deadline. These correspond to the keys WasAlreadyGenerated looks up in
                // cdn.OpeListaZadanGenerator.
                context.Data.SqlUtils.ExecuteSqlProcedure("CDN.OpeListaZadanGenerator_InsertNew", true, 0, 
                    procedureParameters.ToArray());

                var currentBazaGuid = bazaGUID;
                // Counts are keyed by the raw bazaGUID, not the prepared form stored on the task.
                if (_ilosci.ContainsKey(currentBazaGuid))
                {
                    _ilosci[bazaGUID]++;
                }
                else
                {
                    _ilosci.Add(bazaGUID, 1);
                }

            }
        }

        private int GetNextId()
        {
            //Na jednym przebiegu generownaia zadań potrzeba za dużo zapytań do bazy żeby odczytywać kolejny numer zadania szukać max() itp.
            //nie mamy transakcyjności w bazie.
            //Stąd pomysł na lokalne odczytanie z bazy ostatniego numeru i inkrementację w tej klasie.
            //Pole z numerem ID jest int(32) więc przy inkrementacji nie będzie żadnych problemów.

            if (_generatorCnt > 0)
            {
                _generatorCnt = _generatorCnt + 1;
                return _generatorCnt;
            }

            string sql = "SELECT MAX(OpZ_OpZId) FROM CDN.OpeListaZadan";
            int result = context.Data.SqlUtils.GetSqlInt(sql, true);

            _generatorCnt = result + 1;
            return _generatorCnt;
        }

        public int UserID
        {
            get
            {
                // Gives 0 when no operator is logged in.
                return context.OptimaAccess.GetLoggedOperatorId() ?? 0;
            }
        }

        /// <summary>
        /// Clamps day to the month's length. A day below 1 makes the DateTime constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private DateTime monthLimit(DateTime date, int day)
        {
            int dates = DateTime.DaysInMonth(date.Year, date.Month);
            if (dates < day) day = dates;

            return new DateTime(date.Year, date.Month, day);
        }

        private bool WasAlreadyGenerated(int szablonId, string bazaGUID, int operatorId, DateTime termin)
        {
            // Matches on template, database GUID, operator and exact deadline value, and returns 1
            // when a row exists and 0 otherwise.
            string _query = $"IF EXISTS(SELECT * FROM cdn.OpeListaZadanGenerator\r\n            WHERE OpZG_SzablonId = @szablonId AND OpZG_BazaGUID = @bazaGUID AND OpZG_OpeId = @opeId AND OpZG_TerminZadania = @terminZadania)\r\n            SELECT 1 ELSE SELECT 0;";
            int check = context.Data.SqlUtils.GetSqlInt(_query, true, 0, new SqlParameter("@szablonId", SqlDbType.Int) { Value = szablonId },
                new SqlParameter("@bazaGUID", SqlDbType.VarChar) { Value = bazaGUID },
                new SqlParameter("@opeId", SqlDbType.Int) { Value = operatorId },
                new SqlParameter("@terminZadania", SqlDbType.DateTime) { Value = termin });
            // The 1 or 0 result is turned into a bool by Condition().
            return check.Condition();
        }

        /// <summary>
        /// Steps forward from the template start date in cyklCo-month jumps until checkIfDateIs
        /// matches date. For example, start day 10 of January, cyklCo 3, date 5 July of the same
        /// year: January fails, April fails, July matches because 10 &gt;= 5. With date 15 July,
        /// July fails on the day test, and October (month 10 &gt; 7) ends the loop with false.
        /// </summary>
        private bool ___checkDateInRange(DateTime date, DateTime startWzaorDate, int cyklCo)//sprawdza date (Miesiąc/rok) czy date zawiera się od daty szablonu (stała data) - co kolejne miesiące
        {
            if (checkIfDateIs(date, startWzaorDate))
            {
                return true;
            }

            // A zero or negative step would never advance, so it is treated as monthly.
            if (cyklCo <= 0)
            {
                LogInfo($"cykl Co = 0 - zastosowano raz na miesiąc");
                cyklCo = 1;
            }

            do
            {
                // AddMonths clamps to the last valid day, and the clamped day carries into later
                // steps. A start on the 31st reaches the 28th or 29th in February and stays there
                // afterwards.
                startWzaorDate = startWzaorDate.AddMonths(cyklCo);

                if (checkIfDateIs(date, startWzaorDate)) //uzyskano wskazany miesiąc i rok ze wzorca z przesunięciami o cykchCo
                {
                    return true;
                }

                // Stops once the stepped date's month passes date's month in the same or a later
                // year, so a template starting after date cannot loop forever.
                if (startWzaorDate.Month > date.Month && startWzaorDate.Year >= date.Year)
                {
                    LogInfo($"miesiąc i rok poza zakresem: { startWzaorDate.Month}-{date.Month} |  { startWzaorDate.Year}-{date.Year}");
                    return false; //przerwij aby uniknąć zapętlenia w razie kiedy daty z szablonu będą późniejsze od przekazanej daty
                }
            } while (startWzaorDate.Year <= date.Year);

            LogInfo($"rok poza zakresem: { startWzaorDate.Year}-{date.Year}");

            return false;
        }

        /// <summary>
        /// Returns true only when both dates share year and month and the start day is not earlier
        /// than date's day. A start in a later year always returns false.
        /// </summary>
        private bool checkIfDateIs(DateTime date, DateTime startWzaorDate)
        {
            
            int _yearDate = date.Year;
            int _monthDate = date.Month;
            int _dayDate = date.Day;

            int _yearStart = startWzaorDate.Year;
            int _monthStart = startWzaorDate.Month;
            int _dayStart = startWzaorDate.Day;


            if (_yearStart > _yearDate) { return false; }
            
            if (_yearStart == _yearDate && _monthStart == _monthDate)
            {
                if (_dayStart >= _dayDate) { return true; }
            }


            return false;
        }

        private void LogInfo(string message) => log4Net.Info(message);


    }
}
